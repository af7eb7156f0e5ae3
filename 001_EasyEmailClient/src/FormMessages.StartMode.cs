/*
 * Nests a five-member enumeration, StartMode, inside the partial FormMessages form so other parts
 * of that form can name it.
 */
using System.Windows.Forms;

using C_UsLibPublic;
using EasyEmailClassLibrary;
using System.Security;

using HtmlEditorClassLibrary;


namespace EasyEmailClient
{
    public partial class FormMessages : Form
    {
        public enum StartMode
        {
            AllInbox,
            AllAccounts,
            Account,
            BuddyInbox,
            FirstInbox
        }
    }
}
