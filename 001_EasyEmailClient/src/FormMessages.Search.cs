/*
 * Drives the message list of the messages form and the steps that open, answer and flag messages
 * from it. Selecting a folder node or starting a search calls BindDataGrid. For a background bind,
 * backgroundWorkerSearch fills a table from the database, and its completion handler merges it
 * into dsMessages, rebinds the grid and restores marks, scroll position and selection. The handler
 * then asks for the next block until the worker flags the last one. Title cells are painted by
 * hand from the seen flag and the selected buddy's addresses. Opening, replying and forwarding map
 * a grid row to its full message row through GetMessageRow.
 */
namespace EasyEmailClient
{
    #region USINGS

    using global::EasyEmailClassLibrary;
    using global::EasyEmailClient.Properties;
    using LumiSoft.Net.IMAP;
    using System;
    using System.Collections.Concurrent;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Net.Mail;
    using System.Threading;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Messages
    /// </summary>
    public partial class FormMessages : Form
    {
        #region DETAILS
        /// <summary>
        /// Refreshes the detail pane for the grid's current row. With enableSynchro on, it clears
        /// the attachment queue, resolves _currentRow and returns early when the row's guid equals
        /// _lastGuid, unless forceRefresh is true. Otherwise it cancels any running attachment
        /// worker, waits for it, then shows the details and restarts attachment loading. With
        /// enableSynchro off, the preview is emptied instead. _lastGuid is stored at the end, so a
        /// second call for the same message is skipped.
        /// </summary>
        private void SynchronizeDetailNew(bool forceRefresh = false)
        {
            if (this.enableSynchro)
            {
                this._attachmentQueue.Clear();
                SetCurrentRow();

                if (_currentRow != null)
                {
                    // An exception while reading CurrentGuid is swallowed, so the duplicate check
                    // simply does not apply and the details load anyway.
                    try
                    {
                        // prevent double executions
                        if (!forceRefresh && this.CurrentGuid == this._lastGuid)
                            return;
                    }
                    catch {}


                    try
                    {
                        panelBody.Visible = true;
                        Cursor = Cursors.WaitCursor;
                        if (this.backgroundWorkerAttachment.IsBusy)
                            this.backgroundWorkerAttachment.CancelAsync();
                        // CancelAsync only requests a stop. This loop keeps the UI thread pumping
                        // messages so the worker's completion can be processed and IsBusy can turn
                        // false before new attachment work starts.
                        while (this.backgroundWorkerAttachment.IsBusy)
                        {
                            try { Application.DoEvents(); } catch { }
                        }

                        Cursor = Cursors.WaitCursor;
                        ShowDetailsNew();
                        AttachmentsRunWorkerAsyn();

                        Cursor = Cursors.Default;
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            else
            {
                this.c_HtmlEditor.TextHtml = "";
                this.c_AttachmentPanelButtons.c_AttachmentsPanel.AttachmentsClear(true);
            }

            // when here - the process has finished
            this._lastGuid = this.CurrentGuid;
        }

        private void AttachmentsRunWorkerAsyn()
        {
        }

        private void backgroundWorkerAttachment_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void backgroundWorkerAttachment_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        #endregion DETAILS


        #region ATTACHMENT
        private void ResizeAttachment()
        {
            GetAttachmentHeight();
        }

        /// <summary>
        /// Get the height of the attachment button panel
        /// </summary>
        private int GetAttachmentHeight()
        {
            // Returns the height of the tallest attachment in the row of the first C_Attachment in
            // the Controls collection. That attachment fixes the row's Top, the scan stops at the
            // first attachment with a different Top, and controls of other types are skipped.
            // Example: tops 0, 0, 40 with heights 30, 36, 30 give 36. With no attachments the
            // result is 0.
            int attachmentHeight = 0;
            int lastVerticalPosition = -1;
            foreach (Control c in c_AttachmentPanelButtons.c_AttachmentsPanel.Controls)
            {
                C_Attachment attachment = c as C_Attachment;
                if (attachment != null)
                {
                    if (lastVerticalPosition < 0)
                        lastVerticalPosition = attachment.Top;

                    if (lastVerticalPosition != attachment.Top)
                        break;

                    if (attachmentHeight < attachment.Height)
                        attachmentHeight = attachment.Height;
                }
            }
            return attachmentHeight;
        }
        #endregion ATTACHMENT

        #region SEARCH
        /// <summary>
        /// Mono's image cells throw on a DBNull value (no flag or attachment icon) instead of showing
        /// nothing, so such a cell shows an empty image.
        /// </summary>
        private void dataGridViewMessages_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == DBNull.Value && e.DesiredType == typeof(Image))
            {
                // FormattingApplied tells the grid that the value is final and needs no further
                // conversion.
                e.Value = this._emptyImage;
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Paints only the data cells of the title column; the header row (index -1) and other
        /// columns keep default painting. The first line of the value is drawn bold in the main
        /// text colour and the remaining lines below it in the secondary colour. Unselected seen
        /// messages use ControlDark and unseen ones use the grid's fore colour. Setting Handled at
        /// the end stops the grid's own painting of the cell.
        /// </summary>
        void dataGridViewMessages_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView.Columns[this.ColumnTitle.Name].Index == e.ColumnIndex && e.RowIndex >= 0)
            {
                Rectangle rftr = e.CellBounds;
                var rr = new Rectangle(rftr.X, e.CellBounds.Y, e.CellBounds.Width - 2, e.CellBounds.Height - 2);

                // SEEN
                bool validFrom = this.IsEmailFromBuddy(e);

                bool flagsSeen = false;
                DataGridViewRow row = dataGridView.Rows[e.RowIndex];
                String flagsString = null;
                // The flags cell holds the stored flag string, and C_Flags parses it; only Seen is
                // used here. A null cell leaves the message painted as unseen.
                if (row.Cells[this.ColumnFlags.Name].Value != null)
                {
                    flagsString = row.Cells[this.ColumnFlags.Name].Value.ToString();
                    var currentResultFlags = new C_Email.C_Flags(flagsString);
                    flagsSeen = currentResultFlags.Seen;
                }


                Brush brushTextColor = null;
                Brush brushTextSecondaryColor = null;
                Brush brushBackgroundColor = null;

                if (flagsSeen)
                {
                    // FromName resolves the system colour name, so seen rows are dimmed in the
                    // theme's dark control colour.
                    brushTextColor = new SolidBrush(System.Drawing.Color.FromName("ControlDark"));
                }
                else
                {
                    brushTextColor = new SolidBrush(dataGridView.ForeColor);
                }

                // The unselected background comes from the cell's style, so any per-cell
                // background colour is kept.
                brushBackgroundColor = new SolidBrush(e.CellStyle.BackColor);

                // SELECTED
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    brushTextColor = new SolidBrush(e.CellStyle.SelectionForeColor);
                    brushBackgroundColor = new SolidBrush(e.CellStyle.SelectionBackColor);
                    if (flagsSeen)
                    {
                        brushTextColor = new SolidBrush(e.CellStyle.SelectionForeColor);
                    }
                    else
                    {
                        brushTextColor = new SolidBrush(dataGridView.ForeColor);
                    }

                    brushTextSecondaryColor = validFrom == true ? brushTextColor : brushTextColor;
                }
                else
                {
                    // Outside the selection, the extra lines follow the sender check: mail from
                    // one of the selected buddy's addresses keeps the main text colour, and other
                    // mail is dimmed.
                    brushTextSecondaryColor = validFrom == true
                        ? brushTextColor
                        : new SolidBrush(System.Drawing.Color.FromName("ControlDark"));
                }

                // The pen uses the text colour to draw the bottom and right lines, which replace
                // the border the default painting would have drawn for a Single border style.
                using (var pen = new Pen(brushTextColor))
                {
                    // TABLE - PAINT BACKGROUND
                    e.Graphics.FillRectangle(brushBackgroundColor, e.CellBounds);

                    // TABLE - PAINT BORDER
                    if (dataGridView.CellBorderStyle == DataGridViewCellBorderStyle.Single)
                    {
                        e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                        e.Graphics.DrawLine(pen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
                    }

                    // TEXT
                    if (e.FormattedValue != null)
                    {
                        // Lines are split only on CRLF. Split returns at least one element, so
                        // texts[0] exists even for text without a line break.
                        string[] texts = e.FormattedValue.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None);
                        Font fontBonld = new Font(e.CellStyle.Font, FontStyle.Bold);

                        // FIRST LINE
                        Rectangle R = e.CellBounds;
                        Rectangle rec1 = new Rectangle(new Point(R.X, R.Y), new Size(e.CellBounds.Width, e.CellBounds.Height));
                        // The first-line rectangle is moved 2 px right and down and narrowed by 4
                        // px. Example: a 200 px wide cell at X=10 gives a 196 px rectangle
                        // starting at X=12.
                        rec1.Offset(2, 2);
                        rec1.Width = rec1.Width - 4;
                        e.Graphics.DrawString(texts[0], fontBonld, brushTextColor, rec1);

                        // SECOND and OTHER LINE
                        if (texts.Length > 1)
                        {
                            var sizeF = (SizeF)rec1.Size;
                            // The bold first line is measured within the same width, so a wrapped
                            // first line pushes the rest down by its full height. Example: a first
                            // line measured 15 px high in a cell at Y=100 puts the rest at Y=117,
                            // with the cell height minus 15 as its height.
                            SizeF firstSizeF = e.Graphics.MeasureString(texts[0], fontBonld, sizeF);
                            Rectangle rec2 = new Rectangle(new Point(e.CellBounds.X, e.CellBounds.Y), new Size(e.CellBounds.Width, e.CellBounds.Height));
                            rec2.Y = e.CellBounds.Y + (int)(firstSizeF.Height + 2f);
                            rec2.Height = e.CellBounds.Height - ((int)firstSizeF.Height);
                            rec2.Width = rec2.Width - 4;
                            // The remaining lines are joined again with CRLF and drawn as one
                            // block in the regular font.
                            string otherText = string.Join("\r\n", texts, 1, texts.Length - 1);
                            e.Graphics.DrawString(otherText, e.CellStyle.Font, brushTextSecondaryColor, rec2);
                        }
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Returns true when the cell text, lowercased, contains one of the selected buddy's
        /// addresses, lowercased and wrapped in angle brackets, as in a display-name form. A null
        /// cell value or a null address list gives false, and an address written without brackets
        /// never matches.
        /// </summary>
        private bool IsEmailFromBuddy(DataGridViewCellPaintingEventArgs e)
        {
            bool validFrom = false;
            if (e.Value != null)
            {
                String from = e.Value.ToString().ToLower();
                var searchfroms = C_Buddy.GetEmailAddresses(this.SelectedBuddyEmails);
                if (searchfroms != null)
                {
                    foreach (String searchfrom in searchfroms)
                    {
                        if (from.Contains("<" + searchfrom.ToLower() + ">"))
                        {
                            validFrom = true;
                            break;
                        }
                    }
                }
            }

            return validFrom;
        }

        /// <summary>
        /// Adds the sender shown in labelFrom as a new buddy, using the display name and address
        /// that MailAddress parses. Text that MailAddress cannot parse is ignored without any
        /// message.
        /// </summary>
        private void linkLabelFrom_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MailAddress address;
            try
            {
                address = new MailAddress(this.labelFrom.Text);
            }
            catch (FormatException)
            {
                return;
            }
            Program.FormBuddies.AddNewBuddy(address.DisplayName, address.Address);
        }

        /// <summary>
        /// Resets the view when a folder node is selected: it clears the unread count, the search
        /// text and the 'all' check box, and disables the folder actions. It then enables them
        /// again from the node's C_FolderInfo tag. Import is enabled only for POP3 accounts, and
        /// the folder menu and export only when a folder is present. Server, login, folder id and
        /// folder name are each taken from the node's Name by Global_Fun.Hodnota, using that
        /// field's opening marker and the closing "']" marker.
        /// </summary>
        private void treeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.messagesUnread = 0;

            this.SearchText = null;
            this.checkBoxAll.Checked = false;

            this.contextMenuStripFolders.Enabled = false;
            this.toolStripMenuItemImport.Enabled = false;
            this.toolStripMenuItemExportMessages.Enabled = false;

            this.SelectedAccount = null;
            this.SelectedFolder = null;

            C_FolderInfo c_FolderInfo = null;
            if (e.Node.Tag != null)
            {
                c_FolderInfo = e.Node.Tag as C_FolderInfo;
                if (c_FolderInfo != null)
                {
                    this.SelectedAccount = c_FolderInfo.Account;
                    this.SelectedFolder = c_FolderInfo.Folder;
                    if (this.SelectedAccount != null)
                        this.toolStripMenuItemImport.Enabled = this.SelectedAccount.ServerTypeIncoming == C_Email.AccountType.POP3; // message transfer only at POP3

                    if (this.SelectedFolder != null)
                    {
                        this.contextMenuStripFolders.Enabled = true;
                        this.toolStripMenuItemExportMessages.Enabled = true;
                    }
                }
            }
            // The list is made visible and the search label updated before binding, so the label
            // already names the new folder while rows load.
            this.splitContainerMessages.Visible = true;
            ShowSearchIn();

            SelectedServerIncomin = Global_Fun.Hodnota(e.Node.Name, "ServerIncoming=['", "']", StringComparison.CurrentCultureIgnoreCase);
            SelectedLoginName = Global_Fun.Hodnota(e.Node.Name, "LoginName=['", "']", StringComparison.CurrentCultureIgnoreCase);
            SelectedFolderId = Global_Fun.Hodnota(e.Node.Name, "FolderId=['", "']", StringComparison.CurrentCultureIgnoreCase);
            SelectedFolderNameTreeView = Global_Fun.Hodnota(e.Node.Name, "FolderName=['", "']", StringComparison.CurrentCultureIgnoreCase);


            // A folder name of "-" skips binding, which leaves the grid's rows unchanged.
            if (SelectedFolderNameTreeView != "-")
                BindDataGrid(true);
        }

        private void BindDataGrid()
        {
            this.BindDataGrid(false);
        }

        /// <summary>
        /// A synchronous bind passes block number -1 and finishes at once with BindDataGridAfter. A
        /// background bind starts at block 0, and BindDataGridAfter is then called from
        /// backgroundWorkerSearch_RunWorkerCompleted.
        /// </summary>
        private void BindDataGrid(bool asynchronously)
        {
            this.Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor appear before the bind runs.
            Application.DoEvents();
            int bockNumber = 0;
            if (asynchronously == false)
            {
                bockNumber = -1;
            }

            BindData(asynchronously, bockNumber);
            if (asynchronously == false)
            {
                BindDataGridAfter();
            }
        }

        /// <summary>
        /// Finishes a bind. On a new search it moves the selection to the first row when another
        /// row is current. It then updates the message count and restores the default cursor. When
        /// the auto-open setting is on, it opens the current message, only on the first call,
        /// because _start is cleared before OpenMessage runs.
        /// </summary>
        private void BindDataGridAfter()
        {
            if (this.dataGridViewMessages.RowCount > 0)
            {
                var selectedColumn = this.dataGridViewMessages.SortedColumn;
                if (this.dataGridViewMessages.CurrentRow != null)
                {
                    // select the first row on a new search
                    if (this.dataGridViewMessages.CurrentRow.Index != 0)
                    {
                        if (this.IsNewSearch)
                        {
                            this.dataGridViewMessages.Rows[0].Cells[0].Selected = true;
                        }
                    }
                }
            }

            this.ShowMessagesCount();
            this.Cursor = Cursors.Default;

            if (Program.FormSettings.checkBoxAutoOpenFirstMessage.Checked && this._start)
            {
                this._start = false;
                this.OpenMessage();
            }
        }
        #endregion SEARCH


        #region TOOLSTRIP
        private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Copies the text of the control the label menu was opened on, then forgets that control.
        /// For a RichTextBox, only the selection is copied when there is one, and LF line ends
        /// become CRLF. For other controls the whole Text is copied. SetText is skipped when the
        /// text is null.
        /// </summary>
        private void CopyToClipboard()
        {
            if (_selectedControl != null)
            {
                string text = _selectedControl.Text;
                RichTextBox richTextBox = _selectedControl as RichTextBox;
                if (richTextBox != null)
                {
                    if (string.IsNullOrEmpty(richTextBox.SelectedText) == false)
                        text = richTextBox.SelectedText;
                    if (text != null)
                    {
                        text = text.Replace("\n", "\r\n");
                        Clipboard.SetText(text); // RichTextBox has much worse 'Copy' function
                    }
                }
                else
                {
                    if (text != null)
                    {
                        Clipboard.SetText(text);
                    }
                }
                _selectedControl = null;
            }
        }


        private void contextMenuStripLabel_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            // Remembers which control opened the menu, so the copy item knows what to copy.
            _selectedControl = contextMenuStrip.SourceControl;
        }

        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disables the search button, which the search worker's completion handler enables again.
        /// It stores the search text after C_Ascii.ToBaseASCIIString has converted it, refreshes
        /// the 'searching in' label and starts the background search.
        /// </summary>
        private void StartSearching()
        {
            this.buttonSearch.Enabled = false;
            this.SearchText = EasyEmailClassLibrary.C_Ascii.ToBaseASCIIString(this.textBoxSearch.Text);
            ShowSearchIn();
            StartSearchAsyn();
        }

        /// <summary>
        /// The label joins the resource text, the parent node's text (empty for a root node) and
        /// the selected node's text with " / ". With no selected node the label is left as it was.
        /// </summary>
        private void ShowSearchIn()
        {
            string parenttNodeText = String.Empty;
            if (this.treeViewFolders.SelectedNode != null)
            {
                if (this.treeViewFolders.SelectedNode.Parent != null)
                    parenttNodeText = this.treeViewFolders.SelectedNode.Parent.Text;
                this.labelSearchIn.Text = Resources.SearchingIn + " " + parenttNodeText + " / " + this.treeViewFolders.SelectedNode.Text;
            }
        }

        private void timerSearch_Tick(object sender, EventArgs e)
        {
            StartSearchAsyn();
        }

        /// <summary>
        /// Only one search runs at a time. When the worker is idle, the search timer is stopped and
        /// a background bind starts. When the worker is busy, only cancellation is requested and
        /// the timer stays enabled, so a later tick tries again.
        /// </summary>
        private void StartSearchAsyn()
        {
            if (this.backgroundWorkerSearch.IsBusy == false)
            {
                this.timerSearch.Enabled = false;
                this.BindDataGrid(true);
            }
            else
                this.backgroundWorkerSearch.CancelAsync();
        }

        /// <summary>
        /// Runs on the worker thread with a SearchData argument. It fills a new T_Messages table
        /// with the argument's SQL, merges it into the argument's DataSet, and marks the last block
        /// when the merged table holds fewer than SearchData.BlockSize rows. The SearchData goes
        /// into Result, and a pending cancellation sets Cancel, so the completion handler skips the
        /// data.
        /// </summary>
        private void backgroundWorkerSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            var backgroundWorker = sender as BackgroundWorker;

            // prirorita
            Thread.CurrentThread.Priority = ThreadPriority.Highest;
            System.Diagnostics.Process.GetCurrentProcess().PriorityClass = System.Diagnostics.ProcessPriorityClass.Normal;

            var searchData = e.Argument as SearchData;
            // The worker builds its own database object from the connection string and closes and
            // disposes it in finally, even when the fill fails.
            var sqLite = new C_FirebirdLite(searchData.SqLite.ConnectionString);
            try
            {
                // Progress rises by 10 per block: block -1 reports 0, block 0 reports 10 and block
                // 2 reports 30.
                backgroundWorker.ReportProgress((searchData.BlockNumber + 1) * 10);

                int rows = 0;

                DataSet ds = new DataSet("DATASET");
                DataTable messagesTable = new DataTable("T_Messages");
                ds.Tables.Add(messagesTable);
                AddVirtualColumns(ds);
                sqLite.Fill(sqLite.Connection, ds, searchData.Sql, "T_Messages");
                AddVirtualColumns(ds);

                if (ds != null && ds.Tables.Count == 1)
                {
                    searchData.DataSet.Merge(ds);
                    rows = searchData.DataSet.Tables[0].Rows.Count;
                    // The count is of the merged table, not just this fill. Example: with a
                    // BlockSize of 100 and 37 merged rows, LastBlock is set and no further block
                    // is requested.
                    if (rows < SearchData.BlockSize)
                        searchData.LastBlock = true;
                }

                if (searchData.DataSet != null && searchData.DataSet.Tables.Count == 1)
                {
                    C_Messages.SetTableMessages(searchData.DataSet.Tables[0]);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown through C_Exception.ShowException. The SearchData is still
                // returned, so the completion handler runs with whatever was merged.
                C_Exception.ShowException(ex);
            }
            finally
            {
                sqLite.CloseConnection();
                sqLite.Dispose();
            }


            e.Result = searchData;
            if (backgroundWorker != null && backgroundWorker.CancellationPending == true)
            {
                e.Cancel = true;
            }

            System.Diagnostics.Process.GetCurrentProcess().PriorityClass = System.Diagnostics.ProcessPriorityClass.Normal;
        }


        /// <summary>
        /// Applies a finished search run on the UI thread and does nothing once the form is
        /// disposed. A cancelled run only finishes the bind. Otherwise a starting search replaces
        /// dsMessages with the run's DataSet and rebinds the grid, while later blocks are merged
        /// in. Marks, scroll position and the current row are then restored, the count and cursor
        /// are updated, and the next block is requested unless this one was the last.
        /// _autoReadEnabled is set in finally, whatever happens.
        /// </summary>
        private void backgroundWorkerSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!this.IsDisposed)
                {
                    this.buttonSearch.Enabled = true;
                    if (!e.Cancelled)
                    {
                        var searchData = e.Result as SearchData;

                        _minDate = searchData.MinDate;

                        // ulozim if cislo
                        int firstDisplayedScrollingRowIndex = this.dataGridViewMessages.FirstDisplayedScrollingRowIndex;

                        // The grid position is captured before any rebinding, keyed on ColumnId,
                        // so LoadGridPosition can find the same message again after the rows
                        // change.
                        C_Functions.C_GridPosition gridPosition = new C_Functions.C_GridPosition(this.dataGridViewMessages, "ColumnId", 1);
                        if (searchData.StartSearch)
                        {
                            // A starting search drops the previous DataSet, binds the new one and
                            // scrolls back to the top.
                            this.dsMessages.Dispose();
                            this.dsMessages = null;
                            this.dsMessages = searchData.DataSet;
                            this.bindingSourceMessages.DataSource = this.dsMessages;
                            // Mono keeps the chosen order's text but applies it only when it is set
                            this.bindingSourceMessages.Sort = this.bindingSourceMessages.Sort;
                            // Mono binds the grid's columns only when the grid's DataSource is set
                            this.dataGridViewMessages.DataSource = null;
                            this.dataGridViewMessages.DataSource = this.bindingSourceMessages;
                            this.enableSynchro = true;
                            firstDisplayedScrollingRowIndex = 0;

                        }

                        if (this.dsMessages != null && this.dsMessages.Tables.Count > 0)
                        {
                            // AcceptChanges resets the row states of the merged table so its rows
                            // no longer count as added or modified.
                            this.dsMessages.Tables["T_Messages"].AcceptChanges();
                            // The saved scroll index is applied only when it lies in
                            // 0..Rows.Count-1. FirstDisplayedScrollingRowIndex is -1 when no row
                            // is shown, and that value is skipped here.
                            if (firstDisplayedScrollingRowIndex >= 0 &
                                firstDisplayedScrollingRowIndex < this.dataGridViewMessages.Rows.Count)
                                this.dataGridViewMessages.FirstDisplayedScrollingRowIndex =
                                    firstDisplayedScrollingRowIndex;
                            this.enableSynchro = true;

                            // RESTORE MARK
                            var dataRows1 = this.dsMessages.Tables["T_Messages"].Select("Mark='" + Boolean.TrueString + "'", "Id");
                            // The marked rows of the shown table and all rows of the new table are
                            // both sorted by Id, so a single forward pass pairs them: i only
                            // advances, and an Id found in both gets Mark set in the new row.
                            // Example: marked Ids 3 and 9 against new Ids 2, 3, 5, 9 mark 3 and 9,
                            // with i ending at 3. Ids are cast to int.
                            if (searchData.DataSet != null && searchData.DataSet.Tables.Contains("T_Messages"))
                            {
                                DataTable dataTable2 = searchData.DataSet.Tables["T_Messages"];
                                DataRow[] dataRows2 = dataTable2.Select(null, "Id");
                                int i = 0;
                                foreach (DataRow dataRow1 in dataRows1)
                                {
                                    while (i < dataRows2.Length && (int)dataRow1["Id"] > (int)dataRows2[i]["Id"])
                                        i++;
                                    if (i < dataRows2.Length && (int)dataRow1["Id"] == (int)dataRows2[i]["Id"])
                                        dataRows2[i]["Mark"] = Boolean.TrueString;
                                }
                            }
                        }
                        else
                            this.splitContainerMessages.Visible = false;

                        // PRO DALSI CASTI SEARCH - DATA MERGE
                        if (searchData.BlockNumber > 0)
                        {
                            // Later blocks are merged into the shown DataSet, and the saved scroll
                            // index is applied again after the merge.
                            this.dsMessages.Merge(searchData.DataSet);
                            if (firstDisplayedScrollingRowIndex >= 0 &
                                firstDisplayedScrollingRowIndex < this.dataGridViewMessages.Rows.Count)
                                this.dataGridViewMessages.FirstDisplayedScrollingRowIndex =
                                    firstDisplayedScrollingRowIndex;
                        }

                        BindDataAfter(this.IsNewSearch);


                        // On a refresh rather than a new search, the previously current message is
                        // selected again from the saved grid position. When no column is scrolled
                        // into view, autoSelectColumnIndex picks the cell's column.
                        if (!this.IsNewSearch)
                        {
                            var rowToSeleciton = gridPosition.LoadGridPosition(false);
                            this.enableSynchro = true;
                            if (rowToSeleciton != null)
                            {
                                var columnIndex = this.dataGridViewMessages.FirstDisplayedScrollingColumnIndex;
                                if (columnIndex < 0) columnIndex = this.autoSelectColumnIndex;
                                this.dataGridViewMessages.CurrentCell = rowToSeleciton.Cells[columnIndex];
                            }
                        }


                        this.enableSynchro = true;
                        if (firstDisplayedScrollingRowIndex >= 0 &
                            firstDisplayedScrollingRowIndex < this.dataGridViewMessages.Rows.Count)
                            this.dataGridViewMessages.FirstDisplayedScrollingRowIndex =
                                firstDisplayedScrollingRowIndex;

                        this.BindDataGridAfter();


                        if (firstDisplayedScrollingRowIndex >= 0 &
                            firstDisplayedScrollingRowIndex < this.dataGridViewMessages.Rows.Count)
                        {
                            this.dataGridViewMessages.FirstDisplayedScrollingRowIndex =
                                firstDisplayedScrollingRowIndex;

                            // _firstSearch is cleared only when the view is at the top after block
                            // 0 or a synchronous bind (block -1).
                            if (firstDisplayedScrollingRowIndex == 0 && searchData.BlockNumber <= 0)
                                this._firstSearch = false;
                        }


                        this.toolStripProgressBarSearch.Visible = false;
                        // A background block (number 0 or more) that is not the last clears
                        // StartSearch, so the next block is merged rather than replacing the data,
                        // and BindData requests the next number. A synchronous bind has block -1
                        // and never continues.
                        if (searchData.BlockNumber >= 0 && searchData.DataSet != null &&
                            searchData.DataSet.Tables.Count > 0)
                        {
                            Application.DoEvents();
                            if (!searchData.LastBlock)
                            {
                                searchData.StartSearch = false;
                                BindData(true, searchData.BlockNumber + 1);
                            }
                        }

                        // The search text is added to the autocomplete list only if it is not
                        // already there, so repeated searches add no duplicates.
                        if (!this.textBoxSearch.AutoCompleteCustomSource.Contains(this.textBoxSearch.Text))
                            this.textBoxSearch.AutoCompleteCustomSource.Add(this.textBoxSearch.Text);
                    }
                    else
                        this.BindDataGridAfter();
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
            finally
            {
                this._autoReadEnabled = true;
            }
        }
        #endregion SEARCH


