/*
 * Keeps one mail account's folder list, keyed by an integer, and keeps the local message database
 * in step with the mail server. GetFolders builds the list. POP3 accounts get fixed local folders
 * plus user folders read from the Folders table. IMAP accounts get the server's folder list, with
 * ids taken from each folder's status reply. GetFoldersInfo then compares server counts with
 * stored client counts and pulls new headers and messages. The C_Email events deliver each
 * downloaded item to DoMessageData, which writes into whatever folder the calling pass stored in
 * currentFolder, through one insert statement generated in the constructor.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;

using FirebirdSql.Data.FirebirdClient;

using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;

using LumiSoft.Net.POP3;
using LumiSoft.Net.POP3.Client;

namespace EasyEmailClient
{
    /// <summary>
    /// Keys and FolderId agree for POP3 folders. For IMAP the key is the folder's position in the
    /// server reply, while FolderId may become the server's folder uid, so key and FolderId can
    /// differ.
    /// </summary>
    public class C_Folders : SortedList<int, C_Folder>
    {
        /// <summary>
        /// Set when a message row is stored or deleted during a pass; GetFoldersInfo resets it at
        /// the start of each pass and callers read it through MessagesUpdated.
        /// </summary>
        bool _messagesUpdated;
        /// <summary>
        /// Set by UpdateFlags after a flag update statement has run; reset together with
        /// _messagesUpdated at the start of GetFoldersInfo.
        /// </summary>
        bool _flagsUpdated;

        /// <summary>
        /// GetFolderInfoIMAP and GetFoldersInfoPOP3 do their server work only for folders of type
        /// SERVER. The POP3 loader tags its special folders with the LOCAL_ kinds, and the POP3
        /// load and delete SQL match only rows whose type is LOCAL_USER.
        /// </summary>
        public enum FolderType
        {
            SERVER,
            LOCAL_ALL,
            LOCAL_DRAFT,
            LOCAL_SENT,
            LOCAL_TRASH,
            LOCAL_SPAM,
            LOCAL_USER,
            LOCAL_OUTPUT
        }

        /// <summary>
        /// Filled from filters.Load for the account at the start of every GetFoldersInfo pass.
        /// </summary>
        DataSet _dsAccountFilter;

        private C_Account _account;
        /// <summary>
        /// Its header and message events are wired to DoMessageData in the constructor, so every
        /// fetch made through this object lands in this instance's currentFolder.
        /// </summary>
        private C_Email email = new C_Email();
        /// <summary>
        /// Folder that incoming header and message events are written to. GetFolderInfoIMAP,
        /// GetFoldersInfoPOP3 and SynchronizeFolderIMAP set it before they fetch, and
        /// DoMessageData, AddMessage, the download and delete helpers and the client-info worker
        /// all read it.
        /// </summary>
        private C_Folder currentFolder;
        private C_Messages messages = new C_Messages();
        /// <summary>
        /// Its connection is opened in the constructor and closed in the finalizer. The add and
        /// flag-update methods also close it after each call, and AddMessage(parameters) reopens it
        /// in transaction mode.
        /// </summary>
        private EasyEmailClassLibrary.C_FirebirdLite sqLite = new EasyEmailClassLibrary.C_FirebirdLite(C_Data.ConnectionString);
        private C_Filters filters = new C_Filters();

        /// <summary>
        /// INSERT text generated once from an empty row of the messages table.
        /// AddMessage(parameters) runs it with the parameter collection after giving every
        /// parameter name an @ prefix.
        /// </summary>
        string _sqlInsertMessage;

        /// <summary>
        /// Opens the connection, loads the block list, wires the C_Email events and builds the
        /// insert text. A failure is shown through C_Exception and not rethrown, so the steps after
        /// the failing one do not run.
        /// </summary>
        public C_Folders(C_Account account)
        {
            try
            {
                this.sqLite.Connection.Open();
                this._whiteList = new C_BlockList();
                this._whiteList.GetTableDoBlockList(this.sqLite.Connection, true);
                this.email.OnMessageData += new C_Email.EmailMessageHandler(email_OnMessageData);
                this.email.OnHeaderData += new C_Email.EmailMessageHandler(email_OnHeaderData);
                this.email.OnReadEmailsDoneIMAP += new EventHandler(email_OnReadEmailsDoneIMAP);
                this._account = account;
                this._sqlInsertMessage = EasyEmailClassLibrary.C_FirebirdLite.GenerateInsertRowSql(this.messages.TableMessages.NewRow(), true);
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Quick synchro fetches only the newest ids: 20 for a folder whose attributes contain
        /// \inbox, 10 for other folders. _quickLimitInbox also caps POP3 downloads per pass in
        /// quick and notify modes.
        /// </summary>
        int _quickLimitInbox = 20;
        int _quickLimit = 10;
        int _maxLimit = 30;

        /// <summary>
        /// Closes the shared connection when the object is collected. Errors are ignored because a
        /// finalizer has no caller to report to.
        /// </summary>
        ~C_Folders()
        {
            try
            {
                this.sqLite.Connection.Close();
            }
            catch
            {
            }
        }

        public C_Account Account
        {
            get { return _account; }
            set { _account = value; }
        }

        System.ComponentModel.BackgroundWorker _backgroundWorker;
        public System.ComponentModel.BackgroundWorker BackgroundWorker
        {
            get { return _backgroundWorker; }
            set { _backgroundWorker = value; }
        }

        /// <summary>
        /// Collects errors that a pass catches without rethrowing, such as failed status reads,
        /// failed flag updates and failed single POP3 message adds. Several paths also add an error
        /// here and then rethrow it.
        /// </summary>
        List<Exception> _exceptions = new List<Exception>();
        public List<Exception> Exceptions
        {
            get { return _exceptions; }
            set { _exceptions = value; }
        }

        public bool MessagesUpdated
        {
            get { return _messagesUpdated; }
            set { _messagesUpdated = value; }
        }
        public bool FlagsUpdated
        {
            get { return _flagsUpdated; }
            set { _flagsUpdated = value; }
        }


        public DataSet DsAccountFilter
        {
            get { return _dsAccountFilter; }
            set { _dsAccountFilter = value; }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal or DataTable filter;
        /// for example it's becomes it''s. Null stays null, and string concatenation then inserts
        /// nothing in its place.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Chooses the loader by incoming server type: POP3 goes to GetFoldersPOP3, and every other
        /// type goes to GetFoldersIMAP.
        /// </summary>
        public void GetFolders(DbConnection dbConnection)
        {
            C_Email.AccountType at = _account.ServerTypeIncoming;
            if (at == C_Email.AccountType.POP3)
            {
                this.GetFoldersPOP3(dbConnection);
            }
            else
            {
                this.GetFoldersIMAP(dbConnection);
            }
        }

        /// <summary>
        /// Walks Application.OpenForms and rebuilds the folder tree of each FormMessages window
        /// found; the as-cast skips every other form type.
        /// </summary>
        public void ReloadFoldersTreeView()
        {
            FormMessages frm = null;
            foreach (Form frmX in Application.OpenForms)
            {
                frm = frmX as FormMessages;
                if (frm != null)
                {
                    frm.MakeTreeViewFolders();
                }
            }
        }

        /// <summary>
        /// Rebuilds the list for a POP3 account from scratch: INBOX, four special folders, then
        /// this account's LOCAL_USER rows from the Folders table, followed by child markers and
        /// AccountFolders entries. With receiving disabled the list is left empty after Clear.
        /// </summary>
        public void GetFoldersPOP3(DbConnection dbConnection)
        {
            // Clearing first lets the method be called repeatedly; otherwise Add would throw on
            // the fixed keys already present.
            Clear();

            if (this._account.EnableReceiving)
            {
                C_Folder parentFolder = null;

                // INBOX
                string[] folderAttributes = new string[] { "\\HasNoChildren", "\\Inbox" };
                // INBOX keeps id and key 0, and GetFoldersInfoPOP3 reads the inbox as Folders[0],
                // so this entry must stay at key 0.
                C_Folder folderInbox = new C_Folder(this.Account, parentFolder, 0, 0, "INBOX", "INBOX", '/', folderAttributes);
                base.Add(0, folderInbox);

                // SENT
                folderAttributes = new string[] { "\\HasNoChildren", "\\Sent" };
                // The special folders use ids equal to their keys, 100002 to 100005, each with a
                // local folder type set right after construction.
                C_Folder folderSent = new C_Folder(this.Account, parentFolder, 100002, 100002, "Sent mail", "Sent mail", '/', folderAttributes);
                folderSent.FolderType = FolderType.LOCAL_SENT;
                base.Add(100002, folderSent);

                // DRAFT
                folderAttributes = new string[] { "\\HasNoChildren", "\\Drafts" };
                C_Folder folderDraft = new C_Folder(this.Account, parentFolder, 100003, 100003, "Draft", "Draft", '/', folderAttributes);
                folderDraft.FolderType = FolderType.LOCAL_DRAFT;
                base.Add(100003, folderDraft);

                // TRASH
                folderAttributes = new string[] { "\\HasNoChildren", "\\Trash" };
                C_Folder folderTrash = new C_Folder(this.Account, parentFolder, 100004, 100004, "Trash", "Trash", '/', folderAttributes);
                folderTrash.FolderType = FolderType.LOCAL_TRASH;
                base.Add(100004, folderTrash);

                // SPAM
                folderAttributes = new string[] { "\\HasNoChildren", "\\Spam" };
                C_Folder folderSpam = new C_Folder(this.Account, parentFolder, 100005, 100005, "Spam", "Spam", '/', folderAttributes);
                folderSpam.FolderType = FolderType.LOCAL_SPAM;
                base.Add(100005, folderSpam);

                // Selects this account's user folders, matching ServerIncoming to the account's
                // mail domain and LoginName to the lower-case login passed through GetLoginName.
                string sql = "Select * From Folders Where Upper(FolderType) = 'LOCAL_USER'";
                sql += " AND (ServerIncoming)='" + EscapeQuotes(this.Account.EmailDomain) + "' ";
                sql += " AND (LoginName)='" + EscapeQuotes(C_Messages.GetLoginName(this.Account.LoginNameToLower)) + "' ";

                DataSet ds = new DataSet("DATASET");
                this.sqLite.Fill(this.sqLite.Connection, ds, sql);
                if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Parent lookup searches only folders already in the list, so a child
                        // whose parent row comes later in the result stays at the top level. A
                        // ParentFolderId that does not parse makes TryParse set 0, which attaches
                        // the folder under INBOX (id 0).
                        parentFolder = null;
                        int parentFolderId = -1;
                        if (dr["ParentFolderId"] != DBNull.Value)
                        {
                            int.TryParse(dr["ParentFolderId"].ToString(), out parentFolderId);
                            if (parentFolderId >= 0)
                            {
                                foreach (C_Folder folderX in this.Values)
                                {
                                    if (folderX.FolderId == parentFolderId)
                                    {
                                        parentFolder = folderX;
                                        break;
                                    }
                                }
                            }
                        }

                        // Rows for which FolderFromFolderRow returns null are skipped. A row whose
                        // id is already a key makes Add throw, and that folder is dropped without
                        // a message.
                        C_Folder folderU = C_Messages.FolderFromFolderRow(this.Account, parentFolder, dr);
                        if (folderU != null)
                        {
                            try
                            {
                                this.Add((int)folderU.FolderId, folderU);
                            }
                            catch { }
                        }
                    }
                }


                // Child markers are recomputed in two passes. First every folder is set to
                // \HasNoChildren, then each folder that some other folder names as ParentFolder
                // gets \HasChildren back. DeleteFolderPOP3 reads this marker to refuse deleting a
                // parent.
                foreach (C_Folder fX in this.Values)
                {
                    fX.AttributesStr = fX.AttributesStr.Replace("\\HasChildren", "\\HasNoChildren");
                }


                foreach (C_Folder fX2 in this.Values)
                {
                    if (fX2.ParentFolder != null)
                    {
                        fX2.ParentFolder.AttributesStr = fX2.ParentFolder.AttributesStr.Replace("\\HasNoChildren", "\\HasChildren");
                    }
                }

                // Makes sure every folder has an AccountFolders entry on its account under the
                // same id; existing entries are kept and errors are ignored.
                foreach (C_Folder fX3 in this.Values)
                {
                    try
                    {
                        if (fX3.Account.AccountFolders.ContainsKey((int)fX3.FolderId) == false)
                        {
                            fX3.Account.AccountFolders.Add((int)fX3.FolderId, new C_AccountFolder());
                        }
                    }
                    catch { }

                }
            }

        }

        /// <summary>
        /// Reloads the list, then swaps the passed folder for the list's own instance with the same
        /// id, so the freshly computed child marker is read. With onlyEmpty it returns, rather than
        /// throws, a localized FolderIsNotEmpty exception when the folder has children or stored
        /// messages. The delete matches only LOCAL_USER rows. The in-memory list is not changed.
        /// Returns null on success or when folder is null.
        /// </summary>
        public Exception DeleteFolderPOP3(DbConnection dbConnection, C_Folder folder, bool onlyEmpty)
        {
            Exception exceptionDelete = null;
            this.GetFoldersPOP3(dbConnection);

            if (folder != null)
            {
                string sql = "";
                foreach (C_Folder folderX in this.Values)
                {
                    if (folder.FolderId == folderX.FolderId)
                    {
                        folder = folderX;
                        break;
                    }
                }

                if (onlyEmpty)
                {
                    if (folder.AttributesStr.ToLower().Contains("\\haschildren"))
                    {
                        exceptionDelete = new Exception(C_Localization.GetResouceString("FolderIsNotEmpty"));
                        return exceptionDelete;
                    }

                    sql = "Select Count(*) from T_MESSAGES Where ";
                    sql += " (ServerIncoming)='" + EscapeQuotes(folder.Account.EmailDomain) + "' ";
                    sql += " AND (LoginName)='" + EscapeQuotes(C_Messages.GetLoginName(folder.Account.LoginNameToLower)) + "' ";
                    sql += " AND FolderId = '" + folder.FolderId.ToString() + "' ";


                    // The count scalar is tried first as int, then as long. If neither cast works,
                    // deletedCount stays 0 and the folder is treated as empty.
                    object scalarX = this.sqLite.ExecuteScalar(this.sqLite.Connection, sql, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.NoTransaction);
                    if (scalarX != null)
                    {
                        long deletedCount = 0;
                        try
                        {
                            deletedCount = (int)scalarX;
                        }
                        catch
                        {
                            try
                            {
                                deletedCount = (long)scalarX;
                            }
                            catch
                            {
                            }
                        }

                        if (deletedCount > 0)
                        {
                            exceptionDelete = new Exception(C_Localization.GetResouceString("FolderIsNotEmpty"));
                            return exceptionDelete;
                        }
                    }
                }

                // The delete is limited to this account's domain and login and to the folder's id,
                // written as a quoted literal, and runs auto-committed.
                sql = "Delete From Folders Where Upper(FolderType) = 'LOCAL_USER'";
                sql += " AND (ServerIncoming)='" + EscapeQuotes(folder.Account.EmailDomain) + "' ";
                sql += " AND (LoginName)='" + EscapeQuotes(C_Messages.GetLoginName(folder.Account.LoginNameToLower)) + "' ";
                sql += " AND FolderId = '" + folder.FolderId.ToString() + "' ";

                this.sqLite.ExecuteNonQuery(this.sqLite.Connection, sql, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.AutoCommit);
            }

            return exceptionDelete;
        }

        /// <summary>
        /// Reloads the POP3 list and reads the account's stored folder table. The new id is one
        /// above the highest FolderId found there, so stored ids 0, 3 and 7 give 8. The folder is
        /// added under that id, its parent is marked as having children, and the whole list is
        /// saved. Nothing happens when the stored table is null.
        /// </summary>
        public void CreateFolderPOP3(System.Data.Common.DbConnection dbConnection, C_Account account, string FolderName, C_Folder parentFolder)
        {
            this.GetFoldersPOP3(dbConnection);
            DataTable tabFolders = this.messages.GetFolders(dbConnection, account, null);
            C_Messages.SetTableFolders(tabFolders);

            int newId = -1;

            if (tabFolders != null)
            {
                foreach (DataRow drow in tabFolders.Rows)
                {
                    int idX = -1;
                    if ((drow["FolderId"] != DBNull.Value) && int.TryParse(drow["FolderId"].ToString(), out idX) && (newId < idX))
                    {
                        newId = idX;
                    }
                }

                // The parent is replaced by the list's own instance with the same id, so the child
                // marker is written to the folder that gets saved.
                string parentFullPath = "";
                if (parentFolder != null)
                {
                    foreach (C_Folder folderX in this.Values)
                    {
                        if (folderX.FolderId == parentFolder.FolderId)
                        {
                            parentFolder = folderX;
                            break;
                        }
                    }
                    // Despite its name, parentFullPath holds the new folder's own full path;
                    // parent Work, delimiter / and name Projects give Work/Projects, which is used
                    // as both of the folder's names.
                    parentFullPath = parentFolder.FullPath + parentFolder.Delimiter + FolderName;

                    // update parent folder
                    parentFolder.AttributesStr = parentFolder.AttributesStr.Replace("\\HasNoChildren", "\\HasChildren");
                }

                newId += 1;
                C_Folder folder = new C_Folder(account, parentFolder, newId, newId, parentFullPath, parentFullPath, parentFolder.Delimiter, new string[] { "\\HasNoChildren" });


                folder.FolderType = FolderType.LOCAL_USER;
                this.Add(newId, folder);

                this.messages.SaveFolders(dbConnection, this);
            }
        }

        /// <summary>
        /// Creates the folder on the server, then reloads the account's folder list and saves it.
        /// FirstTime and the synchro request come before GetFoldersIMAP because that method reads
        /// the server list only while IsNotifyRequest or IsSynchroRequest is set. The reload acts
        /// on account.Folders, which need not be this instance.
        /// </summary>
        public void CreateFolderIMAP(DbConnection dbConnection, C_Account account, string fullPath)
        {
            this.email.CreateFolderIMAP(account, fullPath);
            account.FirstTime = true;
            account.AccountSynchroManager.SynchroRequest();
            account.Folders.GetFoldersIMAP(dbConnection);

            this.messages.SaveFolders(dbConnection, account.Folders);
        }


        /// <summary>
        /// Same sequence as folder creation: change on the server first, then request a synchro,
        /// reload account.Folders from the server and save that list.
        /// </summary>
        public void DeleteFolderIMAP(DbConnection dbConnection, C_Account account, string fullPath)
        {
            this.email.DeleteFolderIMAP(account, fullPath);

            account.FirstTime = true;
            account.AccountSynchroManager.SynchroRequest();
            account.Folders.GetFoldersIMAP(dbConnection);

            this.messages.SaveFolders(dbConnection, account.Folders);
        }

        /// <summary>
        /// Renames on the server, then reloads and saves account.Folders exactly as folder creation
        /// and deletion do.
        /// </summary>
        public void RenameFolderIMAP(DbConnection dbConnection, C_Account account, string fullPath, string newFullPath)
        {
            this.email.RenameFolderIMAP(account, fullPath, newFullPath);

            account.FirstTime = true;
            account.AccountSynchroManager.SynchroRequest();
            account.Folders.GetFoldersIMAP(dbConnection);

            this.messages.SaveFolders(dbConnection, account.Folders);
        }

        /// <summary>
        /// Renames through C_Messages, then builds a new C_Folders for the account, with its own
        /// database connection, loads its POP3 folders and saves that list. This instance and
        /// account.Folders are not reloaded here.
        /// </summary>
        public void RenameFolderPOP3(DbConnection dbConnection, C_Account account, string fullPath, string newFullPath)
        {
            this.messages.RenameFolder(account, fullPath, newFullPath);

            account.FirstTime = true;

            C_Folders folders = new C_Folders(account);
            folders.GetFoldersPOP3(dbConnection);

            this.messages.SaveFolders(dbConnection, folders);
        }

        /// <summary>
        /// Raised in GetFoldersIMAP when a folder's server uid equals the id of a folder already in
        /// the list. At the end every folder's AutoGenerUid is set from it, and with AutoGenerUid
        /// set GetFolderInfoIMAP reloads FolderId from the status reply on every pass.
        /// </summary>
        bool _noFolderUid;
        /// <summary>
        /// Connects and snapshots the current list. While a notify or synchro request is pending,
        /// it rebuilds the list from the server's LIST reply and the extended reply. Each folder
        /// first gets its position as id, replaced by the status uid when that read succeeds. At
        /// the end, server counts from the snapshot are copied onto folders with the same id, so a
        /// rebuild keeps the values the next info pass compares against.
        /// </summary>
        public void GetFoldersIMAP(DbConnection dbConnection)
        {
            _noFolderUid = false;

            try
            {
                try
                { 
                    Account.Connect();
                }
                catch
                {
                    throw;
                }

                if ((_account != null)  && (_account.ImapClient != null)  &&  _account.ImapClient.IsAuthenticated && (_account != null))
                {
                    // Copy taken before the list is cleared; it is the only source for the
                    // carried-over UnseenCountServer, MessagesCountServer and UidNextServer.
                    SortedList<int, C_Folder> folders = new SortedList<int, C_Folder>(this);

                    if (_account.IsNotifyRequest | _account.IsSynchroRequest)
                    {
                            IMAP_Client imapClient = null;

                            try
                            {
                                imapClient = _account.ImapClient;
                                if (imapClient.IsAuthenticated)
                                {
                                    IMAP_r_u_List[] listX = null;
                                    IMAP_r_u_List[] listXX = null;


                                    try
                                    {
                                        // When LIST returns nothing, the loop reconnects and asks
                                        // again, waiting 500 ms after each empty reply. retries
                                        // counts 5 down to -1, so at most six extra attempts are
                                        // made.
                                        listX = imapClient.GetFolders(null);

                                        int retries = 5;
                                        while ((listX == null) || (listX.Length <= 0))
                                        {
                                            try
                                            {
                                                imapClient = this.Reconect();

                                                if (imapClient.IsAuthenticated)
                                                {
                                                    listX = imapClient.GetFolders(null);
                                                }

                                                if ((listX == null | listX.Length == 0))
                                                {
                                                    System.Threading.Thread.Sleep(500);
                                                }
                                            }
                                            catch
                                            {

                                            }

                                            retries -= 1;
                                            if (retries < 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // If the first LIST throws, one reconnect and LIST is
                                        // tried. If that also fails, the error is added to the
                                        // account's list, kept as the account's Exception when
                                        // none is set yet, and rethrown.
                                        try
                                        {
                                            imapClient = this.Reconect();

                                            if (imapClient.IsAuthenticated)
                                            {
                                                listX = imapClient.GetFolders(null);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            this._account.Exeptions.Add(ex);
                                            if (_account.Exception == null)
                                            {
                                                _account.Exception = ex;
                                            }

                                            throw;
                                        }

                                    }

                                    // The list is cleared only for a non-empty reply; an empty one
                                    // throws ConnectionError and leaves the old folders in place.
                                    if (listX.Length > 0)
                                    {
                                        this.Clear();
                                    }
                                    else
                                    {
                                        throw new Exception(EasyEmailClient.Properties.Resources.ConnectionError);
                                    }

                                    this.UserAbortCheck(_account);

                                    try
                                    {
                                        // The extended list is optional; a failure leaves listXX
                                        // null, and the plain LIST names and attributes are used.
                                        listXX = imapClient.GetXFolders(null);
                                    }
                                    catch
                                    { 
                                    }

                                    this.UserAbortCheck(_account);


                                    int folderCdX = 0;
                                    C_Folder parentFolderX = null;

                                    IMAP_r_u_List ilX = null;

                                    for (int i = 0; i < listX.Length; i++)
                                    {
                                        IMAP_r_u_List il = listX[i];
                                     
                                        ilX = null;

                                        // The extended reply is matched by folder name only when
                                        // it has as many entries as LIST. A match supplies the
                                        // folder's second name and replaces LIST's attributes.
                                        if ((listXX != null) && (listX.Length == listXX.Length))
                                        {
                                            foreach (IMAP_r_u_List il2 in listXX)
                                            {
                                                if (il2.FolderName == il.FolderName)
                                                {
                                                    ilX = il2;
                                                    break;
                                                }
                                            }
                                        }

                                        {
                                            C_Folder folder = null;
                                            if (ilX == null)
                                            {
                                                folder = new C_Folder(this.Account, parentFolderX, folderCdX, folderCdX, il.FolderName, null, il.HierarchyDelimiter, il.FolderAttributes);
                                            }
                                            else
                                            {
                                                folder = new C_Folder(this.Account, parentFolderX, folderCdX, folderCdX, il.FolderName, ilX.FolderName, il.HierarchyDelimiter, ilX.FolderAttributes);
                                            }

                                            folder.ValidFolderIMAP = false;

                                            // Converting the delimiter to backslashes lets
                                            // Path.GetDirectoryName cut off the last level; with
                                            // delimiter /, Work/Old becomes Work\Old, giving
                                            // parent path Work.
                                            string folderPathX = folder.FullPath.Replace(il.HierarchyDelimiter, '\\');

                                            this.UserAbortCheck(_account);

                                            bool closeConnection = true;

                                            if (closeConnection)
                                            {
                                                try
                                                {
                                                    folder.ValidFolderIMAP = false;

                                                    // The [gmail] container is not asked for status. It
                                                    // keeps its positional id, raised by 10000 for each
                                                    // folder already listed with the same id but a
                                                    // different short name, and stays invalid for info
                                                    // passes.
                                                    if (folder.FullPath.ToLower() != "[gmail]")
                                                    {
                                                        IMAP_r_u_Status[] statusX = imapClient.FolderStatus(folder.FullPath);

                                                        if (statusX.Length <= 0)
                                                        {

                                                            folder.FolderId += 1000;
                                                            return;
                                                        }

                                                        // The status uid becomes the folder's id, and
                                                        // ValidFolderIMAP is set only here.
                                                        // GetFoldersInfoIMAP visits only folders with that
                                                        // flag.
                                                        long uidX = statusX[0].FolderUid;

                                                        try
                                                        {
                                                            // A uid that equals an id already in the list raises
                                                            // _noFolderUid, which switches every folder to uids
                                                            // reloaded from status on later passes.
                                                            foreach (C_Folder folderUidX in this.Values)
                                                            {
                                                                if (folderUidX.FolderId == uidX)
                                                                {
                                                                    this._noFolderUid = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        folder.FolderId = uidX;
                                                        folder.ValidFolderIMAP = true;
                                                    }
                                                    else
                                                    {
                                                        foreach (C_Folder folderUidX in this.Values)
                                                        {
                                                            if ((folderUidX.FolderId == folder.FolderId) && (folder.ShortName.ToLower() != folderUidX.ShortName.ToLower()))
                                                            {
                                                                folder.FolderId += 10000;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failed status read raises the positional id by
                                                    // 1000 and leaves ValidFolderIMAP false, so the
                                                    // folder is listed but skipped by info passes. The
                                                    // error goes to Exceptions.
                                                    folder.FolderId += 1000;
                                                    this._exceptions.Add(ex);
                                                }
                                            }

                                            {
                                                // The parent is found by comparing this path with
                                                // FullPath of folders already added, ignoring case,
                                                // so a parent must come earlier in the reply to be
                                                // linked. A path with no parent level leaves the
                                                // folder at the top.
                                                string parentFolderPath = System.IO.Path.GetDirectoryName(folderPathX).Replace('\\', '/');

                                                if (!string.IsNullOrEmpty(parentFolderPath))
                                                {
                                                    parentFolderX = null;

                                                    foreach (C_Folder folderX2 in this.Values)
                                                    {
                                                        // Folders inspected during the parent search get
                                                        // AutoGenerUid once a duplicate uid has been seen;
                                                        // the loop after the rebuild sets the flag on every
                                                        // folder anyway.
                                                        if (this._noFolderUid)
                                                        {
                                                            folderX2.AutoGenerUid = true;
                                                        }
                                                        if (folderX2.FullPath.ToLower() == parentFolderPath.ToLower())
                                                        {
                                                            parentFolderX = folderX2;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    parentFolderX = null;
                                                }

                                                folder.ParentFolder = parentFolderX;
                                                try
                                                {
                                                    // The key is the position counter, so keys run 0, 1,
                                                    // 2 in reply order whatever FolderId became. A
                                                    // duplicate key is recorded and rethrown.
                                                    this.Add(folderCdX, folder);
                                                }
                                                catch (Exception ex)
                                                {
                                                    this._exceptions.Add(ex);
                                                    throw;
                                                }

                                                folderCdX += 1;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    throw new Exception(EasyEmailClient.Properties.Resources.ConnectionError);
                                }
                            }
                            catch
                            {
                                throw;
                            }
                    }

                    // Counts are carried over by FolderId. A folder whose id changed, for example
                    // by the 1000 offset after a failed status read, gets nothing carried over and
                    // will look changed on the next info pass.
                    foreach (C_Folder folderX in this.Values)
                    {
                        folderX.AutoGenerUid = this._noFolderUid;

                        foreach (C_Folder folderXX in folders.Values)
                        {
                            if (folderX.FolderId == folderXX.FolderId)
                            {
                                folderX.UnseenCountServer = folderXX.UnseenCountServer;
                                folderX.MessagesCountServer = folderXX.MessagesCountServer;
                                folderX.UidNextServer = folderXX.UidNextServer;
                                break;
                            }
                        }
                    }

                    folders.Clear();
                    folders = null;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Drops and reopens the account's connection, pumping UI messages between steps. It
        /// returns the account's new IMAP client, which callers must use in place of the one they
        /// held.
        /// </summary>
        private IMAP_Client Reconect()
        {
            this._account.Disconnect();
            Application.DoEvents();
            this._account.Connect();
            IMAP_Client imapClient = _account.ImapClient;
            Application.DoEvents();
      
            return imapClient;
        }

        /// <summary>
        /// Throws a plain User abort exception when the main form is disposed or the account's
        /// worker has a cancel pending. It is called between network steps and before each message,
        /// so a cancel stops a pass partway through.
        /// </summary>
        private void UserAbortCheck(C_Account account)
        {
            if (Program.FormBuddies.IsDisposed || account.BackgroundWorker.CancellationPending)
            {
                throw new Exception("User abort");
            }
        }

        /// <summary>
        /// Starts one refresh pass. It resets both update flags, turns any pending account errors
        /// into a notify request and clears them, reloads the account's filters, then runs the POP3
        /// or IMAP info pass.
        /// </summary>
        public void GetFoldersInfo(DbConnection dbConnection)
        {
            this._messagesUpdated = false;
            this._flagsUpdated = false;

            try
            {
                if (_account.Exeptions.Count > 0)
                {
                    _account.AccountSynchroManager.NotifyRequest();
                    _account.Exeptions.Clear();
                }
            }
            catch
            {

            }

            _dsAccountFilter = filters.Load(_account);

            C_Email.AccountType at = _account.ServerTypeIncoming;
            if (at == C_Email.AccountType.POP3)
            {
                this.GetFoldersInfoPOP3(dbConnection);
            }
            else
            {
                this.GetFoldersInfoIMAP(dbConnection);
            }
        }

        /// <summary>
        /// Clears NewMessagesArrived on all of the account's folders, reconnects, and while a
        /// notify or synchro request is pending refreshes each IMAP-valid folder in key order.
        /// IsLive reflects whether the new client is authenticated. ServerUnseenCount is reset so
        /// the inbox refresh can set it. The first folder failure is recorded and rethrown, which
        /// stops the remaining folders.
        /// </summary>
        public void GetFoldersInfoIMAP(DbConnection dbConnection)
        {
            if (_account != null)
            {
                try
                {
                    foreach (C_Folder folderX in this._account.Folders.Values)
                    {
                        folderX.NewMessagesArrived = false;
                    }
                }
                catch
                {
                }
            }

            if ((_account != null) && _account.EnableReceiving)
            {
                try
                {
                    try
                    {
                        _account.Disconnect();
                    }
                    catch
                    {
                    }
                    Application.DoEvents();
                    _account.Connect();


                    if (_account.IsNotifyRequest | _account.IsSynchroRequest)
                    {
                        this._account.IsLive = false;

                        IMAP_Client imapClient = _account.ImapClient;

                        if (imapClient != null)
                        {
                            _account.IsLive = imapClient.IsAuthenticated;
                        }
                        try
                        {
                            _account.ServerUnseenCount = 0;
                            foreach (C_Folder folder in this.Values)
                            {
                                if (folder.ValidFolderIMAP)
                                {
                                    this.GetFolderInfoIMAP(dbConnection, imapClient, folder);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _exceptions.Add(ex);
                            throw;
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Refreshes one folder over its own connection from ConnectClientIMAP and always
        /// disconnects afterwards. Errors during the refresh are only recorded in Exceptions, while
        /// connection errors propagate.
        /// </summary>
        public void GetFolderInfoIMAP(DbConnection dbConnection, C_Folder currentFolder)
        {
            try
            {

                IMAP_Client imapClient = this.email.ConnectClientIMAP(_account, true);
                try
                {
                    this.GetFolderInfoIMAP(dbConnection, imapClient, currentFolder);
                }
                catch (Exception ex)
                {
                    this._exceptions.Add(ex);
                }
                finally
                {
                    imapClient.Disconnect();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Compares the folder's status (message count, unseen count, next uid) with the values
        /// stored last time. When something differs, or the account wants a full sync, it lists the
        /// message ids, loads the client infos and fetches headers. DoMessageData sorts those
        /// headers into ServerHeads, ServerHeadsArrived and ServerHeadsUpdateFlag. New arrivals
        /// lead to SynchronizeFolderIMAP. The header lists end up as fresh empty lists in every
        /// case.
        /// </summary>
        private void GetFolderInfoIMAP(DbConnection dbConnection, IMAP_Client imapClient, C_Folder currentFolderValue)
        {
            // Set first because the header and message events raised by the fetches below write
            // into currentFolder.
            currentFolder = currentFolderValue;

            currentFolder.SpamCount = 0;
            currentFolder.NewMessagesArrived = false;


            // Only SERVER folders are refreshed; other folders just get SpamCount and
            // NewMessagesArrived reset.
            if (currentFolder.FolderType == C_Folders.FolderType.SERVER)
            {
                // Validity flags and header lists are reset before any network call. A failure
                // partway through therefore leaves the folder invalid, and SynchronizeFolderIMAP
                // skips it.
                currentFolder.FolderServerDataValid = false;
                currentFolder.FolderClientDataValid = false;
                currentFolder.ServerHeads.Clear();
                currentFolder.ServerHeadsArrived.Clear();
                currentFolder.ServerHeadsUpdateFlag.Clear();

                currentFolder.HeadersCount = 0;

                currentFolder.ServerMessages = new int[0];
                currentFolder.ServerMessagesQuick = new int[0];




                // Folders carrying the \Noselect attribute cannot be opened under IMAP, so no
                // status is asked for them; their header lists are still replaced at the end.
                if (!currentFolder.AttributesStr.ToLower().Contains(@"noselect"))
                {
                    Application.DoEvents();

                    IMAP_r_u_Status[] statusX = imapClient.FolderStatus(currentFolder.FullPath);
                    // An empty status reply triggers one reconnect and retry; a second empty reply
                    // throws ConnectionError.
                    if (statusX.Length <= 0)
                    {
                        this._account.Disconnect();
                        Application.DoEvents();
                        imapClient = this._account.Connect() as IMAP_Client;
                        Application.DoEvents();
                        statusX = imapClient.FolderStatus(currentFolder.FullPath);
                        if (statusX.Length <= 0)
                        {
                            throw new Exception(EasyEmailClient.Properties.Resources.ConnectionError);
                        }
                    }

                    try
                    {
                        // With AutoGenerUid set, the id follows the server's folder uid on every
                        // pass.
                        if (currentFolder.AutoGenerUid)
                        {
                            currentFolder.FolderId = statusX[0].FolderUid;
                        }
                    }
                    catch (Exception ex)
                    {
                        _exceptions.Add(ex);
                    }

                    // Change test: stored MessagesCountServer 120 against status 121 triggers a
                    // rescan. Equal count, unseen and UidNext with SynchronizeAllMessages false go
                    // straight to clearing NewMessagesArrived.
                    if (currentFolder.Account.SynchronizeAllMessages | (statusX[0].MessagesCount != currentFolder.MessagesCountServer) | (statusX[0].UnseenCount != currentFolder.UnseenCountServer) | (statusX[0].UidNext != currentFolder.UidNextServer))
                    {
                        // A change seen during a notify pass switches the manager to QuickSynchro
                        // and sets SynchronizeAllMessages, so the header fetch below runs in quick
                        // mode.
                        if (currentFolder.Account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.Notify)
                        {
                            currentFolder.Account.AccountSynchroManager.SynchroMode = C_AccountSynchroManager.TSychroMode.QuickSynchro;
                            currentFolder.Account.SynchronizeAllMessages = true;
                        }

                        // Counts are stored before the second test, so that test compares server
                        // against client counts. UidNextServer keeps its old value until later, so
                        // the UidNext comparison still sees a move.
                        currentFolder.MessagesCountServer = statusX[0].MessagesCount;
                        currentFolder.UnseenCountServer = statusX[0].UnseenCount;

                        // Reset for this scan; CreateDownloadList and the POP3 pass skip uids
                        // listed here.
                        currentFolder.DeletedMessageUid = new List<string>();
                        currentFolder.ServerMessages = email.GetAllMessagesIMAP(imapClient, currentFolder.FullPath);


                        // Quick mode keeps the last ids of the server list in reverse order. With
                        // 50 inbox ids and limit 20, i runs 49 down to 30, so the quick list is
                        // ServerMessages[49] through ServerMessages[30]. A folder with fewer ids
                        // than the limit takes them all.
                        if (currentFolder.Account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.QuickSynchro)
                        {
                            int getIdsCount = _quickLimit;
                            if (currentFolder.AttributesStr.ToLower().Contains(@"\inbox"))
                            {
                                getIdsCount = _quickLimitInbox;
                            }

                            if (currentFolder.ServerMessages.Length < getIdsCount)
                            {
                                getIdsCount = currentFolder.ServerMessages.Length; ;
                            }

                            int indexStart = currentFolder.ServerMessages.Length - getIdsCount;
                            if (indexStart < 0)
                            {
                                indexStart = 0;
                            }


                            int[] quickInxes = new int[getIdsCount];
                            for (int i = currentFolder.ServerMessages.Length - 1; i >= currentFolder.ServerMessages.Length - getIdsCount; i--)
                            {
                                quickInxes[currentFolder.ServerMessages.Length - 1 - i] = currentFolder.ServerMessages[i];
                            }

                            currentFolder.ServerMessagesQuick = quickInxes;
                        }

                        if (currentFolder.Account.SynchronizeAllMessages | (currentFolder.MessagesCountServer != currentFolder.MessagesCountClient) | (currentFolder.UnseenCountServer != currentFolder.UnseenCountClient) | (statusX[0].UidNext != currentFolder.UidNextServer))
                        {
                            try
                            {
                                // Client infos are loaded from the database. NewMessagesArrived is
                                // raised only when that load gave valid data and server and client
                                // still differ, or UidNext moved. A load failure marks client data
                                // invalid and is rethrown.
                                this.GetFolderClientInfos(dbConnection, currentFolder);

                                if (currentFolder.FolderClientDataValid && ((currentFolder.MessagesCountServer != currentFolder.MessagesCountClient) | (currentFolder.UnseenCountServer != currentFolder.UnseenCountClient) | (statusX[0].UidNext != currentFolder.UidNextServer)))
                                {
                                    currentFolder.NewMessagesArrived = true;
                                }
                            }
                            catch
                            {
                                currentFolder.FolderClientDataValid = false;
                                throw;
                            }

                            // All three server values, UidNext included, are stored only after
                            // both comparisons have used the old ones.
                            currentFolder.MessagesCountServer = statusX[0].MessagesCount;
                            currentFolder.UnseenCountServer = statusX[0].UnseenCount;
                            currentFolder.UidNextServer = statusX[0].UidNext;



                            // Headers are fetched for the quick subset or for every id; each one
                            // reaches DoMessageData through the OnHeaderData event.
                            if (currentFolder.Account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.QuickSynchro)
                            {
                                email.GetHeadersIMAP(imapClient, currentFolder.ServerMessagesQuick);
                            }
                            else
                            {
                                email.GetHeadersIMAP(imapClient, currentFolder.ServerMessages);
                            }

                        }
                    }
                    else
                    {
                        currentFolder.NewMessagesArrived = false;
                    }

                    // Only the folder whose path is inbox, in any case, sets the account-wide
                    // unseen and message counts.
                    if (currentFolder.FullPath.ToLower() == "inbox")
                    {
                        try
                        {
                            _account.ServerUnseenCount = statusX[0].UnseenCount;
                            _account.ServerMessagesCount = statusX[0].MessagesCount;
                        }
                        catch (Exception ex)
                        {
                            _exceptions.Add(ex);
                        }
                    }

                    try
                    {
                        currentFolder.MessagesCountServer = statusX[0].MessagesCount;
                        currentFolder.UidNextServer = statusX[0].UidNext;

                        // Set only after a status reply was read; SynchronizeFolderIMAP refuses to
                        // run without it.
                        currentFolder.FolderServerDataValid = true;
                    }
                    catch
                    {
                    }

                    if (currentFolder.NewMessagesArrived)
                    {
                        // Synchronization runs while the header lists are still filled, because
                        // the download and delete lists are built from them.
                        this.SynchronizeFolderIMAP(imapClient, currentFolder);
                    }
                }

                // Header lists are dropped and replaced with empty ones so the next pass starts
                // clean. A POP3 message list left on the folder is disposed as well.
                try
                {
                    currentFolder.ServerHeads = null;
                    currentFolder.ServerHeadsArrived = null;
                    currentFolder.ServerHeadsUpdateFlag = null;

                    if(currentFolder.ServerMessagesPOP3!=null)
                    {
                        currentFolder.ServerMessagesPOP3.Dispose();
                        currentFolder.ServerMessagesPOP3 = null;
                    }
                }
                catch
                {
                }

                currentFolder.ServerHeads = new SortedList<string, MessageInfo>();
                currentFolder.ServerHeadsArrived = new SortedList<string, MessageInfo>();
                currentFolder.ServerHeadsUpdateFlag = new SortedList<string, MessageInfo>();
            }
        }

        /// <summary>
        /// Headers and full messages share one handler; DoMessageData tells them apart by
        /// args.DataType.
        /// </summary>
        void email_OnHeaderData(C_Email.EmailMessageEventArgs args)
        {
            this.DoMessageData(args);
        }
        void email_OnMessageData(C_Email.EmailMessageEventArgs args)
        {
            this.DoMessageData(args);
        }

        /// <summary>
        /// Handles one IMAP header or message for currentFolder, which the calling pass must set. A
        /// header whose uid is unknown on the client counts as a new arrival. A known uid goes to
        /// the flag check, and changed flags are written to the database. A message not yet stored
        /// is saved unless flagged \Deleted. Errors are recorded, not rethrown, and args is
        /// disposed in every case.
        /// </summary>
        void DoMessageData(C_Email.EmailMessageEventArgs args)
        {
            // The abort check runs before the try, so a cancel propagates to the fetch loop
            // instead of being recorded.
            this.UserAbortCheck(currentFolder.Account);
          
           try
            {
               if (args.AccountType == C_Email.AccountType.IMAP)
               {
                    if (args.DataType == C_Email.DataType.Header)
                    {
                        currentFolder.HeadersCount += 1;
                        currentFolder.Account.SynchronizeAllMessages = true;

                        string clientFlags = null;
                        // FolderClientInfos, filled by GetFolderClientInfos, maps each stored uid
                        // to its stored flags; a hit means the message is already on the client.
                        int indexX = currentFolder.FolderClientInfos.IndexOfKey(args.MessageUid);

                        if (indexX >= 0)
                        {
                            clientFlags = currentFolder.FolderClientInfos.Values[indexX].ServerFlags;
                        }

                        MessageInfo messageInfoX;
                        try
                        {
                            messageInfoX = new MessageInfo(args.MessageUid, args.CurrentSeqNo, C_Messages.FlagsToStr(args.Flags), currentFolder.FullPath);
                            // Every header enters ServerHeads once per uid. CreateDeleteList later
                            // treats stored uids missing from it as deleted on the server.
                            if (!currentFolder.ServerHeads.ContainsKey(args.MessageUid))
                            {
                                currentFolder.ServerHeads.Add(args.MessageUid, messageInfoX);
                            }
                        }
                        catch { }


                        MessageInfo messageInfo;
                        if (clientFlags == null)
                        {
                            try
                            {
                                messageInfo = new MessageInfo(args.MessageUid, args.CurrentSeqNo, C_Messages.FlagsToStr(args.Flags), currentFolder.FullPath);

                                if (!currentFolder.ServerHeadsArrived.ContainsKey(args.MessageUid))
                                {
                                    currentFolder.ServerHeadsArrived.Add(args.MessageUid, messageInfo);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            MessageInfo messageFlagInfo = new MessageInfo(args.MessageUid, args.CurrentSeqNo, C_Messages.FlagsToStr(args.Flags), currentFolder.FullPath);
                            if (!currentFolder.ServerHeadsUpdateFlag.ContainsKey(args.MessageUid))
                            {
                                currentFolder.ServerHeadsUpdateFlag.Add(args.MessageUid, messageFlagInfo);
                            }

                            // Stored and server flags are compared as FlagsToStr strings; on a
                            // difference the stored row for this folder id and uid is updated.
                            if (clientFlags != C_Messages.FlagsToStr(args.Flags))
                            {
                                string flagsStr = C_Messages.FlagsToStr(args.Flags);
                                DateTime dt = args.Email.Mime.Date;

                                try
                                {
                                    if (args.InternalDate > DateTime.MinValue)
                                    {
                                        dt = args.InternalDate;
                                    }
                                }
                                catch
                                {
                                }

                                this.UpdateFlags(currentFolder.Account, currentFolder.FolderId, args.MessageUid, flagsStr, dt);                                
                            }
                        }
                    }

                   if (args.DataType == C_Email.DataType.Message)
                   {
                       // Counts messages handled for the folder this pass; the running total is
                       // the progress value reported next.
                       currentFolder.MessagesCount += 1;
                       // Progress goes only to a running receive worker. A refresh after a copy runs
                       // on the UI thread, where the finished worker would throw before AddMessage.
                       if (currentFolder.Account.BackgroundWorker != null && currentFolder.Account.BackgroundWorker.IsBusy)
                       {
                           currentFolder.Account.BackgroundWorker.ReportProgress(currentFolder.MessagesCount, currentFolder);
                       }

                       DateTime dtMime = DateTime.Now;
                       try
                       {
                           if (args.Email.Mime != null)
                           {
                               try
                               {
                                   dtMime = args.Email.Mime.Date;
                               }
                               catch { }

                               if (args.InternalDate > DateTime.MinValue)
                               {
                                   dtMime = args.InternalDate;
                               }
                           }
                       }
                       catch
                       {
                       }
                       
                       string clientFlags = null;

                       int indexX = currentFolder.FolderClientInfos.IndexOfKey(args.MessageUid);

                       if (indexX >= 0)
                       {
                           clientFlags = currentFolder.FolderClientInfos.Values[indexX].ServerFlags;
                       }


                       // Only uids with no stored row are handled; a message the client already
                       // has is ignored here.
                       if (clientFlags == null)
                       {
                           try
                           {
                               bool isDeleted = false;
                               // Flags are joined without a separator and searched for \deleted,
                               // ignoring case. A deleted message is not stored; instead it is
                               // marked \Seen on the server, and the folder's unseen count drops
                               // by one but not below zero.
                               if (args.Flags != null)
                               {
                                   string flagsStr = String.Join("", args.Flags);

                                   if ((flagsStr != null) && (flagsStr.ToLower().Contains(@"\deleted")))
                                   {
                                       isDeleted = true;
                                   }
                               }

                               if (!isDeleted)
                               {
                                   this.AddMessage(args);
                                   try
                                   {
                                       // The sender is added to the address list; a failure there
                                       // does not undo the stored message.
                                       Program.FormBuddies.AddEmailToAddressList(args.Email.Mime.From.ToString());
                                   }
                                   catch
                                   {
                                   }
                               }
                               else
                               {
                                   if ((clientFlags == null) || (!clientFlags.ToLower().Contains(@"\seen")))
                                   {
                                       if (currentFolder.Account.ServerTypeIncoming == C_Email.AccountType.IMAP)
                                       {
                                           messages.UpdateFlagsIMAPServer(new C_UpdateFlag(currentFolder, args.MessageUid, IMAP_Flags_SetType.Add, @"\Seen"), args.MessageUid);

                                           if (currentFolder.UnseenCountServer > 0)
                                           {
                                               currentFolder.UnseenCountServer -= 1;
                                           }
                                       }
                                   }
                               }
                           }
                           catch (Exception ex)
                           {
                               // A storing error is set as the account's Exception, added to its
                               // error list, and reported as progress 0 with the exception as
                               // state.
                               try
                               {
                                   currentFolder.Account.Exception = ex;
                                   currentFolder.Account.Exeptions.Add(ex);
                                   if (currentFolder.Account.BackgroundWorker != null)
                                   {
                                       currentFolder.Account.BackgroundWorker.ReportProgress(0, ex);
                                   }
                               }
                               catch
                               {
                               }
                           }
                       }
                   }
                }
            }
           catch(Exception ex)
           {
               try
               {
                   _exceptions.Add(ex);
               }
               catch
               {
               }
           }
           finally
           {
               // args is disposed on every path, and DoEvents keeps the UI responsive between
               // messages.
               try
               {
                   args.Dispose();
               }
               catch
               {
               }

               System.Windows.Forms.Application.DoEvents();
           }


        }

        /// <summary>
        /// Block list loaded in the constructor. AddMessageAntispam skips the spam test for senders
        /// whose address or domain matches one of its rows.
        /// </summary>
        C_BlockList _whiteList;

        /// <summary>
        /// Writes the raw message to a temporary .eml file, runs spamassassin.exe from the
        /// application folder on it and returns the spam result. It returns null when the mode is
        /// None or any step fails, and it tries to delete the temporary file in every case.
        /// </summary>
        private EasyEmailClassLibrary.C_AntispamTest.C_AntispamTestResult AntiSpamTest(string mimeStr, EasyEmailClassLibrary.C_AntispamTest.AntispamTestModeEnum antispamMode)
        {
            EasyEmailClassLibrary.C_AntispamTest.C_AntispamTestResult testResult = null;

            if (antispamMode == EasyEmailClassLibrary.C_AntispamTest.AntispamTestModeEnum.None)
            {
                return testResult;
            }

            string eFileName = null;
            try
            {
                EasyEmailClassLibrary.C_AntispamTest antispamTest = new EasyEmailClassLibrary.C_AntispamTest(Application.StartupPath + @"\spamassassin\spamassassin.exe");

                // The name comes from GetTempFileName with the extension switched to .eml, placed
                // in a subfolder of the temp path that is created when missing.
                eFileName = System.IO.Path.GetTempPath() + @"EvraLia\EasyEmail\AntiSpam\" + System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), ".eml"));

                string eFilePath = System.IO.Path.GetDirectoryName(eFileName);

                System.IO.Directory.CreateDirectory(eFilePath);

                System.IO.File.WriteAllText(eFileName, mimeStr);

                testResult = antispamTest.RunTest(eFileName, antispamMode, EasyEmailClassLibrary.C_AntispamTest.TestResultTypeEnum.SpamResult);
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    System.IO.File.Delete(eFileName);
                }
                catch
                {
                }
            }

            return testResult;
        }

        /// <summary>
        /// Builds insert parameters from the event's message with stat ',F,' and stores them
        /// through AddMessageAntispam, closing the connection afterwards whatever happens. The
        /// client-info reader counts a row as unseen only when its stat has neither ',D,' nor
        /// ',F,', so rows stored here never raise the client unseen count.
        /// </summary>
        public void AddMessage(C_Email.EmailMessageEventArgs args)
        {
            string statFlags = null;

            statFlags = ",F,";

            FbParameterCollection parameters = messages.MessageToParameters(currentFolder, args.Email, args.Flags, args.MessageUid, args.CurrentSeqNo, statFlags, args.InternalDate);
            try
            {
                try
                {
                    this.AddMessageAntispam(args, parameters);
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToLower().Contains(@"no such table: messages"))
                    {
                        this.AddMessageAntispam(args, parameters);
                        _messagesUpdated = true;
                    }
                    else
                    {
                        throw;
                    }
                }

            }
            finally
            {
                sqLite.CloseConnection();
            }
        }

        /// <summary>
        /// Stores the message, then may run the spam test. The test is for inbox messages whose
        /// sender is not block-listed and whose flags carry none of \Seen, \Flagged, \Deleted or
        /// \Important. On a hit, AntispamAction either moves the message to the spam folder or
        /// marks it read, and SpamCount rises in either case. Spam-step errors are saved, not
        /// thrown; insert errors are rethrown. Returns the rows affected by the insert.
        /// </summary>
        private int AddMessageAntispam(C_Email.EmailMessageEventArgs args, FbParameterCollection parameters)
        {
            int rowsAffected = 0;




            try
            {
                // Null values become DBNull. A string parameter whose Size exceeds the length
                // stored in C_Data.FieldsLenght under t_messages.<name> is cut to that length; for
                // example Size 140 against length 100 keeps the first 100 characters. A missing
                // length entry is ignored.
                foreach (FbParameter p in parameters)
                {
                    if (p.Value == null)
                    {
                        p.Value = DBNull.Value;
                    }

                    if ((p.Value != null) && (p.Value != DBNull.Value) && (p.DbType == System.Data.DbType.String))
                    {
                        try
                        {
                            int len = C_Data.FieldsLenght["t_messages." + p.ParameterName.ToLower()];
                            if (p.Size > len)
                            {
                                p.Value = p.Value.ToString().Substring(0, len);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                rowsAffected = AddMessage(parameters);
            }
            catch
            {
                string strX = "";
                foreach (FbParameter p in parameters)
                {
                    if (p.Value != null)
                    {
                        strX += p.ParameterName + "=" + p.Value.ToString() + "\r\n";
                    }
                    else
                    {
                        strX += p.ParameterName + "=null" + "\r\n";
                    }
                }

                throw;
            }

            try
            {
                // The spam test runs only in application modes other than Basic and Standard.
                if (Program.FormBuddies.AppMode != C_Functions.AppMode.Basic && Program.FormBuddies.AppMode != C_Functions.AppMode.Standard)
                {
                    bool testAntiSpam = true;
                    string fromEmail = null;
                    string fromDomain = null;

                    if (testAntiSpam)
                    {
                        try
                        {
                            // MailAddress parses the From header; a sender that does not parse
                            // leaves the test enabled.
                            System.Net.Mail.MailAddress mailAddress = new System.Net.Mail.MailAddress(args.Email.Mime.From.ToString());
                            fromEmail = mailAddress.Address;
                            fromDomain = mailAddress.Host;

                            if ((_whiteList != null) && (_whiteList.TabDoBlockList != null) && (_whiteList.TabDoBlockList.Rows.Count > 0))
                            {
                                // Address and domain are quoted through EscapeQuotes because they
                                // go into a DataTable.Select filter expression.
                                DataRow[] drowsX = _whiteList.TabDoBlockList.Select(@"FromEmail = '" + EscapeQuotes(fromEmail) + @"' OR FromDomain='" + EscapeQuotes(fromDomain) + @"' ");
                                if (drowsX.Length > 0)
                                {
                                    testAntiSpam = false;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    if (testAntiSpam)
                    {
                        try
                        {
                            // Only messages fetched into the inbox are tested.
                            if (currentFolder.FolderAttribute== C_Folder.TFolderAttribute.Inbox)
                            {
                                EasyEmailClassLibrary.C_AntispamTest.C_AntispamTestResult result = null;

                                bool messageIsSeen = false;

                                // Each flag is searched, ignoring case, for any of these markers
                                // anywhere in its text; the first match skips the test.
                                if (args.Flags != null)
                                {
                                    foreach (string flag in args.Flags)
                                    {
                                        if (flag.IndexOf(@"\seen", System.StringComparison.CurrentCultureIgnoreCase) >= 0)
                                        {
                                            messageIsSeen = true;
                                            break;
                                        }

                                        if (flag.IndexOf(@"\flagged", System.StringComparison.CurrentCultureIgnoreCase) >= 0)
                                        {
                                            messageIsSeen = true;
                                            break;
                                        }

                                        if (flag.IndexOf(@"\deleted", System.StringComparison.CurrentCultureIgnoreCase) >= 0)
                                        {
                                            messageIsSeen = true;
                                            break;
                                        }

                                        if (flag.IndexOf(@"\important", System.StringComparison.CurrentCultureIgnoreCase) >= 0)
                                        {
                                            messageIsSeen = true;
                                            break;
                                        }

                                    }
                                }


                                if (!messageIsSeen)
                                {
                                    result = AntiSpamTest(args.Email.SourceString, currentFolder.Account.AntispamMode);

                                    if ((result != null) && (result.IsSpam))
                                    {
                                        switch (currentFolder.Account.AntispamAction)
                                        {
                                            // The message goes to the account's \spam special
                                            // folder. The move is queued and run on the server,
                                            // then repeated in the local store. IMAP messages are
                                            // marked read first.
                                            case C_Account.AntispamActionEnum.MoveToTrash:
                                                {
                                                    switch(currentFolder.Account.ServerTypeIncoming)
                                                    {
                                                        case C_Email.AccountType.POP3:
                                                            {
                                                                C_Folder spamFolder = messages.GetSpecialFolder(currentFolder.Account, @"\spam");
                                                                messages.MoveMessagesQueue.Enqueue(new C_MoveMessage(currentFolder, spamFolder, args.MessageUid, true, C_Messages.FlagsToStr(args.Flags)));
                                                                messages.MoveMessagesOnServer(messages.MoveMessagesQueue);
                                                                messages.MoveToFolder(currentFolder, args.MessageUid, spamFolder);
                                                                break;
                                                            }
                                                        case C_Email.AccountType.IMAP:
                                                            {
                                                                this.MarkAsRead(args);

                                                                C_Folder spamFolder = messages.GetSpecialFolder(currentFolder.Account, @"\spam");
                                                                messages.MoveMessagesQueue.Enqueue(new C_MoveMessage(currentFolder, spamFolder, args.MessageUid, true, C_Messages.FlagsToStr(args.Flags)));
                                                                messages.MoveMessagesOnServer(messages.MoveMessagesQueue);
                                                                messages.MoveToFolder(currentFolder, args.MessageUid, spamFolder);                                                               
                                                                break;
                                                            }
                                                    }
                                                   
                                                    break;
                                                }
                                            // Only IMAP messages are marked read; POP3 spam stays
                                            // as it is but is still counted.
                                            case C_Account.AntispamActionEnum.MarkAsRead:
                                                {
                                                    switch (currentFolder.Account.ServerTypeIncoming)
                                                    {
                                                        case C_Email.AccountType.POP3:
                                                            {
                                                                break;
                                                            }
                                                        case C_Email.AccountType.IMAP:
                                                            {
                                                                this.MarkAsRead(args);
                                                                break;
                                                            }
                                                    }

                                                    break;
                                                }
                                        }

                                        currentFolder.SpamCount += 1;

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            C_Exception.SaveException(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                C_Exception.SaveException(ex);
            }
            finally
            {
                // Closes the connection after the spam step. On an insert failure the throw
                // happens before this block, and the caller's finally closes the connection
                // instead.
                sqLite.Connection.Close();
            }

            _messagesUpdated = true;
            return rowsAffected;
        }

        /// <summary>
        /// Adds \seen to the current message on the server and lowers the account's unseen count by
        /// one, not below zero.
        /// </summary>
        private void MarkAsRead(C_Email.EmailMessageEventArgs args)
        {
            C_UpdateFlag updateFlag = new C_UpdateFlag(currentFolder, args.MessageUid, IMAP_Flags_SetType.Add, @"\seen");
            messages.UpdateFlagsIMAPServer(updateFlag, args.MessageUid);
            try
            {
                if (currentFolder.Account.ServerUnseenCount > 0)
                {
                    currentFolder.Account.ServerUnseenCount -= 1;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Stores a System.Net.Mail message in the given folder without a spam step. Strings are
        /// cut to column length before nulls become DBNull. If the insert fails because the
        /// messages table is missing, the table is created and the insert is tried once more.
        /// </summary>
        public void AddMessage(C_Folder folder, System.Net.Mail.MailMessage message, string flagsStr, string messageUid)
        {
            FbParameterCollection parameters = messages.MessageToParameters(folder, message, flagsStr, messageUid);

            try
            {
                foreach (FbParameter p in parameters)
                {
                    if ((p.Value != null) && (p.Value != DBNull.Value) && (p.DbType == System.Data.DbType.String))
                    {
                        try
                        {
                            int len = C_Data.FieldsLenght["t_messages." + p.ParameterName.ToLower()];
                            if (p.Size > len)
                            {
                                p.Value = p.Value.ToString().Substring(0, len);
                            }
                        }
                        catch 
                        {
                        }
                    }

                    if (p.Value == null)
                    {
                        p.Value = DBNull.Value;
                    }
                }


                AddMessage(parameters);
                _messagesUpdated = true;
            }
            catch (Exception ex)
            {
                if (ex.Message.ToLower().Contains(@"no such table: messages"))
                {
                    this.messages.CreateTableMessages();
                    this.AddMessage(parameters);
                    _messagesUpdated = true;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts one message row and its content within one transaction. ID is always sent as
        /// DBNull, subject fields are cut to 250 characters and body search text to 4096, and names
        /// lacking @ get the prefix. With commitTransaction false the caller owns the commit. On
        /// any error the folder's server unseen count is set to 0 and the error is rethrown.
        /// </summary>
        public int AddMessage(FbParameterCollection parameters, bool commitTransaction=true)
        {
            int rowsAffected = 0;
            try
            {

                if (parameters.Contains("ID"))
                {
                    parameters["ID"].Value = DBNull.Value;
                }
                else
                {
                    parameters.Add("ID", DBNull.Value);
                }

                string paramName;
                string val;
                string valBody;

                foreach (DbParameter p in parameters)
                {
                    try
                    {
                        paramName = p.ParameterName.ToLower();
                        switch (paramName)
                        {
                            case "@subject":
                            case "@subjectsearch":
                                {
                                    if (p.Value != DBNull.Value)
                                    {
                                        val = p.Value.ToString();
                                        if (val.Length > 250)
                                        {
                                            p.Value = val.Substring(0, 250);
                                        }
                                    }

                                    break;
                                }
                            case "@bodysearch":
                                {
                                    if (p.Value != DBNull.Value)
                                    {
                                        valBody = p.Value.ToString();
                                        if (valBody.Length > 4096)
                                        {
                                            p.Value = valBody.Substring(0, 4096);
                                        }
                                    }

                                    break;
                                }
                        }

                        if (!paramName.StartsWith("@"))
                        {
                            p.ParameterName = "@" + p.ParameterName;
                        }

                    }
                    catch
                    {
                    }
                }



                {
                    {
                        try
                        {
                            sqLite.OpenConnection(EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.Transaction);
                            rowsAffected = sqLite.ExecuteNonQuery(sqLite.Connection, this._sqlInsertMessage, parameters, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.Transaction);
                        }
                        catch(Exception exX)
                        {
                            // The transaction is rolled back before any retry, so the retry starts
                            // from a clean state.
                            if ((sqLite.Transaction != null) && (sqLite.Transaction.Connection != null))
                            {
                                sqLite.Transaction.Rollback();
                            }

                            // When the failure message names INTEG_69, the id sequence is
                            // restarted above the current maximum; for example Max(ID) 500
                            // restarts GEN_T_MESSAGES_ID at 501, and the same insert runs once
                            // more.
                            if (exX.Message.IndexOf(@"""INTEG_69""") >= 0)
                            {
                                try
                                {
                                    object objX = sqLite.ExecuteScalar(sqLite.Connection, "Select Max(ID) From T_Messages");
                                    if (objX != null)
                                    {
                                        int id = (int)objX;
                                        rowsAffected = sqLite.ExecuteNonQuery(sqLite.Connection, @"ALTER SEQUENCE GEN_T_MESSAGES_ID RESTART WITH " + (id + 1).ToString());
                                        rowsAffected = sqLite.ExecuteNonQuery(sqLite.Connection, _sqlInsertMessage, parameters, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.Transaction);
                                    }
                                }
                                catch
                                {
                                   throw;
                                }
                            }
                            else
                            {
                                throw;
                            }
                        }

                        // Content is added only when the row went in, and the content call's
                        // result becomes the return value. A zero-row insert is rolled back when
                        // this call owns the commit.
                        if (rowsAffected >= 1)
                        {
                            rowsAffected = C_Messages.AddMessageContent(sqLite.Connection, parameters, sqLite.Transaction);
                            if (sqLite.Transaction!=null)
                            {
                                if (commitTransaction)
                                {
                                    sqLite.Transaction.Commit();
                                }
                            }
                        }
                        else
                        {
                            if (sqLite.Transaction!=null)
                            {
                                if (commitTransaction)
                                {
                                    sqLite.Transaction.Rollback();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                try
                {
                    currentFolder.UnseenCountServer = 0;
                }
                catch
                {
                }
                throw;
            }


            return rowsAffected;
        }


        /// <summary>
        /// Writes the new flag string to the stored row matching the account's domain, login name,
        /// folder id and uid, as one auto-committed statement. Errors are recorded, not thrown, and
        /// _flagsUpdated is set only when the statement ran.
        /// </summary>
        public void UpdateFlags(C_Account account, long folderId, string messageUid, string flagsStr, DateTime messageDate)
        {
            try
            {
                string sql = "Update T_Messages Set Flags='" + EscapeQuotes(flagsStr) + "' WHERE ";

                sql += " ServerIncoming='" + EscapeQuotes(account.EmailDomain) + "'";
                sql += " AND LoginName='" + EscapeQuotes(C_Messages.GetLoginName(account.LoginName)) + "'";
                sql += " AND FolderId='" + folderId + "'";
                sql += " AND MessageUid='" + EscapeQuotes(messageUid) + "'";
                sqLite.ExecuteNonQuery(sqLite.Connection, sql, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.AutoCommit);

                _flagsUpdated = true;
            }
            catch (Exception ex)
            {
                _exceptions.Add(ex);
            }
            finally
            {
                sqLite.CloseConnection();
            }
        }


        /// <summary>
        /// Refreshes the POP3 inbox, the account's folder at key 0, when its type is SERVER. It
        /// connects and compares the last server UID and the message count with the values from the
        /// previous pass. On a change it loads client infos and downloads, newest first, messages
        /// whose UID is neither stored nor in DeletedMessageUid. Single-message errors are
        /// recorded; connection-level errors mark the account not live and are rethrown.
        /// </summary>
        public void GetFoldersInfoPOP3(DbConnection dbConnection)
        {
            if((_account != null) && _account.EnableReceiving)
            {
                _account.DateTimeUpdated = DateTime.Now;
                try
                {
                    currentFolder = _account.Folders[0];

                    currentFolder.SpamCount = 0;
                    currentFolder.NewMessagesArrived = false;


                    if (currentFolder.FolderType == C_Folders.FolderType.SERVER)
                    {
                        POP3_Client pop3Client = email.ConnectClientPOP3(_account, true);
                        _account.Pop3Client = pop3Client;
                        // Each pass that logs in clears the mark of a failed one, new mail or not.
                        _account.IsLive = pop3Client.IsAuthenticated;
                        string lastMessageIX = null;

                        try
                        {
                            if (pop3Client.Messages.Count > 0)
                            {
                                // The UID of the last message in the server list is the change
                                // marker compared with LastMessageUid.
                                lastMessageIX = pop3Client.Messages[pop3Client.Messages.Count - 1].UID;
                            }
                        }
                        catch
                        {
                        }

                        if (pop3Client.Messages.Count > 0)
                        {
                            // Downloading runs only when the newest UID differs from
                            // LastMessageUid or the server holds more messages than
                            // OldMessageCountServer; otherwise the pass just disconnects.
                            if ((currentFolder.LastMessageUid != lastMessageIX) | (currentFolder.OldMessageCountServer < pop3Client.Messages.Count))
                            {
                                this.GetFolderClientInfos(dbConnection, currentFolder);
                                // Without valid client data the stored-UID check below would have
                                // nothing reliable to compare against, so the pass stops with
                                // InvalidClientData.
                                if (!currentFolder.FolderClientDataValid)
                                {
                                    throw new Exception(EasyEmailClient.Properties.Resources.InvalidClientData);
                                }

                                if (pop3Client != null)
                                {
                                    if (!pop3Client.IsConnected)
                                    {
                                        throw new Exception(EasyEmailClient.Properties.Resources.NotConnected);
                                    }

                                    if (!pop3Client.IsAuthenticated)
                                    {
                                        throw new Exception(EasyEmailClient.Properties.Resources.NotAuthenticated);
                                    }
                                }
                                else
                                {
                                    throw new Exception(EasyEmailClient.Properties.Resources.NotConnected);
                                }


                                // The server's message list is kept on this list's inbox entry.
                                // Server counts come from the server, while the account's unseen
                                // count starts from the client count and grows by one per
                                // downloaded message.
                                base[0].ServerMessagesPOP3 = pop3Client.Messages;
                                currentFolder.MessagesCountServer = pop3Client.Messages.Count;
                                currentFolder.FolderServerDataValid = true;
                                _account.ServerMessagesCount = pop3Client.Messages.Count;
                                _account.ServerUnseenCount = currentFolder.UnseenCountClient;
                                int cX = 0;
                                
                                int messagesLimit = _account.ServerMessagesCount - currentFolder.FolderClientInfos.Count; ;
                                messagesLimit = 500;
                                
                                // The cap is 500 per pass, lowered to _quickLimitInbox in quick
                                // and notify modes. For example, 35 new messages in quick mode
                                // give 20 downloads; cX then reaches 21 and the loop stops.
                                if ((_account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.QuickSynchro || _account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.Notify) && messagesLimit > this._quickLimitInbox)
                                {
                                    messagesLimit = this._quickLimitInbox;
                                }
                                
                                currentFolder.HeadersCount = 0;
                                currentFolder.HeadersCount = pop3Client.Messages.Count;
                                
                                bool closeConnenction = true;
                                // Walks from the last server message to the first, so when the cap
                                // stops the loop the later messages are the ones already taken.
                                for (int xX = pop3Client.Messages.Count - 1; xX >= 0; xX--)
                                {
                                    try
                                    {
                                        POP3_ClientMessage cmessageX = pop3Client.Messages[xX];

                                        this.UserAbortCheck(currentFolder.Account);

                                        byte[] messageBytesX = null;
                                        string messageUid = null;

                                        try
                                        {
                                            messageUid = cmessageX.UID;
                                        }
                                        catch
                                        {
                                            // When reading the UID throws, one is derived from the
                                            // message bytes: each byte plus one, times a weight
                                            // that starts at 512 and grows by 67. Bytes 0x41, 0x42
                                            // give 66*512 + 67*579 = 72585, so the uid is
                                            // 72585.auto.generated.uid. The same bytes give the
                                            // same uid on every pass.
                                            messageBytesX = cmessageX.MessageToByte();
                                            long uidHash = 0;
                                            int factor = 512;
                                            foreach (byte b in messageBytesX)
                                            {
                                                uidHash += (b + 1) * factor;
                                                factor += 67;
                                            }
                                            messageUid = uidHash.ToString() + ".auto.generated.uid";
                                        }

                                        if (!currentFolder.FolderClientInfos.ContainsKey(messageUid) && !currentFolder.DeletedMessageUid.Contains(messageUid))
                                        {
                                            try
                                            {
                                                cX++;
                                                if (cX > messagesLimit)
                                                {
                                                    // Hitting the cap stores the counter and keeps
                                                    // LastMessageUid unchanged, so the next pass sees a
                                                    // change again and picks up the remaining messages.
                                                    currentFolder.OldMessageCountServer = cX;
                                                    closeConnenction = false;
                                                    break;
                                                }

                                                if ((_account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.QuickSynchro || _account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.Notify) && cX > this._quickLimitInbox)
                                                {
                                                    currentFolder.OldMessageCountServer = cX;
                                                    closeConnenction = false;
                                                    break;
                                                }

                                                _account.SynchronizeAllMessages = true;
                                                currentFolder.NewMessagesArrived = true;
                                                currentFolder.MessagesCount = cX;

                                                if (messageBytesX == null)
                                                {
                                                    messageBytesX = cmessageX.MessageToByte();
                                                }

                                                // Each new message is wrapped in event args with no
                                                // flags and no internal date, then stored through
                                                // AddMessage, which writes to the currentFolder set
                                                // above.
                                                C_Email.EmailMessageEventArgs eargs = new C_Email.EmailMessageEventArgs(C_Email.AccountType.POP3, C_Email.DataType.Message, messageUid, cmessageX.SequenceNumber, messageBytesX, DateTime.MinValue);
                                                eargs.Flags = new String[] { };
                                                this.AddMessage(eargs);
                                                _account.ServerUnseenCount += 1;
                                            }
                                            catch (Exception ex)
                                            {
                                                _exceptions.Add(ex);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure on one message marks the account not live, but
                                        // the loop goes on with the next message.
                                        _exceptions.Add(ex);

                                        if (_account != null)
                                        {
                                            _account.IsLive = false;
                                        }
                                    }
                                }

                                if (closeConnenction)
                                {
                                    currentFolder.OldMessageCountServer = pop3Client.Messages.Count;
                                    if (pop3Client.Messages.Count > 0)
                                    {
                                        currentFolder.LastMessageUid = pop3Client.Messages[pop3Client.Messages.Count - 1].UID;
                                    }
                                }
                            }
                        }

                        // DeletedMessageUid is emptied after every pass, and the folder is
                        // reported as progress -1 with the folder as state.
                        currentFolder.DeletedMessageUid = new List<string>();

                        currentFolder.Account.BackgroundWorker.ReportProgress(-1, currentFolder);

                        pop3Client.Disconnect();
                        Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                    _exceptions.Add(ex);

                    if (_account != null)
                    {
                        _account.IsLive = false;
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Counts stored rows for the folder's domain, login and folder id. A non-empty condition
        /// is appended verbatim in parentheses, so Flags IS NULL adds AND (Flags IS NULL). The
        /// scalar is cast to long.
        /// </summary>
        public long GetClientMessagesCount(C_Folder folder, string condition)
        {
            long mesagesCount = 0;
            try
            {
                string sql = "Select Count(Id) from T_MESSAGES Where ";
                sql += " (ServerIncoming) = '" + EscapeQuotes(folder.Account.EmailDomain) + "' ";
                sql += " AND (loginName) = '" + EscapeQuotes(C_Messages.GetLoginName(folder.Account.LoginNameToLower)) + "' ";
                sql += " AND FolderId = '" + folder.FolderId + "' ";

                if (!string.IsNullOrEmpty(condition))
                {
                    sql += " AND (" + condition + ") ";
                }

                object count = this.sqLite.ExecuteScalar(this.sqLite.Connection, sql, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.NoTransaction);
                mesagesCount = (long)count;
            }
            catch
            {
                throw;
            }

            return mesagesCount;
        }

        /// <summary>
        /// Reads the folder's stored uids and flags on a background worker and waits by pumping UI
        /// messages, so other UI events can run during the wait. It returns the uid map, or null
        /// when the read failed, and copies the worker's validity result onto folder. The worker
        /// also puts the map into currentFolder.FolderClientInfos, so callers set currentFolder to
        /// the same folder first.
        /// </summary>
        public SortedList<string, MessageInfo> GetFolderClientInfos(DbConnection dbConnection, C_Folder folder)
        {
            folder.FolderClientDataValid = false;
            SortedList<string, MessageInfo> clientInfos = new SortedList<string, MessageInfo>();

            C_FolderInfoData folderInfoData = null;
            System.ComponentModel.BackgroundWorker backgroundWorkerClientInfos = null;

            try
            {
                folderInfoData = new C_FolderInfoData(dbConnection.ConnectionString, folder);
                backgroundWorkerClientInfos = new System.ComponentModel.BackgroundWorker();

                backgroundWorkerClientInfos.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerClientInfos_DoWork);
                backgroundWorkerClientInfos.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerClientInfos_RunWorkerCompleted);
                backgroundWorkerClientInfos.RunWorkerAsync(folderInfoData);

                while (backgroundWorkerClientInfos.IsBusy)
                {
                    Application.DoEvents();
                }

                clientInfos = folderInfoData.ClientInfos;

                try
                {
                    folder.FolderClientDataValid = folderInfoData.Folder.FolderClientDataValid;
                }
                catch
                {
                }

            }
            catch
            {
            }
            finally
            {
                folderInfoData = null;
                backgroundWorkerClientInfos.Dispose();
            }

            return clientInfos;
        }

        private void backgroundWorkerClientInfos_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on a worker thread at the lowest thread priority and lowers the whole process to
        /// BelowNormal; the process setting stays after the worker ends. Errors are swallowed,
        /// leaving FolderClientDataValid false and ClientInfos unset.
        /// </summary>
        private void backgroundWorkerClientInfos_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
            System.Diagnostics.Process.GetCurrentProcess().PriorityClass = System.Diagnostics.ProcessPriorityClass.BelowNormal;

            C_FolderInfoData folderInfoData = e.Argument as C_FolderInfoData;

            try
            {
                if (folderInfoData != null)
                {
                    folderInfoData.Folder.FolderClientDataValid = false;
                    this.GetClientInfosDataReaderDoWork(folderInfoData);

                    e.Result = folderInfoData;
               }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Carries one request between GetFolderClientInfos and the worker: connection string and
        /// folder in, uid map and errors out.
        /// </summary>
        public class C_FolderInfoData
        {
            public C_FolderInfoData(string connectionString, C_Folder folder)
            {
                this._connectioString = connectionString;
                this._folder = folder;
            }

            string _connectioString;
            public string ConnectioString
            {
                get { return _connectioString; }
            }

            C_Folder _folder;
            public C_Folder Folder
            {
                get { return _folder; }
            }

            SortedList<string, MessageInfo> _clientInfos;

            public SortedList<string, MessageInfo> ClientInfos
            {
                get { return _clientInfos; }
                set { _clientInfos = value; }
            }

            List<Exception> _exceptions = new List<Exception>();

            public List<Exception> Exceptions
            {
                get { return _exceptions; }
                set { _exceptions = value; }
            }
        }

        private void GetClientInfosDoWork(C_FolderInfoData folderInfoData)
        {
            SortedList<string, MessageInfo> clientInfos = new SortedList<string, MessageInfo>();
            DataSet dsMessagesInfo = null;
            FbConnection dbConnection = null;
            C_Folder folderX = folderInfoData.Folder;

            try
            {
                dbConnection = new FbConnection(folderInfoData.ConnectioString);

                folderX.UnseenCountClient = 0;


                if ((folderX.Account.ServerTypeIncoming == C_Email.AccountType.IMAP) & (!folderX.ValidFolderIMAP))
                {
                    throw new Exception(EasyEmailClient.Properties.Resources.InvalidFolderImap);
                }


                dsMessagesInfo = messages.GetFolderMessagesInfo(dbConnection, folderX);
                if ((dsMessagesInfo != null) && (dsMessagesInfo.Tables.Count > 0))
                {
                    DataTable tableMessages = dsMessagesInfo.Tables[0];

                    string uidX;
                    string flagsX;
                    string statX;

                    foreach (DataRow drX in tableMessages.Rows)
                    {
                        uidX = messages.GetUid(C_Functions.GetFieldValueString(drX, "MessageUid"));
                        flagsX = C_Functions.GetFieldValueString(drX, "Flags");
                        statX = C_Functions.GetFieldValueString(drX, "Stat");

                        if (statX == null || (!statX.Contains(",D,") && !statX.Contains(",F,")))
                        {
                            if (flagsX == null)
                            {
                                folderX.UnseenCountClient += 1;
                            }
                            else
                            {
                                if (!flagsX.ToLower().Contains(@"\seen"))
                                {
                                    folderX.UnseenCountClient += 1;
                                }
                            }
                        }


                        switch (uidX)
                        {
                            case null:
                                {
                                    break;
                                }
                            default:
                                {
                                    MessageInfo messageInfoX = new MessageInfo(uidX, C_Functions.GetFieldValueLong(drX, "MessageId"), flagsX, folderInfoData.Folder.FullPath);
                                    clientInfos.Add(uidX, messageInfoX);

                                    break;
                                }
                        }

                    }
                    folderX.FolderClientDataValid = (tableMessages.Rows.Count == clientInfos.Count);
                }
                else
                {
                    folderX.FolderClientDataValid = false;
                }

                currentFolder.FolderClientInfos = clientInfos;
                folderInfoData.ClientInfos = clientInfos;

            }
            catch(Exception ex)
            {
                folderX.FolderClientDataValid = false;
                folderInfoData.Exceptions.Add(ex);
                throw;
            }
            finally
            {
                try
                {
                    if ((dbConnection != null) && (dbConnection.State == ConnectionState.Open))
                    {
                        dbConnection.Close();
                    }
                }
                catch
                {
                }

                if (dsMessagesInfo != null)
                {
                    dsMessagesInfo.Dispose();
                    GC.Collect();
                }

            }
        }

        /// <summary>
        /// Streams the folder's stored rows through a reader on a new connection, builds the map
        /// keyed by normalized uid and counts unseen rows. A row is unseen when its stat has
        /// neither ',D,' nor ',F,' and its flags are null or lack both \seen and \deleted. Stat
        /// ',F,' never counts, while a null stat with flags \Answered counts once. IMAP folders
        /// without ValidFolderIMAP are rejected with InvalidFolderImap.
        /// </summary>
        private void GetClientInfosDataReaderDoWork(C_FolderInfoData folderInfoData)
        {
            SortedList<string, MessageInfo> clientInfos = new SortedList<string, MessageInfo>();
            DbDataReader dbReader = null;
            FbConnection dbConnection = null;
            C_Folder folderX = folderInfoData.Folder;

            try
            {
                dbConnection = new FbConnection(folderInfoData.ConnectioString);

                folderX.UnseenCountClient = 0;


                if ((folderX.Account.ServerTypeIncoming==C_Email.AccountType.IMAP) & (!folderX.ValidFolderIMAP))
                {
                    throw new Exception(EasyEmailClient.Properties.Resources.InvalidFolderImap);
                }

                dbReader = messages.GetFolderMessagesInfoReader(dbConnection, folderX);

                int readerCount = 0;
                if (dbReader != null)
                {
                    while (dbReader.Read())
                    {
                        try
                        {
                            // GetUid normalizes the stored MessageUid; a null result leaves the
                            // row out of the map.
                            string uidX = messages.GetUid(C_Functions.GetFieldValueString(dbReader, "MessageUid"));
                            string flagsX = C_Functions.GetFieldValueString(dbReader, "Flags");
                            string statX = C_Functions.GetFieldValueString(dbReader, "Stat");

                            if (statX == null || (!statX.Contains(",D,") && !statX.Contains(",F,")))
                            {
                                if (flagsX == null)
                                {
                                    folderX.UnseenCountClient += 1;
                                }
                                else
                                {
                                    if ((!flagsX.ToLower().Contains(@"\deleted")) && (!flagsX.ToLower().Contains(@"\seen")))
                                    {
                                        folderX.UnseenCountClient += 1;
                                    }
                                }
                            }

                            switch (uidX)
                            {
                                case null:
                                    {
                                        break;
                                    }
                                default:
                                    {
                                        MessageInfo messageInfoX = new MessageInfo(uidX, C_Functions.GetFieldValueLong(dbReader, "MessageId"), flagsX, folderInfoData.Folder.FullPath);

                                        try
                                        {
                                            // A duplicate uid makes Add throw and is skipped, but
                                            // the row still counts in readerCount.
                                            clientInfos.Add(uidX, messageInfoX);
                                        }
                                        catch
                                        {
                                        }

                                        break;
                                    }
                            }

                            readerCount++;
                        }
                        catch
                        {
                        }
                    }
                    // Valid only when every row read made it into the map, so a null or duplicate
                    // uid marks the whole client data invalid.
                    folderX.FolderClientDataValid = (readerCount == clientInfos.Count);
                }
                else
                {
                    folderX.FolderClientDataValid = false; 
                }

                currentFolder.FolderClientInfos = clientInfos;
                folderInfoData.ClientInfos = clientInfos;

            }
            catch(Exception ex)
            {
                folderX.FolderClientDataValid = false;
                folderInfoData.Exceptions.Add(ex);
                throw;
            }
            finally
            {
                try
                {
                    if ((dbConnection != null) && (dbConnection.State == ConnectionState.Open))
                    {
                        dbConnection.Close();
                    }
                }
                catch
                {
                }

                // The reader is disposed and a full garbage collection is forced after each read.
                if (dbReader != null)
                {
                    dbReader.Dispose();
                    GC.Collect();
                }

            }
        }

        /// <summary>
        /// Syncs one folder through a new C_Folders and a fresh IMAP connection, so header and
        /// message events go to that instance's DoMessageData rather than this one's. The new
        /// instance also opens its own database connection in its constructor.
        /// </summary>
        public void SynchronizeFolderIMAP(C_Folder folderTo)
        {
            C_Folders folders = new C_Folders(folderTo.Account);

            C_Email email = new C_Email();
            IMAP_Client imapClient = email.ConnectClientIMAP(folderTo.Account, true);
            folders.SynchronizeFolderIMAP(imapClient, folderTo);
            imapClient.Disconnect();

        }


        /// <summary>
        /// Does nothing unless the folder is IMAP-valid and both client and server data are valid.
        /// When new messages arrived in SynchronizeAll or QuickSynchro mode, it downloads arrivals
        /// missing on the client.
        /// </summary>
        public void SynchronizeFolderIMAP(IMAP_Client imapClient, C_Folder folder)
        {
            currentFolder = folder;
            if (!folder.ValidFolderIMAP | !folder.FolderClientDataValid | !folder.FolderServerDataValid)
            {
                return;
            }


            folder.SynchronizationNeeded = false;




            if (currentFolder.NewMessagesArrived && ((currentFolder.Account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.SynchronizeAll) || (currentFolder.Account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.QuickSynchro)) && currentFolder.FolderClientDataValid)
            {
                List<MessageInfo> downloadMessages = CreateDownloadList(folder);
                this.DownloadMessages(imapClient, downloadMessages);

                // Deletes stored messages gone from the server only in SynchronizeAll mode with
                // the account live and the id list, ServerHeads and HeadersCount all the same
                // size. The size check keeps a partial header fetch from deleting stored mail.
                if ((currentFolder.Account.AccountSynchroManager.SynchroMode == C_AccountSynchroManager.TSychroMode.SynchronizeAll) && folder.Account.IsLive && folder.FolderServerDataValid && folder.FolderClientDataValid && (folder.ServerMessages.Length == folder.ServerHeads.Count) && (folder.HeadersCount == folder.ServerHeads.Count) && (folder.HeadersCount == folder.ServerMessages.Length))
                {
                    List<MessageInfo> deleteMessages = CreateDeleteList(folder);
                    this.DeleteMessages(deleteMessages);
                    deleteMessages = null;
                }

                downloadMessages = null;
            }
        }

        /// <summary>
        /// Lists client entries whose uid is missing from ServerHeads; client uids 10, 11 and 12
        /// against server heads 10 and 12 give a list holding 11.
        /// </summary>
        static List<MessageInfo> CreateDeleteList(C_Folder folder)
        {
            List<MessageInfo> deleteMessages = new List<MessageInfo>();
            foreach (MessageInfo messageInfo in folder.FolderClientInfos.Values)
            {
                if (!folder.ServerHeads.ContainsKey(messageInfo.Uid))
                {
                    deleteMessages.Add(messageInfo);
                }
            }

            return deleteMessages;
        }

        /// <summary>
        /// Lists arrived headers whose uid is neither stored on the client nor in
        /// DeletedMessageUid.
        /// </summary>
        static List<MessageInfo> CreateDownloadList(C_Folder folder)
        {
            List<MessageInfo> downloadMessages = new List<MessageInfo>();
            foreach (MessageInfo messageInfo in folder.ServerHeadsArrived.Values)
            {
                if (!folder.DeletedMessageUid.Contains(messageInfo.Uid) && (!folder.FolderClientInfos.ContainsKey(messageInfo.Uid)))
                {
                    downloadMessages.Add(messageInfo);
                }
            }

            return downloadMessages;
        }

        /// <summary>
        /// Deletes each listed uid through C_Messages for currentFolder, checking for abort before
        /// each one. Empty uids are skipped, and a failed delete is shown to the user without
        /// stopping the loop.
        /// </summary>
        void DeleteMessages(List<MessageInfo> deleteMessages)
        {
            foreach (MessageInfo messageInfo in deleteMessages)
            {
                this.UserAbortCheck(currentFolder.Account);
                if (!string.IsNullOrEmpty(messageInfo.Uid))
                {
                    try
                    {
                        messages.DeleteMessage(currentFolder, messageInfo.Uid);
                        _messagesUpdated = true;
                    }
                    catch (Exception ex)
                    {                         
                        C_Exception.ShowException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a comma-separated id list by prepending, so the order is reversed: ids 5, 7, 9
        /// give 9,7,5. It selects currentFolder only when another folder is selected, then fetches
        /// the messages, which reach DoMessageData through OnMessageData. An empty list fetches
        /// nothing. An error with an inner exception is rethrown as a new exception carrying the
        /// same message and inner exception.
        /// </summary>
        void DownloadMessages(IMAP_Client imapClient, List<MessageInfo> downloadMessages)
        {
            String messageIdsX = String.Empty;
            foreach (MessageInfo messageInfo in downloadMessages)
            {
                messageIdsX = messageInfo.MessageId.ToString() + "," + messageIdsX;
            }

            messageIdsX = messageIdsX.TrimEnd(',');

            try
            {
                if (!string.IsNullOrEmpty(messageIdsX))
                {
                    if ((imapClient.SelectedFolder == null) || (imapClient.SelectedFolder.Name.ToLower() != currentFolder.FullPath.ToLower()))
                    {
                        imapClient.SelectFolder(currentFolder.FullPath);
                    }

                    email.GetMessagesIMAP(imapClient, messageIdsX, false);
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new Exception(ex.Message, ex.InnerException);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// When C_Email signals the end of an IMAP read, currentFolder's client unseen count is set
        /// to its server unseen count.
        /// </summary>
        void email_OnReadEmailsDoneIMAP(object sender, EventArgs e)
        {
            currentFolder.UnseenCountClient = currentFolder.UnseenCountServer;
        }
    }
}
