/*
 * Renders one contact row: a check box on the left, a name label above an address label, and a
 * picture on the right. The row is filled either from a C_Buddy, whose name, joined addresses and
 * image go into the controls with tooltips, or from a bare MailAddress. Its public check box and
 * labels are what the owning list reads back when it collects the selected addresses.
 */
using System.Windows.Forms;
using LumiSoft.Net.MIME;
using LumiSoft.Net;
using System.Net.Mail;
using System.ComponentModel;
using LumiSoft.Net.IMAP;
using En = System.Net;

namespace EasyEmailClient
{
    public class C_BuddyItem : UserControl
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.checkBoxBuddy = new CheckBox();
            this.labelBuddyName = new Label();
            this.panelLeft = new Panel();
            this.labelEmail = new Label();
            this.pictureBoxBuddy = new PictureBox();
            this.toolTipBuddy = new ToolTip(this.components);
            this.panelLeft.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxBuddy).BeginInit();
            base.SuspendLayout();
            this.checkBoxBuddy.AutoSize = true;
            this.checkBoxBuddy.Location = new System.Drawing.Point(0, 0);
            this.checkBoxBuddy.Name = "checkBoxBuddy";
            this.checkBoxBuddy.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBuddy.TabIndex = 0;
            this.checkBoxBuddy.UseVisualStyleBackColor = true;
            this.labelBuddyName.Dock = DockStyle.Top;
            this.labelBuddyName.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelBuddyName.Location = new System.Drawing.Point(14, 0);
            this.labelBuddyName.Name = "labelBuddyName";
            this.labelBuddyName.Size = new System.Drawing.Size(143, 13);
            this.labelBuddyName.TabIndex = 1;
            this.labelBuddyName.Text = "labelBuddyName";
            this.panelLeft.Controls.Add(this.checkBoxBuddy);
            this.panelLeft.Dock = DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(14, 28);
            this.panelLeft.TabIndex = 2;
            this.labelEmail.Dock = DockStyle.Top;
            this.labelEmail.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.labelEmail.Location = new System.Drawing.Point(14, 13);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(143, 13);
            this.labelEmail.TabIndex = 3;
            this.labelEmail.Text = "labelEmail";
            this.pictureBoxBuddy.Dock = DockStyle.Right;
            this.pictureBoxBuddy.Location = new System.Drawing.Point(157, 0);
            this.pictureBoxBuddy.Name = "pictureBoxBuddy";
            this.pictureBoxBuddy.Size = new System.Drawing.Size(28, 28);
            this.pictureBoxBuddy.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxBuddy.TabIndex = 4;
            this.pictureBoxBuddy.TabStop = false;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.labelEmail);
            base.Controls.Add(this.labelBuddyName);
            base.Controls.Add(this.panelLeft);
            base.Controls.Add(this.pictureBoxBuddy);
            base.Name = "C_BuddyItem";
            base.Size = new System.Drawing.Size(185, 28);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            ((ISupportInitialize)this.pictureBoxBuddy).EndInit();
            base.ResumeLayout(false);
        }

        public C_BuddyItem(C_Buddy buddy)
        {
            this.InitializeComponent();
            this.Buddy = buddy;
        }

        /// <summary>
        /// Leaves Buddy null and sets no tooltips; only the display name and address are shown.
        /// </summary>
        public C_BuddyItem(MailAddress mailAddress)
        {
            this.InitializeComponent();
            this.labelBuddyName.Text = mailAddress.DisplayName;
            this.labelEmail.Text = mailAddress.Address;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public C_Buddy Buddy
        {
            get
            {
                return this._buddy;
            }
            set
            {
                // The value must not be null, because its labels and picture are read at once.
                this._buddy = value;
                this.labelBuddyName.Text = this._buddy.labelBuddyName.Text;
                this.toolTipBuddy.SetToolTip(this.labelBuddyName, this.labelBuddyName.Text);
                this.labelEmail.Text = this._buddy.EmailAddressesString;
                this.toolTipBuddy.SetToolTip(this.labelEmail, this.labelEmail.Text);
                this.pictureBoxBuddy.Image = this._buddy.pictureBoxBuddy.Image;
            }
        }

        private C_Buddy _buddy;
        private IContainer components;
        private Panel panelLeft;
        public CheckBox checkBoxBuddy;
        public Label labelBuddyName;
        public Label labelEmail;
        public PictureBox pictureBoxBuddy;
        private ToolTip toolTipBuddy;
    }
}
