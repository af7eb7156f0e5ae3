/*
 * Handles the message grid's flag changes (read, unread, star), moving, copying and deleting
 * messages, and the background run that sends queued flag changes to the server. UpdateFlags
 * rewrites each affected row's Flags locally. It then queues a C_UpdateFlag, either into
 * UpdateFlagsQueue or, while the worker is busy, into UpdateFlagsQueueTimer. timerMessages_Tick
 * moves the deferred entries into the main queue and starts backgroundWorkerMessages. DoWork then
 * batches consecutive entries into one server call per group. StartMessagesUpdate and
 * EndMessagesUpdate bracket each operation through MessagesAreUpdated, which FormClosing waits on.
 * Entering a row fills the Move and Copy menus and can arm the auto-read timer.
 */
using static EasyEmailClient.C_Email;
using C_UsLibPublic;
using EasyEmailClient.Properties;
using LumiSoft;
using LumiSoft.Net.IMAP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using System.Web;

namespace EasyEmailClient
{
    public partial class FormMessages : Form
    {

        /// <summary>
        /// Changes the flags of the marked rows, or of the current row alone when onlyCurrentRow is
        /// set or no row is marked. Each row whose flags really change gets its Flags column
        /// rewritten and an update queued for the server. The dataGridView parameter is never read;
        /// the method always works on dataGridViewMessages.
        /// </summary>
        public void UpdateFlags(C_Email.C_Flags newFlags, IMAP_Flags_SetType setType, DataGridView dataGridView, bool onlyCurrentRow)
        {
            try
            {
                if (this.IsDisposed)
                    return;
                // While this is false, dataGridViewMessages_RowEnter does not arm the auto-read
                // timer, so moving rows around here cannot mark another message read; the finally
                // block turns it back on.
                enableReadFlag = false;

                // Captured before AcceptChanges and DoEvents run, so the single-row fallback below
                // uses the row that was current when the call began.
                DataRowView dataRowViewCheckedRow = null;
                if (dataGridViewMessages.Rows.Count > 0)
                {
                    StartMessagesUpdate();
                    this.statusStrip.Update();


                    if (dataGridViewMessages.CurrentRow != null)
                        dataRowViewCheckedRow = dataGridViewMessages.CurrentRow.DataBoundItem as DataRowView;
                    // Remembers the grid position keyed on ColumnId so it can be restored after
                    // AcceptChanges and Merge have rebuilt the rows.
                    C_Functions.C_GridPosition gridPositionCurrent = new C_Functions.C_GridPosition(dataGridViewMessages, "ColumnId", 1);

                    DataRowView dataRowView = null;
                    if (dataGridViewMessages.CurrentRow != null)
                        dataRowView = dataGridViewMessages.CurrentRow.DataBoundItem as DataRowView;
                    else
                        dataRowView = dataGridViewMessages.Rows[0].DataBoundItem as DataRowView;

                    if (dataRowView != null)
                    {
                        dataGridViewMessages.SuspendLayout();
                        DataRow rowCurrent = dataRowView.Row;
                        // enableSynchro stays off while pending edits are committed and queued UI
                        // events run, then is set again.
                        enableSynchro = false;
                        rowCurrent.Table.AcceptChanges();// This operation save the current change work in progress
                        System.Windows.Forms.Application.DoEvents();
                        enableSynchro = true;
                        // DoEvents can run any handler of this form, including the close, so the
                        // disposed check is repeated before the grid is touched again.
                        if (this.IsDisposed)
                            return;




                        gridPositionCurrent.LoadGridPosition(true);
                        DataRow[] selectedRows = null;
                        DataTable selectedRowsTable = null;
                        // In marked-row mode the work is done on a copy of the table. Select
                        // returns copy rows ordered by server, login and folder, so consecutive
                        // queue entries share a folder and the worker can batch them into fewer
                        // server calls.
                        if (!onlyCurrentRow)
                        {

                            selectedRowsTable = rowCurrent.Table.Copy();
                            selectedRows = selectedRowsTable.Select("Mark='True'", "ServerIncoming,LoginName,FolderId");
                        }
                        // Fallback to one row. After it, onlyCurrentRow is true, so the rows
                        // edited are live table rows and the Merge further down is skipped.
                        if (onlyCurrentRow || selectedRows == null || selectedRows.Length == 0)	// No Selected Row, read only the current row
                        {

                            if (dataGridViewMessages.CurrentRow != null)
                            {
                                selectedRows = new DataRow[1] { dataRowViewCheckedRow.Row };
                                onlyCurrentRow = true;
                            }
                        }
                        int valueProgress;
                        valueProgress = 0;
                        try
                        {
                            if (!this.IsDisposed)
                            {
                                // The bar counts rows, so its Maximum equals the number of rows to
                                // process.
                                toolStripProgressBar.Maximum = selectedRows.Length;
                                toolStripProgressBar.Value = valueProgress;
                                toolStripProgressBar.Invalidate();
                                toolStripProgressBar.Visible = true;
                            }
                        }
                        catch
                        {
                        }
                        C_Email email = new C_Email();

                        if (selectedRows != null)
                            foreach (DataRow messageRow in selectedRows)
                            {
                                if (this.IsDisposed)
                                    return;

                                this.Cursor = Cursors.WaitCursor;

                                // The folder row and the account are looked up from each row's
                                // ServerIncoming and LoginName. If no account matches, a message
                                // box names them and the row is skipped.
                                DataRow folderRow = messages.FindFolderRow(sqLite.Connection, messageRow);

                                C_Account account = Program.FormSettings.Accounts.FindAccount(C_Functions.GetFieldValueString(messageRow, "ServerIncoming"), C_Functions.GetFieldValueString(messageRow, "LoginName"));
                                if (account != null)
                                {
                                    C_Folder folder = C_Messages.FolderFromFolderRow(account, null, folderRow);
                                    string mUid = C_Functions.GetFieldValueString(messageRow, "MessageUid");
                                    string flags = C_Functions.GetFieldValueString(messageRow, "Flags");
                                    // A null Flags value becomes empty so the Contains tests below
                                    // work; the message then counts as having no flags.
                                    if (flags == null)
                                        flags = string.Empty;
                                    C_Flags oldFlags = new C_Flags(flags);
                                    bool hasCommitted = false;
                                    string newMessageFlags = string.Empty;

                                    C_Email.C_Flags newFlagstoStore = new C_Email.C_Flags(flags);
                                    // Add and Replace both only add the requested flags that are
                                    // missing, keeping the others. For example, with row flags
                                    // "\Flagged" and request "\Seen", \Seen is added and
                                    // hasCommitted turns true. Contains is a plain substring test
                                    // on the raw string.
                                    if (setType == IMAP_Flags_SetType.Add || setType == IMAP_Flags_SetType.Replace)
                                    {

                                        foreach (string flag in newFlags.Flags)
                                        {
                                            if (!flags.Contains(flag))
                                            {
                                                newFlagstoStore.Add(flag);
                                                hasCommitted = true;
                                            }
                                        }
                                        newMessageFlags = newFlagstoStore.ToString();
                                    }
                                    else
                                    {
                                        // Remove drops each requested flag the string contains. If
                                        // none is present, hasCommitted stays false and nothing is
                                        // sent to the server.
                                        foreach (string flag in newFlags.Flags)
                                        {
                                            if (flags.Contains(flag))
                                            {
                                                newFlagstoStore.Remove(flag);
                                                hasCommitted = true;
                                            }
                                        }
                                        newMessageFlags = newFlagstoStore.ToString();
                                    }
                                    
                                    // The queued C_UpdateFlag carries the requested flags and set
                                    // type, not the merged flag string, so the server gets the
                                    // same change that was applied locally.
                                    if (hasCommitted)
                                    {
                                        C_UpdateFlag updateFlag = null;
                                        updateFlag = new C_UpdateFlag(folder, mUid, setType, newFlags.ToString());
                                        // DoWork holds the lock on UpdateFlagsQueue for its whole
                                        // run, so entries go there only while the worker is idle.
                                        // Otherwise they wait in UpdateFlagsQueueTimer, and
                                        // timerMessages_Tick moves them across once the worker has
                                        // stopped.
                                        if (!backgroundWorkerMessages.IsBusy)
                                            lock (messages.UpdateFlagsQueue)
                                            {
                                                messages.UpdateFlagsQueue.Enqueue(updateFlag);
                                                timerMessages.Enabled = true;
                                            }
                                        else
                                        {
                                            messages.UpdateFlagsQueueTimer.Enqueue(updateFlag);
                                            timerMessages.Enabled = true;
                                        }
                                        // For POP3 accounts the flag change is also applied
                                        // through messages.UpdateMessageFlags, as the existing
                                        // note says.
                                        if (folder.Account.ServerTypeIncoming == C_Email.AccountType.POP3)	  // This acts for Local folder
                                            messages.UpdateMessageFlags(updateFlag);
                                    }
                                    try
                                    {
                                        // A deleted row cannot be written, so it is skipped. Any
                                        // other failure while writing is swallowed, leaving the
                                        // row's flags as they were.
                                        if (messageRow.RowState != DataRowState.Deleted)
                                        {
                                                messageRow.BeginEdit();
                                                messageRow["Flags"] = newMessageFlags;
                                                // Runs after the new Flags value is in place, so the
                                                // row's icon is chosen from the four image arrays
                                                // using the updated flags.
                                                SetFlagImage(messageRow, bytesOpen, bytesOpenStar, bytesClosed, bytesClosedStar);
                                                messageRow.EndEdit();
                                        
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    enableSynchro = true;
                                    valueProgress++;
                                    try
                                    {
                                        toolStripProgressBar.Maximum = selectedRows.Length;
                                        toolStripProgressBar.Value = valueProgress;
                                        toolStripProgressBar.Invalidate();
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    catch
                                    {
                                    }

                                }
                                else
                                    MessageBox.Show(string.Format(C_Localization.GetResouceString("AccountNotFound"), C_Functions.GetFieldValueString(messageRow, "ServerIncoming") + " / " + C_Functions.GetFieldValueString(messageRow, "LoginName")));

                                // Runs after every row, so the worker may start after the first
                                // row. Later rows then go to the deferred queue while it is busy.
                                // If the worker cannot start, the timer stays on to retry.
                                if (messages.UpdateFlagsQueue.Count > 0)
                                {
                                    if (!backgroundWorkerMessages.IsBusy)
                                    {
                                        toolStripStatusLabelError.Text = "";
                                        backgroundWorkerMessages.RunWorkerAsync();
                                    }
                                    else
                                        timerMessages.Enabled = true;
                                }
                                else
                                    timerMessages.Enabled = true;
                                // Merges the whole copy table, with its edited rows, back into the
                                // bound table. The grid position is saved and restored around the
                                // merge so the selection does not jump.
                                if (!onlyCurrentRow)
                                {
                                    enableSynchro = false;
                                    C_Functions.C_GridPosition gridPosition = new C_Functions.C_GridPosition(dataGridViewMessages, "ColumnId", 1);
                                    rowCurrent.Table.Merge(selectedRowsTable);
                                    gridPosition.LoadGridPosition(true);
                                    enableSynchro = true;
                                }
                                dataGridViewMessages.ResumeLayout();
                            }

                    }
                    // Restores the position captured on entry once all rows are done.
                    gridPositionCurrent.LoadGridPosition(true);
                    enableSynchro = true;
                    this.Cursor = Cursors.Default;
                }
            }
            catch(Exception ex)
            {
                // showExeption is cleared when the user confirms closing during an update, so
                // errors raised while shutting down stay silent.
                if (showExeption)
                    C_Exception.ShowException(ex);
            }
            finally
            {
                enableReadFlag = true;
            }
        }

        /// <summary>
        /// Moves or copies the marked rows, or the current row, to the folder located by
        /// folderFindMode and findText. A null findText returns at once, but the finally block
        /// still calls EndMessagesUpdate.
        /// </summary>
        public void MoveToFolder(C_Messages.FolderFindMode folderFindMode, string findText, C_Filter.TMessageCommand messageCommand)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                if (findText == null)
                    return;
				
                if (dataGridViewMessages.Rows.Count > 0)
                {
                    StartMessagesUpdate();
                    

                    Application.DoEvents();
                    DataRowView dataRowView = dataGridViewMessages.Rows[0].DataBoundItem as DataRowView;
                    if (dataRowView != null)
                    {
                        DataRow rowCurrent = dataRowView.Row; // This is a firt row
                        DataTable messagesTable = rowCurrent.Table;
                        // After AcceptChanges every row is Unchanged, so a later row.Delete in
                        // MoveMessagesToFolder marks the row deleted instead of removing an added
                        // row outright.
                        messagesTable.AcceptChanges();// This operation save the current change work in progress
                        enableSynchro = true;
                        // Mark is compared as the string "True", which matches the bool.ToString
                        // value that checkBoxAll_CheckedChanged writes.
                        DataRow[] selectedRows = messagesTable.Select("Mark='True'");


                        if (selectedRows == null || selectedRows.Length == 0)	// No Selected Row, read only the current row
                        {
                            if (dataGridViewMessages.CurrentRow != null)
                            {
                                DataRowView rowV = dataGridViewMessages.CurrentRow.DataBoundItem as DataRowView;
                                selectedRows = new DataRow[1] { rowV.Row };
                            }
                        }
                        try
                        {
                            toolStripProgressBar.Maximum = selectedRows.Length;
                            toolStripProgressBar.Value = 0;
                            toolStripProgressBar.Invalidate();
                            toolStripProgressBar.Visible = true;
                            System.Windows.Forms.Application.DoEvents();
                        }
                        catch
                        {
                        }

                        // A move goes through MoveMessagesToFolder, which updates local rows and
                        // fills MoveMessagesQueue. A copy only enqueues. Any other command does
                        // neither, and MoveMessagesOnServer then processes whatever is already
                        // queued.
                        switch (messageCommand)
                        {
                            case C_Filter.TMessageCommand.MoveToFolder:
                                MoveMessagesToFolder(selectedRows, folderFindMode, findText);
                                break;
                            case C_Filter.TMessageCommand.CopyToFolder:
                                messages.CopyMessagesToFolderEnqueue(selectedRows, folderFindMode, findText, messages.MoveMessagesQueue);
                                break;
                        }
                        try
                        {
                            toolStripProgressBar.Maximum = selectedRows.Length;
                            toolStripProgressBar.Value = selectedRows.Length;
                            toolStripProgressBar.Invalidate();
                            System.Windows.Forms.Application.DoEvents();
                        }
                        catch
                        {
                        }

                        // Sends the queued moves and copies to the server after all local work and
                        // the progress bar are finished.
                        messages.MoveMessagesOnServer(messages.MoveMessagesQueue);
                        this.Cursor = Cursors.Default;
                        try
                        {
                            toolStripProgressBar.Visible = false;
                        }
                        catch
                        {
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
            finally
            {
                EndMessagesUpdate();
            }
        }

        /// <summary>
        /// For each row still attached to a table, resolves the source folder and the destination,
        /// then deletes or moves the message locally. Successful rows leave the grid, and a
        /// C_MoveMessage is queued for the server.
        /// </summary>
        private void MoveMessagesToFolder(DataRow[] rows, C_Messages.FolderFindMode folderFindMode, string findText)
        {
            // The answer is kept for the whole loop, so the delete confirmation appears at most
            // once per call. Cancel ends the loop, and No skips every later trash-to-trash row.
            DialogResult resultq = DialogResult.None;
            try
            {
                toolStripProgressBar.Maximum = rows.Length;
            }
            catch
            {
            }
            int messageCount = 0;
            foreach (DataRow row in rows)
            {
                if (row.RowState != DataRowState.Detached)
                {

                    DataRow folderRow = messages.FindFolderRow(sqLite.Connection, row);
                    C_Account account = Program.FormSettings.Accounts.FindAccount(C_Functions.GetFieldValueString(row, "ServerIncoming"), C_Functions.GetFieldValueString(row, "LoginName"));
                    C_Folder folderSource = C_Messages.FolderFromFolderRow(account, null, folderRow);
                   
                    C_Folder folderDest = null;
                    // The FolderId and FullPathFriendly modes build a filter with single quotes
                    // doubled; for example, Bob's becomes 'Bob''s'. FullPathFriendly is compared
                    // in lower case. byAttributes passes findText, such as "\Trash", to
                    // GetSpecialFolder.
                    if (folderFindMode == C_Messages.FolderFindMode.byFoderId)
                        folderDest = messages.GetFolder(folderSource.Account, " FolderId = '" + findText.Replace("'", "''") + "' ");
                    if (folderFindMode == C_Messages.FolderFindMode.byAttributes)
                        folderDest = messages.GetSpecialFolder(folderSource.Account,findText);	// Trash
                    if (folderFindMode == C_Messages.FolderFindMode.byFullPathFriendly)
                        folderDest = messages.GetFolder(folderSource.Account, " lower(FullPathFriendly) = '" + findText.ToLower().Replace("'", "''") + "' ");
                    if (folderDest != null)
                    {
                        bool sourceFolderIsTrash = folderSource.FolderAttribute == C_Folder.TFolderAttribute.Trash;
                        bool destFolderIsTrash = folderDest.FolderAttribute == C_Folder.TFolderAttribute.Trash;
                        if (sourceFolderIsTrash && destFolderIsTrash)   // Ask the user
                        {
                            if (resultq == DialogResult.None)
                                resultq = MessageBox.Show(Resources.ConfirmMessagesDelete, Resources.TitleMessagesDelete, MessageBoxButtons.YesNoCancel);
                            if (resultq == DialogResult.Cancel)
                                break;
                            if (resultq != DialogResult.Yes)
                                continue;
                        }
                        try
                        {
                            string uid = C_Functions.GetFieldValueString(row, "MessageUid");
                            int id = 0;
                            // Trash to trash deletes the message. Otherwise it is moved, and a
                            // null uid or a failed move falls back to DeleteMessage.
                            if (sourceFolderIsTrash && destFolderIsTrash != false)
                                id = messages.DeleteMessage(folderSource, uid);
                            else
                            {
                                try
                                {
                                    if (uid != null)
                                        id = messages.MoveToFolder(folderSource, uid, folderDest);
                                    else
                                        id = messages.DeleteMessage(folderSource, uid);
                                }
                                catch
                                {
                                    id = messages.DeleteMessage(folderSource, uid);
                                }
                            }
                            // A positive id counts as success, and only then is the row deleted
                            // from the grid's table.
                            if (id > 0)
                            {
                                try
                                {
                                    row.Delete();
                                    this.enableSynchro = true;
                                  
                                }
                                finally
                                {
                                    this.enableSynchro = true;
                                }
                            }
                            // The server move is queued unless the source is a trash folder on a
                            // non-IMAP account.
                            if ( (!sourceFolderIsTrash) || (folderSource.Account.ServerTypeIncoming == AccountType.IMAP))	// No required for local
                            {
                                string flags = C_Functions.GetFieldValueString(row, "Flags");
                                C_MoveMessage moveMessage = new C_MoveMessage(folderSource, folderDest, uid, true, flags);
                                messages.MoveMessagesQueue.Enqueue(moveMessage);
                            }

                        }
                        catch
                        {
                        }

                    }
                    else
                        throw new Exception(Resources.TrashNotFound);
                    // Rows skipped by continue do not reach this counter, so the bar can stop
                    // short of its Maximum.
                    messageCount ++;
                    try
                    {
                        toolStripProgressBar.Value = messageCount;
                        toolStripProgressBar.Invalidate();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch
                    {
                    }
                }
            }
            // When no rows remain, the message body panel is hidden so it does not show a message
            // that has left the grid.
            if (dataGridViewMessages.Rows.Count <= 0)
                    panelBodyMain.Visible = false;
            EndMessagesUpdate();
           
        }

        #region Datagridview

        /// <summary>
        /// MessagesAreUpdated is set only once. A second caller just re-enables timerMessages,
        /// whose tick calls EndMessagesUpdate once both queues are empty.
        /// </summary>
        private void StartMessagesUpdate()
        {
            if (!MessagesAreUpdated)
            {

                MessagesAreUpdated = true;
                Cursor = Cursors.WaitCursor;
                toolStripProgressBar.Visible = true;
                toolStripStatusLabel.Text = Resources.StringUpdateMessages;
            }
            else
                timerMessages.Enabled = true;
        }

        private void dataGridViewMessages_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Commits the checkbox cell as soon as it turns dirty, so the Mark value reaches the
        /// DataRow before any Select on Mark runs.
        /// </summary>
        private void dataGridViewMessages_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            dataGridViewMessages.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// A checked toolbar button is painted orange, and an unchecked one goes back to the system
        /// Control colour.
        /// </summary>
        private void toolStripButtonFlag_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button.Checked)
            {
                button.BackColor = Color.Orange;
            }
            else
            {
                button.BackColor = Color.FromName("Control");
            }
            button.Invalidate();
        }

        private void toolStripButtonRead_Click(object sender, EventArgs e)
        {
            MarkAsRead();
        }
        /// <summary>
        /// In Standard mode only the limitation dialog appears. Otherwise lastReadId is reset to -1
        /// and \Seen is added to the marked rows.
        /// </summary>
        private void MarkAsRead()
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation form = new FormLimitation();
                form.ShowDialog();
                return;
            }
            lastReadId = -1;
            C_Flags flags = new C_Flags("\\Seen");
            IMAP_Flags_SetType ag = IMAP_Flags_SetType.Add;
            UpdateFlags(flags, ag, dataGridViewMessages,false);
        }

        private void toolStripButtonUnread_Click(object sender, EventArgs e)
        {
            MarkAsUnread();
        }

        /// <summary>
        /// Same path as MarkAsRead, but removes \Seen from the marked rows.
        /// </summary>
        private void MarkAsUnread()
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation form = new FormLimitation();
                form.ShowDialog();
                return;
            }
            lastReadId = -1;
            C_Flags flags = new C_Flags("\\Seen");
            IMAP_Flags_SetType ag = IMAP_Flags_SetType.Remove;
            UpdateFlags(flags, ag, dataGridViewMessages,false);
        }

