using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using EasyEmailClient.Properties;
using FirebirdSql.Data.FirebirdClient;

namespace EasyEmailClient
{
    /// <summary>
    /// Main window: a narrow sidebar at the right screen edge with the accounts' unread counters
    /// and the buddy tiles. It runs the periodic receive, watches the bulk-mail folder and holds
    /// the licence status and address list the other windows use. Closing it ends the program.
    /// </summary>
    public partial class FormBuddies : Form
    {
        #region Fields

        private C_UsLib.C_AppInfo.TStatValue _statValue;
        private bool _forceClose;
        private bool _canUpdateMessages = true;
        private bool _receiveRequested;
        private DataTable _tableAddress;
        private BuddyDisplayMode _displayMode;

        #endregion

        /// <summary>
        /// Reads the licence status, docks the window at the right screen edge, loads buddies and
        /// accounts, starts the address list load, the notify timer, the bulk folder watch and the
        /// first receive. Needs Program.FormSettings.
        /// </summary>
        public FormBuddies()
        {
            InitializeComponent();
            _statValue = C_UsLib.C_AppInfo.GetStatValue(Application.ProductName);
            _displayMode = (BuddyDisplayMode)C_Functions.GetIntegerValue("BuddyDisplayMode", (int)BuddyDisplayMode.Normal);
            foreach (BuddyDisplayMode mode in Enum.GetValues(typeof(BuddyDisplayMode)))
            {
                toolStripDropDownButtonView.DropDownItems.Add(mode.ToString()).Tag = mode;
            }
            notifyIcon.Icon = Icon;
            notifyIcon.Visible = true;
            DockToRightEdge();
            ApplySettings();

            Buddies.LoadBuddies();
            Buddies.InsertBuddies();
            ShowBuddiesInfo();
            ShowAccounts();
            backgroundWorkerAddress.RunWorkerAsync();

            timerNotify.Interval = Program.FormSettings.GetNotifyInterval(Program.FormSettings.trackBarNotify);
            timerNotify.Start();
            SetBulkSending();
            StartReceive();
        }

        #region Properties

        /// <summary>
        /// Edition the licence status grants.
        /// </summary>
        public C_Functions.AppMode AppMode
        {
            get { return (C_Functions.AppMode)_statValue.AppMode; }
        }

        /// <summary>
        /// Set before Close() to end the program instead of applying the OnClose setting.
        /// </summary>
        public bool ForceClose
        {
            get { return _forceClose; }
            set { _forceClose = value; }
        }

        /// <summary>
        /// Whether a finished receive may rebind the open message lists; a list that updates its
        /// messages itself clears it until the next receive starts.
        /// </summary>
        public bool CanUpdateMessages
        {
            get { return _canUpdateMessages; }
            set { _canUpdateMessages = value; }
        }

        /// <summary>
        /// Known addresses (column Email) for address completion; null until loaded.
        /// </summary>
        public DataTable TableAddress
        {
            get { return _tableAddress; }
        }

