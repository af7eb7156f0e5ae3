using System;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Modeless progress window with a Cancel button; the caller moves progressBar and polls Cancel.
    /// </summary>
    public partial class FormProgessBar : Form
    {
        private bool _cancel;

        /// <summary>
        /// Form initialization
        /// </summary>
        public FormProgessBar()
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
