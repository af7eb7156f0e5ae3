/*
 * Holds the small data classes passed between the mail client's folder, flag, move and
 * notification code, plus the routines that copy a database into a target opened through
 * C_FirebirdLite. C_FolderInfo, C_UpdateFlag, C_MoveMessage and C_NotifyData mostly bundle values
 * behind get/set properties; C_MoveMessage and C_NotifyData also derive some values in their
 * constructors. C_SqUpgrade can create tables from a template's schema, copy one table row by row,
 * or copy every table of a source connection into a target, renaming some columns and splitting
 * the messages table in two. Copy progress goes out through OnCopyEvent, and row failures come
 * back as a returned Exception rather than a throw.
 */
using System;
using System.Web;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data.Sql;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.Win32;
using FirebirdSql.Data.FirebirdClient;
using HtmlEditorClassLibrary;
using LumiSoft.Net;
using LumiSoft.Net.MIME;
using LumiSoft.Net.SMTP.Client;
using LumiSoft.Net.POP3.Client;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using EasyEmailClassLibrary;
using C_UsLibPublic;

namespace EasyEmailClient
{
    /// <summary>
    /// Pairs a folder's data row with its account; Folder is not set by the constructor and stays
    /// null until assigned.
    /// </summary>
    public class C_FolderInfo
    {
        private DataRow _row;
        private C_Folder _folder;
        private C_Account _account;
        
        public C_FolderInfo(DataRow folderRow,C_Account account)
        {
            _row = folderRow;
            _account = account;
        }
        public DataRow Row
        {
            set { _row = value; }
            get { return _row; }
        }
        public C_Folder Folder
        {
            set { _folder = value; }
            get { return _folder; }
        }
        public C_Account Account
        {
            set { _account = value; }
            get { return _account; }
        }
    }
    /// <summary>
    /// Describes one flag change for the message with the given UID in a folder: the flags text and
    /// the IMAP_Flags_SetType that says how it is applied. The Replace default on the field is
    /// always overwritten by the constructor argument.
    /// </summary>
    public class C_UpdateFlag
    {
        private C_Folder _folder;
        private string _messageUid;
        private String _flagsStr;
        private IMAP_Flags_SetType _setType = IMAP_Flags_SetType.Replace;

        public C_UpdateFlag(C_Folder folder, string messageUid, IMAP_Flags_SetType setType, string flagsStr)
        {
            _folder = folder;
            _messageUid = messageUid;
            _flagsStr = flagsStr;
            _setType = setType;
        }
        public IMAP_Flags_SetType SetType
        {
            set { _setType = value; }
            get { return _setType; }
        }
        public C_Folder Folder
        {
            set { _folder = value; }
            get { return _folder; }
        }
        public string MessageUid
        {
            set { _messageUid = value; }
            get { return _messageUid; }
        }
        public string FlagsStr
        {
            set { _flagsStr = value; }
            get { return _flagsStr; }
        }
    }
    /// <summary>
    /// Holds data needed for move messages 
    /// </summary>
    public class C_MoveMessage
    {
        /// <summary>
        /// Tells whether the request moves or copies; a new instance starts as MoveMessage.
        /// </summary>
        public enum TMessageCommand { Undefined, MoveMessage, CopyMessage}

        private C_Folder    _folder;
        private C_Folder    _toFolder;
		private string      _messageUid;
        private bool        _isTrashFolder = false;
        private bool        _isInboxFolder = false;
		private C_Email.C_Flags _flags;
		private bool        _expunge = false;
		private C_MoveMessage.TMessageCommand _messageCommand = C_MoveMessage.TMessageCommand.MoveMessage;
        
