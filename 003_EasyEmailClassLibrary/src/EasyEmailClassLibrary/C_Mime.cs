/*
 * Parses a raw MIME message into a flat list of parts and exposes its bodies and attachments. The
 * parsing constructor decodes the bytes with the given encoding, normalises line ends to CRLF,
 * splits the text into lines and passes them to C_MimePart; AddMimePart then flattens that part
 * and its nested parts into MimeParts. Body, BodyText and BodyHtml concatenate matching content
 * entries across parts, and Attachments gathers each part's Attachment and names any unnamed ones.
 * Dispose closes attachment streams and drops the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Mail;
using System.Web;

namespace EasyEmailClassLibrary
{
    public class C_Mime : IDisposable
    {
        /// <summary>
        /// Holds a property name, a value that defaults to null, and an optional further condition
        /// of the same type, so conditions can be chained.
        /// </summary>
        public class C_ReturnBackHead
        {
            private string _propertyName;
            private string _propertyValue;
            private C_Mime.C_ReturnBackHead _additionalCondition;

            public C_ReturnBackHead(string propertyName, string propertyValue = null)
            {
                _propertyName = propertyName;
                _propertyValue = propertyValue;
            }

            public string PropertyName
            {
                get
                {
                    return _propertyName;
                }
                set
                {
                    _propertyName = value;
                }
            }

            public string PropertyValue
            {
                get
                {
                    return _propertyValue;
                }
                set
                {
                    _propertyValue = value;
                }
            }

            public C_Mime.C_ReturnBackHead AdditionalCondition
            {
                get
                {
                    return _additionalCondition;
                }
                set
                {
                    _additionalCondition = value;
                }
            }
        }

        private string _messageText = null;
        private byte[] _messageSource = null;
        private string _returnBackEmail = null;
        private string _multipartBoundary = null;

        public string[] ContentTypes = new string[] {
                "text/plain",
                "text/html", 
                "text", 
                "multipart/mixed", 
                "multipart/alternative",
                "multipart/related",
                "multipart/report",
        };

        /// <summary>
        /// Default for the parameterless constructor; the parsing constructor overwrites it with
        /// the caller's encoding.
        /// </summary>
        private System.Text.Encoding _messageEncoding = System.Text.Encoding.UTF8;
        private List<C_MimePart> _mimeParts = new List<C_MimePart>();
        private List<Attachment> _attachments = new List<Attachment>();
        private List<C_ReturnBackHead> _returnBackHeadsItems = new List<C_ReturnBackHead>();

        /// <summary>
        /// Create empty MIME message
        /// </summary>
        public C_Mime()
        {
        }

        /// <summary>
        /// Parse MIME message
        /// </summary>
        public C_Mime(byte[] messageSource, System.Text.Encoding messageEncoding)
        {
            _messageSource = messageSource;
            _messageEncoding = messageEncoding;

            // Both fields are set before Parse runs because Parse decodes the bytes with
            // _messageEncoding, not with an argument.
            Parse(messageSource);
        }

        /// <summary>
        /// Parse MIME message
        /// </summary>
        public void Parse(byte[] messageSource)
        {
            _messageText = _messageEncoding.GetString(messageSource);
            if (_messageText != null)
            {
                // Line ends are normalised before the split on CRLF; otherwise a message using
                // bare LF would come through as a single line.
                _messageText = RepairMessageCrLf(_messageText);

                string[] _lines = _messageText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                C_MimePart _mimePart = new C_MimePart(this, _lines, 0, _messageEncoding);

                AddMimePart(_mimePart);
            }
        }

        /// <summary>
        /// Parse difficult messages...
        /// </summary>
        public static byte[] RepairMessageCrLf(byte[] messageSource, System.Text.Encoding encoding)
        {
            byte[] _byteArray = messageSource;

            try
            {
                List<byte> _byteList = new List<byte>();
                bool _crLfParsing = true;

                for (int i = 0; i < messageSource.Length; i++)
                {
                    byte _char = messageSource[i];

                    if (_char == 10)
                    {
                        if (_crLfParsing)
                        {
                            if (i < messageSource.Length - 1)
                            {
                                byte _nextChar = messageSource[i + 1];
                                if (_nextChar == 10 || _nextChar == 13)
                                    _crLfParsing = false;
                            }

                            if (_crLfParsing && i > (1))
                            {
                                byte _prevChar = messageSource[i - 1];

                                if (_prevChar != 13)
                                    _byteList.Add((byte)13);
                            }
                        }

                        _byteList.Add((byte)10);
                    }
                    else
                    {
                        _byteList.Add(messageSource[i]);
                    }
                }

                _byteArray = _byteList.ToArray();

            }
            catch { }

            return _byteArray;
        }

        /// <summary>
        /// Parse difficult messages...
        /// </summary>
        public static string RepairMessageCrLf(string messageText)
        {
            string _messageText = messageText;

            try
            {
                int _count = messageText.IndexOf("\n\r");
                bool _bareLf = false;
                if (_count < 0) { _count = messageText.IndexOf("\n\n"); _bareLf = true; }

                if (_count >= (1))
                {
                    string _fullHeaders = messageText.Substring(0, _count);
                    string _bodyText = messageText.Substring(_count);

                    _fullHeaders = _fullHeaders.Replace("\r", "");
                    _fullHeaders = _fullHeaders.Replace("\n", "\r\n");
                    if (_bareLf)
                        _messageText = _fullHeaders + _bodyText.Replace("\r\n", "\n").Replace("\n", "\r\n");
                    else
                        _messageText = _fullHeaders + "\r" + _bodyText;
                }
            }
            catch { }

            return _messageText;
        }

        /// <summary>
        /// Return-Back e-mail address found in original MIME message on the server.
        /// </summary>
        public string ReturnBackEmail
        {
            get
            {
                return _returnBackEmail;
            }
            set
            {
                try
                {
                    // A value that parses as a mail address is reduced to its bare address part,
                    // so a display name followed by an address in angle brackets keeps only the
                    // address. Anything MailAddress rejects, including null, is stored exactly as
                    // given.
                    MailAddress _mailAddress = new MailAddress(value);
                    _returnBackEmail = _mailAddress.Address;
                }
                catch { _returnBackEmail = value; }
            }
        }

        /// <summary>
        /// Multipart boundary in original message on the server.
        /// </summary>
        public string MultipartBoundary
        {
            get
            {
                return _multipartBoundary;
            }
            set
            {
                _multipartBoundary = value;
            }
        }

        private void AddMimePart(C_MimePart mimePart)
        {
            // Pre-order, depth first: each part is listed before its nested parts, so MimeParts
            // begins with the root.
            _mimeParts.Add(mimePart);
            foreach (C_MimePart _subMimePart in mimePart.MimeParts)
            {
                AddMimePart(_subMimePart);
            }
        }

        /// <summary>
        /// Message source encoding
        /// </summary>
        public System.Text.Encoding MessageEncoding
        {
            get
            {
                return _messageEncoding;
            }
            // Affects only later Parse calls; parts already parsed keep their decoded text.
            set
            {
                _messageEncoding = value;
            }
        }

        /// <summary>
        /// MIME message parts...
        /// </summary>
        public List<C_MimePart> MimeParts
        {
            get
            {
                return _mimeParts;
            }
            set
            {
                _mimeParts = value;
            }
        }

        /// <summary>
        /// MIME message text
        /// </summary>
        public string Body
        {
            get
            {
                // HTML is preferred: the concatenated HTML bodies are returned unless they are
                // null or empty, and in that case the plain-text bodies are returned instead.
                string _bodyHtml = this.BodyHtml;
                if (String.IsNullOrEmpty(_bodyHtml))
                {
                    return this.BodyText;
                }
                else
                {
                    return _bodyHtml;
                }
            }
        }

        /// <summary>
        /// MIME message plain-text
        /// </summary>
        public string BodyText
        {
            get
            {
                return GetMimeProperty("bodytext", true);
            }
        }

        /// <summary>
        /// MIME message html-text
        /// </summary>
        public string BodyHtml
        {
            get
            {
                return GetMimeProperty("bodyhtml", true);
            }
        }

        /// <summary>
        /// Original message as received from server.
        /// </summary>
        public byte[] MessageSource
        {
            get
            {
                return _messageSource;
            }
            set
            {
                _messageSource = value;
            }
        }

        /// <summary>
        /// MIME message Attachments.
        /// </summary>
        public List<Attachment> Attachments
        {
            // Rebuilt on every read, replacing the list that Dispose later closes. Unnamed
            // attachments are renamed in place, with one counter starting at 1 and shared by all
            // rules: plain-text-N.txt, html-text-N.html, and otherwise mediatype-N.data. For
            // example, an unnamed text/plain part followed by an unnamed image/png part gives
            // plain-text-1.txt and image/png-2.data. An error while naming one attachment is
            // ignored, and that attachment is still added.
            get
            {
                _attachments = new List<Attachment>();

                int _attachmentIndex = 1;

                foreach (C_MimePart _oneMimePart in MimeParts)
                {
                    if (_oneMimePart.Attachment != null)
                    {
                        Attachment _attachment = _oneMimePart.Attachment;

                        try
                        {
                            string _attachmentFileName = C_Attachment.GetAttachmentFileName(_attachment);

                            // The comparison uses the full content-type string including
                            // parameters, so text/plain with a charset parameter does not match
                            // here and falls through to the .data name.
                            if (_attachment.ContentType.ToString().ToLower() == "text/plain" &&
                                String.IsNullOrEmpty(_attachmentFileName))
                            {
                                _attachment.Name = String.Format("plain-text-{0}.txt", _attachmentIndex);
                                _attachmentIndex++;
                            }

                            if (_attachment.ContentType.ToString().ToLower() == "text/html" &&
                                String.IsNullOrEmpty(_attachmentFileName))
                            {
                                _attachment.Name = String.Format("html-text-{0}.html", _attachmentIndex);
                                _attachmentIndex++;
                            }

                            _attachmentFileName = C_Attachment.GetAttachmentFileName(_attachment);
                            if (String.IsNullOrEmpty(_attachmentFileName))
                            {
                                _attachment.Name = String.Format("{0}-{1}.data", _attachment.ContentType.MediaType, _attachmentIndex);
                                _attachmentIndex++;
                            }

                        }
                        catch { }

                        _attachments.Add(_attachment);
                    }
                }

                return _attachments;
            }
        }

        /// <summary>
        /// MIME message property 
        /// </summary>
        private string GetMimeProperty(string propertyName, bool allWihtThisName = false)
        {
            if (_mimeParts.Count == 0)
            {
                return null;
            }
            else
            {
                string _value = null;

                foreach (C_MimePart _mimePart in _mimeParts)
                {
                    if (_mimePart.Content.ContainsKey(propertyName))
                    {
                        if (allWihtThisName)
                        {
                            _value += _mimePart.Content[propertyName].Value;
                        }
                        else
                        {
                            return _mimePart.Content[propertyName].Value;
                        }
                    }
                }

                return _value;
            }
        }

        /// <summary>
        /// Get decoded filename.
        /// </summary>
        public static string GetEncodedFileName(string fileName)
        {
            string _fileName ="";

            try
            {
                int p1 = fileName.IndexOf("''");
                if (p1 > 0)
                {
                    string _charSet = fileName.Substring(0, p1);
                    _fileName += System.Web.HttpUtility.UrlDecode(fileName.Substring(p1 + 2));
                }
                else
                {
                    _fileName += fileName;
                }
            }
            catch { }

            return _fileName;
        }

        /// <summary>
        /// Get encoding declared in HTML text.
        /// </summary>
        public static System.Text.Encoding GetHtmlEncoding(byte[] bytes)
        {
            System.Text.Encoding _encoding = System.Text.Encoding.UTF8;

            try
            {
                string _htmlText512 = System.Text.Encoding.UTF8.GetString(bytes, 0, Math.Min(bytes.Length, 512));

                int p1 = _htmlText512.IndexOf("Content-Type", StringComparison.CurrentCultureIgnoreCase);
                if (p1 >= 0)
                {
                    int p2 = _htmlText512.IndexOf(">", p1, StringComparison.CurrentCultureIgnoreCase);
                    if (p2 > p1)
                    {
                        _htmlText512 = _htmlText512.Substring(p1, (p2 - p1 + 2));

                        int _charSet1 = _htmlText512.IndexOf("charset=", StringComparison.CurrentCultureIgnoreCase);
                        int _charSet2 = _htmlText512.IndexOfAny(new char[] { ' ', '"', '\'', '?' }, _charSet1 + 11);
                        if (_charSet2 > _charSet1)
                        {
                            string _charSet = _htmlText512.Substring(_charSet1 + 8, _charSet2 - _charSet1 - 8).Trim(new char[] { ' ', '"', '\'' });
                            _encoding = System.Text.Encoding.GetEncoding(_charSet);
                        }
                    }
                }
            }
            catch { }

            return _encoding;
        }

        /// <summary>
        /// Get RFC clean email address from given text.
        /// </summary>
        public static string GetRfcEmailAddress(string value)
        {
            int _lastAtSignIndex = value.LastIndexOf("@");
            if (_lastAtSignIndex < 0)
                return value;
            int _i1 = value.LastIndexOfAny(new char[] { ' ', ':', ';', ',', '<', '>' }, _lastAtSignIndex) + 1;
            int _i2 = value.IndexOfAny(new char[] { ' ', ':', ';', ',', '<', '>' }, _lastAtSignIndex) - 1;

            if (_i2 < 0)
                _i2 = value.Length - 1;

            string _emailAddress = value.Substring(_i1, (_i2 - _i1 +1));

            return _emailAddress;
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (Attachment _oneAttachment in _attachments)
                {
                    try
                    {
                        _oneAttachment.ContentStream.Close();
                        _oneAttachment.ContentStream.Dispose();
                    }
                    catch { }
                }
            }
            catch { }

            try
            {
                _messageSource = null;
                _messageText = null;
                foreach (C_MimePart _oneMimePart in _mimeParts)
                {
                    try
                    {
                        _oneMimePart.AttachmentContent = null;
                    }
                    catch { }

                    try
                    {
                        if (_oneMimePart.Attachment != null)
                        {
                            _oneMimePart.Attachment.ContentStream.Close();
                            _oneMimePart.Attachment.ContentStream.Dispose();
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
    }
}
