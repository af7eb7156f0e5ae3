using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace C_UsLibPublic
{
    /// <summary>
    /// Base About box: application name and version, licence status, and an optional
    /// automatic close after a given time.
    /// </summary>
    public partial class FormAbout : Form
    {
        private C_UsLib.C_AppInfo.TStatValue _statValue;

        /// <summary>
        /// Form initialization
        /// </summary>
        public FormAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the licence status shown by the form.
        /// </summary>
        public C_UsLib.C_AppInfo.TStatValue StatValue
        {
            get { return _statValue; }
            set { _statValue = value; }
        }

        /// <summary>
        /// Fills the form from the licence status; a nonzero showTime (milliseconds) closes it by timer.
        /// </summary>
        public void Init(C_UsLib.C_AppInfo.TStatValue statValue, int showTime, string applicationName)
        {
            StatValue = statValue;
            Text = applicationName;
            labelTitle.Text = statValue.ApplicationName;
            labelSubtitle.Text = "Version " + Application.ProductVersion;
            labelAppName.Text = applicationName;
            linkLabelAppInfo.Text = statValue.PurchaseUrl;
            labelLicenseType.Text = "Edition: " + (EasyEmailClient.C_Functions.AppMode)statValue.AppMode;
            labelWarning.Text = "Trial days used: " + statValue.ExpiredDays;
            if (showTime != 0)
            {
                timerAutoClose.Interval = showTime;
                timerAutoClose.Enabled = true;
            }
        }

        private void timerAutoClose_Tick(object sender, EventArgs e)
        {
            timerAutoClose.Enabled = false;
            Close();
        }

        private void linkLabelAppInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(StatValue.PurchaseUrl);
        }
    }
}
