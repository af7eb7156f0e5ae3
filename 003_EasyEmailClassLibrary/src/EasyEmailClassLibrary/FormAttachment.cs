/*
 * Shows email attachments one at a time in a window and lets the user step through them, print
 * them, save them or open them with the associated program. The constructor copies the Attachment
 * out of each C_Attachment into _attachments, and CurrentAttachment and index together track the
 * entry on screen. ShowAttachment picks a viewer by media type: pictureBox for images, the
 * read-only C_HtmlEditor for plain, HTML, XML and CSV text, and richTextBox for RTF. Prev and Next
 * move index, call SetButtons, then call ShowAttachment again, while Save and Open write the
 * content to disk through C_Attachment.SaveAttachmentAs.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Forms;
using System.IO;
using System.Text;
using EasyEmailClassLibrary.Properties;
using System.Diagnostics;
using System.Web;
using LumiSoft.Net.Mail;
using HtmlEditorClassLibrary;


namespace EasyEmailClassLibrary
{
    public partial class FormAttachment: Form
    {
        /// <summary>
        /// Flat list of the raw System.Net.Mail attachments, built once in the constructor;
        /// navigation indexes into it and never changes its contents.
        /// </summary>
        private List<Attachment> _attachments;
        /// <summary>
        /// Attachment currently shown; it is looked up with IndexOf in _attachments, so it must be
        /// an entry of that list to be found.
        /// </summary>
        private Attachment _currentAttachment;
        /// <summary>
        /// Position of _currentAttachment in _attachments; it is -1 after a failed lookup, and
        /// SetButtons reads it to enable the arrows.
        /// </summary>
        private Int32 index;

        /// <summary>
        /// Setting a non-null value also recomputes index. A value not in the list still gets
        /// stored but leaves index at -1 and shows a message box. Setting null leaves index
        /// unchanged.
        /// </summary>
        public Attachment CurrentAttachment
        {
            get { return _currentAttachment; }
            set
            {
                _currentAttachment = value;
                if (_currentAttachment != null)
                {
                    index = _attachments.IndexOf(_currentAttachment);
                    if (index < 0)
                    {
                        MessageBox.Show("Attachment not found.");
                    }
                }
            }
        }

        /// <summary>
        /// Expects a non-null list, and each C_Attachment contributes its Attachment. The first
        /// entry becomes current at index 0, or nothing is current when the list is empty.
        /// SetButtons then disables whichever arrows have nowhere to go. Visible = true shows the
        /// form before any content is loaded, and content appears only once ShowAttachment is
        /// called.
        /// </summary>
        public FormAttachment(List<C_Attachment> attachments)
        {
            InitializeComponent();
            Disposed += FormAttachment_Disposed;
            // Processes pending window messages so the newly created controls can paint before the
            // list is built.
            Application.DoEvents();

            _attachments = new List<Attachment>();
            foreach (var attachment in attachments)
            {
                _attachments.Add(attachment.Attachment);
            }

            if (CurrentAttachment != null)
            {
                index = _attachments.IndexOf(CurrentAttachment);
            }
            else
            {
                index = 0;
                // With an empty list, CurrentAttachment stays null and index stays 0, so
                // SetButtons disables both arrows (0 <= 0 and 0 >= -1).
                if (attachments.Count > 0)
                {
                    CurrentAttachment = _attachments[0];
                }
                else
                {
                    CurrentAttachment = null;
                }
            }

            SetButtons();
            Visible = true;
        }

        /// <summary>
        /// Any exception from disposing the editor is swallowed so that it does not interrupt the
        /// form's disposal.
        /// </summary>
        private void FormAttachment_Disposed(object sender, EventArgs e)
        {
            try
            {
                c_HtmlEditor.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Places the form at the top-left of the primary screen and sizes it from the working
        /// area. For example, a 1920x1040 area gives 1756x1000. Wider areas are capped at 1756, so
        /// a 2560-wide area also gives 1756.
        /// </summary>
        private void WindowSize()
        {
            Left = 0;
            Top = 0;
            Width = Screen.PrimaryScreen.WorkingArea.Width - 158 - 6;
            Height = Screen.PrimaryScreen.WorkingArea.Height - 40;
            if (Width > 1756)
            {
                Width = 1756;
            }
        }

        /// <summary>
        /// Wraps a bare Attachment in a new C_Attachment so both entry points share one display
        /// path; navigation calls this overload.
        /// </summary>
        public void ShowAttachment(Attachment attachment)
        {
            C_Attachment c = new C_Attachment(attachment);
            ShowAttachment(c);
        }

        /// <summary>
        /// Clears CurrentAttachment first, so a null argument, or one without an Attachment, leaves
        /// nothing current. All three viewers are hidden and Print is disabled; each media-type
        /// branch below then turns on the viewer it fills and re-enables Print. An unmatched type
        /// leaves only the file-name links visible. Failures while filling a viewer are swallowed
        /// so the form is still shown, while other errors go to a message box.
        /// </summary>
        public void ShowAttachment(C_Attachment attachment)
        {
            try
            {
                CurrentAttachment = null;
                if (attachment != null)
                {
                    if (attachment.Attachment != null)
                    {
                        CurrentAttachment = attachment.Attachment;
                    }
                }

                // Recomputes index for the entry being shown before SetButtons runs; an entry
                // outside _attachments gives -1, which disables the Prev arrow.
                if (CurrentAttachment != null)
                {
                    index = _attachments.IndexOf(CurrentAttachment);
                }

                SetButtons();
                c_HtmlEditor.Visible = false;
                pictureBox.Visible = false;
                richTextBox.Visible = false;
                toolStripButtonPrint.Enabled = false;
                if (attachment != null)
                {
                    try
                    {
                        // Both link labels get the same caption: the OpenAttachment resource text
                        // followed by the name from the C_Attachment's label.
                        linkLabelFileName.Text = Resources.OpenAttachment + attachment.linkLabelName.Text;
                        linkLabelFileNameBig.Text = Resources.OpenAttachment + attachment.linkLabelName.Text;

                        if (attachment.Attachment.ContentType.MediaType.ToLower().StartsWith("image"))
                        {
                            if (attachment.pictureBoxImage.Image != null)
                            {
                                pictureBox.Image = attachment.pictureBoxImage.Image;
                                // Zoom is used only when the image is larger than the box in
                                // either dimension. For example, a 3000x2000 image in a 1200x800
                                // box is scaled down with its proportions kept, while a 400x300
                                // image is centred at natural size.
                                if (pictureBox.Image.PhysicalDimension.Width > pictureBox.Width | pictureBox.Image.PhysicalDimension.Height > pictureBox.Height)
                                {
                                    pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                                }
                                else
                                {
                                    pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                                }

                                pictureBox.Visible = true;
                            }
                            toolStripButtonPrint.Enabled = true;
                        }

                        if (attachment.Attachment != null)
                        {
                            if (attachment.Attachment.ContentStream != null)
                            {
                                // Rewinds the content stream so each branch reads from the start,
                                // even when this attachment was displayed before and its stream
                                // was left at the end.
                                attachment.Attachment.ContentStream.Position = 0;
                            }

                            // Media types are compared case-insensitively by lower-casing. These
                            // branches are separate ifs, but any one type matches at most one of
                            // them.
                            if (attachment.Attachment.ContentType.MediaType.ToLower() == "text/plain")
                            {
                                c_HtmlEditor.Visible = true;

                                string s = ReadStringFromStream(attachment);
                                if (s != null)
                                {
                                    // Escapes & first so the &lt; and &gt; produced next are not
                                    // escaped a second time. CRLF becomes <br> and each tab
                                    // becomes eight non-breaking spaces. Plain spaces are left
                                    // alone, unlike in the XML and CSV branches.
                                    s = s.Replace("&", @"&amp;")
                                        .Replace("<", @"&lt;")
                                        .Replace(">", @"&gt;")
                                        .Replace("\r\n", "<br>")
                                        .Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                                }
                                c_HtmlEditor.TextHtml = s;
                                toolStripButtonPrint.Enabled = true;
                            }

                            if (attachment.Attachment.ContentType.MediaType.ToLower() == "text/html")
                            {
                                // Reads the raw bytes so C_Mime.GetHtmlEncoding can choose the
                                // character encoding from them before the text is decoded.
                                byte[] b = new byte[attachment.Attachment.ContentStream.Length];
                                attachment.Attachment.ContentStream.Read(b, 0, (int)attachment.Attachment.ContentStream.Length);
                                Encoding encoder = C_Mime.GetHtmlEncoding(b);
                                string s = encoder.GetString(b);
                                c_HtmlEditor.Visible = true;
                                c_HtmlEditor.TextHtml = s;
                                toolStripButtonPrint.Enabled = true;
                            }

                            if (attachment.Attachment.ContentType.MediaType.ToLower() == "text/xml")
                            {
                                richTextBox.Clear();
                                byte[] b = new byte[attachment.Attachment.ContentStream.Length];
                                attachment.Attachment.ContentStream.Read(b, 0, (int)attachment.Attachment.ContentStream.Length);
                                // UTF-8 is the fallback whenever no usable declaration is found or
                                // the parsing below throws.
                                Encoding encoder = Encoding.UTF8;

                                try
                                {
                                    // Only the first 512 bytes are decoded to look for the <?xml
                                    // ... ?> declaration, so a declaration is honoured only if it
                                    // appears there.
                                    string s = Encoding.UTF8.GetString(b, 0, Math.Min(512, b.Length));

                                    int beginTagPosition = s.IndexOf(@"<?xml ", StringComparison.CurrentCultureIgnoreCase);
                                    if (beginTagPosition >= 0)
                                    {
                                        int endTagPosition = s.IndexOf(@"?>", beginTagPosition, StringComparison.CurrentCultureIgnoreCase);
                                        if (endTagPosition > beginTagPosition)
                                        {
                                            // Narrows s to just the declaration, e.g. <?xml
                                            // version="1.0" encoding="utf-8"?>, so the encoding
                                            // search cannot match document content.
                                            s = s.Substring(beginTagPosition, endTagPosition - beginTagPosition + 2);

                                            int encodingTagPosition = s.IndexOf(@"encoding=", StringComparison.CurrentCultureIgnoreCase);
                                            // With encoding="utf-8" at position p, p+9 is the
                                            // opening quote and p+10 is the first letter, so a
                                            // search from p+11 stops at the closing quote. The
                                            // substring from p+9 is "utf-8 with its leading quote,
                                            // which Trim removes, giving utf-8 for
                                            // Encoding.GetEncoding. An unknown name throws and is
                                            // swallowed, which keeps UTF-8.
                                            int endEncodingTagPosition = s.IndexOfAny(new char[] { ' ', '"', '\'', '?' }, encodingTagPosition + 11);
                                            if (endEncodingTagPosition > encodingTagPosition)
                                            {
                                                string se = s.Substring(encodingTagPosition + 9, endEncodingTagPosition - encodingTagPosition - 9).Trim(new char[] { ' ', '"', '\'' });
                                                encoder = Encoding.GetEncoding(se);
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                string text = encoder.GetString(b);
                                // Decodes the whole buffer and reformats it with C_XmlFormater,
                                // then HTML-encodes it. Spaces, tabs and line breaks are turned
                                // into &nbsp; and <br> so the indentation survives HTML rendering.
                                text = C_XmlFormater.XmlFormater(text, false);
                                c_HtmlEditor.Visible = true;
                                string formatedText = HttpUtility.HtmlEncode(text);
                                c_HtmlEditor.TextHtml = formatedText.Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;").Replace(@" ", "&nbsp;").Replace("\r\n", "<br>").Replace("\n", "<br>");
                                toolStripButtonPrint.Enabled = true;
                            }

                            if (attachment.Attachment.ContentType.MediaType.ToLower() == "text/rtf")
                            {
                                richTextBox.Clear();
                                // Loads the RTF straight from the stream. The box is shown only
                                // when the loaded document has text, but Print is enabled either
                                // way.
                                richTextBox.LoadFile(attachment.Attachment.ContentStream, RichTextBoxStreamType.RichText);
                                if (!string.IsNullOrEmpty(richTextBox.Text))
                                {
                                    richTextBox.Visible = true;
                                }
                                toolStripButtonPrint.Enabled = true;
                            }

                            // CSV here, and the plain/text type below, are decoded as UTF-8 and
                            // rendered like the XML output, with spaces kept as &nbsp;.
                            if (attachment.Attachment.ContentType.MediaType.ToLower() == "text/csv")
                            {
                                c_HtmlEditor.Visible = true;
                                string formatedText = HttpUtility.HtmlEncode(ReadStringFromStream(attachment, Encoding.UTF8));
                                c_HtmlEditor.TextHtml = formatedText.Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;").Replace(@" ", "&nbsp;").Replace("\r\n", "<br>").Replace("\n", "<br>");
                                toolStripButtonPrint.Enabled = true;
                            }

                            if (attachment.Attachment.ContentType.MediaType.ToLower() == "plain/text")
                            {
                                c_HtmlEditor.Visible = true;
                                string formatedText = HttpUtility.HtmlEncode(ReadStringFromStream(attachment, Encoding.UTF8));
                                c_HtmlEditor.TextHtml = formatedText.Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;").Replace(@" ", "&nbsp;").Replace("\r\n", "<br>").Replace("\n", "<br>");
                                toolStripButtonPrint.Enabled = true;
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Shows the form even when filling a viewer failed; for a null argument
                    // nothing is shown.
                    Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// UTF-8 default overload, used by the text/plain branch.
        /// </summary>
        private static string ReadStringFromStream(C_Attachment attachment)
        {
            return ReadStringFromStream(attachment, Encoding.UTF8);
        }

        /// <summary>
        /// Rewinds the content stream and reads all of it with the given encoding. Any failure,
        /// such as a missing stream, returns null instead of throwing.
        /// </summary>
        private static string ReadStringFromStream(C_Attachment attachment, Encoding encoding)
        {
            try
            {
                attachment.Attachment.ContentStream.Position = 0;
                StreamReader reader = new StreamReader(attachment.Attachment.ContentStream, encoding);
                string s = reader.ReadToEnd();
                return s;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Centres the toolbar horizontally on every repaint of the bottom panel. For example, an
        /// 800-pixel panel and a 300-pixel toolbar give Left = 250.
        /// </summary>
        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {
            Control control = (Control)sender;
            toolStripMain.Left = control.Width / 2 - toolStripMain.Width / 2;
        }

        /// <summary>
        /// Steps back one entry, first recomputing index from CurrentAttachment so it matches what
        /// is shown. The result is clamped to 0..Count-1, so from index 0 it stays at 0. With an
        /// empty list, _attachments[0] throws and the error ends up in a message box.
        /// </summary>
        private void toolStripButtonPrevMessage_Click(object sender, EventArgs e)
        {
            try
            {
                if (_attachments != null)
                {
                    if (CurrentAttachment != null)
                    {
                        index = _attachments.IndexOf(CurrentAttachment);
                    }

                    index--;
                    if (index >= _attachments.Count)
                    {
                        index = _attachments.Count - 1;
                    }

                    if (index < 0)
                    {
                        index = 0;
                    }

                    SetButtons();
                    ShowAttachment(_attachments[index]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mirror of the Prev handler. From the last of 3 entries, index 2 becomes 3 and is clamped
        /// back to 2.
        /// </summary>
        private void toolStripButtonNextMessage_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentAttachment != null)
                {
                    index = _attachments.IndexOf(CurrentAttachment);
                }

                index++;
                if (index >= _attachments.Count)
                {
                    index = _attachments.Count - 1;
                }

                if (index < 0)
                {
                    index = 0;
                }

                SetButtons();
                ShowAttachment(_attachments[index]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Enables both arrows, then disables Prev at the first entry (or at -1) and Next at the
        /// last; with a single attachment both end up disabled.
        /// </summary>
        private void SetButtons()
        {
                toolStripButtonPrevMessage.Enabled = true;
                toolStripButtonNextMessage.Enabled = true;

                if (index <= 0)
                {
                    toolStripButtonPrevMessage.Enabled = false;
                }

                if (index >= _attachments.Count - 1)
                {
                    toolStripButtonNextMessage.Enabled = false;
                }
            }

        /// <summary>
        /// Suggests a file name from C_Attachment.GetAttachmentFileName. If that throws or returns
        /// an empty name, it falls back to a random number plus the extension of the attachment's
        /// Name, so report.pdf gives something like 184736251.pdf. After saving, the folder holding
        /// the file is opened with Process.Start.
        /// </summary>
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentAttachment != null)
                {
                    try
                    {
                        saveFileDialog.FileName = C_Attachment.GetAttachmentFileName(CurrentAttachment);
                        if (string.IsNullOrEmpty(saveFileDialog.FileName))
                        {
                            throw new Exception("Bad attachment file name");
                        }
                    }
                    catch
                    {
                        string extension = null;
                        try
                        {
                            extension = Path.GetExtension(CurrentAttachment.Name);
                        }
                        catch
                        {
                        }
                        Random rnd = new Random();
                        saveFileDialog.FileName = rnd.Next() + extension;
                    }

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        C_Attachment c = new C_Attachment(CurrentAttachment);
                        c.SaveAttachmentAs(CurrentAttachment, saveFileDialog.FileName, false);
                        Process.Start(Path.GetDirectoryName(saveFileDialog.FileName));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Prints what the matching viewer holds: images from the picture box through C_PrintImage,
        /// and text types from the HTML editor's current content. RTF is first put into the editor
        /// as HTML-encoded plain text, replacing what was there, so its formatting is not printed.
        /// </summary>
        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentAttachment != null)
                {
                    string mediaType = CurrentAttachment.ContentType.MediaType.ToLower();

                    if (mediaType.StartsWith("image"))
                    {
                        C_PrintImage c_PrintImage = new C_PrintImage();
                        c_PrintImage.PrintImage(pictureBox.Image);
                    }

                    if (mediaType.StartsWith("text/plain"))
                    {
                        c_HtmlEditor.Print();
                    }

                    if (mediaType.StartsWith("text/html"))
                    {
                        c_HtmlEditor.Print();
                    }

                    if (mediaType.StartsWith("text/xml"))
                    {
                        c_HtmlEditor.Print();
                    }

                    if (mediaType.StartsWith("text/rtf"))
                    {
                        string formatedText = HttpUtility.HtmlEncode(richTextBox.Text);
                        c_HtmlEditor.TextHtml = formatedText.Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;").Replace(@" ", "&nbsp;").Replace("\r\n", "<br>").Replace("\n", "<br>");
                        c_HtmlEditor.Print();
                    }

                    if (mediaType.StartsWith("text/csv"))
                    {
                        c_HtmlEditor.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            OpenAttachment();
        }

        /// <summary>
        /// Writes the attachment into the system temp folder under its own file name, then passes
        /// that path to Process.Start so the shell opens it with the associated program. A failure
        /// to get the name shows the NoAttachmentFileName message, while save or launch failures
        /// are swallowed without feedback. The Open button and both file-name links all call this
        /// method.
        /// </summary>
        public void OpenAttachment()
        {
            try
            {
                if (CurrentAttachment != null)
                {
                    if (CurrentAttachment.ContentStream != null)
                    {
                        string fileName = Path.GetTempPath();
                        try
                        {
                            fileName += C_Attachment.GetAttachmentFileName(CurrentAttachment);
                        }
                        catch
                        {
                            throw new Exception(Resources.NoAttachmentFileName);
                        }
                        
                        try
                        {
                            C_Attachment c = new C_Attachment(CurrentAttachment);
                            c.SaveAttachmentAs(CurrentAttachment, fileName, false);
                            Process.Start(fileName);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        MessageBox.Show(Resources.NoContentStream);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void linkLabelFileName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenAttachment();
        }

        private void linkLabelFileNameBig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenAttachment();
        }

        private void toolStripButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void toolStripMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Sizing happens on Load, after the constructor has already made the form visible.
        /// </summary>
        private void FormAttachment_Load(object sender, EventArgs e)
        {
            WindowSize();
        }
    }
}
