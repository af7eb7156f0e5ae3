using System;
using System.Data;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Lists, edits, switches on/off and runs the message filters of one account, like the
    /// Filters tab of FormSettings.
    /// </summary>
    public partial class FormAccountFilters : Form
    {
        private readonly C_Account _account;
        private readonly C_Filters _filters = new C_Filters();
        private DataSet _dsFilters;

        /// <summary>
        /// Loads the filters of the account.
        /// </summary>
        public FormAccountFilters(C_Account account)
        {
            InitializeComponent();
            _account = account;
            BindFilters();
        }

        #region Methods
        private void BindFilters()
        {
            try
            {
                _dsFilters = _filters.Load(_account);
                dataGridViewFilters.DataSource = _dsFilters.Tables[0];
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Writes the changes and reads the filters again.
        /// </summary>
        private void SaveFilters()
        {
            try
            {
                _filters.Save(_dsFilters);
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
            // Runs even when Save threw, so _dsFilters is replaced by a fresh Load and a change
            // that failed to save disappears from the grid.
            BindFilters();
        }

        private DataRow CurrentRow()
        {
            // Null when the grid has no current row or it is not bound to a DataRowView.
            DataRowView view = dataGridViewFilters.CurrentRow == null ? null : dataGridViewFilters.CurrentRow.DataBoundItem as DataRowView;
            return view == null ? null : view.Row;
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            // Stays null when the first Load threw.
            if (_dsFilters == null)
            {
                return;
            }
            // The new row joins the table only after the editor confirms, so a cancelled edit
            // leaves the table unchanged.
            DataRow row = _dsFilters.Tables[0].NewRow();
            if (new FormFilterEditor(_account).EditRow(row))
            {
                _dsFilters.Tables[0].Rows.Add(row);
                SaveFilters();
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            DataRow row = CurrentRow();
            if (row != null && new FormFilterEditor(_account).EditRow(row))
            {
                SaveFilters();
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            DataRow row = CurrentRow();
            if (row != null)
            {
                row.Delete();
                SaveFilters();
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            DataRow row = CurrentRow();
            if (row != null)
            {
                _filters.DoFilterRow(row, true);
            }
        }

        /// <summary>
        /// Enabled is stored as "True" or DBNull, as on the Filters tab.
        /// </summary>
        private void dataGridViewFilters_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != ColumnEnabled.Index)
            {
                return;
            }
            DataRow row = ((DataRowView)dataGridViewFilters.Rows[e.RowIndex].DataBoundItem).Row;
            // The grid is read-only, so a click on the Enabled cell flips the stored value here:
            // an empty value (DBNull prints as "") becomes "True", and any other value, even
            // "False", becomes DBNull.
            row["Enabled"] = String.IsNullOrEmpty(row["Enabled"].ToString()) ? (object)bool.TrueString : DBNull.Value;
            SaveFilters();
        }
        #endregion
    }
}
