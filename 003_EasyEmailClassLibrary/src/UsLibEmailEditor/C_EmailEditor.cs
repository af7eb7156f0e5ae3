using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using HtmlEditorClassLibrary;

namespace UsLibEmailEditor
{
    /// <summary>
    /// The compose editor: the HTML editor with the whole document, its body and its text as properties.
    /// The text that is set is kept, so that it comes back out even where the browser has no engine to edit it.
    /// </summary>
    public class C_EmailEditor : C_HtmlEditor
    {
        #region Fields

        private static readonly Regex _bodyRegex = new Regex(@"(<body[^>]*>)(.*)(</body>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private string _textHtml = String.Empty;
        private byte _borderSize = 0;

        #endregion

        #region Properties

        /// <summary>
        /// The whole HTML document. The browser's document when it has one, else the text last set.
        /// </summary>
        [Bindable(true)]
        [Browsable(false)]
        public new string TextHtml
        {
            get
            {
                string text = base.TextHtml;
                return String.IsNullOrEmpty(text) ? _textHtml : text;
            }
            set
            {
                _textHtml = value ?? String.Empty;
                base.TextHtml = value;
            }
        }

        /// <summary>
        /// The whole HTML document, as sent.
        /// </summary>
        [Browsable(false)]
        public string DocumentHtml
        {
            get { return this.TextHtml; }
            set { this.TextHtml = value; }
        }

        /// <summary>
        /// The HTML inside the body element; the whole document when it has no body.
        /// </summary>
        [Browsable(false)]
        public string BodyHtml
        {
            get
            {
                Match match = _bodyRegex.Match(this.TextHtml);
                return match.Success ? match.Groups[2].Value : this.TextHtml;
            }
            set
            {
                string document = this.TextHtml;
                if (_bodyRegex.IsMatch(document))
                    this.TextHtml = _bodyRegex.Replace(document, m => m.Groups[1].Value + value + m.Groups[3].Value, 1);
                else
                    this.TextHtml = "<html><body>" + value + "</body></html>";
            }
        }

        /// <summary>
        /// The same as BodyHtml.
        /// </summary>
        [Browsable(false)]
        public string InnerHtml
        {
            get { return this.BodyHtml; }
            set { this.BodyHtml = value; }
        }

        /// <summary>
        /// The body as plain text; a text set is written as an encoded body.
        /// </summary>
        [Browsable(false)]
        public string InnerText
        {
            get { return HttpUtility.HtmlDecode(C_HtmlRemoval.StripTagsRegexCompiled(this.BodyHtml)); }
            set { this.BodyHtml = HttpUtility.HtmlEncode(value ?? String.Empty); }
        }

        /// <summary>
        /// The width of the free border around the editor.
        /// </summary>
        public byte BorderSize
        {
            get { return _borderSize; }
            set
            {
                _borderSize = value;
                this.Padding = new Padding(value);
            }
        }

        /// <summary>
        /// The address of a style sheet for the document.
        /// </summary>
        public string StylesheetUrl { get; set; }

        /// <summary>
        /// The folder for the editor's temporary files.
        /// </summary>
        public string TempPath { get; set; }

        /// <summary>
        /// Shows or hides the formatting toolbar.
        /// </summary>
        public bool ToolbarVisible
        {
            get { return this.toolStripButtons.Visible; }
            set { this.toolStripButtons.Visible = value; }
        }

        #endregion
    }
}
