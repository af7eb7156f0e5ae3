using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Asks for a password; the caller fills labelAccount and labelLoginName and reads
    /// textBoxPassword after OK.
    /// </summary>
    public partial class FormOutgoingPassword : Form
    {
        /// <summary>
        /// Form initialization
        /// </summary>
        public FormOutgoingPassword()
        {
            InitializeComponent();
        }
    }
}