        /// <summary>
        /// How the buddy tiles are drawn.
        /// </summary>
        public BuddyDisplayMode DisplayMode
        {
            get { return _displayMode; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Licence status of the running program.
        /// </summary>
        public C_UsLib.C_AppInfo.TStatValue GetStatValue()
        {
            return _statValue;
        }

        /// <summary>
        /// Asks every account for a check of new messages and starts a receive.
        /// </summary>
        public void NotifyAll()
        {
            ShowAccounts();
            foreach (C_Account account in Program.FormSettings.Accounts)
            {
                account.AccountSynchroManager.NotifyRequest();
            }
            StartReceive();
        }

        /// <summary>
        /// Asks one account for a check of new messages and starts a receive.
        /// </summary>
        public void NotifyAll(C_Account account)
        {
            account.AccountSynchroManager.NotifyRequest();
            StartReceive();
        }

        /// <summary>
        /// Shows the unread count on the account's counter; -1 shows a connection error.
        /// </summary>
        public void ShowAccountStatus(C_Account account, int unread)
        {
            account.NotifyPanel.NumericValue = unread;
        }

        /// <summary>
        /// Opens the settings dialog, on the account's security page when an account is given,
        /// and applies the window settings afterwards when it was closed with OK. After a restore
        /// (Program.RestartRequired) the window closes instead, once the dialog's message loop has
        /// ended, so that Application.Run returns and the program starts again.
        /// </summary>
        public void ShowSettings(C_Account account)
        {
            Program.FormSettings.FocusedAccount = account;
            DialogResult result = Program.FormSettings.ShowDialog(this);
            Program.FormSettings.FocusedAccount = null;
            if (Program.RestartRequired)
            {
                ForceClose = true;
                Close();
            }
            else if (result == DialogResult.OK)
            {
                ApplySettings();
            }
        }

        /// <summary>
        /// Adds a buddy tile for the address and saves it.
        /// </summary>
        public void AddNewBuddy(string displayName, string address)
        {
            C_Buddy buddy = new C_Buddy();
            buddy.labelBuddyName.Text = string.IsNullOrEmpty(displayName) ? address : displayName;
            buddy.EmailAddressesString = address;
            buddy.RowState = DataRowState.Added;
            Buddies.AddBuddy(buddy);
            Buddies.SaveBudies();
            Buddies.InsertBuddies();
        }

        /// <summary>
        /// Adds the addresses of a comma or semicolon separated list to TableAddress. Callable
        /// from the receive thread.
        /// </summary>
        public void AddEmailToAddressList(string emails)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(AddEmailToAddressList), emails);
                return;
            }
            if (_tableAddress == null || string.IsNullOrEmpty(emails))
            {
                return;
            }
            foreach (string email in C_EmailAddressParser.Parse(emails))
            {
                if (_tableAddress.Select("Email = '" + email.Replace("'", "''") + "'").Length == 0)
                {
                    _tableAddress.Rows.Add(email);
                }
            }
        }

