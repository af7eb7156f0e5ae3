using System;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Modeless wait window with a message, an optional subtitle, progress bar and Cancel button.
    /// The caller polls Cancel while it works.
    /// </summary>
    public partial class FormWait : Form
    {
        private bool _cancel;

        /// <summary>
        /// Form initialization
        /// </summary>
        public FormWait()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets whether the user clicked Cancel.
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _cancel = true;
            buttonCancel.Enabled = false;
        }
    }
}
