using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Mail;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using EasyEmailClient.Properties;
using FirebirdSql.Data.FirebirdClient;

namespace EasyEmailClient
{
    /// <summary>
    /// One buddy tile in the sidebar: photo, name and, in preview mode, the count of unread
    /// messages from the buddy. Clicking it opens the message list filtered to the buddy.
    /// </summary>
    public partial class C_Buddy : UserControl
    {
        #region Fields

        private C_Buddies _buddies;
        private int _buddyId = int.MinValue;
        private bool _hiddeBuddy;
        private bool _enableToolTips = true;
        private bool _blockUnsecureContent = true;
        private string _emailAddressesString;
        private string _filter;
        private int _orderIndex;
        private DataRow _row;
        private DataRowState _rowState = DataRowState.Unchanged;
        private string _state;

        #endregion

        /// <summary>
        /// A new tile has no id yet (int.MinValue), so C_Buddies.AddBuddy gives it the next one.
        /// </summary>
        public C_Buddy()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// The container the tile belongs to.
        /// </summary>
        public C_Buddies Buddies
        {
            get { return _buddies; }
            set { _buddies = value; }
        }

        /// <summary>
        /// Database id; int.MinValue until one is assigned.
        /// </summary>
        public int BuddyId
        {
            get { return _buddyId; }
            set { _buddyId = value; }
        }

        /// <summary>
        /// Hidden buddies are shown only while the "show hidden buddies" setting is on.
        /// </summary>
        public bool HiddeBuddy
        {
            get { return _hiddeBuddy; }
            set { _hiddeBuddy = value; }
        }

        /// <summary>
        /// Shows the name and addresses as a tooltip over the tile.
        /// </summary>
        public bool EnableToolTips
        {
            get { return _enableToolTips; }
            set
            {
                _enableToolTips = value;
                toolTipBuddy.Active = value;
                SetToolTips();
            }
        }

        /// <summary>
        /// Blocks external content in messages from this buddy.
        /// </summary>
        public bool BlockUnsecureContent
        {
            get { return _blockUnsecureContent; }
            set { _blockUnsecureContent = value; }
        }

        /// <summary>
        /// The buddy's addresses, separated by comma or semicolon.
        /// </summary>
        public string EmailAddressesString
        {
            get { return _emailAddressesString; }
            set
            {
                _emailAddressesString = value;
                SetToolTips();
            }
        }

        /// <summary>
        /// The valid bare addresses of EmailAddressesString.
        /// </summary>
        public string[] EmailAddresses
        {
            get { return GetEmailAddresses(_emailAddressesString).ToArray(); }
        }

        /// <summary>
        /// Filter definition (C_FilterBuilder XML) limiting the buddy's message list.
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        /// <summary>
        /// SQL condition built from Filter; null without a filter.
        /// </summary>
        public string FilterSql
        {
            get { return string.IsNullOrEmpty(_filter) ? null : C_FilterBuilder.GetSql(_filter); }
        }

        /// <summary>
        /// Position of the tile in the sidebar.
        /// </summary>
        public int OrderIndex
        {
            get { return _orderIndex; }
            set { _orderIndex = value; }
        }

        /// <summary>
        /// The BUDDIES row the tile was loaded from or saved to.
        /// </summary>
        public DataRow Row
        {
            get { return _row; }
            set { _row = value; }
        }

        /// <summary>
        /// Tells C_Buddies.SaveBudies whether to insert, update or delete the row.
        /// </summary>
        public DataRowState RowState
        {
            get { return _rowState; }
            set { _rowState = value; }
        }

        /// <summary>
        /// Stored state flags of the buddy.
        /// </summary>
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the bare addresses of a comma or semicolon separated list, skipping invalid ones.
        /// </summary>
        public static List<string> GetEmailAddresses(string emailAddressesString)
        {
            List<string> addresses = new List<string>();
            if (string.IsNullOrEmpty(emailAddressesString))
            {
                return addresses;
            }
            foreach (string part in emailAddressesString.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    addresses.Add(new MailAddress(part.Trim()).Address);
                }
                catch (FormatException)
                {
                }
            }
            return addresses;
        }

        /// <summary>
        /// Lays the tile out for the sidebar's display mode and width.
        /// </summary>
        public void ResizeBuddy()
        {
            FormBuddies formBuddies = FindForm() as FormBuddies;
            BuddyDisplayMode mode = formBuddies == null ? BuddyDisplayMode.Normal : formBuddies.DisplayMode;
            if (Parent != null)
            {
                Width = Parent.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            }

            pictureBoxBuddy.Visible = mode != BuddyDisplayMode.Minimized;
            labelInfo.Visible = mode == BuddyDisplayMode.Preview;
            pictureBoxBuddy.Dock = mode == BuddyDisplayMode.BigPhoto ? DockStyle.Fill : DockStyle.Left;
            labelBuddyName.Dock = mode == BuddyDisplayMode.BigPhoto ? DockStyle.Bottom : DockStyle.Top;
            switch (mode)
            {
                case BuddyDisplayMode.Minimized:
                    Height = labelBuddyName.Height + Padding.Vertical;
                    break;
                case BuddyDisplayMode.BigPhoto:
                    Height = Width + labelBuddyName.Height;
                    break;
                default:
                    Height = 48 + Padding.Vertical;
                    break;
            }
        }

        /// <summary>
        /// Shows how many unread messages from the buddy are in the database.
        /// </summary>
        public void RefreshInfo()
        {
            List<string> addresses = GetEmailAddresses(_emailAddressesString);
            labelInfo.Text = Resources.StringBuddyNoMessage;
            if (addresses.Count == 0)
            {
                return;
            }
            try
            {
                using (FbConnection connection = new FbConnection(C_Data.ConnectionString))
                using (FbCommand command = connection.CreateCommand())
                {
                    string from = string.Empty;
                    for (int i = 0; i < addresses.Count; i++)
                    {
                        from += (i > 0 ? " OR " : string.Empty) + "LOWER(EMAILFROM) LIKE @e" + i;
                        command.Parameters.Add(new FbParameter("@e" + i, "%<" + addresses[i].ToLower() + ">%"));
                    }
                    command.CommandText = @"SELECT COUNT(*) FROM T_MESSAGES WHERE (FLAGS IS NULL OR LOWER(FLAGS) NOT LIKE '%\seen%')" +
                                          " AND (STAT IS NULL OR (STAT NOT LIKE '%,D,%' AND STAT NOT LIKE '%,F,%')) AND (" + from + ")";
                    connection.Open();
                    int unread = Convert.ToInt32(command.ExecuteScalar());
                    if (unread > 0)
                    {
                        labelInfo.Text = string.Format(Resources.StringBuddyUnread, unread);
                    }
                }
            }
            catch (Exception ex)
            {
                labelInfo.Text = ex.Message;
            }
        }

        private void SetToolTips()
        {
            string text = _enableToolTips ? labelBuddyName.Text + "\r\n" + _emailAddressesString : null;
            toolTipBuddy.SetToolTip(this, text);
            toolTipBuddy.SetToolTip(labelBuddyName, text);
            toolTipBuddy.SetToolTip(pictureBoxBuddy, text);
            toolTipBuddy.SetToolTip(labelInfo, text);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ResizeBuddy();
        }

        private void C_Buddy_Click(object sender, EventArgs e)
        {
            FormMessages formMessages = new FormMessages(FormMessages.StartMode.BuddyInbox);
            formMessages.SelectedBuddy = this;
            formMessages.Show();
        }

        #endregion
    }
}
