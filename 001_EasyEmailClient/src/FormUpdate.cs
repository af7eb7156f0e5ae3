using System.Windows.Forms;
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    /// <summary>
    /// Database update window: the 003 FormUpgradeTemp (c_UpgradeVisual) that the user cannot
    /// close until ForceClose is set.
    /// </summary>
    public class FormUpdate : FormUpgradeTemp
    {
        /// <summary>
        /// Gets or sets whether the window may be closed.
        /// </summary>
        public bool ForceClose { get; set; }

        /// <summary>
        /// Refuses to close until ForceClose is set.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = !ForceClose;
            base.OnFormClosing(e);
        }
    }
}
