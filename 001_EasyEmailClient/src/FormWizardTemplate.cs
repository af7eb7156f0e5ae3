using System;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Base form of the wizards: the pages of c_TabControlWizard are stepped with Back and Next;
    /// on the last page Next becomes Finish and raises OnButtonFinishClick.
    /// </summary>
    public partial class FormWizardTemplate : Form
    {
        #region Fields
        private bool _cancelButtonVisible = true;
        #endregion

        #region EventHandler
        /// <summary>
        /// Handler of the wizard's events.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised when Finish (Next on the last page) is clicked.
        /// </summary>
        public event EventHandler OnButtonFinishClick;
        #endregion

        #region FormWizardTemplate
        /// <summary>
        /// Form initialization
        /// </summary>
        public FormWizardTemplate()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the Next (Finish) button is enabled.
        /// </summary>
        public bool EnableNext
        {
            get { return buttonNext.Enabled; }
            set { buttonNext.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets whether the Cancel button is shown.
        /// </summary>
        public bool CancelButtonVisible
        {
            get { return _cancelButtonVisible; }
            set
            {
                _cancelButtonVisible = value;
                panelCancel.Visible = value;
            }
        }

        private bool IsLastPage
        {
            get { return c_TabControlWizard.SelectedIndex == c_TabControlWizard.TabCount - 1; }
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Back and Next follow the selected page: Back is off on the first page, Next reads Finish on the last.
        /// </summary>
        private void UpdateButtons()
        {
            buttonBack.Enabled = c_TabControlWizard.SelectedIndex > 0;
            buttonNext.Text = IsLastPage ? Properties.Resources.ButtonFinishText : Properties.Resources.ButtonNextText;
        }

        /// <summary>
        /// Sets the buttons for the page shown first.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            UpdateButtons();
            base.OnLoad(e);
        }

        private void c_TabControlWizard_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            c_TabControlWizard.Back();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (!IsLastPage)
            {
                c_TabControlWizard.Next();
            }
            else if (OnButtonFinishClick != null)
            {
                OnButtonFinishClick(this, e);
            }
        }
        #endregion
    }
}
