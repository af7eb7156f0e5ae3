/*
 * Draws a horizontal rule: a sunken label with a three-dimensional border, fixed at 3 pixels high,
 * fills the control and is inset 10 pixels on each side by the control's padding; the zero margin
 * lets it sit flush between neighbouring controls.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace EasyEmailClient
{
    /// <summary>
    /// Oddeľovacia čiara
    /// </summary>
    public class C_LineSeparator : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelLineSeparator;

        /// <summary>
        /// Конструктор класи
        /// </summary>
        public C_LineSeparator()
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
            this.labelLineSeparator = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelLineSeparator
            // 
            this.labelLineSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineSeparator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLineSeparator.Location = new System.Drawing.Point(10, 0);
            this.labelLineSeparator.MaximumSize = new System.Drawing.Size(0, 3);
            this.labelLineSeparator.MinimumSize = new System.Drawing.Size(0, 3);
            this.labelLineSeparator.Name = "labelLineSeparator";
            this.labelLineSeparator.Size = new System.Drawing.Size(130, 3);
            this.labelLineSeparator.TabIndex = 0;
            // 
            // C_LineSeparator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelLineSeparator);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "C_LineSeparator";
            this.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.Size = new System.Drawing.Size(150, 3);
            this.ResumeLayout(false);
        }
    }
}
