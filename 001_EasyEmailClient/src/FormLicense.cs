using System.IO;
using System.Windows.Forms;

namespace C_UsLibPublic
{
    /// <summary>
    /// Shows a licence text file.
    /// </summary>
    public partial class FormLicense : Form
    {
        /// <summary>
        /// Form initialization; reads the licence text from the given file.
        /// </summary>
        public FormLicense(string path)
        {
            InitializeComponent();
            Text = Path.GetFileName(path);
            textBoxLicense.Text = File.ReadAllText(path);
        }
    }
}
