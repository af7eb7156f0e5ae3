using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading;
using EasyEmailClassLibrary;
using EasyEmailClient;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.POP3.Client;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// Receiving and server-side mail work through C_Email against the local mail server
    /// (shared/mailserver.sh: SMTP 25, IMAP 143, POP3 110 on 127.0.0.1, user mailtest/secret).
    /// In the "Program" collection because a C_Account opens the database of C_Data.
    /// </summary>
    [Collection("Program")]
    public class MailTests
    {
        private const string Host = "127.0.0.1";

        #region Helpers

        private static C_Account Account(C_Email.AccountType type, int port)
        {
            return new C_Account
            {
                ServerTypeIncoming = type,
                ServerIncoming = Host,
                PortIncoming = port,
                LoginName = "mailtest",
                Password = "secret",
                EmailAddress = "mailtest@localhost"
            };
        }

        /// <summary>
        /// Sends a multipart message with a text attachment to mailtest over SMTP and returns its unique subject.
        /// </summary>
        private static string Send()
        {
            string subject = "MailTests " + Guid.NewGuid().ToString("N");
            using (MailMessage message = new MailMessage("Sender <sender@localhost>", "mailtest@localhost", subject, "plain body"))
            using (SmtpClient smtp = new SmtpClient(Host, 25))
            {
                message.Attachments.Add(new Attachment(new MemoryStream(Encoding.ASCII.GetBytes("attached text")), "note.txt", "text/plain"));
                smtp.Send(message);
            }
            return subject;
        }

        /// <summary>
        /// The header events of all messages of a folder (C_Email.GetAllMessagesIMAP + GetHeadersIMAP), by subject.
        /// </summary>
        private static Dictionary<string, C_Email.EmailMessageEventArgs> Headers(C_Email email, C_Account account, string folder)
        {
            Dictionary<string, C_Email.EmailMessageEventArgs> headers = new Dictionary<string, C_Email.EmailMessageEventArgs>();
            C_Email.EmailMessageHandler handler = args =>
            {
                if (args.Email.Mime != null && args.Email.Mime.Subject != null)
                {
                    headers[args.Email.Mime.Subject] = args;
                }
            };
            IMAP_Client client = email.ConnectClientIMAP(account);
            email.OnHeaderData += handler;
            try
            {
                email.GetHeadersIMAP(client, email.GetAllMessagesIMAP(client, folder));
            }
            finally
            {
                email.OnHeaderData -= handler;
                client.Disconnect();
            }
            return headers;
        }

        /// <summary>
        /// Waits (delivery is asynchronous, at most 10 s) until the message is in the inbox and returns its header event.
        /// </summary>
        private static C_Email.EmailMessageEventArgs WaitForMessage(C_Email email, C_Account account, string subject)
        {
            for (int i = 0; i < 50; i++)
            {
                Dictionary<string, C_Email.EmailMessageEventArgs> headers = Headers(email, account, "INBOX");
                if (headers.ContainsKey(subject))
                {
                    return headers[subject];
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("Not delivered: " + subject);
        }

        #endregion

        #region IMAP

        [Fact]
        public void ImapHeadersThenBodyArriveWithUidAndAttachmentAndThePeekLeavesTheMessageUnseen()
        {
            string subject = Send();
            C_Email email = new C_Email();
            C_Account account = Account(C_Email.AccountType.IMAP, 143);

            C_Email.EmailMessageEventArgs header = WaitForMessage(email, account, subject);
            Assert.Equal(C_Email.DataType.Header, header.DataType);
            Assert.DoesNotContain(@"\Seen", header.Flags ?? new string[0]);
            Assert.Equal("\"Sender\" <sender@localhost>", header.Email.Mime.From.ToString());

            C_Email.EmailMessageEventArgs body = null;
            email.OnMessageData += args => body = args;
            IMAP_Client client = email.ConnectClientIMAP(account);
            email.GetAllMessagesIMAP(client, "INBOX");
            email.GetMessagesIMAP(client, header.MessageUid, true);
            client.Disconnect();

            Assert.Equal(header.MessageUid, body.MessageUid);
            Assert.Equal(header.CurrentSeqNo, body.CurrentSeqNo);
            Assert.Equal("plain body", body.Email.Mime.BodyText.Trim());
            Assert.Equal("note.txt", body.Email.Mime.Attachments.Single().ContentDisposition.Param_FileName);
            Assert.DoesNotContain(@"\Seen", Headers(email, account, "INBOX")[subject].Flags ?? new string[0]);
        }

        [Fact]
        public void FlagIsSetAndMovesWithTheMessageIntoACreatedFolderWhichIsRenamedThenDeleted()
        {
            string subject = Send();
            C_Email email = new C_Email();
            C_Account account = Account(C_Email.AccountType.IMAP, 143);
            string uid = WaitForMessage(email, account, subject).MessageUid;
            C_Folder inbox = new C_Folder(account, null, 0, 0, "INBOX", "INBOX", '/', new string[] { @"\Inbox" });
            string folder = "MailTests" + Guid.NewGuid().ToString("N").Substring(0, 8);

            email.StoreMessageFlagsIMAP(inbox, true, uid, IMAP_Flags_SetType.Add, @"\Flagged", false);
            Assert.Contains(@"\Flagged", Headers(email, account, "INBOX")[subject].Flags);

            email.CreateFolderIMAP(account, folder);
            email.MoveMessagesIMAP(inbox, folder, uid, true, true);
            Assert.False(Headers(email, account, "INBOX").ContainsKey(subject));
            Assert.Contains(@"\Flagged", Headers(email, account, folder)[subject].Flags);

            email.RenameFolderIMAP(account, folder, folder + "Renamed");
            Assert.True(Headers(email, account, folder + "Renamed").ContainsKey(subject));
            Assert.ThrowsAny<Exception>(() => Headers(email, account, folder));

            email.DeleteFolderIMAP(account, folder + "Renamed");
            Assert.ThrowsAny<Exception>(() => Headers(email, account, folder + "Renamed"));
        }

        [Fact]
        public void UploadedDraftGetsTheAnnouncedUidAndItsFlagsAndIsDeletedByUid()
        {
            C_Email email = new C_Email();
            C_Account account = Account(C_Email.AccountType.IMAP, 143);
            C_Folder drafts = new C_Folder(account, null, 1, 1, "Drafts", "Drafts", '/', new string[] { @"\Drafts" });
            string subject = "MailTests draft " + Guid.NewGuid().ToString("N");

            string uid = email.UploadMessage(new MailMessage("mailtest@localhost", "ann@localhost", subject, "draft body"), drafts, @"\Draft,\Seen", DateTime.Now);

            C_Email.EmailMessageEventArgs header = Headers(email, account, "Drafts")[subject];
            Assert.Equal(uid, header.MessageUid);
            Assert.Contains(@"\Draft", header.Flags);
            Assert.Contains(@"\Seen", header.Flags);

            email.DeleteMessageIMAP(drafts, true, uid, true);
            Assert.False(Headers(email, account, "Drafts").ContainsKey(subject));
            Assert.Contains(uid, drafts.DeletedMessageUid);
        }

        #endregion

        #region POP3

        [Fact]
        public void Pop3ListsAndRetrievesTheMessageAndDeletesItByUidAtDisconnect()
        {
            string subject = Send();
            C_Email email = new C_Email();
            WaitForMessage(email, Account(C_Email.AccountType.IMAP, 143), subject);
            C_Account account = Account(C_Email.AccountType.POP3, 110);
            C_Folder inbox = new C_Folder(account, null, 0, 0, "INBOX", "INBOX", '/', new string[0]);

            List<C_Email.EmailMessageEventArgs> received = new List<C_Email.EmailMessageEventArgs>();
            email.OnMessageData += args => received.Add(args);
            POP3_Client client = email.ConnectClientPOP3(account);
            int count = client.Messages.Count;
            email.GetMessagesPOP3(client, Enumerable.Range(0, count).ToArray());
            client.Disconnect();

            C_Email.EmailMessageEventArgs message = received.Single(m => m.Email.Mime.Subject == subject);
            Assert.Equal(count, received.Count);
            Assert.Equal(C_Email.AccountType.POP3, message.AccountType);
            Assert.Equal("note.txt", message.Email.Mime.Attachments.Single().ContentType.Param_Name);

            email.DeleteMessagesPOP3(inbox, new List<string> { message.MessageUid });

            client = email.ConnectClientPOP3(account);
            Assert.Null(client.Messages[message.MessageUid]);
            Assert.Equal(count - 1, client.Messages.Count);
            client.Disconnect();
        }

        #endregion

        #region MIME

        [Fact]
        public void MultipartEmlIsParsedIntoBodyTextAndAnAttachmentControlWithItsContent()
        {
            string eml = Path.Combine(Path.GetTempPath(), "MailTests" + Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(eml, "From: Ann <ann@example.org>\r\nTo: bob@example.org\r\nSubject: =?utf-8?Q?Gr=C3=BC=C3=9Fe?=\r\n"
                + "Date: Tue, 01 Jun 2021 10:00:00 +0000\r\nMessage-ID: <m1@example.org>\r\nMIME-Version: 1.0\r\n"
                + "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n"
                + "--b1\r\nContent-Type: text/plain; charset=iso-8859-2\r\n\r\nHello Bob\r\n"
                + "--b1\r\nContent-Type: application/octet-stream; name=\"data.bin\"\r\nContent-Transfer-Encoding: base64\r\n"
                + "Content-Disposition: attachment; filename=\"data.bin\"\r\n\r\nAQIDBA==\r\n--b1--\r\n");

            C_Email.EmailMessageEventArgs args = new C_Email.EmailMessageEventArgs(C_Email.AccountType.POP3, C_Email.DataType.Message, "1", 1, File.ReadAllBytes(eml), DateTime.MinValue);
            File.Delete(eml);

            Assert.Equal("Grüße", args.Email.Mime.Subject);
            Assert.Equal("Hello Bob", args.Email.Mime.BodyText.Trim());
            Assert.Equal("<m1@example.org>", args.Email.Mime.MessageID);
            Assert.Equal(new DateTime(2021, 6, 1, 10, 0, 0, DateTimeKind.Utc), args.Email.Mime.Date.ToUniversalTime());
            Assert.Equal(Encoding.GetEncoding("iso-8859-2"), C_Email.GetMessageEncoding(args.Email.Mime));

            C_Attachment attachment = new C_Attachment(args.Email.Mime.Attachments.Single());
            MemoryStream content = new MemoryStream();
            attachment.Attachment.ContentStream.Position = 0;
            attachment.Attachment.ContentStream.CopyTo(content);
            Assert.Equal("data.bin", attachment.Attachment.Name);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, content.ToArray());
        }

        #endregion
    }
}