        /// <summary>
        /// The folder argument must not be null, because its FolderAttribute is read at once to
        /// fill IsTrashFolder and IsInboxFolder. The flags text is passed to C_Email.C_Flags to
        /// build the Flags object.
        /// </summary>
        public C_MoveMessage(C_Folder folder, C_Folder toFolder, string messageUid, bool expunge,string flags)
        {
            _folder = folder;
            _toFolder = toFolder;
            _messageUid = messageUid;
            _expunge = expunge;
            _isTrashFolder = folder.FolderAttribute == C_Folder.TFolderAttribute.Trash;
            _isInboxFolder = folder.FolderAttribute == C_Folder.TFolderAttribute.Inbox;
            _flags = new C_Email.C_Flags(flags);           
        }
        public C_Email.C_Flags Flags
        {
            set { _flags = value; }
            get { return _flags; }
        }
        public C_Folder Folder
        {
            // Setting Folder recomputes both folder-kind flags from the new folder and overwrites
            // anything set through IsTrashFolder or IsInboxFolder; a null value throws here.
            set 
			{ 
				 _folder = value;
				_isTrashFolder = _folder.FolderAttribute == C_Folder.TFolderAttribute.Trash;
                _isInboxFolder = _folder.FolderAttribute == C_Folder.TFolderAttribute.Inbox;
			}
            get { return _folder; }
        }
		public C_MoveMessage.TMessageCommand MessageCommand
		{
			set { _messageCommand = value; }
			get { return _messageCommand; }
		}
        /// <summary>
        /// Can be set independently of Folder, so it holds whichever of the two assignments came
        /// last.
        /// </summary>
        public bool IsTrashFolder
        {
            set { _isTrashFolder = value; }
            get { return _isTrashFolder; }
        }
        public bool IsInboxFolder
        {
            set { _isInboxFolder = value; }
            get { return _isInboxFolder; }
        }
		public C_Folder ToFolder
		{
			set { _toFolder = value; }
			get { return _toFolder; }
		}
        public string MessageUid
        {
            set { _messageUid = value; }
            get { return _messageUid; }
        }
        public bool Expunge
        {
            set { _expunge = value; }
            get { return _expunge; }
        }
    }
    /// <summary>
    /// Class used to notify user about new messages
    /// </summary>
    public class C_Notifier
    {
        public C_Notifier()
        { }
    }
    /// <summary>
    /// Carries what a background notification run needs: the database connection, the accounts, the
    /// worker and a thread priority. Exceptions starts as an empty list for errors collected during
    /// the run.
    /// </summary>
    public class C_NotifyData
    {
        private List<Exception> _exceptions = new List<Exception>();
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        private ProcessPriorityClass _processPriority = ProcessPriorityClass.Normal;
        private System.Threading.ThreadPriority _threadPriority;
        private System.Data.Common.DbConnection _dbConnection;
        private C_Account _currentAccount;
        private C_Accounts _accounts;

        /// <summary>
        /// Leaves BackgroundWorker null and ThreadPriority at Lowest, the enum's zero value.
        /// </summary>
        public C_NotifyData(System.Data.Common.DbConnection dbConnection, C_Accounts accounts)
        {
            _dbConnection = dbConnection;
            _accounts = accounts;
        }
        public C_NotifyData(System.Data.Common.DbConnection dbConnection, C_Accounts account, BackgroundWorker backgroundWorker, System.Diagnostics.ProcessPriorityClass processPriority)
        {
            _dbConnection = dbConnection;
            _accounts = account;
            _backgroundWorker = backgroundWorker;

            // Maps the process priority class to the nearest thread priority; High and RealTime
            // both become Highest and Idle becomes Lowest. The ProcessPriority property keeps its
            // Normal default, because the argument is not stored.
            switch (processPriority)
            {
                case System.Diagnostics.ProcessPriorityClass.AboveNormal:
                    _threadPriority = System.Threading.ThreadPriority.AboveNormal;
                    break;
                case System.Diagnostics.ProcessPriorityClass.BelowNormal:
                    _threadPriority = System.Threading.ThreadPriority.BelowNormal;
                    break;
                case System.Diagnostics.ProcessPriorityClass.High:
                    _threadPriority = System.Threading.ThreadPriority.Highest;
                    break;
                case System.Diagnostics.ProcessPriorityClass.Idle:
                    _threadPriority = System.Threading.ThreadPriority.Lowest;
                    break;
                case System.Diagnostics.ProcessPriorityClass.Normal:
                    _threadPriority = System.Threading.ThreadPriority.Normal;
                    break;
                case System.Diagnostics.ProcessPriorityClass.RealTime:
                    _threadPriority = System.Threading.ThreadPriority.Highest;
                    break;

            }
        }

