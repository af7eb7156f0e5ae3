using System;
using FirebirdSql.Data.FirebirdClient;

namespace C_UsLibPublic.Db
{
    /// <summary>
    /// Schema checks on a mail database.
    /// </summary>
    public static class EmailDb
    {
        /// <summary>
        /// True when the database has a table of that (upper-case) name.
        /// </summary>
        public static bool ExistsTable(FirebirdMailDb database, string tableName)
        {
            return Exists(database, "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = @Name", tableName);
        }

        /// <summary>
        /// True when the database has an index of that (upper-case) name.
        /// </summary>
        public static bool ExistsIndex(FirebirdMailDb database, string indexName)
        {
            return Exists(database, "SELECT COUNT(*) FROM RDB$INDICES WHERE RDB$INDEX_NAME = @Name", indexName);
        }

        private static bool Exists(FirebirdMailDb database, string sql, string name)
        {
            using (FbConnection connection = new FbConnection(database.ConnectionString))
            using (FbCommand command = new FbCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@Name", name);
                connection.Open();
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }
    }

    /// <summary>
    /// A Firebird mail database file, opened embedded.
    /// </summary>
    public class FirebirdMailDb
    {
        private readonly string _connectionString;

        /// <summary>
        /// Uses the database file at databasePath.
        /// </summary>
        public FirebirdMailDb(string databasePath)
        {
            _connectionString = "ServerType=1;ClientLibrary=libfbclient.so.2;Pooling=false;charset=utf8;User=sysdba;Password=masterkey;Database=" + databasePath;
        }

        /// <summary>
        /// Embedded connection string of the database.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
        }
    }

    /// <summary>
    /// A SQLite mail database file.
    /// </summary>
    public class SqliteMailDb
    {
        private readonly string _connectionString;

        /// <summary>
        /// Uses the database file at databasePath.
        /// </summary>
        public SqliteMailDb(string databasePath)
        {
            _connectionString = "Data Source=" + databasePath + ";Version=3";
        }

        /// <summary>
        /// Connection string of the database.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
        }
    }
}
