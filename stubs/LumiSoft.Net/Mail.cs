// Stand-in for the mail message part of the LumiSoft.Net mail library (not available): parsing a message
// and reading its fields, handing the work to MimeKit's MimeMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LumiSoft.Net.MIME;
using MimeKit;
using MimeKit.Utils;

namespace LumiSoft.Net.Mail
{
    /// <summary>An address list field (To, Cc, Bcc).</summary>
    public class Mail_t_AddressList
    {
        private readonly InternetAddressList _list;

        internal Mail_t_AddressList(InternetAddressList list)
        {
            _list = list;
        }

        /// <summary>The addresses, comma separated, e.g. "Ann &lt;ann@x.org&gt;, &lt;bob@y.org&gt;".</summary>
        public override string ToString()
        {
            return Format(_list);
        }

        /// <summary>The addresses, comma separated, each as <see cref="Format(InternetAddress)"/> writes it.</summary>
        internal static string Format(InternetAddressList list)
        {
            return string.Join(", ", list.Select(Format));
        }

        /// <summary>A mailbox as "Name &lt;address&gt;", or "&lt;address&gt;" when it has no name; a group as MimeKit writes it.</summary>
        internal static string Format(InternetAddress address)
        {
            MailboxAddress mailbox = address as MailboxAddress;
            return mailbox != null && string.IsNullOrEmpty(mailbox.Name) ? "<" + mailbox.Address + ">" : address.ToString();
        }
    }

    /// <summary>A mailbox list field (From).</summary>
    public class Mail_t_MailboxList
    {
        private readonly InternetAddressList _list;

        internal Mail_t_MailboxList(InternetAddressList list)
        {
            _list = list;
        }

        /// <summary>The mailboxes, comma separated.</summary>
        public override string ToString()
        {
            return Mail_t_AddressList.Format(_list);
        }
    }

    /// <summary>A single mailbox (Return-Path).</summary>
    public class Mail_t_Mailbox
    {
        private readonly MailboxAddress _mailbox;

        internal Mail_t_Mailbox(MailboxAddress mailbox)
        {
            _mailbox = mailbox;
        }

        /// <summary>The mailbox, e.g. "&lt;ann@x.org&gt;".</summary>
        public override string ToString()
        {
            return Mail_t_AddressList.Format(_mailbox);
        }
    }

    /// <summary>A Received field.</summary>
    public class Mail_h_Received : MIME_h
    {
        internal Mail_h_Received(Header header) : base(header)
        {
            string value = header.Value;
            DateTimeOffset time;
            Time = DateUtils.TryParse(value.Substring(value.LastIndexOf(';') + 1).Trim(), out time) ? time.LocalDateTime : DateTime.MinValue;
        }

        /// <summary>The time after the last ';' of the field (local time), or DateTime.MinValue.</summary>
        public DateTime Time { get; private set; }
    }

    /// <summary>
    /// A parsed mail message. Content-Type, Content-Disposition, Body and Header are those of its top entity.
    /// </summary>
    public class Mail_Message : MIME_Entity
    {
        private readonly MimeMessage _message;

        private Mail_Message(MimeMessage message) : base(message.Body)
        {
            _message = message;
        }

        /// <summary>Parses a message from a stream.</summary>
        public static Mail_Message ParseFromStream(Stream stream)
        {
            return new Mail_Message(MimeMessage.Load(stream));
        }

        /// <summary>Parses a message from a stream; undeclared 8-bit header text is read with headerEncoding.</summary>
        public static Mail_Message ParseFromStream(Stream stream, Encoding headerEncoding)
        {
            ParserOptions options = new ParserOptions();
            options.CharsetEncoding = headerEncoding;
            return new Mail_Message(MimeMessage.Load(options, stream));
        }

        /// <summary>Parses a message from a file (.eml).</summary>
        public static Mail_Message ParseFromFile(string file)
        {
            return new Mail_Message(MimeMessage.Load(file));
        }

        /// <summary>All entities, the top one first, then the parts of each multipart in depth-first order.</summary>
        public MIME_Entity[] AllEntities
        {
            get
            {
                List<MIME_Entity> entities = new List<MIME_Entity>();
                AddEntities(_message.Body, entities);
                return entities.ToArray();
            }
        }

