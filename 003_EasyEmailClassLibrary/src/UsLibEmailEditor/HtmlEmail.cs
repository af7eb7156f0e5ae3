/*
 * Builds a System.Net.Mail.MailMessage with optional plain and HTML alternate views, and turns
 * images that the HTML names by local file path into inline parts addressed by cid.
 * C_EmailMessageContent holds the addresses, bodies and attachments. CreateEmailMessageEmbeded
 * runs C_HtmlParser over the HTML body, and for each img src the parser raises OnHtmlAttribute;
 * the handler attaches the file and returns a "cid:" value that the parser splices back into the
 * text. The path-to-content-ID map is shared by the caller, the content object and that handler,
 * so a path seen twice points at one resource. C_HtmlParser.RemoveHtmlTags separately turns HTML
 * into plain text.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Net.Mail;
using System.Net.Mime;

using AlternateView = System.Net.Mail.AlternateView;
using Attachment = System.Net.Mail.Attachment;


namespace UsLibEmailEditor
{
	/// <summary>
	/// Designer shell: InitializeComponent only creates an empty container, and the mail work is
	/// done by the nested types.
	/// </summary>
	public class C_HtmlEmail : System.ComponentModel.Component
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public C_HtmlEmail()
		{
			// This call is required by the Windows.Forms Component Designer.
			InitializeComponent();
		}

		public C_HtmlEmail(System.ComponentModel.IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

        /// <summary>
        /// Says which bodies exist. DetectMessageMode sets it from whether the text and HTML bodies
        /// are null.
        /// </summary>
        public enum MessageModeEnum
        {
            None, Text, Html, TextHtml
        }

        /// <summary>
        /// Holds one message's data together with the MailMessage made in its constructor.
        /// CreateEmailMessageEmbeded fills that message by adding to its attachments and views, and
        /// Dispose closes the attachment streams and the message.
        /// </summary>
        public class C_EmailMessageContent : IDisposable
        {
            string _from;
            string _to;
            string _subject;
            string _bodyHtml;
            string _bodyText;
            string _bodyEmbeded;
            bool _isBodyHtml;

            MailMessage _emailMessage;

            MessageModeEnum _messageMode;

            List<System.Net.Mail.Attachment> _attachments = new List<System.Net.Mail.Attachment>();

            /// <summary>
            /// Keys are lower-cased local image paths and values are the content IDs their img tags
            /// were rewritten to. An empty value marks a path whose resource is still being
            /// created.
            /// </summary>
            SortedList<string, string> _embededImagesUrl = new SortedList<string, string>();

            Encoding _encoding = System.Text.Encoding.UTF8;

            AlternateView _textPlain = null;
            AlternateView _textHtml = null;

            public C_EmailMessageContent(string from, string to, string subject, string bodyHtml, string bodyText, List<Attachment> attachments)
            {
                _embededImagesUrl = new SortedList<string, string>();

                _from = from;
                _to = to;
                _subject = subject;
                _bodyHtml = bodyHtml;
                _bodyText = bodyText;
                _attachments = attachments;

                // MailMessage(string, string) parses both addresses, so a null, empty or malformed
                // From or To makes this constructor throw before any view is built.
                _emailMessage = new MailMessage(From, To);
                _textPlain = null;
                _textHtml = null;

                // Views are made only for non-empty bodies, while DetectMessageMode tests only for
                // null. An empty body therefore still counts toward the mode without a view behind
                // it.
                if (string.IsNullOrEmpty(_bodyText) == false)
                {
                    _textPlain = AlternateView.CreateAlternateViewFromString(_bodyText, _encoding, "text/plain");
                }

                if (string.IsNullOrEmpty(_bodyHtml) == false)
                {
                    _textHtml = AlternateView.CreateAlternateViewFromString(_bodyHtml, _encoding, "text/html");
                }

                DetectMessageMode();
            }

            /// <summary>
            /// Sets the mode from the two bodies and sets the message's IsBodyHtml to true whenever
            /// an HTML body exists. Text and HTML give TextHtml, text alone gives Text, HTML alone
            /// gives Html, and neither gives None. It runs again after each body setter, so the
            /// mode and flag follow the latest values.
            /// </summary>
            void DetectMessageMode()
            {
                _messageMode = MessageModeEnum.None;

                _emailMessage.IsBodyHtml = false;

                if (_bodyText != null)
                {
                    _messageMode = MessageModeEnum.Text;

                    if (_bodyHtml != null)
                    {
                        _messageMode = MessageModeEnum.TextHtml;
                        _emailMessage.IsBodyHtml = true;
                    }
                }
                else
                {
                    if (_bodyHtml != null)
                    {
                        _messageMode = MessageModeEnum.Html;
                        _emailMessage.IsBodyHtml = true;
                    }
                }
            }

            public MessageModeEnum MessageMode
            {
                get
                {
                    return _messageMode;
                }
            }

            public List<Attachment> Attachments
            {
                get
                {
                    return _attachments;
                }
            }

            public SortedList<string, string> EmbededImagesUrl
            {
                get
                {
                    return _embededImagesUrl;
                }
                set
                {
                    _embededImagesUrl = value;
                }
            }
            public string BodyHtml
            {
                get
                {
                    return _bodyHtml;
                }
                set
                {
                    _bodyHtml = value;

                    // A view already made in the constructor is kept. CreateEmailMessageEmbeded
                    // later replaces its content with the parsed body and keeps only its linked
                    // resources.
                    if (_textHtml == null && string.IsNullOrEmpty(_bodyHtml) == false)
                    {
                        _textHtml = AlternateView.CreateAlternateViewFromString(_bodyHtml, _encoding, "text/html");
                    }

                    DetectMessageMode();
                }
            }

            public string BodyText
            {
                get
                {
                    return _bodyText;
                }
                set
                {
                    // Only the string and the mode change; the plain view built in the constructor
                    // is not rebuilt.
                    _bodyText = value;
                    DetectMessageMode();
                }
            }
            public string From
            {
                get
                {
                    return _from;
                }
                set
                {
                    _from = value;
                }
            }
            public string To
            {
                get
                {
                    return _to;
                }
                set
                {
                    _to = value;
                }
            }
            public string Subject
            {
                get
                {
                    return _subject;
                }
                set
                {
                    _subject = value;
                }
            }
            /// <summary>
            /// Stores its own flag only. It neither reads nor sets the MailMessage's IsBodyHtml,
            /// which DetectMessageMode controls.
            /// </summary>
            public bool IsBodyHtml
            {
                get
                {
                    return _isBodyHtml;
                }
                set
                {
                    _isBodyHtml = value;
                }
            }

            public MailMessage EmailMessage
            {
                get
                {
                    return _emailMessage;
                }
            }

            /// <summary>
            /// Create a filled email message object with local images embedded as linked resources.
            /// </summary>
            /// <param name="embededImagesUrl">List of already embedded image paths</param>
            /// <returns></returns>
            public MailMessage CreateEmailMessageEmbeded(SortedList<string, string> embededImagesUrl)
            {
                return this.CreateEmailMessageEmbeded(embededImagesUrl, System.Text.Encoding.UTF8);
            }
            /// <summary>
            /// Create a filled email message object with local images embedded as linked resources.
            /// </summary>
            /// <param name="embededImagesUrl">List of already embedded image paths</param>
            /// <param name="encoding">Subject and body encoding</param>
            /// <returns></returns>
            public MailMessage CreateEmailMessageEmbeded(SortedList<string, string> embededImagesUrl, System.Text.Encoding encoding)
            {
                // The caller's map is used, not copied. The img handler adds entries to it, so the
                // caller sees every path and content ID afterwards, and paths already present
                // reuse their stored IDs.
                _embededImagesUrl = embededImagesUrl;

                _emailMessage.BodyEncoding = encoding;
                _emailMessage.SubjectEncoding = _emailMessage.BodyEncoding;

                _emailMessage.Subject = this.Subject;

                _bodyEmbeded = null;

                // Caller attachments are added to the message marked not inline. The img handler
                // may later mark one inline when a referenced image matches it.
                if (this.Attachments != null)
                {
                    foreach (Attachment attachment in this.Attachments)
                    {
                        attachment.ContentDisposition.Inline = false;
                        _emailMessage.Attachments.Add(attachment);
                    }
                }

                System.IO.MemoryStream ms;
                System.Net.Mail.Attachment attachment2;
                System.Net.Mail.LinkedResource embededImage;
                byte[] bb;

                // The handler runs during parsing: it adds linked resources to the current
                // _textHtml view and rewrites each local src to a cid. _bodyEmbeded holds the
                // resulting HTML, or null when there is no HTML body.
                C_HtmlParser htmlParser = new C_HtmlParser();
                htmlParser.OnHtmlAttribute += new C_HtmlParser.HtmlAttributeHandler(htmlParser_OnHtmlAttribute);

                _bodyEmbeded = _bodyHtml == null ? null : htmlParser.ParseHtml(_bodyHtml, "img", "src");

                AlternateView htmlBody = _bodyEmbeded == null ? null : AlternateView.CreateAlternateViewFromString(_bodyEmbeded, _encoding, "text/html");

                // The parsed HTML replaces the content of the existing HTML view. Its bytes are
                // copied into a fresh stream rewound to the start, and a new view gets the same
                // content type and transfer encoding. The linked resources the handler added to
                // the old view are carried over, because they were added before this step. The
                // temporary view's stream is closed once copied.
                if (_textHtml != null && htmlBody != null)
                {
                    System.IO.MemoryStream htmlStream = new System.IO.MemoryStream();

                    byte[] buffer = new byte[htmlBody.ContentStream.Length];
                    htmlBody.ContentStream.Seek(0, System.IO.SeekOrigin.Begin);
                    htmlBody.ContentStream.Read(buffer, 0, (int)htmlBody.ContentStream.Length);

                    htmlStream.Write(buffer, 0, buffer.Length);
                    htmlBody.ContentStream.Close();
                    htmlBody.ContentStream.Dispose();
                    buffer = null;
                    htmlStream.Seek(0, System.IO.SeekOrigin.Begin);

                    AlternateView newHtml = new AlternateView(htmlStream, new ContentType(htmlBody.ContentType.ToString()));
                    newHtml.TransferEncoding = htmlBody.TransferEncoding;
                    foreach (LinkedResource resource in _textHtml.LinkedResources)
                    {
                        newHtml.LinkedResources.Add(resource);
                    }
                    _textHtml = newHtml;
                }
                Attachment[] attachments = new Attachment[_emailMessage.Attachments.Count];

                int i = 0;

                // Each attachment is rebuilt from an in-memory copy of its bytes, keeping its
                // name, media type, content ID and inline flag. Copies land in attachments[i], and
                // only the first i are put back, so an attachment that throws is dropped silently.
                foreach (Attachment attachment in _emailMessage.Attachments)
                {
                    try
                    {
                        bb = new byte[attachment.ContentStream.Length];
                        attachment.ContentStream.Seek(0, System.IO.SeekOrigin.Begin);
                        attachment.ContentStream.Read(bb, 0, (int)attachment.ContentStream.Length);
                        ms = new System.IO.MemoryStream(bb);
                        attachment2 = new Attachment(ms, attachment.Name, attachment.ContentType.MediaType);
                        if (attachment.ContentId != null)
                        {
                            attachment2.ContentId = attachment.ContentId;
                        }

                        attachment2.ContentStream.Seek(0, System.IO.SeekOrigin.Begin);
                        if (attachment.ContentDisposition != null)
                        {
                            attachment2.ContentDisposition.Inline = attachment.ContentDisposition.Inline;

                            // An inline attachment, which the img handler marks when an image
                            // matches it, becomes a LinkedResource of the HTML view with the same
                            // bytes and content ID, so the cid in the HTML resolves to it.
                            // Filename and disposition-type are set in separate try blocks, so a
                            // failure in either one does not stop the resource from being added.
                            if (attachment2.ContentDisposition.Inline)
                            {
                                attachment2.ContentDisposition.DispositionType = "inline";

                                if (_textHtml != null)
                                {
                                    embededImage = new LinkedResource(ms, attachment2.ContentType);
                                    embededImage.ContentId = attachment.ContentId;
                                    try
                                    {
                                        embededImage.ContentType.Parameters.Remove("filename");
                                        embededImage.ContentType.Parameters.Add("filename", attachment.ContentDisposition.FileName);
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        embededImage.ContentType.Parameters.Remove("disposition-type");
                                        embededImage.ContentType.Parameters.Add("disposition-type", "inline");
                                    }
                                    catch
                                    {
                                    }
                                    _textHtml.LinkedResources.Add(embededImage);
                                    // Skipping the rest leaves i unchanged, so the image is not
                                    // also added back as an ordinary attachment. Example: with
                                    // three attachments where the second matched an img tag, the
                                    // first and third land in slots 0 and 1, i ends at 2, and the
                                    // second travels only inside the HTML view.
                                    continue;
                                }

                            }
                            attachment2.ContentDisposition.FileName = attachment.ContentDisposition.FileName;
                        }

                        attachments[i] = attachment2;
                        bb = null;
                        ms = null;
                        attachment2 = null;
                        i++;
                    }
                    catch (Exception)
                    {

                    }
                }

                // The original attachments are removed and replaced by the rebuilt copies.
                _emailMessage.Attachments.Clear();

                for(int k=0;k<i;k++)
                {
                    _emailMessage.Attachments.Add(attachments[k]);
                }

                // The plain view goes first and the HTML view last, because in
                // multipart/alternative the last part is the one mail readers prefer when they can
                // show it.
                if (_textPlain != null)
                    _emailMessage.AlternateViews.Add(_textPlain);

                if (_textHtml != null)
                    _emailMessage.AlternateViews.Add(_textHtml);

                return _emailMessage;
            }

            public string BodyEmbeded
            {
                get
                {
                    return _bodyEmbeded;
                }
            }



            /// <summary>
            /// C_HtmlParser calls this for each img src. Only values that parse as an absolute URI
            /// with an empty host are handled, such as a drive path or a file URI without a server.
            /// Web addresses have a host, and relative paths make the Uri constructor throw; the
            /// empty catch leaves such src values unchanged.
            /// </summary>
            void htmlParser_OnHtmlAttribute(object sender, C_HtmlParser.C_HtmlParserEvent e)
            {
                try
                {
                    Uri uri = new Uri(e.AttrValue);

                    if (string.IsNullOrEmpty(uri.Host))
                    {
                        string ext = System.IO.Path.GetExtension(uri.LocalPath).ToLower();

                        string htmlExt = ext.TrimStart('.');

                        // The extension picks the image subtype. No extension or jpg/jpeg/jpe give
                        // jpeg, tif/tiff give tiff, xbm gives x-xbitmap, and any other extension,
                        // such as gif, is used as it is. For C:\Images\Logo.PNG the type is
                        // image/png and the map key is c:\images\logo.png.
                        switch (htmlExt)
                        {
                            case "":
                            case "jpg":
                            case "jpeg":
                            case "jpe":
                                htmlExt = "jpeg";
                                break;

                            case "tif":
                            case "tiff":
                                htmlExt = "tiff";
                                break;

                            case "xbm":
                                htmlExt = "x-xbitmap";
                                break;

                            case "png":
                                htmlExt = "png";
                                break;
                        }

                        string path = uri.LocalPath.ToLower();

                        // A new path is recorded with an empty ID and filled in below. A path
                        // already in the map takes its stored ID, so repeated img tags for one
                        // file share one resource.
                        if (!_embededImagesUrl.Keys.Contains(path))
                        {
                            _embededImagesUrl.Add(path, "");

                            Attachment resAttachment = new Attachment(uri.LocalPath, "image/" + htmlExt);

                            string contentId = null;

                            contentId = resAttachment.ContentId;

                            bool duplicate = false;

                            // The file is opened as an Attachment only to compare it with the
                            // message's attachments. A match needs the same content-type text and
                            // the same stream length; the bytes are not compared. Each match is
                            // marked inline and its content ID is taken, so the last match wins,
                            // and the new attachment's stream is disposed.
                            foreach (Attachment attachment in _emailMessage.Attachments)
                            {
                                if (resAttachment.ContentType.ToString() == attachment.ContentType.ToString() &&
                                    resAttachment.ContentStream.Length == attachment.ContentStream.Length)
                                {
                                    duplicate = true;
                                    resAttachment.ContentStream.Dispose();
                                    resAttachment = null;
                                    resAttachment = attachment;
                                    contentId = resAttachment.ContentId;

                                    try
                                    {
                                        resAttachment.ContentDisposition.Inline = true;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // With no match, the file becomes a LinkedResource of the HTML view
                            // with name, filename and inline disposition parameters, and that
                            // resource's ContentId is used.
                            if (!duplicate)
                            {
                                LinkedResource image = new LinkedResource(uri.LocalPath, "image/" + htmlExt);

                                image.ContentType.Parameters.Add("name", System.IO.Path.GetFileName(uri.LocalPath));
                                image.ContentType.Parameters.Add("filename", System.IO.Path.GetFileName(uri.LocalPath));
                                image.ContentType.Parameters.Add("disposition-type", "inline");
                                contentId = image.ContentId;

                                _textHtml.LinkedResources.Add(image);
                            }

                            _embededImagesUrl[path] = contentId;

                            // Setting AttrValue flags the event as changed, which is what makes
                            // ParseHtml write the new value back into the HTML.
                            e.AttrValue = "cid:" + contentId;
                        }
                        else
                        {
                            e.AttrValue = "cid:" + this.EmbededImagesUrl[path];

                        }

                    }
                }
                catch
                {

                }
            }


            #region IDisposable Members

            /// <summary>
            /// Closes and disposes the caller's attachments, then the message's attachments, then
            /// the message. Each step has its own try so one failure does not stop the rest; both
            /// lists are then emptied and a garbage collection is forced.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    foreach (System.Net.Mail.Attachment attachment in this.Attachments)
                    {
                        try
                        {
                            attachment.ContentStream.Close();
                            attachment.ContentStream.Dispose();
                            attachment.Dispose();
                        }
                        catch
                        {

                        }
                    }
                    this.Attachments.Clear();
                }
                catch
                {

                }

                try
                {
                    foreach (System.Net.Mail.Attachment attachment in this._emailMessage.Attachments)
                    {
                        try
                        {
                            attachment.ContentStream.Close();
                            attachment.ContentStream.Dispose();
                            attachment.Dispose();
                        }
                        catch
                        {

                        }
                    }
                    this._emailMessage.Attachments.Clear();
                }
                catch
                {

                }

                try
                {
                    this._emailMessage.Dispose();
                }
                catch
                {

                }

                GC.Collect();
            }

            #endregion
        }
    }

    public class C_HtmlParser
    {
        /// <summary>
        /// Describes one attribute found by ParseHtml. The attribute positions are offsets into the
        /// HTML at the time of the event and mark the span that ParseHtml replaces when the handler
        /// changes AttrValue.
        /// </summary>
        public class C_HtmlParserEvent
        {
            string _tagName;
            string _attrName;
            string _attrValue;

            bool _valueChanged;

            int _tagStartPosition = -1;
            int _tagEndPosition = -1;

            int _attrStartPosition = -1;
            int _attrEndPosition = -1;

            public C_HtmlParserEvent(string tagName,
                                string attrName,
                                string attrValue,
                                int tagStartPosition,
                                int tagEndPosition,
                                int attrStartPosition,
                                int attrEndPosition)
            {
                _tagName = tagName;
                _attrName = attrName;
                _attrValue = attrValue;
                _tagStartPosition = tagStartPosition;
                _tagEndPosition = tagEndPosition;
                _attrStartPosition = attrStartPosition;
                _attrEndPosition = attrEndPosition;
            }

            public string TagName
            {
                get
                {
                    return _tagName;
                }
            }

            public string AttrName
            {
                get
                {
                    return _attrName;
                }
            }

            public string AttrValue
            {
                get
                {
                    return _attrValue;
                }
                set
                {
                    _valueChanged = true;
                    _attrValue = value;
                }
            }

            public int TagStartPosition
            {
                get
                {
                    return _tagStartPosition;
                }
            }

            public int TagEndPosition
            {
                get
                {
                    return _tagEndPosition;
                }
            }

            public int AttrStartPosition
            {
                get
                {
                    return _attrStartPosition;
                }
            }

            public int AttrEndPosition
            {
                get
                {
                    return _attrEndPosition;
                }
            }

            public bool ValueChanged
            {
                get
                {
                    return _valueChanged;
                }
            }
        }

        public delegate void HtmlAttributeHandler(object sender, C_HtmlParserEvent e);

        public event HtmlAttributeHandler OnHtmlAttribute;

        /// <summary>
        /// Finds each case-insensitive occurrence of "&lt;" + tagName, then the next attrName + "="
        /// after it and the next "&gt;" after that. It extracts the value, raises OnHtmlAttribute
        /// and splices in any changed value. It returns the possibly rewritten text; with no
        /// handler attached, the text comes back unchanged.
        /// </summary>
        public string ParseHtml(string htmlSource, string tagName, string attrName)
        {
            string attrvaluesrc = null;
            string tagStartdelimiter = "<" + tagName ;
            string tagEndDelimiter = ">" ;

            string attrDelimiter = attrName + "=";

            int i = 0;
            int nTagStart = 0;

            while (nTagStart >= 0)
            {
                nTagStart = htmlSource.IndexOf(tagStartdelimiter, i, StringComparison.CurrentCultureIgnoreCase);

                if (nTagStart >= 0)
                {
                    // The next search starts one character past this tag. Edits happen only after
                    // the tag start, so this offset stays valid in the rewritten text.
                    i = nTagStart + 1;

                    int nSrcStart = htmlSource.IndexOf(attrDelimiter, nTagStart + tagStartdelimiter.Length, StringComparison.CurrentCultureIgnoreCase);

                    if (nSrcStart >= nTagStart)
                    {
                        int nSrcEnd = htmlSource.IndexOf(tagEndDelimiter, nSrcStart + attrDelimiter.Length, StringComparison.CurrentCultureIgnoreCase);

                        if (nSrcEnd >= nSrcStart)
                        {
                            string attrValue = htmlSource.Substring(nSrcStart + attrDelimiter.Length, nSrcEnd - nSrcStart - attrDelimiter.Length);

                            string attrTrim = attrValue.Trim();
                            // A leading single or double quote becomes the closing character to
                            // look for. Otherwise a space is used, which ends an unquoted value at
                            // the next attribute.
                            char attrCharToTrim = ' ';

                            if (attrTrim.Length > 1)
                            {
                                if (attrTrim[0] == '\'')
                                {
                                    attrCharToTrim = '\'';
                                }

                                if (attrTrim[0] == '"')
                                {
                                    attrCharToTrim = '"';
                                }
                            }

                            // Example: for <img src="c:\a.png" alt="x">, src= is at 5 and the
                            // trimmed text is "c:\a.png" alt="x". The closing quote is at 9, the
                            // value is c:\a.png, and the event span runs from 9 to 19, exactly
                            // "c:\a.png" with its quotes. An unquoted value with no space before
                            // ">" gives -1 and raises no event.
                            int nSrcEnd2 = attrTrim.IndexOf(attrCharToTrim, 1);

                            if (nSrcEnd2 > 0)
                            {
                                attrvaluesrc =
                                              attrTrim.Substring(0, nSrcEnd2 + 1).Trim(attrCharToTrim);

                                if (OnHtmlAttribute != null)
                                {
                                    C_HtmlParserEvent evt = new C_HtmlParserEvent(
                                                                        tagName,
                                                                        attrName,
                                                                        attrvaluesrc,
                                                                        nTagStart,
                                                                        nSrcEnd + 1,
                                                                        nSrcStart + attrName.Length + 1,
                                                                        nSrcStart + attrName.Length + nSrcEnd2 + 2);

                                    OnHtmlAttribute(this, evt);

                                    if (evt.ValueChanged == true)
                                    {
                                        // The old span is removed, quotes included, and the new
                                        // value is inserted with the same quote on each side. For
                                        // an unquoted value the span ran through the following
                                        // space, so only that space is put back after the value.
                                        htmlSource = htmlSource.Remove(evt.AttrStartPosition, evt.AttrEndPosition - evt.AttrStartPosition);

                                        if (attrCharToTrim != ' ')
                                        {
                                            htmlSource = htmlSource.Insert(evt.AttrStartPosition, attrCharToTrim + evt.AttrValue + attrCharToTrim);
                                        }
                                        else
                                        {
                                            htmlSource = htmlSource.Insert(evt.AttrStartPosition, evt.AttrValue + attrCharToTrim);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return htmlSource;
        }

        /// <summary>
        /// C_HtmlRemoval first strips the tags, then &amp;lt;, &amp;gt;, &amp;nbsp; and &amp;amp;
        /// are replaced in that order. Because &amp;amp; comes last, "&amp;amp;lt;" ends as the
        /// literal text "&amp;lt;" instead of becoming "&lt;".
        /// </summary>
        public static string RemoveHtmlTags(string bodyText)
        {
            bodyText = C_HtmlRemoval.StripTagsRegexCompiled(bodyText);

            if (bodyText != null)
            {
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&lt;", "<");
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&gt;", ">");
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&nbsp;", " ");
                bodyText = Global_Fun.ReplaceStrEx(bodyText, "&amp;", "&");
            }

            return bodyText;
        }


    }
}
