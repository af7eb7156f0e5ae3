/*
 * Turns a WebBrowser into a rich HTML editor. Text assigned to TextHtml is written into the
 * browser's document, and that document is put into design mode for editing or left with design
 * mode off when the control is read-only. Toolbar buttons, menu items and most public methods lead
 * to ExecCommand, which runs a named command on the browser document. Image insertion instead runs
 * its command on a text range built from the current selection through the MSHTML interfaces. The
 * selection helpers read the _ihtmlDocument cached by the TextHtml setter, and the _readOnly flag
 * decides toolbar visibility, navigation and what TextHtml returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using mshtml;
using HtmlEditorClassLibrary.Properties;

namespace HtmlEditorClassLibrary
{
    public partial class C_HtmlEditor : UserControl
    {
        /// <summary>
        /// Compared without regard to case, through IsStringEqual, against
        /// IHTMLSelectionObject.type.
        /// </summary>
        private const string SELECT_TYPE_TEXT = "text";
        private const string SELECT_TYPE_CONTROL = "control";
        private const string SELECT_TYPE_NONE = "none";
        /// <summary>
        /// Passed to execCommand as the command name for image insertion.
        /// </summary>
        private const string HTML_COMMAND_INSERT_IMAGE = "InsertImage";
        private const string IMAGE_TAG = "IMG";
        private String _originalText = null;
        private bool _readOnly = false;
        /// <summary>
        /// Overwritten on every read of Updated, which recomputes it from the live document.
        /// </summary>
        private bool _updated = false;
        /// <summary>
        /// Mirrors panelWebBrowser.Enabled; the EnableFocus setter keeps the two in step.
        /// </summary>
        private bool _enableFocus = false;
        /// <summary>
        /// The text from the last TextHtml assignment, after ChangeContentEditable has rewritten
        /// it; TextHtml returns it only in read-only mode.
        /// </summary>
        private String _textHtml = "<html></html>";
        /// <summary>
        /// When true, a plain Enter press is rewritten as Shift+Enter; the "Standard edit mode"
        /// menu item sets it to the opposite of its check state.
        /// </summary>
        private Boolean _newLineBr = true;
        /// <summary>
        /// The MSHTML view of the browser document, captured by the TextHtml setter. It is null
        /// until then, and SelectedText, GetTextRange and GetFirstControl all read it.
        /// </summary>
        private IHTMLDocument2 _ihtmlDocument = null;

        public C_HtmlEditor()
        {
            // The designer wiring must run first, because every control used below is created
            // there.
            InitializeComponent();
            try
            {
                this.GotFocus += new EventHandler(C_HtmlEditor_GotFocus);
                this.webBrowserEditor.GotFocus += new EventHandler(webBrowserEditor_GotFocus);
                // Assigning null runs the full TextHtml setter, which loads an empty editable
                // document and caches _ihtmlDocument.
                this.TextHtml = null;
                foreach (FontFamily family in FontFamily.Families)
                {
                    this.toolStripComboBoxFont.Items.Add(family.Name);
                }
                // FindString returns -1 when no installed family starts with "Calibri", which
                // leaves the combo with no selection. Any other index raises SelectedIndexChanged,
                // which applies that font to the document.
                this.toolStripComboBoxFont.SelectedIndex = this.toolStripComboBoxFont.FindString("Calibri");
                // Fills the size list with "1" through "7", the range of sizes the FontSize
                // command accepts. "3" is preselected.
                for (int size = 1; size < 8; size++)
                {
                    this.toolStripComboBoxFontSize.Items.Add(size.ToString());
                }
                this.toolStripComboBoxFontSize.SelectedIndex = this.toolStripComboBoxFontSize.FindString("3");
            }
            catch { }
        }

        /// <summary>
        /// Disabling panelWebBrowser also disables the browser it contains, so the editor cannot
        /// take input while this is false.
        /// </summary>
        public bool EnableFocus
        {
            get
            {
                return this._enableFocus;
            }
            set
            {
                this._enableFocus = value;
                if (this._enableFocus)
                {
                    this.panelWebBrowser.Enabled = true;                    
                }
                else
                {
                    this.panelWebBrowser.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Focus that reaches the browser directly re-enables the panel, so keyboard input is not
        /// blocked.
        /// </summary>
        private void webBrowserEditor_GotFocus(object sender, EventArgs e)
        {
            this.EnableFocus = true;
        }

        /// <summary>
        /// Hides the base Focus and returns nothing. The panel is enabled first, because the
        /// browser's CanFocus is false while its parent panel is disabled; focus is then passed on
        /// to the browser unless it already has it.
        /// </summary>
        public void Focus()
        {
            this.panelWebBrowser.Enabled = true;            
            base.Focus();
            if (this.webBrowserEditor.CanFocus)
            {
                if (!this.webBrowserEditor.Focused)
                {
                    this.webBrowserEditor.Focus();                    
                }                
            }            
        }

        /// <summary>
        /// Passes focus from the user control on to the embedded browser so that typing reaches the
        /// document.
        /// </summary>
        private void C_HtmlEditor_GotFocus(object sender, EventArgs e)
        {            
            this.EnableFocus = true;
            this.webBrowserEditor.Focus();            
        }

        [CategoryAttribute("RuntimeDisplay"),
         DescriptionAttribute("Toolbar background color")]
        public Color ToolbarBackColor
        {
            get { return toolStripButtons.BackColor; }
            set { toolStripButtons.BackColor = value; }
        }

        /// <summary>
        /// The getter gives the plain text of a text or caret selection. It gives null when no
        /// document is cached, when createRange yields something that is not a text range, or on
        /// any error.
        /// </summary>
        [Browsable(false)]
        public string SelectedText
        {
            get
            {
                string text = null;
                try
                {
                    IHTMLSelectionObject ihtmlSelection = this._ihtmlDocument.selection as IHTMLSelectionObject;
                    if (ihtmlSelection != null)
                    {
                        IHTMLTxtRange textRange = ihtmlSelection.createRange() as IHTMLTxtRange;
                        if (textRange != null)
                        {
                            text = textRange.text;
                        }
                    }
                }
                catch { }
                return text;
            }
            set
            {
                try
                {
                    // In read-only mode the assignment is ignored; otherwise the selected text is
                    // replaced by the value, and errors are swallowed.
                    if (!this._readOnly)
                    {
                        IHTMLSelectionObject ihtmlSelection = this._ihtmlDocument.selection as IHTMLSelectionObject;
                        if (ihtmlSelection != null)
                        {
                            IHTMLTxtRange textRange = ihtmlSelection.createRange() as IHTMLTxtRange;
                            if (textRange != null)
                            {
                                textRange.text = value;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Gives a text range only for "text" or "none" selections; with no selection the range is
        /// collapsed at the caret, so commands act there. A control selection, such as a selected
        /// image, or a missing document (the NullReferenceException is caught) yields null.
        /// </summary>
        private IHTMLTxtRange GetTextRange()
        {
            IHTMLTxtRange textRange = null;
            try
            {
                IHTMLSelectionObject ihtmlSelection = this._ihtmlDocument.selection as IHTMLSelectionObject;
                if (IsStringEqual(ihtmlSelection.type, SELECT_TYPE_TEXT) || IsStringEqual(ihtmlSelection.type, SELECT_TYPE_NONE))
                {
                    // Create a text range from the current selection
                    textRange = ihtmlSelection.createRange() as IHTMLTxtRange;
                }
            }
            catch (Exception)
            {
                textRange = null;
            }
            return textRange;
        }

        /// <summary>
        /// Passes the location as the command data with the UI flag false. When GetTextRange yields
        /// null, ExecuteCommandRange does nothing.
        /// </summary>
        public void InsertImage(string imageLocation)
        {
            ExecuteCommandRange(HTML_COMMAND_INSERT_IMAGE, imageLocation);
        }

        /// <summary>
        /// If the selection is an element, it must be an image, and its href, alt and align fill
        /// the dialog. Any other element throws HtmlEditorException, which the outer catch
        /// swallows, so the call returns without showing a dialog.
        /// </summary>
        public void InsertImagePrompt()
        {
            try
            {
                string imageText = string.Empty;
                string imageUrl = string.Empty;
                ImageAlignOption imageAlign = ImageAlignOption.Left;

                // Get whatever image object we may have currently selected and replace it
                IHTMLElement firstControl = GetFirstControl();
                if (firstControl != null)
                {
                    if (IsStringEqual(firstControl.tagName, IMAGE_TAG))
                    {
                        IHTMLImgElement ihtmlImage = firstControl as IHTMLImgElement;
                        imageUrl = ihtmlImage.href;
                        imageText = ihtmlImage.alt;

                        // The align attribute is parsed without regard to case; for example
                        // "middle" becomes Middle, while an unknown word such as "justify" falls
                        // back to Left.
                        if (ihtmlImage.align != null)
                            imageAlign = (ImageAlignOption)TryParseEnum(typeof(ImageAlignOption), ihtmlImage.align, ImageAlignOption.Left);
                    }
                    else
                        throw new HtmlEditorException("Can only Insert an Image over a previous Image.", HTML_COMMAND_INSERT_IMAGE);
                }

                using (EnterImageForm ufrm = new EnterImageForm())
                {
                    ufrm.ImageLink = imageUrl;
                    ufrm.ImageText = imageText;
                    ufrm.ImageAlign = imageAlign;
                    // This needs ParentForm to be non-null; on a control that is not hosted on a
                    // form it throws, and the outer catch ends the method.
                    DefineDialogProperties(ufrm);

                    DialogResult result = ufrm.ShowDialog(this.ParentForm);
                    if (result == DialogResult.OK)
                    {
                        imageUrl = ufrm.ImageLink;
                        imageText = ufrm.ImageText;
                        imageAlign = ufrm.ImageAlign;

                        // An empty link cancels the insert even after OK.
                        if (imageUrl != string.Empty)
                        {
                            ExecuteCommandRange(HTML_COMMAND_INSERT_IMAGE, imageUrl);

                            // The selection is read again after the command, so alt and align are
                            // applied to whatever image element is selected at that point.
                            firstControl = GetFirstControl();
                            if (firstControl != null)
                            {
                                // An empty description defaults to the URL, so every image
                                // inserted here gets an alt.
                                if (imageText == string.Empty)
                                    imageText = imageUrl;

                                if (IsStringEqual(firstControl.tagName, IMAGE_TAG))
                                {
                                    IHTMLImgElement ihtmlImage = firstControl as IHTMLImgElement;
                                    ihtmlImage.alt = imageText;

                                    // Left is the default and writes no attribute; other values
                                    // are lowered, for example AbsMiddle becomes "absmiddle".
                                    if (imageAlign != ImageAlignOption.Left)
                                        ihtmlImage.align = imageAlign.ToString().ToLower();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enum.Parse with ignoreCase true also accepts numeric strings, so "4" gives value 4,
        /// which is Left. Null, empty or unknown input gives defaultValue.
        /// </summary>
        private object TryParseEnum(Type enumType, string stringValue, object defaultValue)
        {
            object parsedEnum = defaultValue;
            try
            {
                parsedEnum = Enum.Parse(enumType, stringValue, true);
            }
            catch (Exception)
            {
                parsedEnum = defaultValue;
            }
            return parsedEnum;
        }

        /// <summary>
        /// Copies the host form's font, colors, cursor and layout direction so the dialog looks
        /// like the form it opens over. ParentForm must not be null.
        /// </summary>
        private void DefineDialogProperties(Form dialog)
        {
            // Adjust the style of the displayed dialog box to match this one.
            dialog.Font = this.ParentForm.Font;
            dialog.ForeColor = this.ParentForm.ForeColor;
            dialog.BackColor = this.ParentForm.BackColor;
            dialog.Cursor = this.ParentForm.Cursor;
            dialog.RightToLeft = this.ParentForm.RightToLeft;
            dialog.StartPosition = FormStartPosition.CenterParent;
        }


        /// <summary>
        /// Gives the first element of a control selection and null for every other selection type.
        /// It also gives null for an empty control range, a missing document or any error.
        /// </summary>
        private IHTMLElement GetFirstControl()
        {
            IHTMLElement firstControl = null;
            try
            {
                IHTMLSelectionObject ihtmlSelection = _ihtmlDocument.selection as IHTMLSelectionObject;
                if (IsStringEqual(ihtmlSelection.type, SELECT_TYPE_CONTROL))
                {
                    IHTMLControlRange ihtmlControlRange = ihtmlSelection.createRange() as IHTMLControlRange;
                    if (ihtmlControlRange.length > 0)
                    {
                        firstControl = ihtmlControlRange.item(0) as IHTMLElement;
                    }
                }
            }
            catch (Exception)
            {
                firstControl = null;
            }
            return firstControl;
        }

        /// <summary>
        /// A null range, which comes from a control selection or a missing document, makes the
        /// command a silent no-op.
        /// </summary>
        private void ExecuteCommandRange(string command, object data)
        {
            IHTMLTxtRange textRange = GetTextRange();
            ExecuteCommandRange(textRange, command, data);
        }

        private void ExecuteCommandRange(IHTMLTxtRange range, string command, object data)
        {
            try
            {
                if (range != null)
                {
                    // The command runs only if the range reports it as both supported and enabled;
                    // otherwise nothing happens and nothing is reported.
                    if (range.queryCommandSupported(command) && range.queryCommandEnabled(command))
                    {
                        range.execCommand(command, false, data);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// String.Compare with ignoreCase true, so "img" equals "IMG", and two nulls also count as
        /// equal.
        /// </summary>
        private bool IsStringEqual(string tagText, string tagType)
        {
            if (String.Compare(tagText, tagType, true) != 0)
                return false;

            return true;
        }

        [Bindable(true)]
        [Browsable(false)]
        public string TextHtml
        {
            // In edit mode this is the browser's live DocumentText, so the user's edits are
            // included. In read-only mode it is the stored string, with null given as "".
            get
            {
                if (!this._readOnly)
                {
                    return this.webBrowserEditor.DocumentText;
                }
                return (this._textHtml != null) ? this._textHtml : "";                
            }
            set
            {
                try
                {
                    String tmp_str;
                    // The value is stored first so ChangeContentEditable can rewrite its
                    // ContentEditable attribute before any of it is written out.
                    this._textHtml = value;
                    this.ChangeContentEditable();
                    this._originalText = value;
                    // Navigation is allowed only in read-only mode; in edit mode the Navigating
                    // handler handles every other URL.
                    this.webBrowserEditor.AllowNavigation = this._readOnly;                    
                    // Resets the browser to a blank page, so a document exists for the DOM to be
                    // read from below.
                    this.webBrowserEditor.DocumentText = "<html></html>";
                    if (!this._readOnly)
                    {
                        this._ihtmlDocument = (this.webBrowserEditor.Document != null) ? this.webBrowserEditor.Document.DomDocument as IHTMLDocument2 : null;
                        if ((this._ihtmlDocument != null) && (this._ihtmlDocument.readyState == "loading"))
                        {
                            // The wait is capped at 1000 passes of 10 ms, about ten seconds, and
                            // ends early once readyState is "complete" or "interactive".
                            int waitCount = 1000;
                            while ((this._ihtmlDocument.readyState != "complete") && (this._ihtmlDocument.readyState != "interactive"))
                            {
                                // This loop blocks the UI thread, so pending messages are pumped
                                // to let the browser keep loading.
                                Application.DoEvents();
                                Thread.Sleep(10);
                                waitCount--;
                                if (waitCount <= 0)
                                    break;
                            }
                        }
                        if (this.webBrowserEditor.Document != null)
                        {
                            // The check ignores case, so "on" and "On" both skip the write.
                            if (this._ihtmlDocument.designMode.ToLower() != "on")
                                this._ihtmlDocument.designMode = "On";
                        }
                        // Only non-empty text that differs from what the browser already holds is
                        // written here.
                        if ((!String.IsNullOrEmpty(_textHtml)) && (!_textHtml.Equals(webBrowserEditor.DocumentText)))
                        {
                            tmp_str = this._textHtml;
                            this.webBrowserEditor.Document.OpenNew(false).Write(tmp_str);
                            Application.DoEvents();
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(_textHtml))
                            {
                                // Empty or null text gets a bare html/body skeleton, so there is a
                                // body to edit.
                                this.webBrowserEditor.Document.OpenNew(false).Write("<html><body></body></html>");
                                Application.DoEvents();
                            }
                            this._ihtmlDocument.designMode = "On";
                        }
                    }
                    else
                    {
                        if (this.webBrowserEditor.Document != null)
                        {
                            this._ihtmlDocument = this.webBrowserEditor.Document.DomDocument as IHTMLDocument2;
                            if (this._ihtmlDocument.designMode.ToLower() != "off")
                                this._ihtmlDocument.designMode = "Off";
                        }
                        // In read-only mode designMode is turned off, the text is written once,
                        // and the method returns so that the write below does not run. Without a
                        // document yet, the text is given to the browser to load.
                        if (this.webBrowserEditor.Document != null)
                            this.webBrowserEditor.Document.OpenNew(false).Write(_textHtml);
                        else
                            this.webBrowserEditor.DocumentText = _textHtml;
                        this.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);
                        return;
                    }
                    // Null becomes an empty string, and editable mode then writes the stored text
                    // into a fresh document and refreshes the browser.
                    if (this._textHtml == null)
                        this._textHtml = String.Empty;
                    tmp_str = this._textHtml;
                    this.webBrowserEditor.Document.OpenNew(false).Write(tmp_str);
                    this.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);
                }
                catch { }
            }
        }

        /// <summary>
        /// Finds the first "ContentEditable=" without regard to case and takes the value up to the
        /// next space. If that value is at most 7 characters, it is replaced by "true" or "false"
        /// to match !_readOnly. For example, in read-only mode `ContentEditable="true" ` becomes
        /// `ContentEditable=false `. With no space after the value, the length goes negative,
        /// Remove throws, and the catch leaves the text unchanged.
        /// </summary>
        private void ChangeContentEditable()
        {
            try
            {
                if (this._textHtml != null)
                {
                    bool con_editable = !this._readOnly;
                    String content_editable_Tag;
                    int cet_pos, space_pos, edit_str_length;
                    content_editable_Tag = "ContentEditable=";
                    cet_pos = _textHtml.IndexOf(content_editable_Tag, StringComparison.CurrentCultureIgnoreCase);
                    if (cet_pos >= 0)
                    {
                        space_pos = this._textHtml.IndexOf(" ", cet_pos + content_editable_Tag.Length);
                        edit_str_length = space_pos - cet_pos - content_editable_Tag.Length;
                        if (edit_str_length <= 7)
                        {
                            this._textHtml = this._textHtml.Remove(cet_pos + content_editable_Tag.Length, edit_str_length);
                            this._textHtml = this._textHtml.Insert(cet_pos + content_editable_Tag.Length, con_editable.ToString().ToLower());
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Raised after each load of the inner browser, once the editor panel has been enabled.
        /// </summary>
        public event EventHandler DocumentCompleted;

        private void webBrowserEditor_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (this.EnableFocus)
            {
                this.panelWebBrowser.Enabled = true;                
            }
            // Every completed load ends with the panel enabled, whatever EnableFocus was before.
            this.EnableFocus = true;            
            EventHandler handler = this.DocumentCompleted;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the live document source in a text dialog. In read-only mode the text box cannot
        /// be edited and the result is ignored. On OK in edit mode the text is stored and written
        /// into a fresh document directly, without the ContentEditable rewrite or the design-mode
        /// steps of TextHtml.
        /// </summary>
        private void EditHtmlSource()
        {
            try
            {
                FormTextEditor frm = new FormTextEditor();
                frm.textBoxSource.ReadOnly = this._readOnly;
                frm.textBoxSource.Text = this.webBrowserEditor.DocumentText;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (!this._readOnly)
                    {
                        this._textHtml = frm.textBoxSource.Text;
                        this.webBrowserEditor.Document.OpenNew(false);
                        this.webBrowserEditor.Document.Write(this._textHtml);
                    }
                }
            }
            catch { }
        }

        [Browsable(false)]
        public bool Updated
        {
            // The getter ignores any value set earlier. It is true when the live source has no
            // "<body></body>" (matched without regard to case), so "<html><body></body></html>"
            // gives false and "<body> </body>" gives true. It is false when _textHtml is null or
            // on error.
            get
            {
                this._updated = false;
                try
                {
                    if (this._textHtml != null)
                    {
                        this._updated = this.webBrowserEditor.DocumentText.IndexOf("<body></body>", StringComparison.CurrentCultureIgnoreCase) < 0;
                    } 
                }
                catch { }
                return this._updated;
            }
            set
            {
                this._updated = value;
            }
        }

        [Browsable(true)]
        public BorderStyle WebBrowserBorderStyle
        {
            // Applies to the panel around the browser, not to the browser itself.
            get
            {
                return this.panelWebBrowser.BorderStyle;
            }
            set
            {
                this.panelWebBrowser.BorderStyle = value;
            }
        }

        [Browsable(true)]
        public Boolean NewLineBr
        {
            get
            {
                return this._newLineBr;
            }
            set
            {
                this._newLineBr = value;
            }
        }

        [Browsable(true)]
        public Boolean ReadOnly
        {
            get
            {
                return this._readOnly;
            }
            // Only the UI and navigation change here. The document's design mode is switched the
            // next time TextHtml is assigned, while the TextHtml getter switches to the stored
            // string at once.
            set
            {
                this._readOnly = value;
                this.toolStripButtons.Visible = !this._readOnly;
                this.toolStripMenuItemStandard.Visible = !this._readOnly;
                this.toolStripSeparatorStandard.Visible = !this._readOnly;
                this.toolStripMenuItemPaste.Visible = !this._readOnly;
                this.insertImageToolStripMenuItem.Visible = !this._readOnly;
                this.webBrowserEditor.CausesValidation = !this._readOnly;
                this.webBrowserEditor.AllowNavigation = this._readOnly;
            }
        }

        private void editHtmlSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditHtmlSource();
        }

        /// <summary>
        /// Passes showUI true, so a command that has a dialog of its own, such as CreateLink, can
        /// show it.
        /// </summary>
        public void ExecCommand(String command)
        {
            this.ExecCommand(command, true, null);
        }

        /// <summary>
        /// Does nothing when the browser has no document yet.
        /// </summary>
        public void ExecCommand(String command, bool showUI, Object value)
        {
            if (this.webBrowserEditor.Document != null)
            {
                this.webBrowserEditor.Document.ExecCommand(command, showUI, value);
            }
        }

        public void Cut()
        {
            this.ExecCommand("cut");
        }

        public void Copy()
        {
            this.ExecCommand("copy");
        }

        public void Paste()
        {
            this.ExecCommand("paste");
        }

        public void SelectAll()
        {
            this.ExecCommand("SelectAll");
        }

        /// <summary>
        /// Reads the header and footer values from the registry key named by keyPath, trying the
        /// current user's key first and then the machine's. It blanks both, runs the Print command,
        /// and restores the saved values in the finally block. If no key opens, the exception is
        /// swallowed and printing goes ahead with the existing settings.
        /// </summary>
        public void Print()
        {
            String footer = @"&u&b&d";
            String header = @"&w&bPage &p of &P";
            String keyPath = @"Software\\Microsoft\\Internet Explorer\\PageSetup";
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(keyPath, true);
            try
            {
                try
                {
                    if (rk == null)
                        rk = Registry.LocalMachine.OpenSubKey(keyPath, true);
                    // The defaults are used when a value is absent, and the restore in the finally
                    // block writes them back in that case.
                    header = rk.GetValue("header", @"&w&bPage &p of &P").ToString();
                    footer = rk.GetValue("footer", @"&u&b&d").ToString();

                    rk.SetValue("header", "");
                    rk.SetValue("footer", "");
                    rk.Close();
                }
                catch
                {
                }
                ExecCommand("Print");
                // Pending messages are pumped after the Print command, before the finally block
                // puts back the saved header and footer.
                Application.DoEvents();
            }
            finally
            {
                try
                {
                    rk = Registry.CurrentUser.OpenSubKey(keyPath, true);
                    if (rk == null)
                        rk = Registry.LocalMachine.OpenSubKey(keyPath, true);
                    rk.SetValue("header", header);
                    rk.SetValue("footer", footer);
                    rk.Close();
                }
                catch
                {
                }
            }
        }

        public void Bold()
        {
            this.ExecCommand("Bold");
        }

        public void Italic()
        {
            this.ExecCommand("Italic");
        }

        public void Underline()
        {
            this.ExecCommand("Underline");
        }

        /// <summary>
        /// The font name, size and color commands all pass their value with the UI flag true.
        /// </summary>
        public void FontName(String fontName)
        {
            this.ExecCommand("FontName", true, fontName);
        }

        public void FontSize(String fontSize)
        {
            this.ExecCommand("FontSize", true, fontSize);
        }

        public void FontColor(String foreColor)
        {
            this.ExecCommand("ForeColor", true, foreColor);
        }

        public void BackgroundColor(String backColor)
        {
            this.ExecCommand("BackColor", true, backColor);
        }

        public void JustifyLeft()
        {
            this.ExecCommand("JustifyLeft");
        }

        public void JustifyCenter()
        {
            this.ExecCommand("JustifyCenter");
        }

        public void JustifyRight()
        {
            this.ExecCommand("JustifyRight");
        }

        public void InsertOrderedList()
        {
            this.ExecCommand("InsertOrderedList");
        }

        public void InsertUnorderedList()
        {
            this.ExecCommand("InsertUnorderedList");
        }

        public void CreateLink()
        {
            this.ExecCommand("CreateLink");
        }

        public void UnLink()
        {
            this.ExecCommand("UnLink");
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Cut();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.Copy();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            this.Paste();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            this.SelectAll();
        }


        private void buttonAddTo_Click(object sender, EventArgs e)
        {
            this.Cut();

        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            this.Copy();

        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
            this.Paste();

        }

        private void buttonBold_Click(object sender, EventArgs e)
        {
            this.Bold();
        }

        /// <summary>
        /// The toolbar handlers are numbered rather than named. As wired in InitializeComponent, 1
        /// to 3 are cut, copy and paste, and 4 to 6 are bold, italic and underline.
        /// toolStripButton7_Click is font color, 9 is background color, toolStripButton7_Click_1 is
        /// justify left, 10 and 11 are center and right, 12 and 13 are the lists, 14 and 15 are
        /// link and unlink, and 8 is print.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.Cut();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.Copy();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.Paste();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            this.Bold();
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            this.Italic();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            this.Underline();
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            this.Print();
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            if (this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                // ColorTranslator.ToHtml gives a name for a named color and a hex form otherwise;
                // for example RGB(255,0,0) as an unnamed color becomes "#FF0000".
                this.FontColor(ColorTranslator.ToHtml(this.colorDialog.Color));
            }
        }

        private void toolStripComboBoxFonts_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This also fires when the constructor preselects a font, so that font is applied to the
        /// empty document.
        /// </summary>
        private void toolStripComboBoxFonts_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetSelectedFont();
        }

        private void SetSelectedFont()
        {
            // Needs a selected item; SelectedItem is null when the index is -1.
            this.FontName(this.toolStripComboBoxFont.SelectedItem.ToString());
        }

        private void SetSelectedFontSize()
        {
            this.FontSize(this.toolStripComboBoxFontSize.SelectedItem.ToString());
        }

        private void toolStripComboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetSelectedFontSize();
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            if (this.colorDialogBack.ShowDialog() == DialogResult.OK)
            {
                this.BackgroundColor(ColorTranslator.ToHtml(this.colorDialogBack.Color));
            }
        }

        private void toolStripButton7_Click_1(object sender, EventArgs e)
        {
            this.JustifyLeft();
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            this.JustifyCenter();
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            this.JustifyRight();
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            this.InsertOrderedList();
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            this.InsertUnorderedList();
        }

        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            this.CreateLink();
        }

        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            this.UnLink();
        }

        /// <summary>
        /// KeyData must equal Keys.Return exactly, so Enter with modifiers passes through. The
        /// browser still handles the original Enter, the queued Backspace removes the break it
        /// made, and Shift+Enter is sent in its place. That Shift+Enter arrives as Shift|Return,
        /// which does not match, so it is not rewritten again.
        /// </summary>
        private void webBrowserEditor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (this._newLineBr)
                if (e.KeyData == Keys.Return)                
                {
                    System.Windows.Forms.SendKeys.Send("{BS}");
                    System.Windows.Forms.SendKeys.Send("+{ENTER}");
                }
        }

        /// <summary>
        /// CheckOnClick toggles Checked before Click is raised. A checked item means standard mode,
        /// so _newLineBr becomes false and Enter is left as it is.
        /// </summary>
        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            this._newLineBr = !this.toolStripMenuItemStandard.Checked;
        }

        private void webBrowserEditor_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
        }

        /// <summary>
        /// about:blank, which DocumentText and OpenNew load, is allowed through. Every other URL is
        /// cancelled; only http, https and mailto links are then opened through the shell, and any
        /// other scheme is dropped.
        /// </summary>
        private void webBrowserEditor_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            String toNavigateURL = e.Url.ToString();
            if ((toNavigateURL == null) || (toNavigateURL.ToLower() == "about:blank"))
            {
            }
            else
            {
                e.Cancel = true;
                if (IsExternalLink(e.Url))
                    System.Diagnostics.Process.Start(toNavigateURL);
            }
        }

        /// <summary>
        /// True for an absolute http, https or mailto link, the only links handed to the shell.
        /// </summary>
        public static bool IsExternalLink(Uri url)
        {
            return url != null && url.IsAbsoluteUri &&
                (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps || url.Scheme == Uri.UriSchemeMailto);
        }

        private void webBrowserEditor_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // Loading is finished when the current progress reaches the maximum.
            if (e.CurrentProgress == e.MaximumProgress)
            {
                this.timerOriginalText.Enabled = false;
            } 
        }

        private void webBrowserEditor_Validated(object sender, EventArgs e)
        {
        }

        private void timerOriginalText_Tick(object sender, EventArgs e)
        {
        }

        private void webBrowserEditor_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void toolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void toolstripInsertImage_Click(object sender, EventArgs e)
        {
            InsertImageDialog();
        }

        /// <summary>
        /// Cancelling the file picker does nothing. A chosen file's full path goes to InsertImage,
        /// which inserts only when the selection is text or a caret.
        /// </summary>
        private void InsertImageDialog()
        {
            DialogResult result = openFileDialogImage.ShowDialog();
            if (result == DialogResult.OK)
            {
                InsertImage(openFileDialogImage.FileName);
            }
        }

        /// <summary>
        /// The context menu entry takes the same file-picker path as the toolbar button.
        /// </summary>
        private void insertImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertImageDialog();
        }
    }
}
