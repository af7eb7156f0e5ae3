using System;
using System.Data;
using System.Windows.Forms;
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    /// <summary>
    /// Hidden SQL console: runs one statement against the application database and shows the
    /// rows of a SELECT or the count of rows the statement changed.
    /// </summary>
    public partial class FormCommand : Form
    {
        /// <summary>
        /// Opens an empty console.
        /// </summary>
        public FormCommand()
        {
            InitializeComponent();
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            string sql = textBoxSql.Text.Trim();
            C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);
            try
            {
                if (sql.StartsWith("select", StringComparison.OrdinalIgnoreCase))
                {
                    DataSet result = new DataSet("DATASET");
                    Exception error = sqLite.Fill(sqLite.Connection, result, sql);
                    if (error != null)
                    {
                        throw error;
                    }
                    dataGridViewResult.DataSource = result.Tables.Count > 0 ? result.Tables[0] : null;
                    labelResult.Text = (result.Tables.Count > 0 ? result.Tables[0].Rows.Count : 0) + " rows";
                }
                else
                {
                    dataGridViewResult.DataSource = null;
                    labelResult.Text = sqLite.ExecuteNonQuery(sqLite.Connection, sql) + " rows affected";
                }
            }
            catch (Exception ex)
            {
                labelResult.Text = ex.Message;
            }
            finally
            {
                sqLite.CloseConnection();
            }
        }
    }
}
