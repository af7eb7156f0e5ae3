/*
 * Reads and writes email templates kept in the EmailTemplate table of the database behind
 * C_Data.ConnectionString, using one C_FirebirdLite instance per object. CreateTableEmailTemplate
 * and CreateDataSetEmailTemplate give an empty table with the expected columns. LoadEmailTemplates
 * fills a caller's DataSet from the database, and SaveEmailTemplates writes its changes back. Both
 * close the connection after use and report errors through C_Exception.
 */
using System;
using System.Data;

namespace EasyEmailClient
{
    public class C_EmailTemplates
    {
        private C_Data _data = new C_Data();
        private EasyEmailClassLibrary.C_FirebirdLite _sqLite = new EasyEmailClassLibrary.C_FirebirdLite(C_Data.ConnectionString);

        public DataTable CreateTableEmailTemplate()
        {
            DataTable tableEmailTemplate = new DataTable();
            tableEmailTemplate.Columns.Add("Id", typeof(System.Int32));
            tableEmailTemplate.Columns.Add("OrderIndex", typeof(System.Int32));
            tableEmailTemplate.Columns.Add("TemplateName");
            tableEmailTemplate.Columns.Add("TemplateDescription");
            tableEmailTemplate.Columns.Add("TemplateText");
            tableEmailTemplate.Columns.Add("Subject");
            tableEmailTemplate.Columns.Add("EmailFrom");
            tableEmailTemplate.Columns.Add("EmailTo");
            tableEmailTemplate.Columns.Add("Stat");
            tableEmailTemplate.Columns.Add("IsDefault");
            tableEmailTemplate.Columns.Add("AccountId");
            tableEmailTemplate.Columns.Add("BuddyId");

            SetTableEmailTemplate(tableEmailTemplate);
            return tableEmailTemplate;
        }
        public DataSet CreateDataSetEmailTemplate()
        {
            DataSet dsEmailTemplate = new DataSet("DATASET");
            dsEmailTemplate.Tables.Add(CreateTableEmailTemplate());
            return dsEmailTemplate;
        }

        /// <summary>
        /// This is also applied after loading, so tables built here and tables read from the
        /// database share the name EmailTemplate, and both reject a row whose TemplateName is null.
        /// </summary>
        public static void SetTableEmailTemplate(DataTable tab)
        {
            tab.TableName = "EmailTemplate";
            tab.Columns["TemplateName"].AllowDBNull = false;
        }

        public void LoadEmailTemplates(DataSet dataSet)
        {
            try
            {
                // Clearing first removes every table the caller had, so the query result becomes
                // the only table; the rename and the TemplateName rule are applied only when
                // exactly one table results.
                dataSet.Tables.Clear();

                _sqLite.Fill(_sqLite.Connection, dataSet, "Select * From EmailTemplate ORDER BY OrderIndex");

                if (dataSet != null)
                {
                    if (dataSet.Tables.Count == 1)
                    {
                        SetTableEmailTemplate(dataSet.Tables[0]);
                    }
                }
                _sqLite.CloseConnection();
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }
        public int SaveEmailTemplates(DataSet dsEmailTempates)
        {
            int rowsAffected = 0;

            try
            {
                // Returns the number of rows written, or 0 when the update throws; in that case
                // the error is shown and nothing is rethrown.
                rowsAffected = _sqLite.Update(dsEmailTempates, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.AutoCommit);
                _sqLite.CloseConnection();
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
            return rowsAffected;
        }
    }

    public class C_EmailTemplate
    {
    }
}
