namespace EasyEmailClient
{
  partial class FormNewAccountWizard
  {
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewAccountWizard));
      this.labelTitle = new System.Windows.Forms.Label();
      this.labelEmail = new System.Windows.Forms.Label();
      this.textBoxEmail = new System.Windows.Forms.TextBox();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.labelPassword = new System.Windows.Forms.Label();
      this.checkBoxRememberPassword = new System.Windows.Forms.CheckBox();
      this.textBoxDisplayName = new System.Windows.Forms.TextBox();
      this.labelDisplayName = new System.Windows.Forms.Label();
      this.checkBoxDefaultAccount = new System.Windows.Forms.CheckBox();
      this.checkBoxManualConfig = new System.Windows.Forms.CheckBox();
      this.labelTitle2 = new System.Windows.Forms.Label();
      this.labelSubTitle2 = new System.Windows.Forms.Label();
      this.labelIncomingServerTitle = new System.Windows.Forms.Label();
      this.labelOutgoingServerTitle = new System.Windows.Forms.Label();
      this.labelServerType = new System.Windows.Forms.Label();
      this.comboBoxServerTypeIncoming = new System.Windows.Forms.ComboBox();
      this.labelServerIncoming = new System.Windows.Forms.Label();
      this.textBoxServerIncoming = new System.Windows.Forms.TextBox();
      this.textBoxPortIncoming = new System.Windows.Forms.TextBox();
      this.labelPortIncoming = new System.Windows.Forms.Label();
      this.checkBoxSslIncoming = new System.Windows.Forms.CheckBox();
      this.checkBoxSslOutgoing = new System.Windows.Forms.CheckBox();
      this.textBoxPortOutgoing = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.textBoxServerOutgoing = new System.Windows.Forms.TextBox();
      this.labelServerOutgoing = new System.Windows.Forms.Label();
      this.checkBoxAuthenticationOutgoing = new System.Windows.Forms.CheckBox();
      this.labelAuthenticateType = new System.Windows.Forms.Label();
      this.comboBoxAuthenticationMethod = new System.Windows.Forms.ComboBox();
      this.labelLogonName = new System.Windows.Forms.Label();
      this.textBoxLoginName = new System.Windows.Forms.TextBox();
      this.tabPageFinish = new System.Windows.Forms.TabPage();
      this.panel1 = new System.Windows.Forms.Panel();
      this.labelWasAdded = new System.Windows.Forms.Label();
      this.labelEmailAdded = new System.Windows.Forms.Label();
      this.labelEmailAddedPrefix = new System.Windows.Forms.Label();
      this.linkLabelAddNewEmail = new System.Windows.Forms.LinkLabel();
      this.labelTitle3 = new System.Windows.Forms.Label();
      this.buttonOutgoing = new System.Windows.Forms.Button();
      this.buttonTestConnection = new System.Windows.Forms.Button();
      this.backgroundWorkerTestConnection = new System.ComponentModel.BackgroundWorker();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.linkLabelClientSettings = new System.Windows.Forms.LinkLabel();
      this.panelCancel.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.c_TabControlWizard.SuspendLayout();
      this.panelNextBack.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.tabPageFinish.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelCancel
      // 
      resources.ApplyResources(this.panelCancel, "panelCancel");
      // 
      // panelButtons
      // 
      resources.ApplyResources(this.panelButtons, "panelButtons");
      // 
      // c_TabControlWizard
      // 
      this.c_TabControlWizard.Controls.Add(this.tabPageFinish);
      this.c_TabControlWizard.EnableTabCaptions = true;
      this.c_TabControlWizard.OrderIndexOfSelectedPage = 1;
      resources.ApplyResources(this.c_TabControlWizard, "c_TabControlWizard");
      this.c_TabControlWizard.SelectedIndexChanged += new System.EventHandler(this.c_TabControlWizard_SelectedIndexChanged);
      this.c_TabControlWizard.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.c_TabControlWizard_Selecting);
      this.c_TabControlWizard.Selected += new System.Windows.Forms.TabControlEventHandler(this.c_TabControlWizard_Selected);
      this.c_TabControlWizard.Controls.SetChildIndex(this.tabPageFinish, 0);
      this.c_TabControlWizard.Controls.SetChildIndex(this.tabPage2, 0);
      this.c_TabControlWizard.Controls.SetChildIndex(this.tabPage1, 0);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // panelNextBack
      // 
      resources.ApplyResources(this.panelNextBack, "panelNextBack");
      // 
      // buttonNext
      // 
      resources.ApplyResources(this.buttonNext, "buttonNext");
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // buttonBack
      // 
      resources.ApplyResources(this.buttonBack, "buttonBack");
      // 
      // c_LineSeparatorWizard
      // 
      resources.ApplyResources(this.c_LineSeparatorWizard, "c_LineSeparatorWizard");
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.checkBoxManualConfig);
      this.tabPage1.Controls.Add(this.checkBoxDefaultAccount);
      this.tabPage1.Controls.Add(this.textBoxDisplayName);
      this.tabPage1.Controls.Add(this.labelDisplayName);
      this.tabPage1.Controls.Add(this.checkBoxRememberPassword);
      this.tabPage1.Controls.Add(this.textBoxPassword);
      this.tabPage1.Controls.Add(this.labelPassword);
      this.tabPage1.Controls.Add(this.textBoxEmail);
      this.tabPage1.Controls.Add(this.labelEmail);
      this.tabPage1.Controls.Add(this.labelTitle);
      resources.ApplyResources(this.tabPage1, "tabPage1");
      this.tabPage1.Leave += new System.EventHandler(this.tabPage1_Leave);
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.linkLabelClientSettings);
      this.tabPage2.Controls.Add(this.buttonTestConnection);
      this.tabPage2.Controls.Add(this.buttonOutgoing);
      this.tabPage2.Controls.Add(this.textBoxLoginName);
      this.tabPage2.Controls.Add(this.labelLogonName);
      this.tabPage2.Controls.Add(this.comboBoxAuthenticationMethod);
      this.tabPage2.Controls.Add(this.labelAuthenticateType);
      this.tabPage2.Controls.Add(this.checkBoxAuthenticationOutgoing);
      this.tabPage2.Controls.Add(this.checkBoxSslOutgoing);
      this.tabPage2.Controls.Add(this.textBoxPortOutgoing);
      this.tabPage2.Controls.Add(this.label1);
      this.tabPage2.Controls.Add(this.textBoxServerOutgoing);
      this.tabPage2.Controls.Add(this.labelServerOutgoing);
      this.tabPage2.Controls.Add(this.checkBoxSslIncoming);
      this.tabPage2.Controls.Add(this.textBoxPortIncoming);
      this.tabPage2.Controls.Add(this.labelPortIncoming);
      this.tabPage2.Controls.Add(this.textBoxServerIncoming);
      this.tabPage2.Controls.Add(this.labelServerIncoming);
      this.tabPage2.Controls.Add(this.comboBoxServerTypeIncoming);
      this.tabPage2.Controls.Add(this.labelOutgoingServerTitle);
      this.tabPage2.Controls.Add(this.labelIncomingServerTitle);
      this.tabPage2.Controls.Add(this.labelSubTitle2);
      this.tabPage2.Controls.Add(this.labelServerType);
      this.tabPage2.Controls.Add(this.labelTitle2);
      resources.ApplyResources(this.tabPage2, "tabPage2");
      this.toolTip.SetToolTip(this.tabPage2, resources.GetString("tabPage2.ToolTip"));
      // 
      // labelTitle
      // 
      resources.ApplyResources(this.labelTitle, "labelTitle");
      this.labelTitle.ForeColor = System.Drawing.Color.SeaGreen;
      this.labelTitle.Name = "labelTitle";
      // 
      // labelEmail
      // 
      resources.ApplyResources(this.labelEmail, "labelEmail");
      this.labelEmail.Name = "labelEmail";
      // 
      // textBoxEmail
      // 
      this.textBoxEmail.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.textBoxEmail.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      this.textBoxEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
      resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
      this.textBoxEmail.Name = "textBoxEmail";
      this.textBoxEmail.TextChanged += new System.EventHandler(this.textBoxEmail_TextChanged);
      // 
      // textBoxPassword
      // 
      resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
      this.textBoxPassword.Name = "textBoxPassword";
      this.textBoxPassword.UseSystemPasswordChar = true;
      // 
      // labelPassword
      // 
      resources.ApplyResources(this.labelPassword, "labelPassword");
      this.labelPassword.Name = "labelPassword";
      // 
      // checkBoxRememberPassword
      // 
      resources.ApplyResources(this.checkBoxRememberPassword, "checkBoxRememberPassword");
      this.checkBoxRememberPassword.Checked = true;
      this.checkBoxRememberPassword.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxRememberPassword.Name = "checkBoxRememberPassword";
      this.checkBoxRememberPassword.UseVisualStyleBackColor = true;
      // 
      // textBoxDisplayName
      // 
      resources.ApplyResources(this.textBoxDisplayName, "textBoxDisplayName");
      this.textBoxDisplayName.Name = "textBoxDisplayName";
      // 
      // labelDisplayName
      // 
      resources.ApplyResources(this.labelDisplayName, "labelDisplayName");
      this.labelDisplayName.Name = "labelDisplayName";
      // 
      // checkBoxDefaultAccount
      // 
      resources.ApplyResources(this.checkBoxDefaultAccount, "checkBoxDefaultAccount");
      this.checkBoxDefaultAccount.Name = "checkBoxDefaultAccount";
      this.checkBoxDefaultAccount.UseVisualStyleBackColor = true;
      // 
      // checkBoxManualConfig
      // 
      resources.ApplyResources(this.checkBoxManualConfig, "checkBoxManualConfig");
      this.checkBoxManualConfig.Name = "checkBoxManualConfig";
      this.checkBoxManualConfig.UseVisualStyleBackColor = true;
      // 
      // labelTitle2
      // 
      resources.ApplyResources(this.labelTitle2, "labelTitle2");
      this.labelTitle2.ForeColor = System.Drawing.Color.SeaGreen;
      this.labelTitle2.Name = "labelTitle2";
      // 
      // labelSubTitle2
      // 
      resources.ApplyResources(this.labelSubTitle2, "labelSubTitle2");
      this.labelSubTitle2.ForeColor = System.Drawing.SystemColors.ControlDark;
      this.labelSubTitle2.Name = "labelSubTitle2";
      // 
      // labelIncomingServerTitle
      // 
      resources.ApplyResources(this.labelIncomingServerTitle, "labelIncomingServerTitle");
      this.labelIncomingServerTitle.ForeColor = System.Drawing.SystemColors.ControlDark;
      this.labelIncomingServerTitle.Name = "labelIncomingServerTitle";
      // 
      // labelOutgoingServerTitle
      // 
      resources.ApplyResources(this.labelOutgoingServerTitle, "labelOutgoingServerTitle");
      this.labelOutgoingServerTitle.ForeColor = System.Drawing.SystemColors.ControlDark;
      this.labelOutgoingServerTitle.Name = "labelOutgoingServerTitle";
      // 
      // labelServerType
      // 
      resources.ApplyResources(this.labelServerType, "labelServerType");
      this.labelServerType.Name = "labelServerType";
      // 
      // comboBoxServerTypeIncoming
      // 
      this.comboBoxServerTypeIncoming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxServerTypeIncoming.FormattingEnabled = true;
      this.comboBoxServerTypeIncoming.Items.AddRange(new object[] {
            resources.GetString("comboBoxServerTypeIncoming.Items"),
            resources.GetString("comboBoxServerTypeIncoming.Items1")});
      resources.ApplyResources(this.comboBoxServerTypeIncoming, "comboBoxServerTypeIncoming");
      this.comboBoxServerTypeIncoming.Name = "comboBoxServerTypeIncoming";
      this.toolTip.SetToolTip(this.comboBoxServerTypeIncoming, resources.GetString("comboBoxServerTypeIncoming.ToolTip"));
      // 
      // labelServerIncoming
      // 
      resources.ApplyResources(this.labelServerIncoming, "labelServerIncoming");
      this.labelServerIncoming.Name = "labelServerIncoming";
      // 
      // textBoxServerIncoming
      // 
      this.textBoxServerIncoming.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.textBoxServerIncoming.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      resources.ApplyResources(this.textBoxServerIncoming, "textBoxServerIncoming");
      this.textBoxServerIncoming.Name = "textBoxServerIncoming";
      this.toolTip.SetToolTip(this.textBoxServerIncoming, resources.GetString("textBoxServerIncoming.ToolTip"));
      this.textBoxServerIncoming.TextChanged += new System.EventHandler(this.textBoxServerIncoming_TextChanged);
      this.textBoxServerIncoming.Leave += new System.EventHandler(this.textBoxServerIncoming_Leave);
      // 
      // textBoxPortIncoming
      // 
      this.textBoxPortIncoming.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource"),
            resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource1"),
            resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource2"),
            resources.GetString("textBoxPortIncoming.AutoCompleteCustomSource3")});
      this.textBoxPortIncoming.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
      this.textBoxPortIncoming.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      resources.ApplyResources(this.textBoxPortIncoming, "textBoxPortIncoming");
      this.textBoxPortIncoming.Name = "textBoxPortIncoming";
      this.toolTip.SetToolTip(this.textBoxPortIncoming, resources.GetString("textBoxPortIncoming.ToolTip"));
      this.textBoxPortIncoming.TextChanged += new System.EventHandler(this.textBoxPortIncoming_TextChanged);
      // 
      // labelPortIncoming
      // 
      resources.ApplyResources(this.labelPortIncoming, "labelPortIncoming");
      this.labelPortIncoming.Name = "labelPortIncoming";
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
      // 
      // textBoxPortOutgoing
      // 
      this.textBoxPortOutgoing.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource"),
            resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource1"),
            resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource2"),
            resources.GetString("textBoxPortOutgoing.AutoCompleteCustomSource3")});
      this.textBoxPortOutgoing.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
      this.textBoxPortOutgoing.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      resources.ApplyResources(this.textBoxPortOutgoing, "textBoxPortOutgoing");
      this.textBoxPortOutgoing.Name = "textBoxPortOutgoing";
      this.toolTip.SetToolTip(this.textBoxPortOutgoing, resources.GetString("textBoxPortOutgoing.ToolTip"));
      this.textBoxPortOutgoing.TextChanged += new System.EventHandler(this.textBoxPortOutgoing_TextChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // textBoxServerOutgoing
      // 
      this.textBoxServerOutgoing.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.textBoxServerOutgoing.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      resources.ApplyResources(this.textBoxServerOutgoing, "textBoxServerOutgoing");
      this.textBoxServerOutgoing.Name = "textBoxServerOutgoing";
      this.toolTip.SetToolTip(this.textBoxServerOutgoing, resources.GetString("textBoxServerOutgoing.ToolTip"));
      this.textBoxServerOutgoing.TextChanged += new System.EventHandler(this.textBoxServerOutgoing_TextChanged);
      // 
      // labelServerOutgoing
      // 
      resources.ApplyResources(this.labelServerOutgoing, "labelServerOutgoing");
      this.labelServerOutgoing.Name = "labelServerOutgoing";
      // 
      // checkBoxAuthenticationOutgoing
      // 
      resources.ApplyResources(this.checkBoxAuthenticationOutgoing, "checkBoxAuthenticationOutgoing");
      this.checkBoxAuthenticationOutgoing.Name = "checkBoxAuthenticationOutgoing";
      this.toolTip.SetToolTip(this.checkBoxAuthenticationOutgoing, resources.GetString("checkBoxAuthenticationOutgoing.ToolTip"));
      this.checkBoxAuthenticationOutgoing.UseVisualStyleBackColor = true;
      this.checkBoxAuthenticationOutgoing.CheckedChanged += new System.EventHandler(this.checkBoxAuthenticationOutgoing_CheckedChanged);
      // 
      // labelAuthenticateType
      // 
      resources.ApplyResources(this.labelAuthenticateType, "labelAuthenticateType");
      this.labelAuthenticateType.Name = "labelAuthenticateType";
      // 
      // comboBoxAuthenticationMethod
      // 
      this.comboBoxAuthenticationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxAuthenticationMethod.FormattingEnabled = true;
      this.comboBoxAuthenticationMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxAuthenticationMethod.Items"),
            resources.GetString("comboBoxAuthenticationMethod.Items1"),
            resources.GetString("comboBoxAuthenticationMethod.Items2")});
      resources.ApplyResources(this.comboBoxAuthenticationMethod, "comboBoxAuthenticationMethod");
      this.comboBoxAuthenticationMethod.Name = "comboBoxAuthenticationMethod";
      this.toolTip.SetToolTip(this.comboBoxAuthenticationMethod, resources.GetString("comboBoxAuthenticationMethod.ToolTip"));
      // 
      // labelLogonName
      // 
      resources.ApplyResources(this.labelLogonName, "labelLogonName");
      this.labelLogonName.Name = "labelLogonName";
      // 
      // textBoxLoginName
      // 
      resources.ApplyResources(this.textBoxLoginName, "textBoxLoginName");
      this.textBoxLoginName.Name = "textBoxLoginName";
      this.toolTip.SetToolTip(this.textBoxLoginName, resources.GetString("textBoxLoginName.ToolTip"));
      // 
      // tabPageFinish
      // 
      this.tabPageFinish.Controls.Add(this.panel1);
      this.tabPageFinish.Controls.Add(this.linkLabelAddNewEmail);
      this.tabPageFinish.Controls.Add(this.labelTitle3);
      resources.ApplyResources(this.tabPageFinish, "tabPageFinish");
      this.tabPageFinish.Name = "tabPageFinish";
      this.tabPageFinish.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.labelWasAdded);
      this.panel1.Controls.Add(this.labelEmailAdded);
      this.panel1.Controls.Add(this.labelEmailAddedPrefix);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // labelWasAdded
      // 
      resources.ApplyResources(this.labelWasAdded, "labelWasAdded");
      this.labelWasAdded.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
      this.labelWasAdded.Name = "labelWasAdded";
      // 
      // labelEmailAdded
      // 
      resources.ApplyResources(this.labelEmailAdded, "labelEmailAdded");
      this.labelEmailAdded.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
      this.labelEmailAdded.Name = "labelEmailAdded";
      // 
      // labelEmailAddedPrefix
      // 
      resources.ApplyResources(this.labelEmailAddedPrefix, "labelEmailAddedPrefix");
      this.labelEmailAddedPrefix.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
      this.labelEmailAddedPrefix.Name = "labelEmailAddedPrefix";
      // 
      // linkLabelAddNewEmail
      // 
      resources.ApplyResources(this.linkLabelAddNewEmail, "linkLabelAddNewEmail");
      this.linkLabelAddNewEmail.LinkColor = System.Drawing.Color.CadetBlue;
      this.linkLabelAddNewEmail.Name = "linkLabelAddNewEmail";
      this.linkLabelAddNewEmail.TabStop = true;
      this.linkLabelAddNewEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddNewEmail_LinkClicked);
      // 
      // labelTitle3
      // 
      resources.ApplyResources(this.labelTitle3, "labelTitle3");
      this.labelTitle3.ForeColor = System.Drawing.Color.SeaGreen;
      this.labelTitle3.Name = "labelTitle3";
      // 
      // buttonOutgoing
      // 
      resources.ApplyResources(this.buttonOutgoing, "buttonOutgoing");
      this.buttonOutgoing.Name = "buttonOutgoing";
      this.buttonOutgoing.UseVisualStyleBackColor = true;
      this.buttonOutgoing.Click += new System.EventHandler(this.buttonOutgoing_Click);
      // 
      // buttonTestConnection
      // 
      resources.ApplyResources(this.buttonTestConnection, "buttonTestConnection");
      this.buttonTestConnection.Name = "buttonTestConnection";
      this.buttonTestConnection.UseVisualStyleBackColor = true;
      this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
      // 
      // backgroundWorkerTestConnection
      // 
      this.backgroundWorkerTestConnection.WorkerSupportsCancellation = true;
      this.backgroundWorkerTestConnection.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerTestConnection_DoWork);
      this.backgroundWorkerTestConnection.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerTestConnection_RunWorkerCompleted);
      // 
      // linkLabelClientSettings
      // 
      resources.ApplyResources(this.linkLabelClientSettings, "linkLabelClientSettings");
      this.linkLabelClientSettings.LinkColor = System.Drawing.Color.SeaGreen;
      this.linkLabelClientSettings.Name = "linkLabelClientSettings";
      this.linkLabelClientSettings.TabStop = true;
      this.linkLabelClientSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClientSettings_LinkClicked);
      // 
      // FormNewAccountWizard
      // 
      resources.ApplyResources(this, "$this");
      this.CancelButtonVisible = true;
      this.Name = "FormNewAccountWizard";
      this.OnButtonFinishClick += new FormWizardTemplate.EventHandler(this.FormNewAccountWizard_OnButtonFinishClick);
      this.Shown += new System.EventHandler(this.FormNewAccountWizard_Shown);
      this.panelCancel.ResumeLayout(false);
      this.panelButtons.ResumeLayout(false);
      this.c_TabControlWizard.ResumeLayout(false);
      this.panelNextBack.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.tabPage2.PerformLayout();
      this.tabPageFinish.ResumeLayout(false);
      this.tabPageFinish.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.CheckBox checkBoxManualConfig;
    private System.Windows.Forms.CheckBox checkBoxDefaultAccount;
    private System.Windows.Forms.TextBox textBoxDisplayName;
    private System.Windows.Forms.Label labelDisplayName;
    private System.Windows.Forms.CheckBox checkBoxRememberPassword;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.TextBox textBoxEmail;
    private System.Windows.Forms.Label labelEmail;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.ComboBox comboBoxAuthenticationMethod;
    private System.Windows.Forms.Label labelAuthenticateType;
    private System.Windows.Forms.CheckBox checkBoxAuthenticationOutgoing;
    private System.Windows.Forms.CheckBox checkBoxSslOutgoing;
    private System.Windows.Forms.TextBox textBoxPortOutgoing;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBoxServerOutgoing;
    private System.Windows.Forms.Label labelServerOutgoing;
    private System.Windows.Forms.CheckBox checkBoxSslIncoming;
    private System.Windows.Forms.TextBox textBoxPortIncoming;
    private System.Windows.Forms.Label labelPortIncoming;
    private System.Windows.Forms.TextBox textBoxServerIncoming;
    private System.Windows.Forms.Label labelServerIncoming;
    private System.Windows.Forms.ComboBox comboBoxServerTypeIncoming;
    private System.Windows.Forms.Label labelOutgoingServerTitle;
    private System.Windows.Forms.Label labelIncomingServerTitle;
    private System.Windows.Forms.Label labelSubTitle2;
    private System.Windows.Forms.Label labelServerType;
    private System.Windows.Forms.Label labelTitle2;
    private System.Windows.Forms.TextBox textBoxLoginName;
    private System.Windows.Forms.Label labelLogonName;
    private System.Windows.Forms.TabPage tabPageFinish;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label labelWasAdded;
    private System.Windows.Forms.Label labelEmailAdded;
    private System.Windows.Forms.LinkLabel linkLabelAddNewEmail;
    private System.Windows.Forms.Label labelTitle3;
    private System.Windows.Forms.Button buttonOutgoing;
    private System.Windows.Forms.Button buttonTestConnection;
    public System.ComponentModel.BackgroundWorker backgroundWorkerTestConnection;
    private System.Windows.Forms.Label labelEmailAddedPrefix;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.LinkLabel linkLabelClientSettings;
  }
}
