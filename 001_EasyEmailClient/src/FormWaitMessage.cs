using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Small modeless window that shows a message while the caller works.
    /// </summary>
    public partial class FormWaitMessage : Form
    {
        /// <summary>
        /// Form initialization
        /// </summary>
        public FormWaitMessage()
        {
            InitializeComponent();
        }
    }
}