        #region CHECKBOX
        private void checkBoxFullText_CheckedChanged(object sender, EventArgs e)
        {
        }
        #endregion CHECKBOX


        #region TOOLSTRIP ITEMS
        private void FormMessages_CursorChanged(object sender, EventArgs e)
        {
            // Keeps the grid's cursor in step with the form's, so the wait cursor set during
            // binding also shows over the grid.
            this.dataGridViewMessages.Cursor = this.Cursor;
        }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            NewMessage();
        }

        private static void NewMessage()
        {
            // The new-message form is shown only when IsDisposed is false right after
            // construction.
            var formMessageNew = new FormMessage();
            if (!formMessageNew.IsDisposed)
                formMessageNew.Show();
        }

        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        private void checkBoxPreview_CheckedChanged(object sender, EventArgs e)
        {
            // Preview off minimises every attachment and preview on restores them. Any exception
            // from the loop is ignored, and the layout is recomputed afterwards.
            try
            {
                foreach (C_Attachment atachment in this.c_AttachmentPanelButtons.c_AttachmentsPanel.Controls)
                    atachment.Minimized = !this.c_AttachmentPanelButtons.checkBoxPreview.Checked;
            }
            catch
            { }
            this.ResizeAttachment();
        }

        private void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        #endregion TOOLSTRIP ITEMS