        public System.Threading.ThreadPriority ThreadPriority
        {
            set { _threadPriority = value; }
            get { return _threadPriority; }
        }
        public ProcessPriorityClass ProcessPriority
        {
            set { _processPriority = value; }
            get { return _processPriority; }
        }
        public System.Data.Common.DbConnection DbConnection
        {
            set { _dbConnection = value; }
            get { return _dbConnection; }
        }
        public C_Accounts Accounts
        {
            set { _accounts = value; }
            get { return _accounts; }
        }
        public C_Account CurrentAccount
        {
            set { _currentAccount = value; }
            get { return _currentAccount; }
        }
        public System.ComponentModel.BackgroundWorker BackgroundWorker
        {
            set { _backgroundWorker = value; }
            get { return _backgroundWorker; }
        }
        public List<Exception> Exceptions
        {
            set { _exceptions = value; }
            get { return _exceptions; }
        }
    }
    /// <summary>
    /// DbCopyStructure and DbCopyTable return any error instead of throwing; CopyDatabaseContent
    /// returns row errors but lets failures outside the row loop propagate.
    /// </summary>
    public class C_SqUpgrade
    {
        /// <summary>
        /// Per-row data handed to the row callback in DbCopyTable: the index counts rows inserted
        /// so far, plus the source row.
        /// </summary>
        public class UpgradeRowEventArgs : EventArgs
        {
            private int _rowIndex;
            private DataRow _row;
            private bool _cancel;

            public int RowIndex
            {
                get { return _rowIndex; }
            }
            public DataRow Row
            {
                set {_row = value;}
                get {return _row;}
            }

            public bool Cancel
            {
                get {return _cancel;}
                set { _cancel = value; }
            }

            public UpgradeRowEventArgs(int rowIndex, DataRow row)
            {
                _rowIndex = rowIndex;
                _row = row;
            }
        }

        /// <summary>
        /// These wrappers are replaced on every call, so an instance only keeps the connections
        /// from its last call.
        /// </summary>
        private EasyEmailClassLibrary.C_SqLiteLib sqLiteSource;
        private EasyEmailClassLibrary.C_FirebirdLite sqLiteDest;
        private EasyEmailClassLibrary.C_FirebirdLite sqLiteTemp;
        private DataSet dsTemplateTables;

        public delegate void RowUpdateDelegate(C_SqUpgrade.UpgradeRowEventArgs e);
        /// <summary>
        /// Bound to the empty static RowUpdate, so the null check in DbCopyTable always passes and
        /// the call does nothing.
        /// </summary>
        private C_SqUpgrade.RowUpdateDelegate OnRowUpdate = new RowUpdateDelegate(RowUpdate);

        public delegate void CopyDelegate(object Sender, C_SqUpgrade.CopyEventArgs e);
        /// <summary>
        /// Raised by CopyDatabaseContent once before each table and once after each row.
        /// </summary>
        public event C_SqUpgrade.CopyDelegate OnCopyEvent;

        /// <summary>
        /// Progress snapshot with table position and count and row position and count; per-row
        /// events put the target DbCommand in Value.
        /// </summary>
        public class CopyEventArgs : EventArgs
        {
            private int _tablePos;
            private int _tableCount;
            private int _recPos;
            private int _recCount;
            private string _tableName;
            private string _fieldName;
            private object _value;
            private bool _cancel;

            public CopyEventArgs(int tablePos, int tableCount, int recPos, int recCount, string tableName, string fieldName = null, object value = null)
            {
                _tablePos = tablePos;
                _tableCount = tableCount;
                _recPos = recPos;
                _recCount = recCount;

                _tableName = tableName;
                _fieldName = fieldName;
                _value = value;
            }

