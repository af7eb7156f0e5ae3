namespace EasyEmailClient
{
    partial class C_Buddy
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBoxBuddy = new System.Windows.Forms.PictureBox();
            this.labelBuddyName = new System.Windows.Forms.Label();
            this.labelInfo = new System.Windows.Forms.Label();
            this.toolTipBuddy = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBuddy)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxBuddy
            // 
            this.pictureBoxBuddy.BackColor = System.Drawing.Color.FromArgb(106, 154, 172);
            this.pictureBoxBuddy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxBuddy.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxBuddy.Location = new System.Drawing.Point(2, 2);
            this.pictureBoxBuddy.Name = "pictureBoxBuddy";
            this.pictureBoxBuddy.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxBuddy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxBuddy.TabIndex = 0;
            this.pictureBoxBuddy.TabStop = false;
            this.pictureBoxBuddy.Click += new System.EventHandler(this.C_Buddy_Click);
            // 
            // labelBuddyName
            // 
            this.labelBuddyName.AutoEllipsis = true;
            this.labelBuddyName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelBuddyName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelBuddyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelBuddyName.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelBuddyName.Location = new System.Drawing.Point(50, 2);
            this.labelBuddyName.Name = "labelBuddyName";
            this.labelBuddyName.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelBuddyName.Size = new System.Drawing.Size(68, 16);
            this.labelBuddyName.TabIndex = 1;
            this.labelBuddyName.Click += new System.EventHandler(this.C_Buddy_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoEllipsis = true;
            this.labelInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelInfo.Location = new System.Drawing.Point(50, 18);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelInfo.Size = new System.Drawing.Size(68, 32);
            this.labelInfo.TabIndex = 2;
            this.labelInfo.Click += new System.EventHandler(this.C_Buddy_Click);
            // 
            // C_Buddy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelBuddyName);
            this.Controls.Add(this.pictureBoxBuddy);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.Name = "C_Buddy";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(120, 52);
            this.Click += new System.EventHandler(this.C_Buddy_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBuddy)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.PictureBox pictureBoxBuddy;
        public System.Windows.Forms.Label labelBuddyName;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ToolTip toolTipBuddy;
    }
}
