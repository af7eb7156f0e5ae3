/*
 * Settings dialog: on construction it reads stored preferences into its controls, and on Apply or
 * OK it writes them back and pushes the changes to the main window reached through
 * Program.FormBuddies. Besides plain options it manages mail accounts in a tree, per-account
 * message filters in a grid, block and white lists, bulk-sending options, registration and
 * database maintenance (shrink, backup, restore). LoadSetting and SaveSetting are the two ends of
 * the settings path: values go through C_Functions.GetXxxValue into controls, and back through
 * C_Functions.SetValue. Accounts, the sqLite connection and the DsFilters/_tabFilters pair for the
 * account picked on the Filters tab are shared by many handlers. Filter edits and
 * shrink/backup/restore act at once, while other changes wait for SaveSetting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using C_UsLibPublic;
using EasyEmailClassLibrary;
using System.Threading;
using System.Diagnostics;
using FirebirdSql.Data.Services;

namespace EasyEmailClient
{
    public class FormSettings : Form
    {
        /// <summary>
        /// Its CreateDatabase runs first in Init, and its FbLite connection is the one handed to
        /// both list controls in LoadSetting.
        /// </summary>
        C_Data data = new C_Data();
        /// <summary>
        /// Account collection shown in treeViewAccounts. Init gives it the tree, so ShowAccounts
        /// calls redraw that control.
        /// </summary>
        C_Accounts _accounts = new C_Accounts();
        /// <summary>
        /// Connection used for loading accounts and buddies and for the shrink statements.
        /// SaveSetting and ShrinkDatabase close it when they finish.
        /// </summary>
        C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);
        C_Filters filters = new C_Filters();
        C_Messages messages = new C_Messages();
        /// <summary>
        /// Filters of the account picked in comboBoxAccounts. Always assign through DsFilters so
        /// _tabFilters follows it.
        /// </summary>
        DataSet _dsFilters;
        DataTable _tabFilters;
        C_EmailTemplates _emailTemplates = new C_EmailTemplates();
        DataSet _dsTemplates = new DataSet("DATASET");
        C_Account _account;
        /// <summary>
        /// Synchronization period in milliseconds, as last computed by a slider scroll. Only the
        /// slider position is persisted, not this value.
        /// </summary>
        int _synchronizationInterval;
        /// <summary>
        /// First key of the Ctrl+S, Ctrl+Q chord handled in FormSettings_KeyDown. Keys.None means
        /// no chord is in progress.
        /// </summary>
        Keys _lastKey = Keys.None;
      
        /// <summary>
        /// Thread culture captured when the form is built. SetLanguage falls back to it for
        /// language index 0 or no selection.
        /// </summary>
        CultureInfo _originalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Account whose settings open on the security tab when the form is shown. Null skips that
        /// step in FormSettings_Shown.
        /// </summary>
        C_Account _focusedAccount=null;
        C_Templates _templates = new C_Templates("AccountTemplates");

        public FormSettings()
        {
            InitializeComponent();
            // Init reads and fills controls, so it must run after InitializeComponent has created
            // them.
            Init();
        }

        /// <summary>
        /// Prepares the database, ties the account collection to the tree, fills every control from
        /// stored settings and subscribes to backup/restore output. The subscription is on a static
        /// event, so messages arrive here whichever object starts the backup or restore.
        /// </summary>
        public void Init()
        {
            data.CreateDatabase();
            // Set before LoadSetting, whose ShowAccounts call draws into this tree.
            _accounts.TreeViewAccounts = treeViewAccounts;
         
            LoadSetting();

            C_FirebirdLite.OnBackupRestore += new ServiceOutputEventHandler(C_FirebirdLite_OnBackupRestore);
        
        }
        /// <summary>
        /// Account to open for editing when the form is next shown; see FormSettings_Shown.
        /// </summary>
        public C_Account FocusedAccount
        {
            get
            {
                return _focusedAccount;
            }
            set
            {
                _focusedAccount = value;
            }
        }

        /// <summary>
        /// Account handed to FormAccountFilters by buttonFilters_Click. Nothing in this class
        /// assigns it except this setter.
        /// </summary>
        public C_Account Account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
            }
        }
        /// <summary>
        /// Every method here reaches the collection through this property or _accounts, so a
        /// collection set here replaces the one LoadSetting filled.
        /// </summary>
        public C_Accounts Accounts
        {
            get
            {
                return _accounts;
            }
            set
            {
                _accounts = value;
            }
        }
        /// <summary>
        /// Milliseconds from GetSynchronizationInterval, written by the synchronization slider's
        /// Scroll handler. Int32.MaxValue means manual only, and 0 means always.
        /// </summary>
        public int SynchronizationInterval
        {
            get
            {
                return _synchronizationInterval;
            }
            set
            {
                _synchronizationInterval = value;
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            SaveSetting();
        }
        /// <summary>
        /// Applies the language, stores every option, then saves accounts, filters and the two
        /// lists and tells the main window to refresh. Language comes first so ChangeLanguage on
        /// the main window runs before anything is saved.
        /// </summary>
        private void SaveSetting()
        {
            SetLanguage();

            // Writes the Windows start-up entry itself; the Autorun key saved next only records
            // the checkbox.
            C_Functions.SetWindowsStartUp(checkBoxAutoRun.Checked);

            C_Functions.SetValue("Autorun", checkBoxAutoRun.Checked);
            C_Functions.SetValue("LockPosition", checkBoxLockPosition.Checked);
            C_Functions.SetValue("StayOnTop", checkBoxStayOnTop.Checked);
            C_Functions.SetValue("ShowHiddenBuddies", checkBoxShowHiddenBuddies.Checked);
            C_Functions.SetValue("ShowToolTips", checkBoxShowToolTips.Checked);
            C_Functions.SetValue("NotifyInterval", trackBarNotify.Value);
            C_Functions.SetValue("SynchronizationInterval", trackBarSynchronization.Value);
            C_Functions.SetValue("AutoReadMessageInterval", trackBarAutoRead.Value);
            C_Functions.SetValue("NotifyPanel", checkBoxNotifyPanel.Checked);
            C_Functions.SetValue("NotifyProgressBar", checkBoxNotifyProgressBar.Checked);
            C_Functions.SetValue("NotifyMessages", checkBoxNotifyMessages.Checked);
            C_Functions.SetValue("DataPath", textBoxDataFolder.Text);
            C_Functions.SetValue("OnClose", comboBoxOnClose.SelectedIndex);
            C_Functions.SetValue("ShowQuickButton", checkBoxQuickButton.Checked);
            C_Functions.SetValue("AutoOpenFirstMessage", checkBoxAutoOpenFirstMessage.Checked);
            C_Functions.SetValue("BulkSending", checkBoxBulk.Checked);
            C_Functions.SetValue("BulkPath", textBoxBulk.Text);
            C_Functions.SetValue("BulkMask", textBoxBulkMask.Text);
            C_Functions.SetValue("BulkPreview", checkBoxBulkPreview.Checked);
            C_Functions.SetValue("BulkFieldSeparator", textBoxBulkFieldSeparator.Text);
            C_Functions.SetValue("Language", comboBoxLanguage.SelectedIndex);
            C_Functions.SetValue("ShowOpenButton", checkBoxOpenButton.Checked);
            C_Functions.SetValue("ShowReplayAllButton", checkBoxReplayAll.Checked);
            C_Functions.SetValue("AllMessagesMode", comboBoxAllMessages.SelectedIndex);
            // The NumericUpDown value is a decimal; LoadSetting reads it back with
            // GetIntegerValue, default 5000.
            C_Functions.SetValue("MaxMessagesCount",numericUpDownMaxMessages.Value);
         
            // A deleted account is only flagged by buttonDeleteAccount; this call is where the
            // flags are handed to the collection for saving.
            Accounts.SaveAccounts();
            SaveFilters();
            // Buddies are reloaded through this form's connection and inserted again, which is why
            // the connection is closed only at the end.
            Program.FormBuddies.Buddies.LoadBuddies(sqLite.Connection);
            Program.FormBuddies.Buddies.InsertBuddies();
            c_BlockList.Save();
            c_WhiteList.Save();
            Program.FormBuddies.NotifyAll();
            Program.FormBuddies.SetBulkSending();
            // Closed last, after every step above that used the connection.
            sqLite.CloseConnection();
        }

        /// <summary>
        /// Maps comboBoxLanguage to a culture and applies it to both the current culture and UI
        /// culture of the UI thread. Index 1 gives en-US, index 2 gives sk-SK, and 0 or -1 (nothing
        /// selected) gives _originalCulture. The main window is told only when at least one culture
        /// changed. Any exception is swallowed, so an unsupported culture name leaves the old
        /// cultures in place.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
                switch (comboBoxLanguage.SelectedIndex)
                {   
                    case 1:
                        ci = new CultureInfo("en-US");
                        break;
                    case 2:
                        ci = new CultureInfo("sk-SK");
                        break;
                    // Also reached during the first call in LoadSetting, when the combo has no
                    // selection yet; that call resets both cultures to the captured one.
                    default:
                        ci = _originalCulture;
                        break;
                }
                // Set by either comparison, so a change to only the UI culture still triggers the
                // relocalization below.
                bool realyChange=false;
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name != ci.Name)
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                    realyChange = true;
                }
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name != ci.Name)
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
                    realyChange = true;
                }
                // The null check matters because LoadSetting calls this from the constructor,
                // which can run before the main window exists.
                if (Program.FormBuddies != null && realyChange)
                {
                    Program.FormBuddies.ChangeLanguage(Program.FormBuddies, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                }
                // Pumps queued messages so controls relocalized above repaint before the caller
                // continues.
                Application.DoEvents();
            }
            catch
            {
            }
        }

        private void FormSettings_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Fills the form in a set order. Accounts are loaded and drawn, the lists get the database
        /// connection, each control gets its stored value or the default given here, the three
        /// combos get their indexes with fallbacks, the stored language is applied, and the filters
        /// and lists are bound. Finally the start-up entry is written and read back.
        /// </summary>
        private void LoadSetting()
        {
            // Runs before comboBoxLanguage has an index, so it applies _originalCulture. The
            // stored language is applied by the second call below, once the combo is set.
            SetLanguage();
            this.Accounts.LoadAccounts(sqLite.Connection, null);
            Accounts.CheckPassword();
            this.Accounts.ShowAccounts();
            // The lists need a connection before BindData further down can read them.
            c_BlockList.DbConnection = this.data.FbLite.Connection;
            c_WhiteList.DbConnection = this.data.FbLite.Connection;
            checkBoxAutoRun.Checked = C_Functions.GetBooleanValue("Autorun", false);
            checkBoxLockPosition.Checked = C_Functions.GetBooleanValue("LockPosition", false);
            checkBoxStayOnTop.Checked = C_Functions.GetBooleanValue("StayOnTop", false);
            checkBoxShowHiddenBuddies.Checked = C_Functions.GetBooleanValue("ShowHiddenBuddies", false);
            checkBoxShowToolTips.Checked = C_Functions.GetBooleanValue("ShowToolTips", true);
            // Default 9 maps to a 5-minute period in GetNotifyInterval (9 - 4). Default 9 on the
            // synchronization slider means 9 minutes.
            trackBarNotify.Value = C_Functions.GetIntegerValue("NotifyInterval", 9);
            trackBarSynchronization.Value = C_Functions.GetIntegerValue("SynchronizationInterval", 9);
            trackBarAutoRead.Value = C_Functions.GetIntegerValue("AutoReadMessageInterval", 5);
            checkBoxNotifyPanel.Checked = C_Functions.GetBooleanValue("NotifyPanel", true);
            checkBoxNotifyProgressBar.Checked = C_Functions.GetBooleanValue("NotifyProgressBar", false);
            checkBoxNotifyMessages.Checked = C_Functions.GetBooleanValue("NotifyMessages", false);
            // Default is C_Data.DataPath. The bulk path default below is the EmailInterface folder
            // inside it.
            textBoxDataFolder.Text = C_Functions.GetValue("DataPath", C_Data.DataPath).ToString();
            checkBoxQuickButton.Checked = C_Functions.GetBooleanValue("ShowQuickButton", true);
            checkBoxAutoOpenFirstMessage.Checked = C_Functions.GetBooleanValue("AutoOpenFirstMessage", false);
            checkBoxBulk.Checked = C_Functions.GetBooleanValue("BulkSending", true);
            checkBoxBulkPreview.Checked = C_Functions.GetBooleanValue("BulkPreview", false);
            textBoxBulk.Text = C_Functions.GetValue("BulkPath", System.IO.Path.Combine(C_Data.DataPath, "EmailInterface")).ToString();
            textBoxBulkMask.Text = C_Functions.GetValue("BulkMask", "*.*").ToString();
            textBoxBulkFieldSeparator.Text = C_Functions.GetValue("BulkFieldSeparator", ";").ToString();
            checkBoxOpenButton.Checked = C_Functions.GetBooleanValue("ShowOpenButton", true);
            checkBoxReplayAll.Checked = C_Functions.GetBooleanValue("ShowReplayAllButton", true);
            // Must lie within the control's range of 500 to 1,000,000, or the Value setter throws
            // and LoadSetting stops here.
            this.numericUpDownMaxMessages.Value = C_Functions.GetIntegerValue("MaxMessagesCount", 5000);
          
            // Each combo follows the same pattern. If the stored value is not a boxed int or is
            // out of range, the cast or the SelectedIndex setter throws and index 0 is tried. If
            // that also fails, the combo is left as it was.
            try
            {
                comboBoxAllMessages.SelectedIndex = (int)C_Functions.GetValue("AllMessagesMode", 1);
            }
            catch
            {
                try
                {
                    comboBoxAllMessages.SelectedIndex = 0;
                }
                catch
                {
                }
            }
            // The quick-button option applies only when the all-messages mode is not index 0. The
            // same rule is kept by comboBoxAllMessages_SelectedIndexChanged.
            checkBoxQuickButton.Enabled = comboBoxAllMessages.SelectedIndex==0?false:true;
            
            try
            {
                comboBoxOnClose.SelectedIndex = (int)C_Functions.GetValue("OnClose", 0);
            }
            catch
            {
                try
                {
                    comboBoxOnClose.SelectedIndex = 0;
                }
                catch
                {
                }
            }
            try
            {
                comboBoxLanguage.SelectedIndex = (int)C_Functions.GetValue("Language", 0);
            }
            catch
            {
                try
                {
                    comboBoxLanguage.SelectedIndex = 0;
                }
                catch
                {
                }
            }
            // Second language pass, now with the stored index in place.
            SetLanguage();
            InitFilters();
            this.c_BlockList.BindData();
            this.c_WhiteList.BindData();
            // Writes the start-up entry from the stored setting, then reads the real state back,
            // so the checkbox shows what Windows actually has.
            C_Functions.SetWindowsStartUp(checkBoxAutoRun.Checked);
            checkBoxAutoRun.Checked = C_Functions.GetWindowsStartUp();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            SaveSetting();
        }

        /// <summary>
        /// Reopens the new-account wizard for as long as it returns Retry. Any other result ends
        /// the loop, and focus goes back to the account tree.
        /// </summary>
        private void buttonAddAccount_Click(object sender, EventArgs e)
        {            
            bool ok = true;
            if (ok)
            {
                DialogResult res = DialogResult.Retry;
                while (res == DialogResult.Retry)
                {
                    
                    FormNewAccountWizard f = new FormNewAccountWizard();
                    res = f.ShowDialog();
                }
                treeViewAccounts.Select();
            }
        }

        private void buttonEditAccount_Click(object sender, EventArgs e)
        {
            EditAccount(null);
        }

        /// <summary>
        /// Opens the account editor for the selected tree node and does nothing when no node is
        /// selected. tabPageFocused is a TabPage.Name compared case-insensitively, for example
        /// "tabPageSecurity". Null, empty or unmatched names leave the editor on its default tab.
        /// The tree is redrawn only when the editor returns OK, and errors are shown through
        /// C_Exception.
        /// </summary>
        private void EditAccount(string tabPageFocused)
        {
            try
            {
                if (treeViewAccounts.SelectedNode != null)
                {
                    FormAccountSetting f = new FormAccountSetting();
                    f.Account = treeViewAccounts.SelectedNode.Tag as C_Account;
                    if (!String.IsNullOrEmpty(tabPageFocused))
                    {
                        foreach (TabPage tp in f.tabControlSettings.TabPages)
                        {
                            if (tp.Name.ToLower() == tabPageFocused.ToLower())
                            {
                                f.tabControlSettings.SelectedTab = tp;
                                break;
                            }
                        }
                    }
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        Accounts.ShowAccounts();
                    }
                    treeViewAccounts.Select();
                }
            }
            catch (Exception exc)
            {
                C_Exception.ShowException(exc);
            }
        }

        /// <summary>
        /// After a Yes answer the account is only flagged Deleted and the tree redrawn. Nothing is
        /// written until SaveSetting calls SaveAccounts.
        /// </summary>
        private void buttonDeleteAccount_Click(object sender, EventArgs e)
        {
            if (treeViewAccounts.SelectedNode != null)
            {
                C_Account account = treeViewAccounts.SelectedNode.Tag as C_Account;
                if (MessageBox.Show(this, String.Format(C_Localization.GetResouceString("DeleteAccount"), account.AccountNameFriendly),
                                            C_Localization.GetResouceString("DeleteAccountTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    account.RowState = System.Data.DataRowState.Deleted;
                    this.Accounts.ShowAccounts();
                }
                treeViewAccounts.Select();
            }

        }

        private void buttonEditAccountTemplates_Click(object sender, EventArgs e)
        {
            FormAccountTemplates f = new FormAccountTemplates();
            f.ShowDialog();
        }

        /// <summary>
        /// The new period goes to the main window's timer at once, before Apply; only the slider
        /// position is stored by SaveSetting.
        /// </summary>
        private void trackBarNotify_Scroll(object sender, EventArgs e)
        {
            TrackBar tb = sender as TrackBar;
            int ms = GetNotifyInterval(tb);
            Program.FormBuddies.timerNotify.Interval = ms;
        }

        /// <summary>
        /// Converts the notification slider position to milliseconds and writes a readable form to
        /// labelNotify as a side effect. Positions 0 to 3 are fractions of a minute shown in
        /// seconds, 4 is one minute, and every higher position n is n - 4 minutes. With the maximum
        /// of 24 that is 20 minutes.
        /// </summary>
        public int GetNotifyInterval(TrackBar tb)
        {
            string str = C_Localization.GetResouceString("minutes");
            double min = 0;
            int track = tb.Value;
            switch (track)
            {
                // 0.16667 minutes: (int)(0.16667 * 60000) = 10000 ms, shown as (int)(60 * 0.16667)
                // = "10 seconds".
                case 0:
                    min = 0.16667;
                    str = C_Localization.GetResouceString("seconds");
                    break;
                case 1:
                    min = 0.25;
                    str = C_Localization.GetResouceString("seconds");
                    break;
                case 2:
                    min = 0.5;
                    str = C_Localization.GetResouceString("seconds");
                    break;
                case 3:
                    min = 0.75;
                    str = C_Localization.GetResouceString("seconds");
                    break;
                case 4:
                    min = 1;
                    str = C_Localization.GetResouceString("minute");
                    break;
                // For example, track 9 gives min 5, returns 300000 ms and shows "5 minutes".
                default:
                    min = track - 4;
                    break;
            }
            int ms = (int)(min * 60 * 1000);
            string strVal = string.Empty;
            // Values below one minute are shown as whole seconds. 0.75 becomes "45 seconds", and 1
            // and above are shown as minutes.
            if (min < 1)
            {
                strVal = ((int)(60 * min)).ToString() + " " + str;
            }
            else
            {
                strVal = min.ToString() + " " + str;
            }
            labelNotify.Text = strVal;
            return ms;
        }

        /// <summary>
        /// Makes the selected account the only default. Every top-level node's account is cleared
        /// and flagged Modified, including the selected one, and then the selected one is set. The
        /// change is stored with the accounts in SaveSetting.
        /// </summary>
        private void buttonDefaultAccount_Click(object sender, EventArgs e)
        {
            if (this.treeViewAccounts.SelectedNode == null)
            {
                return;
            }
            C_Account account = this.treeViewAccounts.SelectedNode.Tag as C_Account;
            if (account != null)
            {
                foreach (TreeNode node in treeViewAccounts.Nodes)
                {
                    C_Account account2 = node.Tag as C_Account;
                    if (account2 != null)
                    {
                        account2.IsDefaultAccount = false;
                        account2.RowState = DataRowState.Modified;
                    }
                }
                account.IsDefaultAccount = true;
            }

        }

        private void buttonFilters_Click(object sender, EventArgs e)
        {
            FormAccountFilters f = new FormAccountFilters(this.Account);
            f.ShowDialog();
        }
        /// <summary>
        /// The setter keeps _tabFilters pointing at the first table, or null when the DataSet is
        /// null or empty. Code that adds rows therefore always works on the table that belongs to
        /// the current DataSet.
        /// </summary>
        public DataSet DsFilters
        {
            get
            {
                return _dsFilters;
            }
            set
            {
                _dsFilters =value;
                if (_dsFilters != null && _dsFilters.Tables.Count > 0)
                {
                    _tabFilters = _dsFilters.Tables[0];
                }
                else
                {
                    _tabFilters = null;
                }
            }
        }
        /// <summary>
        /// Read-only view of the first filter table. Change it only by assigning DsFilters.
        /// </summary>
        public DataTable TabFilters
        {
            get
            {
                return _tabFilters;
            }
          
        }


        /// <summary>
        /// Fills comboBoxAccounts with a SortedList keyed by email address, so entries appear
        /// ordered by address and each item is a DictionaryEntry. Add throws on a duplicate or null
        /// address, so the first account with an address wins and the others are left out. When the
        /// list is empty the combo keeps whatever it was bound to before. AutoGenerateColumns is
        /// turned off so the grid shows only its three designer columns.
        /// </summary>
        public void BindAccounts()
        {
            try
            {
                this.dataGridViewFilters.AutoGenerateColumns = false;
                SortedList list = new SortedList();
                foreach (C_Account account in Accounts)
                {
                    try
                    {
                        list.Add(account.EmailAddress, account);
                    }
                    catch
                    {
                    }
                }
                if (list.Count > 0)
                {
                    this.comboBoxAccounts.DataSource = new BindingSource(list, null);
                    // Key is the address shown, and Value is the C_Account, read back as
                    // SelectedValue in FilterRowEdit.
                    this.comboBoxAccounts.DisplayMember = "Key";
                    this.comboBoxAccounts.ValueMember = "Value";
                }
            }
            catch
            {
            }
        }
       
        /// <summary>
        /// In Manager mode the filter panel is shown. In any other mode the user is sent back to
        /// the first tab and shown the limitation dialog.
        /// </summary>
        private void tabPageFilters_Enter(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Manager)
            {
                panelMain.Visible = true;
                return;
            }
            // Mono raises Enter inside the tab switch and shows this page after the handler, so
            // the switch back and the dialog wait until the switch has finished.
            BeginInvoke(new MethodInvoker(delegate
            {
                this.tabControlSettings.SelectedIndex = 0;
                FormLimitation f = new FormLimitation();
                f.ShowDialog();
            }));
        }

        /// <summary>
        /// Binds the account combo, selects its first entry and loads that account's filters. The
        /// handler is called directly because setting SelectedIndex to 0 raises no event if binding
        /// has already selected index 0.
        /// </summary>
        private void InitFilters()
        {
            try
            {
                BindAccounts();
                if (this.comboBoxAccounts.Items.Count > 0)
                {
                    this.comboBoxAccounts.SelectedIndex = 0;
                    this.comboBoxAccounts_SelectedIndexChanged(this, new EventArgs());
                }
            }
            catch(Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }
        
        /// <summary>
        /// Loads the filters of the account in comboBoxAccounts into DsFilters and binds the grid.
        /// The grid ends up bound to the first table when one exists and to null otherwise. With no
        /// account selected, the grid and DsFilters are left as they were.
        /// </summary>
        private void BindFilters()
        {
            if (comboBoxAccounts.SelectedItem != null)
            {
                DictionaryEntry de = (DictionaryEntry)comboBoxAccounts.SelectedItem;
                DsFilters = filters.Load(de.Value as C_Account);
                int row = 0;
                string xmlFilter = null;
                if ( _dsFilters !=null && _dsFilters.Tables.Count > 0 && _dsFilters.Tables[0].Rows.Count >0)
                {
                    this.dataGridViewFilters.DataSource = DsFilters;
                    xmlFilter = C_Functions.GetFieldValueString(_dsFilters.Tables[0].Rows[row], "FilterField");
                    if (xmlFilter != null)
                    {
                        xmlFilter = Encoding.Unicode.GetString(Convert.FromBase64String(xmlFilter));
                    }
                }
                else
                {
                    dataGridViewFilters.DataSource = null;
                }
                if (DsFilters != null && DsFilters.Tables.Count > 0)
                {
                    dataGridViewFilters.DataSource = DsFilters.Tables[0];
                }
                else
                {
                    dataGridViewFilters.DataSource = null;
                }
            }
        }
        /// <summary>
        /// Opens the filter editor for one row and writes the result back only on OK. The account
        /// comes from the row's server and login, or from the combo when no account matches, as
        /// happens for a new blank row. FilterField holds the filter XML as Base64 of its UTF-16
        /// bytes: it is decoded into the builder here and encoded the same way on save. A detached
        /// row is added to _tabFilters only after OK, so cancelling a new filter adds nothing.
        /// </summary>
        private void FilterRowEdit( DataRow row)
        {
            try
            {
                C_Account account = Program.FormSettings.Accounts.FindAccount(C_Functions.GetFieldValueString(row,"ServerIncoming"),C_Functions.GetFieldValueString(row,"LoginName"));
                if (account == null)
                {
                    account = this.comboBoxAccounts.SelectedValue as C_Account;
                }
                FormFilterEditor ff = new FormFilterEditor(account);
                string xmlFilter = null;
                xmlFilter = C_Functions.GetFieldValueString(row, "FilterField");
                if (xmlFilter != null)
                {
                    xmlFilter = Encoding.Unicode.GetString(Convert.FromBase64String(xmlFilter));
                }
                ff.c_FilterBuilder.XmlString = xmlFilter;
                ff.textBoxFilterName.Text = C_Functions.GetFieldValueString(row,"FilterName");
                // Folders are looked up by id through a quoted condition string. EscapeQuotes
                // keeps an id containing a quote inside the literal.
                C_Folder folderTo = messages.GetFolder(account, "FolderId = '" + EscapeQuotes(C_Functions.GetFieldValueString(row,"FolderId")) + "'");
                C_Folder folderFrom = messages.GetFolder(account, "FolderId = '" + EscapeQuotes(C_Functions.GetFieldValueString(row,"FilterFolderId")) + "'");
                int pos = -1;
                if (folderTo != null)
                {
                    // FindString matches the start of an item's text. If the folder path is not
                    // listed, the first item is chosen, or nothing if the list is empty.
                    pos = ff.comboBoxFoldersApply.FindString(folderTo.FullPathFriendly);
                    if (pos < 0)
                    {
                        pos = 0;
                    }
                    if (ff.comboBoxFoldersApply.Items.Count > 0)
                    {
                        ff.comboBoxFoldersApply.SelectedIndex = pos;
                    }
                }
                else
                {
                    // A missing folder clears the text, so on OK the lookup by empty path finds
                    // nothing and the row keeps its old folder id.
                    ff.comboBoxFoldersApply.Text = "";
                }
                if (folderFrom != null)
                {
                    pos = ff.comboBoxFolders.FindString(folderFrom.FullPathFriendly);
                    if (pos < 0)
                    {
                        pos = 0;
                    }
                    if (ff.comboBoxFolders.Items.Count > 0)
                    {
                        ff.comboBoxFolders.SelectedIndex = pos;
                    }
                }
                else
                {
                    ff.comboBoxFolders.Text = "";
                }
                // Selects the action whose value equals the stored FilterAction.
                Global_Fun.FindByValue(ff.comboBoxFilterAction, C_Functions.GetFieldValueString(row,"FilterAction"));
                if (ff.ShowDialog() == DialogResult.OK)
                {
                    row.BeginEdit();
                    // The row is re-keyed to the account chosen in the editor, which can differ
                    // from the one it was opened with.
                    row["ServerIncoming"] = ff.Account.EmailDomain;
                    row["LoginName"] = C_Messages.GetLoginName(ff.Account.LoginNameToLower);
                    // Folders are looked up again by lowercased full path text, since the combos
                    // hold paths and not ids.
                    folderTo = messages.GetFolder(ff.Account, "lower(FullPathFriendly) = '" + EscapeQuotes(ff.comboBoxFoldersApply.Text.ToLower())+"'");
                    string filterAction = null;
                    if (ff.comboBoxFilterAction.SelectedValue != null)
                    {
                        filterAction = ff.comboBoxFilterAction.SelectedValue.ToString();                        
                    }                    
                    folderFrom = messages.GetFolder(ff.Account, "lower(FullPathFriendly) = '" + EscapeQuotes(ff.comboBoxFolders.Text.ToLower())+"'");
                    // Ids are overwritten only when a folder is found, so an unmatched path keeps
                    // the previous id.
                    if (folderTo != null)
                    {
                        row["FolderId"] = folderTo.FolderId;
                    }
                    if (folderFrom != null)
                    {
                        row["FilterFolderId"] = folderFrom.FolderId;
                    }
                    // Unlike the folders, the action is always written, as null when nothing is
                    // selected.
                    row["FilterAction"] = filterAction;
                    
                    // An empty name is replaced by the first condition row's field, condition and
                    // value joined with spaces, for example "Subject contains invoice".
                    if (!String.IsNullOrEmpty(ff.textBoxFilterName.Text))
                    {
                        row["FilterName"] = ff.textBoxFilterName.Text;
                    }
                    else
                    {
                        row["FilterName"] = ff.c_FilterBuilder.C_FilterRowFirst.comboBoxFields.Text + " " + ff.c_FilterBuilder.C_FilterRowFirst.comboBoxCondition.Text+" "+ff.c_FilterBuilder.C_FilterRowFirst.textBoxValue.Text;
                    }
                    xmlFilter = ff.c_FilterBuilder.XmlString;
                    if (xmlFilter != null)
                    {
                        xmlFilter = Convert.ToBase64String(Encoding.Unicode.GetBytes(xmlFilter));
                    }
                    row["FilterField"] = xmlFilter;
                    row.EndEdit();
                    // A row from NewRow stays detached until Rows.Add. Edited rows already in the
                    // table skip this step.
                    if (row.RowState == DataRowState.Detached)
                    {
                        _tabFilters.Rows.Add(row);
                    }
                }
            }
            catch (Exception exc)
            {
                C_Exception.ShowException(exc);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value stays one literal inside '...' in a condition, for
        /// example "it's" becomes "it''s". Null is returned unchanged.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            // _tabFilters is null until an account with a filter table has been bound, so the
            // button then does nothing.
            if (_tabFilters != null)
            {

                DataRow row = _tabFilters.NewRow();
                // ID keeps the table's temporary auto-increment value (the key does not allow
                // DBNull); the insert leaves it to the database. SaveFilters runs whether or not
                // the editor was confirmed.
                FilterRowEdit(row);
                this.SaveFilters();
            }
        }

        /// <summary>
        /// Edits the grid's current row in place and saves at once.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (dataGridViewFilters.CurrentRow != null)
            {
                DataRowView view = dataGridViewFilters.CurrentRow.DataBoundItem as DataRowView;
                DataRow row = view.Row;
                FilterRowEdit(row);
                SaveFilters();
            }
        }

        /// <summary>
        /// Removes the current filter without asking and saves at once, so Cancel on the dialog
        /// does not undo it.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (dataGridViewFilters.CurrentRow != null)
            {
                DataRowView view = dataGridViewFilters.CurrentRow.DataBoundItem as DataRowView;
                DataRow row = view.Row;

                // Delete marks a stored row Deleted for filters.Save. A row that was never saved
                // is removed outright.
                row.Delete();
                this.SaveFilters();
            }
        }

        /// <summary>
        /// Saves DsFilters and reloads it from storage, keeping the grid's current position. The
        /// position is recorded by the ColumnId column before rebinding replaces the rows, and it
        /// is restored in finally, so it holds after a failed save too. Errors are shown, not
        /// thrown.
        /// </summary>
        private void SaveFilters()
        {
            C_Functions.C_GridPosition gp = new C_Functions.C_GridPosition(dataGridViewFilters, "ColumnId", 0);
            try
            {
                filters.Save(DsFilters);
                BindFilters();
            }
            catch (Exception exp)
            {
                C_Exception.ShowException(exp);
            }
            finally
            {
                gp.LoadGridPosition(true);
            }
        }

        /// <summary>
        /// Toggles a filter on or off when its checkbox cell is clicked. RowIndex -1 is the header
        /// and is ignored. Enabled is stored as the string "True" or as DBNull; DBNull or empty
        /// becomes "True", and anything else becomes DBNull. The change is saved immediately.
        /// </summary>
        private void dataGridViewFilters_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == this.ColumnEnabled.Index)
            {
                DataRowView view = dataGridViewFilters.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningRow.DataBoundItem as DataRowView;
                DataRow row = view.Row;
                row.BeginEdit();
                if (row["Enabled"] == System.DBNull.Value || String.IsNullOrEmpty(row["Enabled"].ToString()))
                {
                    row["Enabled"] = (true).ToString();
                }
                else
                {
                    row["Enabled"] = System.DBNull.Value;
                }
                row.EndEdit();
                SaveFilters();
            }
        }

        private void buttonFilterApply_Click(object sender, EventArgs e)
        {
            if (dataGridViewFilters.CurrentRow != null)
            {
                DataRowView view = dataGridViewFilters.CurrentRow.DataBoundItem as DataRowView;
                DataRow row = view.Row;
                // Runs the selected filter now; the true argument is passed through to
                // DoFilterRow.
                filters.DoFilterRow(row, true);
            }
        }

        private void comboBoxAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindFilters();
        }

        /// <summary>
        /// Runs every time the form becomes visible, so the block list and the bulk template combo
        /// show current data when the dialog is reopened.
        /// </summary>
        private void FormSettings_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.c_BlockList.BindData();
                this.BindEmailTemplate();
            }
        }

        /// <summary>
        /// Recomputes the interval and keeps it in SynchronizationInterval. Storing the slider
        /// position is left to SaveSetting.
        /// </summary>
        private void trackBarSynchronization_Scroll(object sender, EventArgs e)
        {

            TrackBar tb = sender as TrackBar;
            int ms = GetSynchronizationInterval(tb);
            this.SynchronizationInterval = ms;
        }


        /// <summary>
        /// Reads the interval from this form's own slider, so other code can get the current value
        /// without a TrackBar.
        /// </summary>
        public int GetSynchronizationInterval()
        {
            return GetSynchronizationInterval(this.trackBarSynchronization);
        }

        /// <summary>
        /// Converts the synchronization slider to milliseconds and updates labelSynchronization.
        /// Position 0 returns 0 and shows the "always" text. The maximum (61 in the designer)
        /// returns Int32.MaxValue and shows the manual text. Every position n between them is n
        /// minutes; for example 9 returns 540000 and shows "9 minute".
        /// </summary>
        public int GetSynchronizationInterval(TrackBar tb)
        {
            string str = C_Localization.GetResouceString("minutes");
            double min = 0;
            int track = tb.Value;
            switch (track)
            {
                case 0:
                    min = 0;
                    str = C_Localization.GetResouceString("SynchronizeAlways");
                    break;
                case 61:
                    min = 1;
                    str = C_Localization.GetResouceString("SynchronizeManualy");
                    break;
                default:
                    min = 1;
                    str = C_Localization.GetResouceString("minute");
                    break;
            }
            // Minutes equal the slider value because min is 1 on every non-zero path. Position 0
            // gives 0.
            int ms = (int)(min * tb.Value);
            string strVal = string.Empty;
            // At either end only the mode text is shown, without a number.
            if (!((tb.Value == tb.Minimum) | (tb.Value == tb.Maximum)))
            {
                strVal = ms.ToString() + " " + str;
            }
            else
            {
                strVal = str;
            }
            labelSynchronization.Text = strVal;
            // Checked before the minutes conversion; 61 * 60000 would otherwise be returned as a
            // normal period.
            if (tb.Value == tb.Maximum)
            {
                return Int32.MaxValue;
            }
            return (int)(ms * 60 * 1000);
        }

        private void button_Click(object sender, EventArgs e)
        {
            ShrinkDatabase();
        }

        /// <summary>
        /// Asks first, then shows the wait form and pumps messages so it paints before the long
        /// work. Messages for which the AllSql condition is false are deleted with their bodies, and
        /// this step is skipped entirely when AllSql is empty. Vacuum (a sweep on Firebird) follows.
        /// The wait form and cursor are restored in finally, also on error.
        /// </summary>
        public void ShrinkDatabase()
        {
            FormWait wait = null;
            try
            {
                if (MessageBox.Show(this, C_Localization.GetResouceString("Vacuum"),C_Localization.GetResouceString("Warning"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    wait = new FormWait();
                    wait.labelMessage.Text = EasyEmailClient.Properties.Resources.WaitDatabaseShrinking;
                    wait.Show();
                    Application.DoEvents();
                    // AllSql comes from the account collection as an SQL condition C, so the
                    // statement becomes "... Where NOT C". Rows matching C are kept. Rows for
                    // which C is NULL also survive, because NOT of NULL is not true in SQL.
                    string allSql = Accounts.AllSql;
                    if (!String.IsNullOrEmpty(allSql))
                    {
                        // The account columns are in T_Messages; the bodies in Messages follow by MessageGuid.
                        string deleteSql = @"DELETE From T_Messages Where NOT " + allSql;
                        sqLite.ExecuteNonQuery(sqLite.Connection, deleteSql, C_FirebirdLite.TransactionMode.NoTransaction);
                        // Must follow the statement above, since it keeps only bodies whose
                        // MessageGuid still has a row in T_Messages.
                        sqLite.ExecuteNonQuery(sqLite.Connection, "DELETE From Messages Where NOT EXISTS (SELECT 1 From T_Messages Where T_Messages.MessageGuid = Messages.MessageGuid)", C_FirebirdLite.TransactionMode.NoTransaction);
                    }
                    sqLite.ExecuteNonQuery(sqLite.Connection, "Vacuum", C_FirebirdLite.TransactionMode.NoTransaction);
                    // Closed here so the connection is not held open after the maintenance
                    // statements.
                    sqLite.CloseConnection();
                }
            }
            catch (Exception exc)
            {
                C_Exception.ShowException(exc);
            }
            finally
            {
                if (wait != null)
                {
                    wait.Close();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the About dialog titled with the application name and the current AppMode. It does
        /// nothing when no stat value is available, and exceptions are swallowed.
        /// </summary>
        private void buttonAbout_Click(object sender, EventArgs e)
        {
            try
            {
                if (Program.FormBuddies.GetStatValue() != null)
                {
                    FormAboutEasyEmail.ShowDialog(Program.FormBuddies.GetStatValue(), true, 0, Program.FormBuddies.GetStatValue().ApplicationName + " - " + Program.FormBuddies.AppMode.ToString());

                }
            }
            catch
            {
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FormActivation.ShowDialog(Program.FormBuddies.GetStatValue(), true);
        }

        /// <summary>
        /// Opens the purchase address from the stat value through the shell. A failure is shown as
        /// a message box, not through C_Exception.
        /// </summary>
        private void buttonPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                if (Program.FormBuddies.GetStatValue() != null)
                {
                    System.Diagnostics.Process.Start(Program.FormBuddies.GetStatValue().PurchaseUrl);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message);
            }
        }
       
        /// <summary>
        /// Scroll fires only when the user moves the slider, so the auto-read label is filled once
        /// here for the loaded value.
        /// </summary>
        private void FormSettings_Load_1(object sender, EventArgs e)
        {
            ShowAutoReadIntervalLabel(this.trackBarAutoRead);
        }

        private void tabPageBlockList_Enter(object sender, EventArgs e)
        {
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Manager)
            {
                return;
            }
            BeginInvoke(new MethodInvoker(delegate
            {
                this.tabControlSettings.SelectedIndex = 0;
                FormLimitation f = new FormLimitation();
                f.ShowDialog();
            }));
        }

        private void checkBoxNotifyProgressBar_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts the folder dialog at the current path and takes the new one only on OK. The
        /// folder is stored only when settings are saved.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            this.folderBrowserDialog.SelectedPath = textBoxDataFolder.Text;
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxDataFolder.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            FormEmailTemplate f = new FormEmailTemplate(null);
            f.ShowDialog();
        }

        private void trackBarAutoRead_Scroll(object sender, EventArgs e)
        {

            TrackBar tb = sender as TrackBar;
            ShowAutoReadIntervalLabel(tb);
        }

        /// <summary>
        /// The auto-read slider runs from 1 to 21. Values 1 to 20 show as seconds, for example "5
        /// seconds", and the maximum 21 shows the no-auto-read text instead.
        /// </summary>
        private void ShowAutoReadIntervalLabel(TrackBar tb)
        {
            labelAutoRead.Text = tb.Value.ToString() + " " + EasyEmailClient.Properties.Resources.seconds;
            if (tb.Value == tb.Maximum)
            {
                labelAutoRead.Text = EasyEmailClient.Properties.Resources.NoAutReadMessage;
            }
        }

        private void buttonBulk_Click(object sender, EventArgs e)
        {
            this.folderBrowserDialog.SelectedPath = textBoxBulk.Text;
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxBulk.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Reloads the templates into the same _dsTemplates and rebinds the bulk template combo
        /// through bindingSourceTemplate. Items show TemplateName and use Id as value. The source
        /// is cleared first so a reload cannot leave the combo on old rows, and with no tables it
        /// stays unbound.
        /// </summary>
        private void BindEmailTemplate()
        {
            _emailTemplates.LoadEmailTemplates(_dsTemplates);
            this.bindingSourceTemplate.DataSource = null;
            if (_dsTemplates!= null && _dsTemplates.Tables.Count >0)
            {
                this.bindingSourceTemplate.DataSource = _dsTemplates;
                this.bindingSourceTemplate.DataMember = "EmailTemplate";
                this.comboBoxBulkTemplate.DataSource = bindingSourceTemplate;
                this.comboBoxBulkTemplate.DisplayMember = "TemplateName";
                this.comboBoxBulkTemplate.ValueMember = "Id";
       
            }
        }

        /// <summary>
        /// Opens a fixed help page for bulk sending in the default browser.
        /// </summary>
        private void linkLabelBulk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://en.evralia.com/LoadHtml.aspx?path=/html/EasyEmail/EasyEmail_En/EmailSender.html");
      
        }

        /// <summary>
        /// Keeps the quick-button option disabled while the all-messages mode is index 0, as
        /// LoadSetting does.
        /// </summary>
        private void comboBoxAllMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.checkBoxQuickButton.Enabled = comboBoxAllMessages.SelectedIndex == 0 ? false : true;
        }

        private void tabPageDatabase_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

        }

        /// <summary>
        /// With KeyPreview on, the form sees keys before its controls. Alt+F10, or Ctrl+S followed
        /// directly by Ctrl+Q, opens the SQL command window. Ctrl+S only arms the chord, and any
        /// other key disarms it, so Ctrl+S, Ctrl+A, Ctrl+Q does nothing.
        /// </summary>
        private void FormSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt == true && e.KeyCode == Keys.F10)
            {
                ShowSqlCommand(e);
                e.Handled = true;
                return;
            }
            if (e.Control == true)
            {
                if (e.KeyCode == Keys.S)
                {
                    _lastKey = e.KeyCode;
                    return;
                }
                // Only Keys.S is ever stored, so a non-None value means the key just before was
                // Ctrl+S.
                if (_lastKey != Keys.None && e.KeyCode == Keys.Q)
                {
                    ShowSqlCommand(e);
                }
            }
            _lastKey = Keys.None;
        }

        /// <summary>
        /// Opens the command window without an owner or modal loop and marks the key handled.
        /// </summary>
        private static void ShowSqlCommand(KeyEventArgs e)
        {
            FormCommand f1 = new FormCommand();
            f1.Show();
            e.Handled = true;
            return;
        }

        private void treeViewAccounts_DoubleClick(object sender, EventArgs e)
        {
            EditAccount(null);
        }

        /// <summary>
        /// Loads the account templates, then, if FocusedAccount is set, switches to the Accounts
        /// tab. It selects the top-level node whose Tag is that same account object, by reference,
        /// and opens its editor on the security tab. Nested nodes are not searched, and nothing
        /// opens when no node matches. The controls are reached through Program.FormSettings.
        /// </summary>
        private void FormSettings_Shown(object sender, EventArgs e)
        {
            _templates.LoadFromWeb();
            if (_focusedAccount != null)
            {
                bool isFocused = false;
                Program.FormSettings.tabControlSettings.SelectedTab = Program.FormSettings.tabPageAccounts;
                foreach (TreeNode node in Program.FormSettings.treeViewAccounts.Nodes)
                {
                    if (node.Tag == _focusedAccount)
                    {
                        Program.FormSettings.treeViewAccounts.SelectedNode = node;
                        isFocused= true;
                        break;
                    }
                }
                if (isFocused)
                {
                    Program.FormSettings.treeViewAccounts.Focus();
                    EditAccount("tabPageSecurity");
                }
            }
        }

        private void buttonBackUp_Click(object sender, EventArgs e)
        {
            BackupDatabase();
        }

        /// <summary>
        /// Asks for a target file and starts the backup only on OK, clearing the output box first
        /// so it shows just this run. The dialog result is returned so a caller can tell whether
        /// the user cancelled.
        /// </summary>
        public DialogResult BackupDatabase()
        {
            DialogResult res = DialogResult.None;
           res= this.saveFileDialogBakup.ShowDialog();
           if (res == DialogResult.OK)
           {
               this.textBoxBackupRestore.Text = "";
               C_Data.BackupDatabaseTo(this.saveFileDialogBakup.FileName);
           }
           return res;
        }

        /// <summary>
        /// Receives each backup or restore output line and appends it to textBoxBackupRestore.
        /// </summary>
        void C_FirebirdLite_OnBackupRestore(object sender, ServiceOutputEventArgs e)
        {
            textBoxBackupRestore.AppendText(e.Message+"\r\n");
            // Lets the box repaint between lines while the backup or restore keeps the UI thread
            // busy.
            Application.DoEvents();
        }

        /// <summary>
        /// The current data folder text is passed to the restore as its template path. A failed
        /// restore shows its error.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {

            // Nothing happens unless a backup file is chosen.
            if (this.openFileDialogRestore.ShowDialog() == DialogResult.OK)
            {
                string fileToRestore = this.openFileDialogRestore.FileName;
                string fileTemplate = textBoxDataFolder.Text;
                try
                {
                    C_Data.RestoreDatabase(fileToRestore, fileTemplate,this);
                }
                catch (Exception exc)
                {
                    C_Exception.ShowException(exc);
                }
            }
        }

        private void buttonCheckUpdate_Click(object sender, EventArgs e)
        {
            Program.FormBuddies.CheckForUpdate();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the tool tip and template binding source so Dispose releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container on explicit disposal, then lets Form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and wires the events. The ranges the code relies on are set here:
        /// synchronization slider 0 to 61, notification slider 0 to 24, auto-read slider 1 to 21,
        /// and message limit 500 to 1,000,000 with 5000 as default. KeyPreview is on for the key
        /// chords, Cancel is the CancelButton, and OK carries DialogResult.OK, so the form closes
        /// after buttonOk_Click has saved.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControlSettings = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.groupBoxNotify = new System.Windows.Forms.GroupBox();
            this.labelSynchronization = new System.Windows.Forms.Label();
            this.labelSynchroDescription = new System.Windows.Forms.Label();
            this.trackBarSynchronization = new System.Windows.Forms.TrackBar();
            this.checkBoxNotifyMessages = new System.Windows.Forms.CheckBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.checkBoxNotifyProgressBar = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBoxNotifyPanel = new System.Windows.Forms.CheckBox();
            this.labelNotify = new System.Windows.Forms.Label();
            this.labelNotification = new System.Windows.Forms.Label();
            this.trackBarNotify = new System.Windows.Forms.TrackBar();
            this.groupBoxStartUp = new System.Windows.Forms.GroupBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.checkBoxStayOnTop = new System.Windows.Forms.CheckBox();
            this.checkBoxLockPosition = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoRun = new System.Windows.Forms.CheckBox();
            this.tabPageAccounts = new System.Windows.Forms.TabPage();
            this.labelExportImport = new System.Windows.Forms.Label();
            this.buttonEditAccountTemplates = new System.Windows.Forms.Button();
            this.buttonDefaultAccount = new System.Windows.Forms.Button();
            this.buttonDeleteAccount = new System.Windows.Forms.Button();
            this.buttonEditAccount = new System.Windows.Forms.Button();
            this.buttonAddAccount = new System.Windows.Forms.Button();
            this.groupBoxAccaounts = new System.Windows.Forms.GroupBox();
            this.treeViewAccounts = new System.Windows.Forms.TreeView();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.groupBoxTemplates = new System.Windows.Forms.GroupBox();
            this.labelEmailTemplates = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBoxAppearence = new System.Windows.Forms.GroupBox();
            this.checkBoxReplayAll = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxAllMessages = new System.Windows.Forms.ComboBox();
            this.checkBoxOpenButton = new System.Windows.Forms.CheckBox();
            this.labelAutoRead = new System.Windows.Forms.Label();
            this.labelAutoReadDesc = new System.Windows.Forms.Label();
            this.trackBarAutoRead = new System.Windows.Forms.TrackBar();
            this.checkBoxAutoOpenFirstMessage = new System.Windows.Forms.CheckBox();
            this.checkBoxQuickButton = new System.Windows.Forms.CheckBox();
            this.labelClose = new System.Windows.Forms.Label();
            this.comboBoxOnClose = new System.Windows.Forms.ComboBox();
            this.checkBoxShowToolTips = new System.Windows.Forms.CheckBox();
            this.checkBoxShowHiddenBuddies = new System.Windows.Forms.CheckBox();
            this.tabPageFilters = new System.Windows.Forms.TabPage();
            this.panelMain = new System.Windows.Forms.Panel();
            this.buttonFilterApply = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonNew = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.dataGridViewFilters = new System.Windows.Forms.DataGridView();
            this.ColumnFilterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelFiltersHead = new System.Windows.Forms.Panel();
            this.labelFilterAccount = new System.Windows.Forms.Label();
            this.comboBoxAccounts = new System.Windows.Forms.ComboBox();
            this.tabPageBlockList = new System.Windows.Forms.TabPage();
            this.c_BlockList = new C_BlockList();
            this.tabPageWhiteList = new System.Windows.Forms.TabPage();
            this.c_WhiteList = new C_BlockList();
            this.tabPageDatabase = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBoxBackupRestore = new System.Windows.Forms.TextBox();
            this.groupBoxDatabase = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.button = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonBackUp = new System.Windows.Forms.Button();
            this.numericUpDownMaxMessages = new System.Windows.Forms.NumericUpDown();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDataFolder = new System.Windows.Forms.TextBox();
            this.tabPageBulk = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelBulkFieldSeparator = new System.Windows.Forms.Label();
            this.textBoxBulkFieldSeparator = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxBulkMask = new System.Windows.Forms.TextBox();
            this.labelBulkTemplate = new System.Windows.Forms.Label();
            this.comboBoxBulkTemplate = new System.Windows.Forms.ComboBox();
            this.checkBoxBulkPreview = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.labelBulk = new System.Windows.Forms.Label();
            this.textBoxBulk = new System.Windows.Forms.TextBox();
            this.checkBoxBulk = new System.Windows.Forms.CheckBox();
            this.linkLabelBulk = new System.Windows.Forms.LinkLabel();
            this.tabPageRegister = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonPurchase = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBoxAbout = new System.Windows.Forms.GroupBox();
            this.buttonCheckUpdate = new System.Windows.Forms.Button();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.bindingSourceTemplate = new System.Windows.Forms.BindingSource(this.components);
            this.saveFileDialogBakup = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogRestore = new System.Windows.Forms.OpenFileDialog();
            this.label6 = new System.Windows.Forms.Label();
            this.tabControlSettings.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBoxNotify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSynchronization)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarNotify)).BeginInit();
            this.groupBoxStartUp.SuspendLayout();
            this.tabPageAccounts.SuspendLayout();
            this.groupBoxAccaounts.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            this.groupBoxTemplates.SuspendLayout();
            this.groupBoxAppearence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAutoRead)).BeginInit();
            this.tabPageFilters.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFilters)).BeginInit();
            this.panelFiltersHead.SuspendLayout();
            this.tabPageBlockList.SuspendLayout();
            this.tabPageWhiteList.SuspendLayout();
            this.tabPageDatabase.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBoxDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxMessages)).BeginInit();
            this.tabPageBulk.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPageRegister.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxAbout.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlSettings
            // 
            this.tabControlSettings.Controls.Add(this.tabPageGeneral);
            this.tabControlSettings.Controls.Add(this.tabPageAccounts);
            this.tabControlSettings.Controls.Add(this.tabPageAdvanced);
            this.tabControlSettings.Controls.Add(this.tabPageFilters);
            this.tabControlSettings.Controls.Add(this.tabPageBlockList);
            this.tabControlSettings.Controls.Add(this.tabPageWhiteList);
            this.tabControlSettings.Controls.Add(this.tabPageDatabase);
            this.tabControlSettings.Controls.Add(this.tabPageBulk);
            this.tabControlSettings.Controls.Add(this.tabPageRegister);
            resources.ApplyResources(this.tabControlSettings, "tabControlSettings");
            this.tabControlSettings.Name = "tabControlSettings";
            this.tabControlSettings.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.groupBoxNotify);
            this.tabPageGeneral.Controls.Add(this.groupBoxStartUp);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // groupBoxNotify
            // 
            this.groupBoxNotify.Controls.Add(this.labelSynchronization);
            this.groupBoxNotify.Controls.Add(this.labelSynchroDescription);
            this.groupBoxNotify.Controls.Add(this.trackBarSynchronization);
            this.groupBoxNotify.Controls.Add(this.checkBoxNotifyMessages);
            this.groupBoxNotify.Controls.Add(this.pictureBox2);
            this.groupBoxNotify.Controls.Add(this.checkBoxNotifyProgressBar);
            this.groupBoxNotify.Controls.Add(this.pictureBox1);
            this.groupBoxNotify.Controls.Add(this.checkBoxNotifyPanel);
            this.groupBoxNotify.Controls.Add(this.labelNotify);
            this.groupBoxNotify.Controls.Add(this.labelNotification);
            this.groupBoxNotify.Controls.Add(this.trackBarNotify);
            resources.ApplyResources(this.groupBoxNotify, "groupBoxNotify");
            this.groupBoxNotify.Name = "groupBoxNotify";
            this.groupBoxNotify.TabStop = false;
            // 
            // labelSynchronization
            // 
            resources.ApplyResources(this.labelSynchronization, "labelSynchronization");
            this.labelSynchronization.Name = "labelSynchronization";
            this.toolTip.SetToolTip(this.labelSynchronization, resources.GetString("labelSynchronization.ToolTip"));
            // 
            // labelSynchroDescription
            // 
            resources.ApplyResources(this.labelSynchroDescription, "labelSynchroDescription");
            this.labelSynchroDescription.Name = "labelSynchroDescription";
            this.toolTip.SetToolTip(this.labelSynchroDescription, resources.GetString("labelSynchroDescription.ToolTip"));
            // 
            // trackBarSynchronization
            // 
            this.trackBarSynchronization.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.trackBarSynchronization, "trackBarSynchronization");
            this.trackBarSynchronization.Maximum = 61;
            this.trackBarSynchronization.Name = "trackBarSynchronization";
            this.trackBarSynchronization.TickFrequency = 5;
            this.toolTip.SetToolTip(this.trackBarSynchronization, resources.GetString("trackBarSynchronization.ToolTip"));
            this.trackBarSynchronization.Scroll += new System.EventHandler(this.trackBarSynchronization_Scroll);
            // 
            // checkBoxNotifyMessages
            // 
            resources.ApplyResources(this.checkBoxNotifyMessages, "checkBoxNotifyMessages");
            this.checkBoxNotifyMessages.Name = "checkBoxNotifyMessages";
            this.toolTip.SetToolTip(this.checkBoxNotifyMessages, resources.GetString("checkBoxNotifyMessages.ToolTip"));
            this.checkBoxNotifyMessages.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // checkBoxNotifyProgressBar
            // 
            resources.ApplyResources(this.checkBoxNotifyProgressBar, "checkBoxNotifyProgressBar");
            this.checkBoxNotifyProgressBar.Checked = true;
            this.checkBoxNotifyProgressBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNotifyProgressBar.Name = "checkBoxNotifyProgressBar";
            this.checkBoxNotifyProgressBar.UseVisualStyleBackColor = true;
            this.checkBoxNotifyProgressBar.CheckedChanged += new System.EventHandler(this.checkBoxNotifyProgressBar_CheckedChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // checkBoxNotifyPanel
            // 
            resources.ApplyResources(this.checkBoxNotifyPanel, "checkBoxNotifyPanel");
            this.checkBoxNotifyPanel.Checked = true;
            this.checkBoxNotifyPanel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNotifyPanel.Name = "checkBoxNotifyPanel";
            this.checkBoxNotifyPanel.UseVisualStyleBackColor = true;
            // 
            // labelNotify
            // 
            resources.ApplyResources(this.labelNotify, "labelNotify");
            this.labelNotify.Name = "labelNotify";
            // 
            // labelNotification
            // 
            resources.ApplyResources(this.labelNotification, "labelNotification");
            this.labelNotification.Name = "labelNotification";
            // 
            // trackBarNotify
            // 
            this.trackBarNotify.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.trackBarNotify, "trackBarNotify");
            this.trackBarNotify.Maximum = 24;
            this.trackBarNotify.Name = "trackBarNotify";
            this.trackBarNotify.Scroll += new System.EventHandler(this.trackBarNotify_Scroll);
            // 
            // groupBoxStartUp
            // 
            this.groupBoxStartUp.Controls.Add(this.labelLanguage);
            this.groupBoxStartUp.Controls.Add(this.comboBoxLanguage);
            this.groupBoxStartUp.Controls.Add(this.checkBoxStayOnTop);
            this.groupBoxStartUp.Controls.Add(this.checkBoxLockPosition);
            this.groupBoxStartUp.Controls.Add(this.checkBoxAutoRun);
            resources.ApplyResources(this.groupBoxStartUp, "groupBoxStartUp");
            this.groupBoxStartUp.Name = "groupBoxStartUp";
            this.groupBoxStartUp.TabStop = false;
            // 
            // labelLanguage
            // 
            resources.ApplyResources(this.labelLanguage, "labelLanguage");
            this.labelLanguage.Name = "labelLanguage";
            // 
            // comboBoxLanguage
            // 
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Items.AddRange(new object[] {
            resources.GetString("comboBoxLanguage.Items"),
            resources.GetString("comboBoxLanguage.Items1"),
            resources.GetString("comboBoxLanguage.Items2")});
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            // 
            // checkBoxStayOnTop
            // 
            resources.ApplyResources(this.checkBoxStayOnTop, "checkBoxStayOnTop");
            this.checkBoxStayOnTop.Name = "checkBoxStayOnTop";
            this.checkBoxStayOnTop.UseVisualStyleBackColor = true;
            // 
            // checkBoxLockPosition
            // 
            resources.ApplyResources(this.checkBoxLockPosition, "checkBoxLockPosition");
            this.checkBoxLockPosition.Name = "checkBoxLockPosition";
            this.checkBoxLockPosition.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutoRun
            // 
            resources.ApplyResources(this.checkBoxAutoRun, "checkBoxAutoRun");
            this.checkBoxAutoRun.Name = "checkBoxAutoRun";
            this.checkBoxAutoRun.UseVisualStyleBackColor = true;
            // 
            // tabPageAccounts
            // 
            this.tabPageAccounts.Controls.Add(this.labelExportImport);
            this.tabPageAccounts.Controls.Add(this.buttonEditAccountTemplates);
            this.tabPageAccounts.Controls.Add(this.buttonDefaultAccount);
            this.tabPageAccounts.Controls.Add(this.buttonDeleteAccount);
            this.tabPageAccounts.Controls.Add(this.buttonEditAccount);
            this.tabPageAccounts.Controls.Add(this.buttonAddAccount);
            this.tabPageAccounts.Controls.Add(this.groupBoxAccaounts);
            resources.ApplyResources(this.tabPageAccounts, "tabPageAccounts");
            this.tabPageAccounts.Name = "tabPageAccounts";
            this.tabPageAccounts.UseVisualStyleBackColor = true;
            // 
            // labelExportImport
            // 
            this.labelExportImport.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            resources.ApplyResources(this.labelExportImport, "labelExportImport");
            this.labelExportImport.Name = "labelExportImport";
            // 
            // buttonEditAccountTemplates
            // 
            resources.ApplyResources(this.buttonEditAccountTemplates, "buttonEditAccountTemplates");
            this.buttonEditAccountTemplates.Name = "buttonEditAccountTemplates";
            this.buttonEditAccountTemplates.UseVisualStyleBackColor = true;
            this.buttonEditAccountTemplates.Click += new System.EventHandler(this.buttonEditAccountTemplates_Click);
            // 
            // buttonDefaultAccount
            // 
            resources.ApplyResources(this.buttonDefaultAccount, "buttonDefaultAccount");
            this.buttonDefaultAccount.Name = "buttonDefaultAccount";
            this.buttonDefaultAccount.UseVisualStyleBackColor = true;
            this.buttonDefaultAccount.Click += new System.EventHandler(this.buttonDefaultAccount_Click);
            // 
            // buttonDeleteAccount
            // 
            resources.ApplyResources(this.buttonDeleteAccount, "buttonDeleteAccount");
            this.buttonDeleteAccount.Name = "buttonDeleteAccount";
            this.buttonDeleteAccount.UseVisualStyleBackColor = true;
            this.buttonDeleteAccount.Click += new System.EventHandler(this.buttonDeleteAccount_Click);
            // 
            // buttonEditAccount
            // 
            resources.ApplyResources(this.buttonEditAccount, "buttonEditAccount");
            this.buttonEditAccount.Name = "buttonEditAccount";
            this.buttonEditAccount.UseVisualStyleBackColor = true;
            this.buttonEditAccount.Click += new System.EventHandler(this.buttonEditAccount_Click);
            // 
            // buttonAddAccount
            // 
            resources.ApplyResources(this.buttonAddAccount, "buttonAddAccount");
            this.buttonAddAccount.Name = "buttonAddAccount";
            this.buttonAddAccount.UseVisualStyleBackColor = true;
            this.buttonAddAccount.Click += new System.EventHandler(this.buttonAddAccount_Click);
            // 
            // groupBoxAccaounts
            // 
            this.groupBoxAccaounts.Controls.Add(this.treeViewAccounts);
            resources.ApplyResources(this.groupBoxAccaounts, "groupBoxAccaounts");
            this.groupBoxAccaounts.Name = "groupBoxAccaounts";
            this.groupBoxAccaounts.TabStop = false;
            // 
            // treeViewAccounts
            // 
            resources.ApplyResources(this.treeViewAccounts, "treeViewAccounts");
            this.treeViewAccounts.Name = "treeViewAccounts";
            this.treeViewAccounts.ShowRootLines = false;
            this.treeViewAccounts.DoubleClick += new System.EventHandler(this.treeViewAccounts_DoubleClick);
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.Controls.Add(this.groupBoxTemplates);
            this.tabPageAdvanced.Controls.Add(this.groupBoxAppearence);
            resources.ApplyResources(this.tabPageAdvanced, "tabPageAdvanced");
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // groupBoxTemplates
            // 
            this.groupBoxTemplates.Controls.Add(this.labelEmailTemplates);
            this.groupBoxTemplates.Controls.Add(this.button2);
            resources.ApplyResources(this.groupBoxTemplates, "groupBoxTemplates");
            this.groupBoxTemplates.Name = "groupBoxTemplates";
            this.groupBoxTemplates.TabStop = false;
            // 
            // labelEmailTemplates
            // 
            resources.ApplyResources(this.labelEmailTemplates, "labelEmailTemplates");
            this.labelEmailTemplates.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelEmailTemplates.Name = "labelEmailTemplates";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBoxAppearence
            // 
            this.groupBoxAppearence.Controls.Add(this.checkBoxReplayAll);
            this.groupBoxAppearence.Controls.Add(this.label3);
            this.groupBoxAppearence.Controls.Add(this.comboBoxAllMessages);
            this.groupBoxAppearence.Controls.Add(this.checkBoxOpenButton);
            this.groupBoxAppearence.Controls.Add(this.labelAutoRead);
            this.groupBoxAppearence.Controls.Add(this.labelAutoReadDesc);
            this.groupBoxAppearence.Controls.Add(this.trackBarAutoRead);
            this.groupBoxAppearence.Controls.Add(this.checkBoxAutoOpenFirstMessage);
            this.groupBoxAppearence.Controls.Add(this.checkBoxQuickButton);
            this.groupBoxAppearence.Controls.Add(this.labelClose);
            this.groupBoxAppearence.Controls.Add(this.comboBoxOnClose);
            this.groupBoxAppearence.Controls.Add(this.checkBoxShowToolTips);
            this.groupBoxAppearence.Controls.Add(this.checkBoxShowHiddenBuddies);
            resources.ApplyResources(this.groupBoxAppearence, "groupBoxAppearence");
            this.groupBoxAppearence.Name = "groupBoxAppearence";
            this.groupBoxAppearence.TabStop = false;
            // 
            // checkBoxReplayAll
            // 
            resources.ApplyResources(this.checkBoxReplayAll, "checkBoxReplayAll");
            this.checkBoxReplayAll.Checked = true;
            this.checkBoxReplayAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxReplayAll.Name = "checkBoxReplayAll";
            this.checkBoxReplayAll.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxAllMessages
            // 
            resources.ApplyResources(this.comboBoxAllMessages, "comboBoxAllMessages");
            this.comboBoxAllMessages.FormattingEnabled = true;
            this.comboBoxAllMessages.Items.AddRange(new object[] {
            resources.GetString("comboBoxAllMessages.Items"),
            resources.GetString("comboBoxAllMessages.Items1"),
            resources.GetString("comboBoxAllMessages.Items2")});
            this.comboBoxAllMessages.Name = "comboBoxAllMessages";
            this.comboBoxAllMessages.SelectedIndexChanged += new System.EventHandler(this.comboBoxAllMessages_SelectedIndexChanged);
            // 
            // checkBoxOpenButton
            // 
            resources.ApplyResources(this.checkBoxOpenButton, "checkBoxOpenButton");
            this.checkBoxOpenButton.Checked = true;
            this.checkBoxOpenButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOpenButton.Name = "checkBoxOpenButton";
            this.checkBoxOpenButton.UseVisualStyleBackColor = true;
            // 
            // labelAutoRead
            // 
            this.labelAutoRead.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            resources.ApplyResources(this.labelAutoRead, "labelAutoRead");
            this.labelAutoRead.Name = "labelAutoRead";
            // 
            // labelAutoReadDesc
            // 
            resources.ApplyResources(this.labelAutoReadDesc, "labelAutoReadDesc");
            this.labelAutoReadDesc.Name = "labelAutoReadDesc";
            this.toolTip.SetToolTip(this.labelAutoReadDesc, resources.GetString("labelAutoReadDesc.ToolTip"));
            // 
            // trackBarAutoRead
            // 
            resources.ApplyResources(this.trackBarAutoRead, "trackBarAutoRead");
            this.trackBarAutoRead.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.trackBarAutoRead.Maximum = 21;
            this.trackBarAutoRead.Minimum = 1;
            this.trackBarAutoRead.Name = "trackBarAutoRead";
            this.toolTip.SetToolTip(this.trackBarAutoRead, resources.GetString("trackBarAutoRead.ToolTip"));
            this.trackBarAutoRead.Value = 1;
            this.trackBarAutoRead.Scroll += new System.EventHandler(this.trackBarAutoRead_Scroll);
            // 
            // checkBoxAutoOpenFirstMessage
            // 
            resources.ApplyResources(this.checkBoxAutoOpenFirstMessage, "checkBoxAutoOpenFirstMessage");
            this.checkBoxAutoOpenFirstMessage.Checked = true;
            this.checkBoxAutoOpenFirstMessage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoOpenFirstMessage.Name = "checkBoxAutoOpenFirstMessage";
            this.checkBoxAutoOpenFirstMessage.UseVisualStyleBackColor = true;
            // 
            // checkBoxQuickButton
            // 
            resources.ApplyResources(this.checkBoxQuickButton, "checkBoxQuickButton");
            this.checkBoxQuickButton.Checked = true;
            this.checkBoxQuickButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxQuickButton.Name = "checkBoxQuickButton";
            this.checkBoxQuickButton.UseVisualStyleBackColor = true;
            // 
            // labelClose
            // 
            resources.ApplyResources(this.labelClose, "labelClose");
            this.labelClose.Name = "labelClose";
            // 
            // comboBoxOnClose
            // 
            resources.ApplyResources(this.comboBoxOnClose, "comboBoxOnClose");
            this.comboBoxOnClose.FormattingEnabled = true;
            this.comboBoxOnClose.Items.AddRange(new object[] {
            resources.GetString("comboBoxOnClose.Items"),
            resources.GetString("comboBoxOnClose.Items1"),
            resources.GetString("comboBoxOnClose.Items2"),
            resources.GetString("comboBoxOnClose.Items3")});
            this.comboBoxOnClose.Name = "comboBoxOnClose";
            // 
            // checkBoxShowToolTips
            // 
            resources.ApplyResources(this.checkBoxShowToolTips, "checkBoxShowToolTips");
            this.checkBoxShowToolTips.Checked = true;
            this.checkBoxShowToolTips.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowToolTips.Name = "checkBoxShowToolTips";
            this.checkBoxShowToolTips.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowHiddenBuddies
            // 
            resources.ApplyResources(this.checkBoxShowHiddenBuddies, "checkBoxShowHiddenBuddies");
            this.checkBoxShowHiddenBuddies.Name = "checkBoxShowHiddenBuddies";
            this.checkBoxShowHiddenBuddies.UseVisualStyleBackColor = true;
            // 
            // tabPageFilters
            // 
            this.tabPageFilters.Controls.Add(this.panelMain);
            this.tabPageFilters.Controls.Add(this.panelLeft);
            resources.ApplyResources(this.tabPageFilters, "tabPageFilters");
            this.tabPageFilters.Name = "tabPageFilters";
            this.tabPageFilters.UseVisualStyleBackColor = true;
            this.tabPageFilters.Enter += new System.EventHandler(this.tabPageFilters_Enter);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.buttonFilterApply);
            this.panelMain.Controls.Add(this.buttonRemove);
            this.panelMain.Controls.Add(this.buttonEdit);
            this.panelMain.Controls.Add(this.panelBottom);
            this.panelMain.Controls.Add(this.buttonNew);
            this.panelMain.Controls.Add(this.panelTop);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // buttonFilterApply
            // 
            resources.ApplyResources(this.buttonFilterApply, "buttonFilterApply");
            this.buttonFilterApply.Name = "buttonFilterApply";
            this.toolTip.SetToolTip(this.buttonFilterApply, resources.GetString("buttonFilterApply.ToolTip"));
            this.buttonFilterApply.UseVisualStyleBackColor = true;
            this.buttonFilterApply.Click += new System.EventHandler(this.buttonFilterApply_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // buttonNew
            // 
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.dataGridViewFilters);
            this.panelLeft.Controls.Add(this.panelFiltersHead);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // dataGridViewFilters
            // 
            this.dataGridViewFilters.AllowUserToAddRows = false;
            this.dataGridViewFilters.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewFilters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewFilters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFilters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnFilterName,
            this.ColumnEnabled,
            this.ColumnId});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewFilters.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewFilters, "dataGridViewFilters");
            this.dataGridViewFilters.MultiSelect = false;
            this.dataGridViewFilters.Name = "dataGridViewFilters";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewFilters.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewFilters.RowHeadersVisible = false;
            this.dataGridViewFilters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewFilters.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFilters_CellContentClick);
            // 
            // ColumnFilterName
            // 
            this.ColumnFilterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnFilterName.DataPropertyName = "FilterName";
            this.ColumnFilterName.Frozen = true;
            resources.ApplyResources(this.ColumnFilterName, "ColumnFilterName");
            this.ColumnFilterName.Name = "ColumnFilterName";
            // 
            // ColumnEnabled
            // 
            this.ColumnEnabled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnEnabled.DataPropertyName = "Enabled";
            this.ColumnEnabled.Frozen = true;
            resources.ApplyResources(this.ColumnEnabled, "ColumnEnabled");
            this.ColumnEnabled.Name = "ColumnEnabled";
            // 
            // ColumnId
            // 
            this.ColumnId.DataPropertyName = "Id";
            resources.ApplyResources(this.ColumnId, "ColumnId");
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            // 
            // panelFiltersHead
            // 
            this.panelFiltersHead.Controls.Add(this.labelFilterAccount);
            this.panelFiltersHead.Controls.Add(this.comboBoxAccounts);
            resources.ApplyResources(this.panelFiltersHead, "panelFiltersHead");
            this.panelFiltersHead.Name = "panelFiltersHead";
            // 
            // labelFilterAccount
            // 
            resources.ApplyResources(this.labelFilterAccount, "labelFilterAccount");
            this.labelFilterAccount.Name = "labelFilterAccount";
            // 
            // comboBoxAccounts
            // 
            resources.ApplyResources(this.comboBoxAccounts, "comboBoxAccounts");
            this.comboBoxAccounts.FormattingEnabled = true;
            this.comboBoxAccounts.Name = "comboBoxAccounts";
            this.comboBoxAccounts.SelectedIndexChanged += new System.EventHandler(this.comboBoxAccounts_SelectedIndexChanged);
            // 
            // tabPageBlockList
            // 
            this.tabPageBlockList.Controls.Add(this.c_BlockList);
            resources.ApplyResources(this.tabPageBlockList, "tabPageBlockList");
            this.tabPageBlockList.Name = "tabPageBlockList";
            this.tabPageBlockList.UseVisualStyleBackColor = true;
            this.tabPageBlockList.Enter += new System.EventHandler(this.tabPageBlockList_Enter);
            // 
            // c_BlockList
            // 
            this.c_BlockList.DbConnection = null;
            resources.ApplyResources(this.c_BlockList, "c_BlockList");
            this.c_BlockList.IsWhiteList = false;
            this.c_BlockList.Name = "c_BlockList";
            this.c_BlockList.TabBlockList = null;
            this.c_BlockList.TabDoBlockList = null;
            // 
            // tabPageWhiteList
            // 
            this.tabPageWhiteList.Controls.Add(this.c_WhiteList);
            resources.ApplyResources(this.tabPageWhiteList, "tabPageWhiteList");
            this.tabPageWhiteList.Name = "tabPageWhiteList";
            this.tabPageWhiteList.UseVisualStyleBackColor = true;
            // 
            // c_WhiteList
            // 
            this.c_WhiteList.DbConnection = null;
            resources.ApplyResources(this.c_WhiteList, "c_WhiteList");
            this.c_WhiteList.IsWhiteList = true;
            this.c_WhiteList.Name = "c_WhiteList";
            this.c_WhiteList.TabBlockList = null;
            this.c_WhiteList.TabDoBlockList = null;
            // 
            // tabPageDatabase
            // 
            this.tabPageDatabase.Controls.Add(this.groupBox4);
            this.tabPageDatabase.Controls.Add(this.groupBoxDatabase);
            resources.ApplyResources(this.tabPageDatabase, "tabPageDatabase");
            this.tabPageDatabase.Name = "tabPageDatabase";
            this.tabPageDatabase.UseVisualStyleBackColor = true;
            this.tabPageDatabase.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tabPageDatabase_PreviewKeyDown);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBoxBackupRestore);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // textBoxBackupRestore
            // 
            this.textBoxBackupRestore.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxBackupRestore.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxBackupRestore, "textBoxBackupRestore");
            this.textBoxBackupRestore.Name = "textBoxBackupRestore";
            this.textBoxBackupRestore.ReadOnly = true;
            // 
            // groupBoxDatabase
            // 
            this.groupBoxDatabase.Controls.Add(this.label6);
            this.groupBoxDatabase.Controls.Add(this.label5);
            this.groupBoxDatabase.Controls.Add(this.button4);
            this.groupBoxDatabase.Controls.Add(this.button);
            this.groupBoxDatabase.Controls.Add(this.label4);
            this.groupBoxDatabase.Controls.Add(this.buttonBackUp);
            this.groupBoxDatabase.Controls.Add(this.numericUpDownMaxMessages);
            this.groupBoxDatabase.Controls.Add(this.buttonBrowse);
            this.groupBoxDatabase.Controls.Add(this.label1);
            this.groupBoxDatabase.Controls.Add(this.textBoxDataFolder);
            resources.ApplyResources(this.groupBoxDatabase, "groupBoxDatabase");
            this.groupBoxDatabase.Name = "groupBoxDatabase";
            this.groupBoxDatabase.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Gray;
            this.label5.Name = "label5";
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button
            // 
            resources.ApplyResources(this.button, "button");
            this.button.Name = "button";
            this.button.UseVisualStyleBackColor = true;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // buttonBackUp
            // 
            resources.ApplyResources(this.buttonBackUp, "buttonBackUp");
            this.buttonBackUp.Name = "buttonBackUp";
            this.buttonBackUp.UseVisualStyleBackColor = true;
            this.buttonBackUp.Click += new System.EventHandler(this.buttonBackUp_Click);
            // 
            // numericUpDownMaxMessages
            // 
            resources.ApplyResources(this.numericUpDownMaxMessages, "numericUpDownMaxMessages");
            this.numericUpDownMaxMessages.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownMaxMessages.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownMaxMessages.Name = "numericUpDownMaxMessages";
            this.numericUpDownMaxMessages.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxDataFolder
            // 
            resources.ApplyResources(this.textBoxDataFolder, "textBoxDataFolder");
            this.textBoxDataFolder.Name = "textBoxDataFolder";
            // 
            // tabPageBulk
            // 
            this.tabPageBulk.Controls.Add(this.groupBox3);
            this.tabPageBulk.Controls.Add(this.linkLabelBulk);
            resources.ApplyResources(this.tabPageBulk, "tabPageBulk");
            this.tabPageBulk.Name = "tabPageBulk";
            this.tabPageBulk.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labelBulkFieldSeparator);
            this.groupBox3.Controls.Add(this.textBoxBulkFieldSeparator);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.textBoxBulkMask);
            this.groupBox3.Controls.Add(this.labelBulkTemplate);
            this.groupBox3.Controls.Add(this.comboBoxBulkTemplate);
            this.groupBox3.Controls.Add(this.checkBoxBulkPreview);
            this.groupBox3.Controls.Add(this.button3);
            this.groupBox3.Controls.Add(this.labelBulk);
            this.groupBox3.Controls.Add(this.textBoxBulk);
            this.groupBox3.Controls.Add(this.checkBoxBulk);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // labelBulkFieldSeparator
            // 
            resources.ApplyResources(this.labelBulkFieldSeparator, "labelBulkFieldSeparator");
            this.labelBulkFieldSeparator.Name = "labelBulkFieldSeparator";
            // 
            // textBoxBulkFieldSeparator
            // 
            resources.ApplyResources(this.textBoxBulkFieldSeparator, "textBoxBulkFieldSeparator");
            this.textBoxBulkFieldSeparator.Name = "textBoxBulkFieldSeparator";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxBulkMask
            // 
            resources.ApplyResources(this.textBoxBulkMask, "textBoxBulkMask");
            this.textBoxBulkMask.Name = "textBoxBulkMask";
            // 
            // labelBulkTemplate
            // 
            resources.ApplyResources(this.labelBulkTemplate, "labelBulkTemplate");
            this.labelBulkTemplate.Name = "labelBulkTemplate";
            this.toolTip.SetToolTip(this.labelBulkTemplate, resources.GetString("labelBulkTemplate.ToolTip"));
            // 
            // comboBoxBulkTemplate
            // 
            resources.ApplyResources(this.comboBoxBulkTemplate, "comboBoxBulkTemplate");
            this.comboBoxBulkTemplate.FormattingEnabled = true;
            this.comboBoxBulkTemplate.Name = "comboBoxBulkTemplate";
            // 
            // checkBoxBulkPreview
            // 
            resources.ApplyResources(this.checkBoxBulkPreview, "checkBoxBulkPreview");
            this.checkBoxBulkPreview.Name = "checkBoxBulkPreview";
            this.checkBoxBulkPreview.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.buttonBulk_Click);
            // 
            // labelBulk
            // 
            resources.ApplyResources(this.labelBulk, "labelBulk");
            this.labelBulk.Name = "labelBulk";
            // 
            // textBoxBulk
            // 
            resources.ApplyResources(this.textBoxBulk, "textBoxBulk");
            this.textBoxBulk.Name = "textBoxBulk";
            // 
            // checkBoxBulk
            // 
            resources.ApplyResources(this.checkBoxBulk, "checkBoxBulk");
            this.checkBoxBulk.Name = "checkBoxBulk";
            this.checkBoxBulk.UseVisualStyleBackColor = true;
            // 
            // linkLabelBulk
            // 
            resources.ApplyResources(this.linkLabelBulk, "linkLabelBulk");
            this.linkLabelBulk.Name = "linkLabelBulk";
            this.linkLabelBulk.TabStop = true;
            this.linkLabelBulk.UseCompatibleTextRendering = true;
            this.linkLabelBulk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBulk_LinkClicked);
            // 
            // tabPageRegister
            // 
            this.tabPageRegister.Controls.Add(this.groupBox2);
            this.tabPageRegister.Controls.Add(this.groupBox1);
            this.tabPageRegister.Controls.Add(this.groupBoxAbout);
            resources.ApplyResources(this.tabPageRegister, "tabPageRegister");
            this.tabPageRegister.Name = "tabPageRegister";
            this.tabPageRegister.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonPurchase);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // buttonPurchase
            // 
            resources.ApplyResources(this.buttonPurchase, "buttonPurchase");
            this.buttonPurchase.Name = "buttonPurchase";
            this.buttonPurchase.UseVisualStyleBackColor = true;
            this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBoxAbout
            // 
            this.groupBoxAbout.Controls.Add(this.buttonCheckUpdate);
            this.groupBoxAbout.Controls.Add(this.buttonAbout);
            resources.ApplyResources(this.groupBoxAbout, "groupBoxAbout");
            this.groupBoxAbout.Name = "groupBoxAbout";
            this.groupBoxAbout.TabStop = false;
            // 
            // buttonCheckUpdate
            // 
            resources.ApplyResources(this.buttonCheckUpdate, "buttonCheckUpdate");
            this.buttonCheckUpdate.Name = "buttonCheckUpdate";
            this.buttonCheckUpdate.UseVisualStyleBackColor = true;
            this.buttonCheckUpdate.Click += new System.EventHandler(this.buttonCheckUpdate_Click);
            // 
            // buttonAbout
            // 
            resources.ApplyResources(this.buttonAbout, "buttonAbout");
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.UseVisualStyleBackColor = true;
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // saveFileDialogBakup
            // 
            this.saveFileDialogBakup.DefaultExt = "*.BAK";
            this.saveFileDialogBakup.FileName = "EasyEmailDatabase.BAK";
            resources.ApplyResources(this.saveFileDialogBakup, "saveFileDialogBakup");
            // 
            // openFileDialogRestore
            // 
            this.openFileDialogRestore.DefaultExt = "*.BAK";
            this.openFileDialogRestore.FileName = "EasyEmailDatabase.BAK";
            resources.ApplyResources(this.openFileDialogRestore, "openFileDialogRestore");
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Gray;
            this.label6.Name = "label6";
            // 
            // FormSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tabControlSettings);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.Load += new System.EventHandler(this.FormSettings_Load_1);
            this.Shown += new System.EventHandler(this.FormSettings_Shown);
            this.VisibleChanged += new System.EventHandler(this.FormSettings_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSettings_KeyDown);
            this.tabControlSettings.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBoxNotify.ResumeLayout(false);
            this.groupBoxNotify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSynchronization)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarNotify)).EndInit();
            this.groupBoxStartUp.ResumeLayout(false);
            this.groupBoxStartUp.PerformLayout();
            this.tabPageAccounts.ResumeLayout(false);
            this.groupBoxAccaounts.ResumeLayout(false);
            this.tabPageAdvanced.ResumeLayout(false);
            this.groupBoxTemplates.ResumeLayout(false);
            this.groupBoxTemplates.PerformLayout();
            this.groupBoxAppearence.ResumeLayout(false);
            this.groupBoxAppearence.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAutoRead)).EndInit();
            this.tabPageFilters.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFilters)).EndInit();
            this.panelFiltersHead.ResumeLayout(false);
            this.tabPageBlockList.ResumeLayout(false);
            this.tabPageWhiteList.ResumeLayout(false);
            this.tabPageDatabase.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBoxDatabase.ResumeLayout(false);
            this.groupBoxDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxMessages)).EndInit();
            this.tabPageBulk.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPageRegister.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxAbout.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTemplate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonDeleteAccount;
        private System.Windows.Forms.Button buttonEditAccount;
        private System.Windows.Forms.Button buttonAddAccount;
        private System.Windows.Forms.GroupBox groupBoxAccaounts;
        private System.Windows.Forms.Button buttonDefaultAccount;
        private System.Windows.Forms.GroupBox groupBoxTemplates;
        private System.Windows.Forms.GroupBox groupBoxNotify;
        private System.Windows.Forms.GroupBox groupBoxStartUp;
        /// <summary>
        /// Controls declared public are read or changed from outside this class. Private ones are
        /// used only through this form's handlers.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBoxLockPosition;
        private System.Windows.Forms.CheckBox checkBoxAutoRun;
        private System.Windows.Forms.GroupBox groupBoxAppearence;
        public System.Windows.Forms.CheckBox checkBoxShowHiddenBuddies;
        private System.Windows.Forms.Label labelNotify;
        private System.Windows.Forms.Label labelNotification;
        public System.Windows.Forms.TrackBar trackBarNotify;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.CheckBox checkBoxNotifyPanel;
        private System.Windows.Forms.PictureBox pictureBox2;
        public System.Windows.Forms.CheckBox checkBoxNotifyProgressBar;
        public System.Windows.Forms.CheckBox checkBoxShowToolTips;
        private System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.CheckBox checkBoxNotifyMessages;
        private System.Windows.Forms.TabPage tabPageFilters;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.DataGridView dataGridViewFilters;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFilterName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.Panel panelFiltersHead;
        private System.Windows.Forms.Button buttonFilterApply;
        private System.Windows.Forms.ComboBox comboBoxAccounts;
        private System.Windows.Forms.Label labelFilterAccount;
        private System.Windows.Forms.TabPage tabPageBlockList;
        private C_BlockList c_BlockList;
        private System.Windows.Forms.Label labelSynchroDescription;
        /// <summary>
        /// Public, and read by the parameterless GetSynchronizationInterval.
        /// </summary>
        public System.Windows.Forms.TrackBar trackBarSynchronization;
        private System.Windows.Forms.Label labelSynchronization;
        private System.Windows.Forms.GroupBox groupBoxDatabase;
        public System.Windows.Forms.CheckBox checkBoxStayOnTop;
        private System.Windows.Forms.GroupBox groupBoxAbout;
        private System.Windows.Forms.Button buttonAbout;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonPurchase;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxDataFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label labelClose;
        public System.Windows.Forms.ComboBox comboBoxOnClose;
        /// <summary>
        /// Public, and switched through Program.FormSettings in FormSettings_Shown.
        /// </summary>
        public System.Windows.Forms.TabControl tabControlSettings;
        public System.Windows.Forms.TabPage tabPageRegister;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button buttonEditAccountTemplates;
        private System.Windows.Forms.Label labelEmailTemplates;
        public System.Windows.Forms.CheckBox checkBoxAutoOpenFirstMessage;
        public System.Windows.Forms.CheckBox checkBoxQuickButton;
        private System.Windows.Forms.Label labelAutoReadDesc;
        public System.Windows.Forms.TrackBar trackBarAutoRead;
        private System.Windows.Forms.TabPage tabPageDatabase;
        private System.Windows.Forms.Label labelAutoRead;
        private System.Windows.Forms.TabPage tabPageBulk;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.BindingSource bindingSourceTemplate;
        public System.Windows.Forms.Button button3;
        public System.Windows.Forms.Label labelBulk;
        public System.Windows.Forms.TextBox textBoxBulk;
        public System.Windows.Forms.CheckBox checkBoxBulk;
        public System.Windows.Forms.Label labelBulkTemplate;
        public System.Windows.Forms.ComboBox comboBoxBulkTemplate;
        public System.Windows.Forms.CheckBox checkBoxBulkPreview;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox textBoxBulkMask;
        private System.Windows.Forms.Label labelBulkFieldSeparator;
        public System.Windows.Forms.TextBox textBoxBulkFieldSeparator;
        private System.Windows.Forms.LinkLabel linkLabelBulk;
        private System.Windows.Forms.Label labelLanguage;
        public System.Windows.Forms.ComboBox comboBoxLanguage;
        public System.Windows.Forms.CheckBox checkBoxOpenButton;
        private System.Windows.Forms.Label labelExportImport;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox comboBoxAllMessages;
        public System.Windows.Forms.CheckBox checkBoxReplayAll;
        public System.Windows.Forms.TabPage tabPageAccounts;
        /// <summary>
        /// Each node's Tag holds a C_Account, which the account handlers cast back.
        /// </summary>
        public System.Windows.Forms.TreeView treeViewAccounts;
        private System.Windows.Forms.TabPage tabPageWhiteList;
        private C_BlockList c_WhiteList;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.NumericUpDown numericUpDownMaxMessages;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonBackUp;
        private System.Windows.Forms.SaveFileDialog saveFileDialogBakup;
        private System.Windows.Forms.OpenFileDialog openFileDialogRestore;
        private System.Windows.Forms.Button buttonCheckUpdate;
        /// <summary>
        /// Receives the backup and restore output lines from C_FirebirdLite_OnBackupRestore.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxBackupRestore;
        private System.Windows.Forms.Label label6;
    }
}
