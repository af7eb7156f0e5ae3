/*
 * Wraps one SQLite connection and at most one open transaction per instance, and turns ADO.NET
 * DataTable and DataSet changes into SQLite statements. Every Execute method first calls
 * OpenConnection, which creates the connection on first use and starts or keeps a transaction
 * according to the TransactionMode passed; the method then commits that transaction when its mode
 * or its own rule calls for it. The static Generate methods build INSERT, UPDATE, DELETE and
 * CREATE TABLE text from a row's state and values, quoting values inline and leaving byte-array
 * columns as @ColumnName placeholders that Update fills in as parameters. SaveDataTable and
 * SaveDataSet chain table creation, update and AcceptChanges. The connection stays open until
 * CloseConnection, which commits any pending transaction first.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace EasyEmailClassLibrary
{
    public class C_SqLiteLib
    {
        /// <summary>
        /// NoTransaction runs a statement without starting a transaction, Transaction starts one or
        /// keeps the open one without committing, and CommitTransaction does the same but commits
        /// after the statement succeeds.
        /// </summary>
        public enum TransactionMode
        {
            NoTransaction = 0, Transaction = 1, CommitTransaction = 2,
        }
        #region Fields
        private SQLiteConnection _connection;
        /// <summary>
        /// The single transaction shared by all calls on this instance, so statements run in
        /// Transaction mode pile up in it until a CommitTransaction call, an Update,
        /// CloseConnection or ExecuteReader commits it.
        /// </summary>
        private SQLiteTransaction _transaction;
        private string _connectionString = "Data Source=Data.db;Version=3;New=False;Compress=True";
        public C_SqLiteLib(string connectionString)
        {
            this.ConnectionString = connectionString;
        }
        static string _password = "<database-password>";
        /// <summary>
        /// Static, so a value set here applies to every instance of the class.
        /// </summary>
        public static string Password { get { return C_SqLiteLib._password; } set { C_SqLiteLib._password = value; } }

        /// <summary>
        /// Proprieta per recuperare la stringa di connessione impostata nella configurazione
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // System.Data.SQLite 2 on plain SQLite has no encryption and refuses a password.
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }

        public SQLiteTransaction Transaction
        {
            get { return this._transaction; }
            set { this._transaction = value; }
        }

        /// <summary>
        /// Created lazily by OpenConnection and kept open across calls, so it is reused by every
        /// method of this instance.
        /// </summary>
        public SQLiteConnection Connection
        {
            get { return this._connection; }
            set { this._connection = value; }
        }
        #endregion

        #region Methods

        public int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(sql, TransactionMode.NoTransaction);
        }

        public int ExecuteNonQuery(string sql, TransactionMode withTransaction)
        {
            return ExecuteNonQuery(sql, null, withTransaction);
        }

        /// <summary>
        /// Copies the collection's parameters into a list so the statement runs through the
        /// list-based overload; a null collection passes on as null.
        /// </summary>
        public int ExecuteNonQuery(string sql, SQLiteParameterCollection parameters, TransactionMode withTransaction)
        {
            System.Collections.Generic.List<SQLiteParameter> listdi = null;
            if (parameters != null)
            {
                listdi = new System.Collections.Generic.List<SQLiteParameter>(parameters.Count);
                int i = 0;
                foreach (SQLiteParameter d in parameters)
                {
                    listdi.Add(d);
                    i++;
                }
            }

            return ExecuteNonQuery(sql, withTransaction, listdi);
        }

        public int ExecuteNonQuery(string sql, TransactionMode withTransaction, System.Collections.Generic.List<SQLiteParameter> parameters)
        {
            int result = -1;

            // Opening happens outside the try, so a failure to open or to begin a transaction is
            // thrown without any rollback.
            OpenConnection(withTransaction);

            try
            {
                SQLiteCommand cmd = Connection.CreateCommand();
                cmd.CommandText = sql;

                if (parameters != null)
                {
                    // Parameters whose value is null are switched to DBNull so the provider sends
                    // SQL NULL for them.
                    cmd.Parameters.AddRange(parameters.ToArray());

                    // check that all values are DBNull instead of null
                    foreach (SQLiteParameter dbp in cmd.Parameters)
                    {
                        if (dbp.Value == null)
                            dbp.Value = System.DBNull.Value;
                    }

                }
                result = cmd.ExecuteNonQuery();
                // A finished transaction no longer reports a connection, so this check skips a
                // commit on one already committed or rolled back; only CommitTransaction mode
                // commits here, Transaction mode leaves the work pending.
                if ((this._transaction != null) && (this._transaction.Connection != null) && (withTransaction == TransactionMode.CommitTransaction))
                    this._transaction.Commit();
            }
            catch (System.Exception e)
            {
                // Any failure rolls back the whole shared transaction, including statements from
                // earlier calls that were left pending, and then rethrows.
                if (this._transaction != null)
                    this._transaction.Rollback();

                throw e;
            }

            return result;
        }

        public object ExecuteScalar(string sql)
        {
            return ExecuteScalar(sql, TransactionMode.NoTransaction);
        }

        public object ExecuteScalar(string sql, TransactionMode withTransaction)
        {
            return ExecuteScalar(sql, withTransaction, null);
        }

        /// <summary>
        /// Same flow as ExecuteNonQuery, but returns the first column of the first row and leaves
        /// null parameter values unchanged.
        /// </summary>
        public object ExecuteScalar(string sql, TransactionMode withTransaction, System.Collections.Generic.List<SQLiteParameter> parameters)
        {
            object result = null;
            OpenConnection(withTransaction);

            try
            {
                SQLiteCommand cmd = Connection.CreateCommand();
                cmd.CommandText = sql;

                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters.ToArray());
                }

                result = cmd.ExecuteScalar();

                if ((this._transaction != null) && (this._transaction.Connection != null) && (withTransaction == TransactionMode.CommitTransaction))
                    this._transaction.Commit();
            }
            catch (System.Exception e)
            {
                if (this._transaction != null)
                    this._transaction.Rollback();

                throw e;
            }

            return result;
        }

        public SQLiteDataReader ExecuteReader(string sql)
        {
            return ExecuteReader(sql, TransactionMode.NoTransaction);
        }

        public SQLiteDataReader ExecuteReader(string sql, TransactionMode withTransaction)
        {
            return ExecuteReader(sql, withTransaction, null);
        }

        /// <summary>
        /// Unlike the other Execute methods, any live transaction is committed as soon as the
        /// reader is opened, whatever mode was passed. The returned reader uses the shared
        /// connection, which stays open after the call.
        /// </summary>
        public SQLiteDataReader ExecuteReader(string sql, TransactionMode withTransaction, SQLiteParameter[] parameters)
        {
            SQLiteDataReader result = null;
            try
            {
                OpenConnection(withTransaction);
                SQLiteCommand cmd = Connection.CreateCommand();
                cmd.CommandText = sql;

                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }

                result = cmd.ExecuteReader();
                if ((this._transaction != null) && (this._transaction.Connection != null))
                    this._transaction.Commit();
            }
            catch (System.Exception e)
            {
                if (this._transaction != null)
                    this._transaction.Rollback();

                throw e;
            }

            return result;
        }

        public void OpenConnection()
        {
            OpenConnection(TransactionMode.NoTransaction);
        }

        /// <summary>
        /// On first use the connection is built from ConnectionString, so changing ConnectionString
        /// afterwards has no effect on an existing connection.
        /// </summary>
        public void OpenConnection(TransactionMode withTransaction)
        {
            if (_connection == null)
                _connection = new SQLiteConnection(this.ConnectionString);

            // When the connection had to be opened, the transaction is reset: a new one is begun
            // for Transaction or CommitTransaction, otherwise any old reference is dropped.
            if (_connection.State == ConnectionState.Closed)
            {
                _connection.Open();
                if ((withTransaction == TransactionMode.Transaction) | (withTransaction == TransactionMode.CommitTransaction))
                    _transaction = Connection.BeginTransaction();
                else
                    _transaction = null;
            }

            // On a connection that was already open, a new transaction is begun only when none is
            // live; in NoTransaction mode a live transaction is kept and later statements run
            // inside it.
            if ((withTransaction == TransactionMode.Transaction) | (withTransaction == TransactionMode.CommitTransaction))
                if ((_transaction == null) || (_transaction.Connection == null))
                    _transaction = Connection.BeginTransaction();
        }

        /// <summary>
        /// Commits any pending transaction before closing; if the commit fails the transaction is
        /// rolled back and the error rethrown, leaving the connection open.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                if ((this._transaction != null) && (this._transaction.Connection != null))
                    this._transaction.Commit();
            }
            catch (Exception e)
            {
                this._transaction.Rollback();
                throw e;
            }

            if ((_connection != null) && (_connection.State != ConnectionState.Closed))
                this._connection.Close();
        }

        /// <summary>
        /// Fa la update di un singolo DataTable
        /// </summary>        
        public int Update(DataTable tab, C_SqLiteLib.TransactionMode withTransaction)
        {
            // Byte-array columns stand in a row's statement as @ColumnName, so each row runs on
            // its own with their values as parameters; the transaction is committed at the end.
            int nUpdate = 0;
            // Each row runs in Transaction mode so no single row commits; a CommitTransaction
            // request is applied once after all rows, giving one commit for the whole table.
            C_SqLiteLib.TransactionMode rowMode = withTransaction == C_SqLiteLib.TransactionMode.CommitTransaction ? C_SqLiteLib.TransactionMode.Transaction : withTransaction;
            foreach (DataRow row in tab.Rows)
            {
                string command = CreateSqlCommand(row);
                // Unchanged and detached rows produce an empty command and are skipped.
                if (string.IsNullOrEmpty(command))
                    continue;
                System.Collections.Generic.List<SQLiteParameter> parameters = new System.Collections.Generic.List<SQLiteParameter>();
                // Deleted rows get no parameters, since reading a deleted row's current values
                // throws and their DELETE text uses no placeholders.
                foreach (DataColumn col in tab.Columns)
                    if (col.DataType == typeof(byte[]) && row.RowState != DataRowState.Deleted)
                        parameters.Add(new SQLiteParameter("@" + col.ColumnName, row[col]));
                // The total is the sum of rows affected reported by each statement.
                nUpdate += this.ExecuteNonQuery(command, rowMode, parameters);
            }
            if (withTransaction == C_SqLiteLib.TransactionMode.CommitTransaction && _transaction != null && _transaction.Connection != null)
                _transaction.Commit();

            return nUpdate;
        }

        /// <summary>
        /// Builds a data adapter per table from "Select * From" plus the table name and lets a
        /// command builder generate its INSERT, UPDATE and DELETE commands, then applies each
        /// table's pending changes over the shared connection.
        /// </summary>
        public int Update(DataSet dataSet, C_SqLiteLib.TransactionMode withTransaction)
        {
            int nUpdate = 0;
            string sql = "Select * From ";
            OpenConnection(withTransaction);

            SQLiteDataAdapter sqLiteAdapter;
            SQLiteCommandBuilder sqLiteCommand;
            foreach (DataTable t in dataSet.Tables)
            {
                sql = "Select * From " + t.TableName;
                sqLiteAdapter = new SQLiteDataAdapter(sql, _connection);
                sqLiteCommand = new SQLiteCommandBuilder(sqLiteAdapter);
                // OverwriteChanges makes the generated UPDATE and DELETE match rows by key only,
                // without checking the stored values against the original ones.
                sqLiteCommand.ConflictOption = System.Data.ConflictOption.OverwriteChanges;

                // Passing true names the generated parameters after the columns.
                sqLiteAdapter.DeleteCommand = sqLiteCommand.GetDeleteCommand(true);
                sqLiteAdapter.InsertCommand = sqLiteCommand.GetInsertCommand(true);
                sqLiteAdapter.UpdateCommand = sqLiteCommand.GetUpdateCommand(true);
                try
                {
                    nUpdate += sqLiteAdapter.Update(t);
                }
                catch
                {
                    // A failure in any table rolls back the shared transaction, so tables already
                    // updated in this call are undone too.
                    if (this._transaction != null)
                        _transaction.Rollback();
                    throw;
                }
            }
            // Only CommitTransaction commits here; OpenConnection has begun a transaction for that
            // mode, so _transaction is set on this path.
            if (withTransaction == C_SqLiteLib.TransactionMode.CommitTransaction && _transaction.Connection != null)
                _transaction.Commit();

            return nUpdate;
        }

        /// <summary>
        /// Joins each row's statement with "; ". An unchanged row gives an empty statement, so a
        /// table with one added and one unchanged row yields "INSERT ...; ; ".
        /// </summary>
        public static string CreateSqlUpdate(DataTable tab)
        {
            string o = string.Empty;
            foreach (DataRow row in tab.Rows)
            {
                o += CreateSqlCommand(row) + "; ";
            }

            return o;
        }

        /// <summary>
        /// Chooses the statement by row state; rows in any other state, such as Unchanged or
        /// Detached, give an empty string.
        /// </summary>
        public static string CreateSqlCommand(DataRow row)
        {
            string result = string.Empty;
            switch (row.RowState)
            {
                case DataRowState.Added:
                    result = GenerateInsertRowSql(row);
                    break;

                case DataRowState.Modified:
                    result = GenerateUpdateRowSql(row);
                    break;

                case DataRowState.Deleted:
                    result = GenerateDeleteRowSql(row);
                    break;
            }

            return result;
        }

        /// <summary>
        /// The WHERE clause comes from GetPrimaryKey, which reads original values, so a deleted row
        /// is matched by the values it had before deletion.
        /// </summary>
        public static string GenerateDeleteRowSql(DataRow row)
        {
            string result = string.Empty;

            result += "DELETE FROM " + row.Table.TableName + " WHERE " + GetPrimaryKey(row);

            return result;
        }

        public static string GenerateUpdateRowSql(DataRow row)
        {
            return GenerateUpdateRowSql(row, true);
        }

        public static string GenerateUpdateRowSql(DataRow row, bool withBlobs)
        {
            return GenerateUpdateRowSql(row, withBlobs, false);
        }

        public static string GenerateUpdateRowSql(DataRow row, bool withBlobs, bool withoutWhere)
        {
            string result = string.Empty;

            string where = string.Empty;
            string setvalue = string.Empty;
            foreach (DataColumn col in row.Table.Columns)
            {
                if (col.AutoIncrement == false)
                {
                    if (withBlobs || (col.DataType != typeof(byte[])))
                    {
                        if (!string.IsNullOrEmpty(setvalue))
                            setvalue += ", ";
                        setvalue += col.ColumnName + " = ";

                        if (col.DataType == typeof(byte[]))
                        {
                            setvalue += "@" + col.ColumnName;
                        }
                        else
                        {
                            if (row[col.ColumnName] != DBNull.Value)
                                setvalue += "'" + row[col.ColumnName].ToString().Replace("'", "''") + "'";
                            else
                                setvalue += "null";
                        }
                    }
                }
                else
                {
                    // An auto-increment column is never set; its current value, unquoted, becomes
                    // the WHERE clause, and with several such columns the last non-null one wins.
                    if (row[col.ColumnName] != DBNull.Value)
                        where = col.ColumnName + " = " + row[col.ColumnName].ToString() + " ";
                }
            }

            // Without a usable auto-increment value, the row is matched through GetPrimaryKey on
            // its original values.
            if (string.IsNullOrEmpty(where))
                where = GetPrimaryKey(row);

            result += "UPDATE " + row.Table.TableName + " SET " + setvalue;
            // withoutWhere drops the condition, so the statement updates every row of the table.
            if (!withoutWhere)
                result += " WHERE " + where;

            return result;
        }

        public static string GenerateInsertRowSql(DataRow row)
        {
            return GenerateInsertRowSql(row, false);
        }

        public static string GenerateInsertRowSql(DataRow row, bool withParameters)
        {
            string result = string.Empty;

            string cols = string.Empty;
            string values = string.Empty;

            // The column list and the value list both skip auto-increment columns and walk the
            // columns in the same order, so the nth name lines up with the nth value.
            foreach (DataColumn col in row.Table.Columns)
            {
                if (col.AutoIncrement == false)
                {
                    if (!string.IsNullOrEmpty(cols))
                        cols += ", ";
                    cols += col.ColumnName;
                }
            }

            foreach (DataColumn col in row.Table.Columns)
            {
                if (!col.AutoIncrement)
                {
                    if (!string.IsNullOrEmpty(values))
                        values += ", ";

                    // Byte-array columns always become @ColumnName placeholders; withParameters
                    // turns every column into a placeholder, which the caller must then supply.
                    if (withParameters | (col.DataType == typeof(System.Byte[])))
                    {
                        values += "@" + col.ColumnName;
                    }
                    else if (row[col.ColumnName] != DBNull.Value)
                    {
                        values += "'" + row[col.ColumnName].ToString().Replace("'", "''") + "'";
                    }
                    else
                        values += "null";
                }
            }

            // For a table T with columns Id (auto-increment) and Name holding Bob, this yields
            // "INSERT INTO T (Name) VALUES('Bob') ".
            result += "INSERT INTO " + row.Table.TableName + " (" + cols + ") VALUES(" + values + ") ";

            return result;
        }

        /// <summary>
        /// Builds a WHERE condition from the row's original values, trying in turn the table's
        /// primary key columns, the first auto-increment column, the unique columns, and finally
        /// every non-null column. Columns whose original value is DBNull are left out of each
        /// condition, and every value is compared as quoted text.
        /// </summary>
        public static string GetPrimaryKey(DataRow row)
        {
            string result = string.Empty;
            string incrementKey = string.Empty;
            string uniqueKey = string.Empty;
            string allcolumnKey = string.Empty;

            // The row's position is looked up so its original values can be read back through the
            // table's row collection.
            int rowIndex = row.Table.Rows.IndexOf(row);

            if (string.IsNullOrEmpty(result))
            {
                foreach (DataColumn col in row.Table.PrimaryKey)
                {
                    if (GetOriginalValue(row, rowIndex, col) != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(result))
                            result += " AND ";

                        result += col.ColumnName + " = '" + GetOriginalValue(row, rowIndex, col).ToString().Replace("'", "''") + "' ";
                    }
                }
            }

            if (string.IsNullOrEmpty(result))
            {
                foreach (DataColumn col in row.Table.Columns)
                {
                    // The loop stops at the first auto-increment column, so unique and all-column
                    // conditions only include the columns before it.
                    if (col.AutoIncrement)
                    {
                        if (GetOriginalValue(row, rowIndex, col) != DBNull.Value)
                            incrementKey = col.ColumnName + " = '" + GetOriginalValue(row, rowIndex, col).ToString().Replace("'", "''") + "' ";
                        break;
                    }
                    else if (col.Unique)
                    {
                        if (GetOriginalValue(row, rowIndex, col) != DBNull.Value)
                        {
                            if (!string.IsNullOrEmpty(uniqueKey))
                                uniqueKey += " AND ";

                            uniqueKey += col.ColumnName + " = '" + GetOriginalValue(row, rowIndex, col).ToString().Replace("'", "''") + "' ";
                        }
                    }
                    // Every non-null column also goes into the fallback condition, used when there
                    // is no primary key, auto-increment value or unique value; e.g. columns A=1
                    // and B=x give "A = '1'  AND B = 'x' ".
                    if (GetOriginalValue(row, rowIndex, col) != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(allcolumnKey))
                            allcolumnKey += " AND ";

                        allcolumnKey += col.ColumnName + " = '" + GetOriginalValue(row, rowIndex, col).ToString().Replace("'", "''") + "' ";
                    }
                }
            }

            if (!string.IsNullOrEmpty(result))
                return result;
            if (!string.IsNullOrEmpty(incrementKey))
                return incrementKey;
            if (!string.IsNullOrEmpty(uniqueKey))
                return uniqueKey;

            return allcolumnKey;
        }

        /// <summary>
        /// Reads the Original version, which exists for modified and deleted rows; it reflects the
        /// values last accepted, not the current edits.
        /// </summary>
        private static object GetOriginalValue(DataRow row, int rowIndex, DataColumn col)
        {
            return row.Table.Rows[rowIndex][col.ColumnName, DataRowVersion.Original];
        }

        public static string GenerateCreateTableSql(DataTable tab, bool ifNotExists)
        {
            string sql = "CREATE TABLE ";
            if (ifNotExists)
                sql += "IF NOT EXISTS ";

            sql += CreateTableDefinition(tab);
            return sql;
        }

        /// <summary>
        /// Produces "Name(col TYPE [UNIQUE] [NOT NULL] [PRIMARY KEY] [AUTOINCREMENT], ...) "; the
        /// type is chosen from the .NET type name, with unknown types stored as TEXT.
        /// </summary>
        public static string CreateTableDefinition(DataTable tab)
        {
            string tabT = tab.TableName;
            string strFields = string.Empty;
            string strTipo;

            foreach (DataColumn col in tab.Columns)
            {
                strTipo = string.Empty;

                string fieldType = col.DataType.ToString();
                switch (fieldType)
                {
                    case "System.Int":
                    case "System.int":
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                    case "System.UInt16":
                    case "System.UInt32":
                    case "System.UInt64":
                    case "System.Boolean":
                    case "System.boolean":
                        strTipo = "INTEGER";
                        break;
                    case "System.Decimal":
                    case "System.Double":
                    case "System.Single":
                        strTipo = "INTEGER";
                        break;
                    case "System.Byte[]":
                        strTipo = "BLOB";
                        break;
                    default:
                        strTipo = "TEXT";
                        break;
                }


                if (!string.IsNullOrEmpty(strFields))
                    strFields += ", ";

                strFields += col.ColumnName + " " + strTipo;

                if (col.Unique)
                    strFields += " UNIQUE";

                if (col.AllowDBNull == false)
                    strFields += " NOT NULL";

                // A column in a multi-column key gets PRIMARY KEY on itself, giving one per key
                // column rather than a table-level composite key.
                foreach (DataColumn primaryCol in tab.PrimaryKey)
                {
                    if (col == primaryCol)
                        strFields += " PRIMARY KEY";
                }

                // AUTOINCREMENT comes after PRIMARY KEY, the order SQLite needs; for an Int32 key
                // column Id marked auto-increment and non-null the text is "Id INTEGER NOT NULL
                // PRIMARY KEY AUTOINCREMENT".
                if (col.AutoIncrement)
                    strFields += " AUTOINCREMENT";
            }

            tabT = tabT + "(" + strFields + ") ";
            return tabT;
        }

        public Exception Fill(DataSet dataSet, string sql)
        {
            return Fill(dataSet, sql, null);
        }

        /// <summary>
        /// Returns the exception instead of throwing it, or null on success; on failure the entire
        /// data set is cleared, including tables filled earlier. The connection remains open after
        /// the call.
        /// </summary>
        public Exception Fill(DataSet dataSet, string sql, string tableName)
        {
            Exception result = null;

            this.OpenConnection();
            try
            {
                SQLiteDataAdapter sqLiteAdapter = new SQLiteDataAdapter(sql, Connection);
                // With a null name the adapter picks its default table naming.
                if (tableName != null)
                    sqLiteAdapter.Fill(dataSet, tableName);
                else
                    sqLiteAdapter.Fill(dataSet);
            }
            catch (Exception e)
            {
                result = e;
                dataSet.Clear();
            }

            return result;
        }

        /// <summary>
        /// Reads the table's last used value from SQLite's sqlite_sequence table and returns the
        /// next one: a stored value of 41 gives 42, and a table with no entry there gives 1. The
        /// fieldName argument plays no part in the query.
        /// </summary>
        public long GetAutoincrementSeed(string tableName, string fieldName)
        {
            long result = 0;
            try
            {
                var parameters = new System.Collections.Generic.List<SQLiteParameter>();
                parameters.Add(new SQLiteParameter("@name", tableName));
                object o = this.ExecuteScalar("Select seq FROM 'sqlite_sequence' WHERE Name = @name ", TransactionMode.NoTransaction, parameters);
                if (o != null)
                    result = (long)o;
                result++;
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// The CREATE TABLE IF NOT EXISTS runs in Transaction mode and so stays pending until
        /// Update commits it together with the row changes. Accepting changes afterwards marks
        /// every row Unchanged so a later save does not send them again.
        /// </summary>
        public int SaveDataTable(DataTable tab)
        {
            int res = -1;
            CreateDataTable(tab);
            res = this.Update(tab, TransactionMode.CommitTransaction);
            if (res >= 0)
                tab.AcceptChanges();

            return res;
        }

        public void CreateDataTable(DataTable tab)
        {
            string sql = C_SqLiteLib.GenerateCreateTableSql(tab, true);
            this.ExecuteNonQuery(sql, TransactionMode.Transaction);
        }

        /// <summary>
        /// Ensures every table exists, then lets the adapter-based Update apply all tables and
        /// commit once, before accepting the changes on the whole data set.
        /// </summary>
        public int SaveDataSet(DataSet dataSet)
        {
            int res = -1;

            foreach (DataTable t in dataSet.Tables)
            {
                CreateDataTable(t);
            }
            res = this.Update(dataSet, TransactionMode.CommitTransaction);
            if (res >= 0)
                dataSet.AcceptChanges();

            return res;
        }

        /// <summary>
        /// Whatever key the table had before, it ends with only the named column as its primary
        /// key, made non-nullable and auto-increment as requested. Any error, such as an unknown
        /// column name, is ignored and leaves the table partly changed.
        /// </summary>
        public static void SetFieldAsPrimaryKey(DataTable tab, string fieldName, bool autoIncremet)
        {
            try
            {
                tab.Columns[fieldName].AllowDBNull = false;
                tab.Columns[fieldName].AutoIncrement = autoIncremet;
                tab.PrimaryKey = new DataColumn[0];
                System.Data.DataColumn[] columns = new System.Data.DataColumn[tab.PrimaryKey.Length + 1];
                tab.PrimaryKey.CopyTo(columns, 0);
                columns[tab.PrimaryKey.Length] = tab.Columns[fieldName];
                tab.PrimaryKey = columns;
            }
            catch { }
        }

        /// <summary>
        /// Fixed-width year-first text with milliseconds, so values sort as text in time order.
        /// </summary>
        public static string DateTimeToStr(DateTime datetime)
        {
            return datetime.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        #endregion
    }
}
