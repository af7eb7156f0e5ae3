using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    /// <summary>
    /// Block list or, with IsWhiteList, white list of senders kept in the BLOCKLIST table.
    /// White-list rows carry "WhiteList" in Stat; an entry is active while Enabled is "True".
    /// </summary>
    public partial class C_BlockList : UserControl
    {
        #region Fields
        private const string WhiteListStat = "WhiteList";
        private DbConnection _dbConnection;
        private bool _isWhiteList;
        private DataTable _tabBlockList;
        private DataTable _tabDoBlockList;
        #endregion

        /// <summary>
        /// Creates an empty list; set DbConnection and call BindData to show the entries.
        /// </summary>
        public C_BlockList()
        {
            InitializeComponent();
            labelTitle.Text = Properties.Resources.BlockList;
        }

        #region Properties
        /// <summary>
        /// Connection to the application database that holds BLOCKLIST.
        /// </summary>
        public DbConnection DbConnection
        {
            get { return _dbConnection; }
            set { _dbConnection = value; }
        }

        /// <summary>
        /// True edits the white list, false the block list.
        /// </summary>
        public bool IsWhiteList
        {
            get { return _isWhiteList; }
            set
            {
                _isWhiteList = value;
                labelTitle.Text = value ? Properties.Resources.WhiteList : Properties.Resources.BlockList;
            }
        }

        /// <summary>
        /// All entries of this list, as shown and edited in the grid.
        /// </summary>
        public DataTable TabBlockList
        {
            get { return _tabBlockList; }
            set { _tabBlockList = value; }
        }

        /// <summary>
        /// The enabled entries read by GetTableDoBlockList.
        /// </summary>
        public DataTable TabDoBlockList
        {
            get { return _tabDoBlockList; }
            set { _tabDoBlockList = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the entries of this list into TabBlockList and shows them.
        /// </summary>
        public void BindData()
        {
            if (_dbConnection == null)
            {
                return;
            }
            try
            {
                _tabBlockList = Load(_dbConnection, _isWhiteList, false);
                _tabBlockList.Columns["Enabled"].DefaultValue = bool.TrueString;
                if (_isWhiteList)
                {
                    _tabBlockList.Columns["Stat"].DefaultValue = WhiteListStat;
                }
                dataGridViewBlockList.DataSource = _tabBlockList;
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Writes added, changed and deleted entries to BLOCKLIST and reads the list again.
        /// </summary>
        public void Save()
        {
            if (_dbConnection == null || _tabBlockList == null)
            {
                return;
            }
            try
            {
                dataGridViewBlockList.EndEdit();
                C_FirebirdLite.CreateDataAdapter("Select * From BlockList", _dbConnection, true).Update(_tabBlockList);
                BindData();
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Fills TabDoBlockList with the enabled entries of the white list (true) or block list.
        /// </summary>
        public void GetTableDoBlockList(DbConnection dbConnection, bool isWhiteList)
        {
            _tabDoBlockList = Load(dbConnection, isWhiteList, true);
        }

        private static DataTable Load(DbConnection dbConnection, bool isWhiteList, bool onlyEnabled)
        {
            string sql = "Select * From BlockList Where " + (isWhiteList ? "Stat = 'WhiteList'" : "(Stat is null OR Stat <> 'WhiteList')");
            if (onlyEnabled)
            {
                sql += " AND Enabled = 'True'";
            }
            DataTable tab = new DataTable("BlockList");
            C_FirebirdLite.CreateDataAdapter(sql, dbConnection, false).Fill(tab);
            return tab;
        }

        private void dataGridViewBlockList_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            e.Cancel = MessageBox.Show(Properties.Resources.DeleteBlockList, Properties.Resources.DeleteBlockListTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
        }
        #endregion
    }
}
