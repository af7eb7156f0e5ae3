namespace EasyEmailClassLibrary
{
    partial class C_AttachmentPanelButtons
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_AttachmentPanelButtons));
            this.panelAttachmentsButtons = new System.Windows.Forms.Panel();
            this.buttonRemoveAttachment = new System.Windows.Forms.Button();
            this.buttonSaveAttachment = new System.Windows.Forms.Button();
            this.panelAttachment = new System.Windows.Forms.Panel();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.checkBoxPreview = new System.Windows.Forms.CheckBox();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.c_AttachmentsPanel = new EasyEmailClassLibrary.C_AttachmentsPanel(this.components);
            this.panelAttachmentsButtons.SuspendLayout();
            this.panelAttachment.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAttachmentsButtons
            // 
            this.panelAttachmentsButtons.Controls.Add(this.buttonRemoveAttachment);
            this.panelAttachmentsButtons.Controls.Add(this.buttonSaveAttachment);
            resources.ApplyResources(this.panelAttachmentsButtons, "panelAttachmentsButtons");
            this.panelAttachmentsButtons.Name = "panelAttachmentsButtons";
            // 
            // buttonRemoveAttachment
            // 
            resources.ApplyResources(this.buttonRemoveAttachment, "buttonRemoveAttachment");
            this.buttonRemoveAttachment.FlatAppearance.BorderColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonRemoveAttachment.FlatAppearance.BorderSize = 0;
            this.buttonRemoveAttachment.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.buttonRemoveAttachment.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonRemoveAttachment.Name = "buttonRemoveAttachment";
            this.toolTip.SetToolTip(this.buttonRemoveAttachment, resources.GetString("buttonRemoveAttachment.ToolTip"));
            this.buttonRemoveAttachment.UseVisualStyleBackColor = true;
            this.buttonRemoveAttachment.Click += new System.EventHandler(this.buttonRemoveAttachment_Click);
            // 
            // buttonSaveAttachment
            // 
            resources.ApplyResources(this.buttonSaveAttachment, "buttonSaveAttachment");
            this.buttonSaveAttachment.FlatAppearance.BorderColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonSaveAttachment.FlatAppearance.BorderSize = 0;
            this.buttonSaveAttachment.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.buttonSaveAttachment.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonSaveAttachment.Name = "buttonSaveAttachment";
            this.toolTip.SetToolTip(this.buttonSaveAttachment, resources.GetString("buttonSaveAttachment.ToolTip"));
            this.buttonSaveAttachment.UseVisualStyleBackColor = true;
            this.buttonSaveAttachment.Click += new System.EventHandler(this.buttonSaveAttachment_Click);
            // 
            // panelAttachment
            // 
            this.panelAttachment.Controls.Add(this.buttonPrint);
            this.panelAttachment.Controls.Add(this.checkBoxPreview);
            this.panelAttachment.Controls.Add(this.checkBoxAll);
            resources.ApplyResources(this.panelAttachment, "panelAttachment");
            this.panelAttachment.Name = "panelAttachment";
            // 
            // buttonPrint
            // 
            resources.ApplyResources(this.buttonPrint, "buttonPrint");
            this.buttonPrint.FlatAppearance.BorderSize = 0;
            this.buttonPrint.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.buttonPrint.Name = "buttonPrint";
            this.toolTip.SetToolTip(this.buttonPrint, resources.GetString("buttonPrint.ToolTip"));
            this.buttonPrint.UseVisualStyleBackColor = true;
            // 
            // checkBoxPreview
            // 
            resources.ApplyResources(this.checkBoxPreview, "checkBoxPreview");
            this.checkBoxPreview.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.checkBoxPreview.MinimumSize = new System.Drawing.Size(0, 21);
            this.checkBoxPreview.Name = "checkBoxPreview";
            this.toolTip.SetToolTip(this.checkBoxPreview, resources.GetString("checkBoxPreview.ToolTip"));
            this.checkBoxPreview.UseVisualStyleBackColor = true;
            this.checkBoxPreview.CheckedChanged += new System.EventHandler(this.checkBoxPreview_CheckedChanged);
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
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.SelectedPath = global::EasyEmailClassLibrary.Properties.Settings.Default.AttachmentsSelectedFolder;
            // 
            // c_AttachmentsPanel
            // 
            resources.ApplyResources(this.c_AttachmentsPanel, "c_AttachmentsPanel");
            this.c_AttachmentsPanel.MaximumSize = new System.Drawing.Size(150, 0);
            this.c_AttachmentsPanel.MinimumSize = new System.Drawing.Size(150, 0);
            this.c_AttachmentsPanel.Name = "c_AttachmentsPanel";
            this.c_AttachmentsPanel.Preview = false;
            this.c_AttachmentsPanel.RowDetail = null;
            this.c_AttachmentsPanel.BeforeShow += new EasyEmailClassLibrary.C_AttachmentsPanel.BeforeShowEventHandler(this.c_AttachmentsPanel_BeforeShow);
            // 
            // C_AttachmentPanelButtons
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c_AttachmentsPanel);
            this.Controls.Add(this.panelAttachmentsButtons);
            this.Controls.Add(this.panelAttachment);
            this.MaximumSize = new System.Drawing.Size(150, 2048);
            this.MinimumSize = new System.Drawing.Size(150, 60);
            this.Name = "C_AttachmentPanelButtons";
            this.panelAttachmentsButtons.ResumeLayout(false);
            this.panelAttachment.ResumeLayout(false);
            this.panelAttachment.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.Button buttonPrint;
        public C_AttachmentsPanel c_AttachmentsPanel;
        public System.Windows.Forms.Panel panelAttachmentsButtons;
        public System.Windows.Forms.Button buttonRemoveAttachment;
        public System.Windows.Forms.Button buttonSaveAttachment;
        public System.Windows.Forms.Panel panelAttachment;
        public System.Windows.Forms.CheckBox checkBoxAll;
        public System.Windows.Forms.CheckBox checkBoxPreview;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
