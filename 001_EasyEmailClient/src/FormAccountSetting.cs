/*
 * Shows a tabbed dialog for editing one mail account object. LoadSetting copies the account's
 * fields into the controls, and SaveSetting copies them back; OK, Apply and the connection test
 * all run SaveSetting. The constructor and the Load event both call LoadSetting, so an Account
 * assigned after construction but before the form is shown is what the controls end up showing. A
 * connection test saves first, then runs an IMAP or POP3 connect on a BackgroundWorker while the
 * UI thread waits in a DoEvents loop, and the worker's outcome reaches the click handler through
 * the shared _testException field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using C_UsLibPublic;
using EasyEmailClassLibrary;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.POP3.Client;
using Microsoft.Win32;

namespace EasyEmailClient
{
	public class FormAccountSetting : Form
	{
		/// <summary>
		/// Backing store for DsFilters; _tabFilters below always holds its first table, or null
		/// when the set is null or has no tables.
		/// </summary>
		private DataSet _dsFilters;

		private readonly C_Filters filters = new C_Filters();
		private readonly C_Messages messages = new C_Messages();
		private DataTable _tabFilters;

		#region private events

		/// <summary>
		/// The account being edited. LoadSetting replaces null with a new C_Account, so after
		/// construction it is never null; SaveSetting writes into this same object.
		/// </summary>
		private C_Account _account;
		private DataRow _templateRow;
		/// <summary>
		/// Written by the worker's completion handler on the UI thread and read by
		/// buttonTestConnection_Click. A null value after a test means success.
		/// </summary>
		private Exception _testException;

		#endregion private events

		#region controls

		private IContainer components;
		private Panel panel1;
		private TabPage tabPageAdvanced;
		private Button buttonApply;
		private Button buttonCancel;
		private Button buttonOk;
		private GroupBox groupBoxUserInfo;
		private Panel panel2;
		private TextBox textBoxAccount;
		private CheckBox checkBoxPopAccount;
		private Label labelEmailAddressReplay;
		public TextBox textBoxEmailReplay;
		private Label labelEmailAddressOutgoing;
		public TextBox textBoxEmailAddressOutgoing;
		private Label labelOrganization;
		public TextBox textBoxOrganization;
		private Label labelName;
		public TextBox textBoxUserName;
		private GroupBox groupBoxOutgoingServer;
		private GroupBox groupBoxIncomingServer;
		private CheckBox checkBoxRememberPassword;
		private Label labelPassword;
		public TextBox textBoxPassword;
		private Label labelLoginName;
		public TextBox textBoxLoginName;
		private GroupBox groupBoxServerInfo;
		private Label labelOutgoingServer;
		public TextBox textBoxOutgoingServer;
		private Label labelIncomingServer;
		public TextBox textBoxIncomingServer;
		private Label labelServerType2;
		private Label labelServerType;
		public TextBox textBoxAccountName;
		private GroupBox groupBoxServerPorts;
		private CheckBox checkBoxSslIncoming;
		private CheckBox checkBoxSslOutgoing;
		private TextBox textBoxPortIncoming;
		private Label labelIncomingPort;
		private Button buttonDefaultPort;
		private TextBox textBoxPortOutgoing;
		private Label labelOutgoingPort;
		public RadioButton radioButtonAPOP;
		public RadioButton radioButtonLogonPassword;
		public RadioButton radioButtonLogonText;
		private TabPage tabPagePersonal;
		private GroupBox groupBoxNotify;
		private Button buttonNotifyColor;
		private Label labelNotifyColor;
		private ColorDialog colorDialog;
		private CheckBox checkBoxNotifyBalon;
		private CheckBox checkBoxPlaySound;
		private TextBox textBoxNotify;
		private Label labelTextNotify;
		private C_NotifyPanel c_NotifyPanel1;
		private Label labelNotifyDesc;
		private Button buttonTest;
		private CheckBox checkBoxAuthenticationOutgoing;
		private Button buttonOutgoing;
		private GroupBox groupBoxFilter;
		private Button buttonFilters;
		private GroupBox groupBoxSecure;
		private Button buttonTestConnection;
		private GroupBox groupBoxTestConnection;
		private CheckBox checkBoxShowNotConnected;
		private Button buttonTestConnectionServers;
		public TabControl tabControlSettings;
		public TabPage tabPageGeneral;
		public TabPage tabPageServers;
		public GroupBox groupBoxMailAccount;
		private CheckBox checkBoxLeaveDeleted;
		private ComboBox comboBoxServerType;
		private BackgroundWorker backgroundWorkerTestConnection;
		private ToolTip toolTip;
		private LinkLabel linkLabelClientSettings;
		private LinkLabel linkLabel1;
		private GroupBox groupBoxSecurity;
		public CheckBox checkBoxBlockUnsecured;
		private GroupBox groupBoxAntivirus;
		private CheckBox checkBoxAntivirus;
		private GroupBox groupBoxAntispam;
		private Label label2;
		private Label label1;
		private ComboBox comboBoxAntispamAction;
		private Label labelAntispam;
		private ComboBox comboBoxAntispam;
		public TabPage tabPageSecurity;
		private CheckBox checkBoxSendMode;
		private LinkLabel linkLabelWarning465;

		#endregion controls

		/// <summary>
		/// Runs after InitializeComponent has wired SelectedIndexChanged.
		/// </summary>
		public FormAccountSetting()
		{
			InitializeComponent();

			// Selecting index 0 fires comboBoxServerType_SelectedIndexChanged, so the port labels
			// and the POP3/IMAP-only checkboxes are set up before any account is loaded.
			comboBoxServerType.SelectedIndex = 0;

			LoadSetting();
		}

		#region declaration

		public DataRow TemplateRow
		{
			get { return _templateRow; }
			set { _templateRow = value; }
		}

		/// <summary>
		/// The form reads its controls from this object and writes them back here. Assign it before
		/// the form is shown so that the Load-time LoadSetting picks it up.
		/// </summary>
		public C_Account Account
		{
			get
			{
				C_Account retVal = _account;

				return retVal;
			}
			set { _account = value; }
		}

		#endregion declaration

		#region Events

		private void buttonApply_Click(object sender, EventArgs e)
		{
			Apply();
		}

		#endregion Events

		#region Functions

		/// <summary>
		/// Saves the controls into Account, then asks the account's owning collection to redraw. If
		/// Accounts is null or not a C_Accounts, the exception is swallowed, and the saved values
		/// stay in place.
		/// </summary>
		private void Apply()
		{
			SaveSetting();
			try
			{
				((C_Accounts) Account.Accounts).ShowAccounts();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies every editable control into Account, first marking its RowState as Modified. Port
		/// texts go through C_Account.StrToInt, and the password is kept only when "remember" is
		/// ticked.
		/// </summary>
		private void SaveSetting()
		{
			Account.RowState = DataRowState.Modified;
			Account.AccountName = textBoxAccountName.Text;
			Account.EmailAddress = textBoxEmailAddressOutgoing.Text;
			Account.EnableReceiving = checkBoxPopAccount.Checked;
			Account.LoginName = textBoxLoginName.Text;
			Account.Organization = textBoxOrganization.Text;
			if (checkBoxRememberPassword.Checked)
			{
				Account.Password = textBoxPassword.Text;
			}
			else
			{
				Account.Password = null;
			}
			Account.PortIncoming = C_Account.StrToInt(textBoxPortIncoming.Text);
			Account.PortOutgoing = C_Account.StrToInt(textBoxPortOutgoing.Text);
			Account.ServerIncoming = textBoxIncomingServer.Text;
			Account.ServerOutgoing = textBoxOutgoingServer.Text;
			Account.UserName = textBoxUserName.Text;
			Account.UseSslIncoming = checkBoxSslIncoming.Checked;
			Account.UseSslOutgoing = checkBoxSslOutgoing.Checked;
			// Parses the server-type item text ignoring case, so an item "Pop3" maps to
			// AccountType.POP3. If the text matches no enum name, Enum.Parse throws and none of
			// the later fields are written.
			Account.ServerTypeIncoming = (C_Email.AccountType) Enum.Parse(typeof (C_Email.AccountType), (string) comboBoxServerType.SelectedItem, true);
			Account.EmailReplay = textBoxEmailReplay.Text;
			Account.AuthenticationOutgoing = checkBoxAuthenticationOutgoing.Checked;
			Account.RememberPassword = checkBoxRememberPassword.Checked;
			Account.ShowNotConnected = checkBoxShowNotConnected.Checked;

			// The three checks are independent; if no radio button is checked,
			// AuthenticationMethod keeps its previous value.
			if (radioButtonLogonText.Checked)
			{
				Account.AuthenticationMethod = C_Email.AuthenticationMethod.TEXT;
			}
			if (radioButtonLogonPassword.Checked)
			{
				Account.AuthenticationMethod = C_Email.AuthenticationMethod.USERPASS;
			}
			if (radioButtonAPOP.Checked)
			{
				Account.AuthenticationMethod = C_Email.AuthenticationMethod.APOP;
			}
			// Stores the panel's Color, which is the property LoadSetting() fills and the colour
			// dialog updates.
			Account.NotifyPanel.WarningColor = c_NotifyPanel1.Color;
			Account.BlockUnsecureContent = checkBoxBlockUnsecured.Checked;
			Account.LeaveDeletedMessages = checkBoxLeaveDeleted.Checked;
			// Online is a fallback that holds when the antispam combo has no selection or its
			// value fails the cast below. AntispamAction has no such fallback and keeps its old
			// value in that case.
			Account.AntispamMode = C_AntispamTest.AntispamTestModeEnum.Online;

			// Defaults to plain SMTP; only a ticked send-mode box switches to SmtpSaveToSent.
			Account.SendMessageMode = C_Account.TSendMessageMode.Smtp;
			if (checkBoxSendMode.Checked)
			{
				Account.SendMessageMode = C_Account.TSendMessageMode.SmtpSaveToSent;
			}

			if (comboBoxAntispam.SelectedItem != null)
			{
				try
				{
					// SelectedValue is the dictionary Value bound in LoadSetting(), so the cast
					// yields the enum directly.
					Account.AntispamMode = (C_AntispamTest.AntispamTestModeEnum) comboBoxAntispam.SelectedValue;
				}
				catch
				{
				}
			}
			if (comboBoxAntispamAction.SelectedItem != null)
			{
				try
				{
					Account.AntispamAction = (C_Account.AntispamActionEnum) comboBoxAntispamAction.SelectedValue;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// A second load at show time, so the controls reflect any Account assigned after the
		/// constructor ran.
		/// </summary>
		private void FormSettings_Load(object sender, EventArgs e)
		{
			LoadSetting();
		}

		#endregion Functions

		/// <summary>
		/// Refreshes the account fields from Account. It does not rebind the antispam combos or
		/// change the server type, and it sets the notify panel's WarningColor rather than its
		/// Color. Account must already be non-null.
		/// </summary>
		public void LoadSetting(DataRow templateRow)
		{
			//Load account info
			textBoxAccountName.Text = Account.AccountName;

			//Load user info
			checkBoxPopAccount.Checked = Account.EnableReceiving;
			textBoxLoginName.Text = Account.LoginName;
			textBoxOrganization.Text = Account.Organization;
			textBoxPassword.Text = Account.Password;
			textBoxPortIncoming.Text = Account.PortIncoming.ToString();
			textBoxPortOutgoing.Text = Account.PortOutgoing.ToString();
			textBoxIncomingServer.Text = Account.ServerIncoming;
			textBoxOutgoingServer.Text = Account.ServerOutgoing;
			textBoxUserName.Text = Account.UserName;
			checkBoxSslIncoming.Checked = Account.UseSslIncoming;
			checkBoxSslOutgoing.Checked = Account.UseSslOutgoing;

			textBoxEmailAddressOutgoing.Text = Account.EmailAddress;
			textBoxEmailReplay.Text = Account.EmailReplay;

			radioButtonLogonText.Checked = Account.AuthenticationMethod == C_Email.AuthenticationMethod.TEXT;
			radioButtonLogonPassword.Checked = Account.AuthenticationMethod == C_Email.AuthenticationMethod.USERPASS;
			radioButtonAPOP.Checked = Account.AuthenticationMethod == C_Email.AuthenticationMethod.APOP;
			checkBoxAuthenticationOutgoing.Checked = Account.AuthenticationOutgoing;
			checkBoxRememberPassword.Checked = Account.RememberPassword;

			//Load notify panel settings
			c_NotifyPanel1.WarningColor = Account.NotifyPanel.WarningColor;

			checkBoxBlockUnsecured.Checked = Account.BlockUnsecureContent;
			checkBoxLeaveDeleted.Checked = Account.LeaveDeletedMessages;
			checkBoxShowNotConnected.Checked = Account.ShowNotConnected;
			checkBoxSendMode.Checked = Account.SendMessageMode == C_Account.TSendMessageMode.SmtpSaveToSent;

			this.Text = string.Format(Properties.Resources.AccountSettingsTitle, Account.AccountNameFriendly);
		}

		/// <summary>
		/// Rebuilds the antispam combos, then fills every control from Account. The combos must be
		/// bound before their SelectedValue is assigned further down, or the assignment has no list
		/// to match against.
		/// </summary>
		public void LoadSetting()
		{
			if (Account == null) Account = new C_Account();

			// The antispam group can only be used outside the Basic and Standard app modes.
			if (Program.FormBuddies.AppMode == C_Functions.AppMode.Basic || Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
			{
				groupBoxAntispam.Enabled = false;
			}
			else
			{
				groupBoxAntispam.Enabled = true;
			}

			#region init combos

			//antispam level
			Dictionary<string, C_AntispamTest.AntispamTestModeEnum> antispamModes = new Dictionary<string, C_AntispamTest.AntispamTestModeEnum>();
			antispamModes.Add(Properties.Resources.AntispamModeNone, C_AntispamTest.AntispamTestModeEnum.None);
			antispamModes.Add(Properties.Resources.AntispamModeOnline, C_AntispamTest.AntispamTestModeEnum.Online);
			antispamModes.Add(Properties.Resources.AntispamModeLocal, C_AntispamTest.AntispamTestModeEnum.Local);

			comboBoxAntispam.DataSource = new BindingSource(antispamModes, null);
			comboBoxAntispam.DisplayMember = "Key";
			comboBoxAntispam.ValueMember = "Value";

			//antispam action
			Dictionary<string, C_Account.AntispamActionEnum> antispamActions = new Dictionary<string, C_Account.AntispamActionEnum>();
			antispamActions.Add(Properties.Resources.AntispamActionRead, C_Account.AntispamActionEnum.MarkAsRead);
			antispamActions.Add(Properties.Resources.AntispamActionMove, C_Account.AntispamActionEnum.MoveToTrash);

			comboBoxAntispamAction.DataSource = new BindingSource(antispamActions, null);
			comboBoxAntispamAction.DisplayMember = "Key";
			comboBoxAntispamAction.ValueMember = "Value";

			#endregion init combos

			//Load account info
			textBoxAccountName.Text = Account.AccountName;

			//Load user info
			checkBoxPopAccount.Checked = Account.EnableReceiving;
			textBoxLoginName.Text = Account.LoginName;
			textBoxOrganization.Text = Account.Organization;
			textBoxPassword.Text = Account.Password;
			textBoxPortIncoming.Text = Account.PortIncoming.ToString();
			textBoxPortOutgoing.Text = Account.PortOutgoing.ToString();
			textBoxIncomingServer.Text = Account.ServerIncoming;
			textBoxOutgoingServer.Text = Account.ServerOutgoing;
			textBoxUserName.Text = Account.UserName;
			checkBoxSslIncoming.Checked = Account.UseSslIncoming;
			checkBoxSslOutgoing.Checked = Account.UseSslOutgoing;
			// Set before checkBoxLeaveDeleted further down, because the selection-change handler
			// unticks that box; reversing the order would lose the saved value.
			comboBoxServerType.SelectedItem = Account.ServerTypeIncoming.ToString();

			textBoxEmailAddressOutgoing.Text = Account.EmailAddress;
			textBoxEmailReplay.Text = Account.EmailReplay;

			radioButtonLogonText.Checked = Account.AuthenticationMethod == C_Email.AuthenticationMethod.TEXT;
			radioButtonLogonPassword.Checked = Account.AuthenticationMethod == C_Email.AuthenticationMethod.USERPASS;
			radioButtonAPOP.Checked = Account.AuthenticationMethod == C_Email.AuthenticationMethod.APOP;
			checkBoxAuthenticationOutgoing.Checked = Account.AuthenticationOutgoing;
			checkBoxRememberPassword.Checked = Account.RememberPassword;

			//Load notify panel settings
			c_NotifyPanel1.Color = Account.NotifyPanel.WarningColor;

			checkBoxBlockUnsecured.Checked = Account.BlockUnsecureContent;
			checkBoxShowNotConnected.Checked = Account.ShowNotConnected;
			checkBoxLeaveDeleted.Checked = Account.LeaveDeletedMessages;

			comboBoxAntispam.SelectedValue = Account.AntispamMode;
			comboBoxAntispamAction.SelectedValue = Account.AntispamAction;

			checkBoxSendMode.Checked = Account.SendMessageMode == C_Account.TSendMessageMode.SmtpSaveToSent;
            this.Text = string.Format(Properties.Resources.AccountSettingsTitle, Account.AccountNameFriendly);
		}

		/// <summary>
		/// Saves without calling ShowAccounts; the button's DialogResult of OK then closes the
		/// dialog.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
            SaveSetting();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
		}

		private void textBoxEmailAddressOutgoing_TextChanged(object sender, EventArgs e)
		{
			string domain = C_Email.GetEmailDomain(((TextBox) sender).Text);
		}

		private void buttonNotifyColor_Click(object sender, EventArgs e)
		{
			// Opens the dialog on the panel's current colour; on OK, both the warning colour and
			// the displayed colour take the choice.
			colorDialog.Color = c_NotifyPanel1.Color;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				c_NotifyPanel1.WarningColor = colorDialog.Color;
				c_NotifyPanel1.Color = colorDialog.Color;
			}
		}

		/// <summary>
		/// Mirrors typed text into the preview panel; an empty text resets its number to the same
		/// value the designer starts it with.
		/// </summary>
		private void textBoxNotify_TextChanged(object sender, EventArgs e)
		{
			c_NotifyPanel1.NotifyText = ((TextBox) sender).Text;
			if (string.IsNullOrEmpty(c_NotifyPanel1.NotifyText))
			{
				c_NotifyPanel1.NumericValue = 99;
			}
		}

		private void buttonTest_Click(object sender, EventArgs e)
		{
			new C_Notifier();
		}

		/// <summary>
		/// Hands this form's Account to the outgoing-authentication dialog, which edits that
		/// account while open modally.
		/// </summary>
		private void buttonOutgoing_Click(object sender, EventArgs e)
		{
			var frmOutgoingAuth = new FormOutgoingAuth();

			frmOutgoingAuth.Account = Account;
			frmOutgoingAuth.ShowDialog();
		}

		private void buttonFilters_Click(object sender, EventArgs e)
		{
			var frmFilters = new FormAccountFilters(Account);
			frmFilters.ShowDialog();
		}

		/// <summary>
		/// Setting a DataSet also caches its first table for TabFilters. For example, an empty
		/// DataSet with Tables.Count 0 gives a null TabFilters.
		/// </summary>
		public DataSet DsFilters
		{
			get
			{
				DataSet retVal = _dsFilters;
				return retVal;
			}
			set
			{
				_dsFilters = value;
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

		public DataTable TabFilters
		{
			get
			{
				DataTable retVal = _tabFilters;

                return retVal; 
			}
		}

		/// <summary>
		/// Fills the server fields from a row picked in the template dialog. Setting the server
		/// type first fires its change handler, which unticks checkBoxLeaveDeleted.
		/// </summary>
		private void buttonDefaultPort_Click(object sender, EventArgs e)
		{
			var frmTemplates = new FormAccountTemplates();

			if (frmTemplates.ShowDialog() == DialogResult.OK)
			{
				DataRow row = frmTemplates.SelectedTemplate;
				comboBoxServerType.SelectedItem = Global_Fun.GetFieldValueString(row, "IncomingServerType");
				textBoxIncomingServer.Text = Global_Fun.GetFieldValueString(row, "IncomingServer");
				textBoxOutgoingServer.Text = Global_Fun.GetFieldValueString(row, "OutgoingServer");
				textBoxPortIncoming.Text = Global_Fun.GetFieldValueString(row, "IncomingPort");
				textBoxPortOutgoing.Text = Global_Fun.GetFieldValueString(row, "OutgoingPort");
				// Exact, case-sensitive comparison with bool.TrueString ("True"): a field holding
				// "true" or "1" leaves the box unticked.
				checkBoxSslIncoming.Checked = Global_Fun.GetFieldValueString(row, "IncomingSsl") == bool.TrueString;
				checkBoxSslOutgoing.Checked = Global_Fun.GetFieldValueString(row, "OutgoingSsl") == bool.TrueString;
				checkBoxAuthenticationOutgoing.Checked = Global_Fun.GetFieldValueString(row, "OutgoingAuthentication") == bool.TrueString;
				// TEXT is the fallback; if the field names no AuthenticationMethod member, the
				// case-sensitive parse throws and the exception is swallowed, so TEXT stays
				// selected.
				C_Email.AuthenticationMethod l_AuthenticationMethod = C_Email.AuthenticationMethod.TEXT;
				try
				{
					l_AuthenticationMethod = (C_Email.AuthenticationMethod) Enum.Parse(typeof (C_Email.AuthenticationMethod), C_Functions.GetFieldValueString(row, "AuthenticationMethod"));
				}
				catch
				{
				}
				radioButtonLogonText.Checked = l_AuthenticationMethod == C_Email.AuthenticationMethod.TEXT;
				radioButtonLogonPassword.Checked = l_AuthenticationMethod == C_Email.AuthenticationMethod.USERPASS;
				radioButtonAPOP.Checked = l_AuthenticationMethod == C_Email.AuthenticationMethod.APOP;
			}
		}

		/// <summary>
		/// Both test buttons use this handler. Apply runs first so the test connects with what is
		/// typed now, not with older saved values.
		/// </summary>
		private void buttonTestConnection_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			Apply();
			try
			{
				TestConnection(_account);
				// A stored failure is rethrown so that it reaches the same message box as an
				// exception thrown by TestConnection itself.
				if (_testException == null)
				{
					MessageBox.Show(Properties.Resources.TestConnectionOk);
				}
				else
				{
					throw _testException;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(Properties.Resources.TestConnectionBad, ex.Message));
			}
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Blocks the caller until the worker finishes while keeping the window responsive. The
		/// buttons are disabled because DoEvents lets clicks through, and starting a
		/// BackgroundWorker that is already busy throws InvalidOperationException.
		/// </summary>
		private Exception TestConnection(C_Account account)
		{
			buttonTest.Enabled = false;
			buttonTestConnectionServers.Enabled = false;
			buttonTestConnection.Enabled = false;

			// Cleared before the run because the completion handler writes only non-null results,
			// so a leftover failure would otherwise be reported again.
			_testException = null;
			backgroundWorkerTestConnection.RunWorkerAsync(account);
			// The worker's completion is delivered through this thread's message queue, so
			// DoEvents is what lets it run and IsBusy turn false. Sleep(100) polls about ten times
			// a second instead of spinning.
			while (backgroundWorkerTestConnection.IsBusy)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}

			return _testException;
		}

		/// <summary>
		/// Runs on the worker thread and returns, rather than throws, any exception so that it
		/// travels back as the worker's Result. A null account, which e.Argument as C_Account gives
		/// for a wrong argument type, throws inside the try and is returned the same way. For a
		/// server type other than IMAP or POP3, no branch runs and null comes back.
		/// </summary>
		private Exception TestConnectionAsyn(C_Account account)
		{
			Exception exception = null;
            C_Email email = new C_Email();
            try
            {
                switch (account.ServerTypeIncoming)
                {
                    case C_Email.AccountType.IMAP:
                        // The false argument is passed through to C_Email's connect call
                        // unchanged.
                        IMAP_Client l_IMAP_Client = email.ConnectClientIMAP(account, false);
                        if (l_IMAP_Client.IsConnected)
                        {
                            l_IMAP_Client.Disconnect();
                        }
                        break;

                    case C_Email.AccountType.POP3:
                        POP3_Client l_POP3_Client = email.ConnectClientPOP3(account, false);
                        if (l_POP3_Client.IsConnected)
                        {
                            l_POP3_Client.Disconnect();
                        }
                        break;
                }
            }
            catch (Exception exp)
            {
                exception = exp;
            }

			return exception;
		}

		/// <summary>
		/// Any change of server type unticks "leave deleted". A null selection is forced to index
		/// 0, which fires this handler again. Example: item "Pop3" becomes "POP3", so the
		/// leave-deleted box is enabled and the send-mode box disabled.
		/// </summary>
		private void comboBoxServerType_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				checkBoxLeaveDeleted.Checked = false;
				if (comboBoxServerType.SelectedItem == null)
				{
					comboBoxServerType.SelectedIndex = 0;
				}
				checkBoxLeaveDeleted.Enabled = comboBoxServerType.SelectedItem.ToString().ToUpper() == C_Email.AccountType.POP3.ToString();
                checkBoxSendMode.Enabled = comboBoxServerType.SelectedItem.ToString().ToUpper() == C_Email.AccountType.IMAP.ToString();

				// The labels use the upper-cased type name as their format argument.
				labelIncomingServer.Text = String.Format(Properties.Resources.LabelIncomingServer, comboBoxServerType.SelectedItem.ToString().ToUpper());
				labelIncomingPort.Text = String.Format(Properties.Resources.LabelIncomingPort, comboBoxServerType.SelectedItem.ToString().ToUpper());
			}
			catch (Exception ex)
			{
				C_Exception.ShowException(ex);
			}
		}

		private void checkBoxBlockUnsecured_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs on the UI thread. A null Result leaves _testException null, which the click handler
		/// reads as success.
		/// </summary>
		private void backgroundWorkerTestConnection_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Result != null)
			{
				_testException = e.Result as Exception;
			}
			buttonTest.Enabled = true;
			buttonTestConnectionServers.Enabled = true;
			buttonTestConnection.Enabled = true;
		}

		/// <summary>
		/// The account passed to RunWorkerAsync arrives as e.Argument; whatever TestConnectionAsyn
		/// returns becomes e.Result.
		/// </summary>
		private void backgroundWorkerTestConnection_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = TestConnectionAsyn(e.Argument as C_Account);
		}

		/// <summary>
		/// Both linkLabel1 and linkLabelClientSettings are wired to this handler, so both open the
		/// same resource target.
		/// </summary>
		private void linkLabelClientSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(Properties.Resources.EmailClientSettings);
		}

		/// <summary>
		/// Offers outgoing host suggestions built from the incoming host's text from its first dot
		/// on. Example: "pop.example.com" gives ".example.com", adding "mail.example.com" and
		/// "smtp.example.com"; text without a dot adds nothing.
		/// </summary>
		private void textBoxIncomingServer_Leave(object sender, EventArgs e)
		{
			try
			{
				int index = textBoxIncomingServer.Text.IndexOf(".");
				if (index >= 0)
				{
					string domain = textBoxIncomingServer.Text.Substring(index);
					textBoxOutgoingServer.AutoCompleteCustomSource.Add("mail" + domain);
					textBoxOutgoingServer.AutoCompleteCustomSource.Add("smtp" + domain);
				}
			}
			catch
			{
			}
		}

		private void textBoxPortOutgoing_TextChanged(object sender, EventArgs e)
		{
			ShowSslWarning();
		}

		/// <summary>
		/// Called from both the port text and SSL checkbox handlers, so the warning tracks either
		/// change. It is visible only when SSL is ticked and the port text is exactly "465"; " 465"
		/// with a space does not match.
		/// </summary>
		private void ShowSslWarning()
		{
			try
			{
				linkLabelWarning465.Visible = checkBoxSslOutgoing.Checked & textBoxPortOutgoing.Text == "465";
			}
			catch
			{ }
		}

		private void checkBoxSslOutgoing_CheckedChanged(object sender, EventArgs e)
		{
			ShowSslWarning();
		}

		private void linkLabelWarning465_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(Properties.Resources.UrlSmtpSettings);	
			}
			catch (Exception exp)
			{
				C_Exception.ShowException(exp);
			}
		}

		/// <summary>
		/// The designer container owns the ToolTip created with it, so disposing it releases that
		/// component too.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates every control, applies texts and layout from the form's resources, and wires the
		/// event handlers. The layout is suspended during setup and resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof (FormAccountSetting));
			this.tabControlSettings = new TabControl();
			this.tabPageGeneral = new TabPage();
			this.groupBoxUserInfo = new GroupBox();
			this.checkBoxPopAccount = new CheckBox();
			this.labelEmailAddressReplay = new Label();
			this.textBoxEmailReplay = new TextBox();
			this.labelEmailAddressOutgoing = new Label();
			this.textBoxEmailAddressOutgoing = new TextBox();
			this.labelOrganization = new Label();
			this.textBoxOrganization = new TextBox();
			this.labelName = new Label();
			this.textBoxUserName = new TextBox();
			this.panel2 = new Panel();
			this.groupBoxMailAccount = new GroupBox();
			this.textBoxAccount = new TextBox();
			this.textBoxAccountName = new TextBox();
			this.tabPageServers = new TabPage();
			this.groupBoxOutgoingServer = new GroupBox();
			this.buttonOutgoing = new Button();
			this.checkBoxAuthenticationOutgoing = new CheckBox();
			this.groupBoxIncomingServer = new GroupBox();
			this.buttonTestConnectionServers = new Button();
			this.radioButtonAPOP = new RadioButton();
			this.radioButtonLogonPassword = new RadioButton();
			this.radioButtonLogonText = new RadioButton();
			this.checkBoxRememberPassword = new CheckBox();
			this.labelPassword = new Label();
			this.textBoxPassword = new TextBox();
			this.labelLoginName = new Label();
			this.textBoxLoginName = new TextBox();
			this.groupBoxServerInfo = new GroupBox();
			this.linkLabel1 = new LinkLabel();
			this.comboBoxServerType = new ComboBox();
			this.buttonDefaultPort = new Button();
			this.labelOutgoingServer = new Label();
			this.textBoxOutgoingServer = new TextBox();
			this.labelIncomingServer = new Label();
			this.textBoxIncomingServer = new TextBox();
			this.labelServerType2 = new Label();
			this.labelServerType = new Label();
			this.tabPageAdvanced = new TabPage();
			this.groupBoxTestConnection = new GroupBox();
			this.buttonTestConnection = new Button();
			this.groupBoxServerPorts = new GroupBox();
			this.linkLabelWarning465 = new LinkLabel();
			this.linkLabelClientSettings = new LinkLabel();
			this.checkBoxSslIncoming = new CheckBox();
			this.checkBoxSslOutgoing = new CheckBox();
			this.textBoxPortIncoming = new TextBox();
			this.labelIncomingPort = new Label();
			this.textBoxPortOutgoing = new TextBox();
			this.labelOutgoingPort = new Label();
			this.tabPageSecurity = new TabPage();
			this.groupBoxAntivirus = new GroupBox();
			this.checkBoxAntivirus = new CheckBox();
			this.groupBoxSecurity = new GroupBox();
			this.checkBoxBlockUnsecured = new CheckBox();
			this.groupBoxAntispam = new GroupBox();
			this.label2 = new Label();
			this.label1 = new Label();
			this.comboBoxAntispamAction = new ComboBox();
			this.labelAntispam = new Label();
			this.comboBoxAntispam = new ComboBox();
			this.tabPagePersonal = new TabPage();
			this.groupBoxSecure = new GroupBox();
			this.checkBoxSendMode = new CheckBox();
			this.checkBoxLeaveDeleted = new CheckBox();
			this.groupBoxFilter = new GroupBox();
			this.buttonFilters = new Button();
			this.groupBoxNotify = new GroupBox();
			this.checkBoxShowNotConnected = new CheckBox();
			this.buttonTest = new Button();
			this.labelNotifyDesc = new Label();
			this.c_NotifyPanel1 = new C_NotifyPanel();
			this.textBoxNotify = new TextBox();
			this.labelTextNotify = new Label();
			this.checkBoxPlaySound = new CheckBox();
			this.checkBoxNotifyBalon = new CheckBox();
			this.buttonNotifyColor = new Button();
			this.labelNotifyColor = new Label();
			this.panel1 = new Panel();
			this.buttonApply = new Button();
			this.buttonCancel = new Button();
			this.buttonOk = new Button();
			this.colorDialog = new ColorDialog();
			this.backgroundWorkerTestConnection = new BackgroundWorker();
			this.toolTip = new ToolTip(this.components);
			this.tabControlSettings.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.groupBoxUserInfo.SuspendLayout();
			this.groupBoxMailAccount.SuspendLayout();
			this.tabPageServers.SuspendLayout();
			this.groupBoxOutgoingServer.SuspendLayout();
			this.groupBoxIncomingServer.SuspendLayout();
			this.groupBoxServerInfo.SuspendLayout();
			this.tabPageAdvanced.SuspendLayout();
			this.groupBoxTestConnection.SuspendLayout();
			this.groupBoxServerPorts.SuspendLayout();
			this.tabPageSecurity.SuspendLayout();
			this.groupBoxAntivirus.SuspendLayout();
			this.groupBoxSecurity.SuspendLayout();
			this.groupBoxAntispam.SuspendLayout();
			this.tabPagePersonal.SuspendLayout();
			this.groupBoxSecure.SuspendLayout();
			this.groupBoxFilter.SuspendLayout();
			this.groupBoxNotify.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlSettings
			// 
			this.tabControlSettings.Controls.Add(this.tabPageGeneral);
			this.tabControlSettings.Controls.Add(this.tabPageServers);
			this.tabControlSettings.Controls.Add(this.tabPageAdvanced);
			this.tabControlSettings.Controls.Add(this.tabPageSecurity);
			this.tabControlSettings.Controls.Add(this.tabPagePersonal);
			resources.ApplyResources(this.tabControlSettings, "tabControlSettings");
			this.tabControlSettings.Name = "tabControlSettings";
			this.tabControlSettings.SelectedIndex = 0;
			this.toolTip.SetToolTip(this.tabControlSettings, resources.GetString("tabControlSettings.ToolTip"));
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.Add(this.groupBoxUserInfo);
			this.tabPageGeneral.Controls.Add(this.panel2);
			this.tabPageGeneral.Controls.Add(this.groupBoxMailAccount);
			resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			// 
			// groupBoxUserInfo
			// 
			this.groupBoxUserInfo.Controls.Add(this.checkBoxPopAccount);
			this.groupBoxUserInfo.Controls.Add(this.labelEmailAddressReplay);
			this.groupBoxUserInfo.Controls.Add(this.textBoxEmailReplay);
			this.groupBoxUserInfo.Controls.Add(this.labelEmailAddressOutgoing);
			this.groupBoxUserInfo.Controls.Add(this.textBoxEmailAddressOutgoing);
			this.groupBoxUserInfo.Controls.Add(this.labelOrganization);
			this.groupBoxUserInfo.Controls.Add(this.textBoxOrganization);
			this.groupBoxUserInfo.Controls.Add(this.labelName);
			this.groupBoxUserInfo.Controls.Add(this.textBoxUserName);
			resources.ApplyResources(this.groupBoxUserInfo, "groupBoxUserInfo");
			this.groupBoxUserInfo.Name = "groupBoxUserInfo";
			this.groupBoxUserInfo.TabStop = false;
			// 
			// checkBoxPopAccount
			// 
			resources.ApplyResources(this.checkBoxPopAccount, "checkBoxPopAccount");
			this.checkBoxPopAccount.Checked = true;
			this.checkBoxPopAccount.CheckState = CheckState.Checked;
			this.checkBoxPopAccount.Name = "checkBoxPopAccount";
			this.checkBoxPopAccount.UseVisualStyleBackColor = true;
			// 
			// labelEmailAddressReplay
			// 
			resources.ApplyResources(this.labelEmailAddressReplay, "labelEmailAddressReplay");
			this.labelEmailAddressReplay.Name = "labelEmailAddressReplay";
			// 
			// textBoxEmailReplay
			// 
			resources.ApplyResources(this.textBoxEmailReplay, "textBoxEmailReplay");
			this.textBoxEmailReplay.CharacterCasing = CharacterCasing.Lower;
			this.textBoxEmailReplay.Name = "textBoxEmailReplay";
			// 
			// labelEmailAddressOutgoing
			// 
			resources.ApplyResources(this.labelEmailAddressOutgoing, "labelEmailAddressOutgoing");
			this.labelEmailAddressOutgoing.Name = "labelEmailAddressOutgoing";
			// 
			// textBoxEmailAddressOutgoing
			// 
			resources.ApplyResources(this.textBoxEmailAddressOutgoing, "textBoxEmailAddressOutgoing");
			this.textBoxEmailAddressOutgoing.CharacterCasing = CharacterCasing.Lower;
			this.textBoxEmailAddressOutgoing.Name = "textBoxEmailAddressOutgoing";
			this.textBoxEmailAddressOutgoing.TextChanged += new EventHandler(this.textBoxEmailAddressOutgoing_TextChanged);
			// 
			// labelOrganization
			// 
			resources.ApplyResources(this.labelOrganization, "labelOrganization");
			this.labelOrganization.Name = "labelOrganization";
			// 
			// textBoxOrganization
			// 
			resources.ApplyResources(this.textBoxOrganization, "textBoxOrganization");
			this.textBoxOrganization.Name = "textBoxOrganization";
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.Name = "labelName";
			// 
			// textBoxUserName
			// 
			resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
			this.textBoxUserName.Name = "textBoxUserName";
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// groupBoxMailAccount
			// 
			this.groupBoxMailAccount.Controls.Add(this.textBoxAccount);
			this.groupBoxMailAccount.Controls.Add(this.textBoxAccountName);
			resources.ApplyResources(this.groupBoxMailAccount, "groupBoxMailAccount");
			this.groupBoxMailAccount.Name = "groupBoxMailAccount";
			this.groupBoxMailAccount.TabStop = false;
			// 
			// textBoxAccount
			// 
			this.textBoxAccount.BackColor = SystemColors.Window;
			this.textBoxAccount.BorderStyle = BorderStyle.None;
			resources.ApplyResources(this.textBoxAccount, "textBoxAccount");
			this.textBoxAccount.Name = "textBoxAccount";
			this.textBoxAccount.ReadOnly = true;
			// 
			// textBoxAccountName
			// 
			resources.ApplyResources(this.textBoxAccountName, "textBoxAccountName");
			this.textBoxAccountName.Name = "textBoxAccountName";
			// 
			// tabPageServers
			// 
			this.tabPageServers.Controls.Add(this.groupBoxOutgoingServer);
			this.tabPageServers.Controls.Add(this.groupBoxIncomingServer);
			this.tabPageServers.Controls.Add(this.groupBoxServerInfo);
			resources.ApplyResources(this.tabPageServers, "tabPageServers");
			this.tabPageServers.Name = "tabPageServers";
			this.tabPageServers.UseVisualStyleBackColor = true;
			// 
			// groupBoxOutgoingServer
			// 
			this.groupBoxOutgoingServer.Controls.Add(this.buttonOutgoing);
			this.groupBoxOutgoingServer.Controls.Add(this.checkBoxAuthenticationOutgoing);
			resources.ApplyResources(this.groupBoxOutgoingServer, "groupBoxOutgoingServer");
			this.groupBoxOutgoingServer.Name = "groupBoxOutgoingServer";
			this.groupBoxOutgoingServer.TabStop = false;
			// 
			// buttonOutgoing
			// 
			resources.ApplyResources(this.buttonOutgoing, "buttonOutgoing");
			this.buttonOutgoing.Name = "buttonOutgoing";
			this.buttonOutgoing.UseVisualStyleBackColor = true;
			this.buttonOutgoing.Click += new EventHandler(this.buttonOutgoing_Click);
			// 
			// checkBoxAuthenticationOutgoing
			// 
			resources.ApplyResources(this.checkBoxAuthenticationOutgoing, "checkBoxAuthenticationOutgoing");
			this.checkBoxAuthenticationOutgoing.Name = "checkBoxAuthenticationOutgoing";
			this.checkBoxAuthenticationOutgoing.UseVisualStyleBackColor = true;
			// 
			// groupBoxIncomingServer
			// 
			this.groupBoxIncomingServer.Controls.Add(this.buttonTestConnectionServers);
			this.groupBoxIncomingServer.Controls.Add(this.radioButtonAPOP);
			this.groupBoxIncomingServer.Controls.Add(this.radioButtonLogonPassword);
			this.groupBoxIncomingServer.Controls.Add(this.radioButtonLogonText);
			this.groupBoxIncomingServer.Controls.Add(this.checkBoxRememberPassword);
			this.groupBoxIncomingServer.Controls.Add(this.labelPassword);
			this.groupBoxIncomingServer.Controls.Add(this.textBoxPassword);
			this.groupBoxIncomingServer.Controls.Add(this.labelLoginName);
			this.groupBoxIncomingServer.Controls.Add(this.textBoxLoginName);
			resources.ApplyResources(this.groupBoxIncomingServer, "groupBoxIncomingServer");
			this.groupBoxIncomingServer.Name = "groupBoxIncomingServer";
			this.groupBoxIncomingServer.TabStop = false;
			// 
			// buttonTestConnectionServers
			// 
			resources.ApplyResources(this.buttonTestConnectionServers, "buttonTestConnectionServers");
			this.buttonTestConnectionServers.Name = "buttonTestConnectionServers";
			this.buttonTestConnectionServers.UseVisualStyleBackColor = true;
			this.buttonTestConnectionServers.Click += new EventHandler(this.buttonTestConnection_Click);
			// 
			// radioButtonAPOP
			// 
			resources.ApplyResources(this.radioButtonAPOP, "radioButtonAPOP");
			this.radioButtonAPOP.Name = "radioButtonAPOP";
			this.radioButtonAPOP.UseVisualStyleBackColor = true;
			// 
			// radioButtonLogonPassword
			// 
			resources.ApplyResources(this.radioButtonLogonPassword, "radioButtonLogonPassword");
			this.radioButtonLogonPassword.Name = "radioButtonLogonPassword";
			this.radioButtonLogonPassword.UseVisualStyleBackColor = true;
			// 
			// radioButtonLogonText
			// 
			resources.ApplyResources(this.radioButtonLogonText, "radioButtonLogonText");
			this.radioButtonLogonText.Checked = true;
			this.radioButtonLogonText.Name = "radioButtonLogonText";
			this.radioButtonLogonText.TabStop = true;
			this.radioButtonLogonText.UseVisualStyleBackColor = true;
			// 
			// checkBoxRememberPassword
			// 
			resources.ApplyResources(this.checkBoxRememberPassword, "checkBoxRememberPassword");
			this.checkBoxRememberPassword.Checked = true;
			this.checkBoxRememberPassword.CheckState = CheckState.Checked;
			this.checkBoxRememberPassword.Name = "checkBoxRememberPassword";
			this.checkBoxRememberPassword.UseVisualStyleBackColor = true;
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.Name = "labelPassword";
			// 
			// textBoxPassword
			// 
			resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
			this.textBoxPassword.Name = "textBoxPassword";
			this.toolTip.SetToolTip(this.textBoxPassword, resources.GetString("textBoxPassword.ToolTip"));
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// labelLoginName
			// 
			resources.ApplyResources(this.labelLoginName, "labelLoginName");
			this.labelLoginName.Name = "labelLoginName";
			// 
			// textBoxLoginName
			// 
			resources.ApplyResources(this.textBoxLoginName, "textBoxLoginName");
			this.textBoxLoginName.Name = "textBoxLoginName";
			this.toolTip.SetToolTip(this.textBoxLoginName, resources.GetString("textBoxLoginName.ToolTip"));
			// 
			// groupBoxServerInfo
			// 
			this.groupBoxServerInfo.Controls.Add(this.linkLabel1);
			this.groupBoxServerInfo.Controls.Add(this.comboBoxServerType);
			this.groupBoxServerInfo.Controls.Add(this.buttonDefaultPort);
			this.groupBoxServerInfo.Controls.Add(this.labelOutgoingServer);
			this.groupBoxServerInfo.Controls.Add(this.textBoxOutgoingServer);
			this.groupBoxServerInfo.Controls.Add(this.labelIncomingServer);
			this.groupBoxServerInfo.Controls.Add(this.textBoxIncomingServer);
			this.groupBoxServerInfo.Controls.Add(this.labelServerType2);
			this.groupBoxServerInfo.Controls.Add(this.labelServerType);
			resources.ApplyResources(this.groupBoxServerInfo, "groupBoxServerInfo");
			this.groupBoxServerInfo.Name = "groupBoxServerInfo";
			this.groupBoxServerInfo.TabStop = false;
			// 
			// linkLabel1
			// 
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this.linkLabel1.LinkColor = Color.FromArgb(192, 0, 0);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.TabStop = true;
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelClientSettings_LinkClicked);
			// 
			// comboBoxServerType
			// 
			this.comboBoxServerType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxServerType.FormattingEnabled = true;
			this.comboBoxServerType.Items.AddRange(new object[] {
				resources.GetString("comboBoxServerType.Items"),
				resources.GetString("comboBoxServerType.Items1")});
			resources.ApplyResources(this.comboBoxServerType, "comboBoxServerType");
			this.comboBoxServerType.Name = "comboBoxServerType";
			this.toolTip.SetToolTip(this.comboBoxServerType, resources.GetString("comboBoxServerType.ToolTip"));
			this.comboBoxServerType.SelectedIndexChanged += new EventHandler(this.comboBoxServerType_SelectedIndexChanged);
			// 
			// buttonDefaultPort
			// 
			resources.ApplyResources(this.buttonDefaultPort, "buttonDefaultPort");
			this.buttonDefaultPort.Name = "buttonDefaultPort";
			this.buttonDefaultPort.UseVisualStyleBackColor = true;
			this.buttonDefaultPort.Click += new EventHandler(this.buttonDefaultPort_Click);
			// 
			// labelOutgoingServer
			// 
			resources.ApplyResources(this.labelOutgoingServer, "labelOutgoingServer");
			this.labelOutgoingServer.Name = "labelOutgoingServer";
			// 
			// textBoxOutgoingServer
			// 
			resources.ApplyResources(this.textBoxOutgoingServer, "textBoxOutgoingServer");
			this.textBoxOutgoingServer.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.textBoxOutgoingServer.AutoCompleteSource = AutoCompleteSource.CustomSource;
			this.textBoxOutgoingServer.Name = "textBoxOutgoingServer";
			this.toolTip.SetToolTip(this.textBoxOutgoingServer, resources.GetString("textBoxOutgoingServer.ToolTip"));
			// 
			// labelIncomingServer
			// 
			resources.ApplyResources(this.labelIncomingServer, "labelIncomingServer");
			this.labelIncomingServer.Name = "labelIncomingServer";
			// 
			// textBoxIncomingServer
			// 
			resources.ApplyResources(this.textBoxIncomingServer, "textBoxIncomingServer");
			this.textBoxIncomingServer.Name = "textBoxIncomingServer";
			this.toolTip.SetToolTip(this.textBoxIncomingServer, resources.GetString("textBoxIncomingServer.ToolTip"));
			this.textBoxIncomingServer.Leave += new EventHandler(this.textBoxIncomingServer_Leave);
			// 
			// labelServerType2
			// 
			resources.ApplyResources(this.labelServerType2, "labelServerType2");
			this.labelServerType2.Name = "labelServerType2";
			// 
			// labelServerType
			// 
			resources.ApplyResources(this.labelServerType, "labelServerType");
			this.labelServerType.Name = "labelServerType";
			// 
			// tabPageAdvanced
			// 
			this.tabPageAdvanced.Controls.Add(this.groupBoxTestConnection);
			this.tabPageAdvanced.Controls.Add(this.groupBoxServerPorts);
			resources.ApplyResources(this.tabPageAdvanced, "tabPageAdvanced");
			this.tabPageAdvanced.Name = "tabPageAdvanced";
			this.tabPageAdvanced.UseVisualStyleBackColor = true;
			// 
			// groupBoxTestConnection
			// 
			this.groupBoxTestConnection.Controls.Add(this.buttonTestConnection);
			resources.ApplyResources(this.groupBoxTestConnection, "groupBoxTestConnection");
			this.groupBoxTestConnection.Name = "groupBoxTestConnection";
			this.groupBoxTestConnection.TabStop = false;
			// 
			// buttonTestConnection
			// 
			resources.ApplyResources(this.buttonTestConnection, "buttonTestConnection");
			this.buttonTestConnection.Name = "buttonTestConnection";
			this.buttonTestConnection.UseVisualStyleBackColor = true;
			this.buttonTestConnection.Click += new EventHandler(this.buttonTestConnection_Click);
			// 
			// groupBoxServerPorts
			// 
			this.groupBoxServerPorts.Controls.Add(this.linkLabelWarning465);
			this.groupBoxServerPorts.Controls.Add(this.linkLabelClientSettings);
			this.groupBoxServerPorts.Controls.Add(this.checkBoxSslIncoming);
			this.groupBoxServerPorts.Controls.Add(this.checkBoxSslOutgoing);
			this.groupBoxServerPorts.Controls.Add(this.textBoxPortIncoming);
			this.groupBoxServerPorts.Controls.Add(this.labelIncomingPort);
			this.groupBoxServerPorts.Controls.Add(this.textBoxPortOutgoing);
			this.groupBoxServerPorts.Controls.Add(this.labelOutgoingPort);
			resources.ApplyResources(this.groupBoxServerPorts, "groupBoxServerPorts");
			this.groupBoxServerPorts.Name = "groupBoxServerPorts";
			this.groupBoxServerPorts.TabStop = false;
			// 
			// linkLabelWarning465
			// 
			resources.ApplyResources(this.linkLabelWarning465, "linkLabelWarning465");
			this.linkLabelWarning465.ForeColor = Color.OrangeRed;
			this.linkLabelWarning465.LinkColor = Color.OrangeRed;
			this.linkLabelWarning465.Name = "linkLabelWarning465";
			this.linkLabelWarning465.TabStop = true;
			this.linkLabelWarning465.UseCompatibleTextRendering = true;
			this.linkLabelWarning465.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelWarning465_LinkClicked);
			// 
			// linkLabelClientSettings
			// 
			resources.ApplyResources(this.linkLabelClientSettings, "linkLabelClientSettings");
			this.linkLabelClientSettings.LinkColor = Color.FromArgb(192, 0, 0);
			this.linkLabelClientSettings.Name = "linkLabelClientSettings";
			this.linkLabelClientSettings.TabStop = true;
			this.linkLabelClientSettings.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelClientSettings_LinkClicked);
			// 
			// checkBoxSslIncoming
			// 
			resources.ApplyResources(this.checkBoxSslIncoming, "checkBoxSslIncoming");
			this.checkBoxSslIncoming.Name = "checkBoxSslIncoming";
			this.toolTip.SetToolTip(this.checkBoxSslIncoming, resources.GetString("checkBoxSslIncoming.ToolTip"));
			this.checkBoxSslIncoming.UseVisualStyleBackColor = true;
			// 
			// checkBoxSslOutgoing
			// 
			resources.ApplyResources(this.checkBoxSslOutgoing, "checkBoxSslOutgoing");
			this.checkBoxSslOutgoing.Name = "checkBoxSslOutgoing";
			this.toolTip.SetToolTip(this.checkBoxSslOutgoing, resources.GetString("checkBoxSslOutgoing.ToolTip"));
			this.checkBoxSslOutgoing.UseVisualStyleBackColor = true;
			this.checkBoxSslOutgoing.CheckedChanged += new EventHandler(this.checkBoxSslOutgoing_CheckedChanged);
			// 
			// textBoxPortIncoming
			// 
			this.textBoxPortIncoming.AutoCompleteCustomSource.AddRange(new string[] {
				resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource"),
				resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource1"),
				resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource2"),
				resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource3")});
			this.textBoxPortIncoming.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.textBoxPortIncoming.AutoCompleteSource = AutoCompleteSource.CustomSource;
			resources.ApplyResources(this.textBoxPortIncoming, "textBoxPortIncoming");
			this.textBoxPortIncoming.Name = "textBoxPortIncoming";
			this.toolTip.SetToolTip(this.textBoxPortIncoming, resources.GetString("textBoxPortIncoming.ToolTip"));
			// 
			// labelIncomingPort
			// 
			resources.ApplyResources(this.labelIncomingPort, "labelIncomingPort");
			this.labelIncomingPort.Name = "labelIncomingPort";
			// 
			// textBoxPortOutgoing
			// 
			this.textBoxPortOutgoing.AutoCompleteCustomSource.AddRange(new string[] {
				resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource"),
				resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource1"),
				resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource2"),
				resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource3")});
			this.textBoxPortOutgoing.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.textBoxPortOutgoing.AutoCompleteSource = AutoCompleteSource.CustomSource;
			resources.ApplyResources(this.textBoxPortOutgoing, "textBoxPortOutgoing");
			this.textBoxPortOutgoing.Name = "textBoxPortOutgoing";
			this.toolTip.SetToolTip(this.textBoxPortOutgoing, resources.GetString("textBoxPortOutgoing.ToolTip"));
			this.textBoxPortOutgoing.TextChanged += new EventHandler(this.textBoxPortOutgoing_TextChanged);
			// 
			// labelOutgoingPort
			// 
			resources.ApplyResources(this.labelOutgoingPort, "labelOutgoingPort");
			this.labelOutgoingPort.Name = "labelOutgoingPort";
			// 
			// tabPageSecurity
			// 
			this.tabPageSecurity.Controls.Add(this.groupBoxAntivirus);
			this.tabPageSecurity.Controls.Add(this.groupBoxSecurity);
			this.tabPageSecurity.Controls.Add(this.groupBoxAntispam);
			resources.ApplyResources(this.tabPageSecurity, "tabPageSecurity");
			this.tabPageSecurity.Name = "tabPageSecurity";
			this.tabPageSecurity.UseVisualStyleBackColor = true;
			// 
			// groupBoxAntivirus
			// 
			this.groupBoxAntivirus.Controls.Add(this.checkBoxAntivirus);
			resources.ApplyResources(this.groupBoxAntivirus, "groupBoxAntivirus");
			this.groupBoxAntivirus.Name = "groupBoxAntivirus";
			this.groupBoxAntivirus.TabStop = false;
			// 
			// checkBoxAntivirus
			// 
			resources.ApplyResources(this.checkBoxAntivirus, "checkBoxAntivirus");
			this.checkBoxAntivirus.Name = "checkBoxAntivirus";
			this.checkBoxAntivirus.UseVisualStyleBackColor = true;
			// 
			// groupBoxSecurity
			// 
			this.groupBoxSecurity.Controls.Add(this.checkBoxBlockUnsecured);
			resources.ApplyResources(this.groupBoxSecurity, "groupBoxSecurity");
			this.groupBoxSecurity.Name = "groupBoxSecurity";
			this.groupBoxSecurity.TabStop = false;
			// 
			// checkBoxBlockUnsecured
			// 
			resources.ApplyResources(this.checkBoxBlockUnsecured, "checkBoxBlockUnsecured");
			this.checkBoxBlockUnsecured.Checked = true;
			this.checkBoxBlockUnsecured.CheckState = CheckState.Checked;
			this.checkBoxBlockUnsecured.Name = "checkBoxBlockUnsecured";
			this.checkBoxBlockUnsecured.UseVisualStyleBackColor = true;
			// 
			// groupBoxAntispam
			// 
			this.groupBoxAntispam.Controls.Add(this.label2);
			this.groupBoxAntispam.Controls.Add(this.label1);
			this.groupBoxAntispam.Controls.Add(this.comboBoxAntispamAction);
			this.groupBoxAntispam.Controls.Add(this.labelAntispam);
			this.groupBoxAntispam.Controls.Add(this.comboBoxAntispam);
			resources.ApplyResources(this.groupBoxAntispam, "groupBoxAntispam");
			this.groupBoxAntispam.Name = "groupBoxAntispam";
			this.groupBoxAntispam.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.ForeColor = Color.DarkGreen;
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// comboBoxAntispamAction
			// 
			resources.ApplyResources(this.comboBoxAntispamAction, "comboBoxAntispamAction");
			this.comboBoxAntispamAction.FormattingEnabled = true;
			this.comboBoxAntispamAction.Name = "comboBoxAntispamAction";
			// 
			// labelAntispam
			// 
			resources.ApplyResources(this.labelAntispam, "labelAntispam");
			this.labelAntispam.Name = "labelAntispam";
			// 
			// comboBoxAntispam
			// 
			resources.ApplyResources(this.comboBoxAntispam, "comboBoxAntispam");
			this.comboBoxAntispam.FormattingEnabled = true;
			this.comboBoxAntispam.Name = "comboBoxAntispam";
			// 
			// tabPagePersonal
			// 
			this.tabPagePersonal.Controls.Add(this.groupBoxSecure);
			this.tabPagePersonal.Controls.Add(this.groupBoxFilter);
			this.tabPagePersonal.Controls.Add(this.groupBoxNotify);
			resources.ApplyResources(this.tabPagePersonal, "tabPagePersonal");
			this.tabPagePersonal.Name = "tabPagePersonal";
			this.tabPagePersonal.UseVisualStyleBackColor = true;
			// 
			// groupBoxSecure
			// 
			this.groupBoxSecure.Controls.Add(this.checkBoxSendMode);
			this.groupBoxSecure.Controls.Add(this.checkBoxLeaveDeleted);
			resources.ApplyResources(this.groupBoxSecure, "groupBoxSecure");
			this.groupBoxSecure.Name = "groupBoxSecure";
			this.groupBoxSecure.TabStop = false;
			// 
			// checkBoxSendMode
			// 
			resources.ApplyResources(this.checkBoxSendMode, "checkBoxSendMode");
			this.checkBoxSendMode.Name = "checkBoxSendMode";
			this.checkBoxSendMode.UseVisualStyleBackColor = true;
			// 
			// checkBoxLeaveDeleted
			// 
			resources.ApplyResources(this.checkBoxLeaveDeleted, "checkBoxLeaveDeleted");
			this.checkBoxLeaveDeleted.Name = "checkBoxLeaveDeleted";
			this.checkBoxLeaveDeleted.UseVisualStyleBackColor = true;
			// 
			// groupBoxFilter
			// 
			this.groupBoxFilter.Controls.Add(this.buttonFilters);
			resources.ApplyResources(this.groupBoxFilter, "groupBoxFilter");
			this.groupBoxFilter.Name = "groupBoxFilter";
			this.groupBoxFilter.TabStop = false;
			// 
			// buttonFilters
			// 
			resources.ApplyResources(this.buttonFilters, "buttonFilters");
			this.buttonFilters.Name = "buttonFilters";
			this.buttonFilters.UseVisualStyleBackColor = true;
			this.buttonFilters.Click += new EventHandler(this.buttonFilters_Click);
			// 
			// groupBoxNotify
			// 
			this.groupBoxNotify.Controls.Add(this.checkBoxShowNotConnected);
			this.groupBoxNotify.Controls.Add(this.buttonTest);
			this.groupBoxNotify.Controls.Add(this.labelNotifyDesc);
			this.groupBoxNotify.Controls.Add(this.c_NotifyPanel1);
			this.groupBoxNotify.Controls.Add(this.textBoxNotify);
			this.groupBoxNotify.Controls.Add(this.labelTextNotify);
			this.groupBoxNotify.Controls.Add(this.checkBoxPlaySound);
			this.groupBoxNotify.Controls.Add(this.checkBoxNotifyBalon);
			this.groupBoxNotify.Controls.Add(this.buttonNotifyColor);
			this.groupBoxNotify.Controls.Add(this.labelNotifyColor);
			resources.ApplyResources(this.groupBoxNotify, "groupBoxNotify");
			this.groupBoxNotify.Name = "groupBoxNotify";
			this.groupBoxNotify.TabStop = false;
			// 
			// checkBoxShowNotConnected
			// 
			resources.ApplyResources(this.checkBoxShowNotConnected, "checkBoxShowNotConnected");
			this.checkBoxShowNotConnected.Checked = true;
			this.checkBoxShowNotConnected.CheckState = CheckState.Checked;
			this.checkBoxShowNotConnected.Name = "checkBoxShowNotConnected";
			this.checkBoxShowNotConnected.UseVisualStyleBackColor = true;
			// 
			// buttonTest
			// 
			resources.ApplyResources(this.buttonTest, "buttonTest");
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.UseVisualStyleBackColor = true;
			this.buttonTest.Click += new EventHandler(this.buttonTest_Click);
			// 
			// labelNotifyDesc
			// 
			resources.ApplyResources(this.labelNotifyDesc, "labelNotifyDesc");
			this.labelNotifyDesc.ForeColor = SystemColors.ControlDark;
			this.labelNotifyDesc.Name = "labelNotifyDesc";
			// 
			// c_NotifyPanel1
			// 
			this.c_NotifyPanel1.BorderStyle = BorderStyle.Fixed3D;
			this.c_NotifyPanel1.Color = Color.Empty;
			this.c_NotifyPanel1.EmptyColor = Color.Empty;
			this.c_NotifyPanel1.ForeColor = Color.White;
			resources.ApplyResources(this.c_NotifyPanel1, "c_NotifyPanel1");
			this.c_NotifyPanel1.Name = "c_NotifyPanel1";
			this.c_NotifyPanel1.NotifyText = "99";
			this.c_NotifyPanel1.NumericValue = 99;
			this.c_NotifyPanel1.WarningColor = Color.FromArgb(0, 64, 64);
			// 
			// textBoxNotify
			// 
			resources.ApplyResources(this.textBoxNotify, "textBoxNotify");
			this.textBoxNotify.Name = "textBoxNotify";
			this.textBoxNotify.TextChanged += new EventHandler(this.textBoxNotify_TextChanged);
			// 
			// labelTextNotify
			// 
			resources.ApplyResources(this.labelTextNotify, "labelTextNotify");
			this.labelTextNotify.Name = "labelTextNotify";
			// 
			// checkBoxPlaySound
			// 
			resources.ApplyResources(this.checkBoxPlaySound, "checkBoxPlaySound");
			this.checkBoxPlaySound.Checked = true;
			this.checkBoxPlaySound.CheckState = CheckState.Checked;
			this.checkBoxPlaySound.Name = "checkBoxPlaySound";
			this.checkBoxPlaySound.UseVisualStyleBackColor = true;
			// 
			// checkBoxNotifyBalon
			// 
			resources.ApplyResources(this.checkBoxNotifyBalon, "checkBoxNotifyBalon");
			this.checkBoxNotifyBalon.Checked = true;
			this.checkBoxNotifyBalon.CheckState = CheckState.Checked;
			this.checkBoxNotifyBalon.Name = "checkBoxNotifyBalon";
			this.checkBoxNotifyBalon.UseVisualStyleBackColor = true;
			// 
			// buttonNotifyColor
			// 
			resources.ApplyResources(this.buttonNotifyColor, "buttonNotifyColor");
			this.buttonNotifyColor.Name = "buttonNotifyColor";
			this.buttonNotifyColor.UseVisualStyleBackColor = true;
			this.buttonNotifyColor.Click += new EventHandler(this.buttonNotifyColor_Click);
			// 
			// labelNotifyColor
			// 
			resources.ApplyResources(this.labelNotifyColor, "labelNotifyColor");
			this.labelNotifyColor.Name = "labelNotifyColor";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonApply);
			this.panel1.Controls.Add(this.buttonCancel);
			this.panel1.Controls.Add(this.buttonOk);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			// 
			// backgroundWorkerTestConnection
			// 
			this.backgroundWorkerTestConnection.DoWork += new DoWorkEventHandler(this.backgroundWorkerTestConnection_DoWork);
			this.backgroundWorkerTestConnection.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerTestConnection_RunWorkerCompleted);
			// 
			// FormAccountSetting
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tabControlSettings);
			this.Controls.Add(this.panel1);
			this.Name = "FormAccountSetting";
			this.Load += new EventHandler(this.FormSettings_Load);
			this.tabControlSettings.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.groupBoxUserInfo.ResumeLayout(false);
			this.groupBoxUserInfo.PerformLayout();
			this.groupBoxMailAccount.ResumeLayout(false);
			this.groupBoxMailAccount.PerformLayout();
			this.tabPageServers.ResumeLayout(false);
			this.groupBoxOutgoingServer.ResumeLayout(false);
			this.groupBoxOutgoingServer.PerformLayout();
			this.groupBoxIncomingServer.ResumeLayout(false);
			this.groupBoxIncomingServer.PerformLayout();
			this.groupBoxServerInfo.ResumeLayout(false);
			this.groupBoxServerInfo.PerformLayout();
			this.tabPageAdvanced.ResumeLayout(false);
			this.groupBoxTestConnection.ResumeLayout(false);
			this.groupBoxServerPorts.ResumeLayout(false);
			this.groupBoxServerPorts.PerformLayout();
			this.tabPageSecurity.ResumeLayout(false);
			this.groupBoxAntivirus.ResumeLayout(false);
			this.groupBoxAntivirus.PerformLayout();
			this.groupBoxSecurity.ResumeLayout(false);
			this.groupBoxSecurity.PerformLayout();
			this.groupBoxAntispam.ResumeLayout(false);
			this.groupBoxAntispam.PerformLayout();
			this.tabPagePersonal.ResumeLayout(false);
			this.groupBoxSecure.ResumeLayout(false);
			this.groupBoxSecure.PerformLayout();
			this.groupBoxFilter.ResumeLayout(false);
			this.groupBoxNotify.ResumeLayout(false);
			this.groupBoxNotify.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
