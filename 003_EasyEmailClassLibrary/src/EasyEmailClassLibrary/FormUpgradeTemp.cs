/*
 * Shows a small always-on-top dialog with two progress levels by writing percentages into the two
 * progress bars of its embedded C_UpgradeVisual, and repaints each bar at once.
 */
using System;
using System.Windows.Forms;

namespace EasyEmailClassLibrary
{
    public partial class FormUpgradeTemp : Form
    {
        public FormUpgradeTemp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the major bar first, then the minor one; values outside a bar's range make
        /// ProgressBar throw.
        /// </summary>
        public void Progress(Int32 percentMajor, Int32 percentMinor)
        {
            ProgressMajor(percentMajor);
            ProgressMinor(percentMinor);
        }

        public void ProgressMinor(Int32 percentMinor)
        {
            c_UpgradeVisual.progressBarRow.Value = percentMinor;
            c_UpgradeVisual.progressBarRow.Update();
        }

        public void ProgressMajor(Int32 percentMajor)
        {
            c_UpgradeVisual.progressBarTable.Value = percentMajor;
            c_UpgradeVisual.progressBarTable.Update();
        }
    }
}
