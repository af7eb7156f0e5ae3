/*
 * About box built on C_UsLibPublic.FormAbout, adding a link that opens the Apache license text
 * kept in the spamassassin folder. The static ShowDialog overloads create, configure and show one
 * instance per call. The box is modal when showTime is 0 and modeless otherwise.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;
using C_UsLibPublic;

namespace EasyEmailClient
{
    /// <summary>
    /// Summary description for FormAbout.
    /// </summary>
    public class FormAboutEasyEmail : C_UsLibPublic.FormAbout
    {
        /// <summary>
        /// This is non-null only while ShowDialog is inside its block, so a second call made while
        /// the modal box is still open returns DialogResult.None without showing another box.
        /// </summary>
        static FormAboutEasyEmail formAbout;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FormAboutEasyEmail()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        public FormAboutEasyEmail(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            InitializeComponent();
        }
        /// <summary>
        /// This constructor calls Init only, not InitializeComponent, so the Apache link and the
        /// resource layout are not set up on instances made this way.
        /// </summary>
        public FormAboutEasyEmail(C_UsLib.C_AppInfo.TStatValue statValue, int showTime, string applicationName)
        {
            this.Init(statValue, showTime, applicationName);
        }
        
        public static DialogResult ShowDialog(C_UsLib.C_AppInfo.TStatValue statValue, string applicationName)
        {
            return ShowDialog(statValue, true, 0, applicationName);
        }
        public static DialogResult ShowDialog(C_UsLib.C_AppInfo.TStatValue statValue, bool showImage, string applicationName)
        {
            return ShowDialog(statValue, showImage, 0, applicationName);
        }
        /// <summary>
        /// A non-zero showTime becomes the interval, in milliseconds, of the inherited
        /// timerAutoClose, which is then enabled; the form is shown modelessly and None is returned
        /// at once. With 0, the call waits for the dialog and returns its result.
        /// </summary>
        public static DialogResult ShowDialog(C_UsLib.C_AppInfo.TStatValue statValue, bool showImage, int showTime, string applicationName)
        {
            DialogResult res = DialogResult.None;
            if (formAbout == null)
            {
                formAbout = new FormAboutEasyEmail();
                formAbout.Init(statValue, showTime, applicationName);
                formAbout.StatValue = statValue;
                formAbout.pictureBoxLogo.Visible = showImage;
                if (showTime != 0)
                {
                    formAbout.timerAutoClose.Interval = showTime;
                    formAbout.timerAutoClose.Enabled = true;
                }
                if (showTime == 0)
                {
                    res = formAbout.ShowDialog();
                }
                else
                {
                    formAbout.Show();
                }
                formAbout = null;
            }
            return res;
        }
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAboutEasyEmail));
            this.linkLabelApache = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.panelImage.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelText.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            // 
            // labelSubtitle
            // 
            resources.ApplyResources(this.labelSubtitle, "labelSubtitle");
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            // 
            // panelImage
            // 
            resources.ApplyResources(this.panelImage, "panelImage");
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.linkLabelApache);
            resources.ApplyResources(this.panelText, "panelText");
            this.panelText.Controls.SetChildIndex(this.labelAppName, 0);
            this.panelText.Controls.SetChildIndex(this.labelDescription, 0);
            this.panelText.Controls.SetChildIndex(this.linkLabelLicense, 0);
            this.panelText.Controls.SetChildIndex(this.labelLicenseType, 0);
            this.panelText.Controls.SetChildIndex(this.linkLabelLicenseNumber, 0);
            this.panelText.Controls.SetChildIndex(this.labelWarning, 0);
            this.panelText.Controls.SetChildIndex(this.linkLabelAppInfo, 0);
            this.panelText.Controls.SetChildIndex(this.linkLabelApache, 0);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // labelWarning
            // 
            resources.ApplyResources(this.labelWarning, "labelWarning");
            // 
            // linkLabelLicenseNumber
            // 
            resources.ApplyResources(this.linkLabelLicenseNumber, "linkLabelLicenseNumber");
            // 
            // labelAppName
            // 
            resources.ApplyResources(this.labelAppName, "labelAppName");
            // 
            // linkLabelAppInfo
            // 
            resources.ApplyResources(this.linkLabelAppInfo, "linkLabelAppInfo");
            // 
            // linkLabelApache
            // 
            resources.ApplyResources(this.linkLabelApache, "linkLabelApache");
            this.linkLabelApache.Name = "linkLabelApache";
            this.linkLabelApache.TabStop = true;
            this.linkLabelApache.UseCompatibleTextRendering = true;
            this.linkLabelApache.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelApache_LinkClicked);
            // 
            // FormAboutEasyEmail
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "FormAboutEasyEmail";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.panelImage.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelText.ResumeLayout(false);
            this.panelText.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.LinkLabel linkLabelApache;

        private void linkLabelApache_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The license path is fixed under the startup folder; any failure creating or
                // showing the license form is caught and dropped.
                C_UsLibPublic.FormLicense frmLicense = new C_UsLibPublic.FormLicense(Application.StartupPath + @"\spamassassin\doc\LICENSE-Apache.txt");
                frmLicense.Show();
            }
            catch { }

        }
    }
}