        #region EVENTS
        private void c_ComboBoxBuddies_OnButtonClick(object sender, EventArgs e)
        {
        }


        private void dataGridViewMessages_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
        }

        private void dataGridViewMessages_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            OpenMessage();
        }

        /// <summary>
        /// In trial mode, the message opens only when usage statistics exist and ExpiredDays is at
        /// most 30; otherwise the limitation dialog is shown instead. The current cell is then
        /// opened with messageClickType.
        /// </summary>
        private void OpenMessage()
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Trial)
            {
                if (_statValue == null || _statValue.ExpiredDays > 30)
                {
                    var form = new FormLimitation();
                    form.ShowDialog();
                    return;
                }
            }

            ShowMessageReadOnly(this.dataGridViewMessages.CurrentCell, messageClickType);
        }

        /// <summary>
        /// Drafts open for editing in FormMessage with the form's selected account and folder.
        /// Other types open modally in FormMessageReadOnly. That form is shown only when both its
        /// account, found by the row's server and login, and its folder, built from the row's
        /// folder row, are found; it is disposed afterwards either way. Errors are shown through
        /// C_Exception.ShowException.
        /// </summary>
        private void ShowMessageReadOnly(DataGridViewCell currentCell, FormMessage.MessageType messageType)
        {
            try
            {
                if (currentCell != null)
                {
                    int rowIndex = currentCell.RowIndex;
                    DataRow messagesRow = this.GetMessageRow(currentCell.RowIndex);
                    if (messagesRow != null)
                    {
                        if (messageType == FormMessage.MessageType.Draft)
                        {
                            var formMessage = new FormMessage(this, this._selectedAccount, this._selectedFolder);
                            formMessage.LoadFromRow(messagesRow, messageType);
                            formMessage.Show();
                        }
                        else
                        {
                            var formMessageReadOnly = new FormMessageReadOnly(this, currentCell, this.SelectedBuddy);

                            // set account and folder object
                            DataRow folderRow = this.messages.FindFolderRow(this.sqLite.Connection, messagesRow);
                            formMessageReadOnly.Account
                                = Program.FormSettings.Accounts.FindAccount(
                                    C_Functions.GetFieldValueString(messagesRow, "ServerIncoming"),
                                    C_Functions.GetFieldValueString(messagesRow, "LoginName"));
                            formMessageReadOnly.Folder
                                = C_Messages.FolderFromFolderRow(
                                    formMessageReadOnly.Account, null, folderRow);

                            Application.DoEvents();

                            if (formMessageReadOnly.Folder != null & formMessageReadOnly.Account != null)
                            {
                                formMessageReadOnly.DataRow = messagesRow;
                                formMessageReadOnly.ShowDialog();
                            }
                            formMessageReadOnly.Dispose();
                            formMessageReadOnly = null;
                            GC.Collect();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Opens a composing FormMessage for reply, reply-all or forward, loaded from the full
        /// message row. As on the read-only path, the form is loaded and shown only when both
        /// account and folder are found. isEmbededImage is cleared first.
        /// </summary>
        private void ShowMessage(int rowIndex, FormMessage.MessageType messageType)
        {
            try
            {
                this.isEmbededImage = false;
                DataRow messagesRow = this.GetMessageRow(rowIndex);
                var formMessage = new FormMessage();
                if (!formMessage.IsDisposed)
                {
                    // set account and folder object
                    DataRow folderRow = this.messages.FindFolderRow(this.sqLite.Connection, messagesRow);
                    formMessage.Account
                        = Program.FormSettings.Accounts.FindAccount(
                            C_Functions.GetFieldValueString(messagesRow, "ServerIncoming"),
                            C_Functions.GetFieldValueString(messagesRow, "LoginName"));
                    formMessage.Folder
                        = C_Messages.FolderFromFolderRow(
                            formMessage.Account, null, folderRow);

                    if (formMessage.Folder != null & formMessage.Account != null)
                    {
                        formMessage.LoadFromRow(messagesRow, messageType);
                        formMessage.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// A null cell gives null instead of a lookup.
        /// </summary>
        public DataRow GetMessageRow(DataGridViewCell currentCell)
        {
            if (currentCell != null)
                return this.GetMessageRow(currentCell.RowIndex);
            else
                return null;
        }

        /// <summary>
        /// Maps a grid row to the full message row. The row's bound DataRowView supplies
        /// ServerIncoming, LoginName, FolderId and MessageUid, and messages.GetMessageRow looks the
        /// message up by them. The row at rowIndex must be bound to a DataRowView.
        /// </summary>
        public DataRow GetMessageRow(int rowIndex)
        {
            DataGridViewRow currentRow = this.dataGridViewMessages.Rows[rowIndex];
            DataRowView dataRowView = currentRow.DataBoundItem as DataRowView;

            DataRow messageDataRowView = dataRowView.Row;
            string id = dataRowView["Id"].ToString();
            DataRow messageRow = messages.GetMessageRow(
                C_Functions.GetFieldValueString(messageDataRowView, "ServerIncoming"),
                C_Functions.GetFieldValueString(messageDataRowView, "LoginName"),
                C_Functions.GetFieldValueLong(messageDataRowView, "FolderId"),
                C_Functions.GetFieldValueString(messageDataRowView, "MessageUid"), true);
            return messageRow;
        }

        /// <summary>
        /// Handles multi-row marking. With Ctrl held, the current row's Mark is flipped. When a
        /// range start _rowFrom is set, every row between it and the current row, in either
        /// direction, has its Mark flipped, and the start is then cleared. Example: start row 7 and
        /// current row 4 flip rows 4 to 7. Marks are toggled rather than set, so marked rows in the
        /// range become unmarked.
        /// </summary>
        private void dataGridViewMessages_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // MARK MULTIPLE ROWS
            try
            {
                // Mono's check box raises no CurrentCellDirtyStateChanged, so its tick is committed here,
                // and the row's edit is ended so that the Mark is seen by the marked-rows selects
                this.dataGridViewMessages.CommitEdit(DataGridViewDataErrorContexts.Commit);
                this.bindingSourceMessages.EndEdit();
                if (this._gridCtrlPressed)
                {
                    if (this.dataGridViewMessages.CurrentRow != null)
                    {
                        this.dataGridViewMessages.CurrentRow.Cells[this.ColumnMark.Name].Value
                            = !GetBoolValue(this.dataGridViewMessages.CurrentRow.Cells[this.ColumnMark.Name].Value);
                    }
                }

                if (this.dataGridViewMessages.CurrentRow != null && this._rowFrom != null)
                {
                    int from = this._rowFrom.Index;
                    int to = this.dataGridViewMessages.CurrentRow.Index;
                    if (from > to)
                    {
                        to = this._rowFrom.Index;
                        from = this.dataGridViewMessages.CurrentRow.Index;
                    }
                    for (int i = from; i <= to; i++)
                    {
                        this.dataGridViewMessages.Rows[i].Cells[this.ColumnMark.Name].Value
                            = !GetBoolValue(
                                this.dataGridViewMessages.Rows[i].Cells[this.ColumnMark.Name].Value);
                    }
                    this._rowFrom = null;
                }
            }
            catch { }

        }

        private void toolStripButtonReplay_Click(object sender, EventArgs e)
        {
            ReplayMessage();
        }

        private void ReplayMessage()
        {
            // With no current row, nothing opens.
            if (this.dataGridViewMessages.CurrentRow != null)
            {
                this.ShowMessage(this.dataGridViewMessages.CurrentRow.Index, FormMessage.MessageType.Reply);
            }
        }

        private void ReplayAllMessage()
        {
            // In trial mode, the limitation dialog is shown instead of a reply-all.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Trial)
            {
                var form = new FormLimitation();
                form.ShowDialog();
                return;
            }

            if (this.dataGridViewMessages.CurrentRow != null)
            {
                this.ShowMessage(this.dataGridViewMessages.CurrentRow.Index, FormMessage.MessageType.ReplyAll);
            }
        }

        private void toolStripButtonReplayAll_Click(object sender, EventArgs e)
        {
            ReplayAllMessage();
        }


        private void buttonSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void Search()
        {
            // In trial mode the search is refused and the limitation dialog is shown; otherwise
            // StartSearching runs.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Trial)
            {
                // A refused search leaves no clause of its own for the next one.
                _sqlWherePriority = null;
                _sqlOrderByPriority = null;
                var form = new FormLimitation();
                form.ShowDialog();
                return;
            }

            StartSearching();
        }

        /// <summary>
        /// After press ENTER
        /// </summary>
        private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, so pressing Enter in the box starts the same search as the
            // button.
            if (e.KeyValue == 13)
            {
                this.StartSearching();
            }
        }

        private void toolStripButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region FORWARD
        private void toolStripButtonForward_Click(object sender, EventArgs e)
        {
            ForwardMessage();
        }

        private void ForwardMessage()
        {
            // In trial mode, the limitation dialog is shown instead of a forward.
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Trial)
            {
                var form = new FormLimitation();
                form.ShowDialog();
                return;
            }

            if (this.dataGridViewMessages.CurrentRow != null)
            {
                this.ShowMessage(this.dataGridViewMessages.CurrentRow.Index, FormMessage.MessageType.Forward);
            }
        }
        #endregion FORWARD

        #region READ/UNREAD

        private void toolStripButtonReadUnread_Click(object sender, EventArgs e)
        {
            // Removing the IMAP \Seen flag turns the message back to unread. UpdateFlags gets null
            // as its third argument and wait set to false.
            var flags = new C_Email.C_Flags(@"\Seen");
            IMAP_Flags_SetType flagsType = IMAP_Flags_SetType.Remove;
            bool wait = false;
            this.UpdateFlags(flags, flagsType, null, wait);
        }
        #endregion READ/UNREAD
        #endregion EVENTS
    }
}
