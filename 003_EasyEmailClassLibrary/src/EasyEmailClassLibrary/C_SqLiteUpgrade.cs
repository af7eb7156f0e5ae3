/*
 * Upgrades an SQLite-format database file to a newer data version by rebuilding it from a template
 * file. UpgradeDatabase derives the template (_Temp) and new (_New) file names from the source
 * path, checks versions read through C_SqSetings against FromDataVersion, and then calls
 * DbUpgrade. DbUpgrade runs DbCopyStructure, which copies the template schema into the new file,
 * and then DbCopyTables, which copies each table through DbCopyTable in blocks of 100 rows. On
 * success the new file is stamped with the template's version, the source is backed up, and the
 * source is overwritten by the new file. The connection fields are shared and reassigned by each
 * copy method, and DbCopyStructure, DbCopyTable, DbCopyTables and DbUpgrade catch errors and
 * return them instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Data.SQLite;
using System.Data.Common;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using FirebirdSql.Data.FirebirdClient;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Events are invoked directly on the calling thread, and Application.DoEvents is pumped during
    /// copying so a Windows Forms UI can repaint and handle input while rows are copied.
    /// </summary>
    public class C_SqLiteUpgrade : System.ComponentModel.Component
    {
        /// <summary>
        /// Source reader, replaced by each DbCopyTable and DbCopyTables call; FillDataSetBlock
        /// reads through it, so it works only after one of those methods has set it.
        /// </summary>
        private C_SqLiteLib sqLiteSource;
        /// <summary>
        /// Destination wrapper, replaced by DbCopyStructure, DbCopyTable and DbCopyTables; because
        /// DbCopyTables calls DbCopyTable, its finally block closes whichever instance was created
        /// last.
        /// </summary>
        private C_FirebirdLite sqLiteDest;
        private C_FirebirdLite sqLiteTemp;
        /// <summary>
        /// Holds sqlite_master rows read from the template, first the table definitions and then
        /// the index definitions.
        /// </summary>
        private DataSet dsTemplateTables;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set through FromDataVersion; UpgradeDatabase compares both the source file's version and
        /// the requested target version against it.
        /// </summary>
        C_Version _fromDataVersion;
        #region Events
        #region Update rows
        #region Delegates
        public delegate void RowUpdateDelegate(UpgradeRowEventArgs e);
        public delegate void UpdateTableDelegate(UpgradeTableEventArgs e);
        #endregion

        #region Row update event args
        public class UpgradeRowEventArgs : EventArgs
        {
            private int _rowIndex;
            private System.Data.DataRow _row;
            private bool _cancel;
            private System.Exception _exception;
            private int _maxRows;

            public UpgradeRowEventArgs(int maxRows, int rowIndex, System.Data.DataRow row)
            {
                _maxRows = maxRows;
                _rowIndex = rowIndex;
                _row = row;
            }

            public int RowIndex { get { return _rowIndex; } }
            public int MaxRows { get { return _maxRows; } }

            public System.Data.DataRow Row { get { return _row; } set { _row = value; } }
            public bool Cancel { get { return _cancel; } set { _cancel = value; } }

            /// <summary>
            /// Used for the after-row event, carrying the insert error for that row or null when
            /// the insert succeeded.
            /// </summary>
            public UpgradeRowEventArgs(int maxRows, int rowIndex, System.Data.DataRow row, System.Exception exception)
            {
                _maxRows = maxRows;
                _rowIndex = rowIndex;
                _row = row;
                _exception = exception;
            }

            public System.Exception Exception
            {
                get { return _exception; }
                set { _exception = value; }
            }

            /// <summary>
            /// Computed by Progress; with MaxRows 250 and RowIndex 49 it gives 20. MaxRows is 0
            /// when the row count query failed, and then Percent is always 0.
            /// </summary>
            public int Percent { get { return Progress(_maxRows, _rowIndex); } }
        }
        #endregion
        #region Before update rows
        /// <summary>
        /// Raised before each row is copied.
        /// </summary>
        public event RowUpdateDelegate OnBeforeRowUpdate;
        #endregion
        #region After update rows
        /// <summary>
        /// Raised after each row is copied.
        /// </summary>
        public event RowUpdateDelegate OnAfterRowUpdate;
        #endregion
        #endregion

        #region Update tables
        #region Delegates
        public delegate void CreateStructureDelegate(CreateStructureEventArgs e);
        #endregion

        #region Table update event args
        public class UpgradeTableEventArgs : EventArgs
        {
            private int _maxTableCount;
            private int _tableIndex;
            private bool _cancel;
            private System.Exception _exception;
            private System.Data.DataTable _dataTable;

            public UpgradeTableEventArgs(int maxTableCount, int tableIndex, System.Data.DataTable table)
            {
                _maxTableCount = maxTableCount;
                _dataTable = table;
                _tableIndex = tableIndex;
            }

            public UpgradeTableEventArgs(int maxTableCount, int tableIndex, System.Data.DataTable table, System.Exception exception)
            {
                _maxTableCount = maxTableCount;
                _dataTable = table;
                _tableIndex = tableIndex;
                _exception = exception;
            }

            public int TableIndex { get { return _tableIndex; } }
            public int MaxTableCount { get { return _maxTableCount; } set { _maxTableCount = value; } }

            /// <summary>
            /// Null when the args were built without a table.
            /// </summary>
            public string TableName
            {
                get
                {
                    if (_dataTable != null)
                        return _dataTable.TableName;
                    return null;
                }
            }

            public bool Cancel { get { return _cancel; } set { _cancel = value; } }

            public System.Exception Exception { get { return _exception; } }

            public System.Data.DataTable DataTable { get { return _dataTable; } set { _dataTable = value; } }

            /// <summary>
            /// TableIndex counts tables, not blocks, so every block of one table reports the same
            /// Percent.
            /// </summary>
            public int Percent { get { return Progress(_maxTableCount, _tableIndex); } }
        }
        #endregion

        #region Before update table
        /// <summary>
        /// Raised once per 100-row block rather than once per table; setting Cancel skips only that
        /// block's rows.
        /// </summary>
        public event UpdateTableDelegate OnBeforeTableUpdate;
        #endregion

        #region After update table
        /// <summary>
        /// Raised after each block with Exception set when the row loop itself failed; failures of
        /// single inserts are reported through OnAfterRowUpdate instead.
        /// </summary>
        public event UpdateTableDelegate OnAfterTableUpdate;
        #endregion
        #endregion

        #region Update structure
        #region Events
        /// <summary>
        /// Raised before each CREATE statement is executed; the Sql left in the args after the
        /// handlers return is what runs.
        /// </summary>
        public event CreateStructureDelegate OnBeforeCreateStructure;
        #endregion

        #region Classes
        public class CreateStructureEventArgs : EventArgs
        {
            private string _sql;
            private bool _cancel;

            private System.Data.DataRow _row;

            public CreateStructureEventArgs(DataRow configRow, string sqlCommand)
            {
                _row = configRow;
                _sql = sqlCommand;
            }

            public System.Data.DataRow Row { get { return _row; } set { _row = value; } }

            public string TableName
            {
                get
                {
                    // Reads the tbl_Name column of the sqlite_master row, which for an index row
                    // names the table the index belongs to.
                    if (_row != null)
                        return _row["tbl_Name"].ToString();
                    return null;
                }
            }
            public string Sql { get { return _sql; } set { _sql = value; } }
            public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        }
        #endregion
        #endregion

        #endregion

        public C_SqLiteUpgrade()
        {
            InitializeComponent();
        }

        public C_SqLiteUpgrade(System.ComponentModel.IContainer container)
        {
            // Adding to the container lets the container dispose this component along with its
            // own.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Data version from which upgrade.
        /// </summary>
        [Browsable(true)]
        public string FromDataVersion
        {
            get
            {
                if (_fromDataVersion != null)
                {
                    return _fromDataVersion.ToString();
                }
                return null;
            }
            set
            {
                _fromDataVersion = new C_Version(value);
            }
        }

        /// <summary>
        /// Calculate progress index. It is number from 0 to 100.
        /// </summary>
        /// <param name="max">Total length.</param>
        /// <param name="index">Current index in total length.</param>
        public static int Progress(int max, int index)
        {
            // Returns 0 for an empty total or a negative index; otherwise the share of items done,
            // counting the current index as done.
            if (max <= 0 | index < 0)
                return 0;
            // Equivalent to 100 * (index + 1) / max, truncated: max 4 and index 1 give 100 / (4 /
            // 2) = 50, and the last index (max - 1) gives 100.
            return (int)(100 / (max / (index + 1f)));
        }

        /// <summary>
        /// Recreates the template's tables and explicit indexes in the destination, optionally
        /// after deleting the destination file, and returns the first error or null.
        /// </summary>
        public System.Exception DbCopyStructure(string templateConnectionString, string destConnectionString, bool dropTables)
        {
            System.Exception exception = null;
            try
            {
                sqLiteDest = new C_FirebirdLite(destConnectionString);
                sqLiteTemp = new C_FirebirdLite(templateConnectionString);
                dsTemplateTables = new DataSet("DATASET");
                // sqlite_sequence is SQLite's internal AUTOINCREMENT counter table and cannot be
                // created by user SQL, so it is left out.
                sqLiteTemp.Fill(sqLiteTemp.Connection, dsTemplateTables, "select * from sqlite_master where type = 'table' AND Not Name = 'sqlite_sequence'");

                if (dropTables)
                {
                    // The destination file path is taken from the connection string's Data Source,
                    // and the whole file is removed rather than single tables.
                    SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder(destConnectionString);
                    if (File.Exists(builder.DataSource))
                        File.Delete(builder.DataSource);
                    
                }

                if (dsTemplateTables != null && dsTemplateTables.Tables.Count == 1)
                {
                    foreach (System.Data.DataRow row in dsTemplateTables.Tables[0].Rows)
                    {
                        string sql = string.Empty;
                        // The replacement is case-sensitive, so only stored definitions containing
                        // the exact text "CREATE TABLE" are rewritten.
                        sql = row["Sql"].ToString().Replace("CREATE TABLE", "CREATE OR ALTER TABLE "); 
                        CreateStructureEventArgs args = new CreateStructureEventArgs(row, sql);
                        if (OnBeforeCreateStructure != null)
                        {
                            OnBeforeCreateStructure(args);
                        }
                        // Runs args.Sql instead of the local sql, so a handler's rewrite takes
                        // effect.
                        sqLiteDest.ExecuteNonQuery(sqLiteDest.Connection, args.Sql);
                    }
                }

                // Clearing removes the table-definition rows so the index query's rows are not
                // appended to them in the same DataSet.
                dsTemplateTables.Clear();
                // Indexes created automatically for PRIMARY KEY and UNIQUE constraints have NULL
                // sql in sqlite_master, so only explicitly created indexes are copied; the others
                // come back with their table definitions.
                sqLiteTemp.Fill(sqLiteTemp.Connection, dsTemplateTables, "select * from sqlite_master where type = 'index' AND Not Name = 'sqlite_sequence' AND Sql is NOT Null AND Sql <> ''");

                if (dsTemplateTables != null && dsTemplateTables.Tables.Count == 1)
                {
                    foreach (System.Data.DataRow row in dsTemplateTables.Tables[0].Rows)
                    {
                        string sql = string.Empty;
                        // For example, "CREATE UNIQUE INDEX ix ON t(a)" becomes "CREATE UNIQUE
                        // INDEX IF NOT EXISTS ix ON t(a)", so rerunning against an existing
                        // destination does not fail on duplicates.
                        sql = row["Sql"].ToString().Replace(" INDEX ", " INDEX IF NOT EXISTS "); 
                        CreateStructureEventArgs args = new CreateStructureEventArgs(row, sql);
                        if (OnBeforeCreateStructure != null)
                        {
                            OnBeforeCreateStructure(args);
                        }
                        sqLiteDest.ExecuteNonQuery(sqLiteDest.Connection, args.Sql);
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                // Both connections are closed whether the copy finished or failed partway.
                sqLiteDest.CloseConnection();
                sqLiteTemp.CloseConnection();
            }
            return exception;
        }

        /// <summary>
        /// Copies one source table into the destination in 100-row blocks, raising table events per
        /// block and row events per row. It returns only errors that stop the copy; per-row insert
        /// errors are reported through OnAfterRowUpdate and do not end the loop.
        /// </summary>
        public System.Exception DbCopyTable(string sourceConnectionString, string destConnectionString,
            string sourceTableName, string destTableName, bool dropDestTable, int maxTabIndex, int tabIndex, out bool cancel)
        {
            System.Exception exception = null;
            cancel = false;
            try
            {
                sqLiteDest = new C_FirebirdLite(destConnectionString);
                sqLiteSource = new C_SqLiteLib(sourceConnectionString);

                if (dropDestTable)
                {
                    try
                    {
                        // Errors here, such as a missing destination table, are ignored and the
                        // copy continues.
                        sqLiteDest.ExecuteNonQuery(sqLiteDest.Connection, "DELETE FROM " + destTableName, C_FirebirdLite.TransactionMode.NoTransaction);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        sqLiteDest.CloseConnection();
                    }
                }

                int maxRows = 0;
                try
                {
                    // Counts Id values to size progress; if the table has no Id column or the
                    // query fails, maxRows stays 0.
                    string sql = "SELECT Count(Id) FROM " + sourceTableName;
                    object objRes = sqLiteSource.ExecuteScalar(sql);
                    if (objRes != null)
                    {
                        // SQLite returns COUNT as a 64-bit integer, which is unboxed as Int64
                        // before being narrowed to int.
                        maxRows = (int)((Int64)objRes);
                    }
                }
                catch
                {
                }
                int offset = 0; 
                int limit = 100;
                // The first block is read before the loop; an empty or failed read leaves the loop
                // body unexecuted.
                DataSet ds = FillDataSetBlock(sourceTableName, offset, limit);

                // rowIndex runs across all blocks, so row progress is measured against the whole
                // table's count.
                int rowIndex = 0;
                while (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                {
                    // The block's DataTable gets the source table name so handlers and the
                    // after-table event see it.
                    ds.Tables[0].TableName = sourceTableName;
                    System.Data.DataTable tab = ds.Tables[0];
                    UpgradeTableEventArgs tableEventArgs = new UpgradeTableEventArgs(maxTabIndex, tabIndex, tab);
                    if (OnBeforeTableUpdate != null)
                    {
                        OnBeforeTableUpdate(tableEventArgs);
                    }
                    // The out value holds the answer for the most recent block; a cancelled block
                    // is skipped, yet the next block is still read and the event asks again.
                    cancel = tableEventArgs.Cancel;
                    Exception tableException = null;
                    if (!cancel)
                    {
                        try
                        {
                            foreach (System.Data.DataRow sourceRow in tab.Rows)
                            {
                                
                                if (OnBeforeRowUpdate != null)
                                {
                                    UpgradeRowEventArgs args = new UpgradeRowEventArgs(maxRows, rowIndex, sourceRow);
                                    OnBeforeRowUpdate(args);
                                }
                                Exception exceptionRow = null;

                                try
                                {
                                    string sqlText = C_FirebirdLite.GenerateInsertRowSql(sourceRow);

                                    int parIndex = 0;
                                    // One parameter is built for each column, named "@" plus the
                                    // column name, in column order.
                                    List<FbParameter> cmdParameters = new List<FbParameter>(tab.Columns.Count);
                                    foreach (DataColumn column in tab.Columns)
                                    {
                                        // The second argument is the parameter's initial value; it
                                        // is replaced by the row's value just below.
                                        FbParameter parameter = new FbParameter("@"+column.ColumnName, (object)column.DataType);
                                        parameter.Value = sourceRow[column.ColumnName];
                                        // Resetting the type makes the provider infer the database
                                        // type from the row's actual value rather than from the
                                        // earlier initial value.
                                        parameter.ResetDbType();
                                        cmdParameters.Add(parameter);
                                        parIndex++;
                                    }
                                    int res = sqLiteDest.ExecuteNonQuery(sqLiteDest.Connection, sqlText, C_FirebirdLite.TransactionMode.Transaction, cmdParameters);
                                    // Each insert must affect exactly one row; any other count is
                                    // raised as an error naming the table and row index.
                                    if (res != 1)
                                    {
                                        throw new Exception("Insert row error. (Table name \"" + destTableName + "\", row index=" + rowIndex.ToString() + ")");
                                    }

                                    Application.DoEvents();
                                }
                                catch (Exception e)
                                {
                                    // The error is kept only for this row's after-row event; the
                                    // loop goes on to the next row.
                                    exceptionRow = e;
                                }

                                if (OnAfterRowUpdate != null)
                                {
                                    UpgradeRowEventArgs args = new UpgradeRowEventArgs(maxRows, rowIndex, sourceRow, exceptionRow);
                                    OnAfterRowUpdate(args);
                                }
                                rowIndex++;
                                Application.DoEvents();
                            }
                        }
                        catch (Exception e)
                        {
                            tableException = e;
                        }
                    }
                    if (OnAfterTableUpdate != null)
                    {
                        OnAfterTableUpdate(new UpgradeTableEventArgs(maxTabIndex, tabIndex, ds.Tables[0], tableException));
                    }
                    ds.Dispose();
                    Application.DoEvents();
                    // With 250 source rows, blocks are read at offsets 0, 100 and 200; the read at
                    // 300 is empty and ends the loop.
                    offset += limit;
                    ds = FillDataSetBlock(sourceTableName, offset, limit);

                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                sqLiteDest.CloseConnection();
                sqLiteSource.CloseConnection();
            }
            return exception;
        }

        /// <summary>
        /// Reads one page of the source table with LIMIT/OFFSET through sqLiteSource, which the
        /// caller must have created first.
        /// </summary>
        private DataSet FillDataSetBlock(string sourceTableName, int offset, int limit)
        {
            DataSet res = new DataSet("DATASET");
            sqLiteSource.Fill(res, "select * from " + sourceTableName + " LIMIT " + limit.ToString() + " OFFSET " + offset.ToString());
            return res;
        }


        /// <summary>
        /// Copies every table listed in the destination's schema from the source, stopping at the
        /// first returned error or cancellation.
        /// </summary>
        public System.Exception DbCopyTables(string sourceConnectionString, string destConnectionString, bool dropDestTable)
        {
            System.Exception exception = null;
            try 
            {
                sqLiteDest = new C_FirebirdLite(destConnectionString);
                sqLiteSource = new C_SqLiteLib(sourceConnectionString);
                DataSet dsMaster = new DataSet("DATASET");
                // The table list comes from the destination's sqlite_master, so it is the set of
                // tables DbCopyStructure built, not the source's own list.
                exception = sqLiteDest.Fill(sqLiteDest.Connection, dsMaster, "select * from sqlite_master where type = 'table' AND Not Name = 'sqlite_sequence'");
                // Closed before the loop because each DbCopyTable call creates and closes its own
                // connections.
                sqLiteDest.CloseConnection();
                if (dsMaster != null && dsMaster.Tables.Count == 1)
                {
                    int tabIndex = 0;
                    foreach (System.Data.DataRow row in dsMaster.Tables[0].Rows)
                    {
                        string sourceTableName = row["tbl_name"].ToString();
                        string destTableName = sourceTableName;
                        bool cancel = false;
                        // An error returned for a table is kept and stops the loop, as does cancel.
                        System.Exception tableError = DbCopyTable(sourceConnectionString, destConnectionString, 
                            sourceTableName, destTableName, dropDestTable, 
                            dsMaster.Tables[0].Rows.Count, tabIndex, out cancel);
                        if (tableError != null)
                        {
                            exception = tableError;
                            break;
                        }

                        if (cancel)
                            break;
                        tabIndex++;
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                sqLiteDest.CloseConnection();
                sqLiteSource.CloseConnection();
            }
            return exception;
        }

        public System.Exception UpgradeDatabase(string sourceConnectionString, C_Version toDataVersion, bool dropDestTables)
        {
            string templateConnectionString = null;
            string destConnectionString = null;
            

            System.Data.SQLite.SQLiteConnectionStringBuilder builder = new System.Data.SQLite.SQLiteConnectionStringBuilder(sourceConnectionString);

            string baseFile = builder.DataSource;
            // The template's Data Source is the bare file name with "_Temp" added and no
            // directory: "C:\data\mail.db" gives "mail_Temp.db".
            builder.DataSource = Path.GetFileNameWithoutExtension(baseFile) + "_Temp" + Path.GetExtension(baseFile);
            templateConnectionString = builder.ConnectionString;

            // The new file sits beside the source: "C:\data\mail.db" gives "C:\data\mail_New.db".
            builder.DataSource = Path.GetDirectoryName(baseFile) + "\\" + Path.GetFileNameWithoutExtension(baseFile) + "_New" + Path.GetExtension(baseFile);
            destConnectionString = builder.ConnectionString; 

            C_SqSetings tempSetings = new C_SqSetings(templateConnectionString);
            C_Version tempVersion = new C_Version(tempSetings.LoadDataVersion());
            C_SqSetings sourceSetings = new C_SqSetings(sourceConnectionString);
            C_Version sourceVersion = new C_Version(sourceSetings.LoadDataVersion());

            // The template must be strictly newer than the source; otherwise the upgrade has
            // nothing to add.
            if(sourceVersion.CompareTo(tempVersion) >= 0)
                return new System.Exception("Incorrect version of data template.");

            // The source may not be newer than FromDataVersion, and the requested target must be
            // strictly newer than it.
            if (sourceVersion.CompareTo(_fromDataVersion) > 0)
                return new System.Exception("Incorrect version of data.");
            if (toDataVersion.CompareTo(_fromDataVersion) <= 0)
                return new System.Exception("Incorrect data upgrade version.");

            System.Exception exception = DbUpgrade(sourceConnectionString, destConnectionString, templateConnectionString, dropDestTables);

            if (exception == null)
            {
                try
                {
                    C_SqSetings setings = new C_SqSetings(destConnectionString);
                    // The new file is stamped with the template's version; toDataVersion is used
                    // only in the check above.
                    setings.UpdateVersion(tempVersion);

                    #region Rename files
                    if (File.Exists(baseFile))
                    {
                        // The backup is named with "_v_" and the source version text added to the
                        // file name; an existing backup with that name is kept as is.
                        string srcFileRenameToBackup = Path.GetDirectoryName(baseFile) + "\\" + AddPostFix(baseFile, "_v_" +sourceVersion.ToString());
                        if (!File.Exists(srcFileRenameToBackup))
                        {
                            File.Copy(baseFile, srcFileRenameToBackup, true);     
                        }
                        Application.DoEvents();
                        string destFile = AddPostFix(baseFile, "_New");

                        // The new file is copied over the source with overwrite and then deleted,
                        // leaving only the upgraded file under the source name.
                        File.Copy(Path.GetDirectoryName(baseFile) + "\\" + destFile, baseFile, true);
                        Application.DoEvents();
                        File.Delete(Path.GetDirectoryName(baseFile) + "\\" + destFile);
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    exception = e;
                }
            }

            return exception;

        }

        /// <summary>
        /// Returns a bare file name without the directory, with postFix inserted before the
        /// extension: "C:\data\mail.db" with "_New" gives "mail_New.db".
        /// </summary>
        private static string AddPostFix(string fileName, string postFix)
        {
            return Path.GetFileNameWithoutExtension(fileName) + postFix + Path.GetExtension(fileName);
        }

        /// <summary>
        /// Builds the schema first and copies data only if that step succeeded, returning the first
        /// error or null.
        /// </summary>
        public System.Exception DbUpgrade(string sourceConnectionString, string destConnectionString, string templateConnectionString,
            bool dropDestTable)
        {
            System.Exception exception = null;
            try 
            {
                System.Exception exceptionLocal = DbCopyStructure(templateConnectionString, destConnectionString, dropDestTable);
                if (exceptionLocal == null)
                {
                    exceptionLocal = DbCopyTables(sourceConnectionString, destConnectionString, dropDestTable);
                }
                // Rethrowing moves either step's error into the single catch so one exception is
                // returned.
                if (exceptionLocal != null)
                    throw exceptionLocal;
            }
            catch (Exception e)
            {
                exception = e;
            }
            return exception;
        }

        /// <summary>
        /// Follows the standard Component dispose pattern, releasing the designer container only on
        /// explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
