namespace EasyEmailClassLibrary
{
    partial class FormAttachment
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAttachment));
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrevMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNextMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.linkLabelFileName = new System.Windows.Forms.LinkLabel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.c_HtmlEditor = new HtmlEditorClassLibrary.C_HtmlEditor();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.linkLabelFileNameBig = new System.Windows.Forms.LinkLabel();
            this.toolStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrevMessage,
            this.toolStripButtonNextMessage,
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripButtonPrint,
            this.toolStripButtonClose});
            this.toolStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripMain_ItemClicked);
            // 
            // toolStripButtonPrevMessage
            // 
            this.toolStripButtonPrevMessage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonPrevMessage.Image = global::EasyEmailClassLibrary.Properties.Resources._112_LeftArrowLong_Blue_32x32_72;
            resources.ApplyResources(this.toolStripButtonPrevMessage, "toolStripButtonPrevMessage");
            this.toolStripButtonPrevMessage.Name = "toolStripButtonPrevMessage";
            this.toolStripButtonPrevMessage.Click += new System.EventHandler(this.toolStripButtonPrevMessage_Click);
            // 
            // toolStripButtonNextMessage
            // 
            this.toolStripButtonNextMessage.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripButtonNextMessage.Image = global::EasyEmailClassLibrary.Properties.Resources._112_RightArrowLong_Blue_32x32_72;
            resources.ApplyResources(this.toolStripButtonNextMessage, "toolStripButtonNextMessage");
            this.toolStripButtonNextMessage.Name = "toolStripButtonNextMessage";
            this.toolStripButtonNextMessage.Click += new System.EventHandler(this.toolStripButtonNextMessage_Click);
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonOpen, "toolStripButtonOpen");
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.toolStripButtonOpen_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonSave, "toolStripButtonSave");
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonPrint, "toolStripButtonPrint");
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButtonPrint_Click);
            // 
            // toolStripButtonClose
            // 
            this.toolStripButtonClose.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.toolStripButtonClose, "toolStripButtonClose");
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panelButtons);
            this.panelBottom.Controls.Add(this.linkLabelFileName);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.toolStripMain);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // linkLabelFileName
            // 
            resources.ApplyResources(this.linkLabelFileName, "linkLabelFileName");
            this.linkLabelFileName.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkLabelFileName.LinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkLabelFileName.Name = "linkLabelFileName";
            this.linkLabelFileName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileName_LinkClicked);
            // 
            // c_HtmlEditor
            // 
            resources.ApplyResources(this.c_HtmlEditor, "c_HtmlEditor");
            this.c_HtmlEditor.EnableFocus = true;
            this.c_HtmlEditor.Name = "c_HtmlEditor";
            this.c_HtmlEditor.NewLineBr = true;
            this.c_HtmlEditor.ReadOnly = true;
            this.c_HtmlEditor.SelectedText = null;
            this.c_HtmlEditor.TextHtml = resources.GetString("c_HtmlEditor.TextHtml");
            this.c_HtmlEditor.ToolbarBackColor = System.Drawing.SystemColors.Control;
            this.c_HtmlEditor.Updated = false;
            this.c_HtmlEditor.WebBrowserBorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // 
            // richTextBox
            // 
            resources.ApplyResources(this.richTextBox, "richTextBox");
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            // 
            // linkLabelFileNameBig
            // 
            resources.ApplyResources(this.linkLabelFileNameBig, "linkLabelFileNameBig");
            this.linkLabelFileNameBig.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkLabelFileNameBig.LinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.linkLabelFileNameBig.Name = "linkLabelFileNameBig";
            this.linkLabelFileNameBig.TabStop = true;
            this.linkLabelFileNameBig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileNameBig_LinkClicked);
            // 
            // FormAttachment
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.c_HtmlEditor);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.linkLabelFileNameBig);
            this.Controls.Add(this.panelBottom);
            this.Name = "FormAttachment";
            this.Load += new System.EventHandler(this.FormAttachment_Load);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStrip toolStripMain;
        public System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrevMessage;
        private System.Windows.Forms.ToolStripButton toolStripButtonNextMessage;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private HtmlEditorClassLibrary.C_HtmlEditor c_HtmlEditor;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.LinkLabel linkLabelFileName;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
        private System.Windows.Forms.LinkLabel linkLabelFileNameBig;
        private System.Windows.Forms.ToolStripButton toolStripButtonClose;
        private System.Windows.Forms.Panel panelButtons;
    }
}
