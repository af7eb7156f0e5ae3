namespace EasyEmailClient
{
    /// <summary>
    /// Asks for the incoming password of an account; the caller reads textBoxPassword after OK.
    /// </summary>
    public class FormPassword : FormOutgoingPassword
    {
        /// <summary>
        /// Form initialization for the given account.
        /// </summary>
        public FormPassword(C_Account account)
        {
            Text = "Password";
            labelAccount.Text = account.AccountNameFriendly;
            labelLoginName.Text = account.LoginName;
        }
    }
}
