/*
 * Keeps the client's local store of mail messages and folders for each account, and turns user
 * actions on messages into database changes and mail server commands. Folder trees and downloaded
 * or composed messages become DataRows or Firebird parameter collections. These are read and
 * written through the shared sqLite helper, always scoped by ServerIncoming and LoginName taken
 * from the account's EmailDomain and LoginNameToLowerShort. Move, copy, delete and flag actions
 * change the local tables first. They then call the C_Email object directly, or enqueue
 * C_MoveMessage commands that MoveMessagesOnServer later sends in groups. Many database methods
 * end by calling sqLite.CloseConnection in a finally block.
 */
using EasyEmailClassLibrary;
using EasyEmailClient.Properties;
using FirebirdSql.Data.FirebirdClient;
using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.Mail;
using LumiSoft.Net.MIME;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// One instance owns the in-memory message DataSet, the database helper bound to
    /// C_Data.ConnectionString, a C_Email for server commands and the pending-command queues. Every
    /// query and update below goes through that single helper instance, so calls on one instance
    /// share its connection and transaction state.
    /// </summary>
    public class C_Messages
    {
        /// <summary>
        /// Handler type for OnMoveMessage. MoveMessagesOnServer raises it with a MoveMessageArg at
        /// the start, at each change of command group and at the end.
        /// </summary>
        public delegate void MoveMessageDelegate(MoveMessageArg arg);

        //--------------------------------------------------------------------------------------------
        // Methodes for Message's
        //--------------------------------------------------------------------------------------------

        #region Methodes for Message

        private DataSet dsMessages;

        /// <summary>
        /// Created from C_Data.ConnectionString when the instance is built. Its Connection property
        /// is the connection used by queries whose caller passes none, and many single operations
        /// call its CloseConnection afterwards.
        /// </summary>
        private C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);

        /// <summary>
        /// Receives every server-side command issued here: IMAP move, copy, flag store and delete,
        /// and POP3 delete.
        /// </summary>
        private C_Email email = new C_Email();

        /// <summary>
        /// The list starts and ends with a space, so it can be placed straight between SELECT and
        /// FROM without extra separators.
        /// </summary>
        private static string _fieldsMessages = " MessageGuid, EmailFrom, Subject, DateField, Id, ServerIncoming, LoginName, FolderId, MessageUid, Flags, SizeField, IsAttachment, Stat ";

        /// <summary>
        /// fields in table messages
        /// </summary>
        public static string FieldsMessages
        {
            get { return _fieldsMessages; }
        }
        //--------------------------------------------------------------------------------------------
        #endregion Methodes for Message

        //--------------------------------------------------------------------------------------------
        // Methodes for Database
        //--------------------------------------------------------------------------------------------
        #region Methodes for FormSettings
        //--------------------------------------------------------------------------------------------
        #region TableMessages
        private DataTable _tableMessages = null;
        /// <summary>
        /// Returns the T_Messages table of dsMessages whenever that DataSet has one. The
        /// constructor fills dsMessages through CreateDataSetMessages, so the fallback field is
        /// reached only after DataSet has been replaced by null or by a set without T_Messages.
        /// MessageToDataRow and both MessageToParameters overloads read their column lists from
        /// here.
        /// </summary>
        public DataTable TableMessages
        {
            get
            {
                if (this.dsMessages != null)
                {
                    if (this.dsMessages.Tables.Contains("T_Messages"))
                    {
                        return this.dsMessages.Tables["T_Messages"];
                    }
                }
                return this._tableMessages;
            }
        }
        /// <summary>
        /// create new data set for messages
        /// </summary>
        /// <returns></returns>
        public DataSet CreateDataSetMessages()
        {
            // Both tables are built through their Create methods, so they carry the key and
            // not-null settings of SetTableMessages and SetTableFolders. The set is named DATASET,
            // like the sets filled from queries elsewhere in this class.
            DataSet ds = new DataSet("DATASET");

            ds.Tables.Add(this.CreateDataTableMessages());
            ds.Tables.Add(this.CreateDataTableFolders());
         
            return ds;
        }
        #endregion Database



        /// <summary>
        /// DataSet MESSAGES
        /// </summary>
        public DataSet DataSet
        {
            get { return dsMessages; }
            set { dsMessages = value; }
        }
        /// <summary>
        /// create a table for incoming messages
        /// </summary>
        /// <returns></returns>
        public DataTable CreateDataTableMessages()
        {
            // Only the columns given a type are int: Id, SizeField, AccountId, FolderId,
            // FolderIdOriginal, BuddyId, SubMessageId and IsAttachment. Every other column
            // defaults to string, which is why dates such as DateField are written as text
            // produced by C_FirebirdLite.DateTimeToStr.
            DataTable tab = new DataTable("T_Messages");
            tab.Columns.Add("Id", typeof(int));
            tab.Columns.Add("MessageGuid");
            tab.Columns.Add("Flags");
            tab.Columns.Add("DateField");
            tab.Columns.Add("ServerIncoming");
            tab.Columns.Add("LoginName");
            tab.Columns.Add("MessageUid");
            tab.Columns.Add("SizeField", typeof(int));
            tab.Columns.Add("Subject");
            tab.Columns.Add("MessageId");
            tab.Columns.Add("AccountId", typeof(int));
            tab.Columns.Add("FolderId", typeof(int));
            tab.Columns.Add("FolderIdOriginal", typeof(int));
            tab.Columns.Add("BuddyId", typeof(int));
            tab.Columns.Add("SubMessageId", typeof(int));
            tab.Columns.Add("MessageRead");
            tab.Columns.Add("ConfirmRead");
            tab.Columns.Add("Stat");
            tab.Columns.Add("MessageType");
            tab.Columns.Add("EmailFrom");
            tab.Columns.Add("SenderIp");
            tab.Columns.Add("EmailTo");
            tab.Columns.Add("ReturnPath");
            tab.Columns.Add("Recipients");
            tab.Columns.Add("Cc");
            tab.Columns.Add("Bcc");
            tab.Columns.Add("ReceivedDate");
            tab.Columns.Add("Expires");
            tab.Columns.Add("BuddyEmail");
            tab.Columns.Add("Priority");
            tab.Columns.Add("BodyType");
            tab.Columns.Add("BodyEncoding");
            // BodySearch and SubjectSearch receive text whose HTML tags were removed by
            // RemoveHtmlTags and whose letters were reduced to base ASCII by GetBaseAsciiString.
            // AddBody also caps the body search text at 4096 characters.
            tab.Columns.Add("BodySearch", typeof(string));
            tab.Columns.Add("SubjectSearch", typeof(string));
            tab.Columns.Add("AttachmentsText");
            tab.Columns.Add("ContentType");
            tab.Columns.Add("Attachments");
            tab.Columns.Add("IsAttachment", typeof(int));

            //
            // update properties
            //
            SetTableMessages(tab);

            return tab;
        }

        /// <summary>
        /// set table properties for table incoming messages
        /// </summary>
        /// <param name="tab"></param>
        public static void SetTableMessages(DataTable tab)
        {
            // Renaming lets a table that a query filled under another name be found as T_Messages
            // afterwards.
            tab.TableName = "T_Messages";
            // ID auto increment
            C_FirebirdLite.SetFieldAsPrimaryKey(tab, "Id", true);

            // Each rule is guarded by Contains because filled tables may carry only some columns.
            // The column indexer returns null for an unknown name, and setting AllowDBNull on that
            // null would throw.
            if (tab.Columns.Contains("ServerIncoming"))
            {
                // Setting AllowDBNull to false on a table that already holds a null in that column
                // throws, so a loaded row without ServerIncoming makes this call fail.
                tab.Columns["ServerIncoming"].AllowDBNull = false;
            }
            if (tab.Columns.Contains("LoginName"))
            {
                tab.Columns["LoginName"].AllowDBNull = false;
            }
            if (tab.Columns.Contains("AccountId"))
            {
                tab.Columns["AccountId"].AllowDBNull = false;
            }
            if (tab.Columns.Contains("FolderId"))
            {
                tab.Columns["FolderId"].AllowDBNull = false;
            }
            if (tab.Columns.Contains("DateField"))
            {
                tab.Columns["DateField"].AllowDBNull = false;
            }
        }

        /// <summary>
        /// Single timestamp that FolderToRow writes into the DateField of every folder row.
        /// SaveFolders sets it before building rows and afterwards deletes stored folders whose
        /// DateField differs, so all rows of one save must share this one value.
        /// </summary>
        private DateTime _dateTimeFolderUpdate = DateTime.Now;

        /// <summary>
        /// Used only by MoveToFolder, which passes it the table, the column, the value D and the
        /// where clause of the source message.
        /// </summary>
        private C_Data _data = new C_Data();
        /// <summary>
        /// create a table for incoming messages
        /// </summary>
        /// <returns></returns>
        public DataTable CreateDataTableFolders()
        {
            // FolderId and ParentFolderId are long, so a child row's ParentFolderId holds the same
            // value as its parent's FolderId. FoldersToTreeView builds node keys from exactly
            // these two columns to hang children under their parents.
            DataTable tab = new DataTable("Folders");
            tab.Columns.Add("Id", typeof(int));
            tab.Columns.Add("AccountId", typeof(int));
            tab.Columns.Add("AccountName");
            tab.Columns.Add("FolderIndex", typeof(int));
            tab.Columns.Add("FolderId", typeof(long));
            tab.Columns.Add("ParentFolderId", typeof(long));
            tab.Columns.Add("LoginName");
            tab.Columns.Add("ServerIncoming");
            tab.Columns.Add("Priority");
            tab.Columns.Add("Name");
            tab.Columns.Add("FullPath");
            tab.Columns.Add("NameFriendly");
            tab.Columns.Add("FullPathFriendly");
            tab.Columns.Add("FolderType");
            tab.Columns.Add("Delimiter");
            tab.Columns.Add("Attributes");
            tab.Columns.Add("DateField");

            //
            // update properties
            //
            SetTableFolders(tab);
            return tab;
        }
        /// <summary>
        /// SetTableFolders
        /// </summary>
        /// <param name="tab"></param>
        public static void SetTableFolders(DataTable tab)
        {
            // Unlike SetTableMessages, this indexes columns without checking, so the table must
            // contain ServerIncoming, LoginName, FolderId and Name. Callers here pass tables from
            // CreateDataTableFolders or from Select * on Folders.
            tab.TableName = "Folders";
            // ID auto increment
            C_FirebirdLite.SetFieldAsPrimaryKey(tab, "Id", true);
            tab.Columns["ServerIncoming"].AllowDBNull = false;
            tab.Columns["LoginName"].AllowDBNull = false;
            tab.Columns["FolderId"].AllowDBNull = false;
            tab.Columns["Name"].AllowDBNull = false;
        }
        /// <summary>
        /// Convert INBOX folder and all subfolders to a datatable
        /// </summary>
        /// <param name="folderInbox"></param>
        /// <returns></returns>
        public DataTable FolderToDataTable(C_Folders folders)
        {
            // Creates one row per entry in folders.Values. A FolderToRow failure is collected in
            // folders.Exceptions instead of being thrown, and the row is added either way.
            // AcceptChanges followed by SetModified leaves every row in the Modified state rather
            // than Added.
            DataTable tabFolders = CreateDataTableFolders();
            foreach (C_Folder folder in folders.Values)
            {
                DataRow row = tabFolders.NewRow();
                try
                {
                    FolderToRow(folder, row);
                }
                catch (Exception ex)
                {
                    folders.Exceptions.Add(ex);
                }
                tabFolders.Rows.Add(row);
                row.AcceptChanges();
                row.SetModified();
            }

            return tabFolders;
        }


        /// <summary>
        /// Copies every folder property into the row between BeginEdit and EndEdit. Any exception
        /// is passed on unchanged, and FolderToDataTable records it in the folder collection.
        /// </summary>
        public void FolderToRow(C_Folder folder, DataRow row)
        {
            try
            {
                row.BeginEdit();
                row["AccountId"] = folder.Account.Id;
                row["AccountName"] = folder.Account.AccountName;
                row["FolderIndex"] = folder.FolderIndex;
                row["FolderId"] = folder.FolderId;
                // Root folders get DBNull, which FoldersToTreeView reads as attach to the account
                // node. A child stores its parent's FolderId.
                if (folder.ParentFolder != null)
                {
                    row["ParentFolderId"] = folder.ParentFolder.FolderId;
                }
                else
                {
                    row["ParentFolderId"] = DBNull.Value;
                }
                // LoginName and ServerIncoming come from LoginNameToLowerShort and EmailDomain,
                // the same pair every Folders query here filters on. Saved rows are therefore
                // found again by LoadFolders, GetFolders and GetFolder.
                row["LoginName"] = folder.Account.LoginNameToLowerShort;
                row["ServerIncoming"] = folder.Account.EmailDomain;
                row["Name"] = folder.ShortName;
                row["FullPath"] = folder.FullPath;
                row["NameFriendly"] = folder.ShortNameFriendly;
                row["FullPathFriendly"] = folder.FullPathFriendly;
                row["FolderType"] = folder.FolderType.ToString();
                row["Delimiter"] = folder.Delimiter.ToString();
                row["Attributes"] = folder.AttributesStr;
                // Every row of one FolderToDataTable call receives the same stamp, which
                // SaveFolders later uses to tell current rows from stale ones.
                row["DateField"] = C_FirebirdLite.DateTimeToStr(this._dateTimeFolderUpdate);
                // INBOX, in any letter case, is the only folder given a Priority value.
                // LoadFolders sorts on Priority Desc before FullPath.
                if (folder.ShortName.ToLower() == "inbox")
                {
                    row["Priority"] = 100;
                }

                row.EndEdit();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// saves all folder info in database
        /// </summary>
        /// <param name="accountIndex"></param>
        /// <param name="folderInbox"></param>
        public void SaveFolders(DbConnection dbConnection, C_Folders folders)
        {
            // time from update
            this._dateTimeFolderUpdate = DateTime.Now;
            // convert folder structure to DataTable
            bool isModified = false;
            // Writes the folder tree only when it differs from what is stored. The stored folders
            // are read first, then each new row is compared column by column, skipping Id and
            // DateField. A missing stored row, a differing value or a comparison error marks the
            // set as modified and ends the scan. When the set is modified, every row is updated by
            // account and FolderId, or inserted if no row was updated, and then this account's
            // folders with a different DateField are deleted. The stamp refreshed just above is
            // what FolderToDataTable writes into every new row.
            DataTable tabFoldersRead = this.GetFolders(dbConnection, folders.Account, null);
            DataTable tab = FolderToDataTable(folders);
            foreach (DataRow row in tab.Rows)
            {
                // find existing row
                DataRow[] foldersRows = new DataRow[] { };
                if (tabFoldersRead != null)
                {
                    // Matching on FolderId alone is enough because tabFoldersRead holds only this
                    // account's folders.
                    string folderId = Global_Fun.GetFieldValueString(row, "FolderId");
                    // Select takes a DataTable filter expression, not SQL. The result is empty
                    // when the folder is new.
                    foldersRows = tabFoldersRead.Select("FolderId='" + folderId + "'");
                }

                if (foldersRows.Length > 0)
                {
                    foreach (DataColumn col in tab.Columns)
                    {
                        // Id is assigned by the database and DateField always carries the new
                        // stamp, so comparing either one would flag every save as modified.
                        if (col.ColumnName.ToLower() != "id" && col.ColumnName.ToLower() != "datefield")
                        {
                            // check field value
                            try
                            {
                                // Two nulls count as equal. A null against an empty string also
                                // passes the next test, because DBNull.ToString() returns an empty
                                // string.
                                if (row[col.ColumnName] == DBNull.Value && foldersRows[0][col.ColumnName] == DBNull.Value)
                                {
                                    continue;
                                }
                                else
                                {
                                    // Values are compared as text, so a stored long FolderId 12
                                    // and a new 12 both give "12" and match.
                                    if (row[col.ColumnName].ToString() != foldersRows[0][col.ColumnName].ToString())
                                    {
                                        // modified folder row
                                        isModified = true;
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                                // A column present in the new row but not in the stored one makes
                                // the DataRow indexer throw, and that is treated as a change.
                                isModified = true;
                                break;
                            }
                        }
                    }
                    // An unchanged row moves on to the next one. One changed row ends the scan,
                    // because all rows are written once any row differs.
                    if (isModified == false)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    // new folder row
                    isModified = true;
                    // No stored row has this FolderId, so the folder is new and saving is needed.
                    break;
                }
            }

            // Holds the count of the last statement run. The method returns nothing, so the value
            // only serves the insert decision below.
            int recordEffected = -1;
            // save DataTable 
            if (isModified == true)
            {
                string sql = "";
                List<DataColumn> columns = new List<DataColumn>();
                foreach (DataColumn col in tab.Columns)
                {
                    // Id and auto-increment columns are left out so the database assigns keys. The
                    // same list drives the SET text, the INSERT column list, the VALUES list and
                    // CreateRowParameters, so parameter names and columns match one to one.
                    if (col.AutoIncrement == false && col.ColumnName.ToLower() != "id")
                    {
                        columns.Add(col);
                    }
                }
                string setFields = "";
                string insertFields = "";
                string insertValues = "";
                foreach (DataColumn col in columns)
                {
                    if (setFields.Length > 0)
                    {
                        setFields += ", ";
                        insertFields += ", ";
                        insertValues += ", ";
                    }
                    // With the columns AccountId and AccountName, setFields becomes
                    // "AccountId=@AccountId, AccountName=@AccountName", insertFields becomes
                    // "AccountId, AccountName" and insertValues becomes "@AccountId,
                    // @AccountName".
                    setFields += col.ColumnName + "=@" + col.ColumnName;
                    insertFields += col.ColumnName;
                    insertValues += "@" + col.ColumnName;
                }
                foreach (DataRow row in tab.Rows)
                {
                    // Each row is written in its own try block. A failing row is skipped silently
                    // and the remaining rows are still written.
                    try
                    {
                        // The WHERE clause uses separate @Where names because @LoginName and
                        // @ServerIncoming already appear in the SET list with the row values.
                        sql = "UPDATE Folders SET " + setFields;
                        sql += " Where ";
                        sql += " (LoginName)=@WhereLoginName ";
                        sql += " AND (ServerIncoming)=@WhereServerIncoming ";
                        sql += " AND FolderId=@WhereFolderId ";
                        List<FbParameter> parameters = CreateRowParameters(row, columns);
                        // The login and domain filter values are lowercased here, while the SET
                        // values keep the case the row holds.
                        parameters.Add(new FbParameter("@WhereLoginName", row["LoginName"].ToString().ToLower()));
                        parameters.Add(new FbParameter("@WhereServerIncoming", row["ServerIncoming"].ToString().ToLower()));
                        parameters.Add(new FbParameter("@WhereFolderId", row["FolderId"].ToString()));
                        recordEffected = sqLite.ExecuteNonQuery(dbConnection, sql, C_FirebirdLite.TransactionMode.AutoCommit, parameters);
                        // Zero or fewer updated rows means the folder is not stored yet. The same
                        // values are then inserted with a fresh parameter list built from the row.
                        if (recordEffected <= 0)
                        {
                            // new row
                            sql = "INSERT INTO Folders (" + insertFields + ") VALUES (" + insertValues + ")";
                            recordEffected = sqLite.ExecuteNonQuery(dbConnection, sql, C_FirebirdLite.TransactionMode.AutoCommit, CreateRowParameters(row, columns));
                        }
                    }
                    catch 
                    {
                    }
                }
                // Every updated or inserted row now carries this run's stamp, so the delete
                // removes the account's stored folders that received no update or insert in this
                // run. The Rows.Count guard keeps an empty folder collection from deleting all
                // stored folders of the account.
                if (tab.Rows.Count > 0)
                {
                    sql = "Delete From Folders Where (ServerIncoming) =@ServerIncoming ";
                    sql += " AND (LoginName)=@LoginName ";
                    sql += " AND DateField <> @DateField ";
                    List<FbParameter> deleteParameters = new List<FbParameter>();
                    deleteParameters.Add(new FbParameter("@ServerIncoming", folders.Account.EmailDomain));
                    deleteParameters.Add(new FbParameter("@LoginName", folders.Account.LoginNameToLowerShort));
                    deleteParameters.Add(new FbParameter("@DateField", C_FirebirdLite.DateTimeToStr(this._dateTimeFolderUpdate)));
                    recordEffected = sqLite.ExecuteNonQuery(dbConnection, sql, C_FirebirdLite.TransactionMode.AutoCommit, deleteParameters);
                }

            }
            // Closes the helper's connection whether or not anything was written.
            sqLite.CloseConnection();
        }

        /// <summary>
        /// load all folder info sorted by priority
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="treeView"></param>
        public DataTable LoadFolders(DbConnection dbConnection, C_Account account)
        {
            // Reads the account's folders sorted by Priority Desc, then FullPath, and gives the
            // table its folder settings. When account.ClearFolders is set, duplicate rows are
            // removed once and the flag is reset, so the cleanup does not repeat. Returns null
            // when the fill produced no table.
            DataSet dataSet = new DataSet("DATASET");
            DataTable tabFolders = null;
            // SqlQuote doubles apostrophes, so a value such as a'b is written as 'a''b' and stays
            // inside the literal.
            string sql = "Select * From Folders Where (ServerIncoming) ='" + SqlQuote(account.EmailDomain) + "' ";
            sql += " AND (LoginName)='" + SqlQuote(account.LoginNameToLowerShort) + "' ";
            sql += " Order By Priority Desc, FullPath";
            sqLite.Fill(dbConnection, dataSet, sql);
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                tabFolders = dataSet.Tables[0];
                SetTableFolders(tabFolders);
                if (account.ClearFolders == true)
                {
                    this.ClearFolders(tabFolders);
                    account.ClearFolders = false;
                }

            }
            return tabFolders;
        }

        /// <summary>
        /// Clear folders 
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="dsMessages"></param>
        public void ClearFolders(DataTable tableFolders)
        {
            // Deletes duplicate folder rows. Rows are sorted by ServerIncoming, then FolderId, and
            // each row is compared with the one before it. When both values match, ignoring case,
            // the later row is deleted, so the first row of each run stays. For example, FolderIds
            // 3, 3, 4 on one domain lose the second 3. LoginName is not compared because callers
            // pass a table already filtered to one account. Changes are saved through
            // sqLite.Update and accepted, and any error is swallowed.
            try
            {
                DataRow[] folderRows = tableFolders.Select(null, "ServerIncoming, FolderId");
                string domain = "";
                string folderId = "";
                bool isModified = false;
                foreach (DataRow row in folderRows)
                {
                    string readDomain = Global_Fun.GetFieldValueString(row, "ServerIncoming");
                    string readFolderId = Global_Fun.GetFieldValueString(row, "FolderId");
                    try
                    {
                        // If it's double folder, delete it from dsFolders
                        if ((folderId.ToLower() == readFolderId.ToLower()) && (domain.ToLower() == readDomain.ToLower()))
                        {
                            // Select returned an array, so marking rows as deleted does not
                            // disturb the loop.
                            row.Delete();
                            isModified = true;
                        }

                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Kept in finally so the previous-row values advance even when the
                        // comparison or the delete throws.
                        folderId = readFolderId;
                        domain = readDomain;
                    }
                }
                if (isModified)
                {
                    SetTableFolders(tableFolders);
                    // Update writes the deleted rows back to the database. AcceptChanges then
                    // removes them from the table so they are not written twice.
                    this.sqLite.Update(tableFolders, C_FirebirdLite.TransactionMode.AutoCommit);
                    tableFolders.AcceptChanges();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// saves the dataset in database
        /// </summary>
        /// <param name="dataSet"></param>
        public void SaveData(DataSet dataSet)
        {
            // Hands the whole DataSet to the helper to save, then closes the helper's connection.
            this.sqLite.SaveDataSet(dataSet);
            this.sqLite.CloseConnection();
        }

        /// <summary>
        /// returns current message flags
        /// </summary>
        /// <param name="acccount"></param>
        /// <param name="folderId"></param>
        /// <param name="messageUid"></param>
        /// <returns></returns>
        public string GetClientMessageFlags(C_Account account, long folderId, string messageUid)
        {
            // Reads the Flags column of one message, selected by account, folder and uid; FolderId
            // is sent as text. Returns null when no row matched, when the value is not a string,
            // or when the query throws.
            try
            {
                // now a dataSet for reading the db
                string sql = "Select Flags from T_MESSAGES WHERE ";
                sql += " ServerIncoming = @ServerIncoming ";
                sql += " AND LoginName = @LoginName ";
                sql += " AND FolderId = @FolderId ";
                sql += " AND MessageUid= @MessageUid ";
                List<FbParameter> parameters = new List<FbParameter>();
                parameters.Add(new FbParameter("@ServerIncoming", account.EmailDomain));
                parameters.Add(new FbParameter("@LoginName", account.LoginNameToLowerShort));
                parameters.Add(new FbParameter("@FolderId", folderId.ToString()));
                parameters.Add(new FbParameter("@MessageUid", messageUid));
                object obj = this.sqLite.ExecuteScalar(this.sqLite.Connection, sql, C_FirebirdLite.TransactionMode.NoTransaction, parameters);
                // The as cast yields null for DBNull or any non-string value instead of throwing.
                string flagsStr = obj as string;
                return flagsStr;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// returns all messages in current account and folder
        /// </summary>
        /// <param name="acccount"></param>
        /// <param name="folderId"></param>
        /// <returns>returns all MessageUid's and Flags in current folder</returns>
        public SortedList<string, string> GetClientFlags(DbConnection dbConnection, C_Folder folder)
        {
            // Maps each MessageUid of the folder to its Flags text. An empty folder gives an empty
            // list. Any error gives null, including a MessageUid stored twice, which makes
            // SortedList.Add throw.
            SortedList<string, string> messageFlagsList = new SortedList<string, string>();

            try
            {
                // now a dataSet for reading the db
                string sql = "Select MessageUid, Flags from T_MESSAGES WHERE ";
                sql += " ServerIncoming = '" + SqlQuote(folder.Account.EmailDomain) + "' ";
                sql += " AND LoginName = '" + SqlQuote(folder.Account.LoginNameToLowerShort) + "' ";
                sql += " AND FolderId = '" + folder.FolderId.ToString() + "' ";
                var ds = new DataSet();

                sqLite.Fill(this.sqLite.Connection, ds, sql);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // SortedList orders keys by string comparison, so uid "10" comes before
                        // "9".
                        messageFlagsList.Add(Global_Fun.GetFieldValueString(row, "MessageUid"), Global_Fun.GetFieldValueString(row, "Flags"));
                    }
                }
            }
            catch
            {
                return null;
            }

            return messageFlagsList;
        }
        /// <summary>
        /// update the message flags in clients database
        /// </summary>
        /// <param name="account"></param>
        /// <param name="folder"></param>
        /// <param name="messagesStr"></param>
        /// <param name="setFlags"></param>
        /// <param name="flags"></param>
        public void UpdateMessageFlags(C_UpdateFlag updateFlag)
        {
            // Updates the stored flags of one message. The current Flags text is read first, and
            // the change from updateFlag is applied through C_Email.C_Flags: Add merges, Remove
            // takes away, Replace substitutes. The row is updated only if its stored text differs
            // from the result, and no matching row means nothing changes. The work runs on a clone
            // of the helper's connection that is opened here and closed in finally; exceptions are
            // passed on.
            DbConnection dbConnection = null;

            try
            {
                // A cloned connection keeps this update apart from the helper's own Connection,
                // which other methods here close after each use.
                dbConnection = C_FirebirdLite.CloneDbConnection(sqLite.Connection);

                List<FbParameter> parameters;

                // create where clause
                string sqlWhere = CreateWhereMessageUid(updateFlag.Folder, updateFlag.MessageUid, out parameters);

                // first select the message flags
                string sql = "Select Flags From T_Messages " + sqlWhere;
                // The clone may come back closed, so it is opened before the first query.
                if (dbConnection.State == System.Data.ConnectionState.Closed)
                {
                    dbConnection.Open();
                }
                // oFlags is null when no message matched the where clause, and then no update
                // runs.
                object oFlags = sqLite.ExecuteScalar(dbConnection, sql, C_FirebirdLite.TransactionMode.NoTransaction, parameters);
                if (oFlags != null)
                {
                    C_Email.C_Flags flagsOriginal = new C_Email.C_Flags(oFlags.ToString());
                    // Other set types leave the original flags unchanged, and the update below
                    // then finds nothing to change.
                    switch (updateFlag.SetType)
                    {
                        case IMAP_Flags_SetType.Add:
                            flagsOriginal.Add(updateFlag.FlagsStr);
                            break;
                        case IMAP_Flags_SetType.Remove:
                            flagsOriginal.Remove(updateFlag.FlagsStr);
                            break;
                        case IMAP_Flags_SetType.Replace:
                            flagsOriginal = new C_Email.C_Flags(updateFlag.FlagsStr);
                            break;
                        default:
                            break;
                    }
                    // The extra condition stops a write when nothing changed. With a non-empty
                    // result, only rows whose stored Flags differ are updated. With an empty
                    // result, only rows whose Flags are not null are updated, to an empty text.
                    if (!string.IsNullOrEmpty(flagsOriginal.ToString()))
                    {
                        sqlWhere += " AND Flags <> @Flags ";
                    }
                    else
                    {
                        sqlWhere += " AND Flags is not null ";
                    }
                    // @Flags serves both the SET value and, when present, the <> test in the where
                    // clause.
                    parameters.Add(new FbParameter("@Flags", flagsOriginal.ToString()));

                    // now update the flags of selected message
                    sql = "Update T_Messages Set Flags=@Flags " + sqlWhere;
                    sqLite.ExecuteNonQuery(dbConnection, sql, C_FirebirdLite.TransactionMode.NoTransaction, parameters);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                try
                {
                    // Close errors are ignored, including the null reference when cloning itself
                    // failed and dbConnection was never set.
                    dbConnection.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// return the message row at account server 
        /// </summary>
        /// <param name="account"></param>
        /// <param name="folder"></param>
        /// <param name="messageUid"></param>
        /// <returns></returns>
        public DataRow GetMessageRow(C_Account account, long folderId, string messageUid)
        {
            // Convenience overload that passes DateTime.MinValue as the message date.
            return this.GetMessageRow(account, folderId, messageUid, DateTime.MinValue);
        }

        /// <summary>
        /// messageDate = IMAP: InternalDate or POP3: null
        /// </summary>
        /// <param name="account"></param>
        /// <param name="folder"></param>
        /// <param name="messageUid"></param>
        /// <param name="messageDate"></param>
        /// <returns></returns>
        public DataRow GetMessageRow(C_Account account, long folderId, string messageUid, DateTime messageDate)
        {
            // returns only one row
            return this.GetMessageRow(account.EmailDomain, account.LoginNameToLowerShort, folderId, messageUid, false);
        }
        public DataRow GetMessageRow(string serverIncoming, string loginName, long folderId, string messageUid, bool addMessageContent= false)
        {
            DataRow row = null;
            DataSet dataSet = new DataSet("DATASET");

            try
            {
                string sql = "Select * from T_MESSAGES WHERE ";
                sql += "ServerIncoming = '" + SqlQuote(serverIncoming.ToLower()) + "' ";
                sql += " AND LoginName = '" + SqlQuote(GetLoginName(loginName)) + "' ";
                sql += " AND FolderId = '" + folderId.ToString() + "' ";
                sql += " AND MessageUid= '" + SqlQuote(messageUid) + "' ";
                if (addMessageContent)
                {
                    sql = "Select T_Messages.*, Messages.Source as Source, Messages.BodyHtml as BodyHtml, Messages.BodyText as BodyText from T_MESSAGES, Messages ";
                    sql += "WHERE T_Messages.MessageGuid = Messages.MessageGuid ";
                    sql += "AND ServerIncoming = '" + SqlQuote(serverIncoming.ToLower()) + "' ";
                    sql += " AND LoginName = '" + SqlQuote(GetLoginName(loginName)) + "' ";
                    sql += " AND FolderId = '" + folderId.ToString() + "' ";
                    sql += " AND MessageUid= '" + SqlQuote(messageUid) + "' ";
                }
                sqLite.Fill(this.sqLite.Connection, dataSet, sql);
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    // Gives the filled table the T_Messages name, key and not-null settings.
                    SetTableMessages(dataSet.Tables[0]);
                }
            }
            catch
            {
            }
            finally
            {
                sqLite.CloseConnection();
            }

            // If the uid matches several rows, only the first one is returned.
            if (dataSet != null && dataSet.Tables.Count == 1 && dataSet.Tables[0].Rows.Count >= 1)
            {
                row = dataSet.Tables[0].Rows[0];
            }

            return row;
        }
        /// <summary>
        /// return DataSet with necessary message info for synchronize
        /// </summary>
        /// <param name="account"></param>
        /// <param name="folder"></param>
        /// <returns></returns>
        public DataSet GetFolderMessagesInfo(DbConnection dbConnection, C_Folder folder)
        {
            // Reads only MessageId, MessageUid, Flags and Stat of one folder into a DataSet for
            // synchronising. Errors are passed to the caller, and the method itself does not close
            // the passed connection.
            DataSet ds = new DataSet("DATASET");
            try
            {
                string sql = "Select MessageId, MessageUid, Flags, Stat from T_MESSAGES WHERE  ServerIncoming = '" + SqlQuote(folder.Account.EmailDomain) + "'  AND LoginName = '" + SqlQuote(folder.Account.LoginNameToLowerShort) + "'  AND FolderId='" + folder.FolderId + "' ";
                sqLite.Fill(dbConnection, ds, sql);
            }
            catch
            {
                throw;
            }
            return ds;
        }
        /// <summary>
        /// return DataReader with necessary message info for synchronize
        /// </summary>
        /// <param name="account"></param>
        /// <param name="folder"></param>
        /// <returns></returns>
        public DbDataReader GetFolderMessagesInfoReader(DbConnection dbConnection, C_Folder folder)
        {
            // Returns an open reader over MessageId, MessageUid, Flags and Stat of one folder. The
            // caller owns the reader and must close it; the connection opened here stays open
            // while it reads. With SequentialAccess, the columns have to be read in select order.
            DbDataReader dbReader = null;
            try
            {
                string sql = "Select MessageId, MessageUid, Flags, Stat from T_MESSAGES WHERE  ServerIncoming = '" + SqlQuote(folder.Account.EmailDomain) + "'  AND LoginName = '" + SqlQuote(folder.Account.LoginNameToLowerShort) + "'  AND FolderId='" + folder.FolderId + "' ";
                if (dbConnection.State != ConnectionState.Open)
                {
                    dbConnection.Open();
                }
                DbCommand dbCommand = C_FirebirdLite.CreateDbCommand(sql, dbConnection);
                dbReader = dbCommand.ExecuteReader(CommandBehavior.SequentialAccess);
            }
            catch
            {
                throw;
            }
            return dbReader;
        }
        /// <summary>
        /// return DataSset filled with all messages in folder
        /// </summary>
        /// <param name="account"></param>
        /// <param name="folder"></param>
        /// <param name="addContent"></param>
        /// <returns></returns>
        public DataSet GetFolderMessages(DbConnection dbConnection, C_Folder folder, bool addContent = false)
        {
            // Reads all T_Messages columns of one folder. With addContent, the joined Messages
            // columns are read too, which drops messages that have no Messages row. Errors are
            // swallowed and give an empty DataSet, and the passed connection is closed in every
            // case.
            DataSet ds = new DataSet("DATASET");

            try
            {
                if (addContent)
                {
                    sqLite.Fill(dbConnection, ds, "Select * from T_MESSAGES, Messages WHERE  ServerIncoming = '" + SqlQuote(folder.Account.EmailDomain) + "'  AND LoginName = '" + SqlQuote(folder.Account.LoginNameToLowerShort) + "'  AND FolderId='" + folder.FolderId + "'  AND T_Messages.MessageGuid=Messages.MessageGuid ");
                }
                else
                {
                    sqLite.Fill(dbConnection, ds, "Select * from T_MESSAGES WHERE  ServerIncoming = '" + SqlQuote(folder.Account.EmailDomain) + "'  AND LoginName = '" + SqlQuote(folder.Account.LoginNameToLowerShort) + "'  AND FolderId='" + folder.FolderId + "' ");
                }
            }
            catch
            {
            }
            finally
            {
                dbConnection.Close();
            }
            return ds;
        }

        /// <summary>
        /// return the UID from original string
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public string GetUid(string source)
        {
            // Returns the part of the text from the first '*' on, star included; for example,
            // "abc*123" gives "*123". Text without a star, and null, are returned unchanged.
            if (source != null)
            {
                int index = source.IndexOf('*');
                if (index >= 0)
                {
                    return source.Substring(index);
                }
            }
            return source;
        }

        /// <summary>
        /// set all fields to row
        /// </summary>
        /// <param name="messageIncoming"></param>
        /// <param name="folder"></param>
        /// <param name="messageInfo"></param>
        /// <param name="merssageList"></param>
        public DataRow MessageToDataRow(C_Folder folder, C_Email.EmailMessageIncoming messageIncoming)
        {
            // Fills a new row of TableMessages from the parsed message and its folder. The row is
            // returned without being added to the table. Unlike MessageToParameters, MessageUid
            // here takes the message's Message-ID header.
            DataRow row = this.TableMessages.NewRow();

            Mail_Message message = messageIncoming.Mime;
            row["MessageUid"] = message.MessageID;
            row["ServerIncoming"] = folder.Account.EmailDomain;
            row["LoginName"] = folder.Account.LoginNameToLowerShort;

            row["AccountId"] = folder.Account.Id;
            row["FolderId"] = folder.FolderId;

            row["BuddyId"] = folder.Account.Id;
            row["ConfirmRead"] = null;
            row["Stat"] = null;
            row["ContentType"] = message.ContentType;
            row["EmailFrom"] = message.From;
            row["SenderIp"] = null;
            row["EmailTo"] = message.To;

            row["ReturnPath"] = message.ReturnPath;

            row["ReturnReceipt"] = null;
            row["Recipients"] = message.To;
            row["Cc"] = message.Cc;
            row["Bcc"] = message.Bcc;
            row["Subject"] = message.Subject;
            // Body holds the UTF-8 bytes of the HTML body when there is one, otherwise of the
            // plain body, and BodyType records which one was used.
            if (!string.IsNullOrEmpty(message.BodyHtmlText))
            {
                row["Body"] = System.Text.Encoding.UTF8.GetBytes(message.BodyHtmlText);
                row["BodyType"] = C_Email.BodyType.HTML.ToString();
            }
            else
            {
                row["Body"] = System.Text.Encoding.UTF8.GetBytes(message.BodyText);
                row["BodyType"] = C_Email.BodyType.TEXT.ToString();
            }
            // get the bodyText from BodyHtml
            if (!string.IsNullOrEmpty(message.BodyText))
            {
                row["BodyText"] = message.BodyText;
            }
            else
            {
                row["BodyText"] = C_HtmlRemoval.StripTagsRegexCompiled(message.BodyHtmlText);
            }
            // Add Attachment
            string fileName = string.Empty;
            string attachments = string.Empty;
            bool isFirst = true;
            // Attachments joins the ToString text of each attachment with CRLF. fileName collects
            // names from Content-Disposition, falling back to the Content-Type name. Two
            // attachments with disposition names a.pdf and b.png give "a.pdf;b.png;".
            foreach (MIME_Entity attach in message.Attachments)
            {
                // seperate entry with CRLF
                if (!isFirst)
                {
                    attachments += "\r\n";
                }
                attachments += attach.ToString();

                if (attach.ContentDisposition.Param_FileName != null)
                {
                    fileName += attach.ContentDisposition.Param_FileName + ";";
                }
                else
                if (attach.ContentType.Param_Name != null)
                {
                    fileName += attach.ContentType.Param_Name;
                }

                isFirst = false;
            }
            row["Attachments"] = attachments;
            if (!string.IsNullOrEmpty(fileName))
            {
                row["AttachmentText"] = fileName;
            }
            else
            {
                row["AttachmentText"] = null;
            }
            row["Flags"] = "//Unseen";
            // The date is written as text through DateTimeToStr, to match the string DateField
            // column.
            row["DateField"] = C_FirebirdLite.DateTimeToStr(message.Date);
            row["ReceivedDate"] = null;
            row["Source"] = messageIncoming.MessageSource;
            // SizeField is the length of the stored message source.
            row["SizeField"] = messageIncoming.MessageSource.Length;
            row["Expires"] = null;

            row["Priority"] = message.Priority;

            row.EndEdit();


            return row;
        }

        /// <summary>
        /// set all fields to row
        /// </summary>
        /// <param name="messageIncoming"></param>
        /// <param name="folder"></param>
        /// <param name="messageInfo"></param>
        /// <param name="merssageList"></param>
        public FbParameterCollection MessageToParameters(C_Folder folder, C_Email.EmailMessageIncoming messageIncoming, string[] flags, string messageUid, int seqNumber, string stat, DateTime internalDate)
        {
            // Builds the parameters for inserting one downloaded message into T_Messages. Header
            // values come first from the Mail_Message. When the C_Mime parse in MimeContent has
            // parts, values from its first part override them. Body, search text, attachment
            // summary, flags, dates and source follow. Finally, every remaining non-auto-increment
            // column of TableMessages is added as DBNull, so an insert over all columns finds a
            // value for each. Names here carry no '@' prefix, and exceptions are passed to the
            // caller.
            FbCommand cmd = new FbCommand();
            FbParameterCollection questions = cmd.Parameters;

            questions.Add("ID", System.DBNull.Value);
            try
            {
                Mail_Message message = messageIncoming.Mime;

                EasyEmailClassLibrary.C_MimePart mimePart = null;

                string contentType = "";

                string emailFrom = "";
                string emailTo = "";
                string returnPath = "";

                string cc = "";
                string bcc = "";

                string subject = "";

                string dateInternal = "";
                string dateReceived = "";

                string priority = "";

                string bodyText = null;
                string bodyHtml = null;
                bool isMessageOK = true;

                try
                {
                    bodyHtml = messageIncoming.Mime.BodyHtmlText;
                }
                catch
                {
                    isMessageOK = false;
                }
                try
                {
                    bodyText = messageIncoming.Mime.BodyText;
                }
                catch
                {
                    isMessageOK = false;
                }


                if (message != null)
                {
                    // Headers are read only when the message has a From or a To header. Each
                    // present header is converted with ToString, and a missing one stays an empty
                    // string.
                    if (message.From != null || message.To != null)
                    {
                        try
                        {
                            if (message.ContentType != null)
                            {
                                contentType = message.ContentType.ToString();
                            }
                            if (message.From != null)
                            {
                                emailFrom = message.From.ToString();
                            }
                            if (message.To != null)
                            {
                                emailTo = message.To.ToString();
                            }
                            if (message.ReturnPath != null)
                            {
                                returnPath = message.ReturnPath.ToString();
                            }
                            if (message.Cc != null)
                            {
                                cc = message.Cc.ToString();
                            }
                            if (message.Bcc != null)
                            {
                                bcc = message.Bcc.ToString();
                            }
                            if (message.Subject != null)
                            {
                                subject = message.Subject;
                            }

                            // copy given messageDate to date field
                            if (internalDate > DateTime.MinValue)
                            {
                                // A value above MinValue is a date supplied by the caller, and it
                                // takes precedence over the Date and Received headers.
                                dateInternal = C_FirebirdLite.DateTimeToStr(internalDate);
                            }
                            else
                            {
                                // Without a Date header (MinValue), the date part after the last
                                // ';' of the first Received header is parsed. If there is no
                                // Received header, or it does not parse, the current time is used.
                                if (message.Date == DateTime.MinValue)
                                {
                                    // get message date from received
                                    try
                                    {
                                        string dateFromReceived = message.Received[0].ValueToString().Replace("\r\n", "");
                                        dateInternal = DateFromReceived(dateFromReceived);
                                    }
                                    catch
                                    {
                                        dateInternal = C_FirebirdLite.DateTimeToStr(DateTime.Now);
                                    }
                                }
                                else
                                {
                                    dateInternal = C_FirebirdLite.DateTimeToStr(message.Date);
                                }
                            }
                            if (message.Priority != null)
                            {
                                priority = message.Priority;
                            }

                            //
                            // save received header for sorting
                            //
                            DateTime receiveDate = DateTime.Now;
                            // ReceivedDate starts at the chosen date, or at now if that text does
                            // not parse, and is raised to the latest Received header time, so it
                            // never falls before that start value. For example, DateField 10:00
                            // with Received times 09:58 and 10:02 gives 10:02.
                            try
                            {
                                receiveDate = DateTime.Parse(dateInternal);
                            }
                            catch
                            {
                            }
                            if (message.Received != null)
                            {
                                foreach (var received in message.Received)
                                {
                                    if (received.Time > receiveDate)
                                    {
                                        receiveDate = received.Time;
                                    }
                                }
                            }



                            dateReceived = C_FirebirdLite.DateTimeToStr(receiveDate);



                        }
                        catch
                        {
                        }
                    }
                }

                //
                // now try to parse the mime content
                //
                if (messageIncoming.MimeContent != null)
                {
                    // When the C_Mime parse found parts, the first part's headers replace the
                    // values read above. A header missing there yields an empty string through
                    // GetMimeContent, so it also replaces the earlier value.
                    if (messageIncoming.MimeContent.MimeParts.Count > 0)
                    {
                        try
                        {
                            // now full mime message is parsed      
                            mimePart = messageIncoming.MimeContent.MimeParts[0];

                            contentType = GetMimeContent(mimePart, "Content-Type");
                            // EmailToString normalises the addresses to "Name <addr>, <addr2>"
                            // form.
                            emailFrom = EmailToString(GetMimeContent(mimePart, "From"));
                            emailTo = EmailToString(GetMimeContent(mimePart, "To"));
                            returnPath = GetMimeContent(mimePart, "Return-Path");
                            cc = GetMimeContent(mimePart, "Cc");
                            bcc = GetMimeContent(mimePart, "Bcc");
                            subject = GetMimeContent(mimePart, "Subject");
                            // ReceivedDate is taken from the part only if the first pass produced
                            // none.
                            if (string.IsNullOrEmpty(dateReceived))
                            {
                                dateReceived = C_FirebirdLite.DateTimeToStr(mimePart.DateReceived);
                            }

                            // copy given messageDate to date field
                            if (internalDate > DateTime.MinValue)
                            {
                                // Same precedence as above: a caller-supplied date wins over the
                                // Date header of the part.
                                dateInternal = C_FirebirdLite.DateTimeToStr(internalDate);
                            }
                            else
                            {
                                string date = null;
                                try
                                {
                                    // A missing Date header gives "". DateTime.Parse then throws,
                                    // LastIndexOf(' ') returns -1, and the Received header or the
                                    // current time is used instead.
                                    date = GetMimeContent(mimePart, "Date");
                                    if (date != null)
                                    {
                                        // remove additional title in date
                                        // now try to adjust Date mistakes of primitive mail software
                                        // "14.12.2009 10:45:40 (GMT +1.00)" --> sp_who
                                        // "Tue Feb 16 18:56:10 2010 +0100" --> HMailServer
                                        int index = date.IndexOf("(");
                                        // Text from '(' on is cut, so "03.01.2011 09:00:00 (UTC)"
                                        // becomes "03.01.2011 09:00:00" before parsing.
                                        if (index >= 0)
                                        {
                                            date = date.Substring(0, index).Trim();
                                        }
                                    }
                                    try
                                    {
                                        dateInternal = C_FirebirdLite.DateTimeToStr(DateTime.Parse(date));
                                    }
                                    catch
                                    {
                                        // "Tue Feb 16 18:56:10 2010" --> HMailServer
                                        int index = date.LastIndexOf(' ');
                                        // If parsing failed, the last space-separated token is
                                        // dropped and parsing is tried again; for example, "Mon
                                        // Jan 3 09:00:00 2011 -0500" loses " -0500". A second
                                        // failure is swallowed by the outer catch, which leaves
                                        // dateInternal as the first pass set it.
                                        if (index >= 0)
                                        {
                                            date = date.Substring(0, index);
                                        }
                                        else
                                        {
                                            // if date isn't correct try to use the received date
                                            try
                                            {
                                                // The key is lowercase because part headers are
                                                // looked up by lowercase name, as GetMimeContent
                                                // does.
                                                date = DateFromReceived(mimePart.Content["received"].FullValue);
                                            }
                                            catch
                                            {
                                                date = C_FirebirdLite.DateTimeToStr(DateTime.Now);
                                            }
                                        }
                                        // now the time info was removed and try it again
                                        dateInternal = C_FirebirdLite.DateTimeToStr(DateTime.Parse(date));
                                    }
                                }
                                catch
                                {
                                }
                            }

                            priority = GetMimeContent(mimePart, "Priority");
                        }
                        catch
                        {
                        }
                    }
                }

                // now set all fields
                questions.AddWithValue("MessageGuid", Guid.NewGuid().ToString("N"));
                // MessageGuid, added just above, is a new 32-digit hex GUID without hyphens.
                // DeleteMessages and CopyToFolder use this column to find the matching Messages
                // row. MessageUid is the uid passed by the caller.
                questions.AddWithValue("MessageUid", messageUid);
                questions.AddWithValue("ServerIncoming", folder.Account.EmailDomain);
                questions.AddWithValue("LoginName", folder.Account.LoginNameToLowerShort);
                // MessageId holds the sequence number passed in. BuddyId, below, is set to the
                // account id.
                questions.AddWithValue("MessageId", seqNumber);
                questions.AddWithValue("AccountId", folder.Account.Id);
                questions.AddWithValue("FolderId", folder.FolderId);
                questions.AddWithValue("BuddyId", folder.Account.Id);
                questions.AddWithValue("ConfirmRead", null);
                questions.AddWithValue("Stat", stat);
                questions.AddWithValue("ContentType", contentType);
                questions.AddWithValue("EmailFrom", emailFrom);
                questions.AddWithValue("SenderIp", null);
                questions.AddWithValue("EmailTo", emailTo);
                questions.AddWithValue("ReturnPath", returnPath);
                questions.AddWithValue("ReturnReceipt", null);
                // Recipients repeats the To text.
                questions.AddWithValue("Recipients", emailTo);
                questions.AddWithValue("Cc", cc);
                questions.AddWithValue("Bcc", bcc);


                // data are saved in source

                string bodyType = C_Email.BodyType.TEXT.ToString();
                // add body
                bodyType = AddBody(messageIncoming, questions, message, bodyType);

                // SubjectSearch is the subject passed through SubString(0, 5000), then tag removal
                // and base-ASCII conversion with the message encoding.
                if (subject != null)
                {
                    questions.AddWithValue("Subject", subject);
                    questions.AddWithValue("SubjectSearch", GetBaseAsciiString(RemoveHtmlTags(subject.SubString(0, 5000)), messageIncoming.MessageEncoding));
                }
                else
                {
                    questions.AddWithValue("Subject", null);
                    questions.AddWithValue("SubjectSearch", null);
                }

                // now add Attachments
                string attachmentText = null;
                string attachmentStr = null;
                // With a Mail_Message, AddAttachments builds the attachment summary; otherwise the
                // C_Mime parts are scanned. Both produce "<DATASET>" followed by one ROW element
                // per attachment, plus a ';'-separated list of names.
                if (message != null)
                {
                    AddAttachments(message, out attachmentText, out attachmentStr);
                }
                else
                {
                    // add this one because the message was neither Mail_Message nor System.Net.Mail.MailMessage
                    try
                    {
                        if (messageIncoming.MimeContent != null)
                        {
                            bool isAttachment = false;
                            foreach (EasyEmailClassLibrary.C_MimePart mimeEntity in messageIncoming.MimeContent.MimeParts)
                            {
                                if (mimeEntity.Attachment != null)
                                {
                                    // One "<ROW name="value" .../>" element per attachment part.
                                    // CRLF is removed from the values and quotes become &quot;, so
                                    // the text stays one valid attribute.
                                    attachmentStr = attachmentStr + "<ROW ";
                                    foreach (EasyEmailClassLibrary.C_MimeProperty property in mimeEntity.Content.Values)
                                    {
                                        attachmentStr += " " + property.Name + "=" + @"""" + property.Value.Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                                    }
                                    attachmentStr = attachmentStr + "/>";
                                    attachmentText = attachmentText + mimeEntity.Attachment.Name + ";";
                                    isAttachment = true;
                                }
                            }
                            // Parts named a.txt and b.jpg give "a.txt;b.jpg;", which is trimmed to
                            // "a.txt;b.jpg".
                            if (isAttachment)
                            {
                                // the closing tag is added below
                                attachmentStr = "<DATASET>" + attachmentStr;
                                attachmentText = attachmentText.TrimEnd(';');
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // An empty summary is stored as null. Otherwise the closing tag is added here, to
                // match the "<DATASET>" opening from AddAttachments or from the loop above.
                if (string.IsNullOrEmpty(attachmentStr))
                {
                    questions.AddWithValue("Attachments", null);
                }
                else
                {

                    attachmentStr += "</DATASET>";
                    questions.AddWithValue("Attachments", attachmentStr);
                }
                // IsAttachment is 1 only when at least one attachment name was collected;
                // otherwise both columns are null.
                if (string.IsNullOrEmpty(attachmentText))
                {
                    questions.AddWithValue("IsAttachment", null);
                    questions.AddWithValue("AttachmentsText", null);
                }
                else
                {
                    questions.AddWithValue("IsAttachment", 1);
                    questions.AddWithValue("AttachmentsText", attachmentText);
                }

                // FlagsToStr joins the flags with commas, and a null array gives an empty string.
                string flagsStr = FlagsToStr(flags);
                questions.AddWithValue("Flags", flagsStr);
                questions.AddWithValue("DateField", dateInternal);
                questions.AddWithValue("ReceivedDate", dateReceived);
                questions.AddWithValue("Source", messageIncoming.MessageSource);
                // SizeField is the length of MessageSource, the same value stored as Source.
                questions.AddWithValue("SizeField", messageIncoming.MessageSource.Length);
                questions.AddWithValue("Expires", DBNull.Value);

                questions.AddWithValue("Priority", priority);

                // NULL Werte
                foreach (DataColumn col in this.TableMessages.Columns)
                {
                    // Every non-auto-increment column still without a parameter gets DBNull, so an
                    // insert built from the table's columns finds a value for each.
                    if (col.AutoIncrement == false)
                    {
                        if (questions.Contains(col.ColumnName) == false)
                        {
                            questions.AddWithValue(col.ColumnName, System.DBNull.Value);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }



            return questions;

        }

        /// <summary>
        /// Takes the text after the last ';', where a Received header carries its date, then trims
        /// it, parses it and formats it with DateTimeToStr. Without a ';', the whole text is
        /// parsed. For example, "from a by b; Wed, 2 Mar 2011 08:15:00 +0000" parses "Wed, 2 Mar
        /// 2011 08:15:00 +0000". A parse failure throws, and every caller here catches it.
        /// </summary>
        private static string DateFromReceived(string received)
        {
            string dateStr = null;
            string dateSubstr = received;
            int dateIndex = received.LastIndexOf(';');
            if (dateIndex >= 0)
            {
                dateSubstr = received.Substring(dateIndex + 1).Trim();
            }
            dateStr = C_FirebirdLite.DateTimeToStr(DateTime.Parse(dateSubstr));
            return dateStr;
        }

        /// <summary>
        /// convert email adress list string to normalized string
        /// "email" --> "Name <email>, Name2 <email2>"
        /// </summary>
        /// <param name="emails"></param>
        /// <returns></returns>
        public string EmailToString(string emailList)
        {
            // convert to string and remove " ", ";" and ","
            string emailsNormalized = null;
            string[] emailsArr = emailList.Split(new char[] { ';', ',' });
            foreach (string emailStr in emailsArr)
            {
                string emailNormalized = null;
                try
                {
                    System.Net.Mail.MailAddress adr = new System.Net.Mail.MailAddress(emailStr);
                    emailNormalized = "<" + adr.Address + ">";
                    if (!string.IsNullOrEmpty(adr.DisplayName))
                    {
                        emailNormalized = adr.DisplayName + " " + emailNormalized;
                    }
                }
                catch
                {
                    emailNormalized = emailStr;
                }
                emailsNormalized += emailNormalized + ", ";
            }
            // Trim removes the trailing ", " left by the loop.
            return emailsNormalized.Trim(new char[] { ' ', ',' });
        }


        /// <summary>
        /// Looks up a header of a C_Mime part by lowercased name and returns its Value, or an empty
        /// string when the header is absent, so callers never get null for a missing header.
        /// </summary>
        private static string GetMimeContent(EasyEmailClassLibrary.C_MimePart mimePart, string keyName)
        {
            string mimeValue = "";
            keyName = keyName.ToLower();
            if (mimePart.Content.ContainsKey(keyName))
            {
                mimeValue = mimePart.Content[keyName].Value;
            }
            return mimeValue;
        }

        /// <summary>
        /// Writes the attachment summary of a LumiSoft message. "&lt;DATASET&gt;" is written before
        /// the first attachment, then one ROW element per attachment lists every header field as
        /// name="value", and attachmentText collects the names. The closing tag is left to the
        /// caller. With no attachments, both outputs stay empty. Any error stops the loop silently
        /// and keeps what was built so far.
        /// </summary>
        private static void AddAttachments(Mail_Message message, out string attachmentText, out string attachmentStr)
        {
            attachmentText = string.Empty;
            attachmentStr = string.Empty;
            bool isFirst = true;
            try
            {
                foreach (MIME_Entity attach in message.Attachments)
                {
                    // begin of DataSet
                    if (isFirst)
                    {
                        attachmentStr = attachmentStr + "<DATASET>";
                    }
                    try
                    {

                        MIME_h_ContentDisposition cd = null;
                        cd = attach.ContentDisposition;
                        if (cd != null && cd.Param_FileName != null)
                        {
                            attachmentStr = attachmentStr + "<ROW ";
                            foreach (MIME_h mimeProperty in attach.Header)
                            {
                                // For example, a Content-Type header with the value
                                // application/pdf; name="a.pdf" becomes
                                // Content-Type="application/pdf; name=&quot;a.pdf&quot;".
                                attachmentStr += " " + mimeProperty.Name + "=" + @"""" + mimeProperty.ValueToString().Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                            }
                            attachmentStr = attachmentStr + "/>";
                            if (cd.Param_FileName != null)
                            {
                                string fileName = cd.Param_FileName;
                                attachmentText = attachmentText + EasyEmailClassLibrary.C_Mime.GetEncodedFileName(fileName);
                            }
                            else if (attach.ContentType.Param_Name != null)
                            {
                                attachmentText = attachmentText + attach.ContentType.Param_Name + ";";
                            }
                        }
                        else
                        {
                            // Without a disposition file name, the Content-Type name is used, with
                            // a ';' placed before it when names already exist.
                            attachmentStr = attachmentStr + "<ROW ";
                            foreach (MIME_h mimeProperty in attach.Header)
                            {
                                attachmentStr += " " + mimeProperty.Name + "=" + @"""" + mimeProperty.ValueToString().Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                            }
                            attachmentStr = attachmentStr + "/>";
                            if (!string.IsNullOrEmpty(attachmentText))
                            {
                                attachmentText = attachmentText + ";";
                            }
                            attachmentText = attachmentText + attach.ContentType.Param_Name;
                        }
                    }
                    catch
                    {
                        // try to get every content
                        try
                        {
                            // Fallback when the first attempt throws: the headers are written
                            // again, and the name is read through a System.Net.Mime.ContentType
                            // built from the media type.
                            attachmentStr = attachmentStr + "<ROW ";
                            foreach (MIME_h mimeProperty in attach.Header)
                            {
                                attachmentStr += " " + mimeProperty.Name + "=" + @"""" + mimeProperty.ValueToString().Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                            }
                            attachmentStr = attachmentStr + "/>";
                            System.Net.Mime.ContentType contentType = new System.Net.Mime.ContentType();
                            contentType.MediaType = attach.ContentType.TypeWithSubtype;
                            contentType.Name = attach.ContentType.Param_Name;

                            if (!string.IsNullOrEmpty(attachmentText))
                            {
                                attachmentText = attachmentText + ";";
                            }
                            attachmentText = attachmentText + contentType.Name;
                        }
                        catch
                        {
                        }


                    }
                    isFirst = false;

                }
            }
            catch
            {
            }
        }


        public FbParameterCollection MessageToParameters(C_Folder folder, System.Net.Mail.MailMessage message, string flagsStr, string messageUid)
        {
            // Builds insert parameters from a System.Net.Mail.MailMessage, for example one
            // composed locally. Unlike the overload for downloaded messages, MessageId is 0,
            // DateField is the current time, ReceivedDate is null, and Source is the MIME text
            // produced by C_MimeSource. At the end every name gets an '@' prefix, and @BodyText
            // and @BodyHtml are added if missing.
            FbCommand cmd = new FbCommand();
            FbParameterCollection questions = cmd.Parameters;

            try
            {
                // now set all fields

                questions.AddWithValue("MessageGuid", Guid.NewGuid().ToString("N"));
                questions.AddWithValue("MessageUid", messageUid);
                questions.AddWithValue("ServerIncoming", folder.Account.EmailDomain);
                questions.AddWithValue("LoginName", folder.Account.LoginNameToLowerShort);
                questions.AddWithValue("MessageId", 0); 
                questions.AddWithValue("AccountId", folder.Account.Id);
                questions.AddWithValue("FolderId", (int)folder.FolderId);
                questions.AddWithValue("BuddyId", folder.Account.Id);
                questions.AddWithValue("ConfirmRead", null);
                questions.AddWithValue("Stat", null);
                questions.AddWithValue("ContentType", null);
                // GetDecodedEmailAddr turns the address collections into comma-separated text.
                // Return-Path is filled from ReplyTo.
                questions.AddWithValue("EmailFrom", GetDecodedEmailAddr(message.From));
                questions.AddWithValue("SenderIp", null);
                questions.AddWithValue("EmailTo", GetDecodedEmailAddr(message.To));
                questions.AddWithValue("ReturnPath", GetDecodedEmailAddr(message.ReplyTo));
                questions.AddWithValue("ReturnReceipt", null);
                questions.AddWithValue("Recipients", GetDecodedEmailAddr(message.To));
                questions.AddWithValue("Cc", GetDecodedEmailAddr(message.CC));
                questions.AddWithValue("Bcc", GetDecodedEmailAddr(message.Bcc));


                string bodyType = C_Email.BodyType.TEXT.ToString();
                // BodyType becomes HTML when IsBodyHtml is set or when any alternate view is
                // text/html. AddBody then takes the HTML from that view.
                if (message.IsBodyHtml)
                {
                    bodyType = C_Email.BodyType.HTML.ToString();
                }
                foreach (System.Net.Mail.AlternateView altView in message.AlternateViews)
                {
                    if (altView.ContentType != null)
                    {
                        if (altView.ContentType.MediaType.ToString().ToLower() == "text/html")
                        {
                            bodyType = C_Email.BodyType.HTML.ToString();
                        }
                    }
                }
                // add body
                bodyType = AddBody(message, bodyType, questions);

                if (message.Subject != null)
                {
                    questions.AddWithValue("Subject", message.Subject);
                    questions.AddWithValue("SubjectSearch", GetBaseAsciiString(RemoveHtmlTags(message.Subject.SubString(0, 5000)), message.SubjectEncoding));
                }
                else
                {
                    questions.AddWithValue("Subject", null);
                    questions.AddWithValue("SubjectSearch", null);
                }

                // now add Attachments
                string attachmentText = string.Empty;
                string attachmentStr = string.Empty;
                bool isFirst = true;
                // With a disposition file name, the ROW lists Name, FileName and DispositionType,
                // and the file name joins the names list, e.g. "a.pdf;b.doc;". Without one, a ROW
                // using Name as FileName is written only when Name is set, and no name is listed.
                foreach (System.Net.Mail.Attachment attach in message.Attachments)
                {
                    // begin of DataSet
                    if (isFirst)
                    {
                        attachmentStr += "<DATASET>";
                    }

                    if (attach.ContentDisposition != null  && attach.ContentDisposition.FileName != null)
                    {
                        attachmentStr += "<ROW ";
                        attachmentStr = attachmentStr + " Name=" + @"""" + attach.Name.Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                        attachmentStr = attachmentStr + " FileName=" + @"""" + attach.ContentDisposition.FileName.Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                        attachmentStr = attachmentStr + " DispositionType=" + @"""" + attach.ContentDisposition.DispositionType.Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                        attachmentStr = attachmentStr + "/>";

                        if (attach.ContentDisposition.FileName != null)
                        {
                            attachmentText = attachmentText + attach.ContentDisposition.FileName + ";";
                        }
                        else
                         if (attach.ContentType.Name != null)
                        {
                            attachmentText = attachmentText + attach.ContentType.Name + ";";
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(attach.Name))
                        {
                            attachmentStr += "<ROW ";
                            attachmentStr = attachmentStr + " Name=" + @"""" + attach.Name.Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                            attachmentStr = attachmentStr + " FileName=" + @"""" + attach.Name.Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                            attachmentStr = attachmentStr + " DispositionType=" + @"""" + attach.ContentDisposition.DispositionType.Replace("\r\n", "").Replace("\"", "&quot;") + @"""";
                            attachmentStr = attachmentStr + "/>";
                        }
                    }
                    isFirst = false;
                }
                // If no attachment produced a ROW, attachmentStr still holds "<DATASET>" and gets
                // the closing tag, giving an empty dataset text. With no attachments at all it
                // stays empty, and null is stored.
                if (string.IsNullOrEmpty(attachmentStr))
                {
                    questions.AddWithValue("Attachments", null);
                }
                else
                {
                    attachmentStr += "</DATASET>";
                    questions.AddWithValue("Attachments", attachmentStr);
                }
                if (string.IsNullOrEmpty(attachmentText))
                {
                    questions.AddWithValue("IsAttachment", null);
                    questions.AddWithValue("AttachmentsText", null);
                }
                else
                {
                    questions.AddWithValue("IsAttachment", 1);
                    questions.AddWithValue("AttachmentsText", attachmentText);
                }
                
                questions.AddWithValue("Flags", flagsStr);
                // The same mailDate is written to DateField and handed to C_MimeSource.
                DateTime mailDate = DateTime.Now;

                questions.AddWithValue("DateField", C_FirebirdLite.DateTimeToStr(mailDate));
                questions.AddWithValue("ReceivedDate", null);

                // now convert the message
                byte[] mimeMessage = message.BodyEncoding.GetBytes(new C_MimeSource(message, mailDate).MessageMimeString);
                questions.AddWithValue("Source", mimeMessage);
                questions.AddWithValue("SizeField", mimeMessage.Length);
                questions.AddWithValue("Expires", null);
                questions.AddWithValue("Priority", message.Priority.ToString());
                // NULL Werte
                foreach (DataColumn col in this.TableMessages.Columns)
                {
                    // Every column of TableMessages that has no parameter yet, auto-increment ones
                    // included, gets DBNull.
                    if (questions.Contains(col.ColumnName) == false)
                    {
                        questions.AddWithValue(col.ColumnName, System.DBNull.Value);
                    }
                }
            }
            catch
            {
                throw;
            }
            // Adds '@' to names that lack it, so "Subject" becomes "@Subject", while "@BodyText"
            // stays as it is.
            foreach(FbParameter par in questions)
            {
                string s = par.ParameterName.ToLower();
                if (!s.StartsWith("@"))
                {
                    par.ParameterName = "@" + par.ParameterName;
                }
            }

            // AddBody's catch adds only "Body", so these two parameters are ensured here for
            // statements that use @BodyText and @BodyHtml.
            if (!questions.Contains("@BodyText"))
            {
                questions.AddWithValue("@BodyText", System.DBNull.Value);
            }
            if (!questions.Contains("@BodyHtml"))
            {
                questions.AddWithValue("@BodyHtml", System.DBNull.Value);
            }
            return questions;
        }

        /// <summary>
        /// appends MessageContent with row values from account messages
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="row"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public static int AddMessageContent(DbConnection dbConnection, DataRow row, DbTransaction dbTransaction)
        {
            // Copies the four content values of a row into parameters of a throwaway command and
            // inserts them through the collection overload. The row must have MessageGuid, Source,
            // BodyText and BodyHtml columns, as the joined select in CopyToFolder provides.
            DbCommand fbCmd = C_FirebirdLite.CreateDbCommand("", dbConnection);
            FbParameterCollection questions = (FbParameterCollection)fbCmd.Parameters;
            questions.AddWithValue("@MessageGuid", row["MessageGuid"]);
            questions.AddWithValue("@Source", row["Source"]);
            questions.AddWithValue("@BodyText", row["BodyText"]);
            questions.AddWithValue("@BodyHtml", row["BodyHtml"]);

            return AddMessageContent(dbConnection, questions,dbTransaction);
        }
        /// <summary>
        /// appends MessageContent using insert command with parameter collection
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="parameters"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public static int AddMessageContent(DbConnection dbConnection, FbParameterCollection parameters, DbTransaction dbTransaction)
        {

            // Inserts one Messages row inside the given transaction, which must belong to the same
            // connection; committing is left to the caller. The caller's parameters are added to
            // the new command as clones, and their names must match @MessageGuid, @Source,
            // @BodyText and @BodyHtml. Returns the affected row count.
            int result=0;
            string sql = "Insert Into Messages (MessageGuid, Source, BodyText, BodyHtml) VALUES (@MessageGuid, @Source, @BodyText, @BodyHtml)";
            var cmd = new FbCommand(sql, dbConnection as FbConnection, dbTransaction as FbTransaction);
            foreach (DbParameter par in parameters)
            {
                cmd.Parameters.Add(((ICloneable)par).Clone());
            }
            result = cmd.ExecuteNonQuery();
            return result;
        }



        /// <summary>
        /// get the eMail address in user friendly format
        /// DisplayName <emailadr>
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static string GetDecodedEmailAddr(System.Net.Mail.MailAddressCollection addresses)
        {
            string addr = string.Empty;
            foreach (System.Net.Mail.MailAddress address in addresses)
            {
                addr = addr + GetDecodedEmailAddr(address) + ", ";
            }
            return addr.Trim(new char[] { ',', ';', ' ' });
        }

        /// <summary>
        /// get the eMail address in user friendly format
        /// DisplayName <emailadr>
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        private static string GetDecodedEmailAddr(System.Net.Mail.MailAddress email)
        {
            // Rebuilds the address from Address and DisplayName and uses its ToString. That gives
            // the bare address when there is no display name, and the quoted name plus <address>
            // when there is one. A null address gives an empty string.
            string emailAddr = string.Empty;
            if (email != null)
            {
                System.Net.Mail.MailAddress result = new System.Net.Mail.MailAddress(email.Address, email.DisplayName);
                emailAddr += result.ToString();
            }
            return emailAddr;
        }
        private static string AddBody(System.Net.Mail.MailMessage message, string bodyType, FbParameterCollection parameters)
        {
            // Adds BodyEncoding, BodySearch, BodyText, BodyHtml and BodyType for a MailMessage.
            // Text and HTML both start as message.Body. A text/plain alternate view replaces the
            // text, and when bodyType is HTML, a text/html view replaces the HTML. Each view is
            // read from position 0 and decoded with its CharSet, which also becomes the recorded
            // encoding. The bodies are stored as UTF-8 bytes whatever the source encoding. On an
            // error, only a null Body parameter is added, but BodyType is always added.
            Encoding encoding = message.BodyEncoding;

            try
            {
                string bodyText = message.Body;
                string bodyHtml = message.Body;
                foreach (System.Net.Mail.AlternateView altView in message.AlternateViews)
                {
                    if (altView.ContentType != null)
                    {
                        // A later text/plain view overwrites an earlier one, so the last matching
                        // view wins.
                        if (altView.ContentType.MediaType.ToString().ToLower() == "text/plain")
                        {
                            // get Body
                            altView.ContentStream.Position = 0;
                            byte[] bufferBody = new byte[altView.ContentStream.Length];
                            altView.ContentStream.Read(bufferBody, 0, (int)altView.ContentStream.Length);
                            encoding = Encoding.GetEncoding(altView.ContentType.CharSet);
                            // convert chars to unicode
                            bodyText = encoding.GetString(bufferBody);
                            
                        }
                    }
                }
                if (bodyType == C_Email.BodyType.HTML.ToString())
                {
                    foreach (System.Net.Mail.AlternateView altView in message.AlternateViews)
                    {
                        if (altView.ContentType != null)
                        {
                            if (altView.ContentType.MediaType.ToString().ToLower() == "text/html")
                            {
                                // get Body
                                altView.ContentStream.Position = 0;
                                byte[] bufferBody = new byte[altView.ContentStream.Length];
                                altView.ContentStream.Read(bufferBody, 0, (int)altView.ContentStream.Length);
                                encoding = Encoding.GetEncoding(altView.ContentType.CharSet);
                                // get Encoding and convert chars to unicode
                                bodyHtml = encoding.GetString(bufferBody);
                            }
                        }
                    }
                }

                // first set the encoding for this message
                parameters.AddWithValue("BodyEncoding", encoding.WebName);
                // Search text comes from the plain text. Tags are removed and letters folded to
                // base ASCII first. Then <br> variants and CRLF become spaces, runs of spaces are
                // collapsed, and the result is cut to 4096 characters.
                string bodySearch = GetBaseAsciiString(RemoveHtmlTags(bodyText.SubString(0, 5000)), encoding);
                if (string.IsNullOrEmpty(bodySearch) == true)
                {
                    string t = GetBaseAsciiString(RemoveHtmlTags(bodyHtml.SubString(0, 5000)), encoding);
                }
                if (bodySearch != null)
                {
                    // remove <br> <br/>
                    bodySearch = Global_Fun.ReplaceStr(bodySearch, "<br>", " ", StringComparison.CurrentCultureIgnoreCase);
                    bodySearch = Global_Fun.ReplaceStr(bodySearch, "<br/>", " ", StringComparison.CurrentCultureIgnoreCase);
                    bodySearch = bodySearch.Replace("\r\n", " ");
                }
                // Replacing repeats until no double space is left: four spaces become two, then
                // one.
                while (bodySearch.IndexOf("  ") >= 0)
                {
                    bodySearch = bodySearch.Replace("  ", " ");
                }
                if (bodySearch != null)
                {
                    if (bodySearch.Length > 4096)
                    {
                        bodySearch = bodySearch.Substring(0, 4096);
                    }
                }
                parameters.AddWithValue("BodySearch", bodySearch);
                
                // Encoding.UTF8.GetBytes throws on null, so a null body skips the remaining
                // AddWithValue calls in this block. The Contains checks below then add the missing
                // ones as null.
                try
                {
                    // update Body as utf8 byte[]
                    parameters.AddWithValue("BodyText", System.Text.Encoding.UTF8.GetBytes(bodyText));
                    parameters.AddWithValue("BodyHtml", System.Text.Encoding.UTF8.GetBytes(bodyHtml));
                }
                catch
                {
                }
                if (!parameters.Contains("BodyText"))
                {
                    parameters.AddWithValue("BodyText", null);
                }
                if (!parameters.Contains("BodyHtml"))
                {
                    parameters.AddWithValue("BodyHtml", null);
                } 
                if (!parameters.Contains("BodySearch"))
                {
                    parameters.AddWithValue("BodySearch", null);
                } 
            }
            catch
            {
                parameters.AddWithValue("Body", null);
            }

            parameters.AddWithValue("BodyType", bodyType);

            return bodyType;
        }

        /// <summary>
        /// void add Body to parameter collection
        /// </summary>
        /// <param name="messageIncoming"></param>
        /// <param name="parameters"></param>
        /// <param name="mail_Message"></param>
        /// <param name="bodyType"></param>
        /// <returns></returns>
        private string AddBody(C_Email.EmailMessageIncoming messageIncoming, FbParameterCollection parameters, Mail_Message message, string bodyType)
        {
            // Adds the body parameters for a downloaded message. When the C_Mime parse has a Body,
            // the search text comes from it, and BodyText and BodyHtml come from its text and HTML
            // parts, with the HTML passed through CorrectHtml. Otherwise the Mail_Message is used:
            // corrected HTML is preferred, then plain text, else all three stay null. BodyType
            // comes back as HTML whenever HTML was stored.
            Encoding encoding = messageIncoming.MessageEncoding;
            // first set the encoding for this message
            parameters.AddWithValue("BodyEncoding", encoding.WebName);
            try
            {
                // get the outgoing body text, perhaps there is mimeContent
                if (messageIncoming.MimeContent != null && !string.IsNullOrEmpty(messageIncoming.MimeContent.Body))
                {
                    // first set the bodySearch
                    string bodySearch = messageIncoming.MimeContent.Body.SubString(0, 5000);
                    // The text passed through SubString(0, 5000) has its <br> variants replaced by
                    // spaces, and then its tags stripped and letters folded.
                    if (bodySearch != null)
                    {
                        // remove <br> <br/>
                        bodySearch = Global_Fun.ReplaceStr(bodySearch, "<br>", " ", StringComparison.CurrentCultureIgnoreCase);
                        bodySearch = Global_Fun.ReplaceStr(bodySearch, "<br/>", " ", StringComparison.CurrentCultureIgnoreCase);
                    }
                    bodySearch = GetBaseAsciiString(RemoveHtmlTags(bodySearch), encoding);

                    if (bodySearch != null)
                    {
                        bodySearch = bodySearch.Replace("\r\n", " ");
                        while (bodySearch.Contains("  "))
                        {
                            bodySearch = bodySearch.Replace("  ", " ");
                        }
                        // The text is cut to 4096 characters after spaces are collapsed.
                        if (bodySearch.Length > 4096)
                        {
                            bodySearch = bodySearch.Substring(0, 4096);
                        }
                    }
                    parameters.AddWithValue("BodySearch", bodySearch);

                    // definse body and body html
                    try
                    {
                        if (!string.IsNullOrEmpty(messageIncoming.MimeContent.BodyText))
                        {
                            parameters.AddWithValue("BodyText", System.Text.Encoding.UTF8.GetBytes(messageIncoming.MimeContent.BodyText));
                            bodyType = C_Email.BodyType.TEXT.ToString();
                        }
                        // When both parts exist this check runs second, so BodyType ends as HTML.
                        if (!string.IsNullOrEmpty(messageIncoming.MimeContent.BodyHtml))
                        {
                            parameters.AddWithValue("BodyHtml", System.Text.Encoding.UTF8.GetBytes(CorrectHtml(messageIncoming.MimeContent.BodyHtml)));
                            bodyType = C_Email.BodyType.HTML.ToString();
                        }
                    }
                    catch { }
                    if (!parameters.Contains("BodyText"))
                    {
                        parameters.AddWithValue("BodyText", null);
                    }
                    if (!parameters.Contains("BodyHtml"))
                    {
                        parameters.AddWithValue("BodyHtml", null);
                    }
                }
                else
                {
                    // There wasn't any MimeContent.Body , so use message content
                    string bodyHtml = string.Empty;
                    try
                    {
                        bodyHtml = CorrectHtml(message.BodyHtmlText);
                    }
                    catch
                    {
                        // If reading the LumiSoft HTML body throws and there is no parse yet, the
                        // source is parsed into a C_Mime and kept on messageIncoming. This call
                        // continues with an empty HTML body.
                        if (messageIncoming.MimeContent == null)
                        {
                            messageIncoming.MimeContent = new EasyEmailClassLibrary.C_Mime(messageIncoming.MessageSource, messageIncoming.MessageEncoding);
                        }
                    }
                    if (!string.IsNullOrEmpty(bodyHtml))
                    {
                        parameters.AddWithValue("BodyText", null);
                        parameters.AddWithValue("BodyHtml", System.Text.Encoding.UTF8.GetBytes(bodyHtml));
                        // tags must be removed
                        string bodySearch = GetBaseAsciiString(RemoveHtmlTags(bodyHtml.SubString(0, 5000)), encoding);
                        // CRLF becomes a space, and runs of spaces are collapsed, as in the branch
                        // above.
                        if (bodySearch != null)
                        {
                            // eliminate spaces greater than 1
                            bodySearch = bodySearch.Replace("\r\n", " ");
                            while (bodySearch.IndexOf("  ") >= 0)
                            {
                                bodySearch = bodySearch.Replace("  ", " ");
                            }
                        }
                        parameters.AddWithValue("BodySearch", bodySearch);
                        bodyType = C_Email.BodyType.HTML.ToString();
                    }
                    else if (!string.IsNullOrEmpty(message.BodyText))
                    {
                        // Plain text only: it is stored as UTF-8 and used for search without tag
                        // removal, and BodyType keeps the value passed in.
                        parameters.AddWithValue("BodyHtml", null);
                        parameters.AddWithValue("BodyText", System.Text.Encoding.UTF8.GetBytes(message.BodyText));
                        parameters.AddWithValue("BodySearch", GetBaseAsciiString(message.BodyText.SubString(0, 5000), encoding));
                    }
                    else
                    {
                        parameters.AddWithValue("BodyHtml", null);
                        parameters.AddWithValue("BodyText", null);
                        parameters.AddWithValue("BodySearch", null);
                    }
                }
            }
            catch
            {
                // On failure only a null Body parameter is added; the body parameters set before
                // the error stay.
                parameters.AddWithValue("Body", null);
            }

            parameters.AddWithValue("BodyType", bodyType);

            return bodyType;
        }
        public string CorrectHtml(string html)
        {
            // Adds an opening <html> if none occurs anywhere, and closing </body> and </html> if
            // they are missing, all checked ignoring case. Then it always prefixes the HTML 4.0
            // Transitional DOCTYPE. "<p>Hi</p>" becomes the DOCTYPE followed by
            // "<html><p>Hi</p></body></html>". A null input throws; both callers call this inside
            // a try.
            string htmlCorrected = html;
            if (htmlCorrected.LastIndexOf("<html>", StringComparison.CurrentCultureIgnoreCase) < 0)
            {
                htmlCorrected = "<html>" + htmlCorrected;
            }
            if (htmlCorrected.LastIndexOf("</body>", StringComparison.CurrentCultureIgnoreCase) < 0)
            {
                htmlCorrected += "</body>";
            }
            if (htmlCorrected.LastIndexOf("</html>", StringComparison.CurrentCultureIgnoreCase) < 0)
            {
                htmlCorrected += "</html>";
            }
            // add DOUCTYPE needed for wkHtmlToPdf
            // WKHtmlToPdf parameters <!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN">
            htmlCorrected = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">" + htmlCorrected;
            return htmlCorrected;
        }


        /// <summary>
        /// convert diacritic chars to base ascii
        /// </summary>
        /// <param name="body"></param>
        /// <param name="bodyEncoding"></param>
        /// <param name="bodyType"></param>
        /// <returns></returns>
        public static string GetBaseAsciiString(string bodySearch, Encoding bodyEncoding)
        {
            // Converts the text from the message encoding to code page 437 through
            // Global_Fun.Convert, then to base ASCII with C_Ascii.ToBaseASCIIString. The result
            // fills BodySearch and SubjectSearch.
            bodySearch = Global_Fun.Convert(bodySearch, bodyEncoding, Encoding.GetEncoding(437));
            bodySearch = EasyEmailClassLibrary.C_Ascii.ToBaseASCIIString(bodySearch);
            return bodySearch;
        }

        /// <summary>
        /// removes html tags and decodes the basic html entities
        /// </summary>
        /// <param name="bodyText"></param>
        /// <returns></returns>
        private static string RemoveHtmlTags(string bodyText)
        {
            // The entities are decoded after the tags are stripped. A decoded "&lt;b&gt;"
            // therefore stays in the text as "<b>" instead of being removed.
            bodyText = C_HtmlRemoval.StripTagsRegexCompiled(bodyText);
            // Decoding order matters: "&amp;lt;" does not contain "&lt;", so it survives the first
            // replacement and only becomes "&lt;" when "&amp;" is decoded last.
            if (bodyText != null)
            {
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&lt;", "<");
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&gt;", ">");
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&nbsp;", " ");
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&amp;", "&");
            }
            return bodyText;
        }

        /// <summary>
        /// Converts the message Flags array to string
        /// </summary>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static string FlagsToStr(string[] flags)
        {
            // {\Seen, \Flagged} gives \Seen,\Flagged, and null gives an empty string.
            string flagsStr = string.Empty;
            try
            {
                if (flags != null)
                {
                    // convert all flags to one string
                    flagsStr = string.Join(",", flags);
                }
            }
            catch
            {
            }
            return flagsStr;
        }
        /// <summary>
        /// If email addr, returns only short name, lower
        /// If null, returns null
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public static string GetLoginName(string fullName)
        {
            if (fullName != null)
            {
                fullName = fullName.ToLower();
                int atIndex = fullName.IndexOf('@');
                if (atIndex >= 0)
                {
                    fullName = fullName.Substring(0, atIndex);
                }
            }
            return fullName;
        }

        //--------------------------------------------------------------------------------------------
        // Helpers
        //--------------------------------------------------------------------------------------------

        /// <summary>
        /// doubles single quotes for use inside a sql string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlQuote(string value)
        {
            // Doubles every apostrophe, so a'b becomes a''b. Null stays null, and concatenated
            // into SQL it leaves an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// returns one parameter per column with the row value
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private static List<FbParameter> CreateRowParameters(DataRow row, List<DataColumn> columns)
        {
            // Returns a new list on every call. SaveFolders relies on that, because the UPDATE
            // adds its @Where parameters to its own list, and the INSERT needs a list without
            // them.
            List<FbParameter> parameters = new List<FbParameter>();
            foreach (DataColumn col in columns)
            {
                parameters.Add(new FbParameter("@" + col.ColumnName, row[col]));
            }
            return parameters;
        }

        #endregion Methodes for FormSettings


        //--------------------------------------------------------------------------------------------
        #region Methodes for Advanced Search and Find Folder

        /// <summary>
        /// create database table to create a persistent database for searching messages
        /// </summary>
        /// <returns></returns>
        public int CreateTableMessages()
        {
            int recordEffected = 0;
            return recordEffected;
        }

        /// <summary>
        ///  find folder by message folderIndex with join
        /// </summary>
        /// <param name="account"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public DataRow FindFolderRow(DbConnection dbConnection, DataRow messageRow)
        {
            // Looks up the Folders row for a message by its lowercased ServerIncoming, LoginName
            // and FolderId. A row is returned only when exactly one matches; otherwise, and on any
            // error, the result is null. The helper connection is closed in finally.
            DataRow folderRow = null;
            try
            {
                if (messageRow != null)
                {
                    // first,  there is only one folder possible with the given id
                    string sql = "Select * From Folders Where (ServerIncoming) ='" + SqlQuote(messageRow.GetFieldValueString("ServerIncoming").ToLower()) + "' ";
                    sql += " AND (LoginName) = '" + SqlQuote(messageRow.GetFieldValueString("LoginName").ToLower()) + "' ";
                    // FolderId goes into the SQL unquoted, so it must be numeric text. An empty
                    // value makes the statement fail, and the method returns null.
                    sql += " AND FolderId = " + messageRow.GetFieldValueString("FolderId").ToLower() + " ";
                    DataSet dataSet = new DataSet("DATASET");
                    try
                    {
                        sqLite.Fill(dbConnection, dataSet, sql);
                    }
                    catch
                    {
                        throw;
                    }
                    if (dataSet != null)
                    {
                        if (dataSet.Tables.Count == 1)
                        {
                            if (dataSet.Tables[0].Rows.Count == 1)
                            {
                                folderRow = dataSet.Tables[0].Rows[0];
                            }
                        }
                    }
                }
            }
            catch { }
            finally
            {
                sqLite.CloseConnection();
            }
            return folderRow;
        }
        #endregion Methodes for Advanced Search and Find Folder

        #region Methodes for Folder's

        /// <summary>
        /// Returns special folder
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="attributeStr"></param>
        /// <returns></returns>
        public C_Folder GetSpecialFolder(C_Account account, string attributeStr)
        {
            // Finds a folder by IMAP attribute or by name. "\Trash" gives the condition
            // lower(Attributes) LIKE '%\trash%' OR lower(Name) = 'trash' OR lower(Name) = 'bin';
            // "\Spam" adds the name junk instead. GetFolder wraps the whole condition in
            // parentheses, so the account filter still applies to every alternative.
            string attributeStrRefined = attributeStr.TrimStart('\\').ToLower();
            string nameOrStr = "";
            if (attributeStrRefined == "spam")
            {
                nameOrStr = " OR lower(Name) = 'junk'";
            }
            if (attributeStrRefined == "trash")
            {
                nameOrStr = " OR lower(Name) = 'bin'";
            }

            string sqlWhere = " lower(Attributes) LIKE '%"+ SqlQuote(attributeStr.ToLower()) + "%' OR lower(Name) = '" + SqlQuote(attributeStrRefined) + "' " + nameOrStr + " ";
            return this.GetFolder(account, sqlWhere);
        }

        /// <summary>
        /// returns the first folder filtered by sqlWhere
        /// </summary>
        /// <param name="sqlWhere"></param>
        /// <returns></returns>
        public C_Folder GetFolder(C_Account account, string sqlWhere)
        {
            // Returns the first folder of the account that matches the extra condition, ordered by
            // ParentFolderId, as a C_Folder built without a parent. sqlWhere is inserted as SQL
            // text inside parentheses, so callers quote its values themselves, as they do with
            // SqlQuote. Errors give null, and the helper connection is closed.
            C_Folder folder = null;
            try
            {
                string sql = "Select Distinct * From Folders Where (ServerIncoming) ='" + SqlQuote(account.EmailDomain) + "' ";
                sql += " AND (LoginName) = '" + SqlQuote(account.LoginNameToLowerShort) + "' ";
                if (!string.IsNullOrEmpty(sqlWhere))
                {
                    sql += " AND (" + sqlWhere + ") ";
                }
                sql += " order By ParentFolderId";
                DataSet ds = new DataSet("DATASET");
                this.sqLite.Fill(this.sqLite.Connection, ds, sql);
                if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count >= 1)
                {
                    DataRow row = ds.Tables[0].Rows[0];
                    // find rekursiv parent folder
                    folder = FolderFromFolderRow(account, null, row);
                }
            }
            catch { }
            finally
            {
                sqLite.CloseConnection();
            }

            return folder;
        }

        /// <summary>
        /// returns all folders filtered by sqlWhere
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dataSet"></param>
        /// <param name="sqlWhere"></param>
        /// <returns></returns>
        public DataTable GetFolders(DbConnection dbConnection, C_Account account, string sqlWhere)
        {
            // Reads all folders of the account, optionally narrowed by sqlWhere, ordered by
            // FullPath. The passed connection is closed before the fill and again in finally. Like
            // LoadFolders, it applies the folder settings and runs the duplicate cleanup once when
            // account.ClearFolders is set. Errors give null.
            DataTable tableFolders = null;
            try
            {
                CloseConnection(dbConnection);
                string sql = "Select * From Folders Where (ServerIncoming) ='" + SqlQuote(account.EmailDomain) + "' ";
                sql += " AND (LoginName) = '" + SqlQuote(account.LoginNameToLowerShort) + "' ";
                if (!string.IsNullOrEmpty(sqlWhere))
                {
                    sql += " AND (" + sqlWhere + ") ";
                }
                sql += " ORDER BY FullPath";
                DataSet ds = new DataSet("DATASET");
                sqLite.Fill(dbConnection, ds, sql);
                if (ds != null)
                {
                    if (ds.Tables.Count == 1)
                    {
                        tableFolders = ds.Tables[0];
                        // update properties
                        SetTableFolders(tableFolders);
                        if (account.ClearFolders == true)
                        {
                            this.ClearFolders(tableFolders);
                            account.ClearFolders = false;
                        }
                    }
                }
            }
            catch { }
            finally
            {
                dbConnection.Close();
            }

            return tableFolders;
        }

        /// <summary>
        /// Ignores close errors, including a null connection.
        /// </summary>
        private static void CloseConnection(DbConnection dbConnection)
        {
            try
            {
                dbConnection.Close();
            }
            catch { }
        }

        /// <summary>
        /// delete a message in account database
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="messageUid"></param>
        /// <returns></returns>
        public int DeleteMessage(C_Folder folder, string messageUid)
        {
            // Wraps the uid in a one-item list and returns the result of DeleteMessages.
            List<string> uids = new List<string>();
            uids.Add(messageUid);
            return this.DeleteMessages(folder, uids);
        }

        /// <summary>
        /// delete messages from folder in database lis
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="messageUid"></param>
        /// <returns></returns>
        public int DeleteMessages(C_Folder folder, List<string> uids)
        {
            // For each uid, the MessageGuid is read from T_Messages by account, folder and uid.
            // Then the Messages content row and the T_Messages rows with that GUID are deleted. A
            // null uid is matched with "is null", and only one GUID per uid is handled. The return
            // value is the count of the last delete run, not a total, and 0 when no uid was found.
            // On error, the helper's transaction is rolled back while it is still bound to a
            // connection, and the exception is passed on.
            int recordEffected = 0;
            try
            {
                // delete directly T_Messages and perhaps messages with no reference
                string sql = "SELECT MessageGuid from T_MESSAGES WHERE ";
                sql += " (ServerIncoming)=@ServerIncoming ";
                sql += " AND (LoginName)=@LoginName ";
                sql += " AND FolderId=@FolderId ";
                string sqlSelect = sql;
                List<FbParameter> parameters;
                foreach (string uid in uids)
                {
                    sql = sqlSelect;
                    if (uid != null)
                    {
                        sql += " AND MessageUid=@MessageUid ";
                    }
                    else
                    {
                        sql += " AND MessageUid is null ";
                    }
                    List<FbParameter> list = new List<FbParameter>();
                    list.Add(new FbParameter("@ServerIncoming", folder.Account.EmailDomain));
                    list.Add(new FbParameter("@LoginName", folder.Account.LoginNameToLowerShort));
                    list.Add(new FbParameter("@FolderId", folder.FolderId));
                    list.Add(new FbParameter("@MessageUid", uid));
                    parameters = list;
                    // fist get the GUID
                    object obj = sqLite.ExecuteScalar(sqLite.Connection, sql, C_FirebirdLite.TransactionMode.NoTransaction, parameters);
                    // No GUID means the uid is not stored in this folder, so the uid is skipped.
                    if (obj != null)
                    {
                        string guid = obj.ToString();
                        // first delete messages with guid
                        sql = string.Format("Delete From Messages where MessageGuid='{0}'", guid);
                        // The content is deleted first in the helper's Transaction mode, then the
                        // T_Messages row in AutoCommit mode.
                        recordEffected = sqLite.ExecuteNonQuery(sqLite.Connection, sql, C_FirebirdLite.TransactionMode.Transaction, parameters);

                        // delete the message also in T_Messages
                        sql = string.Format("Delete From T_Messages where MessageGuid='{0}'", guid);
                        recordEffected = sqLite.ExecuteNonQuery(sqLite.Connection, sql, C_FirebirdLite.TransactionMode.AutoCommit, parameters);
                        
                    }
                }
            }
            catch
            {
                if (sqLite.Transaction != null && sqLite.Transaction.Connection != null)
                {
                    sqLite.Transaction.Rollback();
                }
                throw;
            }
            finally
            {
                sqLite.CloseConnection();
            }

            return recordEffected;
        }
        /// <summary>
        /// Moves the T_Messages to a destination Folder
        /// update the row FolderId to the new ID
        /// </summary>
        /// <param name="account"></param> 
        /// <param name="folderIndex"></param>
        /// <param name="toFolderId"></param>
        public int MoveToFolder(C_Folder folder, string messageUid, C_Folder toFolder)
        {
            // Moves one message locally. For a POP3 account that keeps deleted messages, the row
            // is copied into the target folder with the INSERT ... SELECT from
            // CreateCopyFolderSql, and a failure of that copy is ignored. The source row then gets
            // Stat D through AddStat, and the result is 1. Otherwise, FolderId of the row is
            // changed in place and the result is the affected count. The helper connection is
            // closed in finally.
            int recordEffected = -1;
            try
            {

                // check local trash setting
                if ((folder.Account.ServerTypeIncoming == C_Email.AccountType.POP3) && folder.Account.LeaveDeletedMessages)
                {
                    string sql = this.CreateCopyFolderSql(folder, messageUid, toFolder);
                    try
                    {
                        List<FbParameter> parameters = null;
                        // The same where parameters serve the INSERT ... SELECT, whose statement
                        // ends with the same where clause, and the AddStat call.
                        string whereMessageUid = CreateWhereMessageUid(folder, messageUid, out parameters);

                        // add T_Messages here direct, perhaps there is no content
                        try
                        {
                            recordEffected = sqLite.ExecuteNonQuery(sqLite.Connection, sql, C_FirebirdLite.TransactionMode.AutoCommit, parameters);
                        }
                        catch
                        {
                        }

                        // update "INSERT" in T_Messages
                        _data.AddStat("T_Messages", "Stat", "D", whereMessageUid, parameters);

                        recordEffected = 1;
                    }
                    catch
                    {
                        throw;
                    }
                }
                else
                {
                    // IMAP or DeleteLocal set
                    List<FbParameter> parameters = null;
                    string sql = CreateMoveFolderSql(folder, messageUid, toFolder, out parameters);
                    recordEffected = sqLite.ExecuteNonQuery(sqLite.Connection, sql, C_FirebirdLite.TransactionMode.AutoCommit, parameters);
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
            return recordEffected;
        }
        /// <summary>
        /// copy the T_Messages to a destination Folder
        /// update the row FolderId to the new ID
        /// </summary>
        /// <param name="account"></param> 
        /// <param name="folderIndex"></param>
        /// <param name="toFolderId"></param>
        public int CopyToFolder(C_Folder folder, string messageUid, C_Folder toFolder)
        {
            // Copies a message and its content into another folder locally. The row is read joined
            // with Messages, imported into an empty clone of the result, and given a new Id, the
            // target FolderId and a new MessageGuid. Any message with the same uid in the target
            // is deleted first. The T_Messages insert and the Messages content insert then run in
            // one transaction. Returns the adapter count, or -1 when the message was not found.
            int recordEffected = -1;
            try
            {
                // select all fields from T_Messages
                string sql = "Select * from T_MESSAGES, Messages Where ";
                sql += " (ServerIncoming)='" + SqlQuote(folder.Account.EmailDomain) + "' ";
                sql += " AND (LoginName)='" + SqlQuote(folder.Account.LoginNameToLowerShort) + "' ";
                sql += " AND FolderId='" + folder.FolderId + "' ";
                sql += " AND MessageUid='" + SqlQuote(messageUid) + "' ";
                sql += " AND T_Messages.MessageGuid=Messages.MessageGuid ";
                DataSet readDataSet = new DataSet("DATASET");
                sqLite.Fill(sqLite.Connection, readDataSet, sql);
                if (readDataSet != null)
                {
                    if (readDataSet.Tables.Count > 0)
                    {
                        if (readDataSet.Tables[0].Rows.Count > 0)
                        {
                            // Clone copies the table schema only, not the rows.
                            DataSet dataSetAdd = readDataSet.Clone();

                            if (dataSetAdd.Tables.Count > 0)
                            {
                                // Only the name: the ID stays nullable, so the insert leaves it to the database.
                                dataSetAdd.Tables[0].TableName = "T_Messages";
                                dataSetAdd.Tables[0].ImportRow(readDataSet.Tables[0].Rows[0]);
                                DataRow rowAdd = dataSetAdd.Tables[0].Rows[0];
                                rowAdd.BeginEdit();
                                // new auto-ID
                                rowAdd["ID"] = DBNull.Value;
                                rowAdd["FolderId"] = toFolder.FolderId;
                                // A new GUID gives the copy its own Messages content row, separate
                                // from the original's.
                                rowAdd["MessageGuid"] = Guid.NewGuid().ToString("N");
                                rowAdd.EndEdit();
                                C_Filters.RemoveFStat(rowAdd);
                                rowAdd.AcceptChanges();
                                // AcceptChanges first leaves the row Unchanged, which SetAdded
                                // requires. The Added state then makes the adapter issue an
                                // insert.
                                rowAdd.SetAdded();

                                if (sqLite.Connection.State == ConnectionState.Closed)
                                {
                                    sqLite.Connection.Open();
                                }
                                // The query selects no rows; only its column layout is used for
                                // the adapter's insert.
                                DbDataAdapter fbDataAdapter = C_FirebirdLite.CreateDataAdapter("Select * from T_Messages Where 1=0", sqLite.Connection, true);
                                DbTransaction fbTransaction = null;
                                try
                                {
                                    // first delete message if it exists
                                    try
                                    {
                                        // DeleteMessage closes the helper connection in its
                                        // finally block, so the state is checked and the
                                        // connection reopened right after.
                                        this.DeleteMessage(toFolder, Global_Fun.GetFieldValueString(dataSetAdd.Tables[0].Rows[0], "MessageUid"));
                                    }
                                    catch {
                                    }
                                    if (sqLite.Connection.State == ConnectionState.Closed)
                                    {
                                        sqLite.Connection.Open();
                                    }
                                    fbTransaction = sqLite.Connection.BeginTransaction();
                                    C_FirebirdLite.SetTransactionToDataAdapter(fbDataAdapter, fbTransaction);
                                    // One Added row gives one insert, so a successful update
                                    // returns 1.
                                    recordEffected = fbDataAdapter.Update(dataSetAdd.Tables["T_Messages"]);

                                    // The content insert uses the same transaction and the new
                                    // GUID, and both are committed together.
                                    if (recordEffected > 0)
                                    {
                                        // insert command
                                        AddMessageContent(sqLite.Connection, dataSetAdd.Tables[0].Rows[0], fbTransaction);

                                        fbTransaction.Commit();
                                    }

                                }
                                catch
                                {
                                    // Rolls back only while the transaction is still bound to a
                                    // connection, then passes the error on.
                                    if (fbTransaction != null && fbTransaction.Connection != null)
                                    {
                                        fbTransaction.Rollback();
                                    }
                                    throw;
                                }
                            }
                        }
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
            return recordEffected;
        }
        /// <summary>
        /// returns the insert string to copy a given message to a folder
        /// </summary>
        /// <param name="folderIndex"></param>
        /// <param name="messageUid"></param>
        /// <param name="toFolderId"></param>
        /// <returns></returns>
        public string CreateCopyFolderSql(C_Folder folder, string messageUid, C_Folder toFolder)
        {
            // Builds an INSERT ... SELECT that copies one T_Messages row into another folder. The
            // column list comes from an empty select on T_MESSAGES, leaving out Id and
            // auto-increment columns. In the SELECT list, "folderid," is replaced by the target
            // id, so the columns messageguid,folderid,flags with target 7 select
            // messageguid,7,flags. The copy keeps the source's MessageGuid. Returns an empty
            // string on error, and the helper connection is closed.
            string sql = string.Empty;
            try
            {
                // select all fields from T_Messages
                sql = "Select * from T_MESSAGES Where id is null";
                DataSet ds = new DataSet();
                sqLite.Fill(sqLite.Connection, ds, sql);
                // create the insert for faster coping
                string fields = string.Empty;
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        foreach (DataColumn col in ds.Tables[0].Columns)
                        {
                            string name = col.ColumnName.ToLower();
                            if (col.AutoIncrement == false & name != "id")
                            {
                                fields += name + ",";
                            }
                        }
                    }
                }
                fields = fields.Trim(new char[] { ',' });
                string fieldsTo = fields.Replace("folderid,", toFolder.FolderId + ",");
                List<FbParameter> parameters = null;
                string whereMessageUid = CreateWhereMessageUid(folder, messageUid, out parameters);
                // The final statement reads INSERT INTO T_Messages (columns) Select
                // columns-with-target-id From T_Messages WHERE ..., with the where text from
                // CreateWhereMessageUid; the caller supplies the matching parameters.
                sql = "INSERT INTO T_Messages (" + fields + ") ";
                sql += " Select " + fieldsTo + " From T_Messages ";
                sql += whereMessageUid + " ";
            }
            catch
            {
            }
            finally
            {
                sqLite.CloseConnection();
            }
            return sql;
        }

        /// <summary>
        /// retruns psrameterized where clause
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="messageUid"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string CreateWhereMessageUid(C_Folder folder, string messageUid, out List<FbParameter> parameters)
        {
            // Returns the where clause for one message, with a new list holding its four
            // parameters. Callers append more conditions and parameters, as UpdateMessageFlags
            // does with Flags.
            string where = " WHERE ";
            where += " (ServerIncoming)=@ServerIncoming ";
            where += " AND (LoginName)=@LoginName ";
            where += " AND FolderId=@FolderId ";
            where += " AND MessageUid=@MessageUid ";
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("@ServerIncoming", folder.Account.EmailDomain));
            list.Add(new FbParameter("@LoginName", folder.Account.LoginNameToLowerShort));
            list.Add(new FbParameter("@FolderId", folder.FolderId));
            list.Add(new FbParameter("@MessageUid", messageUid));
            parameters = list;
            return where;
        }

        /// <summary>
        /// retruns psrameterized where clause
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="messageUid"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string CreateWhereFolderId(C_Folder folder, out List<FbParameter> parameters)
        {
            // Same as CreateWhereMessageUid without the uid, so it matches every message of the
            // folder.
            string where = " WHERE ";
            where += " (ServerIncoming)=@ServerIncoming ";
            where += " AND (LoginName)=@LoginName ";
            where += " AND FolderId=@FolderId ";
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("@ServerIncoming", folder.Account.EmailDomain));
            list.Add(new FbParameter("@LoginName", folder.Account.LoginNameToLowerShort));
            list.Add(new FbParameter("@FolderId", folder.FolderId));
            parameters = list;
            return where;
        }


        /// <summary>
        /// Creates a query to move a message to another folder.(T_Messages.Id, Flags, bodyText and BodyHtml will not be changed.)
        /// </summary>
        /// <param name="account"></param>
        /// <param name="folderIndex"></param>
        /// <param name="toFolderId"></param>
        /// <returns></returns>
        public static string CreateMoveFolderSql(C_Folder folder, string messageUid, C_Folder toFolder, out List<FbParameter> parameters)
        {
            // Application.DoEvents processes the pending window messages of the UI thread before
            // the statement is built.
            Application.DoEvents();
            // The target FolderId is written into the SQL as a quoted literal, while the source
            // folder and uid are parameters. Only FolderId changes, so Id, Flags and the
            // MessageGuid link to the content stay.
            string sql = "UPDATE T_Messages SET FolderId = '" + toFolder.FolderId + "' WHERE ";
            sql += " (ServerIncoming)=@ServerIncoming ";
            sql += " AND (LoginName)=@LoginName ";
            sql += " AND FolderId=@FolderId ";
            sql += " AND MessageUid=@MessageUid ";
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("@ServerIncoming", folder.Account.EmailDomain));
            list.Add(new FbParameter("@LoginName", folder.Account.LoginNameToLowerShort));
            list.Add(new FbParameter("@FolderId", folder.FolderId));
            list.Add(new FbParameter("@MessageUid", messageUid));
            parameters = list;
            return sql;
        }

        /// <summary>
        /// generates nodes from folders database table
        /// </summary>
        /// <param name="tabFolders"></param>
        /// <param name="treeView"></param>
        public static void FoldersToTreeView(DataTable tabFolders, TreeView treeView, C_Account account)
        {
            // account node
            bool accountNodeCreated = true;
            // Builds the folder tree of one account. The first non-deleted row creates the account
            // node, labelled with the login and the domain without its last label. Root folders go
            // under the account node. A child is attached to the node found by its parent's key
            // anywhere in the tree, so a parent row must come before its children; a child whose
            // parent is not found yet is skipped. Each node's Tag gets a C_FolderInfo holding a
            // C_Folder that points to its parent's folder. Errors per row are swallowed.
            TreeNode accountNode = null;
            C_Folder parentFolder = null;
            try
            {
                foreach (DataRow row in tabFolders.Rows)
                {
                    try
                    {
                        if (row.RowState != DataRowState.Deleted)
                        {
                            TreeNode node = null;

                            if (accountNodeCreated)
                            {
                                string domain = row.GetFieldValueString("ServerIncoming");
                                // Login info with ServerIncoming mail.example.org gives the label
                                // "info (mail.example)".
                                int index = domain.LastIndexOf('.');
                                if (index >= 0)
                                {
                                    domain = domain.Substring(0, index);
                                }
                                string sAccountName = row.GetFieldValueString("LoginName") + " (" + domain + ")";
                                accountNode = treeView.Nodes.Add(MakeKey(row, null), sAccountName);
                                accountNodeCreated = false;
                            }

                            if (true)
                            {
                                //
                                // folder node
                                //
                                // RootFolder
                                if (row["ParentFolderId"] != DBNull.Value)
                                {
                                    // Child Folder
                                    string key = MakeKey(row, "ParentFolderId");
                                    // Find searches all levels because the parent may be nested at
                                    // any depth.
                                    TreeNode[] nodes = treeView.Nodes.Find(key, true);
                                    if (nodes != null)
                                    {
                                        if (nodes.Length > 0)
                                        {
                                            key = MakeKey(row, "FolderId");
                                            // The node is created at the top level with its key,
                                            // detached with Remove, and then added under the found
                                            // parent.
                                            node = treeView.Nodes.Add(key, row.GetFieldValueString("NameFriendly"));
                                            node.Remove();
                                            // set the font for all kinds of folders
                                            SetNodeFont(treeView, node);
                                            nodes[0].Nodes.Add(node);
                                        }
                                    }
                                }
                                else
                                {
                                    string key = MakeKey(row, "FolderId");
                                    node = accountNode.Nodes.Add(key, row.GetFieldValueString("NameFriendly"));
                                    SetNodeFont(treeView, node);
                                }
                                if (node != null)
                                {
                                    // folders root folder
                                    parentFolder = null;
                                    // The parent's C_Folder comes from the Tag set when the parent
                                    // node was built, so a folder's parent chain follows the tree.
                                    if (node.Parent != null)
                                    {
                                        C_FolderInfo folderInfo = node.Parent.Tag as C_FolderInfo;
                                        if (folderInfo != null)
                                        {
                                            parentFolder = folderInfo.Folder;
                                        }
                                    }
                                    // get the delimiter for folder
                                    C_Folder folder = FolderFromFolderRow(account, parentFolder, row);

                                    C_FolderInfo nodeInfo = new C_FolderInfo(row, account);
                                    nodeInfo.Folder = folder;
                                    node.Tag = nodeInfo;
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns C_Folder from row
        /// Row is from Folders
        /// </summary>
        /// <param name="account"></param>
        /// <param name="parentFolder"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public static C_Folder FolderFromFolderRow(C_Account account, C_Folder parentFolder, DataRow row)
        {
            // Builds a C_Folder from a Folders row. An empty Delimiter falls back to '/';
            // otherwise its first character is used. Attributes are split on ',' or ';' with empty
            // entries dropped, and an empty text gives a null array. FolderType is parsed ignoring
            // case; a value that does not parse leaves FolderType as constructed.
            string delimiterStr = row.GetFieldValueString("Delimiter");
            // Delimiter is set in every IMAP folder
            // empty in all POP3
            char delimiter = '/';
            if (!string.IsNullOrEmpty(delimiterStr))
            {
                delimiter = delimiterStr[0];
            }

            string attributesStr = row.GetFieldValueString("Attributes");
            string[] attributes = null;
            // if empty array is given as null "()" then prevent empty entries
            // WinMAIL imap server will give "()" as IMAP Arguments
            if (!string.IsNullOrEmpty(attributesStr))
            {
                // For example, "\HasNoChildren,\Trash" gives two entries.
                attributes = attributesStr.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
            // create the folder
            C_Folder folder = new C_Folder(account, parentFolder, C_Functions.GetFieldValueInteger(row, "FolderIndex"), C_Functions.GetFieldValueLong(row, "FolderId"), row.GetFieldValueString("FullPath"), row.GetFieldValueString("FullPathFriendly"), delimiter, attributes);
            // set the type of folder
            try
            {
                folder.FolderType = (C_Folders.FolderType)Enum.Parse(typeof(C_Folders.FolderType), row.GetFieldValueString("FolderType"), true);
            }
            catch { }
            return folder;
        }

        /// <summary>
        /// Sets the Font for folder's
        /// </summary>
        /// <param name="node"></param>
        public static void SetNodeFont(TreeView treeView, TreeNode node)
        {
            // Nodes get the tree's font family at size 8 and the system ControlText colour, looked
            // up by name.
            node.NodeFont = new Font(treeView.Font.FontFamily, 8);
            node.ForeColor = Color.FromName("ControlText");
        }


        private static string MakeKey(DataRow row, string folderIdFieldName)
        {
            // Builds the key text used to find tree nodes. Login info, domain mail.example.org and
            // id 12 give LoginName=['info'] ServerIncoming=['mail.example.org'] FolderId=['12']. A
            // child passes ParentFolderId and so produces the same key as its parent built with
            // FolderId. The account node omits the FolderId part.
            string key = "LoginName=['" + row["LoginName"].ToString() + "'] ";
            key += "ServerIncoming=['" + row["ServerIncoming"].ToString() + "']";

            if (folderIdFieldName != null)
            {
                key += " FolderId=['" + row[folderIdFieldName].ToString() + "']";
            }
            return key;
        }
        private static string MakeKey(string folderName)
        {
            // Drafts gives LoginName=[''],ServerIncoming=[''],FolderId=['']FolderName=['Drafts'].
            string key = "LoginName=[''],ServerIncoming=[''],FolderId=['']";
            key += "FolderName=['" + folderName + "']";
            return key;
        }

        /// <summary>
        /// Moves one message to a special folder such as trash. The source folder and account are
        /// looked up from the row, and the target by attribute or name through GetSpecialFolder. If
        /// the source folder itself carries the trash attribute, the user must confirm, and the
        /// message is deleted locally instead of moved; otherwise MoveToFolder runs. The row is
        /// removed when a record changed, and a server command follows, except for POP3 messages
        /// deleted from trash. Nothing happens when no target folder exists.
        /// </summary>
        public void MoveToSpecialFolder(DataRow rowMessage, string specialFolderAttr/* must be "/Attr" or "/Name"*/)
        {
            // first there is only one folder possible with the given id
            DataRow folderRow = FindFolderRow(sqLite.Connection, rowMessage);
            // init the TreeNode for message
            C_Account account = Program.FormSettings.Accounts.FindAccount(rowMessage.GetFieldValueString("ServerIncoming"), rowMessage.GetFieldValueString("LoginName"));
            C_Folder fromFolder = FolderFromFolderRow(account, null, folderRow);
            C_Folder toFolder = GetSpecialFolder(fromFolder.Account, specialFolderAttr);
            if (toFolder != null)
            {
                // Trash is detected by the text \trash anywhere in the attributes, ignoring case.
                bool isTrashFolder = fromFolder.AttributesStr.ToLower().Contains(@"\trash");
                if (isTrashFolder)
                {
                    // Deletion Confirmation Options
                    DialogResult result;
                    result = MessageBox.Show(Resources.ConfirmMessagesDelete, Resources.TitleMessagesDelete, MessageBoxButtons.YesNo);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            // delete / move the message in message in database
                            break;
                        default:
                            return;
                    }
                }
                try
                {
                    string messageUid = rowMessage.GetFieldValueString("MessageUid");
                    string flagsStr = rowMessage.GetFieldValueString("Flags");
                    int recordEffected = 0;
                    // delete local or move to trash folde
                    if (isTrashFolder)
                    {
                        recordEffected = DeleteMessage(fromFolder, messageUid);
                    }
                    else
                    {
                        // move to trash folder
                        recordEffected = this.MoveToFolder(fromFolder, messageUid, toFolder);
                    }
                    // Delete marks the row as removed in the caller's table.
                    if (recordEffected > 0)
                    {
                        // remove row from table
                        rowMessage.Delete();
                    }

                    // if IMAP then add command for moving message on server
                    // do that if isTrashFolder and POP3
                    if (!isTrashFolder | fromFolder.Account.ServerTypeIncoming == C_Email.AccountType.IMAP)
                    {
                        // copy folder to queue
                        C_MoveMessage moveMessage = new C_MoveMessage(fromFolder, toFolder, messageUid, true, flagsStr);
                        // The condition above uses the non-short-circuit |: any non-trash source
                        // and any IMAP account get a server command, while a POP3 message deleted
                        // from trash gets none.
                        this.MoveMessage(moveMessage);

                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends one C_MoveMessage to the server directly. For IMAP, the uid is moved to the target
        /// path, or flagged \Deleted when the command's IsTrashFolder is set. For POP3 from the
        /// inbox, the uid is deleted on the server. A POP3 error whose message contains "supported"
        /// is rethrown, wrapped with the Pop3DeleteBlocked text.
        /// </summary>
        private void MoveMessage(C_MoveMessage moveMessage)
        {
            // enque only one single command
            string uidStr = string.Empty;
            List<string> uids = new List<string>();
            string flagsStr = string.Empty;
            // first init with 
            C_MoveMessage firstMessageCommand = null; 

            // move a message to imap server 
            if (firstMessageCommand == null)
            {
                firstMessageCommand = moveMessage;
            }
            if ((firstMessageCommand.Folder.Account.EmailDomain != moveMessage.Folder.Account.EmailDomain) | (firstMessageCommand.Folder.Account.LoginNameToLowerShort != moveMessage.Folder.Account.LoginNameToLowerShort))
            {
                // elese save the old command while new ones are coming
                uidStr = uidStr.TrimEnd(new char[] { ',' });
                if (!string.IsNullOrEmpty(uidStr))
                {
                    email.MoveMessagesIMAP(firstMessageCommand.Folder, firstMessageCommand.ToFolder.FullPath, uidStr, true, false);
                    // init next Command
                    uidStr = string.Empty;
                    firstMessageCommand = moveMessage;
                    // update queue
                }
            }
            // IMAP uids are collected as comma-separated text and POP3 uids as a list, matching
            // the forms the two server calls take.
            if (moveMessage.Folder.Account.ServerTypeIncoming == C_Email.AccountType.IMAP)
            {
                // imap
                uidStr += moveMessage.MessageUid + ",";
            }
            if (moveMessage.Folder.Account.ServerTypeIncoming == C_Email.AccountType.POP3)
            {
                // pop3
                uids.Add(moveMessage.MessageUid);
            }
            // The trailing comma is trimmed, so uid 42 becomes "42".
            uidStr = uidStr.TrimEnd(new char[] { ',' });
            if (!string.IsNullOrEmpty(uidStr))
            {
                // only move folder, if we are not inside trash folder
                if (!firstMessageCommand.IsTrashFolder)
                {
                    email.MoveMessagesIMAP(firstMessageCommand.Folder, firstMessageCommand.ToFolder.FullPath, uidStr, true, firstMessageCommand.Expunge);
                }
                else
                {
                    // Inside trash, the message is not moved but flagged \Deleted, with expunge
                    // taken from the command.
                    email.StoreMessageFlagsIMAP(firstMessageCommand.Folder, true, uidStr, IMAP_Flags_SetType.Add, "\\Deleted", firstMessageCommand.Expunge);

                }
            }
            if (uids.Count > 0 && firstMessageCommand.IsInboxFolder)
            {
                // move the message to another folder, so delete it on the server
                try
                {
                    email.DeleteMessagesPOP3(firstMessageCommand.Folder, uids);

                }
                catch (Exception ex)
                {
                    if (ex.Message.ToLower().Contains("supported"))
                    {
                        throw new Exception(Resources.Pop3DeleteBlocked, ex);
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// load folders from database and build the treeview
        /// </summary>
        /// <param name="treeViewFolders"></param>
        /// <param name="account"></param>
        public void LoadFoldersTreeView(DbConnection dbConnection, C_Account account, TreeView treeViewFolders)
        {
            DataTable folders = this.LoadFolders(dbConnection, account);
            C_Messages.FoldersToTreeView(folders, treeViewFolders, account);

        }

        /// <summary>
        /// renames a folder in database
        /// </summary>
        /// <param name="account"></param>
        /// <param name="fullPath"></param>
        /// <param name="newFullPath"></param>
        public void RenameFolder(C_Account account, string fullPath, string newFullPath)
        {
            string name = Path.GetFileName(newFullPath);
            string sql = "UPDATE Folders SET FullPath=@NewFullPath, FullPathFriendly=@NewFullPathFriendly, ";
            sql += " Name=@NewName, NameFriendly=@NewNameFriendly ";
            sql += " Where (ServerIncoming) =@ServerIncoming ";
            sql += " AND (LoginName)=@LoginName ";
            sql += " AND lower(FullPath) = @FullPath";
            List<FbParameter> parameters = new List<FbParameter>();
            parameters.Add(new FbParameter("@NewFullPath", newFullPath));
            parameters.Add(new FbParameter("@NewFullPathFriendly", newFullPath));
            parameters.Add(new FbParameter("@NewName", name));
            parameters.Add(new FbParameter("@NewNameFriendly", name));
            parameters.Add(new FbParameter("@ServerIncoming", account.EmailDomain));
            parameters.Add(new FbParameter("@LoginName", account.LoginNameToLowerShort));
            parameters.Add(new FbParameter("@FullPath", fullPath.ToLower()));
            sqLite.ExecuteNonQuery(sqLite.Connection, sql, C_FirebirdLite.TransactionMode.AutoCommit, parameters);
        }

        #endregion Methodes for Folder's


        #region Helpers

        /// <summary>
        /// Stores the flags on the IMAP server for the given uid list, then runs UpdateMessageFlags
        /// once per uid, with updateFlag's folder and flags. Nothing happens for POP3 accounts or
        /// for an empty list.
        /// </summary>
        public void UpdateFlagsIMAPServer(C_UpdateFlag updateFlag, string messagesStr)
        {
            // For example, " 5,7, " is trimmed to "5,7", stored on the server in one call, and
            // then split into 5 and 7 for the local updates. If the server call throws, no local
            // flags change.
            if (updateFlag.Folder.Account.ServerTypeIncoming == C_Email.AccountType.IMAP)
            {
                // store all unprocessed commands in queue
                messagesStr = messagesStr.Trim(new char[] { ',', ' ' });
                if (!string.IsNullOrEmpty(messagesStr))
                {
                    try
                    {
                        email.StoreMessageFlagsIMAP(updateFlag.Folder, true, messagesStr, updateFlag.SetType, updateFlag.FlagsStr);
                        string[] uids = messagesStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string uid in uids)
                        {
                            this.UpdateMessageFlags(new C_UpdateFlag(updateFlag.Folder, uid, updateFlag.SetType, updateFlag.FlagsStr));
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// For each row, the source folder and account are looked up, and the target folder is
        /// found according to folderFindMode. When a target exists, the message is deleted locally
        /// if the source is trash; otherwise it is moved with MoveToFolder, falling back to a local
        /// delete if that throws. A C_MoveMessage is then enqueued for the server, except for POP3
        /// messages deleted from trash. Rows without a target are skipped, and errors after the
        /// lookup are swallowed. MoveMessagesOnServer sends the queue.
        /// </summary>
        public void MoveMessagesToFolderEnqueue(DataRow[] rows, FolderFindMode folderFindMode, string findText, Queue<C_MoveMessage> moveMessagesQueue)
        {
            int count = 0;
            foreach (DataRow row in rows)
            {
                // first, look for folder where this message in database

                DataRow rowFolder = FindFolderRow(sqLite.Connection, row);
                C_Account account = Program.FormSettings.Accounts.FindAccount(row.GetFieldValueString("ServerIncoming"), row.GetFieldValueString("LoginName"));
                C_Folder fromFolder = FolderFromFolderRow(account, null, rowFolder);
                C_Folder toFolder = null;

                // Only one of these branches runs, since the modes are distinct values. findText
                // is read as a folder id, a special attribute or a friendly path.
                if (folderFindMode == FolderFindMode.byFoderId)
                {
                    // first the folder in database
                    string sql = " FolderId = '" + SqlQuote(findText) + "' ";
                    toFolder = this.GetFolder(fromFolder.Account, sql);
                }

                if (folderFindMode == FolderFindMode.byAttributes)
                {
                    toFolder = this.GetSpecialFolder(fromFolder.Account, findText);
                }
                // The friendly path match ignores case.
                if (folderFindMode == FolderFindMode.byFullPathFriendly)
                {
                    string sql = " lower(FullPathFriendly) = '" + SqlQuote(findText.ToLower()) + "' ";
                    toFolder = this.GetFolder(fromFolder.Account, sql);
                }
                if (toFolder != null)
                {
                    // found a folder where this message should be moved
                    bool isTrashFolder = fromFolder.AttributesStr.ToLower().Contains(@"\trash");
                    try
                    {
                        string messageUid = row.GetFieldValueString("MessageUid");
                        // move to trash folder, local and on server
                        if (isTrashFolder)
                        {
                            this.DeleteMessage(fromFolder, messageUid);
                        }
                        else
                        {
                            try
                            {
                                this.MoveToFolder(fromFolder, messageUid, toFolder);
                            }
                            catch
                            {
                                // If the local move fails, the message is deleted locally instead,
                                // and the server command is still queued.
                                this.DeleteMessage(fromFolder, messageUid);
                            }
                        }

                        // only Enqueue on imap server
                        if (!isTrashFolder | fromFolder.Account.ServerTypeIncoming == C_Email.AccountType.IMAP)
                        {
                            string flagsStr = row.GetFieldValueString("Flags");
                            // copy folder to queue
                            C_MoveMessage moveMessage = new C_MoveMessage(fromFolder, toFolder, messageUid, true, flagsStr);
                            moveMessagesQueue.Enqueue(moveMessage);

                        }
                    }
                    catch { }
                }
                count++;
            }

        }
        /// <summary>
        /// For each row, a POP3 account copies the message locally at once. An IMAP account queues
        /// a server copy, and the local copy comes from the refresh of the target folder after it.
        /// </summary>
        public void CopyMessagesToFolderEnqueue(DataRow[] rows, FolderFindMode folderFindMode, string findText, Queue<C_MoveMessage> moveMessagesQueue)
        {
            int count = 0;
            foreach (DataRow row in rows)
            {
                // first, look for folder where this message in database

                DataRow rowFolder = FindFolderRow(sqLite.Connection, row);
                C_Account account = Program.FormSettings.Accounts.FindAccount(row.GetFieldValueString("ServerIncoming"), row.GetFieldValueString("LoginName"));
                C_Folder fromFolder = FolderFromFolderRow(account, null, rowFolder);
                C_Folder toFolder = null;

                if (folderFindMode == FolderFindMode.byFoderId)
                {
                    // first the folder in database
                    string sql = " FolderId = '" + SqlQuote(findText) + "' ";
                    toFolder = this.GetFolder(fromFolder.Account, sql);
                }

                if (folderFindMode == FolderFindMode.byAttributes)
                {
                    toFolder = this.GetSpecialFolder(fromFolder.Account, findText);
                }
                if (folderFindMode == FolderFindMode.byFullPathFriendly)
                {
                    string sql = " lower(FullPathFriendly) = '" + SqlQuote(findText.ToLower()) + "' ";
                    toFolder = this.GetFolder(fromFolder.Account, sql);
                }
                if (toFolder != null)
                {
                    // found a folder where this message should be moved
                    bool isTrashFolder = fromFolder.AttributesStr.ToLower().Contains(@"\trash");
                    try
                    {
                        string messageUid = row.GetFieldValueString("MessageUid");
                        if (fromFolder.Account.ServerTypeIncoming == C_Email.AccountType.POP3)
                        {
                            try
                            {
                                // first copy local
                                this.CopyToFolder(fromFolder, messageUid, toFolder);
                            }
                            catch(Exception ex)
                            {
                                // A failed local copy is shown to the user, and the loop goes on
                                // with the next row.
                                C_Exception.ShowException(ex);
                            }

                        }
                        // only Enqueue on imap server
                        if (fromFolder.Account.ServerTypeIncoming == C_Email.AccountType.IMAP)
                        {
                            string flagsStr = row.GetFieldValueString("Flags");
                            // copy folder to queue
                            C_MoveMessage moveMessage = new C_MoveMessage(fromFolder, toFolder, messageUid, true, flagsStr);
                            // Marking the command CopyMessage makes MoveMessagesOnServer put it in
                            // a different group from moves.
                            moveMessage.MessageCommand = C_MoveMessage.TMessageCommand.CopyMessage;
                            moveMessagesQueue.Enqueue(moveMessage);

                        }
                    }
                    catch { }
                }
                count++;
            }

        }

        /// <summary>
        /// processes all queued move and copy commands on the mail server
        /// </summary>
        /// <param name="moveMessagesQueue"></param>
        public void MoveMessagesOnServer(Queue<C_MoveMessage> moveMessagesQueue)
        {
            // Sends every queued command to the server in groups. Consecutive commands with the
            // same domain, login and command type form one group; IMAP uids are joined into comma
            // text, and POP3 uids are gathered in a list. When a command breaks the group, the
            // finished group is sent as an IMAP move or copy of its uids, plus a POP3 delete for
            // moves from the inbox when the account does not keep deleted messages. The last group
            // is sent after the loop. For example, move 1, move 2, copy 3 on one IMAP account give
            // move "1,2", then copy "3".
            string uidStr = string.Empty;
            List<string> uids = new List<string>();
            C_MoveMessage firstMessageCommand = null;
            // The total counts queued commands, while the position below advances once per group
            // and is set to the total at the end.
            int maxPossition = moveMessagesQueue.Count;
            int possition = 0;
            // The event is copied to a local before the null check, so a handler removed in
            // between does not lead to a call on null.
            MoveMessageDelegate handler = OnMoveMessage;
            if (handler != null)
            {
                handler(new MoveMessageArg(C_MoveMessage.TMessageCommand.Undefined, maxPossition, possition, null));
            }
            while (moveMessagesQueue.Count > 0)
            {
                C_MoveMessage moveMessage = moveMessagesQueue.Dequeue();
                if (firstMessageCommand == null)
                {
                    firstMessageCommand = moveMessage;
                }
                // The | operators evaluate all three comparisons, and any difference ends the
                // current group.
                if ((firstMessageCommand.Folder.Account.EmailDomain != moveMessage.Folder.Account.EmailDomain) | (firstMessageCommand.Folder.Account.LoginNameToLowerShort != moveMessage.Folder.Account.LoginNameToLowerShort) | (firstMessageCommand.MessageCommand != moveMessage.MessageCommand))
                {
                    // save the old command while new ones are coming
                    uidStr = uidStr.TrimEnd(new char[] { ',' });
                    if (!string.IsNullOrEmpty(uidStr))
                    {
                        if (firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.MoveMessage)
                        {
                            email.MoveMessagesIMAP(firstMessageCommand.Folder, firstMessageCommand.ToFolder.FullPath, uidStr, true, true);
                        }
                        if (firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.CopyMessage)
                        {
                            email.CopyMessagesIMAP(firstMessageCommand.Folder, firstMessageCommand.ToFolder.FullPath, uidStr, true, false);
                        }
                    }
                    // The POP3 uids of the closing group are deleted on its own account's server.
                    if (uids.Count > 0 && firstMessageCommand.IsInboxFolder && !firstMessageCommand.Folder.Account.LeaveDeletedMessages && firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.MoveMessage)
                    {
                        email.DeleteMessagesPOP3(firstMessageCommand.Folder, uids);
                    }
                    // init next Command, also after a POP3 group, which leaves no IMAP uids
                    uidStr = string.Empty;
                    uids = new List<string>();
                    // The breaking command starts the next group, and the progress event reports
                    // its command and target.
                    firstMessageCommand = moveMessage;
                    possition++;
                    handler = OnMoveMessage;
                    if (handler != null)
                    {
                        handler(new MoveMessageArg(firstMessageCommand.MessageCommand, maxPossition, possition, firstMessageCommand.ToFolder));
                    }
                }
                // A command is added only after any flush above, so it always joins the group it
                // starts or continues.
                if (moveMessage.Folder.Account.ServerTypeIncoming == C_Email.AccountType.IMAP)
                {
                    // imap
                    uidStr += moveMessage.MessageUid + ",";
                }
                if (moveMessage.Folder.Account.ServerTypeIncoming == C_Email.AccountType.POP3)
                {
                    // pop3
                    uids.Add(moveMessage.MessageUid);
                }
            }
            uidStr = uidStr.TrimEnd(new char[] { ',' });
            if (!string.IsNullOrEmpty(uidStr))
            {
                // only move folder, if we are not inside trash folder
                if (!firstMessageCommand.IsTrashFolder)
                {
                    if (firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.MoveMessage)
                    {
                        email.MoveMessagesIMAP(firstMessageCommand.Folder, firstMessageCommand.ToFolder.FullPath, uidStr, true, true);
                        try
                        {
                            // The unseen counter is lowered only when the first command's message
                            // was unseen and the counter is above zero; errors here are ignored.
                            if (!firstMessageCommand.Flags.Seen && firstMessageCommand.Folder.Account.ServerUnseenCount > 0)
                            {
                                firstMessageCommand.Folder.Account.ServerUnseenCount -= 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.CopyMessage)
                    {
                        email.CopyMessagesIMAP(firstMessageCommand.Folder, firstMessageCommand.ToFolder.FullPath, uidStr, true, true);
                    }
                }
                else
                {
                    if (firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.MoveMessage)
                    {
                        // For a trash source, a move becomes a delete of the uids on the server.
                        email.DeleteMessageIMAP(firstMessageCommand.Folder, true, uidStr, true);
                    }
                    if (firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.CopyMessage)
                    {
                        email.CopyMessagesIMAP(firstMessageCommand.Folder, firstMessageCommand.ToFolder.FullPath, uidStr, true, true);
                    }
                }
            }
            // The POP3 rule for the last group matches the one in the loop, and an error
            // mentioning "supported" is rethrown with the Pop3DeleteBlocked text.
            if (uids.Count > 0 && firstMessageCommand.IsInboxFolder && !firstMessageCommand.Folder.Account.LeaveDeletedMessages && firstMessageCommand.MessageCommand == C_MoveMessage.TMessageCommand.MoveMessage)
            {
                // move the message to another folder, so delete it on the server
                try
                {
                    email.DeleteMessagesPOP3(firstMessageCommand.Folder, uids);
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToLower().Contains("supported"))
                    {
                        throw new Exception(Resources.Pop3DeleteBlocked, ex);
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
            possition = maxPossition;
            handler = OnMoveMessage;
            // The final event needs at least one command, so an empty queue produces only the
            // start event.
            if (handler != null && firstMessageCommand != null)
            {
                handler(new MoveMessageArg(firstMessageCommand.MessageCommand, maxPossition, possition, firstMessageCommand.ToFolder));
            }
        }

        /// <summary>
        /// Progress data for OnMoveMessage: the command of the reported group, the number of
        /// commands queued at the start, the current position, and the group's target folder, which
        /// is null in the start event.
        /// </summary>
        public class MoveMessageArg
        {
            private int _possition = 0;
            private int _maxPossition = 0;
            private C_Folder _folder = null;
            private C_MoveMessage.TMessageCommand _messageCommand = C_MoveMessage.TMessageCommand.MoveMessage;
            public MoveMessageArg(C_MoveMessage.TMessageCommand messageCommand,int maxPossition, int possition, C_Folder folder)
            {
                this._messageCommand = messageCommand;
                this._maxPossition = maxPossition;
                this._possition = possition;
                this._folder = folder;
            }
            public C_MoveMessage.TMessageCommand MessageCommand
            {
                get
                {
                    return _messageCommand;
                }
                set
                {
                    _messageCommand = value;
                }
            }
            public int Possition
            {
                get
                {
                    return this._possition;
                }
                set
                {
                    this._possition = value;
                }
            }
            public int MaxPossition
            {
                get
                {
                    return _maxPossition;
                }
                set
                {
                    _maxPossition = value;
                }
            }
            public C_Folder Folder
            {
                get
                {
                    return _folder;
                }
                set
                {
                    _folder = value;
                }
            }
        }

        /// <summary>
        /// Tells the Enqueue methods how to read findText: as a FolderId, as a special attribute
        /// for GetSpecialFolder, or as a friendly full path compared ignoring case.
        /// </summary>
        public enum FolderFindMode
        {
            byFoderId = 0,
            byAttributes = 1,
            byFullPathFriendly = 2,
        }
        #endregion Advanced Search Methodes

        #region ExecuteNonQuery

        //--------------------------------------------------------------------------------------------
        // Variables Processing Queue
        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// The UpdateFlagsqueue.
        /// </summary>
        private Queue<C_UpdateFlag> _updateFlagsQueue = new Queue<C_UpdateFlag>();

        /// <summary>
        /// The UpdateFlagsqueue.
        /// </summary>
        private Queue<C_UpdateFlag> _updateFlagsQueueTimer = new Queue<C_UpdateFlag>();

        /// <summary>
        /// The Move messages Queue.
        /// </summary>
        private Queue<C_MoveMessage> _moveMessagesQueue = new Queue<C_MoveMessage>();

        #endregion ExecuteNonQuery
        #region ExecuteNonQueue Queue

        /// <summary>
        /// Raised only by MoveMessagesOnServer.
        /// </summary>
        public event MoveMessageDelegate OnMoveMessage;
        #endregion ExecuteNonQueu Queue
        #region Construtor
        /// <summary>
        /// Field initialisers, such as the helper and the C_Email object, run before this body.
        /// Creating the DataSet here gives TableMessages its T_Messages table from the start.
        /// </summary>
        public C_Messages()
        {
            dsMessages = CreateDataSetMessages();
        }
        #endregion
        /// <summary>
        /// returns all flags changes
        /// </summary>
        public Queue<C_UpdateFlag> UpdateFlagsQueue
        {
            get
            {
                return this._updateFlagsQueue;
            }
            set
            {
                this._updateFlagsQueue = value;
            }
        }


        /// <summary>
        /// returns all flags changes
        /// </summary>
        public Queue<C_UpdateFlag> UpdateFlagsQueueTimer
        {
            get
            {
                return this._updateFlagsQueueTimer;
            }
            set
            {
                this._updateFlagsQueueTimer = value;
            }
        }

        /// <summary>
        /// returns all queued move commands
        /// </summary>
        public Queue<C_MoveMessage> MoveMessagesQueue
        {
            get
            {
                // MoveMessagesOnServer and the Enqueue methods take their queue as an argument,
                // and this property lets a caller keep one shared queue on the instance.
                return this._moveMessagesQueue;
            }
            set
            {
                this._moveMessagesQueue = value;
            }
        }
    }
}
