using System;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Edits how an account logs on to its outgoing (SMTP) server: with the incoming login,
    /// with its own login name and password, or with SPA.
    /// </summary>
    public partial class FormOutgoingAuth : Form
    {
        private C_Account _account;

        /// <summary>
        /// Form initialization
        /// </summary>
        public FormOutgoingAuth()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the account whose outgoing logon settings are edited.
        /// </summary>
        public C_Account Account
        {
            get { return _account; }
            set { _account = value; }
        }

        /// <summary>
        /// Shows the account's settings.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            radioButtonIncoming.Checked = Account.AutenticationTypeOutgoing == C_Email.AutenticationTypeOutgoing.PASSWORD_INCOMING;
            radioButtonLogin.Checked = Account.AutenticationTypeOutgoing == C_Email.AutenticationTypeOutgoing.PASSWORD_OUTGOING;
            radioButtonSpa.Checked = Account.AutenticationTypeOutgoing == C_Email.AutenticationTypeOutgoing.PASSWORD_SPA;
            textBoxLoginName.Text = Account.LoginNameOutgoing;
            textBoxPassword.Text = Account.PasswordOutgoing;
            checkBoxRememberPassword.Checked = Account.RememberPasswordOutgoing;
            radioButton_CheckedChanged(this, e);
            base.OnLoad(e);
        }

        /// <summary>
        /// The login fields are used only when the incoming login is not reused.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxLogin.Enabled = !radioButtonIncoming.Checked;
        }

        /// <summary>
        /// Stores the settings; a password that is not remembered is left empty, so sending asks for it.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (radioButtonIncoming.Checked)
            {
                Account.AutenticationTypeOutgoing = C_Email.AutenticationTypeOutgoing.PASSWORD_INCOMING;
            }
            else if (radioButtonLogin.Checked)
            {
                Account.AutenticationTypeOutgoing = C_Email.AutenticationTypeOutgoing.PASSWORD_OUTGOING;
            }
            else
            {
                Account.AutenticationTypeOutgoing = C_Email.AutenticationTypeOutgoing.PASSWORD_SPA;
            }
            Account.LoginNameOutgoing = textBoxLoginName.Text;
            Account.RememberPasswordOutgoing = checkBoxRememberPassword.Checked;
            Account.PasswordOutgoing = checkBoxRememberPassword.Checked ? textBoxPassword.Text : null;
        }
    }
}
