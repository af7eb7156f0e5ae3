using System.Windows.Forms;

namespace HtmlEditorClassLibrary
{
    /// <summary>
    /// Shows the HTML source of the editor's document for editing.
    /// </summary>
    public partial class FormTextEditor : Form
    {
        public FormTextEditor()
        {
            InitializeComponent();
        }
    }
}
