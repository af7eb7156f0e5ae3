namespace EasyEmailClient
{
    partial class FormAccountTemplates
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAccountTemplates));
            this.panelMain = new System.Windows.Forms.Panel();
            this.textBoxTemplateName = new System.Windows.Forms.TextBox();
            this.groupBoxIncomingServer = new System.Windows.Forms.GroupBox();
            this.comboBoxAuthenticationMethod = new System.Windows.Forms.ComboBox();
            this.labelAuthenticateType = new System.Windows.Forms.Label();
            this.checkBoxIncomingSsl = new System.Windows.Forms.CheckBox();
            this.labelIncomingPort = new System.Windows.Forms.Label();
            this.labelIncomingPortDesc = new System.Windows.Forms.Label();
            this.labelServer = new System.Windows.Forms.Label();
            this.labelIncomingServer = new System.Windows.Forms.Label();
            this.labelIncomingServerDesc = new System.Windows.Forms.Label();
            this.labelServerType = new System.Windows.Forms.Label();
            this.labelServerTypeDesc = new System.Windows.Forms.Label();
            this.groupBoxOutgoingServer = new System.Windows.Forms.GroupBox();
            this.labelOutgoingUserName = new System.Windows.Forms.Label();
            this.labelOutgoingPassword = new System.Windows.Forms.Label();
            this.labelOutgoingLoginName = new System.Windows.Forms.Label();
            this.labelOutgoingPasswordDesc = new System.Windows.Forms.Label();
            this.labelOutgoingLoginNameDesc = new System.Windows.Forms.Label();
            this.checkBoxOutgoingAuthentication = new System.Windows.Forms.CheckBox();
            this.checkBoxOutgoingSsl = new System.Windows.Forms.CheckBox();
            this.labelOutgoingPort = new System.Windows.Forms.Label();
            this.labelOutgoingPortDesc = new System.Windows.Forms.Label();
            this.labelOutgoingServer = new System.Windows.Forms.Label();
            this.labelOutgoingServerDesc = new System.Windows.Forms.Label();
            this.labelTemplateNameDesc = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelTemplates = new System.Windows.Forms.Panel();
            this.treeViewTemplates = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTemplates = new System.Windows.Forms.Label();
            this.openFileDialogXmlTemplate = new System.Windows.Forms.OpenFileDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.panelMain.SuspendLayout();
            this.groupBoxIncomingServer.SuspendLayout();
            this.groupBoxOutgoingServer.SuspendLayout();
            this.panelTemplates.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.textBoxTemplateName);
            this.panelMain.Controls.Add(this.groupBoxIncomingServer);
            this.panelMain.Controls.Add(this.groupBoxOutgoingServer);
            this.panelMain.Controls.Add(this.labelTemplateNameDesc);
            this.panelMain.Controls.Add(this.textBoxDescription);
            this.panelMain.Controls.Add(this.labelDescription);
            this.panelMain.Controls.Add(this.panelTemplates);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(744, 497);
            this.panelMain.TabIndex = 0;
            // 
            // textBoxTemplateName
            // 
            this.textBoxTemplateName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTemplateName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTemplateName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBoxTemplateName.Location = new System.Drawing.Point(358, 26);
            this.textBoxTemplateName.Multiline = true;
            this.textBoxTemplateName.Name = "textBoxTemplateName";
            this.textBoxTemplateName.ReadOnly = true;
            this.textBoxTemplateName.Size = new System.Drawing.Size(367, 50);
            this.textBoxTemplateName.TabIndex = 13;
            // 
            // groupBoxIncomingServer
            // 
            this.groupBoxIncomingServer.Controls.Add(this.comboBoxAuthenticationMethod);
            this.groupBoxIncomingServer.Controls.Add(this.labelAuthenticateType);
            this.groupBoxIncomingServer.Controls.Add(this.checkBoxIncomingSsl);
            this.groupBoxIncomingServer.Controls.Add(this.labelIncomingPort);
            this.groupBoxIncomingServer.Controls.Add(this.labelIncomingPortDesc);
            this.groupBoxIncomingServer.Controls.Add(this.labelServer);
            this.groupBoxIncomingServer.Controls.Add(this.labelIncomingServer);
            this.groupBoxIncomingServer.Controls.Add(this.labelIncomingServerDesc);
            this.groupBoxIncomingServer.Controls.Add(this.labelServerType);
            this.groupBoxIncomingServer.Controls.Add(this.labelServerTypeDesc);
            this.groupBoxIncomingServer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxIncomingServer.Location = new System.Drawing.Point(263, 151);
            this.groupBoxIncomingServer.Name = "groupBoxIncomingServer";
            this.groupBoxIncomingServer.Size = new System.Drawing.Size(481, 161);
            this.groupBoxIncomingServer.TabIndex = 11;
            this.groupBoxIncomingServer.TabStop = false;
            this.groupBoxIncomingServer.Text = " Incoming server  ";
            // 
            // comboBoxAuthenticationMethod
            // 
            this.comboBoxAuthenticationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAuthenticationMethod.Enabled = false;
            this.comboBoxAuthenticationMethod.FormattingEnabled = true;
            this.comboBoxAuthenticationMethod.Items.AddRange(new object[] {
            "Clear text",
            "Secure Password Authentication",
            "Authenticated POP (APOP)"});
            this.comboBoxAuthenticationMethod.Location = new System.Drawing.Point(8, 125);
            this.comboBoxAuthenticationMethod.Name = "comboBoxAuthenticationMethod";
            this.comboBoxAuthenticationMethod.Size = new System.Drawing.Size(238, 21);
            this.comboBoxAuthenticationMethod.TabIndex = 20;
            // 
            // labelAuthenticateType
            // 
            this.labelAuthenticateType.AutoSize = true;
            this.labelAuthenticateType.Location = new System.Drawing.Point(6, 109);
            this.labelAuthenticateType.Name = "labelAuthenticateType";
            this.labelAuthenticateType.Size = new System.Drawing.Size(98, 13);
            this.labelAuthenticateType.TabIndex = 19;
            this.labelAuthenticateType.Text = "Authenticate using:";
            // 
            // checkBoxIncomingSsl
            // 
            this.checkBoxIncomingSsl.AutoCheck = false;
            this.checkBoxIncomingSsl.AutoSize = true;
            this.checkBoxIncomingSsl.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxIncomingSsl.Location = new System.Drawing.Point(6, 89);
            this.checkBoxIncomingSsl.Name = "checkBoxIncomingSsl";
            this.checkBoxIncomingSsl.Size = new System.Drawing.Size(147, 17);
            this.checkBoxIncomingSsl.TabIndex = 17;
            this.checkBoxIncomingSsl.Text = "Incoming server use SSL:";
            this.checkBoxIncomingSsl.UseVisualStyleBackColor = true;
            this.checkBoxIncomingSsl.CheckedChanged += new System.EventHandler(this.checkBoxIncomingSsl_CheckedChanged);
            // 
            // labelIncomingPort
            // 
            this.labelIncomingPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelIncomingPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelIncomingPort.Location = new System.Drawing.Point(141, 73);
            this.labelIncomingPort.Name = "labelIncomingPort";
            this.labelIncomingPort.Size = new System.Drawing.Size(321, 14);
            this.labelIncomingPort.TabIndex = 16;
            // 
            // labelIncomingPortDesc
            // 
            this.labelIncomingPortDesc.AutoSize = true;
            this.labelIncomingPortDesc.Location = new System.Drawing.Point(61, 73);
            this.labelIncomingPortDesc.Name = "labelIncomingPortDesc";
            this.labelIncomingPortDesc.Size = new System.Drawing.Size(74, 13);
            this.labelIncomingPortDesc.TabIndex = 15;
            this.labelIncomingPortDesc.Text = "Incoming port:";
            this.labelIncomingPortDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new System.Drawing.Point(203, 35);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(39, 13);
            this.labelServer.TabIndex = 14;
            this.labelServer.Text = "server.";
            // 
            // labelIncomingServer
            // 
            this.labelIncomingServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelIncomingServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelIncomingServer.Location = new System.Drawing.Point(141, 57);
            this.labelIncomingServer.Name = "labelIncomingServer";
            this.labelIncomingServer.Size = new System.Drawing.Size(321, 14);
            this.labelIncomingServer.TabIndex = 13;
            // 
            // labelIncomingServerDesc
            // 
            this.labelIncomingServerDesc.AutoSize = true;
            this.labelIncomingServerDesc.Location = new System.Drawing.Point(29, 57);
            this.labelIncomingServerDesc.Name = "labelIncomingServerDesc";
            this.labelIncomingServerDesc.Size = new System.Drawing.Size(106, 13);
            this.labelIncomingServerDesc.TabIndex = 12;
            this.labelIncomingServerDesc.Text = "Incoming mail server:";
            this.labelIncomingServerDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelServerType
            // 
            this.labelServerType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelServerType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelServerType.Location = new System.Drawing.Point(141, 35);
            this.labelServerType.Name = "labelServerType";
            this.labelServerType.Size = new System.Drawing.Size(185, 14);
            this.labelServerType.TabIndex = 11;
            // 
            // labelServerTypeDesc
            // 
            this.labelServerTypeDesc.AutoSize = true;
            this.labelServerTypeDesc.Location = new System.Drawing.Point(19, 35);
            this.labelServerTypeDesc.Name = "labelServerTypeDesc";
            this.labelServerTypeDesc.Size = new System.Drawing.Size(116, 13);
            this.labelServerTypeDesc.TabIndex = 10;
            this.labelServerTypeDesc.Text = "Incoming mail server is:";
            this.labelServerTypeDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxOutgoingServer
            // 
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingUserName);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingPassword);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingLoginName);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingPasswordDesc);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingLoginNameDesc);
            this.groupBoxOutgoingServer.Controls.Add(this.checkBoxOutgoingAuthentication);
            this.groupBoxOutgoingServer.Controls.Add(this.checkBoxOutgoingSsl);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingPort);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingPortDesc);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingServer);
            this.groupBoxOutgoingServer.Controls.Add(this.labelOutgoingServerDesc);
            this.groupBoxOutgoingServer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxOutgoingServer.Location = new System.Drawing.Point(263, 312);
            this.groupBoxOutgoingServer.Name = "groupBoxOutgoingServer";
            this.groupBoxOutgoingServer.Size = new System.Drawing.Size(481, 185);
            this.groupBoxOutgoingServer.TabIndex = 12;
            this.groupBoxOutgoingServer.TabStop = false;
            this.groupBoxOutgoingServer.Text = " Outgoing server  ";
            // 
            // labelOutgoingUserName
            // 
            this.labelOutgoingUserName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelOutgoingUserName.Location = new System.Drawing.Point(131, 145);
            this.labelOutgoingUserName.Name = "labelOutgoingUserName";
            this.labelOutgoingUserName.Size = new System.Drawing.Size(338, 37);
            this.labelOutgoingUserName.TabIndex = 23;
            this.labelOutgoingUserName.Text = "Warning: Outgoing user name and password is not set automaticaly when you apply template";
            // 
            // labelOutgoingPassword
            // 
            this.labelOutgoingPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOutgoingPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelOutgoingPassword.Location = new System.Drawing.Point(141, 131);
            this.labelOutgoingPassword.Name = "labelOutgoingPassword";
            this.labelOutgoingPassword.Size = new System.Drawing.Size(321, 14);
            this.labelOutgoingPassword.TabIndex = 22;
            // 
            // labelOutgoingLoginName
            // 
            this.labelOutgoingLoginName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOutgoingLoginName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelOutgoingLoginName.Location = new System.Drawing.Point(148, 117);
            this.labelOutgoingLoginName.Name = "labelOutgoingLoginName";
            this.labelOutgoingLoginName.Size = new System.Drawing.Size(321, 14);
            this.labelOutgoingLoginName.TabIndex = 21;
            // 
            // labelOutgoingPasswordDesc
            // 
            this.labelOutgoingPasswordDesc.AutoSize = true;
            this.labelOutgoingPasswordDesc.Location = new System.Drawing.Point(32, 131);
            this.labelOutgoingPasswordDesc.Name = "labelOutgoingPasswordDesc";
            this.labelOutgoingPasswordDesc.Size = new System.Drawing.Size(101, 13);
            this.labelOutgoingPasswordDesc.TabIndex = 20;
            this.labelOutgoingPasswordDesc.Text = "Outgoing password:";
            this.labelOutgoingPasswordDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelOutgoingLoginNameDesc
            // 
            this.labelOutgoingLoginNameDesc.AutoSize = true;
            this.labelOutgoingLoginNameDesc.Location = new System.Drawing.Point(26, 117);
            this.labelOutgoingLoginNameDesc.Name = "labelOutgoingLoginNameDesc";
            this.labelOutgoingLoginNameDesc.Size = new System.Drawing.Size(107, 13);
            this.labelOutgoingLoginNameDesc.TabIndex = 19;
            this.labelOutgoingLoginNameDesc.Text = "Outgoing login name:";
            this.labelOutgoingLoginNameDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxOutgoingAuthentication
            // 
            this.checkBoxOutgoingAuthentication.AutoCheck = false;
            this.checkBoxOutgoingAuthentication.AutoSize = true;
            this.checkBoxOutgoingAuthentication.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxOutgoingAuthentication.Location = new System.Drawing.Point(11, 97);
            this.checkBoxOutgoingAuthentication.Name = "checkBoxOutgoingAuthentication";
            this.checkBoxOutgoingAuthentication.Size = new System.Drawing.Size(142, 17);
            this.checkBoxOutgoingAuthentication.TabIndex = 18;
            this.checkBoxOutgoingAuthentication.Text = "Outgoing authentication:";
            this.checkBoxOutgoingAuthentication.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutgoingSsl
            // 
            this.checkBoxOutgoingSsl.AutoCheck = false;
            this.checkBoxOutgoingSsl.AutoSize = true;
            this.checkBoxOutgoingSsl.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxOutgoingSsl.Location = new System.Drawing.Point(6, 62);
            this.checkBoxOutgoingSsl.Name = "checkBoxOutgoingSsl";
            this.checkBoxOutgoingSsl.Size = new System.Drawing.Size(147, 17);
            this.checkBoxOutgoingSsl.TabIndex = 17;
            this.checkBoxOutgoingSsl.Text = "Outgoing server use SSL:";
            this.checkBoxOutgoingSsl.UseVisualStyleBackColor = true;
            // 
            // labelOutgoingPort
            // 
            this.labelOutgoingPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOutgoingPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelOutgoingPort.Location = new System.Drawing.Point(141, 46);
            this.labelOutgoingPort.Name = "labelOutgoingPort";
            this.labelOutgoingPort.Size = new System.Drawing.Size(321, 14);
            this.labelOutgoingPort.TabIndex = 16;
            // 
            // labelOutgoingPortDesc
            // 
            this.labelOutgoingPortDesc.AutoSize = true;
            this.labelOutgoingPortDesc.Location = new System.Drawing.Point(61, 46);
            this.labelOutgoingPortDesc.Name = "labelOutgoingPortDesc";
            this.labelOutgoingPortDesc.Size = new System.Drawing.Size(74, 13);
            this.labelOutgoingPortDesc.TabIndex = 15;
            this.labelOutgoingPortDesc.Text = "Outgoing port:";
            this.labelOutgoingPortDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelOutgoingServer
            // 
            this.labelOutgoingServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOutgoingServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelOutgoingServer.Location = new System.Drawing.Point(141, 30);
            this.labelOutgoingServer.Name = "labelOutgoingServer";
            this.labelOutgoingServer.Size = new System.Drawing.Size(321, 14);
            this.labelOutgoingServer.TabIndex = 13;
            // 
            // labelOutgoingServerDesc
            // 
            this.labelOutgoingServerDesc.AutoSize = true;
            this.labelOutgoingServerDesc.Location = new System.Drawing.Point(29, 30);
            this.labelOutgoingServerDesc.Name = "labelOutgoingServerDesc";
            this.labelOutgoingServerDesc.Size = new System.Drawing.Size(106, 13);
            this.labelOutgoingServerDesc.TabIndex = 12;
            this.labelOutgoingServerDesc.Text = "Outgoing mail server:";
            this.labelOutgoingServerDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTemplateNameDesc
            // 
            this.labelTemplateNameDesc.AutoSize = true;
            this.labelTemplateNameDesc.Location = new System.Drawing.Point(269, 34);
            this.labelTemplateNameDesc.Name = "labelTemplateNameDesc";
            this.labelTemplateNameDesc.Size = new System.Drawing.Size(83, 13);
            this.labelTemplateNameDesc.TabIndex = 4;
            this.labelTemplateNameDesc.Text = "Template name:";
            this.labelTemplateNameDesc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxDescription.Location = new System.Drawing.Point(362, 83);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(370, 62);
            this.textBoxDescription.TabIndex = 3;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(289, 83);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 2;
            this.labelDescription.Text = "Description:";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelTemplates
            // 
            this.panelTemplates.Controls.Add(this.treeViewTemplates);
            this.panelTemplates.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTemplates.Location = new System.Drawing.Point(0, 26);
            this.panelTemplates.Name = "panelTemplates";
            this.panelTemplates.Size = new System.Drawing.Size(263, 471);
            this.panelTemplates.TabIndex = 1;
            // 
            // treeViewTemplates
            // 
            this.treeViewTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewTemplates.Location = new System.Drawing.Point(0, 0);
            this.treeViewTemplates.Name = "treeViewTemplates";
            this.treeViewTemplates.ShowLines = false;
            this.treeViewTemplates.Size = new System.Drawing.Size(263, 471);
            this.treeViewTemplates.TabIndex = 0;
            this.toolTip.SetToolTip(this.treeViewTemplates, "Select account template the best for  your account settings.");
            this.treeViewTemplates.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTemplates_AfterSelect);
            this.treeViewTemplates.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewTemplates_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelTemplates);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 26);
            this.panel1.TabIndex = 1;
            // 
            // labelTemplates
            // 
            this.labelTemplates.AutoSize = true;
            this.labelTemplates.Location = new System.Drawing.Point(4, 10);
            this.labelTemplates.Name = "labelTemplates";
            this.labelTemplates.Size = new System.Drawing.Size(101, 13);
            this.labelTemplates.TabIndex = 0;
            this.labelTemplates.Text = "Account settings for";
            // 
            // openFileDialogXmlTemplate
            // 
            this.openFileDialogXmlTemplate.FileName = "AccountTemplate";
            this.openFileDialogXmlTemplate.Filter = "Accounts template|*.xml";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonSelect);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 497);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(744, 50);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(646, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 40);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSelect.Location = new System.Drawing.Point(489, 4);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(136, 40);
            this.buttonSelect.TabIndex = 0;
            this.buttonSelect.Text = "Apply template";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // FormAccountTemplates
            // 
            this.AcceptButton = this.buttonSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(744, 547);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAccountTemplates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Account templates";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormAccountTemplates_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAccountTemplates_KeyDown);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.groupBoxIncomingServer.ResumeLayout(false);
            this.groupBoxIncomingServer.PerformLayout();
            this.groupBoxOutgoingServer.ResumeLayout(false);
            this.groupBoxOutgoingServer.PerformLayout();
            this.panelTemplates.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.OpenFileDialog openFileDialogXmlTemplate;
        private System.Windows.Forms.TreeView treeViewTemplates;
        private System.Windows.Forms.Panel panelTemplates;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTemplates;
        private System.Windows.Forms.Label labelTemplateNameDesc;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxIncomingServer;
        private System.Windows.Forms.Label labelIncomingServerDesc;
        private System.Windows.Forms.Label labelServerTypeDesc;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.Label labelIncomingPortDesc;
        private System.Windows.Forms.GroupBox groupBoxOutgoingServer;
        private System.Windows.Forms.Label labelOutgoingPortDesc;
        private System.Windows.Forms.Label labelOutgoingServerDesc;
        public System.Windows.Forms.Label labelIncomingServer;
        public System.Windows.Forms.Label labelServerType;
        public System.Windows.Forms.CheckBox checkBoxIncomingSsl;
        public System.Windows.Forms.Label labelIncomingPort;
        public System.Windows.Forms.CheckBox checkBoxOutgoingSsl;
        public System.Windows.Forms.Label labelOutgoingPort;
        public System.Windows.Forms.Label labelOutgoingServer;
        public System.Windows.Forms.TextBox textBoxTemplateName;
        public System.Windows.Forms.Label labelOutgoingPassword;
        public System.Windows.Forms.Label labelOutgoingLoginName;
        private System.Windows.Forms.Label labelOutgoingPasswordDesc;
        private System.Windows.Forms.Label labelOutgoingLoginNameDesc;
        public System.Windows.Forms.CheckBox checkBoxOutgoingAuthentication;
        private System.Windows.Forms.Label labelOutgoingUserName;
        private System.Windows.Forms.ComboBox comboBoxAuthenticationMethod;
        private System.Windows.Forms.Label labelAuthenticateType;
    }
}
