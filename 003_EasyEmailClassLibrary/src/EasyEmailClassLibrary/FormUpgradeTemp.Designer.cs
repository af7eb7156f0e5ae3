namespace EasyEmailClassLibrary
{
    partial class FormUpgradeTemp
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpgradeTemp));
            this.panelButtons = new System.Windows.Forms.Panel();
            this.c_UpgradeVisual = new EasyEmailClassLibrary.C_UpgradeVisual();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(8, 134);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(360, 26);
            this.panelButtons.TabIndex = 1;
            // 
            // c_UpgradeVisual
            // 
            this.c_UpgradeVisual.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.c_UpgradeVisual.Location = new System.Drawing.Point(8, 4);
            this.c_UpgradeVisual.Name = "c_UpgradeVisual";
            this.c_UpgradeVisual.Size = new System.Drawing.Size(360, 130);
            this.c_UpgradeVisual.TabIndex = 0;
            // 
            // FormUpgradeTemp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 160);
            this.ControlBox = false;
            this.Controls.Add(this.c_UpgradeVisual);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormUpgradeTemp";
            this.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.ShowInTaskbar = false;
            this.Text = "Updating data";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Panel panelButtons;
        public C_UpgradeVisual c_UpgradeVisual;
    }
}
