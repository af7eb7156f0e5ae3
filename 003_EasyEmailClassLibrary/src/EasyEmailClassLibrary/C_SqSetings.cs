/*
 * Reads and writes key-value settings rows in a database table, "Settings" by default, through a
 * C_FirebirdLite wrapper; each row is identified by Category and Name and holds its text in
 * ValueField. CreateSettings builds and saves the table with an Id primary key and an optional
 * data version row, UpdateValue updates the matching row or inserts one, and LoadDataVersion and
 * LoadSettings read the values back. The data version is the row with Category 'Data' and Name
 * 'Version', which C_SqLiteUpgrade reads and updates. The instance methods that query the database
 * close the wrapper's connection in a finally block.
 */
using System;
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace EasyEmailClassLibrary
{
    public class C_SqSetings
    {
        private DataSet _dsSettings;
        private C_FirebirdLite sqLite;
        private string _tableName = "Settings";
        public C_SqSetings(string connectionString)
        {
            sqLite = new C_FirebirdLite(connectionString);
        }

        public C_FirebirdLite SqLite
        {
            get { return sqLite; }
            set { sqLite = value; }
        }

        public DataSet DsSettings 
        {
            get
            {
                return _dsSettings;
            }
            set
            {
                _dsSettings = value;
            }
        }

        /// <summary>
        /// Returns the first table of DsSettings, or null before any DataSet has been created or
        /// loaded.
        /// </summary>
        public DataTable TabSettings
        { 
            get
            {
                if (DsSettings != null && DsSettings.Tables.Count > 0)
                {
                    return _dsSettings.Tables[0];
                }
                return null;
            }
        }

        public string TableName { get { return _tableName; } set { _tableName = value; } }

        public System.Exception CreateSettings(string dataVersion)
        {
            return CreateSettings(TableName, dataVersion);
        }

        /// <summary>
        /// Builds the settings table in memory, with Id as an int primary key and the rest as
        /// string columns, optionally adds the version row, and saves it through SaveDataTable; a
        /// result of 0 or less is treated as failure and returned.
        /// </summary>
        public System.Exception CreateSettings(string tableName, string dataVersion)
        {
            System.Exception eRes = null;
            try
            {
                DataTable tab = null;
                tab = new DataTable(tableName);
                tab.Columns.Add("Id", typeof(Int32));
                tab.Columns.Add("Category");

                tab.Columns.Add("Priority");
                tab.Columns.Add("Flags");

                tab.Columns.Add("Name");

                tab.Columns.Add("ValueField");

                SetTableSettings(tab);

                _dsSettings = new DataSet("DATASET");
                _dsSettings.Tables.Add(tab);

                // With a null or empty version, the table is saved with no rows.
                if (!string.IsNullOrEmpty(dataVersion))
                {
                    DataRow row = tab.NewRow();
                    CreateDataVersionRow(row, dataVersion);
                    tab.Rows.Add(row);
                }

                int res = sqLite.SaveDataTable(tab);
                if (res <= 0)
                {
                    throw new Exception("Create table settings error.");
                }
            }
            catch (Exception e)
            {
                eRes = e;
            }
            finally
            {
                sqLite.CloseConnection();
            }
            return eRes;
        }

        private static void SetTableSettings(DataTable tab)
        {
            C_FirebirdLite.SetFieldAsPrimaryKey(tab, "Id", true);
        }

        private static void CreateDataVersionRow(DataRow row, string dataVersion)
        {
            row.BeginEdit();
            row["Category"] = "Data";
            row["Name"] = "Version";
            row["ValueField"] = dataVersion;
            row.EndEdit();
        }

        public void UpdateVersion(C_Version version)
        {
            // Priority and flags are passed as null, so on an existing row only ValueField
            // changes, and a new row gets NULL in both columns.
            UpdateValue("Data", "Version", version.ToString(), (string)null, (string)null);
        }
        
        
        public void UpdateValue(string category, string name, string value)
        {
            UpdateValue(category, name, value, (string)null, (string)null);
        }

        public void UpdateValue(string category, string name, string value, int Priority, string flags)
        {
            // The priority is padded to eight digits, so 42 becomes "00000042" and text ordering
            // matches numeric ordering for non-negative values.
            UpdateValue(category, name, value, Priority.ToString("00000000"), flags);
        }

        /// <summary>
        /// Looks up the row by Category and Name, updates it if found, and inserts it otherwise;
        /// errors propagate to the caller after the connection is closed.
        /// </summary>
        public void UpdateValue(string category, string name, string value, string Priority, string flags)
        {
            try
            {
                string sqlUpdateCondition = " WHERE Category='" + EscapeSql(category) + "' AND Name='" + EscapeSql(name) + "' ";
                string sqlTextSelectExistsId = "SELECT Id FROM " + _tableName + sqlUpdateCondition;
                object objRes = sqLite.ExecuteScalar(sqLite.Connection, sqlTextSelectExistsId);
                if (objRes != null)
                {
                    // The Id is unboxed directly as int, so the provider must return it as a
                    // 32-bit integer.
                    int id = (int)objRes;

                    string sqlTextUpdate = "UPDATE " + _tableName + " SET ValueField='" + EscapeSql(value) + "' ";
                    // The Priority column is written only when a priority is given.
                    if (Priority != null)
                        sqlTextUpdate += ", Priority='" + EscapeSql(Priority) + "' ";
                    if (Priority != null)
                        sqlTextUpdate += ", Flags='" + EscapeSql(flags) + "' ";
                    sqlTextUpdate += " WHERE ID='" + id.ToString() + "' ";
                    int resCount = sqLite.ExecuteNonQuery(sqLite.Connection, sqlTextUpdate);
                    if (resCount == 0)
                    {
                        throw new Exception("No value to update.", 
                            new Exception("Category='" + category + "', Name='" + name + "'" 
                            )
                            );
                    }
                }
                else
                {
                    // SqlLiteral writes null arguments as the SQL keyword NULL rather than as
                    // quoted text.
                    string sqlTextInsert = "INSERT INTO " + _tableName + " (Category, Priority, Flags, Name, ValueField)  " + 
                        "VALUES(" + SqlLiteral(category) + ", " + SqlLiteral(Priority) + ", " + SqlLiteral(flags) +", "  + SqlLiteral(name) + ", " + SqlLiteral(value) + ")";
                    int resCount = sqLite.ExecuteNonQuery(sqLite.Connection, sqlTextInsert);
                    if (resCount == 0)
                    {
                        throw new Exception("Insert value error.", 
                            new Exception("Category='" + category + "', Name='" + name + "'" 
                            )
                            );
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                sqLite.CloseConnection();
            }
        }

        private static string EscapeSql(string text)
        {
            // Doubles single quotes so the text stays inside a quoted SQL literal: it's becomes
            // it''s.
            return text == null ? null : text.Replace("'", "''");
        }

        private static string SqlLiteral(string text)
        {
            return text == null ? "NULL" : "'" + EscapeSql(text) + "'";
        }

        /// <summary>
        /// Returns the stored version text, or null when the row is missing, the value is not a
        /// string, or the query fails.
        /// </summary>
        public string LoadDataVersion()
        {
            try 
	        {
                object res = sqLite.ExecuteScalar(sqLite.Connection,
                    "Select ValueField From " + _tableName + " Where Category = 'Data' AND Name = 'Version'");
                if (res != null)
                {
                    return res as string;
                }
                return null;
	        }
	        catch
	        {
	        }
            finally
            {
                sqLite.CloseConnection();
            }
            return null;
        }
        
        /// <summary>
        /// Uses the caller's open connection and leaves it open; tableName and valueFieldName are
        /// inserted into the SQL as given.
        /// </summary>
        public static string LoadDataVersion(DbConnection dbConnection, string tableName, string valueFieldName = "ValueField")
        {
            try 
	        {
                DbCommand cmd = dbConnection.CreateCommand();
                cmd.CommandText = "Select " + valueFieldName + " From " + tableName + " Where Category = 'Data' AND Name = 'Version'";
                object res = cmd.ExecuteScalar();
                if (res != null)
                {
                    return res as string;
                }
                return null;
	        }
	        catch
	        {
	        }
            return null;
        }

        public void LoadSettings()
        {
            // Loads into _dsSettings, which CreateSettings or the DsSettings setter must have set
            // first.
            LoadSettings(_dsSettings, TableName, null);
        }

        public void LoadSettings(DataSet dataSet, string tableName, string sql)
        {
            try
            {
                // Rows are ordered by Id unless the caller supplies its own query.
                string sqlSelect = "Select * From " + tableName + " ORDER BY Id";
                if (!string.IsNullOrEmpty(sql))
                {
                    sqlSelect = sql;
                }
                sqLite.Fill(sqLite.Connection, dataSet, sqlSelect);
                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    // Renaming the filled table lets it be found by tableName on the next line,
                    // where Id's AutoIncrementSeed is set from the database so rows added later
                    // continue the existing numbering.
                    dataSet.Tables[0].TableName = tableName;
                    dataSet.Tables[tableName].Columns["Id"].AutoIncrementSeed = sqLite.GetAutoincrementSeed(
                        sqLite.Connection, tableName, "Id", 0);
                    SetTableSettings(dataSet.Tables[0]);
                }
            }
            catch (Exception sqlEx)
            {
                throw sqlEx;
            }
            finally
            {
                sqLite.CloseConnection();
            }
        }
    }
}
