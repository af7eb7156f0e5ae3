namespace EasyEmailClient
{
    partial class C_NotifyPanel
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
            this.labelNotifyText = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelNotifyText
            // 
            this.labelNotifyText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNotifyText.ForeColor = System.Drawing.Color.White;
            this.labelNotifyText.Location = new System.Drawing.Point(0, 0);
            this.labelNotifyText.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelNotifyText.Name = "labelNotifyText";
            this.labelNotifyText.Size = new System.Drawing.Size(25, 16);
            this.labelNotifyText.TabIndex = 0;
            this.labelNotifyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNotifyText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelNotifyText_MouseClick);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // C_NotifyPanel
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.labelNotifyText);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(29, 20);
            this.MinimumSize = new System.Drawing.Size(29, 20);
            this.Name = "C_NotifyPanel";
            this.Size = new System.Drawing.Size(29, 20);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label labelNotifyText;
        public System.Windows.Forms.ToolTip toolTip;
    }
}
