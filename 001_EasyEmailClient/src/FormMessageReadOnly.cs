/*
 * Shows one stored email message in a read-only window: header labels, an HTML or plain-text body,
 * and an attachments strip. The owning FormMessages list drives the window. Assigning CurrentCell
 * asks the list for the message DataRow. Assigning DataRow renders the message and rebuilds the
 * Move/Copy folder menus. When unsecure content is allowed, cid: image references are pointed into
 * the temp directory and the matching attachments are saved there. That directory is deleted when
 * the window closes. Most toolbar and attachment actions show a FormLimitation dialog instead of
 * acting when the app runs in Standard mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using HtmlEditorClassLibrary;
using Microsoft.Win32;

namespace EasyEmailClient
{
    public class FormMessageReadOnly : Form
    {

        /// <summary>
        /// Used only to add the "P" marker to a message's Stat column once the user allows its
        /// blocked content.
        /// </summary>
        private C_Data _data = new C_Data();
        private C_Account _account;
        private C_Folder _folder;
        private DataRow _dataRow;
        /// <summary>
        /// Message and folder helper used to list folders, find the current folder and move a
        /// message to Trash.
        /// </summary>
        private C_Messages messages = new C_Messages();
        private DataGridViewCell _currentCell;
        /// <summary>
        /// Folder row of the message on display, found in LoadMoveFolderItems and used to leave
        /// that folder out of the Move/Copy menus.
        /// </summary>
        private DataRow currentFolderRow;
        /// <summary>
        /// Out value from GetSecureHtml: true when the filter removed something, which decides
        /// whether the orange blocked-content banner shows.
        /// </summary>
        private bool foundUnsecureTag;
        private FormMessages _formMessages;
        /// <summary>
        /// Grid that owns the displayed cell. Navigation reads the new current cell from this grid,
        /// because _currentCell may already be detached from it.
        /// </summary>
        private DataGridView dataGridView;
        private C_Buddy _selectedBuddy;
        /// <summary>
        /// Directory taken from the owning FormMessages. Rewritten image sources point here and
        /// embedded attachments are saved here. FormClosed deletes it.
        /// </summary>
        private string _tempPath;
        /// <summary>
        /// Set to true by ShowEmbededImages when it rewrites a cid: source. SaveEmbededImages saves
        /// files only while this is true.
        /// </summary>
        private bool isEmbededImage;
        /// <summary>
        /// Connection passed to the folder queries in LoadMoveFolderItems.
        /// </summary>
        C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);
        /// <summary>
        /// Control that the shared clipboard menu was opened on, recorded in Opening and cleared
        /// after the copy.
        /// </summary>
        private Control _selectedControl;
        /// <summary>
        /// Checked in FormClosed to decide whether the window position is saved. It starts true,
        /// and SizeChanged sets it to true again.
        /// </summary>
        private bool _saveLocation = true;

        /// <summary>
        /// Does not load a message. Content appears only once CurrentCell or DataRow is assigned.
        /// Move and Copy are hidden in Standard mode, so their limitation dialogs are reached only
        /// through other paths.
        /// </summary>
        public FormMessageReadOnly(FormMessages formMessages, DataGridViewCell currentCell, C_Buddy selectedBuddy)
        {
            InitializeComponent();
            WindowSize();

            _formMessages = formMessages;
            _tempPath = formMessages.TempPath;
            _selectedBuddy = selectedBuddy;

            toolStripDropDownButtonMove.Visible = (Program.FormBuddies.AppMode != C_Functions.AppMode.Standard);
            toolStripDropDownButtonCopy.Visible = (Program.FormBuddies.AppMode != C_Functions.AppMode.Standard);

            _currentCell = currentCell;
            if (_currentCell != null)
            {
                dataGridView = _currentCell.DataGridView;
            }
        }

        /// <summary>
        /// Puts the window at the top-left corner of the primary screen and sizes it to leave room
        /// for FormBuddies. With a 1920x1040 working area and a FormBuddies width of 300, it
        /// becomes 1614x1000. A 2560-wide screen gives 2254, which is capped to 1756.
        /// FormMessageReadOnly_Load can then replace these bounds with a saved position.
        /// </summary>
        private void WindowSize()
        {
            this.Left = 0;
            this.Top = 0;
            this.Width = Screen.PrimaryScreen.WorkingArea.Width - Program.FormBuddies.Width - 6;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - 40;

            if (this.Width > 1756)
            {
                this.Width = 1756;
            }
        }

        public C_Folder Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        public C_Account Account
        {
            get { return _account; }
            set { _account = value; }
        }

        public C_Buddy SelectedBuddy
        {
            set { _selectedBuddy = value; }
            get { return _selectedBuddy; }
        }

        /// <summary>
        /// The setter resolves the message row through _formMessages.GetMessageRow and assigns it
        /// to DataRow, which re-renders the whole window. A null cell is only stored. dataGridView
        /// changes only when the new cell is still attached to a grid, so a detached cell leaves
        /// the previous grid in place.
        /// </summary>
        public DataGridViewCell CurrentCell
        {
            set
            {
                _currentCell = value;
                if (_currentCell != null)
                {
                    DataGridViewRow row = _currentCell.OwningRow;
                    object rowObject = row.DataBoundItem;
                    DataRow = _formMessages.GetMessageRow(_currentCell);

                    if (_currentCell.DataGridView != null)
                    {
                        dataGridView = _currentCell.DataGridView;
                    }
                }
            }
            get { return _currentCell; }
        }

        /// <summary>
        /// _dataRow must be assigned before LoadFromRow runs, because ShowMessageBody reads the
        /// field, not the parameter. The body is rendered first, then the folder menus are rebuilt.
        /// </summary>
        public DataRow DataRow
        {
            set
            {
                _dataRow = value;
                LoadFromRow(_dataRow, FormMessage.MessageType.Preview);
                LoadMoveFolderItems(_dataRow);
            }
            get
            {
                return _dataRow;
            }
        }

        /// <summary>
        /// Both menus get the same list: every folder of Account whose Attributes are null, or
        /// contain neither "\noselect" nor "\allmail" in any letter case, minus the folder the
        /// message is in. For example, "\HasNoChildren \AllMail" is left out. Any exception is
        /// swallowed, so the menus stay as far as the loops got.
        /// </summary>
        private void LoadMoveFolderItems(DataRow currentMessageRow)
        {
            try
            {
                currentFolderRow = messages.FindFolderRow(sqLite.Connection, currentMessageRow);

                DataTable folders = messages.GetFolders(sqLite.Connection, Account, null);
                toolStripDropDownButtonMove.DropDownItems.Clear();
                foreach (DataRow folderRow in folders.Rows)
                {
                    if (folderRow["Attributes"] == DBNull.Value
                        || (!(folderRow["Attributes"].ToString().ToLower().Contains("\\noselect")
                         | folderRow["Attributes"].ToString().ToLower().Contains("\\allmail"))))
                    {
                        // Compares FullPathFriendly without regard to case, so the current folder
                        // never appears as its own target.
                        if (currentFolderRow["FullPathFriendly"].ToString().ToLower() 
                            != folderRow["FullPathFriendly"].ToString().ToLower())
                        {
                            toolStripDropDownButtonMove.DropDownItems.Add(folderRow["FullPathFriendly"].ToString());
                        }
                    }
                }

                toolStripDropDownButtonCopy.DropDownItems.Clear();
                foreach (DataRow folderRow in folders.Rows)
                {
                    if (folderRow["Attributes"] == DBNull.Value 
                    || (!(folderRow["Attributes"].ToString().ToLower().Contains("\\noselect")
                         | folderRow["Attributes"].ToString().ToLower().Contains("\\allmail"))))
                    {
                        if (currentFolderRow["FullPathFriendly"].ToString().ToLower()
                            != folderRow["FullPathFriendly"].ToString().ToLower())
                        {
                            toolStripDropDownButtonCopy.DropDownItems.Add(folderRow["FullPathFriendly"].ToString());
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills the header labels, binds attachments, decides whether HTML is filtered, then
        /// renders the body. Any exception is shown through C_Exception rather than thrown to the
        /// caller.
        /// </summary>
        public void LoadFromRow(DataRow rowDetail, FormMessage.MessageType messageType)
        {

            try
            {
                string BodyEncoding = C_Functions.GetFieldValueString(rowDetail, "BodyEncoding");

                Encoding bodyEncoding = Encoding.UTF8;

                string emailTo = C_Functions.GetFieldValueString(rowDetail, "EmailTo");
                string emailFrom = C_Functions.GetFieldValueString(rowDetail, "EmailFrom");

                labelFrom.Text = emailFrom;
                labelCc.Text = C_Functions.GetFieldValueString(rowDetail, "Cc");
                labelBcc.Text = C_Functions.GetFieldValueString(rowDetail, "Bcc");
                ShowHideBcc();

                labelTo.Text = emailTo;
                labelSubject.Text = C_Functions.GetFieldValueString(rowDetail, "Subject");

                // If DateField does not parse, the label shows the current local time instead of a
                // blank.
                string DateField = C_Functions.GetFieldValueString(rowDetail, "DateField");
                DateTime dt = DateTime.Now;

                try
                {
                    dt = DateTime.Parse(DateField);
                }
                catch
                {
                }
                labelDate.Text = dt.ToString();

                // For a Reply the attachments panel keeps its previous RowDetail. The strip is
                // then shown only when the panel holds at least one control.
                if (messageType != FormMessage.MessageType.Reply)
                {
                    c_AttachmentPanelButtons.c_AttachmentsPanel.RowDetail = rowDetail;
                }

                c_AttachmentPanelButtons.Visible = c_AttachmentPanelButtons.c_AttachmentsPanel.Controls.Count > 0;

                // The filter starts on. A Stat containing ",P,", which is the marker that
                // ShowMessageBody stores, turns it off for good. Otherwise the account setting
                // applies, and the buddy setting then overrides it. Example: empty Stat, account
                // blocks, buddy does not block, so the result is false and the HTML is shown
                // unfiltered.
                string stat = global::Global_Fun.GetFieldValueString(rowDetail,"Stat");
                bool secure = true;
                if (!string.IsNullOrEmpty(stat))
                {
                    secure = !stat.Contains(",P,");
                }
                if (secure & Account != null)
                {
                    secure = Account.BlockUnsecureContent;
                }
                if (secure & SelectedBuddy != null)
                {
                    secure = SelectedBuddy.BlockUnsecureContent;
                }

                // Passes _dataRow, not rowDetail. The two are the same row only when the call
                // comes through the DataRow setter.
                ShowMessageBody(_dataRow, secure , false);

              }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Hides each Cc/Bcc value and its caption together when the value is empty.
        /// </summary>
        private void ShowHideBcc()
        {
            labelCc.Visible = (!string.IsNullOrEmpty(labelCc.Text));
            labelCcDescription.Visible = labelCc.Visible;
            labelBcc.Visible = (!string.IsNullOrEmpty(labelBcc.Text));
            labelBccDescription.Visible = labelBcc.Visible;
        }

        /// <summary>
        /// Parses the From label text as an address. If the text is not a valid address, the click
        /// does nothing. Otherwise its display name and address are offered to FormBuddies as a new
        /// buddy.
        /// </summary>
        private void linkLabelFrom_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MailAddress ma;
            try
            {
                ma = new MailAddress(labelFrom.Text);
            }
            catch (FormatException)
            {
                return;
            }
            Program.FormBuddies.AddNewBuddy(ma.DisplayName, ma.Address);
        }

        /// <summary>
        /// HTML takes priority. The plain-text body is read only when BodyHtml is null or empty.
        /// With secure true, the HTML goes through GetSecureHtml and the banner reflects whether
        /// anything was removed. Otherwise cid: sources are rewritten to temp-path files and the
        /// attachments are written there.
        /// </summary>
        private void ShowMessageBody(DataRow row, bool secure, bool saveFlag)
        {
            Encoding bodyEncoding = Encoding.UTF8;
            string bodyHtml = C_Functions.GetFieldBlobString(row, "BodyHtml", bodyEncoding);

            if (!string.IsNullOrEmpty(bodyHtml))
            {
                panelTextMessage.Visible = false;

                if (secure)
                {
                    bodyHtml = global::Global_Fun.GetSecureHtml(bodyHtml,out foundUnsecureTag);
                    flowLayoutPanelBlocked.Visible = foundUnsecureTag;
                }
                else
                {
                    flowLayoutPanelBlocked.Visible = false;

                    bodyHtml = ShowEmbededImages(bodyHtml);
                    bodyHtml = SaveEmbededImages(false, bodyHtml);
                }

                c_HtmlEditor.Visible = true;
                c_HtmlEditor.TextHtml = bodyHtml;
                c_HtmlEditor.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);
            }
            else
            {
                c_HtmlEditor.Visible = false;
                flowLayoutPanelBlocked.Visible = false;
                string bodyText = C_Functions.GetFieldBlobString(row, "BodyText", bodyEncoding);
                richTextBoxMessage.Text = bodyText;
                panelTextMessage.Visible = true;
            }

            // Only an explicit unblock (saveFlag) makes the choice permanent. It adds "P" to the
            // message's Stat in storage and copies the returned value into the in-memory row, so
            // the ",P," check in LoadFromRow lets the content through on the next load.
            if (saveFlag && !secure )
            {
                string stat = _data.AddStat("T_Messages", "Stat", "P", "Where id='" + row["Id"].ToString() + "'", null);
                row.BeginEdit();
                row["Stat"] = stat;
                row.EndEdit();
            }
        }

        /// <summary>
        /// For each attachment, the file name is the temp path plus the attachment name with any
        /// '&lt;' and '&gt;' trimmed from its ends. Names that resolve outside the temp path are
        /// skipped. In the HTML, "dir\ContentId" (left by ShowEmbededImages) becomes "dir\Name",
        /// and then the file is saved. Example: temp C:\T, ContentId "abc", Name "logo.png" turns
        /// C:\T\abc into C:\T\logo.png. A failure on one attachment is swallowed and the loop moves
        /// to the next one.
        /// </summary>
        private string SaveEmbededImages(bool secure, string bodyHtml)
        {
            string bbodyHtml = bodyHtml;

            if (!secure & isEmbededImage)
            {
                foreach (C_Attachment c_attachment in c_AttachmentPanelButtons.c_AttachmentsPanel.Controls)
                {
                    try
                    {
                        string fullFileName = _tempPath + "\\" + c_attachment.Attachment.Name.Trim(new char[] { '<', '>' });
                        if (!IsInsideTempPath(fullFileName))
                        {
                            continue;
                        }
                        string dir = Path.GetDirectoryName(fullFileName);
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }

                        bbodyHtml = bbodyHtml.Replace(dir
                        + "\\" + c_attachment.Attachment.ContentId, dir + "\\" + c_attachment.Attachment.Name);

                        c_attachment.SaveAttachmentAs(c_attachment.Attachment, fullFileName, false);
                    }
                    catch { }
                }
            }
             return bbodyHtml;
        }

        /// <summary>
        /// Both paths are fully resolved before comparing, letter case ignored. The file must lie
        /// strictly below the root, so the root itself is rejected by the length test. Example:
        /// temp C:\T and name "..\x.txt" resolve to C:\x.txt, which does not start with C:\T\, so
        /// the result is false.
        /// </summary>
        private bool IsInsideTempPath(string fileName)
        {
            string root = Path.GetFullPath(_tempPath + "\\");
            string full = Path.GetFullPath(fileName);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }
        

        /// <summary>
        /// For each "src=" it searches forward for a double-quoted "cid:" and, only if none is
        /// found, a single-quoted one. It drops the four "cid:" characters after the quote and
        /// inserts the temp path plus a backslash. Example: src="cid:abc" with temp C:\T becomes
        /// src="C:\T\abc". The search then resumes just after that quote, and the loop ends when no
        /// "src=" is left.
        /// </summary>
        private string ShowEmbededImages(string bodyHtml)
        {

            int pos = 0;
            int posSrc = 0;
            while (posSrc >= 0)
            {
                posSrc = bodyHtml.IndexOf("src=", pos, StringComparison.CurrentCultureIgnoreCase);
                if (posSrc >= 0)
                {
                    int posStart = bodyHtml.IndexOf("\"cid:", posSrc, StringComparison.CurrentCultureIgnoreCase);
                    if (posStart < 0)
                    {
                        posStart = bodyHtml.IndexOf("'cid:", posSrc, StringComparison.CurrentCultureIgnoreCase);
                    }
                    if (posStart >= 0)
                    {

                        isEmbededImage = true;
                        bodyHtml = bodyHtml.Remove(posStart + 1, 4);
                        bodyHtml = bodyHtml.Insert(posStart + 1, _tempPath + "\\");

                        pos = posStart + 1;
                    }
                    else
                    {
                        pos = posSrc + 1;
                    }
                }
            }
            return bodyHtml;
        }

        /// <summary>
        /// Re-renders the current row with filtering off and saveFlag on, which also stores the
        /// unblock in Stat. It then runs the image save pass again over the editor's current HTML
        /// and reloads the browser.
        /// </summary>
        private void linkLabelEnableBlockedImages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowMessageBody(_dataRow, false, true);
            c_HtmlEditor.TextHtml = SaveEmbededImages(false, c_HtmlEditor.TextHtml);
            c_HtmlEditor.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);

        }

        /// <summary>
        /// In Standard mode only the limitation dialog appears.
        /// </summary>
        private void toolStripButtonReplay_Click(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }
            else
            {
                    Replay(FormMessage.MessageType.Reply);
            }
        }

        /// <summary>
        /// Opens a compose window filled from this message for the given reply type, then closes
        /// this viewer, which also deletes its temp directory.
        /// </summary>
        private void Replay(FormMessage.MessageType messageType)
        {
            FormMessage fm = new FormMessage(_formMessages, Account, Folder);
            fm.LoadFromRow(_dataRow, messageType);
            fm.Show();
            this.Close();
        }


        private void toolStripButtonForward_Click(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }
            else
            {
                FormMessage fm = new FormMessage(_formMessages, Account, Folder);
                fm.LoadFromRow(_dataRow, FormMessage.MessageType.Forward);
                fm.Show();
                this.Close();
            }
        }

        /// <summary>
        /// Moves the message to the "\Trash" special folder and re-binds every open FormMessages
        /// list so it drops the row, then closes the viewer.
        /// </summary>
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                messages.MoveToSpecialFolder(_dataRow, "\\Trash");
                this.Cursor = Cursors.Default;
                foreach (Form frm in Application.OpenForms)
                {
                    FormMessages f = frm as FormMessages;
                    if (f != null)
                    {
                        f.BindData(true, 0);
                    }
                }
                this.Close();
            }
        }

        /// <summary>
        /// The displayed cell is made current again first, so the list steps from the message shown
        /// here rather than from whatever the user selected in the grid since. Assigning the grid's
        /// new current cell back to CurrentCell loads that message into this window.
        /// </summary>
        private void toolStripButtonPrevMessage_Click(object sender, EventArgs e)
        {
            if (_currentCell.DataGridView != null && _currentCell.RowIndex >= 0)
            {
                _currentCell.DataGridView.CurrentCell = _currentCell;
            }
            _formMessages.PrevMessage();

            CurrentCell = dataGridView.CurrentCell;
        }

        /// <summary>
        /// Same reselect, step and reload sequence as the previous-message button, moving forward.
        /// </summary>
        private void toolStripButtonNextMessage_Click(object sender, EventArgs e)
        {
            if (_currentCell.DataGridView != null && _currentCell.RowIndex >= 0)
            {
                _currentCell.DataGridView.CurrentCell = _currentCell;
            }
            _formMessages.NextMessage();

            CurrentCell = dataGridView.CurrentCell;
        }

        /// <summary>
        /// Same sequence, letting the list pick the previous unread message.
        /// </summary>
        private void toolStripButtonPrevUnread_Click(object sender, EventArgs e)
        {
            if (_currentCell.DataGridView != null && _currentCell.RowIndex >= 0)
            {
                _currentCell.DataGridView.CurrentCell = _currentCell;
            }
            _formMessages.PrevUnread();

            CurrentCell = dataGridView.CurrentCell;
        }

        /// <summary>
        /// Same sequence, letting the list pick the next unread message.
        /// </summary>
        private void toolStripButtonNextUnread_Click(object sender, EventArgs e)
        {
            if (_currentCell.DataGridView != null && _currentCell.RowIndex >= 0)
            {
                _currentCell.DataGridView.CurrentCell = _currentCell;
            }
            _formMessages.NextUnread();

            CurrentCell = dataGridView.CurrentCell;
        }

        /// <summary>
        /// The clicked item's text is a folder FullPathFriendly value, which the list uses to find
        /// the target folder. The window then shows whichever row the grid makes current after the
        /// move.
        /// </summary>
        private void toolStripDropDownButtonMove_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (_currentCell.RowIndex >= 0)
            {
                _currentCell.DataGridView.CurrentCell = _currentCell;
            }
            _formMessages.MoveToFolder(C_Messages.FolderFindMode.byFullPathFriendly, e.ClickedItem.Text, C_Filter.TMessageCommand.MoveToFolder);

            CurrentCell = dataGridView.CurrentCell;
        }

        /// <summary>
        /// The dropdown items do the work. A click on the button itself only shows the limitation
        /// dialog in Standard mode.
        /// </summary>
        private void toolStripDropDownButtonMove_Click(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }

        }

        private void toolStripDropDownButtonCopy_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (_currentCell.RowIndex >= 0)
            {
                _currentCell.DataGridView.CurrentCell = _currentCell;
            }
            _formMessages.MoveToFolder(C_Messages.FolderFindMode.byFullPathFriendly, e.ClickedItem.Text, C_Filter.TMessageCommand.CopyToFolder);

            CurrentCell = dataGridView.CurrentCell;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns without a dialog only for Basic and Manager. Every other mode gets the
        /// limitation dialog.
        /// </summary>
        private void toolStripDropDownButtonCopy_Click(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Basic | Program.FormBuddies.AppMode == C_Functions.AppMode.Manager)
            {
                return;
            }
            FormLimitation fl = new FormLimitation();
            fl.ShowDialog();
        }

        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }
            else
            {
                c_HtmlEditor.Print();
            }


        }

        /// <summary>
        /// Disposes the HTML editor and attachment panel, ignoring any errors, then deletes the
        /// temp directory with its saved images, and saves the window position when _saveLocation
        /// is set.
        /// </summary>
        private void FormMessageReadOnly_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                c_HtmlEditor.Dispose();
                c_HtmlEditor = null;
            }
            catch { }

            try
            {
                c_AttachmentsPanel.Dispose();
                c_AttachmentsPanel = null;
            }
            catch { }

            C_Functions.DeleteDirectory(_tempPath);

            if (_saveLocation)
            { C_Functions.SaveControlPosition((Form)this); }
            

        }




        /// <summary>
        /// A saved position, if any, replaces the bounds set by WindowSize.
        /// </summary>
        private void FormMessageReadOnly_Load(object sender, EventArgs e)
        {
            C_Functions.LoadControlPosition(this);
            c_HtmlEditor.Focus();
        }

        private void toolStripButtonReplayAll_Click(object sender, EventArgs e)
        {

            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }
            else
            {
                Replay(FormMessage.MessageType.ReplyAll);
            }
        }

        /// <summary>
        /// Opens a link from the plain-text body only when it parses as an absolute URI and
        /// C_HtmlEditor.IsExternalLink accepts it. Any other link is ignored.
        /// </summary>
        private void richTextBoxMessage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri uri;
            if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri) && C_HtmlEditor.IsExternalLink(uri))
            {
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
}

        /// <summary>
        /// Applies the Cc/Bcc visibility again once the window has been shown.
        /// </summary>
        private void FormMessageReadOnly_Shown(object sender, EventArgs e)
        {
            ShowHideBcc();
        }

        private void toolStripMenuItemAddToClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(labelSubject.Text);
        }

        private void c_AttachmentPanelButtons_BeforeSave(object sender, C_AttachmentPanelButtons.BeforeSaveAttachmentEventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                e.Cancel = true;
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }
        }

        private void c_AttachmentPanelButtons_BeforeShow(object sender, C_AttachmentsPanel.BeforeShowAttachmentEventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
            {
                e.Cancel = true;
                FormLimitation fl = new FormLimitation();
                fl.ShowDialog();
            }
        }

        /// <summary>
        /// One menu serves the rich text box and several header labels. SourceControl tells the
        /// copy handler which one it was opened on.
        /// </summary>
        private void contextMenuStripClipboard_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip source = sender as ContextMenuStrip;
            _selectedControl = source.SourceControl;
        }

        /// <summary>
        /// For the rich text box, the selection is copied when there is one, otherwise the full
        /// text. Its "\n" line ends are widened to "\r\n" so pasted text keeps its line breaks.
        /// Labels copy their Text unchanged.
        /// </summary>
        private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_selectedControl != null)
            {
                string text = _selectedControl.Text;

                RichTextBox richText = _selectedControl as RichTextBox;
                if (richText != null)
                {
                    if (!string.IsNullOrEmpty(richText.SelectedText))
                    {
                        text = richText.SelectedText;
                    }
                    if (text != null)
                    {
                        text = text.Replace("\n", "\r\n");
                        Clipboard.SetText(text);
                    }
                }
                else if (text != null)
                {
                    Clipboard.SetText(text);
                }
                _selectedControl = null;
            }

        }

        private void FormMessageReadOnly_SizeChanged(object sender, EventArgs e)
        {
            _saveLocation = true;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessageReadOnly));
            this.panelBodyMain = new System.Windows.Forms.Panel();
            this.panelBody = new System.Windows.Forms.Panel();
            this.panelWebBrowser = new System.Windows.Forms.Panel();
            this.c_HtmlEditor = new HtmlEditorClassLibrary.C_HtmlEditor();
            this.panelTextMessage = new System.Windows.Forms.Panel();
            this.richTextBoxMessage = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripClipboard = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.c_AttachmentPanelButtons = new EasyEmailClassLibrary.C_AttachmentPanelButtons();
            this.c_AttachmentsPanel = new EasyEmailClassLibrary.C_AttachmentsPanel(this.components);
            this.flowLayoutPanelBlocked = new System.Windows.Forms.FlowLayoutPanel();
            this.labelBlockedImages = new System.Windows.Forms.Label();
            this.linkLabelEnableBlockedImages = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanelDetail = new System.Windows.Forms.FlowLayoutPanel();
            this.labelFromTitle = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.linkLabelFrom = new System.Windows.Forms.LinkLabel();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelToDescription = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelCcDescription = new System.Windows.Forms.Label();
            this.labelCc = new System.Windows.Forms.Label();
            this.labelBccDescription = new System.Windows.Forms.Label();
            this.labelBcc = new System.Windows.Forms.Label();
            this.labelEmpty = new System.Windows.Forms.Label();
            this.flowLayoutPanelSubject = new System.Windows.Forms.FlowLayoutPanel();
            this.labelSubject = new System.Windows.Forms.Label();
            this.contextMenuStripSubject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrevMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrevUnread = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextUnread = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonReplay = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReplayAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonForward = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonMove = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButtonCopy = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panelBodyMain.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelWebBrowser.SuspendLayout();
            this.panelTextMessage.SuspendLayout();
            this.contextMenuStripClipboard.SuspendLayout();
            this.c_AttachmentPanelButtons.SuspendLayout();
            this.flowLayoutPanelBlocked.SuspendLayout();
            this.flowLayoutPanelDetail.SuspendLayout();
            this.flowLayoutPanelSubject.SuspendLayout();
            this.contextMenuStripSubject.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBodyMain
            // 
            this.panelBodyMain.Controls.Add(this.panelBody);
            resources.ApplyResources(this.panelBodyMain, "panelBodyMain");
            this.panelBodyMain.Name = "panelBodyMain";
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panelWebBrowser);
            this.panelBody.Controls.Add(this.flowLayoutPanelBlocked);
            this.panelBody.Controls.Add(this.flowLayoutPanelDetail);
            this.panelBody.Controls.Add(this.flowLayoutPanelSubject);
            resources.ApplyResources(this.panelBody, "panelBody");
            this.panelBody.Name = "panelBody";
            // 
            // panelWebBrowser
            // 
            this.panelWebBrowser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelWebBrowser.Controls.Add(this.c_HtmlEditor);
            this.panelWebBrowser.Controls.Add(this.panelTextMessage);
            this.panelWebBrowser.Controls.Add(this.c_AttachmentPanelButtons);
            resources.ApplyResources(this.panelWebBrowser, "panelWebBrowser");
            this.panelWebBrowser.Name = "panelWebBrowser";
            // 
            // c_HtmlEditor
            // 
            resources.ApplyResources(this.c_HtmlEditor, "c_HtmlEditor");
            this.c_HtmlEditor.EnableFocus = true;
            this.c_HtmlEditor.Name = "c_HtmlEditor";
            this.c_HtmlEditor.NewLineBr = true;
            this.c_HtmlEditor.ReadOnly = true;
            this.c_HtmlEditor.SelectedText = null;
            this.c_HtmlEditor.TextHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<HTML><HEAD></HEAD>\r\n<" +
    "BODY></BODY></HTML>\r\n";
            this.c_HtmlEditor.ToolbarBackColor = System.Drawing.SystemColors.Control;
            this.c_HtmlEditor.Updated = false;
            this.c_HtmlEditor.WebBrowserBorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // panelTextMessage
            // 
            this.panelTextMessage.BackColor = System.Drawing.SystemColors.Window;
            this.panelTextMessage.Controls.Add(this.richTextBoxMessage);
            resources.ApplyResources(this.panelTextMessage, "panelTextMessage");
            this.panelTextMessage.Name = "panelTextMessage";
            // 
            // richTextBoxMessage
            // 
            this.richTextBoxMessage.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxMessage.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.richTextBoxMessage, "richTextBoxMessage");
            this.richTextBoxMessage.Name = "richTextBoxMessage";
            this.richTextBoxMessage.ReadOnly = true;
            // 
            // contextMenuStripClipboard
            // 
            this.contextMenuStripClipboard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardToolStripMenuItem});
            this.contextMenuStripClipboard.Name = "contextMenuStripClipboard";
            resources.ApplyResources(this.contextMenuStripClipboard, "contextMenuStripClipboard");
            this.contextMenuStripClipboard.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripClipboard_Opening);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            resources.ApplyResources(this.copyToClipboardToolStripMenuItem, "copyToClipboardToolStripMenuItem");
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // c_AttachmentPanelButtons
            // 
            this.c_AttachmentPanelButtons.Controls.Add(this.c_AttachmentsPanel);
            resources.ApplyResources(this.c_AttachmentPanelButtons, "c_AttachmentPanelButtons");
            this.c_AttachmentPanelButtons.Name = "c_AttachmentPanelButtons";
            this.c_AttachmentPanelButtons.Preview = true;
            this.c_AttachmentPanelButtons.ReadOnly = true;
            this.c_AttachmentPanelButtons.BeforeSave += new EasyEmailClassLibrary.C_AttachmentPanelButtons.BeforeSaveEventHandler(this.c_AttachmentPanelButtons_BeforeSave);
            this.c_AttachmentPanelButtons.BeforeShow += new EasyEmailClassLibrary.C_AttachmentsPanel.BeforeShowEventHandler(this.c_AttachmentPanelButtons_BeforeShow);
            // 
            // c_AttachmentsPanel
            // 
            resources.ApplyResources(this.c_AttachmentsPanel, "c_AttachmentsPanel");
            this.c_AttachmentsPanel.Name = "c_AttachmentsPanel";
            this.c_AttachmentsPanel.Preview = false;
            this.c_AttachmentsPanel.RowDetail = null;
            // 
            // flowLayoutPanelBlocked
            // 
            resources.ApplyResources(this.flowLayoutPanelBlocked, "flowLayoutPanelBlocked");
            this.flowLayoutPanelBlocked.BackColor = System.Drawing.Color.Orange;
            this.flowLayoutPanelBlocked.Controls.Add(this.labelBlockedImages);
            this.flowLayoutPanelBlocked.Controls.Add(this.linkLabelEnableBlockedImages);
            this.flowLayoutPanelBlocked.Name = "flowLayoutPanelBlocked";
            // 
            // labelBlockedImages
            // 
            resources.ApplyResources(this.labelBlockedImages, "labelBlockedImages");
            this.labelBlockedImages.Name = "labelBlockedImages";
            // 
            // linkLabelEnableBlockedImages
            // 
            resources.ApplyResources(this.linkLabelEnableBlockedImages, "linkLabelEnableBlockedImages");
            this.linkLabelEnableBlockedImages.Name = "linkLabelEnableBlockedImages";
            this.linkLabelEnableBlockedImages.TabStop = true;
            this.linkLabelEnableBlockedImages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEnableBlockedImages_LinkClicked);
            // 
            // flowLayoutPanelDetail
            // 
            resources.ApplyResources(this.flowLayoutPanelDetail, "flowLayoutPanelDetail");
            this.flowLayoutPanelDetail.Controls.Add(this.labelFromTitle);
            this.flowLayoutPanelDetail.Controls.Add(this.labelFrom);
            this.flowLayoutPanelDetail.Controls.Add(this.linkLabelFrom);
            this.flowLayoutPanelDetail.Controls.Add(this.labelDate);
            this.flowLayoutPanelDetail.Controls.Add(this.labelToDescription);
            this.flowLayoutPanelDetail.Controls.Add(this.labelTo);
            this.flowLayoutPanelDetail.Controls.Add(this.labelCcDescription);
            this.flowLayoutPanelDetail.Controls.Add(this.labelCc);
            this.flowLayoutPanelDetail.Controls.Add(this.labelBccDescription);
            this.flowLayoutPanelDetail.Controls.Add(this.labelBcc);
            this.flowLayoutPanelDetail.Controls.Add(this.labelEmpty);
            this.flowLayoutPanelDetail.Name = "flowLayoutPanelDetail";
            // 
            // labelFromTitle
            // 
            resources.ApplyResources(this.labelFromTitle, "labelFromTitle");
            this.labelFromTitle.Name = "labelFromTitle";
            // 
            // labelFrom
            // 
            this.labelFrom.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.Name = "labelFrom";
            // 
            // linkLabelFrom
            // 
            resources.ApplyResources(this.linkLabelFrom, "linkLabelFrom");
            this.linkLabelFrom.LinkColor = System.Drawing.SystemColors.Highlight;
            this.linkLabelFrom.Name = "linkLabelFrom";
            this.linkLabelFrom.TabStop = true;
            this.linkLabelFrom.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFrom_LinkClicked);
            // 
            // labelDate
            // 
            this.labelDate.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.labelDate, "labelDate");
            this.flowLayoutPanelDetail.SetFlowBreak(this.labelDate, true);
            this.labelDate.Name = "labelDate";
            // 
            // labelToDescription
            // 
            resources.ApplyResources(this.labelToDescription, "labelToDescription");
            this.labelToDescription.Name = "labelToDescription";
            // 
            // labelTo
            // 
            this.labelTo.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.labelTo, "labelTo");
            this.flowLayoutPanelDetail.SetFlowBreak(this.labelTo, true);
            this.labelTo.Name = "labelTo";
            // 
            // labelCcDescription
            // 
            resources.ApplyResources(this.labelCcDescription, "labelCcDescription");
            this.labelCcDescription.Name = "labelCcDescription";
            // 
            // labelCc
            // 
            this.labelCc.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.labelCc, "labelCc");
            this.flowLayoutPanelDetail.SetFlowBreak(this.labelCc, true);
            this.labelCc.Name = "labelCc";
            // 
            // labelBccDescription
            // 
            resources.ApplyResources(this.labelBccDescription, "labelBccDescription");
            this.labelBccDescription.Name = "labelBccDescription";
            // 
            // labelBcc
            // 
            this.labelBcc.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.labelBcc, "labelBcc");
            this.labelBcc.Name = "labelBcc";
            // 
            // labelEmpty
            // 
            resources.ApplyResources(this.labelEmpty, "labelEmpty");
            this.labelEmpty.Name = "labelEmpty";
            // 
            // flowLayoutPanelSubject
            // 
            resources.ApplyResources(this.flowLayoutPanelSubject, "flowLayoutPanelSubject");
            this.flowLayoutPanelSubject.Controls.Add(this.labelSubject);
            this.flowLayoutPanelSubject.Name = "flowLayoutPanelSubject";
            // 
            // labelSubject
            // 
            this.labelSubject.ContextMenuStrip = this.contextMenuStripSubject;
            this.labelSubject.ForeColor = System.Drawing.SystemColors.Highlight;
            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.labelSubject.Name = "labelSubject";
            // 
            // contextMenuStripSubject
            // 
            this.contextMenuStripSubject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddToClipboard});
            this.contextMenuStripSubject.Name = "contextMenuStripSubject";
            resources.ApplyResources(this.contextMenuStripSubject, "contextMenuStripSubject");
            // 
            // toolStripMenuItemAddToClipboard
            // 
            this.toolStripMenuItemAddToClipboard.Name = "toolStripMenuItemAddToClipboard";
            resources.ApplyResources(this.toolStripMenuItemAddToClipboard, "toolStripMenuItemAddToClipboard");
            this.toolStripMenuItemAddToClipboard.Click += new System.EventHandler(this.toolStripMenuItemAddToClipboard_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrevMessage,
            this.toolStripButtonNextMessage,
            this.toolStripButtonPrevUnread,
            this.toolStripButtonNextUnread,
            this.toolStripSeparator2,
            this.toolStripButtonReplay,
            this.toolStripButtonReplayAll,
            this.toolStripButtonForward,
            this.toolStripButtonDelete,
            this.toolStripDropDownButtonMove,
            this.toolStripDropDownButtonCopy,
            this.toolStripSeparator3,
            this.toolStripButtonPrint,
            this.toolStripSeparator1,
            this.toolStripButton1});
            this.toolStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.Name = "toolStripMain";
            // 
            // toolStripButtonPrevMessage
            // 
            this.toolStripButtonPrevMessage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrevMessage.Image = global::EasyEmailClient.Properties.Resources._112_LeftArrowLong_Blue_32x32_72;
            resources.ApplyResources(this.toolStripButtonPrevMessage, "toolStripButtonPrevMessage");
            this.toolStripButtonPrevMessage.Name = "toolStripButtonPrevMessage";
            this.toolStripButtonPrevMessage.Click += new System.EventHandler(this.toolStripButtonPrevMessage_Click);
            // 
            // toolStripButtonNextMessage
            // 
            this.toolStripButtonNextMessage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonNextMessage.Image = global::EasyEmailClient.Properties.Resources._112_RightArrowLong_Blue_32x32_72;
            resources.ApplyResources(this.toolStripButtonNextMessage, "toolStripButtonNextMessage");
            this.toolStripButtonNextMessage.Name = "toolStripButtonNextMessage";
            this.toolStripButtonNextMessage.Click += new System.EventHandler(this.toolStripButtonNextMessage_Click);
            // 
            // toolStripButtonPrevUnread
            // 
            this.toolStripButtonPrevUnread.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrevUnread.Image = global::EasyEmailClient.Properties.Resources._112_LeftArrowLong_Grey_32x32_72;
            resources.ApplyResources(this.toolStripButtonPrevUnread, "toolStripButtonPrevUnread");
            this.toolStripButtonPrevUnread.Name = "toolStripButtonPrevUnread";
            this.toolStripButtonPrevUnread.Click += new System.EventHandler(this.toolStripButtonPrevUnread_Click);
            // 
            // toolStripButtonNextUnread
            // 
            this.toolStripButtonNextUnread.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonNextUnread.Image = global::EasyEmailClient.Properties.Resources._112_RightArrowLong_Grey_32x32_72;
            resources.ApplyResources(this.toolStripButtonNextUnread, "toolStripButtonNextUnread");
            this.toolStripButtonNextUnread.Name = "toolStripButtonNextUnread";
            this.toolStripButtonNextUnread.Click += new System.EventHandler(this.toolStripButtonNextUnread_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripButtonReplay
            // 
            this.toolStripButtonReplay.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonReplay, "toolStripButtonReplay");
            this.toolStripButtonReplay.Name = "toolStripButtonReplay";
            this.toolStripButtonReplay.Click += new System.EventHandler(this.toolStripButtonReplay_Click);
            // 
            // toolStripButtonReplayAll
            // 
            this.toolStripButtonReplayAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonReplayAll, "toolStripButtonReplayAll");
            this.toolStripButtonReplayAll.Name = "toolStripButtonReplayAll";
            this.toolStripButtonReplayAll.Click += new System.EventHandler(this.toolStripButtonReplayAll_Click);
            // 
            // toolStripButtonForward
            // 
            this.toolStripButtonForward.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonForward, "toolStripButtonForward");
            this.toolStripButtonForward.Name = "toolStripButtonForward";
            this.toolStripButtonForward.Click += new System.EventHandler(this.toolStripButtonForward_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripDropDownButtonMove
            // 
            this.toolStripDropDownButtonMove.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripDropDownButtonMove, "toolStripDropDownButtonMove");
            this.toolStripDropDownButtonMove.Name = "toolStripDropDownButtonMove";
            this.toolStripDropDownButtonMove.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButtonMove_DropDownItemClicked);
            this.toolStripDropDownButtonMove.Click += new System.EventHandler(this.toolStripDropDownButtonMove_Click);
            // 
            // toolStripDropDownButtonCopy
            // 
            this.toolStripDropDownButtonCopy.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripDropDownButtonCopy, "toolStripDropDownButtonCopy");
            this.toolStripDropDownButtonCopy.Name = "toolStripDropDownButtonCopy";
            this.toolStripDropDownButtonCopy.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButtonCopy_DropDownItemClicked);
            this.toolStripDropDownButtonCopy.Click += new System.EventHandler(this.toolStripDropDownButtonCopy_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrint.Image = global::EasyEmailClient.Properties.Resources.PrintArea;
            resources.ApplyResources(this.toolStripButtonPrint, "toolStripButtonPrint");
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButtonPrint_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // FormMessageReadOnly
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBodyMain);
            this.Controls.Add(this.toolStripMain);
            this.Name = "FormMessageReadOnly";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMessageReadOnly_FormClosed);
            this.Load += new System.EventHandler(this.FormMessageReadOnly_Load);
            this.Shown += new System.EventHandler(this.FormMessageReadOnly_Shown);
            this.SizeChanged += new System.EventHandler(this.FormMessageReadOnly_SizeChanged);
            this.panelBodyMain.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.panelWebBrowser.ResumeLayout(false);
            this.panelTextMessage.ResumeLayout(false);
            this.contextMenuStripClipboard.ResumeLayout(false);
            this.c_AttachmentPanelButtons.ResumeLayout(false);
            this.flowLayoutPanelBlocked.ResumeLayout(false);
            this.flowLayoutPanelBlocked.PerformLayout();
            this.flowLayoutPanelDetail.ResumeLayout(false);
            this.flowLayoutPanelDetail.PerformLayout();
            this.flowLayoutPanelSubject.ResumeLayout(false);
            this.flowLayoutPanelSubject.PerformLayout();
            this.contextMenuStripSubject.ResumeLayout(false);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Panel panelBodyMain;
        private Panel panelBody;
        private Panel panelWebBrowser;
        /// <summary>
        /// Read-only HTML view of the body. Its TextHtml is replaced on every render and printed by
        /// the Print button.
        /// </summary>
        private C_HtmlEditor c_HtmlEditor;
        private Panel panelTextMessage;
        private RichTextBox richTextBoxMessage;
        private C_AttachmentPanelButtons c_AttachmentPanelButtons;
        /// <summary>
        /// Added into c_AttachmentPanelButtons by InitializeComponent and disposed explicitly in
        /// FormClosed.
        /// </summary>
        private C_AttachmentsPanel c_AttachmentsPanel;
        /// <summary>
        /// Orange banner shown when filtered HTML had content removed. Its link re-renders the
        /// message with content allowed.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanelBlocked;
        private Label labelBlockedImages;
        private LinkLabel linkLabelEnableBlockedImages;
        private FlowLayoutPanel flowLayoutPanelDetail;
        private Label labelFromTitle;
        private Label labelFrom;
        private LinkLabel linkLabelFrom;
        private Label labelDate;
        private Label labelToDescription;
        private Label labelTo;
        private Label labelCcDescription;
        private Label labelCc;
        private Label labelBccDescription;
        private Label labelBcc;
        private FlowLayoutPanel flowLayoutPanelSubject;
        private Label labelSubject;
        private ToolStrip toolStripMain;
        private ToolStripButton toolStripButtonReplay;
        private ToolStripButton toolStripButtonReplayAll;
        private ToolStripButton toolStripButtonForward;
        private ToolStripButton toolStripButtonDelete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonPrevMessage;
        private ToolStripButton toolStripButtonNextMessage;
        private ToolStripButton toolStripButtonPrevUnread;
        private ToolStripButton toolStripButtonNextUnread;
        private Label labelEmpty;
        /// <summary>
        /// Items are rebuilt for each message by LoadMoveFolderItems. Each item's text is the
        /// target folder's FullPathFriendly.
        /// </summary>
        private ToolStripDropDownButton toolStripDropDownButtonMove;
        private ToolStripDropDownButton toolStripDropDownButtonCopy;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Closes the window.
        /// </summary>
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButtonPrint;
        private ToolStripSeparator toolStripSeparator2;
        private ContextMenuStrip contextMenuStripSubject;
        private ToolStripMenuItem toolStripMenuItemAddToClipboard;
        /// <summary>
        /// Shared by the message text box and the From, Date, To, Cc and Bcc labels.
        /// </summary>
        private ContextMenuStrip contextMenuStripClipboard;
        private ToolStripMenuItem copyToClipboardToolStripMenuItem;
    }
}