        /// <summary>
        /// Watches the bulk folder for new recipient lists when bulk sending is on.
        /// </summary>
        public void SetBulkSending()
        {
            fileSystemWatcherBulk.EnableRaisingEvents = false;
            if (!Program.FormSettings.checkBoxBulk.Checked)
            {
                return;
            }
            string path = Program.FormSettings.textBoxBulk.Text;
            try
            {
                Directory.CreateDirectory(path);
                fileSystemWatcherBulk.Path = path;
                fileSystemWatcherBulk.Filter = Program.FormSettings.textBoxBulkMask.Text;
                fileSystemWatcherBulk.EnableRaisingEvents = true;
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.WrongBulkDir + "\r\n" + path, Resources.Warning);
            }
        }

        /// <summary>
        /// Reads the newest version from the address in appSettings "UpdateVersionUrl" (first
        /// line version, second line download page) and offers the download page when it is
        /// newer than this program.
        /// </summary>
        public void CheckForUpdate()
        {
            try
            {
                string[] lines;
                using (WebClient client = new WebClient())
                {
                    lines = client.DownloadString(ConfigurationManager.AppSettings["UpdateVersionUrl"]).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
                Version latest = new Version(lines[0].Trim());
                if (latest <= new Version(Application.ProductVersion))
                {
                    MessageBox.Show(this, Resources.UpdateIsUpdated, Resources.UpdateProgramTitle);
                }
                else if (MessageBox.Show(this, Resources.UpdateStandard + "\r\n" + latest, Resources.UpdateProgramTitle, MessageBoxButtons.YesNo) == DialogResult.Yes && lines.Length > 1)
                {
                    Process.Start(lines[1].Trim());
                }
            }
            catch (WebException)
            {
                MessageBox.Show(this, Resources.UpdateNoConnection, Resources.UpdateProgramTitle);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Resources.UpdateError + "\r\n" + ex.Message, Resources.UpdateProgramTitle);
            }
        }

        /// <summary>
        /// Switches the UI culture and, for this window, sets its texts again.
        /// </summary>
        public void ChangeLanguage(Form form, string culture)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            if (form == this)
            {
                ApplyTexts();
            }
        }

        #endregion

        #region Window

        private void ApplyTexts()
        {
            Text = Application.ProductName;
            notifyIcon.Text = Application.ProductName;
            toolStripButtonRefresh.Text = Resources.CheckMessage;
            toolStripMenuItemOpen.Text = Application.ProductName;
            toolStripMenuItemClose.Text = Resources.CloseEasyEmail;
            toolStripButtonMessages.Text = Program.FormSettings.comboBoxAllMessages.SelectedIndex == 2 ? Resources.TreeALLAccounts : Resources.TreeALLInbox;
        }

        /// <summary>
        /// Applies the window settings of FormSettings (stay on top, lock position, counters,
        /// progress bar, quick button).
        /// </summary>
        private void ApplySettings()
        {
            FormSettings settings = Program.FormSettings;
            TopMost = settings.checkBoxStayOnTop.Checked;
            panelAccounts.Visible = settings.checkBoxNotifyPanel.Checked;
            progressBarWait.Visible = settings.checkBoxNotifyProgressBar.Checked;
            toolStripButtonMessages.Visible = settings.checkBoxQuickButton.Checked && settings.comboBoxAllMessages.SelectedIndex != 0;
            ApplyTexts();
            if (settings.checkBoxLockPosition.Checked)
            {
                DockToRightEdge();
            }
        }

        private void DockToRightEdge()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Bounds = new Rectangle(area.Right - Width, area.Top, Width, area.Height);
        }

        /// <summary>
        /// One row per receiving account: its unread counter and a link opening its messages.
        /// </summary>
        private void ShowAccounts()
        {
            panelAccounts.SuspendLayout();
            panelAccounts.Controls.Clear();
            foreach (C_Account account in Program.FormSettings.Accounts)
            {
                if (!account.EnableReceiving)
                {
                    continue;
                }
                FlowLayoutPanel row = new FlowLayoutPanel();
                row.AutoSize = true;
                row.Margin = new Padding(0);
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.Text = account.AccountNameFriendly;
                link.Tag = account;
                link.LinkClicked += new LinkLabelLinkClickedEventHandler(linkAccount_LinkClicked);
                row.Controls.Add(account.NotifyPanel);
                row.Controls.Add(link);
                panelAccounts.Controls.Add(row);
            }
            panelAccounts.ResumeLayout();
        }

        private void OpenMessages(FormMessages.StartMode startMode, C_Account account)
        {
            FormMessages formMessages = new FormMessages(startMode);
            formMessages.OpenAccount = account;
            formMessages.Show();
        }

        private void linkAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenMessages(FormMessages.StartMode.Account, (C_Account)((Control)sender).Tag);
        }

        private void toolStripButtonMessages_Click(object sender, EventArgs e)
        {
            OpenMessages(Program.FormSettings.comboBoxAllMessages.SelectedIndex == 2 ? FormMessages.StartMode.AllAccounts : FormMessages.StartMode.AllInbox, null);
        }

        private void toolStripButtonNewMessage_Click(object sender, EventArgs e)
        {
            FormMessage formMessage = new FormMessage();
            if (!formMessage.IsDisposed)
            {
                formMessage.Show();
            }
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            NotifyAll();
        }

        private void toolStripButtonSettings_Click(object sender, EventArgs e)
        {
            ShowSettings(null);
        }

        private void toolStripDropDownButtonView_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _displayMode = (BuddyDisplayMode)e.ClickedItem.Tag;
            C_Functions.SetValue("BuddyDisplayMode", (int)_displayMode);
            Buddies.InsertBuddies();
            ShowBuddiesInfo();
        }

        private void FormBuddies_Resize(object sender, EventArgs e)
        {
            foreach (C_Buddy buddy in Buddies.Buddies.Values)
            {
                buddy.ResizeBuddy();
            }
        }

        /// <summary>
        /// In preview mode each tile shows the buddy's unread messages.
        /// </summary>
        private void ShowBuddiesInfo()
        {
            if (_displayMode == BuddyDisplayMode.Preview)
            {
                foreach (C_Buddy buddy in Buddies.Buddies.Values)
                {
                    buddy.RefreshInfo();
                }
            }
        }

        private void FormBuddies_LocationChanged(object sender, EventArgs e)
        {
            if (Program.FormSettings != null && Program.FormSettings.checkBoxLockPosition.Checked)
            {
                DockToRightEdge();
            }
        }

        /// <summary>
        /// Without ForceClose the OnClose setting decides: 0 hide to the notification area, 1 ask,
        /// 2 end the program, 3 minimize. Ending waits a while for a running receive.
        /// </summary>
        private void FormBuddies_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_forceClose && e.CloseReason == CloseReason.UserClosing)
            {
                switch (Program.FormSettings.comboBoxOnClose.SelectedIndex)
                {
                    case 1:
                        e.Cancel = MessageBox.Show(this, Resources.TerminateEasyEmail, Resources.TerminateTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
                        break;
                    case 2:
                        break;
                    case 3:
                        e.Cancel = true;
                        WindowState = FormWindowState.Minimized;
                        break;
                    default:
                        e.Cancel = true;
                        Hide();
                        notifyIcon.ShowBalloonTip(3000, Text, Resources.OnCloseBalon, ToolTipIcon.Info);
                        break;
                }
                if (e.Cancel)
                {
                    return;
                }
            }
            timerNotify.Stop();
            fileSystemWatcherBulk.EnableRaisingEvents = false;
            backgroundWorkerReceive.CancelAsync();
            labelWait.Text = Resources.Terminating;
            DateTime until = DateTime.Now.AddSeconds(10);
            while (backgroundWorkerReceive.IsBusy && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            notifyIcon.Visible = false;
        }

        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        private void toolStripMenuItemClose_Click(object sender, EventArgs e)
        {
            ForceClose = true;
            Close();
        }

        #endregion

        #region Receive

        private void timerNotify_Tick(object sender, EventArgs e)
        {
            StartReceive();
        }

        /// <summary>
        /// Starts a receive of all accounts, or queues one when a receive is running.
        /// </summary>
        private void StartReceive()
        {
            if (backgroundWorkerReceive.IsBusy)
            {
                _receiveRequested = true;
                return;
            }
            CanUpdateMessages = true;
            int interval = Program.FormSettings.GetSynchronizationInterval();
            List<C_Account> accounts = new List<C_Account>();
            foreach (C_Account account in Program.FormSettings.Accounts)
            {
                account.CheckFolderInterval = interval;
                accounts.Add(account);
            }
            labelWait.Text = Resources.StringUpdateMessages;
            panelWait.Visible = true;
            backgroundWorkerReceive.RunWorkerAsync(accounts);
        }

        /// <summary>
        /// For each receiving, logged-in account: choose quick, full or notify sync, read the
        /// folders and their state, download new messages of IMAP folders (POP3 downloads while
        /// reading), run the filters. A failed account keeps its error and counts as not connected.
        /// </summary>
        private void backgroundWorkerReceive_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            foreach (C_Account account in (List<C_Account>)e.Argument)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                if (!account.EnableReceiving || !account.IsLoggedIn)
                {
                    continue;
                }
                try
                {
                    account.BackgroundWorker = worker;
                    account.AccountSynchroManager.StartSynchro();
                    worker.ReportProgress(0, account);
                    using (FbConnection connection = new FbConnection(C_Data.ConnectionString))
                    {
                        account.Folders.GetFolders(connection);
                        new C_Messages().SaveFolders(connection, account.Folders);
                        account.Folders.GetFoldersInfo(connection);
                        if (account.ServerTypeIncoming != C_Email.AccountType.POP3)
                        {
                            foreach (C_Folder folder in account.Folders.Values)
                            {
                                if (folder.NewMessagesArrived)
                                {
                                    account.Folders.SynchronizeFolderIMAP(folder);
                                }
                            }
                        }
                        new C_Filters().DoFilters(connection, account);
                    }
                    account.AccountSynchroManager.EndSynchro();
                    account.FirstTime = false;
                }
                catch (Exception ex)
                {
                    account.Exception = ex;
                    account.IsLive = false;
                }
            }
        }

        private void backgroundWorkerReceive_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            C_Account account = e.UserState as C_Account;
            C_Folder folder = e.UserState as C_Folder;
            if (account != null)
            {
                labelWait.Text = Resources.StringUpdateMessages + " " + account.AccountName;
            }
            else if (folder != null)
            {
                labelWait.Text = folder.Account.AccountName + " " + folder.FullPathFriendly + " " + Math.Max(e.ProgressPercentage, 0);
            }
        }

        /// <summary>
        /// Shows the counters, reloads the folder trees and rebinds the open message lists when
        /// mail arrived, then runs a receive that was asked for meanwhile.
        /// </summary>
        private void backgroundWorkerReceive_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            panelWait.Visible = false;
            if (IsDisposed || e.Cancelled)
            {
                return;
            }
            C_Account arrived = null;
            foreach (C_Account account in Program.FormSettings.Accounts)
            {
                if (account.EnableReceiving)
                {
                    ShowAccountStatus(account, account.IsLive || !account.ShowNotConnected ? account.ServerUnseenCount : -1);
                    if (account.NewEmailArrived)
                    {
                        arrived = account;
                    }
                }
            }
            if (arrived != null)
            {
                arrived.Folders.ReloadFoldersTreeView();
                if (Program.FormSettings.checkBoxNotifyMessages.Checked && CanUpdateMessages)
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        FormMessages formMessages = form as FormMessages;
                        if (formMessages != null && !formMessages.MessagesAreUpdated)
                        {
                            formMessages.BindData(true, 0);
                        }
                    }
                }
                notifyIcon.ShowBalloonTip(3000, Text, Resources.UnreadEmails, ToolTipIcon.Info);
                ShowBuddiesInfo();
            }
            if (_receiveRequested)
            {
                _receiveRequested = false;
                StartReceive();
            }
        }

        #endregion

        #region Address list and bulk mail

        private void backgroundWorkerAddress_DoWork(object sender, DoWorkEventArgs e)
        {
            DataTable table = new DataTable("Address");
            using (FbDataAdapter adapter = new FbDataAdapter("SELECT DISTINCT EMAILFROM FROM T_MESSAGES WHERE EMAILFROM IS NOT NULL", C_Data.ConnectionString))
            {
                adapter.Fill(table);
            }
            table.Columns[0].ColumnName = "Email";
            e.Result = table;
        }

        private void backgroundWorkerAddress_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _tableAddress = new DataTable("Address");
                _tableAddress.Columns.Add("Email");
                return;
            }
            _tableAddress = (DataTable)e.Result;
        }

        /// <summary>
        /// A new recipient list in the bulk folder opens a compose window that sends one message
        /// per row.
        /// </summary>
        private void fileSystemWatcherBulk_Created(object sender, FileSystemEventArgs e)
        {
            // Mono's managed watcher (used where inotify can't be had) gives Name as the full path,
            // and its FullPath then repeats the folder.
            string path = Path.Combine(fileSystemWatcherBulk.Path, e.Name);
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                C_BulkMail bulkMail = new C_BulkMail(path, Program.FormSettings.textBoxBulkFieldSeparator.Text, Program.FormSettings.checkBoxBulkPreview.Checked);
                bulkMail.BulkEmailsEnabled = true;
                FormMessage formMessage = new FormMessage(bulkMail);
                if (!formMessage.IsDisposed)
                {
                    formMessage.Show();
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        #endregion
    }
}