        /// <summary>
        /// Acts only when the attachment worker is idle. It stops the timer and loads attachments
        /// only if the current row's Id differs from lastSynchroId, so the same message is not
        /// loaded twice. While the worker is busy the timer keeps ticking.
        /// </summary>
        private void timerAttachments_Tick(object sender, EventArgs e)
        {
            if (!backgroundWorkerAttachment.IsBusy)
            {
                timerAttachments.Enabled = false;
                if (lastSynchroId != (int)dataGridViewMessages.CurrentRow.Cells["ColumnId"].Value)
                {
                    lastSynchroId = (int)dataGridViewMessages.CurrentRow.Cells["ColumnId"].Value;
                    AttachmentsRunWorkerAsyn();
                }
            }
        }

        /// <summary>
        /// Sets Mark on rows whose Flags do not match the LIKE pattern '%seen%', so the header
        /// checkbox selects unread rows. Re-assigning DataSource rebinds the grid to show the new
        /// values.
        /// </summary>
        private void checkBoxAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dsMessages != null && dsMessages.Tables.Count > 0)
                {
                    DataTable messages = dsMessages.Tables[0];
                    DataRow[] rows = messages.Select("Flags not like '%seen%'");
                    foreach (DataRow row in rows)
                    {
                        row["Mark"] = checkBoxAll.Checked.ToString();
                    }
                }
                bindingSourceMessages.DataSource = dsMessages;
            }
            catch
            {
            }
        }

        #endregion
        #region IMAP Updateflags Backgrounddworker


        /// <summary>
        /// Holds the UpdateFlagsQueue lock for the whole drain. Consecutive entries with the same
        /// domain, login, folder id, set type and flags string are joined into one uid list, sent
        /// when the key changes and once at the end. For example, uids 5 and 6 in folder A, then 9
        /// in folder B, give two calls: "5,6," and "9,".
        /// </summary>
        private void backgroundWorkerMessages_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = null;

            try
            {
                Thread.CurrentThread.Priority = ThreadPriority.Highest;
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;
                lock (messages.UpdateFlagsQueue)
                {
                    int counter = 0;
                    int totalCounter = messages.UpdateFlagsQueue.Count;
                    if (messages.UpdateFlagsQueue.Count > 0)
                        backgroundWorkerMessages.ReportProgress(counter, new MessageProgress(totalCounter));
                    C_UpdateFlag updateFlagPrevious = null;
                    string mUids = string.Empty;
                    while (messages.UpdateFlagsQueue.Count > 0)
                    {
                        // Cancellation is checked only between entries, so an entry already being
                        // sent is finished first.
                        if (backgroundWorkerMessages.CancellationPending)
                            break;

                        C_UpdateFlag updateFlag = messages.UpdateFlagsQueue.Dequeue();
                        if (updateFlagPrevious == null)
                            updateFlagPrevious = updateFlag;
                        if (updateFlagPrevious.Folder.Account.EmailDomain != updateFlag.Folder.Account.EmailDomain ||
                            updateFlagPrevious.Folder.Account.LoginNameToLower != updateFlag.Folder.Account.LoginNameToLower || updateFlagPrevious.Folder.FolderId !=updateFlag.Folder.FolderId ||
                            updateFlagPrevious.SetType != updateFlag.SetType || updateFlagPrevious.FlagsStr != updateFlag.FlagsStr)
                        {
                            messages.UpdateFlagsIMAPServer(updateFlagPrevious, mUids);
                            mUids = string.Empty;
                        }
                        mUids += updateFlag.MessageUid + ",";
                        updateFlagPrevious = updateFlag;
                        counter ++;
                        // Integer arithmetic: with 3 entries, 100 / 3 is 33, giving 33, 66 and 99.
                        // With more than 100 entries, 100 / totalCounter is 0.
                        backgroundWorkerMessages.ReportProgress(100 / totalCounter * counter);

                    }
                    if (updateFlagPrevious != null)
                    {
                        messages.UpdateFlagsIMAPServer(updateFlagPrevious, mUids);
                        backgroundWorkerMessages.ReportProgress(totalCounter);      // Remove progress bar
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is stored in Result instead of being thrown. RunWorkerCompleted
                // shows its Message in the error label.
                e.Result = exception;
            }
        }

        /// <summary>
        /// When the worker is idle, every deferred entry is moved into the main queue and the
        /// worker is started. Once both queues are empty the timer stops and the update is closed.
        /// </summary>
        private void timerMessages_Tick(object sender, EventArgs e)
        {
            try
            {
                if (backgroundWorkerMessages != null && !backgroundWorkerMessages.IsBusy)
                {
                    while (messages.UpdateFlagsQueueTimer.Count > 0)
                    {
                        messages.UpdateFlagsQueue.Enqueue(messages.UpdateFlagsQueueTimer.Dequeue());
                    }
                    backgroundWorkerMessages.RunWorkerAsync();
                }
                if (messages.UpdateFlagsQueue.Count <= 0 && messages.UpdateFlagsQueueTimer.Count <= 0)
                {
                    timerMessages.Enabled = false;
                    EndMessagesUpdate();
                }
            }
            catch (Exception exception)
            {
                C_Exception.ShowException(exception);
            }
        }

        /// <summary>
        /// A progress of 0 sets up the bar, and 100 hides it. A value outside the bar's range
        /// throws on assignment and is swallowed by the inner catch.
        /// </summary>
        private void backgroundWorkerMessages_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (!this.IsDisposed)
                {
                    if (e.ProgressPercentage == 0)
                    {
                        toolStripStatusLabel.Text = Resources.StringUpdateMessages;
                        toolStripProgressBar.Maximum = 100;
                        toolStripProgressBar.Invalidate();
                        toolStripProgressBar.Visible = true;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    try
                    {
                        toolStripProgressBar.Value = e.ProgressPercentage;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch
                    {
                    }
                    if (e.ProgressPercentage == 100)
                    {
                        toolStripProgressBar.Visible = false;
                    }
                }
            }
            catch
            { // this try catch block is needed to prevent error when the program is closing
            }
        }

        /// <summary>
        /// If nothing is left in either queue, the update is ended and the detail view
        /// resynchronized. Otherwise the timer is turned on so the next tick runs the worker again.
        /// </summary>
        private void backgroundWorkerMessages_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Exception result = e.Result as Exception;
            try
            {
                if (!this.IsDisposed)
                {
                    if (messages.UpdateFlagsQueue.Count <= 0 && messages.UpdateFlagsQueueTimer.Count <= 0)
                    {
                        EndMessagesUpdate();
                        SynchronizeDetailNew(false);
                    }
                    else
                        timerMessages.Enabled = true;
                    if (result != null)
                        toolStripStatusLabelError.Text = result.Message;

                }
            }
            catch
            {
                try
                {
                    if (!this.IsDisposed)
                        EndMessagesUpdate();
                }
                catch { } // it happens when the Form is closing
            }
        }

        /// <summary>
        /// Clears MessagesAreUpdated and unchecks checkBoxAll; when it was checked, its handler
        /// clears Mark on the unseen rows. It then counts rows whose ColumnFlags lacks \seen in any
        /// case; 10 rows with 3 lacking it give messagesUnread 3. A failure during the count is
        /// swallowed, and ShowMessagesCount still runs.
        /// </summary>
        private void EndMessagesUpdate()
        {
            if (!this.IsDisposed)
            {
                toolStripStatusLabel.Text = Resources.StringUpdateMessagesDone;
                MessagesAreUpdated = false;
                checkBoxAll.Checked = false;

                try
                {
                    messagesUnread = 0;
                    messagesCount = dataGridViewMessages.Rows.Count;
                    dataGridViewMessages.SuspendLayout();
                    foreach (DataGridViewRow row in dataGridViewMessages.Rows)
                    {
                        if (!row.Cells["ColumnFlags"].Value.ToString().ToLower().Contains("\\seen"))
                            messagesUnread++;
                    }
                    dataGridViewMessages.ResumeLayout();

                }
                catch
                { }
                ShowMessagesCount();
            }
        }

        /// <summary>
        /// Pumps events in 50 ms steps for up to 2 seconds, waiting for a running update to finish.
        /// If it is still running, the user is asked; Yes cancels the worker, waits until it stops
        /// and silences later exceptions.
        /// </summary>
        private void FormMessages_FormClosing(object sender, FormClosingEventArgs e)
        {
            DateTime dateStart = System.DateTime.Now;
            while (_messagesAreUpdated)
            {
                System.Windows.Forms.Application.DoEvents();
                if (System.DateTime.Now > dateStart.AddSeconds(2))
                    break;
                Thread.Sleep(50);
            }
            if (_messagesAreUpdated)
            {
                DialogResult result = MessageBox.Show(Resources.StringUpdateMessagesDialog, Resources.StringUpdateMessagesCaption, MessageBoxButtons.YesNo);
                e.Cancel = !(result == DialogResult.Yes);
                if (!e.Cancel)
                {
                    backgroundWorkerMessages.CancelAsync();
                    while (backgroundWorkerMessages.IsBusy)
                    {
                        Thread.Sleep(100);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    showExeption = false;
                }
            }
        }
        private void dataGridViewMessages_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void toolStripButtonStar_Click(object sender, EventArgs e)
        {
            AddStar();

        }

        /// <summary>
        /// Same path as MarkAsRead, but adds \Flagged, which the star buttons stand for.
        /// </summary>
        private void AddStar()
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation form = new FormLimitation();
                form.ShowDialog();
                return;
            }
            lastReadId = -1;
            C_Flags flags = new C_Flags("\\Flagged");
            IMAP_Flags_SetType ag = IMAP_Flags_SetType.Add;
            UpdateFlags(flags, ag, dataGridViewMessages,false);
        }

        private void toolStripButtonUnstar_Click(object sender, EventArgs e)
        {
            RemoveStar();
        }

        /// <summary>
        /// Removes \Flagged from the marked rows; in Standard mode only the limitation dialog
        /// appears.
        /// </summary>
        private void RemoveStar()
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation form = new FormLimitation();
                form.ShowDialog();
                return;
            }
            lastReadId = -1;
            C_Flags flags = new C_Flags("\\Flagged");
            IMAP_Flags_SetType ag = IMAP_Flags_SetType.Remove;
            UpdateFlags(flags, ag, dataGridViewMessages, false);
        }

        #endregion

        #region SynchroDetail

        /// <summary>
        /// Caps the splitter at maxSplitter and fixes Panel1 at the cap, so resizing the form keeps
        /// that width. Below the cap, FixedPanel.None lets both panels resize in proportion.
        /// </summary>
        private void splitContainerMessages_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (e.SplitX >= maxSplitter)
            {
                e.SplitX = maxSplitter;
                splitContainerMessages.SplitterDistance = maxSplitter;
                splitContainerMessages.FixedPanel = FixedPanel.Panel1;
            }
            else
                splitContainerMessages.FixedPanel = FixedPanel.None;
        }

        #endregion

        #region Delete
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            DeleteMessage();
        }

        /// <summary>
        /// Moves the rows to the account's folder with the \Trash attribute. Rows already in trash
        /// lead to the confirmation and deletion inside MoveMessagesToFolder. The detail pane is
        /// then resynchronized.
        /// </summary>
        private void DeleteMessage()
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation form = new FormLimitation();
                form.ShowDialog();
                return;
            }
            MoveToFolder(C_Messages.FolderFindMode.byAttributes, "\\Trash", C_Filter.TMessageCommand.MoveToFolder);
            enableSynchro = true;
            SynchronizeDetailNew(true);
        }
        #endregion

        /// <summary>
        /// Applies the same cap as the SplitterMoved handler, so a form resize cannot push the
        /// splitter past maxSplitter.
        /// </summary>
        private void splitContainerMessages_Resize(object sender, EventArgs e)
        {
          
            if (splitContainerMessages.SplitterDistance >= maxSplitter)
            {
                splitContainerMessages.SplitterDistance = maxSplitter;
                splitContainerMessages.FixedPanel = FixedPanel.Panel1;
            }
            else
                splitContainerMessages.FixedPanel = FixedPanel.None;
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            RefreshMessages();
        }

        /// <summary>
        /// Notifies only the selected account when there is one, otherwise all accounts, then
        /// clears _lastGuid and starts a new search.
        /// </summary>
        private void RefreshMessages()
        {
            if (SelectedAccount != null)
                Program.FormBuddies.NotifyAll(SelectedAccount);
            else
                Program.FormBuddies.NotifyAll();

            _lastGuid = System.Guid.Empty;
            enableSynchro = true;
            StartSearching();
        }

        #region Keyboard events

        private void FormMessages_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
                RefreshMessages();
        }

        #endregion

        #region Row Detail
        /// <summary>
        /// Resets the current message, folder and attribute state, then rebuilds the Move and Copy
        /// drop-downs from the account's folders. Folders marked \noselect or \allmail and the
        /// current folder, compared case-insensitively, are left out. If sqLite is null the method
        /// returns before lastReadId is updated.
        /// </summary>
        private void dataGridViewMessages_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            c_HtmlEditor.EnableFocus = false;
            DataRowView drv = null;
            drv = dataGridViewMessages.Rows[e.RowIndex].DataBoundItem as DataRowView;
            currentMessageRow = null;
            currentFolderRow = null;
            currentFolderAttr = null;

            if (drv != null)
            {
                currentMessageRow = drv.Row;
                try
                {
                    if (sqLite == null)
                        return;
                    currentFolderRow = messages.FindFolderRow(sqLite.Connection, currentMessageRow);

                    if (currentFolderRow != null)
                    {
                        if (currentFolderRow["Attributes"] != DBNull.Value)
                            currentFolderAttr = currentFolderRow["Attributes"].ToString();
                        currentAccount = Program.FormSettings.Accounts.FindAccount(C_Functions.GetFieldValueString(currentMessageRow, "ServerIncoming"), C_Functions.GetFieldValueString(currentMessageRow, "LoginName"));
                        DataTable foldersMoveCopy = messages.GetFolders(sqLite.Connection, currentAccount, null);
                        toolStripDropDownButtonMove.DropDownItems.Clear();
                        foreach (DataRow folderRow in foldersMoveCopy.Rows)
                        {
                            // The single & evaluates both Contains calls, but the result is the
                            // same as with &&.
                            if ((folderRow["Attributes"] == DBNull.Value) || (!folderRow["Attributes"].ToString().ToLower().Contains("\\noselect") & !folderRow["Attributes"].ToString().ToLower().Contains("\\allmail")))
                            {
                                if (currentFolderRow["FullPathFriendly"].ToString().ToLower() != folderRow["FullPathFriendly"].ToString().ToLower())
                                    toolStripDropDownButtonMove.DropDownItems.Add(folderRow["FullPathFriendly"].ToString());
                            }
                        }
                        toolStripDropDownButtonCopy.DropDownItems.Clear();
                        foreach (DataRow folderRow in foldersMoveCopy.Rows)
                        {
                            if ((folderRow["Attributes"] == DBNull.Value) || (!folderRow["Attributes"].ToString().ToLower().Contains("\\noselect") & !folderRow["Attributes"].ToString().ToLower().Contains("\\allmail")))
                            {
                                if (currentFolderRow["FullPathFriendly"].ToString().ToLower() != folderRow["FullPathFriendly"].ToString().ToLower())
                                    toolStripDropDownButtonCopy.DropDownItems.Add(folderRow["FullPathFriendly"].ToString());
                            }
                        }
                    }
                }
                catch
                {
                }

                // Auto-read is armed only for an unseen message other than the last one entered,
                // while enableReadFlag and _autoReadEnabled are set. The trackbar value is in
                // seconds, so 3 gives 3000 ms, and the trackbar's maximum turns auto-read off.
                // Contains is case-sensitive here.
                if (currentMessageRow["Flags"] != DBNull.Value && !currentMessageRow["Flags"].ToString().Contains("\\Seen") && lastReadId != (int)currentMessageRow["Id"] && enableReadFlag && _autoReadEnabled)
                {
                    timerRead.Enabled = false;
                    timerRead.Interval = Program.FormSettings.trackBarAutoRead.Value * 1000;
                    timerRead.Enabled = Program.FormSettings.trackBarAutoRead.Value < Program.FormSettings.trackBarAutoRead.Maximum;
                }
                lastReadId = (int)currentMessageRow["Id"];
                // Display size 
                try
                {
                    toolStripStatusLabelSize.Text = "";
                    int sizeMessage = (int)currentMessageRow["SizeField"];
                    // A negative stored size is shown as 0.
                    if (sizeMessage < 0)
                        sizeMessage = 0;
                    toolStripStatusLabelSize.Text = string.Format(C_Localization.GetResouceString("MessageSize"), sizeMessage);
                }
                catch { }
                // Spam visible
                toolStripButtonSpam.Visible = false;
                // The spam button shows only when the folder's attributes include none of trash,
                // spam, sent or draft. A folder without attributes leaves it hidden.
                if (currentFolderAttr != null)
                {
                    string attr = currentFolderAttr.ToLower();
                    toolStripButtonSpam.Visible = (!attr.Contains("\\trash") & !attr.Contains("\\spam") & !attr.Contains("\\sent") & !attr.Contains("\\draft"));
                }
            }
        }

        /// <summary>
        /// One-shot: the timer disables itself first, then adds \Seen to the current row alone,
        /// because onlyCurrentRow is true.
        /// </summary>
        private void timerRead_Tick(object sender, EventArgs e)
        {
            timerRead.Enabled = false;
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation form = new FormLimitation();
                form.ShowDialog();
                return;
            }
            C_Flags flags = new C_Flags("\\Seen");
            IMAP_Flags_SetType ag = IMAP_Flags_SetType.Add;
            UpdateFlags(flags, ag, dataGridViewMessages, true);
        }

        #endregion

        #region Status Strip

        private void statusStrip_Paint(object sender, PaintEventArgs e)
        {

        }


        #endregion

        #region Sort by message
        private void sortByFromToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnEmailFrom, ListSortDirection.Ascending);
        }

        private void sortByToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SortMessages(ColumnEmailFrom, ListSortDirection.Descending);
        }

        private void sortByFromToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        #endregion
    }
}
