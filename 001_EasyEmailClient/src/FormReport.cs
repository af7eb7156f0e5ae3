using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Shows a text report (the caller fills textBoxErrors).
    /// </summary>
    public partial class FormReport : Form
    {
        /// <summary>
        /// Form initialization
        /// </summary>
        public FormReport()
        {
            InitializeComponent();
        }
    }
}
