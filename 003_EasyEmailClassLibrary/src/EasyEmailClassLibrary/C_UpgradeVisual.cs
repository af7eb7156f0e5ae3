/*
 * Builds the database-upgrade progress panel: a caption above a continuous table bar, a middle
 * area with a spacer, a marquee bar, a row caption and a hidden bold count label, and a row bar
 * docked at the bottom. Callers drive progress by writing to the public labels and bars directly.
 */
using System.Windows.Forms;
using System.Drawing;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// This class provides visual query for Easy Email Client database upgrading.
    /// </summary>
    public class C_UpgradeVisual : UserControl
    {
        private void InitializeComponent()
        {
            this.progressBarTable = new System.Windows.Forms.ProgressBar();
            this.labelTable = new System.Windows.Forms.Label();
            this.labelRow = new System.Windows.Forms.Label();
            this.progressBarRow = new System.Windows.Forms.ProgressBar();
            this.panelTable = new System.Windows.Forms.Panel();
            this.panelRow = new System.Windows.Forms.Panel();
            this.progressBarCircle = new System.Windows.Forms.ProgressBar();
            this.labelSpace = new System.Windows.Forms.Label();
            this.labelCount = new System.Windows.Forms.Label();
            this.panelTable.SuspendLayout();
            this.panelRow.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBarTable
            // 
            this.progressBarTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBarTable.Location = new System.Drawing.Point(0, 31);
            this.progressBarTable.Name = "progressBarTable";
            this.progressBarTable.Size = new System.Drawing.Size(416, 23);
            this.progressBarTable.Step = 1;
            this.progressBarTable.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarTable.TabIndex = 0;
            // 
            // labelTable
            // 
            this.labelTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTable.Location = new System.Drawing.Point(0, 0);
            this.labelTable.Name = "labelTable";
            this.labelTable.Size = new System.Drawing.Size(416, 20);
            this.labelTable.TabIndex = 1;
            this.labelTable.Text = "Updating is in progress";
            this.labelTable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // labelRow
            // 
            this.labelRow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRow.Location = new System.Drawing.Point(0, 0);
            this.labelRow.MinimumSize = new System.Drawing.Size(0, 12);
            this.labelRow.Name = "labelRow";
            this.labelRow.Size = new System.Drawing.Size(416, 76);
            this.labelRow.TabIndex = 2;
            this.labelRow.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // progressBarRow
            // 
            this.progressBarRow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarRow.Location = new System.Drawing.Point(0, 107);
            this.progressBarRow.MarqueeAnimationSpeed = 1;
            this.progressBarRow.Name = "progressBarRow";
            this.progressBarRow.Size = new System.Drawing.Size(416, 23);
            this.progressBarRow.Step = 1;
            this.progressBarRow.TabIndex = 3;
            // 
            // panelTable
            // 
            this.panelTable.Controls.Add(this.labelTable);
            this.panelTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTable.Location = new System.Drawing.Point(0, 0);
            this.panelTable.Name = "panelTable";
            this.panelTable.Size = new System.Drawing.Size(416, 31);
            this.panelTable.TabIndex = 4;
            // 
            // panelRow
            // 
            this.panelRow.Controls.Add(this.progressBarCircle);
            this.panelRow.Controls.Add(this.labelCount);
            this.panelRow.Controls.Add(this.labelSpace);
            this.panelRow.Controls.Add(this.labelRow);
            this.panelRow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRow.Location = new System.Drawing.Point(0, 54);
            this.panelRow.Name = "panelRow";
            this.panelRow.Size = new System.Drawing.Size(416, 76);
            this.panelRow.TabIndex = 5;
            // 
            // progressBarCircle
            // 
            this.progressBarCircle.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBarCircle.Location = new System.Drawing.Point(0, 20);
            this.progressBarCircle.Name = "progressBarCircle";
            this.progressBarCircle.Size = new System.Drawing.Size(416, 13);
            this.progressBarCircle.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarCircle.TabIndex = 3;
            // 
            // labelSpace
            // 
            this.labelSpace.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSpace.Location = new System.Drawing.Point(0, 0);
            this.labelSpace.Name = "labelSpace";
            this.labelSpace.Size = new System.Drawing.Size(416, 20);
            this.labelSpace.TabIndex = 4;
            // 
            // labelCount
            // 
            this.labelCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelCount.Location = new System.Drawing.Point(158, 53);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(103, 21);
            this.labelCount.TabIndex = 5;
            this.labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelCount.Visible = false;
            // 
            // C_UpgradeVisual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBarRow);
            this.Controls.Add(this.panelRow);
            this.Controls.Add(this.progressBarTable);
            this.Controls.Add(this.panelTable);
            this.Name = "C_UpgradeVisual";
            this.Size = new System.Drawing.Size(416, 130);
            this.panelTable.ResumeLayout(false);
            this.panelRow.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// InitializeComponent never creates this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Table label.
        /// </summary>
        public System.Windows.Forms.Label labelTable;
        private System.Windows.Forms.Panel panelTable;
        private System.Windows.Forms.Panel panelRow;
        /// <summary>
        /// Table progressbar.
        /// </summary>
        public System.Windows.Forms.ProgressBar progressBarTable;
        /// <summary>
        /// Row label. This is visible always when upgrading database.
        /// </summary>
        public System.Windows.Forms.Label labelRow;
        /// <summary>
        /// Row progressbar. This is visible always when upgrading database.
        /// </summary>
        public System.Windows.Forms.ProgressBar progressBarRow;
        /// <summary>
        /// Marquee style keeps this bar animating without a value, so it can show activity while no
        /// count is known.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBarCircle;
        
        /// <summary>
        /// This label never gets text; it acts as a 20-pixel top-docked gap above the marquee bar.
        /// </summary>
        private System.Windows.Forms.Label labelSpace;

        /// <summary>
        /// Label for count info.
        /// </summary>
        public System.Windows.Forms.Label labelCount;

        /// <summary>Default constructor.</summary>
        public C_UpgradeVisual()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }
    }
}
