namespace EasyEmailClient
{
    partial class FormBuddies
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
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonMessages = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonView = new System.Windows.Forms.ToolStripDropDownButton();
            this.panelAccounts = new System.Windows.Forms.FlowLayoutPanel();
            this.Buddies = new EasyEmailClient.C_Buddies();
            this.panelWait = new System.Windows.Forms.Panel();
            this.labelWait = new System.Windows.Forms.Label();
            this.progressBarWait = new System.Windows.Forms.ProgressBar();
            this.timerNotify = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerReceive = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerAddress = new System.ComponentModel.BackgroundWorker();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSystemWatcherBulk = new System.IO.FileSystemWatcher();
            this.toolStripMain.SuspendLayout();
            this.panelWait.SuspendLayout();
            this.contextMenuStripTray.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherBulk)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripMain
            // 
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonMessages,
            this.toolStripButtonNewMessage,
            this.toolStripButtonRefresh,
            this.toolStripButtonSettings,
            this.toolStripDropDownButtonView});
            this.toolStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripMain.Location = new System.Drawing.Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.TabIndex = 0;
            // 
            // toolStripButtonMessages
            // 
            this.toolStripButtonMessages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonMessages.Name = "toolStripButtonMessages";
            this.toolStripButtonMessages.Click += new System.EventHandler(this.toolStripButtonMessages_Click);
            // 
            // toolStripButtonNewMessage
            // 
            this.toolStripButtonNewMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonNewMessage.Name = "toolStripButtonNewMessage";
            this.toolStripButtonNewMessage.Text = "New message";
            this.toolStripButtonNewMessage.Click += new System.EventHandler(this.toolStripButtonNewMessage_Click);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripButtonSettings
            // 
            this.toolStripButtonSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSettings.Name = "toolStripButtonSettings";
            this.toolStripButtonSettings.Text = "Settings";
            this.toolStripButtonSettings.Click += new System.EventHandler(this.toolStripButtonSettings_Click);
            // 
            // toolStripDropDownButtonView
            // 
            this.toolStripDropDownButtonView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonView.Name = "toolStripDropDownButtonView";
            this.toolStripDropDownButtonView.Text = "View";
            this.toolStripDropDownButtonView.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButtonView_DropDownItemClicked);
            // 
            // panelAccounts
            // 
            this.panelAccounts.AutoSize = true;
            this.panelAccounts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelAccounts.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAccounts.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelAccounts.Name = "panelAccounts";
            this.panelAccounts.TabIndex = 1;
            this.panelAccounts.WrapContents = false;
            // 
            // Buddies
            // 
            this.Buddies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Buddies.Name = "Buddies";
            this.Buddies.TabIndex = 2;
            // 
            // panelWait
            // 
            this.panelWait.Controls.Add(this.labelWait);
            this.panelWait.Controls.Add(this.progressBarWait);
            this.panelWait.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelWait.Name = "panelWait";
            this.panelWait.Size = new System.Drawing.Size(160, 40);
            this.panelWait.TabIndex = 3;
            this.panelWait.Visible = false;
            // 
            // labelWait
            // 
            this.labelWait.AutoEllipsis = true;
            this.labelWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelWait.Name = "labelWait";
            this.labelWait.TabIndex = 0;
            // 
            // progressBarWait
            // 
            this.progressBarWait.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarWait.Name = "progressBarWait";
            this.progressBarWait.Size = new System.Drawing.Size(160, 10);
            this.progressBarWait.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarWait.TabIndex = 1;
            // 
            // timerNotify
            // 
            this.timerNotify.Tick += new System.EventHandler(this.timerNotify_Tick);
            // 
            // backgroundWorkerReceive
            // 
            this.backgroundWorkerReceive.WorkerReportsProgress = true;
            this.backgroundWorkerReceive.WorkerSupportsCancellation = true;
            this.backgroundWorkerReceive.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerReceive_DoWork);
            this.backgroundWorkerReceive.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerReceive_ProgressChanged);
            this.backgroundWorkerReceive.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerReceive_RunWorkerCompleted);
            // 
            // backgroundWorkerAddress
            // 
            this.backgroundWorkerAddress.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAddress_DoWork);
            this.backgroundWorkerAddress.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAddress_RunWorkerCompleted);
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contextMenuStripTray;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // contextMenuStripTray
            // 
            this.contextMenuStripTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemClose});
            this.contextMenuStripTray.Name = "contextMenuStripTray";
            // 
            // toolStripMenuItemOpen
            // 
            this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
            this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // toolStripMenuItemClose
            // 
            this.toolStripMenuItemClose.Name = "toolStripMenuItemClose";
            this.toolStripMenuItemClose.Click += new System.EventHandler(this.toolStripMenuItemClose_Click);
            // 
            // fileSystemWatcherBulk
            // 
            this.fileSystemWatcherBulk.SynchronizingObject = this;
            this.fileSystemWatcherBulk.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcherBulk_Created);
            // 
            // FormBuddies
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(160, 600);
            this.Controls.Add(this.Buddies);
            this.Controls.Add(this.panelWait);
            this.Controls.Add(this.panelAccounts);
            this.Controls.Add(this.toolStripMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(120, 200);
            this.Name = "FormBuddies";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBuddies_FormClosing);
            this.LocationChanged += new System.EventHandler(this.FormBuddies_LocationChanged);
            this.Resize += new System.EventHandler(this.FormBuddies_Resize);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.panelWait.ResumeLayout(false);
            this.contextMenuStripTray.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherBulk)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton toolStripButtonMessages;
        private System.Windows.Forms.ToolStripButton toolStripButtonNewMessage;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonSettings;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonView;
        private System.Windows.Forms.FlowLayoutPanel panelAccounts;
        public EasyEmailClient.C_Buddies Buddies;
        public System.Windows.Forms.Panel panelWait;
        public System.Windows.Forms.Label labelWait;
        private System.Windows.Forms.ProgressBar progressBarWait;
        public System.Windows.Forms.Timer timerNotify;
        private System.ComponentModel.BackgroundWorker backgroundWorkerReceive;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAddress;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTray;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClose;
        private System.IO.FileSystemWatcher fileSystemWatcherBulk;
    }
}
