using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Shown by every edition check: the function is not part of the running edition, and the
    /// purchase page of the licence status is offered.
    /// </summary>
    public partial class FormLimitation : Form
    {
        /// <summary>
        /// Fills title and purchase link from the main window's licence status.
        /// </summary>
        public FormLimitation()
        {
            InitializeComponent();
            C_UsLib.C_AppInfo.TStatValue statValue = Program.FormBuddies.GetStatValue();
            Text = statValue.ApplicationName + " - " + Program.FormBuddies.AppMode.ToString();
            linkLabelPurchase.Text = statValue.PurchaseUrl;
        }

        private void linkLabelPurchase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(linkLabelPurchase.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
    }
}
