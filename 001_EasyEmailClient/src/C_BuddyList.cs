/*
 * Hosts a scrolling column of C_BuddyItem rows under a select-all check box and turns the checked
 * rows into one recipient string. Rows come either from Buddies, which replaces the whole panel,
 * or from AddEmails, which appends to it. The check box and GetSelectedAddresses then work on
 * whatever rows the panel holds.
 */
using System;
using System.Windows.Forms;
using LumiSoft.Net.MIME;
using System.Collections;
using LumiSoft.Net;
using System.Net.Mail;
using System.ComponentModel;
using LumiSoft.Net.IMAP;
using En = System.Net;

namespace EasyEmailClient
{
    public class C_BuddyList : UserControl
    {
        private void InitializeComponent()
        {
            this.flowLayoutPanelBuddies = new FlowLayoutPanel();
            this.checkBoxAll = new CheckBox();
            base.SuspendLayout();
            this.flowLayoutPanelBuddies.AutoScroll = true;
            this.flowLayoutPanelBuddies.Dock = DockStyle.Fill;
            this.flowLayoutPanelBuddies.Location = new System.Drawing.Point(0, 33);
            this.flowLayoutPanelBuddies.Name = "flowLayoutPanelBuddies";
            this.flowLayoutPanelBuddies.Size = new System.Drawing.Size(180, 117);
            this.flowLayoutPanelBuddies.TabIndex = 0;
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.Dock = DockStyle.Top;
            this.checkBoxAll.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.checkBoxAll.Location = new System.Drawing.Point(0, 0);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Padding = new Padding(3, 6, 0, 10);
            this.checkBoxAll.Size = new System.Drawing.Size(180, 33);
            this.checkBoxAll.TabIndex = 1;
            this.checkBoxAll.Text = "Select/unselect all";
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new EventHandler(this.checkBoxAll_CheckedChanged);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.flowLayoutPanelBuddies);
            base.Controls.Add(this.checkBoxAll);
            base.Name = "C_BuddyList";
            base.Size = new System.Drawing.Size(180, 150);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public C_BuddyList()
        {
            this.InitializeComponent();
        }

        public SortedList Buddies
        {
            get
            {
                return this._buddies;
            }
            set
            {
                this._buddies = value;
                // Old rows are dropped before the new set is drawn, so a null list leaves the
                // panel empty.
                this.flowLayoutPanelBuddies.Controls.Clear();
                // Each value is cast to C_Buddy; any failure ends the loop quietly and keeps the
                // rows already added.
                try
                {
                    if (this._buddies != null)
                    {
                        foreach (C_Buddy buddy in this._buddies.Values)
                        {
                            C_BuddyItem item = new C_BuddyItem(buddy);
                            this.flowLayoutPanelBuddies.Controls.Add(item);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        public void AddEmails(SortedList emails)
        {
            MailAddress mailAddress;
            foreach (string email in emails.Values)
            {
                // An address that MailAddress cannot parse skips only that entry; the others are
                // still added after any rows already present.
                try
                {
                    mailAddress = new MailAddress(email);
                    C_BuddyItem item = new C_BuddyItem(mailAddress);
                    this.flowLayoutPanelBuddies.Controls.Add(item);
                }
                catch
                {

                }
            }
        }

        private void checkBoxAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (C_BuddyItem item in this.flowLayoutPanelBuddies.Controls)
            {
                item.checkBoxBuddy.Checked = this.checkBoxAll.Checked;
            }
        }

        public string GetSelectedAddresses()
        {
            string result = string.Empty;
            bool isFirst = true;
            foreach (C_BuddyItem item in this.flowLayoutPanelBuddies.Controls)
            {
                if (item.checkBoxBuddy.Checked)
                {
                    if (!isFirst)
                    {
                        result += ", ";
                    }

                    // A row built from a C_Buddy may hold several addresses, and each part becomes
                    // its own recipient. For name Ann and text a@x;b@y the row yields "Ann" <a@x>,
                    // "Ann" <b@y>.
                    string[] emails = item.labelEmail.Text.Split(',', ';');
                    foreach (string email in emails)
                    {
                        if (!String.IsNullOrEmpty(item.labelBuddyName.Text))
                        {
                            result += "\"" + item.labelBuddyName.Text + "\" <" + email + ">, ";
                        }
                        else
                        {
                            result += email + ", ";
                        }
                    }

                    // Strips the separator left after the row's last part, so rows end up joined
                    // by a single comma and space; with nothing checked the result stays empty.
                    result = result.Trim(' ', ',');
                    isFirst = false;
                }
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private SortedList _buddies;
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanelBuddies;
        private CheckBox checkBoxAll;
    }
}
