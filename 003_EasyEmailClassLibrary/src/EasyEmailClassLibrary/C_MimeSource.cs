/*
 * Serializes a MailMessage into one MIME text string with CRLF line endings, stamped with a date
 * supplied at construction. The constructor stores the message and the date, and the
 * MessageMimeString getter builds the whole text on each read: top-level headers, then the body
 * part, then a multipart/mixed wrapper with base64 parts when attachments exist. New GUIDs are
 * drawn on every read, so two reads give different Message-ID and boundary values. A read also
 * rewinds the streams of the last alternate view and of each attachment, so those streams must be
 * seekable.
 */
using System;
using System.Net.Mail;
using System.Net.Mime;

namespace EasyEmailClassLibrary
{
    public class C_MimeSource
    {

        private MailMessage _message;
        /// <summary>
        /// The constructor replaces this default with its argument.
        /// </summary>
        private DateTime _messageDate = DateTime.Now;

        public C_MimeSource(MailMessage message, DateTime messageDate)
        {
            _message = message;
            _messageDate = messageDate;
        }

        public MailMessage Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string MessageMimeString
        {
            get
            {
                string MimeString = string.Empty;
                string CRLF = "\r\n";
                MimeString += "MIME-Version: 1.0" + CRLF;
                // A new GUID per read keeps the Message-ID unique, while the part after @ stays
                // fixed.
                MimeString += "Message-ID: <" + Guid.NewGuid().ToString() + "@mail.easyemail.example>"
                              + CRLF;
                // Subject must be non-null, because ToString is called on it directly.
                MimeString += "Subject: " + _message.Subject.ToString() + CRLF;
                MimeString += "From: " + _message.From + CRLF;

                // "r" writes the time as it is and labels it GMT, so it is turned into UTC first.
                MimeString += "Date: " + _messageDate.ToUniversalTime().ToString("r") + CRLF;

                MimeString += "To: " + _message.To.ToString() + CRLF;
                // MailAddressCollection.ToString joins the addresses with commas and gives an
                // empty string for an empty collection, so the header is left out when there are
                // no recipients.
                if (!string.IsNullOrEmpty(_message.CC.ToString()))
                {
                    MimeString += "Cc: " + _message.CC.ToString() + CRLF;
                }
                if (!string.IsNullOrEmpty(_message.Bcc.ToString()))
                {
                    MimeString += "Bcc: " + _message.Bcc.ToString() + CRLF;
                }
                // This stays null without attachments. The attachment block below reads Boundary
                // only under the same Count > 0 test, so the two checks must stay in step.
                ContentType MixedContentType = null;
                if (_message.Attachments.Count > 0)
                {
                    MixedContentType = new ContentType("multipart/mixed");
                    // Format "N" gives 32 hex digits with no hyphens, which is a valid boundary.
                    MixedContentType.Boundary = Guid.NewGuid().ToString("N");
                    MixedContentType.CharSet = "UTF-8";
                    // The blank line ends the top-level headers, and the first boundary opens the
                    // body part, whose own Content-Type follows.
                    MimeString += "Content-Type: " + MixedContentType.ToString() + CRLF + CRLF;
                    MimeString += "--" + MixedContentType.Boundary + CRLF;

                }
                // The body part defaults to text/html, with the charset given as the encoding's
                // web name, for example utf-8.
                ContentType ct = new ContentType("text/html");
                // A message whose body was never set has no body encoding; UTF-8 stands in.
                System.Text.Encoding bodyEncoding = Message.BodyEncoding ?? System.Text.Encoding.UTF8;
                ct.CharSet = bodyEncoding.WebName;
                string body = Message.Body;
                // A text kept in alternate views is written from the last (richest) view.
                if (Message.AlternateViews.Count > 0)
                {
                    // The view's own content type replaces the HTML default. Its stream is rewound
                    // because an earlier read may have left it at the end.
                    AlternateView view = Message.AlternateViews[Message.AlternateViews.Count - 1];
                    ct = view.ContentType;
                    view.ContentStream.Position = 0;
                    body = new System.IO.StreamReader(view.ContentStream, bodyEncoding).ReadToEnd();
                }
                // Without attachments this header follows the address headers directly, so the
                // message is a single part.
                MimeString += "Content-Type: " + ct.ToString() + CRLF + CRLF;
                MimeString += body;
                if (_message.Attachments.Count > 0)
                {
                    // The CRLF ends the body so that the next boundary starts on its own line.
                    MimeString += CRLF;
                    foreach (Attachment att in _message.Attachments)
                    {
                        MimeString += "--" + MixedContentType.Boundary + CRLF;
                        MimeString +=
                            "Content-Type: " + att.ContentType.ToString() + CRLF;
                        MimeString +=
                            "Content-Disposition: attachment; filename=\"" + att.Name + "\"" + CRLF;
                        MimeString += "Content-Transfer-Encoding: base64" + CRLF;
                        // The blank line separates the part headers from the base64 data.
                        MimeString += "X-Attachment-Id: " + att.ContentId + CRLF + CRLF;
                        att.ContentStream.Position = 0;
                        byte[] attBytes = new byte[att.ContentStream.Length];
                        att.ContentStream.Read(attBytes, 0, (int) att.ContentStream.Length);
                        // InsertLineBreaks wraps the base64 output at 76 characters with CRLF.
                        MimeString += Convert.ToBase64String(attBytes,
                                                             Base64FormattingOptions.
                                                                 InsertLineBreaks) + CRLF;
                    }
                    // The trailing "--" marks the closing boundary of the multipart body.
                    MimeString += "--" + MixedContentType.Boundary + "--" + CRLF;
                }
                return MimeString;
            }
        }

    }
}
