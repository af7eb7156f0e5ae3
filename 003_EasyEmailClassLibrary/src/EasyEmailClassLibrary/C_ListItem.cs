/*
 * A fixed-height row: a 32x32 picture docked right with its image zoomed to fit, and a label
 * filling the rest with left-aligned, vertically centred text; both are public fields, so callers
 * set the icon and text directly.
 */
using System.Windows.Forms;


namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Prvok zoznamu tlačidiel
    /// </summary>
    public class C_ListItem : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.PictureBox pictureBox;
        public System.Windows.Forms.Label labelText;

        /// <summary>
        /// Konštruktor triedy
        /// </summary>
        public C_ListItem()
        {
            InitializeComponent();
        }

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
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox.Image = global::EasyEmailClassLibrary.Properties.Resources.buddy;
            this.pictureBox.Location = new System.Drawing.Point(118, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelText.Location = new System.Drawing.Point(0, 0);
            this.labelText.Name = "labelText";
            this.labelText.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelText.Size = new System.Drawing.Size(118, 32);
            this.labelText.TabIndex = 1;
            this.labelText.Text = "label1 sahj  hsaj  a";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // C_ListItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.pictureBox);
            this.Name = "C_ListItem";
            this.Size = new System.Drawing.Size(150, 32);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
