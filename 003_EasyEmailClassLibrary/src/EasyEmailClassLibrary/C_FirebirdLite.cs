using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using FirebirdSql.Data.Services;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Handler of the backup and restore service output lines.
    /// </summary>
    public delegate void ServiceOutputEventHandler(object sender, ServiceOutputEventArgs e);

    /// <summary>
    /// Firebird twin of C_SqLiteLib: one connection with an optional shared transaction, plus static
    /// helpers for commands, adapters, scripts and backup/restore. Instance calls take the connection
    /// to run on; the shared transaction is used only when that connection is this object's own.
    /// </summary>
    public class C_FirebirdLite : IDisposable
    {
        /// <summary>
        /// NoTransaction runs each command on its own; Transaction begins (or joins) the shared
        /// transaction and leaves it open; AutoCommit does the same and commits after the command.
        /// </summary>
        public enum TransactionMode
        {
            NoTransaction = 0, Transaction = 1, AutoCommit = 2,
        }

        #region Fields
        private FbConnection _connection;
        private FbTransaction _transaction;
        private string _connectionString;

        /// <summary>
        /// Raised with each output line of BackupDatabase and RestoreDatabase.
        /// </summary>
        public static event ServiceOutputEventHandler OnBackupRestore;

        /// <summary>
        /// Creates the helper; the connection is made on first use.
        /// </summary>
        public C_FirebirdLite(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The connection string given to the constructor.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
        }

        /// <summary>
        /// The shared transaction; null or completed (Connection null) when none is open.
        /// </summary>
        public FbTransaction Transaction
        {
            get { return _transaction; }
        }

        /// <summary>
        /// The own connection, created (not opened) on first use.
        /// </summary>
        public FbConnection Connection
        {
            get
            {
                if (_connection == null)
                    _connection = new FbConnection(_connectionString);
                return _connection;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs a statement with no transaction.
        /// </summary>
        public int ExecuteNonQuery(DbConnection connection, string sql)
        {
            return ExecuteNonQuery(connection, sql, TransactionMode.NoTransaction);
        }

        /// <summary>
        /// Runs a statement in the given transaction mode.
        /// </summary>
        public int ExecuteNonQuery(DbConnection connection, string sql, TransactionMode withTransaction)
        {
            return ExecuteNonQuery(connection, sql, withTransaction, null);
        }

        /// <summary>
        /// Runs a statement with the parameters of a collection.
        /// </summary>
        public int ExecuteNonQuery(DbConnection connection, string sql, FbParameterCollection parameters, TransactionMode withTransaction)
        {
            List<FbParameter> list = null;
            if (parameters != null)
            {
                list = new List<FbParameter>(parameters.Count);
                foreach (FbParameter p in parameters)
                    list.Add(p);
            }
            return ExecuteNonQuery(connection, sql, withTransaction, list);
        }

        /// <summary>
        /// Runs a statement with parameters; on error the transaction used is rolled back.
        /// </summary>
        public int ExecuteNonQuery(DbConnection connection, string sql, TransactionMode withTransaction, List<FbParameter> parameters)
        {
            return (int)Execute(connection, sql, withTransaction, parameters, false);
        }

        /// <summary>
        /// Returns the first column of the first row.
        /// </summary>
        public object ExecuteScalar(DbConnection connection, string sql)
        {
            return ExecuteScalar(connection, sql, TransactionMode.NoTransaction);
        }

        /// <summary>
        /// Returns the first column of the first row, in the given transaction mode.
        /// </summary>
        public object ExecuteScalar(DbConnection connection, string sql, TransactionMode withTransaction)
        {
            return ExecuteScalar(connection, sql, withTransaction, null);
        }

        /// <summary>
        /// Returns the first column of the first row, with parameters.
        /// </summary>
        public object ExecuteScalar(DbConnection connection, string sql, TransactionMode withTransaction, List<FbParameter> parameters)
        {
            return Execute(connection, sql, withTransaction, parameters, true);
        }

        private object Execute(DbConnection connection, string sql, TransactionMode withTransaction, List<FbParameter> parameters, bool scalar)
        {
            // SQLite's "Vacuum" has no Firebird statement; Firebird's own clean-up, a sweep of
            // the connection's database through the services API, is carried out instead.
            if (string.Equals(sql.Trim(), "Vacuum", StringComparison.OrdinalIgnoreCase))
            {
                FbValidation sweep = new FbValidation(connection.ConnectionString);
                sweep.Options = FbValidationFlags.SweepDatabase;
                sweep.Execute();
                return 0;
            }
            FbCommand cmd = PrepareCommand(connection, sql, withTransaction);
            try
            {
                if (parameters != null)
                {
                    foreach (FbParameter p in parameters)
                    {
                        // A parameter belongs to one collection only, so a copy is added; null
                        // values go to the database as DBNull.
                        FbParameter copy = (FbParameter)((ICloneable)p).Clone();
                        if (copy.Value == null)
                            copy.Value = DBNull.Value;
                        cmd.Parameters.Add(copy);
                    }
                }
                object result = scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
                if (withTransaction == TransactionMode.AutoCommit && cmd.Transaction != null)
                    cmd.Transaction.Commit();
                return result;
            }
            catch
            {
                if (cmd.Transaction != null && cmd.Transaction.Connection != null)
                    cmd.Transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The own connection is opened with the transaction mode; any other one is only opened.
        /// </summary>
        private FbCommand PrepareCommand(DbConnection connection, string sql, TransactionMode withTransaction)
        {
            FbConnection fbConnection = (FbConnection)connection;
            if (fbConnection == Connection)
                OpenConnection(withTransaction);
            else if (fbConnection.State == ConnectionState.Closed)
                fbConnection.Open();

            FbTransaction transaction = null;
            if (fbConnection == _connection && _transaction != null && _transaction.Connection != null)
                transaction = _transaction;
            return new FbCommand(sql, fbConnection, transaction);
        }

        /// <summary>
        /// Opens the own connection with no transaction.
        /// </summary>
        public void OpenConnection()
        {
            OpenConnection(TransactionMode.NoTransaction);
        }

        /// <summary>
        /// Opens the own connection if closed and, unless NoTransaction, begins the shared
        /// transaction when none is open.
        /// </summary>
        public void OpenConnection(TransactionMode withTransaction)
        {
            if (Connection.State == ConnectionState.Closed)
            {
                _connection.Open();
                _transaction = null;
            }

            if (withTransaction != TransactionMode.NoTransaction)
                if ((_transaction == null) || (_transaction.Connection == null))
                    _transaction = _connection.BeginTransaction();
        }

        /// <summary>
        /// Commits an open shared transaction and closes the own connection.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                if ((_transaction != null) && (_transaction.Connection != null))
                    _transaction.Commit();
            }
            catch
            {
                _transaction.Rollback();
                throw;
            }

            if ((_connection != null) && (_connection.State != ConnectionState.Closed))
                _connection.Close();
        }

        /// <summary>
        /// Closes and releases the own connection.
        /// </summary>
        public void Dispose()
        {
            CloseConnection();
            if (_connection != null)
                _connection.Dispose();
            _connection = null;
        }

        /// <summary>
        /// Writes the added, changed and deleted rows of a table, one statement per row; AutoCommit
        /// commits them together.
        /// </summary>
        public int Update(DataTable tab, TransactionMode withTransaction)
        {
            int nUpdate = 0;
            TransactionMode rowMode = withTransaction == TransactionMode.NoTransaction ? TransactionMode.NoTransaction : TransactionMode.Transaction;
            foreach (DataRow row in tab.Rows)
            {
                string sql = CreateSqlCommand(row);
                if (!string.IsNullOrEmpty(sql))
                    nUpdate += ExecuteNonQuery(Connection, sql, rowMode);
            }
            if (withTransaction == TransactionMode.AutoCommit && _transaction != null && _transaction.Connection != null)
                _transaction.Commit();

            return nUpdate;
        }

        /// <summary>
        /// Writes every table of the set; a table that fails is rolled back and its error thrown.
        /// </summary>
        public int Update(DataSet dataSet, TransactionMode withTransaction)
        {
            int nUpdate = 0;
            foreach (DataTable t in dataSet.Tables)
            {
                nUpdate += Update(t, withTransaction);
            }
            return nUpdate;
        }

        /// <summary>
        /// Returns the INSERT, UPDATE or DELETE statement for the row's state, or an empty string.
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

        private static string GenerateDeleteRowSql(DataRow row)
        {
            return "DELETE FROM " + row.Table.TableName + " WHERE " + GetPrimaryKey(row);
        }

        private static string GenerateUpdateRowSql(DataRow row)
        {
            string where = string.Empty;
            string setvalue = string.Empty;
            foreach (DataColumn col in row.Table.Columns)
            {
                if (col.AutoIncrement == false)
                {
                    if (!string.IsNullOrEmpty(setvalue))
                        setvalue += ", ";
                    setvalue += col.ColumnName + " = ";

                    if (col.DataType == typeof(byte[]))
                        setvalue += "@" + col.ColumnName;
                    else if (row[col.ColumnName] != DBNull.Value)
                        setvalue += "'" + row[col.ColumnName].ToString().Replace("'", "''") + "'";
                    else
                        setvalue += "null";
                }
                else
                {
                    if (row[col.ColumnName] != DBNull.Value)
                        where = col.ColumnName + " = " + row[col.ColumnName].ToString() + " ";
                }
            }

            if (string.IsNullOrEmpty(where))
                where = GetPrimaryKey(row);

            return "UPDATE " + row.Table.TableName + " SET " + setvalue + " WHERE " + where;
        }

        /// <summary>
        /// INSERT of the row's values as literals; auto-increment columns are left to the
        /// database.
        /// </summary>
        public static string GenerateInsertRowSql(DataRow row)
        {
            return GenerateInsertRowSql(row, false);
        }

        /// <summary>
        /// INSERT of the row; with parameters (and always for byte[] columns) each value is
        /// written as @ColumnName.
        /// </summary>
        public static string GenerateInsertRowSql(DataRow row, bool withParameters)
        {
            string cols = string.Empty;
            string values = string.Empty;

            foreach (DataColumn col in row.Table.Columns)
            {
                if (!col.AutoIncrement)
                {
                    if (!string.IsNullOrEmpty(cols))
                    {
                        cols += ", ";
                        values += ", ";
                    }
                    cols += col.ColumnName;

                    if (withParameters | (col.DataType == typeof(System.Byte[])))
                        values += "@" + col.ColumnName;
                    else if (row[col.ColumnName] != DBNull.Value)
                        values += "'" + row[col.ColumnName].ToString().Replace("'", "''") + "'";
                    else
                        values += "null";
                }
            }

            return "INSERT INTO " + row.Table.TableName + " (" + cols + ") VALUES(" + values + ") ";
        }

        private static string GetPrimaryKey(DataRow row)
        {
            string result = string.Empty;
            string incrementKey = string.Empty;
            string uniqueKey = string.Empty;
            string allcolumnKey = string.Empty;

            foreach (DataColumn col in row.Table.PrimaryKey)
            {
                if (GetOriginalValue(row, col) != DBNull.Value)
                {
                    if (!string.IsNullOrEmpty(result))
                        result += " AND ";

                    result += col.ColumnName + " = '" + GetOriginalValue(row, col).ToString().Replace("'", "''") + "' ";
                }
            }

            if (string.IsNullOrEmpty(result))
            {
                foreach (DataColumn col in row.Table.Columns)
                {
                    if (col.AutoIncrement)
                    {
                        if (GetOriginalValue(row, col) != DBNull.Value)
                            incrementKey = col.ColumnName + " = '" + GetOriginalValue(row, col).ToString().Replace("'", "''") + "' ";
                        break;
                    }
                    else if (col.Unique)
                    {
                        if (GetOriginalValue(row, col) != DBNull.Value)
                        {
                            if (!string.IsNullOrEmpty(uniqueKey))
                                uniqueKey += " AND ";

                            uniqueKey += col.ColumnName + " = '" + GetOriginalValue(row, col).ToString().Replace("'", "''") + "' ";
                        }
                    }
                    if (GetOriginalValue(row, col) != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(allcolumnKey))
                            allcolumnKey += " AND ";

                        allcolumnKey += col.ColumnName + " = '" + GetOriginalValue(row, col).ToString().Replace("'", "''") + "' ";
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

        private static object GetOriginalValue(DataRow row, DataColumn col)
        {
            return row[col, DataRowVersion.Original];
        }

        /// <summary>
        /// Fills the set from the query; returns the error instead of throwing.
        /// </summary>
        public Exception Fill(DbConnection connection, DataSet dataSet, string sql)
        {
            return Fill(connection, dataSet, sql, null);
        }

        /// <summary>
        /// Fills the set (into tableName when given); returns the error, and the set is cleared.
        /// </summary>
        public Exception Fill(DbConnection connection, DataSet dataSet, string sql, string tableName)
        {
            Exception result = null;
            try
            {
                FbDataAdapter adapter = new FbDataAdapter(PrepareCommand(connection, sql, TransactionMode.NoTransaction));
                if (tableName != null)
                    adapter.Fill(dataSet, tableName);
                else
                    adapter.Fill(dataSet);
            }
            catch (Exception e)
            {
                result = e;
                dataSet.Clear();
            }

            return result;
        }

        /// <summary>
        /// Next value of the table's generator GEN_table_field: GEN_ID(generator, increment) + 1.
        /// </summary>
        public long GetAutoincrementSeed(DbConnection connection, string tableName, string fieldName, long increment)
        {
            string sql = "SELECT GEN_ID(GEN_" + tableName.ToUpper() + "_" + fieldName.ToUpper() + ", CAST(@Increment AS BIGINT)) FROM RDB$DATABASE";
            object o = ExecuteScalar(connection, sql, TransactionMode.NoTransaction, new List<FbParameter> { new FbParameter("@Increment", increment) });
            return Convert.ToInt64(o) + 1;
        }

        /// <summary>
        /// Writes the table's changes and accepts them.
        /// </summary>
        public int SaveDataTable(DataTable tab)
        {
            int res = this.Update(tab, TransactionMode.AutoCommit);
            if (res >= 0)
                tab.AcceptChanges();

            return res;
        }

        /// <summary>
        /// Writes the changes of every table and accepts them.
        /// </summary>
        public int SaveDataSet(DataSet dataSet)
        {
            int res = this.Update(dataSet, TransactionMode.AutoCommit);
            if (res >= 0)
                dataSet.AcceptChanges();

            return res;
        }

        /// <summary>
        /// Makes the column the table's only primary key (not null, optionally auto-increment).
        /// </summary>
        public static void SetFieldAsPrimaryKey(DataTable tab, string fieldName, bool autoIncremet)
        {
            try
            {
                tab.Columns[fieldName].AllowDBNull = false;
                tab.Columns[fieldName].AutoIncrement = autoIncremet;
                tab.PrimaryKey = new DataColumn[] { tab.Columns[fieldName] };
            }
            catch { }
        }

        /// <summary>
        /// Date text as stored in the VARCHAR(23) date fields.
        /// </summary>
        public static string DateTimeToStr(DateTime datetime)
        {
            return datetime.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// A new, closed connection with the same connection string.
        /// </summary>
        public static DbConnection CloneDbConnection(DbConnection connection)
        {
            return new FbConnection(connection.ConnectionString);
        }

        /// <summary>
        /// A command of the connection's provider.
        /// </summary>
        public static DbCommand CreateDbCommand(string sql, DbConnection connection)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }

        /// <summary>
        /// A command of the connection's provider, in the transaction.
        /// </summary>
        public static DbCommand CreateDbCommand(string sql, DbConnection connection, DbTransaction transaction)
        {
            DbCommand command = CreateDbCommand(sql, connection);
            command.Transaction = transaction;
            return command;
        }

        /// <summary>
        /// A parameter of the connection's provider.
        /// </summary>
        public static DbParameter CreateDbParameter(DbConnection connection, string name, object value)
        {
            DbParameter parameter = connection.CreateCommand().CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// A data adapter of the connection's provider; with updateCommands it also gets the
        /// INSERT, UPDATE and DELETE commands built from the query.
        /// </summary>
        public static DbDataAdapter CreateDataAdapter(string sql, DbConnection connection, bool updateCommands)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(connection);
            DbDataAdapter adapter = factory.CreateDataAdapter();
            adapter.SelectCommand = CreateDbCommand(sql, connection);
            if (updateCommands)
            {
                DbCommandBuilder builder = factory.CreateCommandBuilder();
                builder.DataAdapter = adapter;
                builder.ConflictOption = ConflictOption.OverwriteChanges;
                adapter.DeleteCommand = builder.GetDeleteCommand(true);
                adapter.InsertCommand = builder.GetInsertCommand(true);
                adapter.UpdateCommand = builder.GetUpdateCommand(true);
            }
            return adapter;
        }

        /// <summary>
        /// Puts every command of the adapter into the transaction.
        /// </summary>
        public static void SetTransactionToDataAdapter(DbDataAdapter adapter, DbTransaction transaction)
        {
            foreach (DbCommand command in new DbCommand[] { adapter.SelectCommand, adapter.InsertCommand, adapter.UpdateCommand, adapter.DeleteCommand })
            {
                if (command != null)
                    command.Transaction = transaction;
            }
        }

        /// <summary>
        /// Character lengths of the user tables' text columns, keyed "table.field" in lower case.
        /// </summary>
        public static Dictionary<string, int> GetFieldsLenght(FbConnection connection)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            string sql = "SELECT TRIM(RF.RDB$RELATION_NAME), TRIM(RF.RDB$FIELD_NAME), F.RDB$CHARACTER_LENGTH " +
                "FROM RDB$RELATION_FIELDS RF JOIN RDB$FIELDS F ON F.RDB$FIELD_NAME = RF.RDB$FIELD_SOURCE " +
                "WHERE F.RDB$CHARACTER_LENGTH IS NOT NULL AND COALESCE(RF.RDB$SYSTEM_FLAG, 0) = 0";
            bool wasClosed = connection.State == ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                using (DbDataReader reader = CreateDbCommand(sql, connection).ExecuteReader())
                {
                    while (reader.Read())
                        result[reader.GetString(0).ToLower() + "." + reader.GetString(1).ToLower()] = Convert.ToInt32(reader.GetValue(2));
                }
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
            return result;
        }

        /// <summary>
        /// Splits the script into statements (SET TERM honoured) and runs each on its own; the
        /// errors are collected and the remaining statements still run.
        /// </summary>
        public static List<Exception> ExecuteScriptFirebird(DbConnection connection, string script)
        {
            List<Exception> errors = new List<Exception>();
            bool wasClosed = connection.State == ConnectionState.Closed;
            try
            {
                FbScript fbScript = new FbScript(script);
                fbScript.Parse();
                if (wasClosed)
                    connection.Open();
                foreach (FbStatement statement in fbScript.Results)
                {
                    try
                    {
                        CreateDbCommand(statement.Text, connection).ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        errors.Add(e);
                    }
                }
            }
            catch (Exception e)
            {
                errors.Add(e);
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
            return errors;
        }

        /// <summary>
        /// Backs the connection's database up to the file; the output goes to OnBackupRestore.
        /// </summary>
        public static void BackupDatabase(DbConnection connection, string backupPath)
        {
            FbBackup backup = new FbBackup(connection.ConnectionString);
            backup.BackupFiles.Add(new FbBackupFile(backupPath));
            // Without verbose output and a listener Execute returns before the file is written.
            backup.Verbose = true;
            backup.ServiceOutput += (s, e) => RaiseBackupRestore(connection, e);
            backup.Execute();
        }

        /// <summary>
        /// Restores the backup file over restorePath (a folder gets the connection's database file
        /// name); the output goes to OnBackupRestore with sender as its sender.
        /// </summary>
        public static void RestoreDatabase(DbConnection connection, string backupPath, string restorePath, object sender)
        {
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder(connection.ConnectionString);
            if (Directory.Exists(restorePath))
                restorePath = Path.Combine(restorePath, Path.GetFileName(builder.Database));
            builder.Database = restorePath;

            FbRestore restore = new FbRestore(builder.ToString());
            restore.BackupFiles.Add(new FbBackupFile(backupPath));
            restore.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
            restore.Verbose = true;
            restore.ServiceOutput += (s, e) => RaiseBackupRestore(sender, e);
            restore.Execute();
        }

        private static void RaiseBackupRestore(object sender, ServiceOutputEventArgs e)
        {
            if (OnBackupRestore != null)
                OnBackupRestore(sender, e);
        }

        #endregion
    }
}
