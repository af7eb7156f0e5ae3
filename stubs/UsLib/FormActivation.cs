// Stand-in for FormActivation of the maker's licence library, which is not available here.
// The key check of that library cannot be had, so this dialog refuses every key: entering one
// never changes the licence status.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using C_UsLib;

namespace C_UsLibPublic
{
    /// <summary>
    /// Activation dialog: takes a licence key and refuses it.
    /// </summary>
    public partial class FormActivation : Form
    {
        private C_AppInfo.TStatValue _statValue;

        private FormActivation(C_AppInfo.TStatValue statValue, bool showPurchaseLink)
        {
            InitializeComponent();
            _statValue = statValue;
            Text = statValue.ApplicationName;
            linkLabelPurchase.Text = statValue.PurchaseUrl;
            linkLabelPurchase.Visible = showPurchaseLink;
        }

        /// <summary>
        /// Shows the dialog modally; the result is never a successful activation.
        /// </summary>
        public static DialogResult ShowDialog(C_AppInfo.TStatValue statValue, bool showPurchaseLink)
        {
            using (FormActivation form = new FormActivation(statValue, showPurchaseLink))
            {
                return form.ShowDialog();
            }
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            labelResult.Text = "The key \"" + textBoxKey.Text.Trim() + "\" is not valid for " + _statValue.ApplicationName + ".";
        }

        private void linkLabelPurchase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(_statValue.PurchaseUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
    }
}
