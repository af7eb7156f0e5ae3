/*
 * Builds the SQL for the message list from the current folder, account, buddy and search
 * selections, then prepares the loaded rows for the grid and shows one message's header, body and
 * attachments in the preview pane. CreateSqlSearch produces the query, and BindDataAfter adds a
 * parsed date, a two-line title and flag and attachment images to a copy of the loaded rows,
 * merges the copy back and updates the status-bar counts. ShowDetailsNew releases the previous
 * message's stream, MIME object and detail data set and restarts timerShowMessageDetails.
 * ShowMessageDetails(Guid) loads the message joined with its stored source, decides whether the
 * HTML is sanitized, and queues the attachments for timerAttachmentsDequeue. MakeTreeViewFolders
 * rebuilds the folder tree and restores or chooses a selected node. The one-shot priority WHERE
 * and ORDER BY fields are cleared each time a query is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Mail;
using System.Security;
using System.Text;
using System.Windows.Forms;
using C_UsLibPublic;
using EasyEmailClassLibrary;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.MIME;

namespace EasyEmailClient
{
    public partial class FormMessages : Form
    {
        #region Create Global variables

        /// <summary>
        /// Assembles the message-list query by joining these parts with AND, in this order: the
        /// status filter (or a one-shot priority WHERE), the accounts' SQL, the folder or
        /// server/login/folder-id conditions, the buddy address match, the buddy's own filter and
        /// the search terms. Both priority fields are set to null before returning, so each affects
        /// only one call.
        /// </summary>
        private string CreateSqlSearch()
        {
            // C_Messages.FieldsMessages supplies the column list for T_MESSAGES.
            var sql = "Select " + C_Messages.FieldsMessages + " from T_MESSAGES ";

            // The default filter hides rows whose Stat contains the F or D marker between commas.
            // A null Stat passes.
            var where = " ( Stat is null OR (NOT Stat LIKE '%,F,%' AND NOT Stat LIKE '%,D,%')) ";
            var whereSearch = string.Empty;
            var whereBuddys = string.Empty;
            var whereBuddyFilter = string.Empty;
            // Newest first by ReceivedDate, with DateField breaking ties.
            var orderBy = " ReceivedDate desc, DateField desc";

            // Reset the where

            if (!string.IsNullOrEmpty(_sqlWherePriority))
            {
                where = _sqlWherePriority;
            }

            // A priority ORDER BY replaces the default entirely rather than adding to it.
            if (!string.IsNullOrEmpty(_sqlOrderByPriority))
            {
                orderBy = _sqlOrderByPriority;
            }

            // Any selected folder name, including '-', adds the accounts' combined SQL as a
            // further condition.
            if (SelectedFolderNameTreeView != null && !string.IsNullOrEmpty(SelectedFolderNameTreeView)
                && !string.IsNullOrEmpty(Program.FormSettings.Accounts.AllSql))
            {
                where += " AND " + Program.FormSettings.Accounts.AllSql;
            }

            if (SelectedBuddyEmails != null && !string.IsNullOrEmpty(SelectedBuddyEmails))
            {
                // The buddy's address string is turned into the individual addresses that the loop
                // matches.
                var emails = C_Buddy.GetEmailAddresses(SelectedBuddyEmails);

                foreach (var s in emails)
                {
                    if (!string.IsNullOrEmpty(whereBuddys))
                    {
                        whereBuddys += " OR ";
                    }
                    whereBuddys += " (Lower(EmailFrom) LIKE " + "'%<" + s.ToLower().Replace("'", "''") + ">%'" +
                                   " OR Lower(EmailTo) LIKE " + "'%<" + s.ToLower().Replace("'", "''") + ">%') ";
                }
                if (!string.IsNullOrEmpty(whereBuddys))
                {
                    // The parentheses make the OR-ed addresses bind before the AND that joins this
                    // group to the rest.
                    whereBuddys = " (" + whereBuddys + ") ";
                }
            }

            if (SelectedBuddy != null && !string.IsNullOrEmpty(SelectedBuddy.FilterSql))
            {
                // The buddy's own SQL fragment is inserted as it stands, wrapped in parentheses.
                whereBuddyFilter = " (" + SelectedBuddy.FilterSql + ") ";
            }

            ////------add search

            if (SearchText != null && !string.IsNullOrEmpty(SearchText))
            {
                // Terms are split on spaces, commas and semicolons, and empty pieces are dropped,
                // so 'foo, bar' gives two terms.
                var parts = SearchText.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                var first = true;
                foreach (var skipName in parts)
                {
                    // Upper-cased to match the Upper() columns, with quotes doubled.
                    var searchName = skipName.ToUpper().Replace("'", "''");
                    // Every term must match (AND between terms), but each term may match any
                    // listed column (OR within a term). For example, 'foo bar' becomes (foo in To,
                    // From or Subject) AND (bar in To, From or Subject).
                    if (!first) whereSearch += " AND ";
                    whereSearch += " (";

                    whereSearch += " Upper(EmailTo) LIKE " + "'%" + searchName + "%' ";
                    whereSearch += " OR Upper(EmailFrom) LIKE " + "'%" + searchName + "%' ";
                    whereSearch += " OR Upper(SubjectSearch) LIKE " + "'%" + searchName + "%' ";

                    // Full-text mode widens each term's match to the body, attachment text, Cc and
                    // Bcc.
                    if (checkBoxFullText.Checked)
                    {
                        whereSearch += " OR Upper(BodySearch) LIKE " + "'%" + searchName + "%' ";
                        whereSearch += " OR Upper(AttachmentsText) LIKE " + "'%" + searchName + "%' ";
                        whereSearch += " OR Upper(Cc) LIKE " + "'%" + searchName + "%' ";
                        whereSearch += " OR Upper(Bcc) LIKE " + "'%" + searchName + "%' ";
                    }

                    whereSearch += ") ";

                    first = false;
                }

                if (!string.IsNullOrEmpty(whereSearch))
                {
                    whereSearch = " (" + whereSearch + ") ";
                }
            }

            DataSet ds = new DataSet("DATASET");

            // A folder name of '-' is excluded here and takes the same path as no folder name:
            // narrowing by server, login and folder id.
            if (SelectedFolderNameTreeView != null && !string.IsNullOrEmpty(SelectedFolderNameTreeView) &&
                SelectedFolderNameTreeView != "-")
            {
                // Folder names are compared upper-cased, so one name such as INBOX can match a row
                // under each account.
                sqLite.Fill(sqLite.Connection, ds, "Select * from Folders Where Upper(Name)='" + EscapeSql(SelectedFolderNameTreeView.ToUpper()) + "'");

                if (ds != null && ds.Tables.Count > 0)
                {
                    // The loaded folder table is handed to C_Messages before its rows are read.
                    C_Messages.SetTableFolders(ds.Tables[0]);

                    var first = true;
                    var where1 = string.Empty;

                    // Each matching folder contributes FolderId AND ServerIncoming AND LoginName,
                    // and the groups are OR-ed. A name shared by several accounts therefore
                    // selects that folder in every one of them.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (!first) where1 += " OR ";

                        where1 += " (";
                        where1 += " FolderId= '" + EscapeSql(C_Functions.GetFieldValueString(dr, "FolderId")) + "' ";
                        where1 += " AND (ServerIncoming)= '" + EscapeSql(C_Functions.GetFieldValueString(dr, "ServerIncoming")) + "' ";
                        var loginName = C_Functions.GetFieldValueString(dr, "LoginName");
                        // A null login name concatenates as empty text, which gives LoginName= ''.
                        if (loginName != null) loginName = loginName.Replace("'", "''");
                        where1 += " AND (LoginName)= '" + loginName + "' ";
                        where1 += ") ";

                        first = false;
                    }

                    if (!string.IsNullOrEmpty(where1))
                    {
                        if (!string.IsNullOrEmpty(@where))
                            @where += " AND ";
                        @where = @where + " (" + where1 + ") ";
                    }
                }
            }
            else
            {
                // Without a usable folder name, the list is narrowed by server, login and folder
                // id, each one only when set.
                if (!string.IsNullOrEmpty(_selectedServerIncomin))
                {
                    // The field itself is overwritten with its lower-cased, quote-doubled form and
                    // keeps that form after the call.
                    _selectedServerIncomin = _selectedServerIncomin.ToLower().Replace("'", "''");
                    if (!string.IsNullOrEmpty(where)) where += " AND ";
                    where = where + " (ServerIncoming)='" + _selectedServerIncomin + "' ";
                }

                if (!string.IsNullOrEmpty(_selectedLoginName))
                {
                    _selectedLoginName = _selectedLoginName.ToLower().Replace("'", "''");
                    if (!string.IsNullOrEmpty(where)) where += " AND ";
                    where = where + " (LoginName)='" + _selectedLoginName + "' ";
                }

                if (!string.IsNullOrEmpty(_selectedFolderId))
                {
                    if (!string.IsNullOrEmpty(where)) where += " AND ";
                    where = where + " FolderId='" + EscapeSql(_selectedFolderId) + "' ";
                }
            }

            // The buddy address group, then the buddy filter, then the search group are each ANDed
            // onto the accumulated condition.
            if (!string.IsNullOrEmpty(whereBuddys))
            {
                if (!string.IsNullOrEmpty(@where))
                    @where = @where + " AND " + whereBuddys;
                else
                    @where = whereBuddys;
            }

            if (!string.IsNullOrEmpty(whereBuddyFilter))
            {
                if (!string.IsNullOrEmpty(@where))
                    @where = @where + " AND " + whereBuddyFilter;
                else
                    @where = whereBuddyFilter;
            }

            // The WHERE keyword is added only when a condition or a search group exists.
            if (!string.IsNullOrEmpty(@where) | !string.IsNullOrEmpty(whereSearch))
            {

                if (!string.IsNullOrEmpty(@where) && !string.IsNullOrEmpty(whereSearch))
                {
                    @where = @where + " AND " + whereSearch;
                }
                else
                {
                    @where += whereSearch;
                }

                sql = sql + " Where " + @where;
            }

            sql = sql + " Order by " + orderBy;

            // Clearing the priority clauses here makes the next query fall back to the defaults.
            _sqlWherePriority = null;
            _sqlOrderByPriority = null;

            return sql;
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL string literal, so O'Brien becomes O''Brien.
        /// Null returns null, which concatenates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Replace("'", "''");
        }
        #endregion

        #region BindDataAfter

        /// <summary>
        /// Prepares the loaded T_Messages rows for display. It fills DateTime, Title, Flag and
        /// Attachment on each row of a copy, counts unread rows, merges the copy back into
        /// dsMessages and attaches the binding source if it has none. The size label is reset to 0
        /// first. When selectFirstRow is true, grid row 0 is selected if there are any rows.
        /// </summary>
        private void BindDataAfter(bool selectFirstRow)
        {
            toolStripStatusLabelSize.Text = string.Format(C_Localization.GetResouceString("MessageSize"), 0);

            if (dsMessages != null && dsMessages.Tables.Count > 0)
            {
                // Table 0 is registered with C_Messages before the rows are changed.
                C_Messages.SetTableMessages(dsMessages.Tables[0]);

                splitContainerMessages.Visible = true;
                // Subject and sender are each trimmed to 64 characters for the grid title.
                var maxLen = 64;

                // Rows are edited on a copy, and the copy is merged back into T_Messages after the
                // loop.
                DataTable copy = dsMessages.Tables["T_Messages"].Copy();

                // The total counts every loaded row, including any whose update fails below.
                messagesCount = copy.Rows.Count;
                messagesUnread = 0;

                // ----------------------------------------------------------------

                this.panelBodyMain.Visible = false; //Previewpane

                // update messages
                dataGridViewMessages.SuspendLayout();

                foreach (DataRow variable in copy.Rows)
                {
                    try
                    {
                        variable.BeginEdit();

                        try
                        {
                            // An unparsable DateField falls back to the current time rather than
                            // leaving DateTime empty.
                            variable["DateTime"] = DateTime.Parse(variable["DateField"].ToString());
                        }
                        catch
                        {
                            variable["DateTime"] = DateTime.Now;
                        }

                        var subject1 = C_Functions.GetFieldValueString(variable, "Subject");
                        subject1 = TrimString(subject1, maxLen);

                        var from1 = C_Functions.GetFieldValueString(variable, "EmailFrom");
                        from1 = TrimString(from1, maxLen);

                        // The title holds the subject line, then the sender line, then a blank
                        // line. A 70-character subject appears as its first 60 characters plus '
                        // ...'.
                        variable["Title"] = subject1 + "\r\n" +
                                            from1 +
                                            "\r\n\r\n";

                        SetFlagImage(
                            variable,
                            bytesOpen,
                            bytesOpenStar,
                            bytesClosed,
                            bytesClosedStar);

                        variable.EndEdit();

                        // A row is unread when Flags is null or lacks \seen (compared
                        // case-insensitively). A row whose update threw earlier in this block is
                        // not counted as unread.
                        if (variable["Flags"] == DBNull.Value) messagesUnread++;
                        else
                        {
                            if (!(variable["Flags"].ToString().ToLower()).Contains(@"\seen"))
                                messagesUnread++;
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }

                dsMessages.Tables["T_Messages"].Merge(copy);

                dataGridViewMessages.ResumeLayout();

                ShowMessagesCount();
            }
            else
            {
                this.panelBodyMain.Visible = false;
            }

            try
            {
                // Columns come from the designer, not from the data set's schema.
                dataGridViewMessages.AutoGenerateColumns = false;

                // The binding source is attached only the first time. Later calls rely on the
                // merged table already being bound.
                if (bindingSourceMessages.DataSource == null)
                {
                    bindingSourceMessages.DataSource = dsMessages;
                }

                if (selectFirstRow && dataGridViewMessages.Rows.Count > 0)
                {
                    dataGridViewMessages.Rows[0].Selected = true;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Writes the total and unread counts through a localized format, colours the label, and
        /// restarts timerShowAccountStatus.
        /// </summary>
        private void ShowMessagesCount()
        {
            toolStripStatusLabelCounts.Text = string.Format(C_Localization.GetResouceString("MessagesCount"),
                                                             messagesCount,
                                                             messagesUnread);

            // The label turns red when the formatted text contains the configured maximum as a
            // substring. For example, with a maximum of 500 and 500 loaded messages, '500' appears
            // and the label turns red.
            if (toolStripStatusLabelCounts.Text.IndexOf(Program.FormSettings.numericUpDownMaxMessages.Value.ToString()) >= 0)
            {
                toolStripStatusLabelCounts.ForeColor = Color.Red;
            }
            else
            {
                toolStripStatusLabelCounts.ForeColor = Color.Empty;
            }

            // Disabling and then enabling restarts the timer's interval, so repeated count updates
            // push the account-status refresh back each time.
            timerShowAccountStatus.Enabled = false;
            timerShowAccountStatus.Enabled = true;
        }

        /// <summary>
        /// Passes the unread count for the selected folder's account to the buddies form. Every
        /// exception is swallowed, so a failure only leaves that status unchanged.
        /// </summary>
        private void ShowAccountStatus()
        {
            try
            {
                // Only an inbox list that no buddy or search narrows counts all the account's unread.
                if (_selectedFolder != null && _selectedFolder.Account != null &&
                _selectedFolder.AttributesStr.ToLower().Contains(@"\inbox") && SelectedBuddy == null && string.IsNullOrEmpty(SearchText))
                {
                    try
                    {
                        Program.FormBuddies.ShowAccountStatus(_selectedFolder.Account, messagesUnread);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Chooses the Flag image from Flags: seen and flagged gives the open star, seen only gives
        /// no image, unseen and flagged gives the closed star, and unseen gives closed. A null
        /// Flags counts as unseen. The Attachment image comes from the bytesAttachment field, not
        /// from a parameter.
        /// </summary>
        private void SetFlagImage(
            DataRow row,
            byte[] bytesOpen,
            byte[] bytesOpenStar,
            byte[] bytesClosed,
            byte[] bytesClosedStar)
        {
            if (row["Flags"] != DBNull.Value)
            {

                var flags = row["Flags"].ToString();

                // The flag string is wrapped in C_Email.C_Flags, whose Seen and Flagged properties
                // choose the image.
                var f = new C_Email.C_Flags(flags);

                if (f.Seen)
                {
                    if (f.Flagged)
                    {
                        row["Flag"] = bytesOpenStar;
                    }
                    else
                    {
                        row["Flag"] = DBNull.Value;
                    }
                }
                else if (f.Flagged)
                {
                    row["Flag"] = bytesClosedStar;
                }
                else
                {
                    row["Flag"] = bytesClosed;
                }
            }
            else
            {
                row["Flag"] = bytesClosed;
            }

            // IsAttachment is compared as text, so only the exact string "1" shows the attachment
            // icon.
            if (row["IsAttachment"] != DBNull.Value && row["IsAttachment"].ToString() == "1")
            {
                row["Attachment"] = bytesAttachment;
            }
            else
            {
                row["Attachment"] = DBNull.Value;
            }
        }

        /// <summary>
        /// Encodes the image as PNG into a memory stream and returns the stream's bytes, read
        /// before the stream is closed.
        /// </summary>
        private static byte[] ImageToBytes(Image image)
        {
            var stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            byte[] array = stream.ToArray();
            stream.Close();

            return array;
        }

        /// <summary>
        /// Cuts text longer than maxLen to maxLen - 4 characters plus ' ...', so the result is
        /// exactly maxLen long. For example, maxLen 64 keeps 60 characters plus the 4-character
        /// suffix. Null and short text come back unchanged.
        /// </summary>
        private static string TrimString(string text, int maxLen)
        {
            if (text != null && text.Length > maxLen)
            {
                text = text.Substring(0, maxLen - 4) + " ...";
            }

            return text;
        }

        /// <summary>
        /// Parses the object's string form as a Guid. ShowMessageDetails passes the 32-digit "N"
        /// string, which this constructor accepts, and a value that is not a Guid string throws
        /// FormatException.
        /// </summary>
        private DataSet GetMessageDetail(object messageGuid)
        {
            return GetMessageDetail(new Guid(messageGuid.ToString()));
        }

        /// <summary>
        /// Joins T_Messages with Messages on MessageGuid to add Source, BodyHtml and BodyText. The
        /// id is written in "N" form (32 hex digits, no dashes), so a stored MessageGuid matches
        /// only if it uses that form.
        /// </summary>
        private DataSet GetMessageDetail(Guid messageGuid)
        {
            var sql = "Select T_Messages.*, Messages.Source as Source, Messages.BodyHtml as BodyHtml, Messages.BodyText as BodyText from T_Messages, Messages ";

            sql += "WHERE T_Messages.MessageGuid = '" + messageGuid.ToString("N") + "' ";
            sql += " AND T_Messages.MessageGuid = Messages.MessageGuid ";

            DataSet ds = new DataSet("DATASET");

            sqLite.Fill(sqLite.Connection, ds, sql);

            if (ds != null && ds.Tables.Count > 0)
            {
                C_Messages.SetTableMessages(ds.Tables[0]);

                // A missing DateTime column is added. Unparsable dates get DateTime.MinValue here,
                // whereas BindDataAfter uses the current time.
                if (!ds.Tables["T_Messages"].Columns.Contains("DateTime"))
                {
                    ds.Tables["T_Messages"].Columns.Add("DateTime");

                    foreach (DataRow variable in ds.Tables["T_Messages"].Rows)
                    {
                        var date = DateTime.Now;
                        try
                        {
                            date = DateTime.Parse(variable["DateField"].ToString());
                        }
                        catch
                        {
                            date = DateTime.MinValue;
                        }
                        variable["DateTime"] = date;
                    }
                    // The added column is no change of the stored message.
                    ds.Tables["T_Messages"].AcceptChanges();
                }
            }

            return ds;
        }

        /// <summary>
        /// Sizes the window, calls C_Functions.LoadControlPosition, then docks the count label and
        /// progress bar to the right.
        /// </summary>
        private void FormMessages_Load(object sender, EventArgs e)
        {
            WindowSize();
            C_Functions.LoadControlPosition(this);

            this.toolStripStatusLabelCounts.Dock = DockStyle.Right;
            toolStripProgressBar.Dock = DockStyle.Right;
        }

        /// <summary>
        /// Places the form at the screen's top-left, sized to the working-area width minus
        /// FormBuddies' width minus 6, and the height minus 40. For example, 1920 - 300 - 6 = 1614
        /// wide, while 2560 - 300 - 6 = 2254 is capped to 1756. Without the reply-all option, the
        /// minimum width first shrinks by 60.
        /// </summary>
        private void WindowSize()
        {
            if (Program.FormSettings.checkBoxReplayAll.Checked == false)
            {
                this.MinimumSize = new Size(this.MinimumSize.Width - 60, this.MinimumSize.Height);
            }

            this.Left = 0;
            this.Top = 0;
            this.Width = Screen.PrimaryScreen.WorkingArea.Width - Program.FormBuddies.Width - 6;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - 40;

            if (this.Width > 1756)
            {
                this.Width = 1756;
            }
        }
        #endregion

        #region MakeTreeViewFolders

        /// <summary>
        /// Rebuilds the folder tree. The tree has an all-accounts root, an all-inbox node only when
        /// more than one account receives, an all-messages node, and then each receiving account's
        /// folders. Afterwards it reselects the previous node by full path, falling back to its
        /// parent's path, or else picks a start node from _startMode. Exceptions are swallowed,
        /// which leaves whatever was built so far.
        /// </summary>
        public void MakeTreeViewFolders()
        {
            try
            {
                var selectedFullpathString = (string)null;
                var selectedFullpathParentNode = (string)null;

                // Full paths are captured before Clear because the old node objects are discarded.
                if (treeViewFolders.SelectedNode != null)
                {
                    selectedFullpathString = treeViewFolders.SelectedNode.FullPath;

                    if (treeViewFolders.SelectedNode.Parent != null)
                    {
                        selectedFullpathParentNode = treeViewFolders.SelectedNode.Parent.FullPath;
                    }
                }

                treeViewFolders.Nodes.Clear();

                // The root's key names the '-' folder, the same name CreateSqlSearch treats as no
                // specific folder.
                var nodeTreeAllAccounts = treeViewFolders.Nodes.Add("FolderName=['-']", Properties.Resources.TreeALLAccounts); //-------------> All message add
                var nodeTreeAllInbox    = (TreeNode)null;

                int accountCount = 0;
                C_Account account = null;

                // Counts receiving accounts and remembers the first one found.
                foreach (C_Account acc in Program.FormSettings.Accounts)
                {
                    if (acc.EnableReceiving)
                    {
                        if (account == null)
                        {
                            account = acc;
                        }

                        accountCount++;
                    }
                }

                // With two or more receiving accounts, the all-inbox node is added, and a
                // FirstInbox start turns into Account mode on the first account. With one or none,
                // OpenAccount is that account or null.
                if (accountCount > 1)
                {
                    nodeTreeAllInbox = nodeTreeAllAccounts.Nodes.Add("FolderName=['INBOX']", Properties.Resources.TreeALLInbox); //------------> All inbox add


                    C_Messages.SetNodeFont(treeViewFolders, nodeTreeAllInbox);

                    if (_startMode == StartMode.FirstInbox)
                    {
                        OpenAccount = account;
                        _startMode = StartMode.Account;
                    }
                }
                else
                {
                    OpenAccount = account;
                }

                // Its key is empty, unlike the two nodes above.
                var nodeTreeMessages = nodeTreeAllAccounts.Nodes.Add("", Properties.Resources.TreeALLMessages); //--------------> SELECT * FROM MESSAGES

                C_Messages.SetNodeFont(treeViewFolders, nodeTreeMessages);

                foreach (C_Account acc in Program.FormSettings.Accounts)
                {
                    if (acc.EnableReceiving)
                    {
                        messages.LoadFoldersTreeView(sqLite.Connection, acc, treeViewFolders);
                    }
                }

                // Restoring the earlier selection takes precedence over the start mode. If the
                // exact path no longer exists, the parent's path is tried.
                if (selectedFullpathString != null)
                {
                    FindSavedNode(treeViewFolders.Nodes, selectedFullpathString);

                    if (treeViewFolders.SelectedNode == null)
                        FindSavedNode(treeViewFolders.Nodes, selectedFullpathParentNode);
                }
                else if (_startMode == StartMode.AllAccounts)
                {
                    treeViewFolders.SelectedNode = nodeTreeAllAccounts;
                    treeViewFolders.ExpandAll();
                    Cursor = Cursors.Default;
                }
                else if (_startMode == StartMode.Account)
                {
                    // Account mode starts on the root and moves to the account's inbox if
                    // FindFolder returns one.
                    treeViewFolders.SelectedNode = nodeTreeAllAccounts;

                    if (OpenAccount != null)
                    {
                        TreeNodeCollection nodes = treeViewFolders.Nodes;
                        TreeNode node = FindFolder(nodes, OpenAccount, @"inbox");

                        if (node != null)
                        {
                            treeViewFolders.SelectedNode = node;
                        }
                    }
                }
                else if (nodeTreeAllInbox != null)
                {
                    // With several accounts and no restore or explicit mode, the all-inbox node is
                    // selected. With one account, the branch below selects that account's inbox.
                    treeViewFolders.SelectedNode = nodeTreeAllInbox;
                    treeViewFolders.TopNode.EnsureVisible();
                }
                else if (OpenAccount != null)
                {
                    TreeNodeCollection nodes = treeViewFolders.Nodes;
                    TreeNode node = FindFolder(nodes, OpenAccount, @"inbox");

                    if (node != null)
                    {
                        treeViewFolders.SelectedNode = node;
                    }
                }

                if (treeViewFolders.SelectedNode != null)
                {
                    treeViewFolders.SelectedNode.EnsureVisible();
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Searches depth-first for a node whose FullPath equals the saved path, ignoring case. The
        /// match is selected and fully expanded. The break ends only the current level, so the
        /// search of outer levels continues afterwards.
        /// </summary>
        private void FindSavedNode(TreeNodeCollection nodes, string savedFullPath)
        {
            savedFullPath = savedFullPath.ToLower();

            foreach (TreeNode node in nodes)
            {
                var s = node.FullPath;

                if (s.ToLower() == savedFullPath)
                {
                    treeViewFolders.SelectedNode = node;

                    if (treeViewFolders.SelectedNode == null)
                        break;

                    treeViewFolders.SelectedNode.ExpandAll();

                    break;
                }

                if (node.Nodes != null)
                {
                    FindSavedNode(node.Nodes, savedFullPath);
                }
            }
        }
        #endregion
        
        //---------- Different stage like scrolling ,selectionchange ----------------

        private void dataGridViewMessages_Scroll(object sender, ScrollEventArgs e)
        {
            // While synchronisation is off, the grid is held at the last recorded offset. While it
            // is on, the new offset is recorded. A forceScrollPos of 0 or more overrides both.
            if (!enableSynchro)
            {
                e.NewValue = _offset;
            }
            else
            {
                _offset = e.NewValue;
            }

            if (forceScrollPos >= 0)
            {
                e.NewValue = forceScrollPos;
            }

            dataGridViewMessages.Focus();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region ShowDetails - This section is for showing details like labelbody,pnestatus and etc

        private void dataGridViewMessages_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the previous message's state before the next one is shown. It hides and empties
        /// the attachment panel, picks Preview or Draft as the click type, disposes the source
        /// stream, MIME object and detail data set, and restarts timerShowMessageDetails. Grid
        /// focus is restored if the grid had it, and lastSynchroId takes the current row's
        /// ColumnId, or -1 if that cannot be read.
        /// </summary>
        private void ShowDetailsNew()
        {
            bool focused = true;

            try
            {
                focused = dataGridViewMessages.Focused;

                c_AttachmentPanelButtons.Visible = false;
                c_AttachmentPanelButtons.c_AttachmentsPanel.AttachmentsClear(true);

                // update show details
                messageClickType = FormMessage.MessageType.Preview;
                // Draft is chosen here from the tree selection, and ShowMessageDetails can also
                // set it from the message's own folder.
                if (SelectedFolder != null && SelectedFolder.FolderAttribute == C_Folder.TFolderAttribute.Drafts)
                {
                    messageClickType = FormMessage.MessageType.Draft;
                }

                GC.Collect();

                // Dispose source stream and MIME
                if (memoryStreamSource != null)
                {
                    try
                    {
                        memoryStreamSource.Close();
                        memoryStreamSource.Dispose();
                        memoryStreamSource = null;
                    }
                    catch
                    {
                        // ignored
                    }
                }
                if (mimeSource != null)
                {
                    mimeSource.Dispose();
                    mimeSource = null;
                }

                if (dsDetail != null)
                {
                    for (int i = 0; i < dsDetail.Tables.Count; i++)
                    {
                        dsDetail.Tables[i].Clear();
                        dsDetail.Tables[i].Dispose();
                        dsDetail.Tables.Clear();
                    }
                    dsDetail.Dispose();
                }
                dsDetail = null;

                GC.Collect();

                toolStripStatusLabelFolder.Text = null;

                Guid currentGuid = CurrentGuid;

                // Disabling and then enabling restarts the timer's interval from zero.
                timerShowMessageDetails.Enabled = false;
                timerShowMessageDetails.Enabled = true;

                GC.Collect();

                if (focused)
                {
                    dataGridViewMessages.Focus();
                }

                try
                {
                    if (dataGridViewMessages.CurrentRow != null)
                    {
                        // The cast needs ColumnId to hold an int. Any failure, including a null
                        // value, sets -1.
                        lastSynchroId = (int)dataGridViewMessages.CurrentRow.Cells["ColumnId"].Value;
                    }
                }
                catch
                {
                    lastSynchroId = -1;
                }

            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Loads one message by Guid and fills the preview. It decides whether the HTML is
        /// sanitized, renders the body, repairs and parses the raw source to queue its attachments,
        /// fills the header labels and shows the account and folder in the status bar. An empty
        /// Guid only disables the attachment buttons, and a Guid with no matching row hides the
        /// body panel.
        /// </summary>
        private void ShowMessageDetails(Guid currentGuid)
        {
            c_AttachmentPanelButtons.Enabled = false;

            if (currentGuid != Guid.Empty)
            {
                dsDetail = GetMessageDetail(currentGuid.ToString("N"));

                if (
                   dsDetail != null && dsDetail.Tables.Contains("T_Messages") && dsDetail.Tables[0].Rows.Count > 0)
                {
                    tabDetail = dsDetail.Tables["T_Messages"];

                    if (tabDetail.Rows.Count > 0)
                    {
                        rowDetail = tabDetail.Rows[0];


                        // show detail message body

                        var stat = Global_Fun.GetFieldValueString(rowDetail, "Stat");

                        // Sanitizing is on unless Stat contains ,P,. If it is still on, the
                        // account's BlockUnsecureContent decides, and only if that leaves it on is
                        // the buddy's setting applied. For example, account true and buddy false
                        // gives no sanitizing, while account false skips the buddy check.
                        secure = true;

                        if (!string.IsNullOrEmpty(stat))
                        {
                            secure = !stat.Contains(",P,");
                        }

                        if (secure)
                        {
                            if (currentAccount != null)
                            {
                                secure = currentAccount.BlockUnsecureContent;
                            }
                        }

                        if (secure)
                        {
                            if (SelectedBuddy != null)
                            {
                                secure = SelectedBuddy.BlockUnsecureContent;
                            }
                        }

                        // saveFlag is false here, so showing the message writes nothing to Stat.
                        ShowMessageBody(rowDetail, secure, false);

                        try
                        {
                            // The dequeue timer stays stopped while the queue is rebuilt and is
                            // restarted once all attachments are queued.
                            timerAttachmentsDequeue.Enabled = false;

                            if (rowDetail["Source"] != DBNull.Value)
                            {
                                var bt = (byte[])rowDetail["Source"];

                                string mess = UTF8Encoding.UTF8.GetString(bt);

                                if (mess != null)
                                {
                                    bool editmess = false;
                                    int from = 0;
                                    // Looks for a '--' boundary line stuck to the text before it.
                                    // For each CRLF Content-Type header, it reads the 4 characters
                                    // starting 36 before it. If the last two are '--' and the
                                    // first two are not CRLF, a CRLF is inserted 34 characters
                                    // before the header, just ahead of the '--'. That position
                                    // fits '--' plus 32 characters ending at the header's CRLF.
                                    // Only the first such spot is changed.
                                    int pos = mess.IndexOf("\r\nContent-Type:", from, StringComparison.CurrentCultureIgnoreCase);

                                    while (pos >= 0)
                                    {
                                        try
                                        {
                                            if (pos >= 36)
                                            {
                                                string tmp = mess.Substring(pos - 36, 4);

                                                if (tmp.Substring(2, 2) == "--" && tmp.Substring(0, 2) != "\r\n")
                                                {
                                                    mess = mess.Insert(pos - 34, "\r\n");
                                                    editmess = true;
                                                    break; // found
                                                }
                                            }
                                            // The next search starts one character past this
                                            // header.
                                            from = pos + 1;
                                        }
                                        catch
                                        {
                                            // If reading the window throws, the search start moves
                                            // forward by one character.
                                            from = from + 1;
                                        }
                                        pos = mess.IndexOf("\r\nContent-Type:", from);
                                    }

                                    // The text is re-encoded only when a line break was inserted.
                                    if (editmess)
                                    {
                                        bt = UTF8Encoding.UTF8.GetBytes(mess);
                                    }
                                }

                                // The possibly repaired bytes are parsed as MIME, and each
                                // attachment is queued for timerAttachmentsDequeue instead of
                                // being handled here.
                                C_Mime mimeLocal = new C_Mime(bt, Encoding.UTF8);

                                try
                                {
                                    _attachmentQueue.Clear();

                                    foreach (Attachment att in mimeLocal.Attachments)
                                    {
                                        _attachmentQueue.Enqueue(att);
                                    }

                                    timerAttachmentsDequeue.Enabled = true;
                                }
                                catch (Exception ex)
                                {
                                    C_Exception.ShowException(ex);
                                }
                                finally
                                {
                                    // The source stream and MIME fields are released and cleared
                                    // even when queuing fails.
                                    if (memoryStreamSource != null)
                                    {
                                        memoryStreamSource.Close();
                                        memoryStreamSource.Dispose();
                                    }
                                    memoryStreamSource = null;
                                    if (mimeSource != null)
                                    {
                                        mimeSource.Dispose();
                                    }
                                    mimeSource = null;
                                    bt = null;

                                    GC.Collect();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            C_Exception.ShowException(ex);
                        }

                        c_AttachmentPanelButtons.c_AttachmentsPanel.Update();

                        // show detail panel head
                        ShowMessageDetails(rowDetail);


                        // ---------- show border with identity

                        var folderRow = messages.FindFolderRow(sqLite.Connection, rowDetail);

                        // The account is found from the row's server and login, which also name
                        // the account in the status bar.
                        var account = Program.FormSettings.Accounts.FindAccount(
                            C_Functions.GetFieldValueString(rowDetail, "ServerIncoming"),
                            C_Functions.GetFieldValueString(rowDetail, "LoginName")
                            );

                        if (account != null)
                        {
                            var folder = C_Messages.FolderFromFolderRow(account, null, folderRow);

                            // A message whose folder attributes include \draft opens as a draft,
                            // even when the tree selection is not the Drafts folder.
                            if (folder.AttributesStr.ToLower().Contains(@"\draft"))
                            {
                                messageClickType = FormMessage.MessageType.Draft;
                            }

                            if (account != null)
                            {
                                var top = string.Format(C_Localization.GetResouceString("MessageFolder"),
                                                        account.AccountNameFriendly + "/" + folder.FullPathFriendly);

                                toolStripStatusLabelFolder.Text = top;
                            }
                            else
                            {
                                toolStripStatusLabelFolder.Text = null;
                            }
                        }
                        else
                        {
                            toolStripStatusLabelFolder.Text = null;
                            // When a row has no configured account, a message box names its server
                            // and login.
                            MessageBox.Show(
                                string.Format(C_Localization.GetResouceString("AccountNotFound"),
                                              C_Functions.GetFieldValueString(rowDetail, "ServerIncoming") +
                                              " / " +
                                              C_Functions.GetFieldValueString(rowDetail, "LoginName")));
                        }
                    }

                    panelBody.Visible = true;

                    // Hack code for webrowser

                    var documentText = c_HtmlEditor.webBrowserEditor.DocumentText;

                    // If the editor still shows only '<html></html>', it is refreshed completely
                    // and _refreshWebBrowser is cleared.
                    if (documentText != null && documentText.ToLower() == "<html></html>")
                    {
                        c_HtmlEditor.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);
                        _refreshWebBrowser = false;
                    }
                }
                else
                {
                    HidePanelBody();
                }
            }
        }

        /// <summary>
        /// Clears the HTML and text views and hides the body panel.
        /// </summary>
        private void HidePanelBody()
        {
            c_HtmlEditor.TextHtml = null;

            richTextBoxMessage.Text = null;

            panelBody.Visible = false;
        }

        /// <summary>
        /// When secure is false and an embedded image was found, saves each attachment control's
        /// attachment under _tempPath by its name with the angle brackets trimmed, and rewrites its
        /// path in the HTML from ContentId to Name. When secure is true, the body comes back
        /// unchanged. Names that resolve outside _tempPath are skipped, and an error on one
        /// attachment skips only that attachment.
        /// </summary>
        private string SaveEmbededImages(bool secure, string bodyHtml)
        {
            var newBody = bodyHtml;

            if (!secure)
            {
                if (isEmbededImage)
                {
                    foreach (C_Attachment att in c_AttachmentPanelButtons.c_AttachmentsPanel.Controls)
                    {
                        try
                        {
                            var a = (Attachment)att.Attachment;

                            // A name such as '<img1.png>' becomes _tempPath\img1.png.
                            var fileName = _tempPath + "\\" + a.Name.Trim(new[] { '<', '>' });

                            // A name containing '..' that leads out of the temp folder is skipped
                            // before any directory or file is written.
                            if (!IsInsideFolder(_tempPath, fileName))
                            {
                                continue;
                            }

                            var dir = Path.GetDirectoryName(fileName);

                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }

                            // ShowEmbededImages turned cid:X into _tempPath\X. For names without
                            // subfolders, dir is _tempPath, and this points src at the file saved
                            // under the attachment's name.
                            newBody = newBody.Replace(dir + @"\" + a.ContentId, dir + @"\" + a.Name);

                            att.SaveAttachmentAs(a, fileName, false);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return newBody;
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, which resolves '..'. The trailing separator
        /// on the base stops a sibling such as Temp2 matching Temp, and the length test rejects the
        /// base folder itself. Case is ignored, so C:\T\..\x resolves to C:\x and returns false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var basePath = Path.GetFullPath(baseFolder + "\\");
            var fullPath = Path.GetFullPath(path);

            return fullPath.Length > basePath.Length &&
                   fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fills the header labels from the detail row. Cc and Bcc are hidden, together with their
        /// captions, when they are empty.
        /// </summary>
        private void ShowMessageDetails(DataRow rowDetail)
        {
            labelSubject.Text = C_Functions.GetFieldValueString(rowDetail, "Subject");
            // A single & would be taken by the label as a mnemonic prefix, so it is doubled to
            // appear literally.
            labelSubject.Text = labelSubject.Text.Replace("&", "&&");

            labelFrom.Text = C_Functions.GetFieldValueString(rowDetail, "EmailFrom");

            //to
            var to = C_Functions.GetFieldValueString(rowDetail, "EmailTo");
            // Adds a space after each separator, so 'a@x,b@y' shows as 'a@x, b@y'.
            if (to != null) to = to.Replace(",", ", ").Replace(";", "; ");
            labelTo.Text = to;

            //date
            var date = C_Functions.GetFieldValueString(rowDetail, "DateField");
            var d = (DateTime)DateTime.Now;
            // The date is shown in the current culture's default format, and an unparsable date
            // leaves the label empty.
            if (DateTime.TryParse(date, out d))
            {
                labelDate.Text = d.ToString();
            }
            else
            {
                labelDate.Text = "";
            }

            labelCc.Text = C_Functions.GetFieldValueString(rowDetail, "Cc");
            labelBcc.Text = C_Functions.GetFieldValueString(rowDetail, "Bcc");

            labelCc.Visible = !string.IsNullOrEmpty(labelCc.Text);
            labelCcDescription.Visible = labelCc.Visible;

            labelBcc.Visible = !string.IsNullOrEmpty(labelBcc.Text);
            labelBccDescription.Visible = labelBcc.Visible;
        }

        /// <summary>
        /// Shows BodyHtml in the HTML editor when it is present, otherwise BodyText in the rich
        /// text box. With secure true, the HTML goes through Global_Fun.GetSecureHtml and the
        /// blocked banner shows if anything was flagged. Otherwise cid: images are rewritten to
        /// temp paths and saved. saveFlag with secure false adds P to Stat through AddStat, and
        /// ShowMessageDetails skips sanitizing when Stat contains ,P,.
        /// </summary>
        private void ShowMessageBody(DataRow row, bool secure, bool saveFlag)
        {

            Encoding encoding = Encoding.UTF8;

            string bodyHtml = C_Functions.GetFieldBlobString(row, "BodyHtml", encoding);

            if (!string.IsNullOrEmpty(bodyHtml))
            {
                panelTextMessage.Visible = false;

                if (secure)
                {
                    // foundUnsecureTag reports whether GetSecureHtml flagged content, and it
                    // drives the banner.
                    bodyHtml = Global_Fun.GetSecureHtml(bodyHtml, out foundUnsecureTag);
                    flowLayoutPanelBlocked.Visible = foundUnsecureTag;
                }
                else
                {
                    flowLayoutPanelBlocked.Visible = false;
                    bodyHtml = ShowEmbededImages(bodyHtml);
                    bodyHtml = SaveEmbededImages(false, bodyHtml);
                }

                this.c_HtmlEditor.Visible = true;
                c_HtmlEditor.TextHtml = bodyHtml;

                this.c_HtmlEditor.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);
            }
            else
            {
                this.c_HtmlEditor.Visible = false;

                flowLayoutPanelBlocked.Visible = false;

                var bodyText = C_Functions.GetFieldBlobString(row, "BodyText", encoding);
                richTextBoxMessage.Text = bodyText;

                panelTextMessage.Visible = true;
            }

            if (saveFlag && !secure)
            {
                // Only an Unchanged row is written, and the returned Stat is stored in the row.
                // After this edit the row is Modified, so a repeated call on the same row does not
                // write again.
                switch (row.RowState)
                {
                    case DataRowState.Unchanged:
                        string stat = _data.AddStat("T_Messages", "Stat", "P", "Where id='" + row["Id"] + "'", null);
                        row.BeginEdit();
                        row["Stat"] = stat;
                        row.EndEdit();
                        break;
                }
            }

            panelBodyMain.Visible = true;
        }

        /// <summary>
        /// Rewrites each quoted cid: reference found after a src= into a path under _tempPath. For
        /// example, src="cid:img1" becomes src="C:\Tmp\img1" when _tempPath is C:\Tmp.
        /// isEmbededImage is set when at least one is found, and the loop ends when no further src=
        /// remains.
        /// </summary>
        private string ShowEmbededImages(string bodyHtml)
        {
            int from = 0;
            int pos = 0;

            while (pos >= 0)
            {
                pos = bodyHtml.IndexOf("src=", from, StringComparison.CurrentCultureIgnoreCase);

                if (pos >= 0)
                {
                    int pos1 = bodyHtml.IndexOf("\"cid:", pos, StringComparison.CurrentCultureIgnoreCase);
                    if (pos1 < 0)
                        pos1 = bodyHtml.IndexOf("'cid:", pos, StringComparison.CurrentCultureIgnoreCase);

                    if (pos1 >= 0)
                    {
                        isEmbededImage = true;

                        // Removes the 4 characters 'cid:' just after the quote and inserts the
                        // temp folder plus a backslash in their place.
                        bodyHtml = bodyHtml.Remove(pos1 + 1, 4);
                        bodyHtml = bodyHtml.Insert(pos1 + 1, _tempPath + "\\");

                        from = pos1 + 1;
                    }
                    else
                    {
                        from = pos + 1;
                    }
                }
            }

            return bodyHtml;
        }

        private void webBrowserMessage_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Every navigation other than about:blank is cancelled, so the viewer stays on the
            // loaded message. Links that IsExternalLink accepts are handed to Process.Start
            // instead.
            var s = e.Url.ToString();

            if (s != null && s.ToLower() != "about:blank")
            {
                e.Cancel = true;

                if (HtmlEditorClassLibrary.C_HtmlEditor.IsExternalLink(e.Url))
                    Process.Start(s);
            }
        }

        /// <summary>
        /// Re-renders the current message unsanitized with saveFlag true, which records P in Stat.
        /// It then saves the embedded images again from the editor's HTML and refreshes the
        /// browser.
        /// </summary>
        private void linkLabelEnableBlockedImages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowMessageBody(rowDetail, false, true);

            c_HtmlEditor.TextHtml = SaveEmbededImages(false, c_HtmlEditor.TextHtml);

            c_HtmlEditor.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);
        }

        #endregion

        private void dataGridViewMessages_CurrentCellChanged(object sender, EventArgs e)
        {
            // While synchronising, any cell change clears the remembered synchronized row id.
            if (enableSynchro)
            {
                lastSynchroId = -1;
            }
        }
    }
}
