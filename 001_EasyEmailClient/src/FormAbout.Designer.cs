namespace C_UsLibPublic
{
    partial class FormAbout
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
            this.panelImage = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelMain = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelSubtitle = new System.Windows.Forms.Label();
            this.panelText = new System.Windows.Forms.Panel();
            this.labelAppName = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.linkLabelLicense = new System.Windows.Forms.LinkLabel();
            this.labelLicenseType = new System.Windows.Forms.Label();
            this.linkLabelLicenseNumber = new System.Windows.Forms.LinkLabel();
            this.labelWarning = new System.Windows.Forms.Label();
            this.linkLabelAppInfo = new System.Windows.Forms.LinkLabel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.timerAutoClose = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.panelImage.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelText.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelImage
            // 
            this.panelImage.Controls.Add(this.pictureBoxLogo);
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelImage.Name = "panelImage";
            this.panelImage.Padding = new System.Windows.Forms.Padding(12);
            this.panelImage.Size = new System.Drawing.Size(110, 210);
            this.panelImage.TabIndex = 1;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(86, 86);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelText);
            this.panelMain.Controls.Add(this.labelSubtitle);
            this.panelMain.Controls.Add(this.labelTitle);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(4, 12, 12, 4);
            this.panelMain.TabIndex = 0;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TabIndex = 0;
            // 
            // labelSubtitle
            // 
            this.labelSubtitle.AutoSize = true;
            this.labelSubtitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSubtitle.Name = "labelSubtitle";
            this.labelSubtitle.Padding = new System.Windows.Forms.Padding(0, 2, 0, 8);
            this.labelSubtitle.TabIndex = 1;
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.linkLabelAppInfo);
            this.panelText.Controls.Add(this.labelWarning);
            this.panelText.Controls.Add(this.linkLabelLicenseNumber);
            this.panelText.Controls.Add(this.labelLicenseType);
            this.panelText.Controls.Add(this.linkLabelLicense);
            this.panelText.Controls.Add(this.labelDescription);
            this.panelText.Controls.Add(this.labelAppName);
            this.panelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelText.Name = "panelText";
            this.panelText.TabIndex = 2;
            // 
            // labelAppName
            // 
            this.labelAppName.AutoSize = true;
            this.labelAppName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelAppName.Name = "labelAppName";
            this.labelAppName.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.labelAppName.TabIndex = 0;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.labelDescription.TabIndex = 1;
            // 
            // linkLabelLicense
            // 
            this.linkLabelLicense.AutoSize = true;
            this.linkLabelLicense.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelLicense.Name = "linkLabelLicense";
            this.linkLabelLicense.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.linkLabelLicense.TabIndex = 2;
            // 
            // labelLicenseType
            // 
            this.labelLicenseType.AutoSize = true;
            this.labelLicenseType.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLicenseType.Name = "labelLicenseType";
            this.labelLicenseType.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.labelLicenseType.TabIndex = 3;
            // 
            // linkLabelLicenseNumber
            // 
            this.linkLabelLicenseNumber.AutoSize = true;
            this.linkLabelLicenseNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelLicenseNumber.Name = "linkLabelLicenseNumber";
            this.linkLabelLicenseNumber.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.linkLabelLicenseNumber.TabIndex = 4;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.labelWarning.TabIndex = 5;
            // 
            // linkLabelAppInfo
            // 
            this.linkLabelAppInfo.AutoSize = true;
            this.linkLabelAppInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelAppInfo.Name = "linkLabelAppInfo";
            this.linkLabelAppInfo.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.linkLabelAppInfo.TabIndex = 6;
            this.linkLabelAppInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAppInfo_LinkClicked);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(460, 40);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(373, 8);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // timerAutoClose
            // 
            this.timerAutoClose.Tick += new System.EventHandler(this.timerAutoClose_Tick);
            // 
            // FormAbout
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(460, 250);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.panelImage.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelText.ResumeLayout(false);
            this.panelText.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Panel panelImage;
        protected System.Windows.Forms.PictureBox pictureBoxLogo;
        protected System.Windows.Forms.Panel panelMain;
        protected System.Windows.Forms.Label labelTitle;
        protected System.Windows.Forms.Label labelSubtitle;
        protected System.Windows.Forms.Panel panelText;
        protected System.Windows.Forms.Label labelAppName;
        protected System.Windows.Forms.Label labelDescription;
        protected System.Windows.Forms.LinkLabel linkLabelLicense;
        protected System.Windows.Forms.Label labelLicenseType;
        protected System.Windows.Forms.LinkLabel linkLabelLicenseNumber;
        protected System.Windows.Forms.Label labelWarning;
        protected System.Windows.Forms.LinkLabel linkLabelAppInfo;
        protected System.Windows.Forms.Timer timerAutoClose;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonOk;
    }
}