        /// <summary>
        /// The leaf entities that are not body text: parts marked attachment, parts with a file name or name,
        /// and every non-text part (inline images, attached messages, delivery status).
        /// </summary>
        public MIME_Entity[] Attachments
        {
            get
            {
                return AllEntities.Where(e => !(e.Entity is Multipart) && (e.Entity.IsAttachment || e.Entity.ContentType.Name != null
                    || (e.Entity.ContentDisposition != null && e.Entity.ContentDisposition.FileName != null) || !(e.Entity is TextPart))).ToArray();
            }
        }

        /// <summary>The To field, or null when empty.</summary>
        public Mail_t_AddressList To
        {
            get { return _message.To.Count == 0 ? null : new Mail_t_AddressList(_message.To); }
        }

        /// <summary>The Cc field, or null when empty.</summary>
        public Mail_t_AddressList Cc
        {
            get { return _message.Cc.Count == 0 ? null : new Mail_t_AddressList(_message.Cc); }
        }

        /// <summary>The Bcc field, or null when empty.</summary>
        public Mail_t_AddressList Bcc
        {
            get { return _message.Bcc.Count == 0 ? null : new Mail_t_AddressList(_message.Bcc); }
        }

        /// <summary>The From field, or null when empty.</summary>
        public Mail_t_MailboxList From
        {
            get { return _message.From.Count == 0 ? null : new Mail_t_MailboxList(_message.From); }
        }

        /// <summary>The Return-Path mailbox, or null when missing or empty ("&lt;&gt;").</summary>
        public Mail_t_Mailbox ReturnPath
        {
            get
            {
                MailboxAddress mailbox;
                string value = _message.Headers[HeaderId.ReturnPath];
                return value != null && MailboxAddress.TryParse(value, out mailbox) ? new Mail_t_Mailbox(mailbox) : null;
            }
        }

        /// <summary>The text/plain body, or null.</summary>
        public string BodyText
        {
            get { return _message.TextBody; }
        }

        /// <summary>The text/html body, or null.</summary>
        public string BodyHtmlText
        {
            get { return _message.HtmlBody; }
        }

        /// <summary>The Date field in local time, or DateTime.MinValue when missing or unreadable.</summary>
        public DateTime Date
        {
            get { return _message.Date == DateTimeOffset.MinValue ? DateTime.MinValue : _message.Date.LocalDateTime; }
        }

        /// <summary>The Message-ID field as written, e.g. "&lt;id@host&gt;", or null.</summary>
        public string MessageID
        {
            get
            {
                string value = _message.Headers[HeaderId.MessageId];
                return value == null ? null : value.Trim();
            }
        }

        /// <summary>The Subject field (decoded), or null.</summary>
        public string Subject
        {
            get { return _message.Subject; }
        }

        /// <summary>The Priority field ("normal", "urgent", "non-urgent"), or null.</summary>
        public string Priority
        {
            get { return _message.Headers[HeaderId.Priority]; }
        }

        /// <summary>The Received fields, newest first as in the message.</summary>
        public Mail_h_Received[] Received
        {
            get { return _message.Headers.Where(h => h.Id == HeaderId.Received).Select(h => new Mail_h_Received(h)).ToArray(); }
        }

        /// <summary>The message in MIME form; wordEncoder and charset may be null (the message is written as it is).</summary>
        public byte[] ToByte(MIME_EncodedWordEncoding wordEncoder, Encoding charset)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                _message.WriteTo(CrlfFormat.Options, ms);
                return ms.ToArray();
            }
        }

        /// <summary>Releases the parsed message.</summary>
        public void Dispose()
        {
            _message.Dispose();
        }

        private static void AddEntities(MimeEntity entity, List<MIME_Entity> entities)
        {
            if (entity == null)
            {
                return;
            }
            entities.Add(new MIME_Entity(entity));
            Multipart multipart = entity as Multipart;
            if (multipart != null)
            {
                foreach (MimeEntity part in multipart)
                {
                    AddEntities(part, entities);
                }
            }
        }
    }
}
