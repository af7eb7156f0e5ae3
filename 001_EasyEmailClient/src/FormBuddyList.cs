using System.Collections;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Lets the user tick buddies (C_BuddyList) whose addresses go into a recipient field.
    /// </summary>
    public partial class FormBuddyList : Form
    {
        /// <summary>
        /// Shows one row per buddy of the list (values are C_Buddy).
        /// </summary>
        public FormBuddyList(SortedList buddies)
        {
            InitializeComponent();
            c_BuddyList.Buddies = buddies;
        }

        /// <summary>
        /// The ticked buddies' addresses, comma separated, as "Name" &lt;address&gt; where a name is known.
        /// </summary>
        public string GetSelectedAddresses()
        {
            return c_BuddyList.GetSelectedAddresses();
        }
    }
}
