using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using EasyEmailClassLibrary;
using System.Data;
using mshtml;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.SQLite;


namespace EasyEmailClient
{
    public partial class FormMessages : Form
    {
        #region Private methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessages));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.panelFolders = new System.Windows.Forms.Panel();
            this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.contextMenuStripFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCreateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.renameFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExportMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.labelFolders = new System.Windows.Forms.Label();
            this.linkLabelAllBuddies = new System.Windows.Forms.LinkLabel();
            this.panelBuddy = new System.Windows.Forms.Panel();
            this.labelBuddyName = new System.Windows.Forms.Label();
            this.labelBuddyTitle = new System.Windows.Forms.Label();
            this.splitContainerMessages = new System.Windows.Forms.SplitContainer();
            this.panelMessages = new System.Windows.Forms.Panel();
            this.splitContainerGrid = new System.Windows.Forms.SplitContainer();
            this.dataGridViewMessages = new System.Windows.Forms.DataGridView();
            this.ColumnFlag = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnMark = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIsAttachment = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnDateStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEmailFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFlags = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Columnid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAttachmentsText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMessageGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReplayAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemForward = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteDb = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSpam = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRead = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUnstar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMessageSource = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOldMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorUnread = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.sortByDateAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByDateDescendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortBySubjectAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortBySubjectDescendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByFromToolStripMenuItemAscending = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByFromToolStripMenuItemDescending = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByFlagAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByFlagDescendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortBySizeAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortBySizeDescendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSourceMessages = new System.Windows.Forms.BindingSource(this.components);
            this.panelSearch = new System.Windows.Forms.Panel();
            this.comboBoxMark = new System.Windows.Forms.ComboBox();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.buttonSort = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.checkBoxFullText = new System.Windows.Forms.CheckBox();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.labelSearchIn = new System.Windows.Forms.Label();
            this.panelSenior = new System.Windows.Forms.Panel();
            this.toolStripSenior = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrevMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrevUnread = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextUnread = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrevStared = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextStared = new System.Windows.Forms.ToolStripButton();
            this.panelBodyMain = new System.Windows.Forms.Panel();
            this.panelBody = new System.Windows.Forms.Panel();
            this.linkLabelLicenseExpired = new System.Windows.Forms.LinkLabel();
            this.panelWebBrowser = new System.Windows.Forms.Panel();
            this.c_HtmlEditor = new HtmlEditorClassLibrary.C_HtmlEditor();
            this.panelTextMessage = new System.Windows.Forms.Panel();
            this.richTextBoxMessage = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripRichEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRichEditClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRichEditPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.c_AttachmentPanelButtons = new EasyEmailClassLibrary.C_AttachmentPanelButtons();
            this.flowLayoutPanelBlocked = new System.Windows.Forms.FlowLayoutPanel();
            this.labelBlockedImages = new System.Windows.Forms.Label();
            this.linkLabelEnableBlockedImages = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanelDetail = new System.Windows.Forms.FlowLayoutPanel();
            this.labelFromTitle = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.contextMenuStripClipboard = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linkLabelFrom = new System.Windows.Forms.LinkLabel();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelToDescription = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelCcDescription = new System.Windows.Forms.Label();
            this.labelCc = new System.Windows.Forms.Label();
            this.labelBccDescription = new System.Windows.Forms.Label();
            this.labelBcc = new System.Windows.Forms.Label();
            this.labelEmpty = new System.Windows.Forms.Label();
            this.panelSubject = new System.Windows.Forms.Panel();
            this.flowLayoutPanelSubject = new System.Windows.Forms.FlowLayoutPanel();
            this.labelSubject = new System.Windows.Forms.LinkLabel();
            this.labelEmptySubject = new System.Windows.Forms.Label();
            this.panelButtonOpen = new System.Windows.Forms.Panel();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.PanelNoMessages = new System.Windows.Forms.Panel();
            this.linkLabelNoMessages = new System.Windows.Forms.LinkLabel();
            this.LabelNoMessages = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.toolStripRight = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNewMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSpam = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonMove = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButtonCopy = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonReplay = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReplayAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonForward = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUnread = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRead = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStar = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnstar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.imageListBuddies = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerAttachment = new System.ComponentModel.BackgroundWorker();
            this.timerSearch = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerSearch = new System.ComponentModel.BackgroundWorker();
            this.timerAttachments = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerMessages = new System.ComponentModel.BackgroundWorker();
            this.timerMessages = new System.Windows.Forms.Timer(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCounts = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelFolder = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSynchro = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelAntispam = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripProgressBarSearch = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelError = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.timerRead = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imageListAttachment = new System.Windows.Forms.ImageList(this.components);
            this.timerShowAccountStatus = new System.Windows.Forms.Timer(this.components);
            this.timerAttachmentsDequeue = new System.Windows.Forms.Timer(this.components);
            this.timerShowMessageDetails = new System.Windows.Forms.Timer(this.components);
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.panelFolders.SuspendLayout();
            this.contextMenuStripFolders.SuspendLayout();
            this.panelBuddy.SuspendLayout();
            this.splitContainerMessages.Panel1.SuspendLayout();
            this.splitContainerMessages.Panel2.SuspendLayout();
            this.splitContainerMessages.SuspendLayout();
            this.panelMessages.SuspendLayout();
            this.splitContainerGrid.Panel1.SuspendLayout();
            this.splitContainerGrid.Panel2.SuspendLayout();
            this.splitContainerGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessages)).BeginInit();
            this.contextMenuStripGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMessages)).BeginInit();
            this.panelSearch.SuspendLayout();
            this.panelSenior.SuspendLayout();
            this.toolStripSenior.SuspendLayout();
            this.panelBodyMain.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelWebBrowser.SuspendLayout();
            this.panelTextMessage.SuspendLayout();
            this.contextMenuStripRichEdit.SuspendLayout();
            this.flowLayoutPanelBlocked.SuspendLayout();
            this.flowLayoutPanelDetail.SuspendLayout();
            this.contextMenuStripClipboard.SuspendLayout();
            this.panelSubject.SuspendLayout();
            this.flowLayoutPanelSubject.SuspendLayout();
            this.panelButtonOpen.SuspendLayout();
            this.PanelNoMessages.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.toolStripRight.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            resources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.panelFolders);
            this.splitContainerMain.Panel1.Controls.Add(this.panelBuddy);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerMessages);
            this.splitContainerMain.Panel2.Controls.Add(this.PanelNoMessages);
            // 
            // panelFolders
            // 
            this.panelFolders.Controls.Add(this.treeViewFolders);
            this.panelFolders.Controls.Add(this.labelFolders);
            this.panelFolders.Controls.Add(this.linkLabelAllBuddies);
            resources.ApplyResources(this.panelFolders, "panelFolders");
            this.panelFolders.Name = "panelFolders";
            // 
            // treeViewFolders
            // 
            this.treeViewFolders.BackColor = System.Drawing.SystemColors.Control;
            this.treeViewFolders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewFolders.ContextMenuStrip = this.contextMenuStripFolders;
            resources.ApplyResources(this.treeViewFolders, "treeViewFolders");
            this.treeViewFolders.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.treeViewFolders.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.treeViewFolders.Name = "treeViewFolders";
            this.treeViewFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFolders_AfterSelect);
            // 
            // contextMenuStripFolders
            // 
            this.contextMenuStripFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCreateFolder,
            this.renameFolderToolStripMenuItem,
            this.toolStripMenuItemRemoveFolder,
            this.toolStripSeparator5,
            this.toolStripMenuItemImport,
            this.toolStripMenuItemExportMessages});
            this.contextMenuStripFolders.Name = "contextMenuStripFolders";
            resources.ApplyResources(this.contextMenuStripFolders, "contextMenuStripFolders");
            // 
            // toolStripMenuItemCreateFolder
            // 
            this.toolStripMenuItemCreateFolder.Name = "toolStripMenuItemCreateFolder";
            resources.ApplyResources(this.toolStripMenuItemCreateFolder, "toolStripMenuItemCreateFolder");
            this.toolStripMenuItemCreateFolder.Click += new System.EventHandler(this.toolStripMenuItemCreateFolder_Click);
            // 
            // renameFolderToolStripMenuItem
            // 
            this.renameFolderToolStripMenuItem.Name = "renameFolderToolStripMenuItem";
            resources.ApplyResources(this.renameFolderToolStripMenuItem, "renameFolderToolStripMenuItem");
            this.renameFolderToolStripMenuItem.Click += new System.EventHandler(this.renameFolderToolStripMenuItem_Click);
            // 
            // toolStripMenuItemRemoveFolder
            // 
            this.toolStripMenuItemRemoveFolder.Name = "toolStripMenuItemRemoveFolder";
            resources.ApplyResources(this.toolStripMenuItemRemoveFolder, "toolStripMenuItemRemoveFolder");
            this.toolStripMenuItemRemoveFolder.Click += new System.EventHandler(this.toolStripMenuItemRemoveFolder_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripMenuItemImport
            // 
            this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            resources.ApplyResources(this.toolStripMenuItemImport, "toolStripMenuItemImport");
            this.toolStripMenuItemImport.Click += new System.EventHandler(this.toolStripMenuItemImport_Click);
            // 
            // toolStripMenuItemExportMessages
            // 
            this.toolStripMenuItemExportMessages.Name = "toolStripMenuItemExportMessages";
            resources.ApplyResources(this.toolStripMenuItemExportMessages, "toolStripMenuItemExportMessages");
            this.toolStripMenuItemExportMessages.Click += new System.EventHandler(this.exportMessagesFromFolderToolStripMenuItem_Click);
            // 
            // labelFolders
            // 
            resources.ApplyResources(this.labelFolders, "labelFolders");
            this.labelFolders.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelFolders.Name = "labelFolders";
            // 
            // linkLabelAllBuddies
            // 
            resources.ApplyResources(this.linkLabelAllBuddies, "linkLabelAllBuddies");
            this.linkLabelAllBuddies.LinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkLabelAllBuddies.Name = "linkLabelAllBuddies";
            this.linkLabelAllBuddies.TabStop = true;
            this.toolTip.SetToolTip(this.linkLabelAllBuddies, resources.GetString("linkLabelAllBuddies.ToolTip"));
            this.linkLabelAllBuddies.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAllBuddies_LinkClicked);
            // 
            // panelBuddy
            // 
            this.panelBuddy.Controls.Add(this.labelBuddyName);
            this.panelBuddy.Controls.Add(this.labelBuddyTitle);
            resources.ApplyResources(this.panelBuddy, "panelBuddy");
            this.panelBuddy.Name = "panelBuddy";
            // 
            // labelBuddyName
            // 
            resources.ApplyResources(this.labelBuddyName, "labelBuddyName");
            this.labelBuddyName.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelBuddyName.Name = "labelBuddyName";
            // 
            // labelBuddyTitle
            // 
            resources.ApplyResources(this.labelBuddyTitle, "labelBuddyTitle");
            this.labelBuddyTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelBuddyTitle.Name = "labelBuddyTitle";
            // 
            // splitContainerMessages
            // 
            resources.ApplyResources(this.splitContainerMessages, "splitContainerMessages");
            this.splitContainerMessages.Name = "splitContainerMessages";
            // 
            // splitContainerMessages.Panel1
            // 
            this.splitContainerMessages.Panel1.Controls.Add(this.panelMessages);
            // 
            // splitContainerMessages.Panel2
            // 
            this.splitContainerMessages.Panel2.Controls.Add(this.panelBodyMain);
            this.splitContainerMessages.Panel2.Click += new System.EventHandler(this.splitContainerMessages_Panel2_Click);
            this.splitContainerMessages.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerMessages_SplitterMoved);
            this.splitContainerMessages.Resize += new System.EventHandler(this.splitContainerMessages_Resize);
            // 
            // panelMessages
            // 
            this.panelMessages.Controls.Add(this.splitContainerGrid);
            resources.ApplyResources(this.panelMessages, "panelMessages");
            this.panelMessages.Name = "panelMessages";
            // 
            // splitContainerGrid
            // 
            resources.ApplyResources(this.splitContainerGrid, "splitContainerGrid");
            this.splitContainerGrid.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerGrid.Name = "splitContainerGrid";
            // 
            // splitContainerGrid.Panel1
            // 
            this.splitContainerGrid.Panel1.Controls.Add(this.dataGridViewMessages);
            this.splitContainerGrid.Panel1.Controls.Add(this.panelSearch);
            // 
            // splitContainerGrid.Panel2
            // 
            this.splitContainerGrid.Panel2.Controls.Add(this.panelSenior);
            this.splitContainerGrid.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerGrid_SplitterMoved);
            // 
            // dataGridViewMessages
            // 
            this.dataGridViewMessages.AllowUserToAddRows = false;
            this.dataGridViewMessages.AllowUserToDeleteRows = false;
            this.dataGridViewMessages.AllowUserToOrderColumns = true;
            this.dataGridViewMessages.AutoGenerateColumns = false;
            this.dataGridViewMessages.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewMessages.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMessages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewMessages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnFlag,
            this.ColumnMark,
            this.ColumnTitle,
            this.ColumnIsAttachment,
            this.ColumnDateStr,
            this.ColumnSubject,
            this.ColumnEmailFrom,
            this.ColumnFlags,
            this.Columnid,
            this.ColumnSize,
            this.ColumnAttachmentsText,
            this.ColumnMessageGuid});
            this.dataGridViewMessages.ContextMenuStrip = this.contextMenuStripGrid;
            this.dataGridViewMessages.DataSource = this.bindingSourceMessages;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMessages.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewMessages, "dataGridViewMessages");
            this.dataGridViewMessages.EnableHeadersVisualStyles = false;
            this.dataGridViewMessages.MultiSelect = false;
            this.dataGridViewMessages.Name = "dataGridViewMessages";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMessages.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewMessages.RowHeadersVisible = false;
            this.dataGridViewMessages.RowTemplate.Height = 68;
            this.dataGridViewMessages.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMessages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMessages.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMessages_CellClick);
            this.dataGridViewMessages.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMessages_CellContentClick);
            this.dataGridViewMessages.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMessages_CellContentDoubleClick);
            this.dataGridViewMessages.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewMessages_CellFormatting);
            this.dataGridViewMessages.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewMessages_CellPainting);
            this.dataGridViewMessages.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMessages_CellValueChanged);
            this.dataGridViewMessages.CurrentCellChanged += new System.EventHandler(this.dataGridViewMessages_CurrentCellChanged);
            this.dataGridViewMessages.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewMessages_CurrentCellDirtyStateChanged);
            this.dataGridViewMessages.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewMessages_DataBindingComplete);
            this.dataGridViewMessages.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewMessages_DataError);
            this.dataGridViewMessages.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMessages_RowEnter);
            this.dataGridViewMessages.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridViewMessages_RowPrePaint);
            this.dataGridViewMessages.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewMessages_RowsRemoved);
            this.dataGridViewMessages.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridViewMessages_Scroll);
            this.dataGridViewMessages.SelectionChanged += new System.EventHandler(this.dataGridViewMessages_SelectionChanged);
            this.dataGridViewMessages.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewMessages_SortCompare);
            this.dataGridViewMessages.Sorted += new System.EventHandler(this.dataGridViewMessages_Sorted);
            this.dataGridViewMessages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewMessages_KeyDown);
            this.dataGridViewMessages.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridViewMessages_KeyUp);
            this.dataGridViewMessages.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewMessages_MouseDown);
            // 
            // ColumnFlag
            // 
            this.ColumnFlag.DataPropertyName = "Flag";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.NullValue = null;
            this.ColumnFlag.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnFlag.Frozen = true;
            resources.ApplyResources(this.ColumnFlag, "ColumnFlag");
            this.ColumnFlag.Name = "ColumnFlag";
            this.ColumnFlag.ReadOnly = true;
            this.ColumnFlag.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnMark
            // 
            this.ColumnMark.DataPropertyName = "Mark";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.NullValue = false;
            this.ColumnMark.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnMark.FalseValue = "False";
            this.ColumnMark.Frozen = true;
            resources.ApplyResources(this.ColumnMark, "ColumnMark");
            this.ColumnMark.Name = "ColumnMark";
            this.ColumnMark.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnMark.TrueValue = "True";
            // 
            // ColumnTitle
            // 
            this.ColumnTitle.DataPropertyName = "Title";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnTitle.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnTitle.FillWeight = 10F;
            this.ColumnTitle.Frozen = true;
            resources.ApplyResources(this.ColumnTitle, "ColumnTitle");
            this.ColumnTitle.Name = "ColumnTitle";
            this.ColumnTitle.ReadOnly = true;
            // 
            // ColumnIsAttachment
            // 
            this.ColumnIsAttachment.DataPropertyName = "Attachment";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle7.NullValue = null;
            this.ColumnIsAttachment.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnIsAttachment.Frozen = true;
            resources.ApplyResources(this.ColumnIsAttachment, "ColumnIsAttachment");
            this.ColumnIsAttachment.Name = "ColumnIsAttachment";
            this.ColumnIsAttachment.ReadOnly = true;
            this.ColumnIsAttachment.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnIsAttachment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnDateStr
            // 
            this.ColumnDateStr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDateStr.DataPropertyName = "DateTime";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle8.Format = "d";
            dataGridViewCellStyle8.NullValue = null;
            this.ColumnDateStr.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnDateStr.Frozen = true;
            resources.ApplyResources(this.ColumnDateStr, "ColumnDateStr");
            this.ColumnDateStr.Name = "ColumnDateStr";
            this.ColumnDateStr.ReadOnly = true;
            this.ColumnDateStr.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnSubject
            // 
            this.ColumnSubject.DataPropertyName = "Subject";
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ColumnSubject.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColumnSubject.Frozen = true;
            resources.ApplyResources(this.ColumnSubject, "ColumnSubject");
            this.ColumnSubject.Name = "ColumnSubject";
            this.ColumnSubject.ReadOnly = true;
            // 
            // ColumnEmailFrom
            // 
            this.ColumnEmailFrom.DataPropertyName = "EmailFrom";
            this.ColumnEmailFrom.Frozen = true;
            resources.ApplyResources(this.ColumnEmailFrom, "ColumnEmailFrom");
            this.ColumnEmailFrom.Name = "ColumnEmailFrom";
            this.ColumnEmailFrom.ReadOnly = true;
            // 
            // ColumnFlags
            // 
            this.ColumnFlags.DataPropertyName = "Flags";
            this.ColumnFlags.Frozen = true;
            resources.ApplyResources(this.ColumnFlags, "ColumnFlags");
            this.ColumnFlags.Name = "ColumnFlags";
            this.ColumnFlags.ReadOnly = true;
            // 
            // Columnid
            // 
            this.Columnid.DataPropertyName = "Id";
            this.Columnid.Frozen = true;
            resources.ApplyResources(this.Columnid, "Columnid");
            this.Columnid.Name = "Columnid";
            this.Columnid.ReadOnly = true;
            // 
            // ColumnSize
            // 
            this.ColumnSize.DataPropertyName = "SizeField";
            this.ColumnSize.Frozen = true;
            resources.ApplyResources(this.ColumnSize, "ColumnSize");
            this.ColumnSize.Name = "ColumnSize";
            this.ColumnSize.ReadOnly = true;
            // 
            // ColumnAttachmentsText
            // 
            this.ColumnAttachmentsText.DataPropertyName = "AttachmentsText";
            this.ColumnAttachmentsText.Frozen = true;
            resources.ApplyResources(this.ColumnAttachmentsText, "ColumnAttachmentsText");
            this.ColumnAttachmentsText.Name = "ColumnAttachmentsText";
            this.ColumnAttachmentsText.ReadOnly = true;
            this.ColumnAttachmentsText.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnAttachmentsText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnMessageGuid
            // 
            this.ColumnMessageGuid.DataPropertyName = "MessageGuid";
            this.ColumnMessageGuid.Frozen = true;
            resources.ApplyResources(this.ColumnMessageGuid, "ColumnMessageGuid");
            this.ColumnMessageGuid.Name = "ColumnMessageGuid";
            this.ColumnMessageGuid.ReadOnly = true;
            // 
            // contextMenuStripGrid
            // 
            this.contextMenuStripGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemPrint,
            this.toolStripMenuItemReplay,
            this.toolStripMenuItemReplayAll,
            this.toolStripMenuItemForward,
            this.toolStripMenuItemDelete,
            this.toolStripMenuItemDeleteDb,
            this.toolStripMenuItemSpam,
            this.toolStripMenuItemUnread,
            this.toolStripMenuItemRead,
            this.toolStripMenuItemStar,
            this.toolStripMenuItemUnstar,
            this.toolStripMenuItemMessageSource,
            this.toolStripMenuItemOldMessages,
            this.toolStripSeparatorUnread,
            this.toolStripTextBox1,
            this.sortByDateAscendingToolStripMenuItem,
            this.sortByDateDescendingToolStripMenuItem,
            this.sortBySubjectAscendingToolStripMenuItem,
            this.sortBySubjectDescendingToolStripMenuItem,
            this.sortByFromToolStripMenuItemAscending,
            this.sortByFromToolStripMenuItemDescending,
            this.sortByFlagAscendingToolStripMenuItem,
            this.sortByFlagDescendingToolStripMenuItem,
            this.sortBySizeAscendingToolStripMenuItem,
            this.sortBySizeDescendingToolStripMenuItem});
            this.contextMenuStripGrid.Name = "contextMenuStripGrid";
            this.contextMenuStripGrid.ShowCheckMargin = true;
            resources.ApplyResources(this.contextMenuStripGrid, "contextMenuStripGrid");
            // 
            // toolStripMenuItemOpen
            // 
            resources.ApplyResources(this.toolStripMenuItemOpen, "toolStripMenuItemOpen");
            this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
            this.toolStripMenuItemOpen.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItemPrint
            // 
            this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
            resources.ApplyResources(this.toolStripMenuItemPrint, "toolStripMenuItemPrint");
            this.toolStripMenuItemPrint.Click += new System.EventHandler(this.toolStripMenuItemPrint_Click);
            // 
            // toolStripMenuItemReplay
            // 
            this.toolStripMenuItemReplay.Name = "toolStripMenuItemReplay";
            resources.ApplyResources(this.toolStripMenuItemReplay, "toolStripMenuItemReplay");
            this.toolStripMenuItemReplay.Click += new System.EventHandler(this.toolStripMenuItemReplay_Click);
            // 
            // toolStripMenuItemReplayAll
            // 
            this.toolStripMenuItemReplayAll.Name = "toolStripMenuItemReplayAll";
            resources.ApplyResources(this.toolStripMenuItemReplayAll, "toolStripMenuItemReplayAll");
            this.toolStripMenuItemReplayAll.Click += new System.EventHandler(this.toolStripMenuItemReplayAll_Click);
            // 
            // toolStripMenuItemForward
            // 
            this.toolStripMenuItemForward.Name = "toolStripMenuItemForward";
            resources.ApplyResources(this.toolStripMenuItemForward, "toolStripMenuItemForward");
            this.toolStripMenuItemForward.Click += new System.EventHandler(this.toolStripMenuItemForward_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // toolStripMenuItemDeleteDb
            // 
            this.toolStripMenuItemDeleteDb.Name = "toolStripMenuItemDeleteDb";
            resources.ApplyResources(this.toolStripMenuItemDeleteDb, "toolStripMenuItemDeleteDb");
            this.toolStripMenuItemDeleteDb.Click += new System.EventHandler(this.toolStripMenuItemDeleteDb_Click);
            // 
            // toolStripMenuItemSpam
            // 
            this.toolStripMenuItemSpam.Name = "toolStripMenuItemSpam";
            resources.ApplyResources(this.toolStripMenuItemSpam, "toolStripMenuItemSpam");
            this.toolStripMenuItemSpam.Click += new System.EventHandler(this.toolStripMenuItemSpam_Click);
            // 
            // toolStripMenuItemUnread
            // 
            this.toolStripMenuItemUnread.Name = "toolStripMenuItemUnread";
            resources.ApplyResources(this.toolStripMenuItemUnread, "toolStripMenuItemUnread");
            this.toolStripMenuItemUnread.Click += new System.EventHandler(this.toolStripMenuItemUnread_Click);
            // 
            // toolStripMenuItemRead
            // 
            this.toolStripMenuItemRead.Name = "toolStripMenuItemRead";
            resources.ApplyResources(this.toolStripMenuItemRead, "toolStripMenuItemRead");
            this.toolStripMenuItemRead.Click += new System.EventHandler(this.toolStripMenuItemRead_Click);
            // 
            // toolStripMenuItemStar
            // 
            this.toolStripMenuItemStar.Name = "toolStripMenuItemStar";
            resources.ApplyResources(this.toolStripMenuItemStar, "toolStripMenuItemStar");
            this.toolStripMenuItemStar.Click += new System.EventHandler(this.toolStripMenuItemStar_Click);
            // 
            // toolStripMenuItemUnstar
            // 
            this.toolStripMenuItemUnstar.Name = "toolStripMenuItemUnstar";
            resources.ApplyResources(this.toolStripMenuItemUnstar, "toolStripMenuItemUnstar");
            this.toolStripMenuItemUnstar.Click += new System.EventHandler(this.toolStripMenuItemUnstar_Click);
            // 
            // toolStripMenuItemMessageSource
            // 
            this.toolStripMenuItemMessageSource.Name = "toolStripMenuItemMessageSource";
            resources.ApplyResources(this.toolStripMenuItemMessageSource, "toolStripMenuItemMessageSource");
            this.toolStripMenuItemMessageSource.Click += new System.EventHandler(this.toolStripMenuItemMessageSource_Click);
            // 
            // toolStripMenuItemOldMessages
            // 
            this.toolStripMenuItemOldMessages.Name = "toolStripMenuItemOldMessages";
            resources.ApplyResources(this.toolStripMenuItemOldMessages, "toolStripMenuItemOldMessages");
            this.toolStripMenuItemOldMessages.Click += new System.EventHandler(this.toolStripMenuItemOldMessages_Click);
            // 
            // toolStripSeparatorUnread
            // 
            this.toolStripSeparatorUnread.Name = "toolStripSeparatorUnread";
            resources.ApplyResources(this.toolStripSeparatorUnread, "toolStripSeparatorUnread");
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.toolStripTextBox1, "toolStripTextBox1");
            this.toolStripTextBox1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.ReadOnly = true;
            this.toolStripTextBox1.Click += new System.EventHandler(this.toolStripTextBox1_Click);
            // 
            // sortByDateAscendingToolStripMenuItem
            // 
            this.sortByDateAscendingToolStripMenuItem.Name = "sortByDateAscendingToolStripMenuItem";
            resources.ApplyResources(this.sortByDateAscendingToolStripMenuItem, "sortByDateAscendingToolStripMenuItem");
            this.sortByDateAscendingToolStripMenuItem.Click += new System.EventHandler(this.sortByDateAscendingToolStripMenuItem_Click);
            // 
            // sortByDateDescendingToolStripMenuItem
            // 
            this.sortByDateDescendingToolStripMenuItem.Name = "sortByDateDescendingToolStripMenuItem";
            resources.ApplyResources(this.sortByDateDescendingToolStripMenuItem, "sortByDateDescendingToolStripMenuItem");
            this.sortByDateDescendingToolStripMenuItem.Click += new System.EventHandler(this.sortByDateDescendingToolStripMenuItem_Click);
            // 
            // sortBySubjectAscendingToolStripMenuItem
            // 
            this.sortBySubjectAscendingToolStripMenuItem.Name = "sortBySubjectAscendingToolStripMenuItem";
            resources.ApplyResources(this.sortBySubjectAscendingToolStripMenuItem, "sortBySubjectAscendingToolStripMenuItem");
            this.sortBySubjectAscendingToolStripMenuItem.Click += new System.EventHandler(this.sortBySubjectAscendingToolStripMenuItem_Click);
            // 
            // sortBySubjectDescendingToolStripMenuItem
            // 
            this.sortBySubjectDescendingToolStripMenuItem.Name = "sortBySubjectDescendingToolStripMenuItem";
            resources.ApplyResources(this.sortBySubjectDescendingToolStripMenuItem, "sortBySubjectDescendingToolStripMenuItem");
            this.sortBySubjectDescendingToolStripMenuItem.Click += new System.EventHandler(this.sortBySubjectDescendingToolStripMenuItem_Click);
            // 
            // sortByFromToolStripMenuItemAscending
            // 
            this.sortByFromToolStripMenuItemAscending.CheckOnClick = true;
            this.sortByFromToolStripMenuItemAscending.Name = "sortByFromToolStripMenuItemAscending";
            resources.ApplyResources(this.sortByFromToolStripMenuItemAscending, "sortByFromToolStripMenuItemAscending");
            this.sortByFromToolStripMenuItemAscending.CheckedChanged += new System.EventHandler(this.sortByFromToolStripMenuItem_CheckedChanged);
            this.sortByFromToolStripMenuItemAscending.Click += new System.EventHandler(this.sortByFromToolStripMenuItem_Click);
            // 
            // sortByFromToolStripMenuItemDescending
            // 
            this.sortByFromToolStripMenuItemDescending.CheckOnClick = true;
            this.sortByFromToolStripMenuItemDescending.Name = "sortByFromToolStripMenuItemDescending";
            resources.ApplyResources(this.sortByFromToolStripMenuItemDescending, "sortByFromToolStripMenuItemDescending");
            this.sortByFromToolStripMenuItemDescending.CheckedChanged += new System.EventHandler(this.sortByToToolStripMenuItem_CheckedChanged);
            this.sortByFromToolStripMenuItemDescending.Click += new System.EventHandler(this.sortByToToolStripMenuItem_Click);
            // 
            // sortByFlagAscendingToolStripMenuItem
            // 
            this.sortByFlagAscendingToolStripMenuItem.Name = "sortByFlagAscendingToolStripMenuItem";
            resources.ApplyResources(this.sortByFlagAscendingToolStripMenuItem, "sortByFlagAscendingToolStripMenuItem");
            this.sortByFlagAscendingToolStripMenuItem.Click += new System.EventHandler(this.sortByFlagAscendingToolStripMenuItem_Click);
            // 
            // sortByFlagDescendingToolStripMenuItem
            // 
            this.sortByFlagDescendingToolStripMenuItem.Name = "sortByFlagDescendingToolStripMenuItem";
            resources.ApplyResources(this.sortByFlagDescendingToolStripMenuItem, "sortByFlagDescendingToolStripMenuItem");
            this.sortByFlagDescendingToolStripMenuItem.Click += new System.EventHandler(this.sortByFlagDescendingToolStripMenuItem_Click);
            // 
            // sortBySizeAscendingToolStripMenuItem
            // 
            this.sortBySizeAscendingToolStripMenuItem.Name = "sortBySizeAscendingToolStripMenuItem";
            resources.ApplyResources(this.sortBySizeAscendingToolStripMenuItem, "sortBySizeAscendingToolStripMenuItem");
            this.sortBySizeAscendingToolStripMenuItem.Click += new System.EventHandler(this.sortBySizeAscendingToolStripMenuItem_Click);
            // 
            // sortBySizeDescendingToolStripMenuItem
            // 
            this.sortBySizeDescendingToolStripMenuItem.Name = "sortBySizeDescendingToolStripMenuItem";
            resources.ApplyResources(this.sortBySizeDescendingToolStripMenuItem, "sortBySizeDescendingToolStripMenuItem");
            this.sortBySizeDescendingToolStripMenuItem.Click += new System.EventHandler(this.sortBySizeDescendingToolStripMenuItem_Click);
            // 
            // bindingSourceMessages
            // 
            this.bindingSourceMessages.DataMember = "T_Messages";
            this.bindingSourceMessages.CurrentChanged += new System.EventHandler(this.bindingSourceMessages_CurrentChanged);
            this.bindingSourceMessages.PositionChanged += new System.EventHandler(this.bindingSourceMessages_PositionChanged);
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.comboBoxMark);
            this.panelSearch.Controls.Add(this.checkBoxAll);
            this.panelSearch.Controls.Add(this.buttonSort);
            this.panelSearch.Controls.Add(this.buttonSearch);
            this.panelSearch.Controls.Add(this.checkBoxFullText);
            this.panelSearch.Controls.Add(this.textBoxSearch);
            this.panelSearch.Controls.Add(this.labelSearchIn);
            resources.ApplyResources(this.panelSearch, "panelSearch");
            this.panelSearch.Name = "panelSearch";
            // 
            // comboBoxMark
            // 
            this.comboBoxMark.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxMark.DropDownHeight = 140;
            this.comboBoxMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMark, "comboBoxMark");
            this.comboBoxMark.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.comboBoxMark.FormattingEnabled = true;
            this.comboBoxMark.Items.AddRange(new object[] {
            resources.GetString("comboBoxMark.Items"),
            resources.GetString("comboBoxMark.Items1"),
            resources.GetString("comboBoxMark.Items2"),
            resources.GetString("comboBoxMark.Items3"),
            resources.GetString("comboBoxMark.Items4"),
            resources.GetString("comboBoxMark.Items5"),
            resources.GetString("comboBoxMark.Items6"),
            resources.GetString("comboBoxMark.Items7"),
            resources.GetString("comboBoxMark.Items8")});
            this.comboBoxMark.Name = "comboBoxMark";
            this.comboBoxMark.SelectedIndexChanged += new System.EventHandler(this.comboBoxMark_SelectedIndexChanged);
            // 
            // checkBoxAll
            // 
            resources.ApplyResources(this.checkBoxAll, "checkBoxAll");
            this.checkBoxAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.checkBoxAll.Name = "checkBoxAll";
            this.toolTip.SetToolTip(this.checkBoxAll, resources.GetString("checkBoxAll.ToolTip"));
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new System.EventHandler(this.checkBoxAll_CheckedChanged);
            // 
            // buttonSort
            // 
            this.buttonSort.ContextMenuStrip = this.contextMenuStripGrid;
            this.buttonSort.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonSort, "buttonSort");
            this.buttonSort.Name = "buttonSort";
            this.toolTip.SetToolTip(this.buttonSort, resources.GetString("buttonSort.ToolTip"));
            this.buttonSort.UseVisualStyleBackColor = true;
            this.buttonSort.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Name = "buttonSearch";
            this.toolTip.SetToolTip(this.buttonSearch, resources.GetString("buttonSearch.ToolTip"));
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // checkBoxFullText
            // 
            resources.ApplyResources(this.checkBoxFullText, "checkBoxFullText");
            this.checkBoxFullText.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.checkBoxFullText.Name = "checkBoxFullText";
            this.toolTip.SetToolTip(this.checkBoxFullText, resources.GetString("checkBoxFullText.ToolTip"));
            this.checkBoxFullText.UseVisualStyleBackColor = true;
            this.checkBoxFullText.CheckedChanged += new System.EventHandler(this.checkBoxFullText_CheckedChanged);
            // 
            // textBoxSearch
            // 
            resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
            this.textBoxSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyDown);
            // 
            // labelSearchIn
            // 
            this.labelSearchIn.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.labelSearchIn, "labelSearchIn");
            this.labelSearchIn.Name = "labelSearchIn";
            // 
            // panelSenior
            // 
            this.panelSenior.Controls.Add(this.toolStripSenior);
            resources.ApplyResources(this.panelSenior, "panelSenior");
            this.panelSenior.Name = "panelSenior";
            // 
            // toolStripSenior
            // 
            resources.ApplyResources(this.toolStripSenior, "toolStripSenior");
            this.toolStripSenior.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSenior.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrevMessage,
            this.toolStripButtonNextMessage,
            this.toolStripButtonPrevUnread,
            this.toolStripButtonNextUnread,
            this.toolStripButtonPrevStared,
            this.toolStripButtonNextStared});
            this.toolStripSenior.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripSenior.Name = "toolStripSenior";
            this.toolStripSenior.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripSenior.ItemAdded += new System.Windows.Forms.ToolStripItemEventHandler(this.toolStripSenior_ItemAdded);
            // 
            // toolStripButtonPrevMessage
            // 
            resources.ApplyResources(this.toolStripButtonPrevMessage, "toolStripButtonPrevMessage");
            this.toolStripButtonPrevMessage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrevMessage.Image = global::EasyEmailClient.Properties.Resources._112_UpArrowLong_Blue_32x32_72;
            this.toolStripButtonPrevMessage.Name = "toolStripButtonPrevMessage";
            this.toolStripButtonPrevMessage.Click += new System.EventHandler(this.toolStripButtonPrevMessage_Click);
            // 
            // toolStripButtonNextMessage
            // 
            resources.ApplyResources(this.toolStripButtonNextMessage, "toolStripButtonNextMessage");
            this.toolStripButtonNextMessage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonNextMessage.Image = global::EasyEmailClient.Properties.Resources._112_DownArrowLong_Blue_32x32_72;
            this.toolStripButtonNextMessage.Name = "toolStripButtonNextMessage";
            this.toolStripButtonNextMessage.Click += new System.EventHandler(this.toolStripButtonNextMessage_Click);
            // 
            // toolStripButtonPrevUnread
            // 
            resources.ApplyResources(this.toolStripButtonPrevUnread, "toolStripButtonPrevUnread");
            this.toolStripButtonPrevUnread.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrevUnread.Image = global::EasyEmailClient.Properties.Resources._112_UpArrowLong_Grey_32x32_72_u;
            this.toolStripButtonPrevUnread.Name = "toolStripButtonPrevUnread";
            this.toolStripButtonPrevUnread.Click += new System.EventHandler(this.toolStripButtonPrevUnread_Click);
            this.toolStripButtonPrevUnread.TextChanged += new System.EventHandler(this.toolStripButtonPrevUnread_TextChanged);
            // 
            // toolStripButtonNextUnread
            // 
            resources.ApplyResources(this.toolStripButtonNextUnread, "toolStripButtonNextUnread");
            this.toolStripButtonNextUnread.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonNextUnread.Image = global::EasyEmailClient.Properties.Resources._112_DownArrowLong_Grey_32x32_72_u2;
            this.toolStripButtonNextUnread.Name = "toolStripButtonNextUnread";
            this.toolStripButtonNextUnread.Click += new System.EventHandler(this.toolStripButtonNextUnread_Click);
            // 
            // toolStripButtonPrevStared
            // 
            resources.ApplyResources(this.toolStripButtonPrevStared, "toolStripButtonPrevStared");
            this.toolStripButtonPrevStared.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrevStared.Image = global::EasyEmailClient.Properties.Resources._112_UpArrowLong_Grey_32x32_72_Start;
            this.toolStripButtonPrevStared.Name = "toolStripButtonPrevStared";
            this.toolStripButtonPrevStared.Click += new System.EventHandler(this.toolStripButtonPrevStared_Click);
            // 
            // toolStripButtonNextStared
            // 
            resources.ApplyResources(this.toolStripButtonNextStared, "toolStripButtonNextStared");
            this.toolStripButtonNextStared.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonNextStared.Image = global::EasyEmailClient.Properties.Resources._112_DownArrowLong_Grey_32x32_72_Star;
            this.toolStripButtonNextStared.Name = "toolStripButtonNextStared";
            this.toolStripButtonNextStared.Click += new System.EventHandler(this.toolStripButtonNextStared_Click);
            // 
            // panelBodyMain
            // 
            this.panelBodyMain.Controls.Add(this.panelBody);
            resources.ApplyResources(this.panelBodyMain, "panelBodyMain");
            this.panelBodyMain.Name = "panelBodyMain";
            this.panelBodyMain.Click += new System.EventHandler(this.panelBodyMain_Click);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.linkLabelLicenseExpired);
            this.panelBody.Controls.Add(this.panelWebBrowser);
            this.panelBody.Controls.Add(this.flowLayoutPanelBlocked);
            this.panelBody.Controls.Add(this.flowLayoutPanelDetail);
            this.panelBody.Controls.Add(this.panelSubject);
            resources.ApplyResources(this.panelBody, "panelBody");
            this.panelBody.Name = "panelBody";
            this.panelBody.Click += new System.EventHandler(this.panelBody_Click);
            // 
            // linkLabelLicenseExpired
            // 
            resources.ApplyResources(this.linkLabelLicenseExpired, "linkLabelLicenseExpired");
            this.linkLabelLicenseExpired.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.linkLabelLicenseExpired.Name = "linkLabelLicenseExpired";
            this.linkLabelLicenseExpired.TabStop = true;
            this.linkLabelLicenseExpired.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLicenseExpired_LinkClicked);
            // 
            // panelWebBrowser
            // 
            this.panelWebBrowser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelWebBrowser.Controls.Add(this.c_HtmlEditor);
            this.panelWebBrowser.Controls.Add(this.panelTextMessage);
            this.panelWebBrowser.Controls.Add(this.c_AttachmentPanelButtons);
            resources.ApplyResources(this.panelWebBrowser, "panelWebBrowser");
            this.panelWebBrowser.Name = "panelWebBrowser";
            this.panelWebBrowser.Click += new System.EventHandler(this.panelWebBrowser_Click);
            // 
            // c_HtmlEditor
            // 
            resources.ApplyResources(this.c_HtmlEditor, "c_HtmlEditor");
            this.c_HtmlEditor.EnableFocus = true;
            this.c_HtmlEditor.Name = "c_HtmlEditor";
            this.c_HtmlEditor.NewLineBr = true;
            this.c_HtmlEditor.ReadOnly = true;
            this.c_HtmlEditor.SelectedText = null;
            this.c_HtmlEditor.TextHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<HTML><HEAD></HEAD" +
                ">\r\n<BODY></BODY></HTML>\r\n";
            this.c_HtmlEditor.ToolbarBackColor = System.Drawing.SystemColors.Control;
            this.c_HtmlEditor.Updated = false;
            this.c_HtmlEditor.WebBrowserBorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_HtmlEditor.DocumentCompleted += new System.EventHandler(this.c_HtmlEditor_DocumentCompleted);
            this.c_HtmlEditor.Click += new System.EventHandler(this.c_HtmlEditor_Click);
            this.c_HtmlEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_HtmlEditor_KeyDown);
            this.c_HtmlEditor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.c_HtmlEditor_MouseClick);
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
            this.richTextBoxMessage.ContextMenuStrip = this.contextMenuStripRichEdit;
            resources.ApplyResources(this.richTextBoxMessage, "richTextBoxMessage");
            this.richTextBoxMessage.Name = "richTextBoxMessage";
            this.richTextBoxMessage.ReadOnly = true;
            this.richTextBoxMessage.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBoxMessage_LinkClicked);
            // 
            // contextMenuStripRichEdit
            // 
            this.contextMenuStripRichEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRichEditClipboard,
            this.toolStripMenuItemRichEditPrint});
            this.contextMenuStripRichEdit.Name = "contextMenuStripClipboard";
            resources.ApplyResources(this.contextMenuStripRichEdit, "contextMenuStripRichEdit");
            this.contextMenuStripRichEdit.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripRichEdit_Opening);
            // 
            // toolStripMenuItemRichEditClipboard
            // 
            this.toolStripMenuItemRichEditClipboard.Name = "toolStripMenuItemRichEditClipboard";
            resources.ApplyResources(this.toolStripMenuItemRichEditClipboard, "toolStripMenuItemRichEditClipboard");
            this.toolStripMenuItemRichEditClipboard.Click += new System.EventHandler(this.toolStripMenuItemRichEditClipboard_Click);
            // 
            // toolStripMenuItemRichEditPrint
            // 
            this.toolStripMenuItemRichEditPrint.Name = "toolStripMenuItemRichEditPrint";
            resources.ApplyResources(this.toolStripMenuItemRichEditPrint, "toolStripMenuItemRichEditPrint");
            this.toolStripMenuItemRichEditPrint.Click += new System.EventHandler(this.toolStripMenuItemRichEditPrint_Click);
            // 
            // c_AttachmentPanelButtons
            // 
            resources.ApplyResources(this.c_AttachmentPanelButtons, "c_AttachmentPanelButtons");
            this.c_AttachmentPanelButtons.Name = "c_AttachmentPanelButtons";
            this.c_AttachmentPanelButtons.Preview = true;
            this.c_AttachmentPanelButtons.ReadOnly = true;
            this.c_AttachmentPanelButtons.BeforeSave += new EasyEmailClassLibrary.C_AttachmentPanelButtons.BeforeSaveEventHandler(this.c_AttachmentPanelButtons_BeforeSave);
            this.c_AttachmentPanelButtons.BeforeShow += new EasyEmailClassLibrary.C_AttachmentsPanel.BeforeShowEventHandler(this.c_AttachmentPanelButtons_BeforeShow);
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
            this.flowLayoutPanelDetail.SizeChanged += new System.EventHandler(this.flowLayoutPanelDetail_SizeChanged);
            // 
            // labelFromTitle
            // 
            resources.ApplyResources(this.labelFromTitle, "labelFromTitle");
            this.labelFromTitle.Name = "labelFromTitle";
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.ContextMenuStrip = this.contextMenuStripClipboard;
            this.labelFrom.Name = "labelFrom";
            // 
            // contextMenuStripClipboard
            // 
            this.contextMenuStripClipboard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardToolStripMenuItem});
            this.contextMenuStripClipboard.Name = "contextMenuStripClipboard";
            resources.ApplyResources(this.contextMenuStripClipboard, "contextMenuStripClipboard");
            this.contextMenuStripClipboard.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLabel_Opening);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            resources.ApplyResources(this.copyToClipboardToolStripMenuItem, "copyToClipboardToolStripMenuItem");
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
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
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.ContextMenuStrip = this.contextMenuStripClipboard;
            this.labelDate.Name = "labelDate";
            // 
            // labelToDescription
            // 
            resources.ApplyResources(this.labelToDescription, "labelToDescription");
            this.labelToDescription.Name = "labelToDescription";
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.ContextMenuStrip = this.contextMenuStripClipboard;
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
            resources.ApplyResources(this.labelCc, "labelCc");
            this.labelCc.ContextMenuStrip = this.contextMenuStripClipboard;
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
            resources.ApplyResources(this.labelBcc, "labelBcc");
            this.labelBcc.ContextMenuStrip = this.contextMenuStripClipboard;
            this.labelBcc.Name = "labelBcc";
            // 
            // labelEmpty
            // 
            this.labelEmpty.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.labelEmpty, "labelEmpty");
            this.labelEmpty.Name = "labelEmpty";
            // 
            // panelSubject
            // 
            resources.ApplyResources(this.panelSubject, "panelSubject");
            this.panelSubject.Controls.Add(this.flowLayoutPanelSubject);
            this.panelSubject.Controls.Add(this.panelButtonOpen);
            this.panelSubject.Name = "panelSubject";
            // 
            // flowLayoutPanelSubject
            // 
            resources.ApplyResources(this.flowLayoutPanelSubject, "flowLayoutPanelSubject");
            this.flowLayoutPanelSubject.Controls.Add(this.labelSubject);
            this.flowLayoutPanelSubject.Controls.Add(this.labelEmptySubject);
            this.flowLayoutPanelSubject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.flowLayoutPanelSubject.Name = "flowLayoutPanelSubject";
            this.flowLayoutPanelSubject.SizeChanged += new System.EventHandler(this.flowLayoutPanelSubject_SizeChanged);
            this.flowLayoutPanelSubject.Resize += new System.EventHandler(this.flowLayoutPanelSubject_Resize);
            // 
            // labelSubject
            // 
            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.flowLayoutPanelSubject.SetFlowBreak(this.labelSubject, true);
            this.labelSubject.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.labelSubject.LinkColor = System.Drawing.SystemColors.MenuHighlight;
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelSubject_LinkClicked);
            this.labelSubject.TextChanged += new System.EventHandler(this.labelSubject_TextChanged);
            // 
            // labelEmptySubject
            // 
            this.labelEmptySubject.ContextMenuStrip = this.contextMenuStripClipboard;
            resources.ApplyResources(this.labelEmptySubject, "labelEmptySubject");
            this.labelEmptySubject.Name = "labelEmptySubject";
            // 
            // panelButtonOpen
            // 
            resources.ApplyResources(this.panelButtonOpen, "panelButtonOpen");
            this.panelButtonOpen.Controls.Add(this.buttonOpen);
            this.panelButtonOpen.Name = "panelButtonOpen";
            // 
            // buttonOpen
            // 
            this.buttonOpen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOpen.FlatAppearance.BorderSize = 0;
            this.buttonOpen.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonOpen.Image = global::EasyEmailClient.Properties.Resources.eps_open_largeHS;
            this.buttonOpen.Name = "buttonOpen";
            this.toolTip.SetToolTip(this.buttonOpen, resources.GetString("buttonOpen.ToolTip"));
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // PanelNoMessages
            // 
            this.PanelNoMessages.Controls.Add(this.linkLabelNoMessages);
            this.PanelNoMessages.Controls.Add(this.LabelNoMessages);
            resources.ApplyResources(this.PanelNoMessages, "PanelNoMessages");
            this.PanelNoMessages.ForeColor = System.Drawing.Color.Gray;
            this.PanelNoMessages.Name = "PanelNoMessages";
            // 
            // linkLabelNoMessages
            // 
            resources.ApplyResources(this.linkLabelNoMessages, "linkLabelNoMessages");
            this.linkLabelNoMessages.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.linkLabelNoMessages.Name = "linkLabelNoMessages";
            this.linkLabelNoMessages.TabStop = true;
            this.linkLabelNoMessages.UseCompatibleTextRendering = true;
            this.linkLabelNoMessages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelNoMessages_LinkClicked);
            // 
            // LabelNoMessages
            // 
            resources.ApplyResources(this.LabelNoMessages, "LabelNoMessages");
            this.LabelNoMessages.Name = "LabelNoMessages";
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.toolStripRight);
            this.panelTop.Controls.Add(this.toolStripMain);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // toolStripRight
            // 
            resources.ApplyResources(this.toolStripRight, "toolStripRight");
            this.toolStripRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripRight.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClose});
            this.toolStripRight.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripRight.Name = "toolStripRight";
            // 
            // toolStripButtonClose
            // 
            this.toolStripButtonClose.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonClose, "toolStripButtonClose");
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNewMessage,
            this.toolStripButtonRefresh,
            this.toolStripSeparator4,
            this.toolStripButtonSpam,
            this.toolStripDropDownButtonMove,
            this.toolStripDropDownButtonCopy,
            this.toolStripButtonDelete,
            this.toolStripSeparator3,
            this.toolStripButtonReplay,
            this.toolStripButtonReplayAll,
            this.toolStripButtonForward,
            this.toolStripSeparator1,
            this.toolStripButtonUnread,
            this.toolStripButtonRead,
            this.toolStripButtonStar,
            this.toolStripButtonUnstar,
            this.toolStripSeparator2,
            this.toolStripButtonPrint});
            this.toolStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripMain.Name = "toolStripMain";
            // 
            // toolStripButtonNewMessage
            // 
            this.toolStripButtonNewMessage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonNewMessage, "toolStripButtonNewMessage");
            this.toolStripButtonNewMessage.Name = "toolStripButtonNewMessage";
            this.toolStripButtonNewMessage.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonRefresh, "toolStripButtonRefresh");
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripButtonSpam
            // 
            this.toolStripButtonSpam.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonSpam.Image = global::EasyEmailClient.Properties.Resources._109_AllAnnotations_donotenter;
            resources.ApplyResources(this.toolStripButtonSpam, "toolStripButtonSpam");
            this.toolStripButtonSpam.Name = "toolStripButtonSpam";
            this.toolStripButtonSpam.Click += new System.EventHandler(this.toolStripButton1_Click);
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
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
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
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButtonUnread
            // 
            this.toolStripButtonUnread.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonUnread, "toolStripButtonUnread");
            this.toolStripButtonUnread.Name = "toolStripButtonUnread";
            this.toolStripButtonUnread.Click += new System.EventHandler(this.toolStripButtonUnread_Click);
            // 
            // toolStripButtonRead
            // 
            this.toolStripButtonRead.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonRead, "toolStripButtonRead");
            this.toolStripButtonRead.Name = "toolStripButtonRead";
            this.toolStripButtonRead.Click += new System.EventHandler(this.toolStripButtonRead_Click);
            // 
            // toolStripButtonStar
            // 
            this.toolStripButtonStar.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonStar, "toolStripButtonStar");
            this.toolStripButtonStar.Name = "toolStripButtonStar";
            this.toolStripButtonStar.Click += new System.EventHandler(this.toolStripButtonStar_Click);
            // 
            // toolStripButtonUnstar
            // 
            this.toolStripButtonUnstar.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonUnstar, "toolStripButtonUnstar");
            this.toolStripButtonUnstar.Name = "toolStripButtonUnstar";
            this.toolStripButtonUnstar.Click += new System.EventHandler(this.toolStripButtonUnstar_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrint.Image = global::EasyEmailClient.Properties.Resources.PrintArea;
            resources.ApplyResources(this.toolStripButtonPrint, "toolStripButtonPrint");
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButtonPrint_Click);
            // 
            // imageListBuddies
            // 
            this.imageListBuddies.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBuddies.ImageStream")));
            this.imageListBuddies.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListBuddies.Images.SetKeyName(0, "1236132087xeHtlT.jpg");
            this.imageListBuddies.Images.SetKeyName(1, "1241442271gHXWi9.jpg (400×392) - Google Chrome 8. 6. 2011 204341-2.jpg");
            this.imageListBuddies.Images.SetKeyName(2, "1241442271gHXWi9.jpg (400×392) - Google Chrome 8. 6. 2011 204341-4.jpg");
            this.imageListBuddies.Images.SetKeyName(3, "1241442271gHXWi9.jpg (400×392) - Google Chrome 8. 6. 2011 204341-7.jpg");
            // 
            // backgroundWorkerAttachment
            // 
            this.backgroundWorkerAttachment.WorkerSupportsCancellation = true;
            this.backgroundWorkerAttachment.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAttachment_DoWork);
            this.backgroundWorkerAttachment.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAttachment_RunWorkerCompleted);
            // 
            // timerSearch
            // 
            this.timerSearch.Tick += new System.EventHandler(this.timerSearch_Tick);
            // 
            // backgroundWorkerSearch
            // 
            this.backgroundWorkerSearch.WorkerReportsProgress = true;
            this.backgroundWorkerSearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSearch_DoWork);
            this.backgroundWorkerSearch.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerSearch_ProgressChanged);
            this.backgroundWorkerSearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSearch_RunWorkerCompleted);
            // 
            // timerAttachments
            // 
            this.timerAttachments.Tick += new System.EventHandler(this.timerAttachments_Tick);
            // 
            // backgroundWorkerMessages
            // 
            this.backgroundWorkerMessages.WorkerReportsProgress = true;
            this.backgroundWorkerMessages.WorkerSupportsCancellation = true;
            this.backgroundWorkerMessages.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerMessages_DoWork);
            this.backgroundWorkerMessages.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerMessages_ProgressChanged);
            this.backgroundWorkerMessages.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerMessages_RunWorkerCompleted);
            // 
            // timerMessages
            // 
            this.timerMessages.Tick += new System.EventHandler(this.timerMessages_Tick);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCounts,
            this.toolStripStatusLabelFolder,
            this.toolStripStatusLabelSize,
            this.toolStripStatusLabel,
            this.toolStripStatusLabelSynchro,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabelAntispam,
            this.toolStripProgressBar,
            this.toolStripProgressBarSearch,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabelError});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Paint += new System.Windows.Forms.PaintEventHandler(this.statusStrip_Paint);
            // 
            // toolStripStatusLabelCounts
            // 
            this.toolStripStatusLabelCounts.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabelCounts.Name = "toolStripStatusLabelCounts";
            resources.ApplyResources(this.toolStripStatusLabelCounts, "toolStripStatusLabelCounts");
            // 
            // toolStripStatusLabelFolder
            // 
            this.toolStripStatusLabelFolder.Name = "toolStripStatusLabelFolder";
            resources.ApplyResources(this.toolStripStatusLabelFolder, "toolStripStatusLabelFolder");
            // 
            // toolStripStatusLabelSize
            // 
            this.toolStripStatusLabelSize.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabelSize.Name = "toolStripStatusLabelSize";
            resources.ApplyResources(this.toolStripStatusLabelSize, "toolStripStatusLabelSize");
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // toolStripStatusLabelSynchro
            // 
            this.toolStripStatusLabelSynchro.ForeColor = System.Drawing.Color.DarkGreen;
            this.toolStripStatusLabelSynchro.Name = "toolStripStatusLabelSynchro";
            resources.ApplyResources(this.toolStripStatusLabelSynchro, "toolStripStatusLabelSynchro");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // toolStripStatusLabelAntispam
            // 
            this.toolStripStatusLabelAntispam.ActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripStatusLabelAntispam.IsLink = true;
            this.toolStripStatusLabelAntispam.LinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripStatusLabelAntispam.LinkVisited = true;
            this.toolStripStatusLabelAntispam.Name = "toolStripStatusLabelAntispam";
            resources.ApplyResources(this.toolStripStatusLabelAntispam, "toolStripStatusLabelAntispam");
            this.toolStripStatusLabelAntispam.VisitedLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripStatusLabelAntispam.Click += new System.EventHandler(this.toolStripStatusLabelAntispam_Click);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Step = 1;
            // 
            // toolStripProgressBarSearch
            // 
            this.toolStripProgressBarSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBarSearch.Name = "toolStripProgressBarSearch";
            resources.ApplyResources(this.toolStripProgressBarSearch, "toolStripProgressBarSearch");
            this.toolStripProgressBarSearch.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // toolStripStatusLabelError
            // 
            this.toolStripStatusLabelError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.toolStripStatusLabelError.Name = "toolStripStatusLabelError";
            resources.ApplyResources(this.toolStripStatusLabelError, "toolStripStatusLabelError");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "OpenEnvelope16.png");
            this.imageList.Images.SetKeyName(1, "OpenEnvelopeStar16.png");
            this.imageList.Images.SetKeyName(2, "CloseEnvelope16.png");
            this.imageList.Images.SetKeyName(3, "CloseEnvelopeStar16.png");
            this.imageList.Images.SetKeyName(4, "Star16.png");
            // 
            // timerRead
            // 
            this.timerRead.Interval = 3000;
            this.timerRead.Tick += new System.EventHandler(this.timerRead_Tick);
            // 
            // imageListAttachment
            // 
            this.imageListAttachment.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAttachment.ImageStream")));
            this.imageListAttachment.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAttachment.Images.SetKeyName(0, "Attachment.png");
            // 
            // timerShowAccountStatus
            // 
            this.timerShowAccountStatus.Interval = 500;
            this.timerShowAccountStatus.Tick += new System.EventHandler(this.timerShowAccountStatus_Tick);
            // 
            // timerAttachmentsDequeue
            // 
            this.timerAttachmentsDequeue.Interval = 5;
            this.timerAttachmentsDequeue.Tick += new System.EventHandler(this.timerAttachmentsDequeue_Tick);
            // 
            // timerShowMessageDetails
            // 
            this.timerShowMessageDetails.Interval = 250;
            this.timerShowMessageDetails.Tick += new System.EventHandler(this.timerShowMessageDetails_Tick);
            // 
            // FormMessages
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.statusStrip);
            this.KeyPreview = true;
            this.Name = "FormMessages";
            this.Activated += new System.EventHandler(this.FormMessages_Activated);
            this.Deactivate += new System.EventHandler(this.FormMessages_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMessages_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMessages_FormClosed);
            this.Load += new System.EventHandler(this.FormMessages_Load);
            this.Shown += new System.EventHandler(this.FormMessages_Shown);
            this.CursorChanged += new System.EventHandler(this.FormMessages_CursorChanged);
            this.SizeChanged += new System.EventHandler(this.FormMessages_SizeChanged);
            this.Enter += new System.EventHandler(this.FormMessages_Enter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMessages_KeyDown);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.panelFolders.ResumeLayout(false);
            this.contextMenuStripFolders.ResumeLayout(false);
            this.panelBuddy.ResumeLayout(false);
            this.splitContainerMessages.Panel1.ResumeLayout(false);
            this.splitContainerMessages.Panel2.ResumeLayout(false);
            this.splitContainerMessages.ResumeLayout(false);
            this.panelMessages.ResumeLayout(false);
            this.splitContainerGrid.Panel1.ResumeLayout(false);
            this.splitContainerGrid.Panel2.ResumeLayout(false);
            this.splitContainerGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessages)).EndInit();
            this.contextMenuStripGrid.ResumeLayout(false);
            this.contextMenuStripGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMessages)).EndInit();
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.panelSenior.ResumeLayout(false);
            this.toolStripSenior.ResumeLayout(false);
            this.toolStripSenior.PerformLayout();
            this.panelBodyMain.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.panelWebBrowser.ResumeLayout(false);
            this.panelTextMessage.ResumeLayout(false);
            this.contextMenuStripRichEdit.ResumeLayout(false);
            this.flowLayoutPanelBlocked.ResumeLayout(false);
            this.flowLayoutPanelBlocked.PerformLayout();
            this.flowLayoutPanelDetail.ResumeLayout(false);
            this.flowLayoutPanelDetail.PerformLayout();
            this.contextMenuStripClipboard.ResumeLayout(false);
            this.panelSubject.ResumeLayout(false);
            this.panelSubject.PerformLayout();
            this.flowLayoutPanelSubject.ResumeLayout(false);
            this.flowLayoutPanelSubject.PerformLayout();
            this.panelButtonOpen.ResumeLayout(false);
            this.PanelNoMessages.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.toolStripRight.ResumeLayout(false);
            this.toolStripRight.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
