using System;
using System.Windows.Forms;

namespace HtmlEditorClassLibrary
{
    /// <summary>
    /// Asks for the link, the alternative text and the alignment of an image to insert.
    /// </summary>
    public partial class EnterImageForm : Form
    {
        public EnterImageForm()
        {
            InitializeComponent();
            this.comboBoxAlign.DataSource = Enum.GetValues(typeof(C_HtmlEditor.ImageAlignOption));
        }

        #region Properties

        /// <summary>
        /// The address of the image.
        /// </summary>
        public string ImageLink
        {
            get { return this.textBoxLink.Text.Trim(); }
            set { this.textBoxLink.Text = value; }
        }

        /// <summary>
        /// The alternative text of the image.
        /// </summary>
        public string ImageText
        {
            get { return this.textBoxText.Text; }
            set { this.textBoxText.Text = value; }
        }

        /// <summary>
        /// The alignment of the image.
        /// </summary>
        public C_HtmlEditor.ImageAlignOption ImageAlign
        {
            get { return (C_HtmlEditor.ImageAlignOption)this.comboBoxAlign.SelectedItem; }
            set { this.comboBoxAlign.SelectedItem = value; }
        }

        #endregion
    }
}
