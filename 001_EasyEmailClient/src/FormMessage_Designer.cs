/*
 * Designer half of the message compose form: it builds the window's controls, nests them in
 * panels, applies localized resource values, and hooks control events to the form's handler
 * methods. InitializeComponent suspends layout on every panel and wraps the template binding
 * source in BeginInit/EndInit, so nothing lays out or binds until all properties are set. Field
 * initializers below run before the constructor body, so the working state they hold exists before
 * any control is created.
 */
namespace EasyEmailClient {
    partial class FormMessage {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The container holds the tooltip, both context menus, the binding source and the
            // three timers, because each was created with it; disposing it stops the timers and
            // releases them. This runs only on an explicit Dispose, not on finalization.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base form disposes the child controls still in its control tree.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessage));
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelTemplate = new System.Windows.Forms.Panel();
            this.comboBoxTemplate = new System.Windows.Forms.ComboBox();
            this.linkLabelTemplates = new System.Windows.Forms.LinkLabel();
            this.textBoxTo = new System.Windows.Forms.TextBox();
            this.buttonAddTo = new System.Windows.Forms.Button();
            this.comboBoxFrom = new System.Windows.Forms.ComboBox();
            this.buttonTo = new System.Windows.Forms.Button();
            this.buttonRecipient = new System.Windows.Forms.Button();
            this.panelMessage = new System.Windows.Forms.Panel();
            this.panelWebBrowser = new System.Windows.Forms.Panel();
            this.listBoxAddress = new System.Windows.Forms.ListBox();
            this.c_EmailEditor = new UsLibEmailEditor.C_EmailEditor();
            this.panelRight = new System.Windows.Forms.Panel();
            this.c_AttachmentPanelButtons = new EasyEmailClassLibrary.C_AttachmentPanelButtons();
            this.contextMenuStripAttachment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripMessage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editHtmlSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelSubject = new System.Windows.Forms.Panel();
            this.linkLabelBcc = new System.Windows.Forms.LinkLabel();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.checkBoxPlainText = new System.Windows.Forms.CheckBox();
            this.panelBulk = new System.Windows.Forms.Panel();
            this.labelBulkCount = new System.Windows.Forms.Label();
            this.checkBoxBulkPreview = new System.Windows.Forms.CheckBox();
            this.buttonPasteImage = new System.Windows.Forms.Button();
            this.c_LineSeparator1 = new C_LineSeparator();
            this.buttonDraft = new System.Windows.Forms.Button();
            this.buttonInsert = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorkerEmailList = new System.ComponentModel.BackgroundWorker();
            this.panelBcc = new System.Windows.Forms.Panel();
            this.textBoxBcc = new System.Windows.Forms.TextBox();
            this.textBoxCc = new System.Windows.Forms.TextBox();
            this.buttonAddBcc = new System.Windows.Forms.Button();
            this.buttonAddCc = new System.Windows.Forms.Button();
            this.buttonBcc = new System.Windows.Forms.Button();
            this.buttonCc = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bindingSourceTemplate = new System.Windows.Forms.BindingSource(this.components);
            this.timerPasteImage = new System.Windows.Forms.Timer(this.components);
            this.timerAddressList = new System.Windows.Forms.Timer(this.components);
            this.timerAddressSearch = new System.Windows.Forms.Timer(this.components);
            this.panelTop.SuspendLayout();
            this.panelTemplate.SuspendLayout();
            this.panelMessage.SuspendLayout();
            this.panelWebBrowser.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.contextMenuStripAttachment.SuspendLayout();
            this.contextMenuStripMessage.SuspendLayout();
            this.panelSubject.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelBulk.SuspendLayout();
            this.panelBcc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.panelTemplate);
            this.panelTop.Controls.Add(this.textBoxTo);
            this.panelTop.Controls.Add(this.buttonAddTo);
            this.panelTop.Controls.Add(this.comboBoxFrom);
            this.panelTop.Controls.Add(this.buttonTo);
            this.panelTop.Controls.Add(this.buttonRecipient);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // panelTemplate
            // 
            resources.ApplyResources(this.panelTemplate, "panelTemplate");
            this.panelTemplate.Controls.Add(this.comboBoxTemplate);
            this.panelTemplate.Controls.Add(this.linkLabelTemplates);
            this.panelTemplate.Name = "panelTemplate";
            // 
            // comboBoxTemplate
            // 
            resources.ApplyResources(this.comboBoxTemplate, "comboBoxTemplate");
            this.comboBoxTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplate.ForeColor = System.Drawing.SystemColors.Highlight;
            this.comboBoxTemplate.FormattingEnabled = true;
            this.comboBoxTemplate.Name = "comboBoxTemplate";
            this.comboBoxTemplate.DropDown += new System.EventHandler(this.comboBoxTemplate_DropDown);
            this.comboBoxTemplate.SelectedIndexChanged += new System.EventHandler(this.comboBoxTemplate_SelectedIndexChanged);
            this.comboBoxTemplate.DropDownClosed += new System.EventHandler(this.comboBoxTemplate_DropDownClosed);
            // 
            // linkLabelTemplates
            // 
            resources.ApplyResources(this.linkLabelTemplates, "linkLabelTemplates");
            this.linkLabelTemplates.LinkColor = System.Drawing.SystemColors.Highlight;
            this.linkLabelTemplates.Name = "linkLabelTemplates";
            this.linkLabelTemplates.TabStop = true;
            this.linkLabelTemplates.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTemplates_LinkClicked);
            // 
            // textBoxTo
            // 
            resources.ApplyResources(this.textBoxTo, "textBoxTo");
            this.textBoxTo.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("textBoxTo.AutoCompleteCustomSource"),
            resources.GetString("textBoxTo.AutoCompleteCustomSource1")});
            this.textBoxTo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxTo.Name = "textBoxTo";
            this.toolTip.SetToolTip(this.textBoxTo, resources.GetString("textBoxTo.ToolTip"));
            this.textBoxTo.UseWaitCursor = true;
            this.textBoxTo.TextChanged += new System.EventHandler(this.textBoxTo_TextChanged);
            this.textBoxTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTo_KeyDown);
            this.textBoxTo.Leave += new System.EventHandler(this.textBoxTo_Leave);
            // 
            // buttonAddTo
            // 
            resources.ApplyResources(this.buttonAddTo, "buttonAddTo");
            this.buttonAddTo.Name = "buttonAddTo";
            this.toolTip.SetToolTip(this.buttonAddTo, resources.GetString("buttonAddTo.ToolTip"));
            this.buttonAddTo.UseVisualStyleBackColor = true;
            this.buttonAddTo.Click += new System.EventHandler(this.buttonTo_Click);
            // 
            // comboBoxFrom
            // 
            this.comboBoxFrom.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.comboBoxFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrom.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFrom, "comboBoxFrom");
            this.comboBoxFrom.Name = "comboBoxFrom";
            this.comboBoxFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrom_SelectedIndexChanged);
            // 
            // buttonTo
            // 
            this.buttonTo.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonTo, "buttonTo");
            this.buttonTo.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonTo.Name = "buttonTo";
            this.buttonTo.TabStop = false;
            this.toolTip.SetToolTip(this.buttonTo, resources.GetString("buttonTo.ToolTip"));
            this.buttonTo.UseVisualStyleBackColor = true;
            this.buttonTo.Click += new System.EventHandler(this.buttonTo_Click);
            // 
            // buttonRecipient
            // 
            this.buttonRecipient.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonRecipient, "buttonRecipient");
            this.buttonRecipient.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonRecipient.Name = "buttonRecipient";
            this.buttonRecipient.TabStop = false;
            this.buttonRecipient.UseVisualStyleBackColor = true;
            this.buttonRecipient.Click += new System.EventHandler(this.buttonRecipient_Click);
            // 
            // panelMessage
            // 
            this.panelMessage.AllowDrop = true;
            this.panelMessage.Controls.Add(this.panelWebBrowser);
            this.panelMessage.Controls.Add(this.panelRight);
            resources.ApplyResources(this.panelMessage, "panelMessage");
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragDrop);
            this.panelMessage.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragEnter);
            // 
            // panelWebBrowser
            // 
            this.panelWebBrowser.Controls.Add(this.listBoxAddress);
            this.panelWebBrowser.Controls.Add(this.c_EmailEditor);
            resources.ApplyResources(this.panelWebBrowser, "panelWebBrowser");
            this.panelWebBrowser.Name = "panelWebBrowser";
            // 
            // listBoxAddress
            // 
            this.listBoxAddress.FormattingEnabled = true;
            resources.ApplyResources(this.listBoxAddress, "listBoxAddress");
            this.listBoxAddress.Name = "listBoxAddress";
            this.listBoxAddress.Click += new System.EventHandler(this.listBoxAddress_Click);
            this.listBoxAddress.SelectedIndexChanged += new System.EventHandler(this.listBoxAddress_SelectedIndexChanged);
            this.listBoxAddress.DoubleClick += new System.EventHandler(this.listBoxAddress_DoubleClick);
            this.listBoxAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxAddress_KeyDown);
            // 
            // c_EmailEditor
            // 
            this.c_EmailEditor.BodyHtml = resources.GetString("c_EmailEditor.BodyHtml");
            this.c_EmailEditor.BorderSize = ((byte)(0));
            resources.ApplyResources(this.c_EmailEditor, "c_EmailEditor");
            this.c_EmailEditor.DocumentHtml = resources.GetString("c_EmailEditor.DocumentHtml");
            this.c_EmailEditor.EnableFocus = true;
            this.c_EmailEditor.InnerHtml = resources.GetString("c_EmailEditor.InnerHtml");
            this.c_EmailEditor.InnerText = resources.GetString("c_EmailEditor.InnerText");
            this.c_EmailEditor.Name = "c_EmailEditor";
            this.c_EmailEditor.NewLineBr = true;
            this.c_EmailEditor.ReadOnly = false;
            this.c_EmailEditor.SelectedText = null;
            this.c_EmailEditor.StylesheetUrl = null;
            this.c_EmailEditor.TempPath = "C:\\Users\\user1\\AppData\\Local\\Temp\\EvraLia\\EasyEmail\\riowwksd";
            this.c_EmailEditor.TextHtml = resources.GetString("c_EmailEditor.TextHtml");
            this.c_EmailEditor.ToolbarBackColor = System.Drawing.SystemColors.Control;
            this.c_EmailEditor.ToolbarVisible = true;
            this.c_EmailEditor.Updated = false;
            this.c_EmailEditor.WebBrowserBorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.c_EmailEditor.DocumentCompleted += new System.EventHandler(this.c_HtmlEditor_DocumentCompleted);
            this.c_EmailEditor.Load += new System.EventHandler(this.c_HtmlEditor_Load);
            this.c_EmailEditor.DragDrop += new System.Windows.Forms.DragEventHandler(this.c_HtmlEditor_DragDrop);
            this.c_EmailEditor.DragEnter += new System.Windows.Forms.DragEventHandler(this.c_HtmlEditor_DragEnter);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.c_AttachmentPanelButtons);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            // 
            // c_AttachmentPanelButtons
            // 
            this.c_AttachmentPanelButtons.AllowDrop = true;
            this.c_AttachmentPanelButtons.ContextMenuStrip = this.contextMenuStripAttachment;
            resources.ApplyResources(this.c_AttachmentPanelButtons, "c_AttachmentPanelButtons");
            this.c_AttachmentPanelButtons.Name = "c_AttachmentPanelButtons";
            this.c_AttachmentPanelButtons.Preview = false;
            this.c_AttachmentPanelButtons.ReadOnly = false;
            this.c_AttachmentPanelButtons.Load += new System.EventHandler(this.c_AttachmentPanelButtons_Load);
            this.c_AttachmentPanelButtons.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragDrop);
            this.c_AttachmentPanelButtons.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragEnter);
            // 
            // contextMenuStripAttachment
            // 
            this.contextMenuStripAttachment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPaste});
            this.contextMenuStripAttachment.Name = "contextMenuStripAttachment";
            resources.ApplyResources(this.contextMenuStripAttachment, "contextMenuStripAttachment");
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
            // 
            // contextMenuStripMessage
            // 
            this.contextMenuStripMessage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editHtmlSourceToolStripMenuItem});
            this.contextMenuStripMessage.Name = "contextMenuStripMessage";
            resources.ApplyResources(this.contextMenuStripMessage, "contextMenuStripMessage");
            this.contextMenuStripMessage.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMessage_Opening);
            // 
            // editHtmlSourceToolStripMenuItem
            // 
            this.editHtmlSourceToolStripMenuItem.Name = "editHtmlSourceToolStripMenuItem";
            resources.ApplyResources(this.editHtmlSourceToolStripMenuItem, "editHtmlSourceToolStripMenuItem");
            this.editHtmlSourceToolStripMenuItem.Click += new System.EventHandler(this.editHtmlSourceToolStripMenuItem_Click);
            // 
            // panelSubject
            // 
            this.panelSubject.Controls.Add(this.linkLabelBcc);
            this.panelSubject.Controls.Add(this.textBoxSubject);
            this.panelSubject.Controls.Add(this.labelSubject);
            resources.ApplyResources(this.panelSubject, "panelSubject");
            this.panelSubject.Name = "panelSubject";
            // 
            // linkLabelBcc
            // 
            resources.ApplyResources(this.linkLabelBcc, "linkLabelBcc");
            this.linkLabelBcc.LinkColor = System.Drawing.SystemColors.MenuHighlight;
            this.linkLabelBcc.Name = "linkLabelBcc";
            this.linkLabelBcc.TabStop = true;
            this.linkLabelBcc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBcc_LinkClicked);
            // 
            // textBoxSubject
            // 
            resources.ApplyResources(this.textBoxSubject, "textBoxSubject");
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.TextChanged += new System.EventHandler(this.textBoxSubject_TextChanged);
            // 
            // labelSubject
            // 
            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.labelSubject.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.labelSubject.Name = "labelSubject";
            // 
            // panelBottom
            // 
            this.panelBottom.AllowDrop = true;
            this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelBottom.ContextMenuStrip = this.contextMenuStripAttachment;
            this.panelBottom.Controls.Add(this.checkBoxPlainText);
            this.panelBottom.Controls.Add(this.panelBulk);
            this.panelBottom.Controls.Add(this.buttonPasteImage);
            this.panelBottom.Controls.Add(this.c_LineSeparator1);
            this.panelBottom.Controls.Add(this.buttonDraft);
            this.panelBottom.Controls.Add(this.buttonInsert);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonSend);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragDrop);
            this.panelBottom.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragEnter);
            // 
            // checkBoxPlainText
            // 
            resources.ApplyResources(this.checkBoxPlainText, "checkBoxPlainText");
            this.checkBoxPlainText.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.checkBoxPlainText.Name = "checkBoxPlainText";
            this.toolTip.SetToolTip(this.checkBoxPlainText, resources.GetString("checkBoxPlainText.ToolTip"));
            this.checkBoxPlainText.UseVisualStyleBackColor = true;
            // 
            // panelBulk
            // 
            resources.ApplyResources(this.panelBulk, "panelBulk");
            this.panelBulk.Controls.Add(this.labelBulkCount);
            this.panelBulk.Controls.Add(this.checkBoxBulkPreview);
            this.panelBulk.Name = "panelBulk";
            // 
            // labelBulkCount
            // 
            resources.ApplyResources(this.labelBulkCount, "labelBulkCount");
            this.labelBulkCount.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.labelBulkCount.Name = "labelBulkCount";
            // 
            // checkBoxBulkPreview
            // 
            this.checkBoxBulkPreview.Checked = true;
            this.checkBoxBulkPreview.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxBulkPreview, "checkBoxBulkPreview");
            this.checkBoxBulkPreview.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.checkBoxBulkPreview.Name = "checkBoxBulkPreview";
            this.checkBoxBulkPreview.UseVisualStyleBackColor = true;
            this.checkBoxBulkPreview.CheckedChanged += new System.EventHandler(this.checkBoxBulkPreview_CheckedChanged);
            // 
            // buttonPasteImage
            // 
            this.buttonPasteImage.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonPasteImage, "buttonPasteImage");
            this.buttonPasteImage.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonPasteImage.Name = "buttonPasteImage";
            this.toolTip.SetToolTip(this.buttonPasteImage, resources.GetString("buttonPasteImage.ToolTip"));
            this.buttonPasteImage.UseVisualStyleBackColor = true;
            this.buttonPasteImage.Click += new System.EventHandler(this.buttonPasteImage_Click);
            // 
            // c_LineSeparator1
            // 
            this.c_LineSeparator1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.c_LineSeparator1, "c_LineSeparator1");
            this.c_LineSeparator1.Name = "c_LineSeparator1";
            // 
            // buttonDraft
            // 
            this.buttonDraft.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonDraft, "buttonDraft");
            this.buttonDraft.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonDraft.Name = "buttonDraft";
            this.buttonDraft.UseVisualStyleBackColor = true;
            this.buttonDraft.Click += new System.EventHandler(this.buttonDraft_Click);
            // 
            // buttonInsert
            // 
            this.buttonInsert.AllowDrop = true;
            this.buttonInsert.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonInsert, "buttonInsert");
            this.buttonInsert.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.UseVisualStyleBackColor = true;
            this.buttonInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            this.buttonInsert.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragDrop);
            this.buttonInsert.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelMessage_DragEnter);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSend
            // 
            resources.ApplyResources(this.buttonSend, "buttonSend");
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "*";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.Multiselect = true;
            // 
            // backgroundWorkerEmailList
            // 
            this.backgroundWorkerEmailList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEmailList_DoWork);
            this.backgroundWorkerEmailList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEmailList_RunWorkerCompleted);
            // 
            // panelBcc
            // 
            this.panelBcc.Controls.Add(this.textBoxBcc);
            this.panelBcc.Controls.Add(this.textBoxCc);
            this.panelBcc.Controls.Add(this.buttonAddBcc);
            this.panelBcc.Controls.Add(this.buttonAddCc);
            this.panelBcc.Controls.Add(this.buttonBcc);
            this.panelBcc.Controls.Add(this.buttonCc);
            resources.ApplyResources(this.panelBcc, "panelBcc");
            this.panelBcc.Name = "panelBcc";
            // 
            // textBoxBcc
            // 
            resources.ApplyResources(this.textBoxBcc, "textBoxBcc");
            this.textBoxBcc.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("textBoxBcc.AutoCompleteCustomSource"),
            resources.GetString("textBoxBcc.AutoCompleteCustomSource1")});
            this.textBoxBcc.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxBcc.Name = "textBoxBcc";
            this.textBoxBcc.UseWaitCursor = true;
            this.textBoxBcc.TextChanged += new System.EventHandler(this.textBoxBcc_TextChanged);
            this.textBoxBcc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTo_KeyDown);
            this.textBoxBcc.Leave += new System.EventHandler(this.textBoxTo_Leave);
            // 
            // textBoxCc
            // 
            resources.ApplyResources(this.textBoxCc, "textBoxCc");
            this.textBoxCc.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("textBoxCc.AutoCompleteCustomSource"),
            resources.GetString("textBoxCc.AutoCompleteCustomSource1")});
            this.textBoxCc.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxCc.Name = "textBoxCc";
            this.textBoxCc.UseWaitCursor = true;
            this.textBoxCc.TextChanged += new System.EventHandler(this.textBoxCc_TextChanged);
            this.textBoxCc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTo_KeyDown);
            this.textBoxCc.Leave += new System.EventHandler(this.textBoxTo_Leave);
            // 
            // buttonAddBcc
            // 
            resources.ApplyResources(this.buttonAddBcc, "buttonAddBcc");
            this.buttonAddBcc.Name = "buttonAddBcc";
            this.toolTip.SetToolTip(this.buttonAddBcc, resources.GetString("buttonAddBcc.ToolTip"));
            this.buttonAddBcc.UseVisualStyleBackColor = true;
            this.buttonAddBcc.Click += new System.EventHandler(this.buttonAddBcc_Click);
            // 
            // buttonAddCc
            // 
            resources.ApplyResources(this.buttonAddCc, "buttonAddCc");
            this.buttonAddCc.Name = "buttonAddCc";
            this.toolTip.SetToolTip(this.buttonAddCc, resources.GetString("buttonAddCc.ToolTip"));
            this.buttonAddCc.UseVisualStyleBackColor = true;
            this.buttonAddCc.Click += new System.EventHandler(this.buttonAddCc_Click);
            // 
            // buttonBcc
            // 
            this.buttonBcc.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonBcc, "buttonBcc");
            this.buttonBcc.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonBcc.Name = "buttonBcc";
            this.buttonBcc.TabStop = false;
            this.toolTip.SetToolTip(this.buttonBcc, resources.GetString("buttonBcc.ToolTip"));
            this.buttonBcc.UseVisualStyleBackColor = true;
            this.buttonBcc.Click += new System.EventHandler(this.buttonBcc_Click);
            // 
            // buttonCc
            // 
            this.buttonCc.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonCc, "buttonCc");
            this.buttonCc.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonCc.Name = "buttonCc";
            this.buttonCc.TabStop = false;
            this.toolTip.SetToolTip(this.buttonCc, resources.GetString("buttonCc.ToolTip"));
            this.buttonCc.UseVisualStyleBackColor = true;
            this.buttonCc.Click += new System.EventHandler(this.buttonCc_Click);
            // 
            // timerPasteImage
            // 
            this.timerPasteImage.Enabled = true;
            this.timerPasteImage.Interval = 500;
            this.timerPasteImage.Tick += new System.EventHandler(this.timerPasteImage_Tick);
            // 
            // timerAddressList
            // 
            this.timerAddressList.Interval = 300;
            this.timerAddressList.Tick += new System.EventHandler(this.timerAddressList_Tick);
            // 
            // timerAddressSearch
            // 
            this.timerAddressSearch.Interval = 300;
            this.timerAddressSearch.Tick += new System.EventHandler(this.timerAddressSearch_Tick);
            // 
            // FormMessage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.panelSubject);
            this.Controls.Add(this.panelBcc);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Name = "FormMessage";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMessage_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMessage_FormClosed);
            this.Load += new System.EventHandler(this.FormMessage_Load);
            this.Shown += new System.EventHandler(this.FormMessage_Shown);
            this.VisibleChanged += new System.EventHandler(this.FormMessage_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMessage_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FormMessage_MouseClick);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelTemplate.ResumeLayout(false);
            this.panelTemplate.PerformLayout();
            this.panelMessage.ResumeLayout(false);
            this.panelWebBrowser.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.contextMenuStripAttachment.ResumeLayout(false);
            this.contextMenuStripMessage.ResumeLayout(false);
            this.panelSubject.ResumeLayout(false);
            this.panelSubject.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelBulk.ResumeLayout(false);
            this.panelBcc.ResumeLayout(false);
            this.panelBcc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTemplate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Button buttonRecipient;
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.Panel panelSubject;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.Panel panelBottom;
        public System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Button buttonTo;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonInsert;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button buttonDraft;
        private C_LineSeparator c_LineSeparator1;
        private System.Windows.Forms.ComboBox comboBoxFrom;
        /// <summary>
        /// SortedList keeps its entries ordered by key as they are added.
        /// </summary>
        private System.Collections.SortedList _emailList = new System.Collections.SortedList();
        private System.Net.Mail.MailMessage _mailMessage = new System.Net.Mail.MailMessage();
        private C_EmailTemplates _emailTemplates = new C_EmailTemplates();
        private System.Data.DataSet _dsTemplates = new System.Data.DataSet("DATASET");

        /// <summary>
        /// Built from the saved settings address during construction; the MailAddress constructor
        /// throws on a null, empty or malformed string, so a bad setting stops the form from being
        /// created.
        /// </summary>
        private System.Net.Mail.MailAddress emailFrom = new System.Net.Mail.MailAddress(EasyEmailClient.Properties.Settings.Default.EmailAddress);
        private C_Messages messages = new C_Messages();
        private System.ComponentModel.BackgroundWorker backgroundWorkerEmailList;
        private System.Windows.Forms.Panel panelWebBrowser;
        /// <summary>
        /// The body starts as a minimal HTML document.
        /// </summary>
        private string bodyText = @"<html></html>";
        private System.Windows.Forms.LinkLabel linkLabelBcc;
        private System.Windows.Forms.Panel panelBcc;
        private System.Windows.Forms.Button buttonBcc;
        private System.Windows.Forms.Button buttonCc;
        public System.Windows.Forms.Button buttonAddTo;
        public System.Windows.Forms.Button buttonAddBcc;
        public System.Windows.Forms.Button buttonAddCc;
        private System.Windows.Forms.TextBox textBoxTo;
        private System.Windows.Forms.TextBox textBoxBcc;
        private System.Windows.Forms.TextBox textBoxCc;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMessage;
        private System.Windows.Forms.ToolStripMenuItem editHtmlSourceToolStripMenuItem;
        public EasyEmailClassLibrary.C_AttachmentPanelButtons c_AttachmentPanelButtons;
        /// <summary>
        /// Taken when the form object is constructed, not when a message is sent.
        /// </summary>
        private System.DateTime _messageDate = System.DateTime.Now;
        public UsLibEmailEditor.C_EmailEditor c_EmailEditor;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAttachment;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private System.Windows.Forms.Panel panelTemplate;
        private System.Windows.Forms.ComboBox comboBoxTemplate;
        private System.Windows.Forms.BindingSource bindingSourceTemplate;
        private System.Windows.Forms.LinkLabel linkLabelTemplates;
        /// <summary>
        /// New forms start in Preview mode until another mode is assigned.
        /// </summary>
        private FormMessage.MessageType _messageType = FormMessage.MessageType.Preview;
        private System.Windows.Forms.Button buttonPasteImage;
        /// <summary>
        /// Enabled in InitializeComponent with a 500 ms interval, so this timer ticks from creation
        /// onward.
        /// </summary>
        private System.Windows.Forms.Timer timerPasteImage;
        private System.Windows.Forms.CheckBox checkBoxBulkPreview;
        private System.Windows.Forms.Panel panelBulk;
        private System.Windows.Forms.Label labelBulkCount;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.CheckBox checkBoxPlainText;
        private System.Windows.Forms.ListBox listBoxAddress;
        /// <summary>
        /// Interval is 300 ms but the timer is left disabled, so it ticks only after it is started.
        /// </summary>
        private System.Windows.Forms.Timer timerAddressList;
        /// <summary>
        /// Interval is 300 ms and the timer starts disabled, the same as the address list timer.
        /// </summary>
        private System.Windows.Forms.Timer timerAddressSearch;
    }
}