            public int TablePos 
            {
                get { return _tablePos; }
                set { _tablePos = value; }
            }

            public int TableCount
            {
                set {_tableCount = value;}
                get {return _tableCount;}
            }

            public int RecPos
            {
                set {_recPos = value;}
                get {return _recPos;}
            }

            public int RecCount
            {
                set {_recCount = value;}
                get {return _recCount;}
            }

            public string TableName
            {
                set { _tableName = value; }
                get { return _tableName;}
            }

            public string FieldName
            {
                set { _fieldName = value; }
                get { return _fieldName; }
            }

            public object Value
            {
                set { _value = value; }
                get { return _value; }
            }

            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }
        }        
        
        private static void RowUpdate(C_SqUpgrade.UpgradeRowEventArgs e)
        {         
        }

		/// <summary>
		/// Copy database table structure
		/// </summary>
		public System.Exception DbCopyStructure(string templateConnectionString, string destConnectionString)
		{
			System.Exception err = null;

			try
			{
				sqLiteDest = new EasyEmailClassLibrary.C_FirebirdLite(destConnectionString); 
				sqLiteTemp = new EasyEmailClassLibrary.C_FirebirdLite(templateConnectionString);

				dsTemplateTables = new DataSet();
				// Lists the template's tables from sqlite_master, excluding the internal
				// sqlite_sequence table; each row's Sql column holds that table's CREATE
				// statement.
				sqLiteTemp.Fill(sqLiteTemp.Connection,
								dsTemplateTables,
								"select * from sqlite_master where type = 'table' AND Not Name = 'sqlite_sequence'");

				if (dsTemplateTables != null && dsTemplateTables.Tables.Count == 1)
				{ 
					foreach(DataRow row in dsTemplateTables.Tables[0].Rows)
					{
						// Inserts IF NOT EXISTS after the first twelve characters, the length of
						// CREATE TABLE, so "CREATE TABLE Folders (...)" becomes "CREATE TABLE IF
						// NOT EXISTS Folders (...)" and tables already in the target are left
						// alone. This relies on the stored text starting with exactly CREATE
						// TABLE.
						string cmd = row["Sql"].ToString().Insert("CREATE TABLE".Length, " IF NOT EXISTS");

						int r = sqLiteDest.ExecuteNonQuery(sqLiteDest.Connection, cmd);
						// A result below -1 counts as a failed create. The command text
						// travels as the inner exception and reaches the caller as the return
						// value, not as a throw.
						if (r < -1)
						{
							throw new Exception("Error creating table " + row["tbl_name"].ToString() + ".", new Exception(cmd));
						}
					}
				}
			}
			catch (Exception e)
			{
				// A failure on any table ends the loop; tables created before it stay in the
				// target.
				err = e;
			}

			return err;
		}
        /// <summary>
		/// Copy database table
		/// </summary>
		public System.Exception DbCopyTable(string sourceConnectionString, string destConnectionString, string sourceTableName, string destTableName, bool dropDestTable)
        {
			System.Exception err = null;

			try 
			{
                sqLiteDest = new EasyEmailClassLibrary.C_FirebirdLite(destConnectionString); 
				sqLiteSource = new EasyEmailClassLibrary.C_SqLiteLib(sourceConnectionString);

				// The drop runs outside a transaction, and its failure is ignored, for example
				// when the table does not exist yet.
				if (dropDestTable)
				{ 
					try { sqLiteDest.ExecuteNonQuery(
                        sqLiteDest.Connection, 
                        "DROP TABLE " + destTableName, 
                        C_FirebirdLite.TransactionMode.NoTransaction);
                    } catch { }
				}

				DataSet dsTable = new DataSet();
				// Reads the whole source table into memory at once.
				sqLiteSource.Fill(dsTable, "select * from " + sourceTableName);

				int rowIndex = 0;

				if (dsTable != null && dsTable.Tables.Count == 1)
				{ 
					foreach(DataRow row in dsTable.Tables[0].Rows)
					{
						try
						{
							if (OnRowUpdate != null)
							{ 
								// Runs before each row's insert; the delegate points at the empty
								// RowUpdate.
								OnRowUpdate(new UpgradeRowEventArgs(rowIndex, row));
							}

					        string cmd;

						
								// Builds the INSERT from the row alone; destTableName is used here
								// only for the drop and the error text.
								cmd = C_FirebirdLite.GenerateInsertRowSql(row);						
						
							int r = sqLiteDest.ExecuteNonQuery(sqLiteDest.Connection, cmd, C_FirebirdLite.TransactionMode.Transaction);
							// Exactly one affected row counts as success. Otherwise the exception
							// is caught just below, the row is skipped and rowIndex does not
							// advance.
							if (r != 1)
							{
								throw new Exception("Insert row error. (Table name \"" + destTableName +"\", row index=" + rowIndex + ")");
							}
						
							rowIndex++;
						}
						catch(Exception)
						{
						}

			            // Pumps the window message queue after every row so the form stays
			            // responsive during a long copy.
			            Application.DoEvents();
					}

			        Application.DoEvents();
				}
			}
			catch(Exception e)
			{
				err = e;
			}

           return err;
        }
        /// <summary>
        /// Copies every table's rows; a row that fails is skipped, and the first such error is
        /// returned once all tables are copied.
        /// </summary>
        public System.Exception CopyDatabaseContent(DbConnection dbConnectionSource, DbConnection dbConnectionTarget)
        {
            System.Exception err = null;
            int tableIndex = 0;
            int tableCount = 0;
            // information_schema.tables serves server databases. For SQLite, the sqlite_master
            // name is aliased as Table_Name so the lookup below reads the same column either way.
            string sql = "SELECT * FROM information_schema.tables";
            if (dbConnectionSource is SQLiteConnection)
            {
                sql = "select name as Table_Name, * from sqlite_master where type = 'table' AND Not Name = 'sqlite_sequence'";
            }

            System.Data.Common.DbDataAdapter dataAdapterTables = C_FirebirdLite.CreateDataAdapter(sql, 
                dbConnectionSource, false);
            DataTable tabTables = new DataTable("Tables");
            dataAdapterTables.Fill(tabTables);
            tableCount = tabTables.Rows.Count;
            tableIndex = 0;

            int destRecPos = 0; 
            int destRecCount = 0;
            int iret;
   
            foreach (DataRow rowTable in tabTables.Rows)
            {
                string tableName = Global_Fun.GetFieldValueString(rowTable, "TABLE_NAME");
                if (OnCopyEvent != null)
                {
                    C_SqUpgrade.CopyEventArgs e = new CopyEventArgs(tableIndex,
                                                                    tableCount, 
                                                                    destRecPos,
                                                                    destRecCount, 
                                                                    tableName);

                    OnCopyEvent(this, e);
                }
                string sourceTableName = tableName;
                if(tableName.ToLower() == "messages") 
                { 
                    sourceTableName = "T_Messages";
                }
                sql = "Select * From [" + tableName + "] ";
                string parameterList = "";
                string parameterListT_Messages = "";
                string parameterListMessages = "";
                // Refreshes the shared map of target column lengths before each table; the map is
                // used below to shorten string values.
                C_Data.FieldsLenght = C_FirebirdLite.GetFieldsLenght(dbConnectionTarget as FbConnection);
                
                DbCommand dbCommandTarget = C_FirebirdLite.CreateDbCommand("", dbConnectionTarget);
                
                DbCommand dbCommandSource = C_FirebirdLite.CreateDbCommand(sql, dbConnectionSource);
                DbDataReader dataReader = dbCommandSource.ExecuteReader();
                // Builds one target parameter per source column, in source order, each starting as
                // DBNull. ID and RETURNRECEIPT are left out, and READ, VALUE, DATE, FILTER and
                // SIZE get their target names, so source column DATE becomes parameter DATEFIELD.
                for(int i = 0; i < dataReader.FieldCount; i++)
                {
                    string fieldName = dataReader.GetName(i).ToUpper();
                    if (fieldName == "ID") { continue; }
                    switch (fieldName)
                    {
                        case "RETURNRECEIPT":
                            continue;
                        case "READ":
                            fieldName = "MESSAGEREAD";
                            break;
                        case "VALUE":
                            fieldName = "VALUEFIELD";
                            break;
                        case "DATE":
                            fieldName = "DATEFIELD";
                            break;
                        case "FILTER":
                            fieldName = "FILTERFIELD";
                        break;
                        case "SIZE":
                            fieldName = "SIZEFIELD";
                        break;
                    }
                    parameterList += "@" + fieldName + ", ";
                    // For messages, the columns are split into two lists: SOURCE, BODYTEXT and
                    // BODYHTML go into one and every other column into the other. Both lists later
                    // get MessageGuid, so the two rows written for a message share one value.
                    if (tableName.ToLower() == "messages")
                    {
                        switch (fieldName)
                        { 
                            case "SOURCE":
                            case "BODYTEXT":
                            case "BODYHTML":
                            {
                              parameterListT_Messages += "@" + fieldName + ", ";
                            }
                            break;
                            default:
                            {
                                 parameterListMessages  += "@" + fieldName + ", ";
                            }
                            break;
                            
                        }  
                    }
                    dataReader.GetFieldType(i);
                    DbParameter parameter = C_FirebirdLite.CreateDbParameter(dbConnectionTarget, fieldName, DBNull.Value);
                    dbCommandTarget.Parameters.Add(parameter);
                    Application.DoEvents();
                }
                if (tableName.ToLower() == "messages")
                {
                    parameterList += "@MessageGuid, ";
                    parameterListT_Messages += "@MessageGuid, ";
                    parameterListMessages += "@MessageGuid, ";
                }
                // Removes the trailing ", " the loop leaves, so "@A, @B, " becomes "@A, @B".
                parameterList = parameterList.TrimEnd(new Char[] { ' ', ',' });
                if (parameterListT_Messages != null)
                { 
                    parameterListT_Messages = parameterListT_Messages.TrimEnd(new Char[] { ' ', ',' });
                }
                if (parameterListMessages != null) 
                { 
                    parameterListMessages = parameterListMessages.TrimEnd(new Char[] { ' ', ',' });
                    
                }

                try
                {
                    // Empties the target table before copying (for messages this is T_Messages); a
                    // failed delete is ignored.
                    dbCommandTarget.CommandText = string.Format("Delete from {0}", sourceTableName);
                    dbCommandTarget.ExecuteNonQuery();
                }
                catch
                { 
                }

                string sqlInsertStr = "Insert into {0} ({1}) VALUES ({2})";

                // The column list and the values list come from the same text, without and with @:
                // "@NAME, @DATEFIELD" gives Insert into T (NAME, DATEFIELD) VALUES (@NAME,
                // @DATEFIELD). The messages case replaces this text for each row below.
                string commandText = string.Format(sqlInsertStr, sourceTableName, parameterList.Replace("@", ""), parameterList);
                
                dbCommandTarget.CommandText = commandText;
                iret = 0;
                destRecPos = 0;
                destRecCount = 0;
                if (dataReader.HasRows)
                {
                    destRecCount = dataReader.RecordsAffected;
                    while (dataReader.Read())
                    {
                        // Fills each parameter from the column with its name. When that lookup
                        // throws, MESSAGEREAD reads column read, and any other name drops its last
                        // five characters, so VALUEFIELD reads VALUE. If that also fails, the
                        // parameter keeps its current value.
                        foreach (DbParameter parameter in dbCommandTarget.Parameters)
                        {
                            try
                            {
                                parameter.Value = dataReader[parameter.ParameterName];
                            }
                            catch
                            {
                                switch (parameter.ParameterName.ToLower())
                                {
                                    case "messageread":
                                        {
                                            parameter.Value = dataReader["read"];
                                        }
                                        break;
                                    default:
                                        {
                                            try {
                                                parameter.Value = dataReader[parameter.ParameterName.Substring(0, parameter.ParameterName.Length - 5)];
                                            }
                                            catch { }
                                        }
                                        break;
                                }
                            }
                        }
                        try
                        {
                            try
                            {
                                // A string value is cut to the length recorded under "t_messages."
                                // plus the parameter name, but only when the parameter's Size
                                // exceeds it. A name missing from the map throws and the value is
                                // left as is.
                                foreach (DbParameter parameter in dbCommandTarget.Parameters)
                                {
                                    if (parameter.Value != null && parameter.Value != DBNull.Value)
                                    {
                                        if (parameter.DbType == DbType.String)
                                        {
                                            try
                                            {
                                                int length = C_Data.FieldsLenght["t_messages." +
                                                                                 parameter.ParameterName.ToLower()];
                                                if (parameter.Size > length)
                                                {
                                                    parameter.Value = parameter.Value.ToString().Substring(0, length);
                                                }
                                            }
                                            catch
                                            { }
                                        }
                                    }
                                }
                            }
                            catch { }
                            switch (tableName.ToLower())
                            {
                                case "messages":
                                    {
                                        try
                                        {
                                            // Each message is written as two inserts in one
                                            // transaction with a fresh GUID in format N (32 hex
                                            // digits, no hyphens): the non-body columns go into
                                            // T_Messages and the body columns into Messages.
                                            // Either both rows commit, or the rollback undoes both
                                            // and the error reaches the outer catch.
                                            dbCommandTarget.Transaction = dbCommandTarget.Connection.BeginTransaction();
                                            if (!dbCommandTarget.Parameters.Contains("MessageGuid"))
                                            {
                                                dbCommandTarget.Parameters.Add(new FbParameter("MessageGuid", Guid.NewGuid().ToString("N")));
                                            }
                                            else
                                            {
                                                dbCommandTarget.Parameters["MessageGuid"].Value = Guid.NewGuid().ToString("N");
                                            }
                                            dbCommandTarget.CommandText = string.Format(sqlInsertStr, "T_Messages", parameterListMessages.Replace("@", ""), parameterListMessages);
                                            iret += dbCommandTarget.ExecuteNonQuery();
                                            dbCommandTarget.CommandText = string.Format(sqlInsertStr, "Messages", parameterListT_Messages.Replace("@", ""), parameterListT_Messages);
                                            iret += dbCommandTarget.ExecuteNonQuery();
                                            dbCommandTarget.Transaction.Commit();
                                        }
                                        catch
                                        {
                                            dbCommandTarget.Transaction.Rollback();
                                            throw;
                                        }
                                    }
                                    break;
                                default:
                                    {
                                        // Other tables use the single insert built before the
                                        // loop.
                                        iret += dbCommandTarget.ExecuteNonQuery();
                                    }
                                    break;
                            }
                        }
                        catch (Exception e)
                        { 
                            // Only the first row error is kept; later rows are still copied.
                            if (err == null)
                                err = e;
                        }
                        destRecPos++;
                        if (OnCopyEvent != null)
                        {
                            // The per-row event passes the target command as Value, with its
                            // parameters still holding the row just written.
                            C_SqUpgrade.CopyEventArgs e = new CopyEventArgs(tableIndex,
                                tableCount,
                                destRecPos,
                                destRecCount,
                                tableName,
                                null,
                                dbCommandTarget);
                            OnCopyEvent(this, e);
                        }
                        int newRow = 0;
                        // The remainder of destRecPos divided by 10 is zero at rows 10, 20, 30, so
                        // the UI is pumped once every ten rows.
                        Math.DivRem(destRecPos, 10, out newRow);
                        if (newRow == 0)
                        {
                            Application.DoEvents();
                        }
                    }
                }
                // Closes the reader so the source connection is free for the next table's query.
                dataReader.Close();
                tableIndex++;
            }
            return err;
        }

    }
}
