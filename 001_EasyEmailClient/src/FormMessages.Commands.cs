/*
 * Handles the commands of the message window and works on state that the whole FormMessages class
 * shares. That state includes the database connection sqLite, the messages DataSet dsMessages with
 * its bindingSourceMessages, the grid, the attachment queue and the timers. Folder commands ask
 * for a name or a confirmation and then run through ChangeFolders, which closes the connection and
 * rebuilds the folder tree afterwards. Several commands first test Program.FormBuddies.AppMode and
 * show FormLimitation instead of acting when the edition excludes them. Navigation reads the Flags
 * cells of the grid rows in display order and moves the current cell. The timers hand message
 * details and attachments to the UI one step at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using EasyEmailClient.Properties;
using HtmlEditorClassLibrary;

namespace EasyEmailClient
{
    /// <summary>
    /// Handlers of the message list window: folder commands, context menu, sorting, marking,
    /// moving between messages, timers and window events.
    /// </summary>
    public partial class FormMessages : Form
    {
        #region Folders

        private void toolStripMenuItemCreateFolder_Click(object sender, EventArgs e)
        {
            C_Folder folder = SelectedFolder;
            if (folder == null || SelectedAccount == null)
                return;

            // AskFolderName returns null on Cancel and trimmed text on OK, so a blank name also
            // stops here.
            string name = AskFolderName(toolStripMenuItemCreateFolder.Text, null);
            if (string.IsNullOrEmpty(name))
                return;

            // The new folder is created under the selected one.
            ChangeFolders(() =>
            {
                // POP3 receives the parent folder object and the name. IMAP receives a full path:
                // parent "INBOX", delimiter "/" and name "Work" give "INBOX/Work".
                if (SelectedAccount.ServerTypeIncoming == C_Email.AccountType.POP3)
                    SelectedAccount.Folders.CreateFolderPOP3(sqLite.Connection, SelectedAccount, name, folder);
                else
                    SelectedAccount.Folders.CreateFolderIMAP(sqLite.Connection, SelectedAccount, folder.FullPath + folder.Delimiter + name);
            });
        }

        private void renameFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            C_Folder folder = SelectedFolder;
            if (folder == null || SelectedAccount == null)
                return;

            string name = AskFolderName(renameFolderToolStripMenuItem.Text, folder.ShortNameFriendly);
            if (string.IsNullOrEmpty(name))
                return;

            // Only the last part of the path changes; the folder stays under its parent.
            int index = folder.FullPath.LastIndexOf(folder.Delimiter);
            // Keeps everything up to and including the last delimiter. "INBOX/Old" renamed to
            // "New" gives index 5 and "INBOX/" + "New" = "INBOX/New". A top-level "Old" has index
            // -1 and becomes plain "New".
            string newFullPath = (index >= 0 ? folder.FullPath.Substring(0, index + 1) : string.Empty) + name;
            ChangeFolders(() =>
            {
                if (SelectedAccount.ServerTypeIncoming == C_Email.AccountType.POP3)
                    SelectedAccount.Folders.RenameFolderPOP3(sqLite.Connection, SelectedAccount, folder.FullPath, newFullPath);
                else
                    SelectedAccount.Folders.RenameFolderIMAP(sqLite.Connection, SelectedAccount, folder.FullPath, newFullPath);
            });
        }

        private void toolStripMenuItemRemoveFolder_Click(object sender, EventArgs e)
        {
            C_Folder folder = SelectedFolder;
            if (folder == null || SelectedAccount == null)
                return;

            // Any answer but Yes leaves the folder in place.
            if (MessageBox.Show(string.Format(Resources.DeleteFolder, folder.FullPathFriendly), Resources.DeleteFolderTitle,
                MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            ChangeFolders(() =>
            {
                if (SelectedAccount.ServerTypeIncoming == C_Email.AccountType.POP3)
                {
                    // Local folders are removed only when they are empty.
                    Exception exception = SelectedAccount.Folders.DeleteFolderPOP3(sqLite.Connection, folder, true);
                    // DeleteFolderPOP3 reports its failure as a returned exception instead of
                    // throwing. It is shown here, and ChangeFolders still rebuilds the tree.
                    if (exception != null)
                        MessageBox.Show(exception.Message);
                }
                else
                    SelectedAccount.Folders.DeleteFolderIMAP(sqLite.Connection, SelectedAccount, folder.FullPath);
            });
        }

        /// <summary>
        /// Runs a folder change, shows its error and rebuilds the folder tree.
        /// </summary>
        private void ChangeFolders(Action change)
        {
            // The action runs with the wait cursor, and any exception it throws is shown instead
            // of leaving the handler.
            try
            {
                Cursor = Cursors.WaitCursor;
                change();
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
            finally
            {
                // The finally block closes the connection and restores the cursor even when the
                // change failed.
                CloseConnection();
                Cursor = Cursors.Default;
            }
            // The tree is rebuilt after success or failure, so it reflects what now exists. A
            // failure inside MakeTreeViewFolders is not caught here.
            MakeTreeViewFolders();
        }

        /// <summary>
        /// Asks for a folder name; returns null when cancelled.
        /// </summary>
        private string AskFolderName(string title, string name)
        {
            // The dialog is built in code and disposed with its controls when the using block
            // ends.
            using (Form form = new Form())
            {
                TextBox textBox = new TextBox { Text = name, Bounds = new Rectangle(10, 10, 280, 20) };
                Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(134, 40, 75, 23) };
                Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(215, 40, 75, 23) };
                form.Text = title;
                form.ClientSize = new Size(300, 73);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.Controls.AddRange(new Control[] { textBox, buttonOk, buttonCancel });
                // With AcceptButton and CancelButton set, Enter confirms and Esc cancels without
                // clicking.
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;
                // Trim makes a name of only spaces empty, and the callers treat an empty name like
                // Cancel.
                return form.ShowDialog(this) == DialogResult.OK ? textBox.Text.Trim() : null;
            }
        }

        /// <summary>
        /// Finds, at any depth, the node of the account's folder whose path or attribute is the
        /// given name (e.g. "inbox").
        /// </summary>
        private TreeNode FindFolder(TreeNodeCollection nodes, C_Account account, string folderName)
        {
            foreach (TreeNode node in nodes)
            {
                C_FolderInfo folderInfo = node.Tag as C_FolderInfo;
                // Matches when the full path equals the name ignoring case, or when the folder's
                // attributes contain a backslash plus the name. For example, "inbox" matches an
                // attribute "\Inbox" whatever the folder is called.
                if (folderInfo != null && folderInfo.Account == account && folderInfo.Folder != null &&
                    (string.Equals(folderInfo.Folder.FullPath, folderName, StringComparison.OrdinalIgnoreCase) ||
                     folderInfo.Folder.AttributesStr.ToLower().Contains("\\" + folderName.ToLower())))
                    return node;

                // The search is depth-first and checks a node before its children, so the first
                // match in tree order wins.
                TreeNode found = FindFolder(node.Nodes, account, folderName);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void linkLabelAllBuddies_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clearing the buddy selection removes that filter before the grid is rebound.
            SelectedBuddy = null;
            BindDataGrid(true);
        }

        #endregion

        #region Import / Export

        private void toolStripMenuItemImport_Click(object sender, EventArgs e)
        {
            if (SelectedFolder == null)
                return;

            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // Imports the *.eml files of the chosen directory into the selected folder.
                // Cancelling the dialog returns before the grid is rebound.
                new C_ImportEml(SelectedFolder, dialog.SelectedPath, "*.eml").Import();
            }
            BindDataGrid(true);
        }

        private void exportMessagesFromFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedFolder == null)
                return;

            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ExportMessages(SelectedFolder, dialog.SelectedPath);
            }
        }

        /// <summary>
        /// Writes the stored source of every message of the folder to the directory as .eml files.
        /// </summary>
        private void ExportMessages(C_Folder folder, string path)
        {
            // Any file or subdirectory already in the target directory triggers the question, and
            // only Yes continues.
            if (Directory.GetFileSystemEntries(path).Length > 0 &&
                MessageBox.Show(string.Format(Resources.ExportFolderNotEmpty, path), Resources.Warning, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            int count = 0;
            try
            {
                Cursor = Cursors.WaitCursor;
                DataRowCollection rows = messages.GetFolderMessages(sqLite.Connection, folder, true).Tables[0].Rows;
                toolStripProgressBar.Visible = true;
                foreach (DataRow row in rows)
                {
                    // Rows without stored source bytes are skipped and not counted, so file
                    // numbers stay consecutive. In that case the progress bar ends below its
                    // Maximum.
                    byte[] source = row["Source"] as byte[];
                    if (source == null)
                        continue;
                    count++;
                    // The running count becomes the file number, and a message is written into its
                    // own file.
                    File.WriteAllBytes(Path.Combine(path, ExportFileName(count, C_Functions.GetFieldValueString(row, "Subject"))), source);
                    toolStripStatusLabel.Text = string.Format(Resources.ExportProgress, count, rows.Count);
                    // set on each step: the list's refresh, run by DoEvents, sets its own Maximum
                    toolStripProgressBar.Maximum = rows.Count;
                    toolStripProgressBar.Value = count;
                    // DoEvents repaints the status text and progress bar between files, and it
                    // also processes user input during the loop.
                    Application.DoEvents();
                }
                MessageBox.Show(string.Format(Resources.ExportOk, count, path));
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
            finally
            {
                // The progress bar is hidden and the cursor restored even after a failure part-way
                // through.
                toolStripProgressBar.Visible = false;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// File name of an exported message: its number (keeps names unique and in order) and
        /// its subject without the characters Windows forbids in names, cut to 50 characters.
        /// </summary>
        internal static string ExportFileName(int number, string subject)
        {
            StringBuilder name = new StringBuilder();
            foreach (char c in subject ?? string.Empty)
            {
                // Control characters below 32 and \ / : * ? " < > | each become '_'.
                name.Append(c < 32 || "\\/:*?\"<>|".IndexOf(c) >= 0 ? '_' : c);
            }
            string text = name.ToString().Trim();
            // Trimming again after the cut drops a space left at position 50.
            if (text.Length > 50)
                text = text.Substring(0, 50).Trim();
            // Number 7 with subject "Re: Hi?" gives "00007 Re_ Hi_.eml". A null or empty subject
            // gives "00007.eml". The format pads to at least five digits, so 123456 stays
            // "123456".
            return number.ToString("00000") + (text.Length > 0 ? " " + text : string.Empty) + ".eml";
        }

        #endregion

        #region Context menu and toolbar

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenMessage();
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            OpenMessage();
        }

        private void labelSubject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenMessage();
        }

        private void toolStripMenuItemReplay_Click(object sender, EventArgs e)
        {
            ReplayMessage();
        }

        private void toolStripMenuItemReplayAll_Click(object sender, EventArgs e)
        {
            ReplayAllMessage();
        }

        private void toolStripMenuItemForward_Click(object sender, EventArgs e)
        {
            ForwardMessage();
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            DeleteMessage();
        }

        private void toolStripMenuItemDeleteDb_Click(object sender, EventArgs e)
        {
            DeleteMessageFromDb();
        }

        private void toolStripMenuItemSpam_Click(object sender, EventArgs e)
        {
            MarkAsSpam();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            MarkAsSpam();
        }

        private void MarkAsSpam()
        {
            // The spam folder is found by its "\Spam" attribute, not by its name. The detail view
            // is then synchronised again for the new current row.
            MoveToFolder(C_Messages.FolderFindMode.byAttributes, "\\Spam", C_Filter.TMessageCommand.MoveToFolder);
            enableSynchro = true;
            SynchronizeDetailNew(true);
        }

        private void toolStripMenuItemUnread_Click(object sender, EventArgs e)
        {
            MarkAsUnread();
        }

        private void toolStripMenuItemRead_Click(object sender, EventArgs e)
        {
            MarkAsRead();
        }

        private void toolStripMenuItemStar_Click(object sender, EventArgs e)
        {
            AddStar();
        }

        private void toolStripMenuItemUnstar_Click(object sender, EventArgs e)
        {
            RemoveStar();
        }

        private void toolStripMenuItemMessageSource_Click(object sender, EventArgs e)
        {
            if (dataGridViewMessages.CurrentRow == null)
                return;

            // The grid index is mapped back to the data row, which holds the raw Source bytes.
            DataRow row = GetMessageRow(dataGridViewMessages.CurrentRow.Index);
            byte[] source = row == null ? null : row["Source"] as byte[];
            if (source == null)
                return;

            using (FormTextEditor form = new FormTextEditor())
            {
                form.Text = toolStripMenuItemMessageSource.Text;
                form.textBoxSource.ReadOnly = true;
                // The source is decoded as UTF-8, and byte sequences that are not valid UTF-8 show
                // as replacement characters.
                form.textBoxSource.Text = Encoding.UTF8.GetString(source);
                form.ShowDialog(this);
            }
        }

        private void toolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            PrintMessage();
        }

        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            PrintMessage();
        }

        /// <summary>
        /// Prints the shown message: the HTML body through the editor, a text body page by page.
        /// </summary>
        private void PrintMessage()
        {
            // The Standard edition gets the limitation dialog instead of printing.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                new FormLimitation().ShowDialog();
                return;
            }

            // A hidden text panel means an HTML body is shown, and the editor prints it.
            if (!panelTextMessage.Visible)
            {
                c_HtmlEditor.Print();
                return;
            }

            // The page handler captures rest and shortens it on each page until the text is used
            // up.
            string rest = richTextBoxMessage.Text;
            using (PrintDocument document = new PrintDocument())
            using (PrintDialog dialog = new PrintDialog { Document = document })
            {
                document.PrintPage += (s, pe) =>
                {
                    int chars, lines;
                    // Measures how many characters fit inside the margins. Only that many are
                    // drawn, and the remainder goes on the next page.
                    pe.Graphics.MeasureString(rest, richTextBoxMessage.Font, pe.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
                    pe.Graphics.DrawString(rest.Substring(0, chars), richTextBoxMessage.Font, Brushes.Black, pe.MarginBounds, StringFormat.GenericTypographic);
                    rest = rest.Substring(chars);
                    // Five thousand characters with 2000 fitting on a page leave 3000, so another
                    // page follows. When no character fits, printing stops instead of repeating
                    // empty pages forever.
                    pe.HasMorePages = chars > 0 && rest.Length > 0;
                };
                // Nothing is printed unless the print dialog is confirmed.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    document.Print();
            }
        }

        private void toolStripDropDownButtonMove_Click(object sender, EventArgs e)
        {
            // The Move drop-down shows the limitation dialog only for the Standard edition.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                new FormLimitation().ShowDialog();
            }
        }

        private void toolStripDropDownButtonCopy_Click(object sender, EventArgs e)
        {
            // Copy is open only to the Basic and Manager editions, and every other mode gets the
            // limitation dialog.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Basic | Program.FormBuddies.AppMode == C_Functions.AppMode.Manager)
            {
                return;
            }
            new FormLimitation().ShowDialog();
        }

        private void toolStripDropDownButtonMove_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Each drop-down item's text is a folder's friendly full path, so the target folder is
            // looked up by that path.
            MoveToFolder(C_Messages.FolderFindMode.byFullPathFriendly, e.ClickedItem.Text, C_Filter.TMessageCommand.MoveToFolder);
        }

        private void toolStripDropDownButtonCopy_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            MoveToFolder(C_Messages.FolderFindMode.byFullPathFriendly, e.ClickedItem.Text, C_Filter.TMessageCommand.CopyToFolder);
        }

        private void toolStripStatusLabelAntispam_Click(object sender, EventArgs e)
        {
        }

        private void richTextBoxMessage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri uri;
            // Only absolute URIs that C_HtmlEditor.IsExternalLink accepts are opened, and other
            // link texts are ignored.
            if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri) && C_HtmlEditor.IsExternalLink(uri))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }

        private void linkLabelLicenseExpired_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Failures while reading the status or starting the purchase page are shown, not
                // thrown.
                if (Program.FormBuddies.GetStatValue() != null)
                {
                    Process.Start(Program.FormBuddies.GetStatValue().PurchaseUrl);
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        #endregion

        #region Sort

        private void sortByDateAscendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnDateStr, ListSortDirection.Ascending);
        }

        private void sortByDateDescendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnDateStr, ListSortDirection.Descending);
        }

        private void sortBySubjectAscendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnSubject, ListSortDirection.Ascending);
        }

        private void sortBySubjectDescendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnSubject, ListSortDirection.Descending);
        }

        private void sortByFlagAscendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starred is sorted by its field name directly, without going through a grid column.
            bindingSourceMessages.Sort = "Starred ASC";
        }

        private void sortByFlagDescendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bindingSourceMessages.Sort = "Starred DESC";
        }

        private void sortBySizeAscendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnSize, ListSortDirection.Ascending);
        }

        private void sortBySizeDescendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnSize, ListSortDirection.Descending);
        }

        private void sortByToToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            // The sort menu opens just below the button.
            contextMenuStripGrid.Show(buttonSort, new Point(0, buttonSort.Height));
        }

        /// <summary>
        /// Orders the list by the column's field of the messages table through the binding source
        /// (Mono's grid does not sort on its hidden columns, and Mono's binding source takes a
        /// field's name only as the table spells it).
        /// </summary>
        private void SortMessages(DataGridViewColumn column, ListSortDirection direction)
        {
            // Looking the column up by DataPropertyName in the table's Columns also accepts a
            // differently cased name. ColumnName then returns the table's own spelling for the
            // Sort string.
            string field = dsMessages.Tables["T_Messages"].Columns[column.DataPropertyName].ColumnName;
            bindingSourceMessages.Sort = field + (direction == ListSortDirection.Ascending ? " ASC" : " DESC");
        }

        #endregion

        #region Mark

        private void comboBoxMark_SelectedIndexChanged(object sender, EventArgs e)
        {
            int choice = comboBoxMark.SelectedIndex;
            // Index 0 is the caption item, so it does nothing, and nothing happens while no
            // messages are loaded.
            if (choice <= 0 || dsMessages == null || dsMessages.Tables.Count == 0)
                return;

            foreach (DataRow row in dsMessages.Tables[0].Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    // Mark is stored as the text "True" or "False", and an attachment is
                    // recognised by IsAttachment reading "1".
                    row["Mark"] = MarkValue(choice, C_Functions.GetFieldValueString(row, "Flags"),
                        row["IsAttachment"].ToString() == "1", GetBoolValue(row["Mark"])).ToString();
                }
            }
            // Back to the caption item, so the same choice can be made again.
            comboBoxMark.SelectedIndex = 0;
        }

        /// <summary>
        /// New mark of a row for the mark combo item: 1 all, 2 none, 3 read, 4 unread, 5 starred,
        /// 6 not starred, 7 with attachment, 8 invert; 0 (the caption) keeps the mark.
        /// </summary>
        internal static bool MarkValue(int choice, string flags, bool hasAttachment, bool marked)
        {
            // The row's Flags text is parsed once, and its Seen and Flagged values answer choices
            // 3 to 6.
            C_Email.C_Flags f = new C_Email.C_Flags(flags);
            switch (choice)
            {
                case 1: return true;
                case 2: return false;
                case 3: return f.Seen;
                case 4: return !f.Seen;
                case 5: return f.Flagged;
                case 6: return !f.Flagged;
                case 7: return hasAttachment;
                case 8: return !marked;
                default: return marked;
            }
        }

        /// <summary>
        /// Value of a Mark cell (a bool, "True"/"False" text, or empty) as a bool.
        /// </summary>
        internal static bool GetBoolValue(object value)
        {
            bool result;
            // "True" and "true" give true, because TryParse ignores case. Null, DBNull (whose text
            // is empty) and any other text give false.
            return value != null && bool.TryParse(value.ToString(), out result) && result;
        }

        private void dataGridViewMessages_KeyDown(object sender, KeyEventArgs e)
        {
            // Remembers whether Ctrl is held while a key goes down or up on the grid.
            _gridCtrlPressed = e.Control;
        }

        private void dataGridViewMessages_KeyUp(object sender, KeyEventArgs e)
        {
            _gridCtrlPressed = e.Control;
        }

        private void dataGridViewMessages_MouseDown(object sender, MouseEventArgs e)
        {
            // With Shift the row current before the click starts the range marked in
            // dataGridViewMessages_CellContentClick.
            _gridCtrlPressed = (ModifierKeys & Keys.Control) == Keys.Control;
            // Without Shift, _rowFrom is null, so no range is marked.
            _rowFrom = (ModifierKeys & Keys.Shift) == Keys.Shift ? dataGridViewMessages.CurrentRow : null;
        }

        #endregion

        #region Previous / next

        /// <summary>
        /// Selects the previous message of the list.
        /// </summary>
        public void PrevMessage()
        {
            // The predicate accepts every row, so this just takes the neighbour above.
            SelectMessageRow(FindMessageRow(GetRowsFlags(), CurrentRowIndex(), -1, f => true));
        }

        /// <summary>
        /// Selects the next message of the list.
        /// </summary>
        public void NextMessage()
        {
            SelectMessageRow(FindMessageRow(GetRowsFlags(), CurrentRowIndex(), 1, f => true));
        }

        /// <summary>
        /// Selects the nearest unread message above the current one.
        /// </summary>
        public void PrevUnread()
        {
            // Only rows whose flags lack Seen are accepted.
            SelectMessageRow(FindMessageRow(GetRowsFlags(), CurrentRowIndex(), -1, f => !f.Seen));
        }

        /// <summary>
        /// Selects the nearest unread message below the current one.
        /// </summary>
        public void NextUnread()
        {
            SelectMessageRow(FindMessageRow(GetRowsFlags(), CurrentRowIndex(), 1, f => !f.Seen));
        }

        private void toolStripButtonPrevMessage_Click(object sender, EventArgs e)
        {
            PrevMessage();
        }

        private void toolStripButtonNextMessage_Click(object sender, EventArgs e)
        {
            NextMessage();
        }

        private void toolStripButtonPrevUnread_Click(object sender, EventArgs e)
        {
            PrevUnread();
        }

        private void toolStripButtonNextUnread_Click(object sender, EventArgs e)
        {
            NextUnread();
        }

        private void toolStripButtonPrevStared_Click(object sender, EventArgs e)
        {
            // Starred navigation accepts only rows whose flags contain Flagged.
            SelectMessageRow(FindMessageRow(GetRowsFlags(), CurrentRowIndex(), -1, f => f.Flagged));
        }

        private void toolStripButtonNextStared_Click(object sender, EventArgs e)
        {
            SelectMessageRow(FindMessageRow(GetRowsFlags(), CurrentRowIndex(), 1, f => f.Flagged));
        }

        private void toolStripButtonPrevUnread_TextChanged(object sender, EventArgs e)
        {
        }

        private void toolStripSenior_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
        }

        /// <summary>
        /// Index of the first row after current in the step direction (1 or -1) whose flags
        /// match; -1 when none. No flags count as unread.
        /// </summary>
        internal static int FindMessageRow(IList<string> rowsFlags, int current, int step, Predicate<C_Email.C_Flags> match)
        {
            // From current 3 with step -1 the loop checks rows 2, 1 and 0. From -1 (no current
            // row) with step 1 it starts at row 0, and with step -1 it checks nothing.
            for (int i = current + step; i >= 0 && i < rowsFlags.Count; i += step)
            {
                if (match(new C_Email.C_Flags(rowsFlags[i])))
                    return i;
            }
            return -1;
        }

        private List<string> GetRowsFlags()
        {
            List<string> flags = new List<string>();
            foreach (DataGridViewRow row in dataGridViewMessages.Rows)
            {
                object value = row.Cells[ColumnFlags.Name].Value;
                // Empty cells and DBNull become null, and the indexes match the grid's display
                // order.
                flags.Add(value == null || value == DBNull.Value ? null : value.ToString());
            }
            return flags;
        }

        private int CurrentRowIndex()
        {
            return dataGridViewMessages.CurrentRow != null ? dataGridViewMessages.CurrentRow.Index : -1;
        }

        private void SelectMessageRow(int rowIndex)
        {
            // The -1 that FindMessageRow returns when nothing matches leaves the selection
            // unchanged.
            if (rowIndex >= 0 && rowIndex < dataGridViewMessages.Rows.Count)
            {
                // Setting CurrentCell moves the grid's current row, which starts the usual
                // row-change handling.
                dataGridViewMessages.CurrentCell = dataGridViewMessages.Rows[rowIndex].Cells[autoSelectColumnIndex];
            }
        }

        #endregion

        #region Grid and layout events

        private void dataGridViewMessages_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridViewMessages_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        private void dataGridViewMessages_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
        }

        private void dataGridViewMessages_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
        }

        private void dataGridViewMessages_Sorted(object sender, EventArgs e)
        {
        }

        private void splitContainerGrid_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        private void c_HtmlEditor_DocumentCompleted(object sender, EventArgs e)
        {
        }

        private void c_HtmlEditor_Click(object sender, EventArgs e)
        {
        }

        private void flowLayoutPanelDetail_SizeChanged(object sender, EventArgs e)
        {
        }

        private void flowLayoutPanelSubject_SizeChanged(object sender, EventArgs e)
        {
        }

        private void flowLayoutPanelSubject_Resize(object sender, EventArgs e)
        {
        }

        private void labelSubject_TextChanged(object sender, EventArgs e)
        {
        }

        private void backgroundWorkerSearch_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            toolStripProgressBarSearch.Visible = true;
            // The percentage is capped at the bar's Maximum, because a larger Value would throw.
            toolStripProgressBarSearch.Value = Math.Min(e.ProgressPercentage, toolStripProgressBarSearch.Maximum);
        }

        #endregion

        #region Attachments

        private void c_AttachmentPanelButtons_BeforeSave(object sender, C_AttachmentPanelButtons.BeforeSaveAttachmentEventArgs e)
        {
            // In the Standard edition the save is cancelled and the limitation dialog shown
            // instead.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                e.Cancel = true;
                new FormLimitation().ShowDialog();
            }
        }

        private void c_AttachmentPanelButtons_BeforeShow(object sender, C_AttachmentsPanel.BeforeShowAttachmentEventArgs e)
        {
            // Opening an attachment is blocked the same way in the Standard edition.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                e.Cancel = true;
                new FormLimitation().ShowDialog();
            }
        }

        #endregion

        #region Timers

        private void timerShowMessageDetails_Tick(object sender, EventArgs e)
        {
            // ShowDetailsNew restarts this timer on every row change, so only the message
            // selected last is loaded.
            timerShowMessageDetails.Enabled = false;
            try
            {
                // Errors while loading the details are shown here, so they do not escape the timer
                // tick.
                ShowMessageDetails(CurrentGuid);
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        private void timerAttachmentsDequeue_Tick(object sender, EventArgs e)
        {
            // One attachment per tick keeps the window responsive while they are added.
            C_AttachmentsPanel panel = c_AttachmentPanelButtons.c_AttachmentsPanel;
            // Each tick adds at most one queued attachment to the panel.
            if (_attachmentQueue.Count > 0)
            {
                panel.AddFromAttachment(_attachmentQueue.Dequeue(), panel.Preview);
            }
            // This is checked again after the dequeue, so the tick that empties the queue also
            // stops the timer. The buttons are shown only if the panel now holds controls.
            if (_attachmentQueue.Count == 0)
            {
                timerAttachmentsDequeue.Enabled = false;
                c_AttachmentPanelButtons.Visible = panel.Controls.Count > 0;
                c_AttachmentPanelButtons.Enabled = true;
            }
        }

        private void timerShowAccountStatus_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first, so the status is shown only once per start.
            timerShowAccountStatus.Enabled = false;
            ShowAccountStatus();
        }

        #endregion

        #region Window

        private void FormMessages_Shown(object sender, EventArgs e)
        {
            // The folder tree is built after the window is first shown, not while it is
            // constructed.
            MakeTreeViewFolders();
        }

        private void FormMessages_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The window's temporary directory is deleted on close, and the window position is
            // stored only when _saveLocation is set.
            C_Functions.DeleteDirectory(_tempPath);
            if (_saveLocation)
            {
                C_Functions.SaveControlPosition(this);
            }
        }

        private void FormMessages_Activated(object sender, EventArgs e)
        {
        }

        private void FormMessages_Deactivate(object sender, EventArgs e)
        {
        }

        private void FormMessages_Enter(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
