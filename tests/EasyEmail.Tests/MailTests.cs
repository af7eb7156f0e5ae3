/*
 * Integration tests against a local mail server, and in MailJobsTests against the running program
 * of the Program collection. MailTests calls C_Email directly: it sends with SmtpClient, polls
 * IMAP until delivery, and collects header or message events through handlers added for one call
 * only. ProgramMail drives the program's forms by reflection, pumping the message loop and closing
 * modal dialogs from a timer. It also creates and caches one IMAP account through the wizard on
 * first use. Results are checked on the server through IMAP and in the program's Firebird
 * database, and a Guid in each subject keeps tests apart in the shared mailbox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using EasyEmailClient;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.Mail;
using LumiSoft.Net.MIME;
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

        /// <summary>
        /// Sets only the incoming server, the login and the address, and the caller picks IMAP on
        /// 143 or POP3 on 110. Each call returns a new object, so a test can change one account
        /// without touching another.
        /// </summary>
        internal static C_Account Account(C_Email.AccountType type, int port)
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
            // A Guid in the subject makes it unique, so a lookup by subject in the shared mailbox
            // finds only this message.
            string subject = "MailTests " + Guid.NewGuid().ToString("N");
            using (MailMessage message = new MailMessage("Sender <sender@localhost>", "mailtest@localhost", subject, "plain body"))
            using (SmtpClient smtp = new SmtpClient(Host, 25))
            {
                // The attachment makes the message multipart, which the tests later check on the
                // received copy.
                message.Attachments.Add(new Attachment(new MemoryStream(Encoding.ASCII.GetBytes("attached text")), "note.txt", "text/plain"));
                smtp.Send(message);
            }
            return subject;
        }

        /// <summary>
        /// The header events of all messages of a folder (C_Email.GetAllMessagesIMAP + GetHeadersIMAP), by subject.
        /// </summary>
        internal static Dictionary<string, C_Email.EmailMessageEventArgs> Headers(C_Email email, C_Account account, string folder)
        {
            Dictionary<string, C_Email.EmailMessageEventArgs> headers = new Dictionary<string, C_Email.EmailMessageEventArgs>();
            // Keeps only events whose parsed MIME has a subject. A later event with the same
            // subject overwrites the earlier one.
            C_Email.EmailMessageHandler handler = args =>
            {
                if (args.Email.Mime != null && args.Email.Mime.Subject != null)
                {
                    headers[args.Email.Mime.Subject] = args;
                }
            };
            // The handler is attached only after connecting and is detached in finally. Events of
            // other calls on the same C_Email are not collected, and the connection is closed even
            // when the fetch fails.
            IMAP_Client client = email.ConnectClientIMAP(account);
            email.OnHeaderData += handler;
            try
            {
                // The messages of the folder, as GetAllMessagesIMAP returns them, are passed to
                // GetHeadersIMAP. Its OnHeaderData events fill the dictionary. A folder that does
                // not exist makes this throw, which the folder tests rely on.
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
            // 50 tries with 200 ms pauses is about 10 s, plus the time of each IMAP round.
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
            // The event comes from the header fetch, so its DataType is Header.
            Assert.Equal(C_Email.DataType.Header, header.DataType);
            // Flags is null for a message without flags, hence the empty-array fallback here and
            // below.
            Assert.DoesNotContain(@"\Seen", header.Flags ?? new string[0]);
            Assert.Equal("\"Sender\" <sender@localhost>", header.Email.Mime.From.ToString());

            C_Email.EmailMessageEventArgs body = null;
            email.OnMessageData += args => body = args;
            // A new connection must select the folder again, so GetAllMessagesIMAP runs before
            // GetMessagesIMAP fetches the single UID. The last assertion reads the flags again to
            // check that this fetch left \Seen unset.
            IMAP_Client client = email.ConnectClientIMAP(account);
            email.GetAllMessagesIMAP(client, "INBOX");
            email.GetMessagesIMAP(client, header.MessageUid, true);
            client.Disconnect();

            // The body event and the header event must refer to the same message by both UID and
            // sequence number.
            Assert.Equal(header.MessageUid, body.MessageUid);
            Assert.Equal(header.CurrentSeqNo, body.CurrentSeqNo);
            Assert.Equal("plain body", body.Email.Mime.BodyText.Trim());
            // The attachment is found by the filename parameter of its Content-Disposition.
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
            // INBOX with the \Inbox attribute and a '/' delimiter, built by hand instead of loaded
            // from the program.
            C_Folder inbox = new C_Folder(account, null, 0, 0, "INBOX", "INBOX", '/', new string[] { @"\Inbox" });
            string folder = "MailTests" + Guid.NewGuid().ToString("N").Substring(0, 8);

            // Add keeps the flags the message already has and adds \Flagged for this UID.
            email.StoreMessageFlagsIMAP(inbox, true, uid, IMAP_Flags_SetType.Add, @"\Flagged", false);
            Assert.Contains(@"\Flagged", Headers(email, account, "INBOX")[subject].Flags);

            email.CreateFolderIMAP(account, folder);
            // After the move the message is gone from INBOX and keeps its \Flagged flag in the new
            // folder.
            email.MoveMessagesIMAP(inbox, folder, uid, true, true);
            Assert.False(Headers(email, account, "INBOX").ContainsKey(subject));
            Assert.Contains(@"\Flagged", Headers(email, account, folder)[subject].Flags);

            email.RenameFolderIMAP(account, folder, folder + "Renamed");
            Assert.True(Headers(email, account, folder + "Renamed").ContainsKey(subject));
            // Selecting the old name now fails, so Headers throws.
            Assert.ThrowsAny<Exception>(() => Headers(email, account, folder));

            email.DeleteFolderIMAP(account, folder + "Renamed");
            // After the delete, selecting the renamed folder fails too.
            Assert.ThrowsAny<Exception>(() => Headers(email, account, folder + "Renamed"));
        }

        [Fact]
        public void UploadedDraftGetsTheAnnouncedUidAndItsFlagsAndIsDeletedByUid()
        {
            C_Email email = new C_Email();
            C_Account account = Account(C_Email.AccountType.IMAP, 143);
            C_Folder drafts = new C_Folder(account, null, 1, 1, "Drafts", "Drafts", '/', new string[] { @"\Drafts" });
            string subject = "MailTests draft " + Guid.NewGuid().ToString("N");

            // The message is appended to Drafts with the flags given as a comma-separated list.
            // UploadMessage returns a UID, and the next assertion requires it to equal the UID the
            // folder shows.
            string uid = email.UploadMessage(new MailMessage("mailtest@localhost", "ann@localhost", subject, "draft body"), drafts, @"\Draft,\Seen", DateTime.Now);

            C_Email.EmailMessageEventArgs header = Headers(email, account, "Drafts")[subject];
            Assert.Equal(uid, header.MessageUid);
            Assert.Contains(@"\Draft", header.Flags);
            Assert.Contains(@"\Seen", header.Flags);

            // Deleting by UID removes the message from the server and records the UID in the
            // DeletedMessageUid of the folder object.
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
            // The IMAP poll only waits for delivery. The POP3 account then reads the same mailbox.
            WaitForMessage(email, Account(C_Email.AccountType.IMAP, 143), subject);
            C_Account account = Account(C_Email.AccountType.POP3, 110);
            C_Folder inbox = new C_Folder(account, null, 0, 0, "INBOX", "INBOX", '/', new string[0]);

            List<C_Email.EmailMessageEventArgs> received = new List<C_Email.EmailMessageEventArgs>();
            email.OnMessageData += args => received.Add(args);
            POP3_Client client = email.ConnectClientPOP3(account);
            // Indexes 0 to count-1 cover every message in the maildrop, so exactly one message
            // event per message is expected.
            int count = client.Messages.Count;
            email.GetMessagesPOP3(client, Enumerable.Range(0, count).ToArray());
            client.Disconnect();

            C_Email.EmailMessageEventArgs message = received.Single(m => m.Email.Mime.Subject == subject);
            Assert.Equal(count, received.Count);
            Assert.Equal(C_Email.AccountType.POP3, message.AccountType);
            Assert.Equal("note.txt", message.Email.Mime.Attachments.Single().ContentType.Param_Name);

            // Deletes by UID in a session of its own. The check below opens a new connection and
            // expects the message to be gone from the listing.
            email.DeleteMessagesPOP3(inbox, new List<string> { message.MessageUid });

            client = email.ConnectClientPOP3(account);
            // Looking up Messages by an unknown UID gives null.
            Assert.Null(client.Messages[message.MessageUid]);
            Assert.Equal(count - 1, client.Messages.Count);
            client.Disconnect();
        }

        [Fact]
        public void QueuedMoveOfAnImapMessageAfterAPop3GroupIsMadeOnTheImapAccount()
        {
            string subject = Send();
            C_Email email = new C_Email();
            C_Account imap = Account(C_Email.AccountType.IMAP, 143);
            string uid = WaitForMessage(email, imap, subject).MessageUid;
            C_Account pop3 = Account(C_Email.AccountType.POP3, 110);
            // The address differs from mailtest@localhost of the IMAP account, so the two accounts
            // are told apart.
            pop3.EmailAddress = "mailtest@127.0.0.1";
            C_Folder pop3Folder = new C_Folder(pop3, null, 1, 1, "Archive", "Archive", '/', new string[0]);
            C_Folder inbox = new C_Folder(imap, null, 0, 0, "INBOX", "INBOX", '/', new string[] { @"\Inbox" });
            C_Folder junk = new C_Folder(imap, null, 1, 1, "Junk", "Junk", '/', new string[] { @"\Junk" });
            // The POP3 move comes first and the IMAP move second. The assertions require the IMAP
            // move to be made on the IMAP account, from INBOX to Junk, despite the POP3 entry
            // before it.
            Queue<C_MoveMessage> queue = new Queue<C_MoveMessage>();
            queue.Enqueue(new C_MoveMessage(pop3Folder, junk, "1", true, ""));
            queue.Enqueue(new C_MoveMessage(inbox, junk, uid, true, ""));

            new C_Messages().MoveMessagesOnServer(queue);

            Assert.False(Headers(email, imap, "INBOX").ContainsKey(subject));
            Assert.True(Headers(email, imap, "Junk").ContainsKey(subject));
        }

        #endregion

        #region MIME

        [Fact]
        public void MultipartEmlIsParsedIntoBodyTextAndAnAttachmentControlWithItsContent()
        {
            string eml = Path.Combine(Path.GetTempPath(), "MailTests" + Guid.NewGuid().ToString("N") + ".eml");
            // The subject is a Q-encoded UTF-8 encoded word, the text part declares iso-8859-2,
            // and the attachment is base64 that the test expects to decode to four bytes.
            File.WriteAllText(eml, "From: Ann <ann@example.org>\r\nTo: bob@example.org\r\nSubject: =?utf-8?Q?Gr=C3=BC=C3=9Fe?=\r\n"
                + "Date: Tue, 01 Jun 2021 10:00:00 +0000\r\nMessage-ID: <m1@example.org>\r\nMIME-Version: 1.0\r\n"
                + "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n"
                + "--b1\r\nContent-Type: text/plain; charset=iso-8859-2\r\n\r\nHello Bob\r\n"
                + "--b1\r\nContent-Type: application/octet-stream; name=\"data.bin\"\r\nContent-Transfer-Encoding: base64\r\n"
                + "Content-Disposition: attachment; filename=\"data.bin\"\r\n\r\nAQIDBA==\r\n--b1--\r\n");

            // Constructing the event args parses the raw bytes into Email.Mime. The file can be
            // deleted at once because its bytes have already been read.
            C_Email.EmailMessageEventArgs args = new C_Email.EmailMessageEventArgs(C_Email.AccountType.POP3, C_Email.DataType.Message, "1", 1, File.ReadAllBytes(eml), DateTime.MinValue);
            File.Delete(eml);

            Assert.Equal("Grüße", args.Email.Mime.Subject);
            Assert.Equal("Hello Bob", args.Email.Mime.BodyText.Trim());
            Assert.Equal("<m1@example.org>", args.Email.Mime.MessageID);
            // The header has a +0000 offset, so it is compared in UTC: 10:00 on 1 June 2021.
            Assert.Equal(new DateTime(2021, 6, 1, 10, 0, 0, DateTimeKind.Utc), args.Email.Mime.Date.ToUniversalTime());
            Assert.Equal(Encoding.GetEncoding("iso-8859-2"), C_Email.GetMessageEncoding(args.Email.Mime));

            C_Attachment attachment = new C_Attachment(args.Email.Mime.Attachments.Single());
            MemoryStream content = new MemoryStream();
            // Rewinds the stream so the copy starts at the first byte, whatever position an
            // earlier read left it at.
            attachment.Attachment.ContentStream.Position = 0;
            attachment.Attachment.ContentStream.CopyTo(content);
            Assert.Equal("data.bin", attachment.Attachment.Name);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, content.ToArray());
        }

        #endregion
    }

    /// <summary>
    /// Drives the running program of the StartupFixture like its user: one IMAP account made once
    /// through the account wizard, mail sent to it, receives started from the sidebar, modal
    /// dialogs answered or closed from a timer.
    /// </summary>
    internal static class ProgramMail
    {
        /// <summary>
        /// Created on first access through the wizard and then shared by every test of the
        /// collection.
        /// </summary>
        private static C_Account _account;

        /// <summary>Captions of the message boxes the wizard showed while the account was made.</summary>
        public static List<string> WizardDialogs = new List<string>();

        /// <summary>Whether the wizard's connection test ended without an error.</summary>
        public static bool WizardTestPassed;

        /// <summary>
        /// The IMAP account of mailtest, added the first time through FormNewAccountWizard: the
        /// detection finds no server for "localhost", so the settings are typed on page 2, tested and the
        /// finish page saves the account; a receive follows as after the settings dialog.
        /// </summary>
        public static C_Account Account
        {
            get
            {
                if (_account == null)
                {
                    FormNewAccountWizard wizard = new FormNewAccountWizard();
                    wizard.Show();
                    // Only the address and password are typed before the first Next. This starts
                    // the detection, and its message boxes are closed and their captions kept in
                    // WizardDialogs.
                    Field<TextBox>(wizard, "textBoxEmail").Text = "mailtest@localhost";
                    Field<TextBox>(wizard, "textBoxPassword").Text = "secret";
                    Field<CheckBox>(wizard, "checkBoxRememberPassword").Checked = true;
                    Dialogs(() => Field<Button>(wizard, "buttonNext").PerformClick(), null, WizardDialogs);
                    // Page 2 is filled by hand with the IMAP and SMTP servers of the local mail
                    // server.
                    Field<ComboBox>(wizard, "comboBoxServerTypeIncoming").SelectedItem = "IMAP";
                    Field<TextBox>(wizard, "textBoxServerIncoming").Text = "127.0.0.1";
                    Field<TextBox>(wizard, "textBoxPortIncoming").Text = "143";
                    Field<TextBox>(wizard, "textBoxServerOutgoing").Text = "127.0.0.1";
                    Field<TextBox>(wizard, "textBoxPortOutgoing").Text = "25";
                    Field<TextBox>(wizard, "textBoxLoginName").Text = "mailtest";
                    // The connection test may show message boxes as well, and these are closed and
                    // recorded too. The private _testException of the wizard tells whether the
                    // test failed.
                    Dialogs(() => Field<Button>(wizard, "buttonTestConnection").PerformClick(), null, WizardDialogs);
                    WizardTestPassed = Field<Exception>(wizard, "_testException") == null;
                    Field<Button>(wizard, "buttonNext").PerformClick();
                    // back from the finish page and on to it again, which keeps the one account
                    Field<Button>(wizard, "buttonBack").PerformClick();
                    Field<Button>(wizard, "buttonNext").PerformClick();
                    Field<Button>(wizard, "buttonNext").PerformClick();
                    // The account is looked up by the domain and login the wizard saved, which
                    // gives the instance the settings hold.
                    _account = Program.FormSettings.Accounts.FindAccount("localhost", "mailtest");
                    // Settings OK then starts a receive, which stores the account's folders; the tests
                    // start every further receive themselves.
                    Program.FormBuddies.timerNotify.Stop();
                    // Without this receive the folders of the account would not be stored for the
                    // tests that read them.
                    Receive();
                }
                return _account;
            }
        }

        /// <summary>Sends a message with a text attachment from sender@localhost (or from) to mailtest (the body given, HTML when it starts with "&lt;html"); returns its subject.</summary>
        public static string Send(string body = null, string from = "Sender <sender@localhost>")
        {
            string subject = "ProgramMail " + Guid.NewGuid().ToString("N");
            // IsBodyHtml is set only when a body is given and starts with <html. A null body
            // becomes "body of " followed by the subject.
            using (MailMessage message = new MailMessage(from, "mailtest@localhost", subject, body ?? "body of " + subject) { IsBodyHtml = body != null && body.StartsWith("<html") })
            using (SmtpClient smtp = new SmtpClient("127.0.0.1", 25))
            {
                message.Attachments.Add(new Attachment(new MemoryStream(Encoding.ASCII.GetBytes("attached text")), "note.txt", "text/plain"));
                smtp.Send(message);
            }
            // Returns only after the message is visible in INBOX over IMAP, or after 10 s.
            Wait(() => Flags("INBOX", subject) != null, 10000);
            return subject;
        }

        /// <summary>Runs a receive of all accounts as the sidebar's Refresh does and waits for its end.</summary>
        public static void Receive()
        {
            // Receives run on the private BackgroundWorker of the sidebar. Waiting for it to be
            // idle first keeps NotifyAll from overlapping an earlier receive, and the second wait
            // covers the receive just started.
            BackgroundWorker worker = Field<BackgroundWorker>(Program.FormBuddies, "backgroundWorkerReceive");
            Wait(() => !worker.IsBusy, 60000);
            Program.FormBuddies.NotifyAll();
            Wait(() => !worker.IsBusy, 60000);
            // Pumps messages for 300 ms more, so work the receive posts back to the UI thread runs
            // before the test reads its results.
            Wait(() => false, 300);
            // Mono shows the new-mail balloon as a window of this thread; hiding the icon closes it
            // here, so the fixture can dispose the sidebar from another thread without waiting on it.
            NotifyIcon icon = Field<NotifyIcon>(Program.FormBuddies, "notifyIcon");
            icon.Visible = false;
            icon.Visible = true;
        }

        /// <summary>The flags of the message on the server (empty array without flags), or null when it is not in the folder.</summary>
        public static string[] Flags(string folder, string subject)
        {
            C_Email.EmailMessageEventArgs args;
            // A new C_Email reads the server state directly, not the program's stored view. Null
            // Flags become an empty array, so null means only that the message is not in the
            // folder.
            return MailTests.Headers(new C_Email(), MailTests.Account(C_Email.AccountType.IMAP, 143), folder).TryGetValue(subject, out args) ? args.Flags ?? new string[0] : null;
        }

        /// <summary>The whole message with this subject in the folder of mailtest, as C_Email fetches it.</summary>
        public static Mail_Message Message(string folder, string subject)
        {
            C_Email email = new C_Email();
            C_Account account = MailTests.Account(C_Email.AccountType.IMAP, 143);
            // The indexer throws KeyNotFoundException when no message in the folder has this
            // subject.
            string uid = MailTests.Headers(email, account, folder)[subject].MessageUid;
            C_Email.EmailMessageEventArgs body = null;
            email.OnMessageData += args => body = args;
            IMAP_Client client = email.ConnectClientIMAP(account);
            // The folder is selected on the new connection before the single UID is fetched, as in
            // the IMAP test above.
            email.GetAllMessagesIMAP(client, folder);
            email.GetMessagesIMAP(client, uid, true);
            client.Disconnect();
            // body stays null if no OnMessageData event was raised, and this line then throws
            // NullReferenceException.
            return body.Email.Mime;
        }

        /// <summary>Pumps the message loop until the condition holds or the time is up.</summary>
        public static bool Wait(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // The condition is tested before each pass. Between tests the loop pumps pending
            // window messages, so timers and form events run on this thread.
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Returns the final value of the condition, so a caller can assert on a timeout. A
            // condition of false just pumps messages for the whole time.
            return condition();
        }

        /// <summary>
        /// Presses Send in the compose window and waits until it has closed, handling the dialogs
        /// on the way as Dialogs does.
        /// </summary>
        public static void PressSend(FormMessage compose, Func<Form, bool> answer, List<string> closed)
        {
            Dialogs(() =>
            {
                // Invokes the private click handler with (null, EventArgs.Empty) through Call,
                // without clicking the button itself.
                Call(compose, "buttonSend_Click");
                // The send counts as done when the compose window has disposed itself, which must
                // happen within 15 s.
                Wait(() => compose.IsDisposed, 15000);
            }, answer, closed);
        }

        /// <summary>
        /// Runs the action while a timer hands every modal form to answer (true = answered) or else
        /// closes it; the captions of closed forms go to closed.
        /// </summary>
        public static void Dialogs(Action action, Func<Form, bool> answer, List<string> closed)
        {
            // seen keeps each modal form from being handled twice. closing holds the forms this
            // timer closed, so they can be closed again while still open.
            HashSet<Form> seen = new HashSet<Form>();
            HashSet<Form> closing = new HashSet<Form>();
            // A WinForms timer ticks on this thread's message loop. It fires only while messages
            // are pumped, by Wait or inside the loop of a ShowDialog that the action starts.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    // A form closed while another modal form ran above it can stay open: it is closed again.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(closing.Contains).ToList())
                        form.Close();
                    // Only modal forms not seen before are handled. answer gets the first chance,
                    // and a form it declines, or every form when answer is null, is closed and its
                    // type and caption recorded.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !seen.Contains(f)).ToList())
                    {
                        seen.Add(form);
                        if (answer == null || !answer(form))
                        {
                            if (closed != null)
                                closed.Add(form.GetType().Name + " " + form.Text);
                            closing.Add(form);
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
                // Keeps pumping for 500 ms after the action, so dialogs raised at its end are
                // handled before the timer is disposed.
                Wait(() => false, 500);
            }
        }

        /// <summary>A field or property of the object, public or not.</summary>
        public static T Field<T>(object target, string name)
        {
            // Walks from the runtime type up through the base classes, because GetField with
            // NonPublic does not return private members declared in a base type. On each level a
            // field wins over a property of the same name.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (property != null)
                    return (T)property.GetValue(target);
            }
            // Reached only when no level declares a field or property of this name.
            throw new MissingMemberException(target.GetType().Name, name);
        }

        /// <summary>Calls a method of the object, public or not, like an event handler (sender null, EventArgs.Empty when no arguments are given).</summary>
        public static object Call(object target, string name, params object[] args)
        {
            // Picks the first method with this name whose parameter count fits. With no args, both
            // a parameterless method and a two-parameter one match, whichever comes first. So
            // Call(compose, "buttonSend_Click") finds buttonSend_Click(object, EventArgs) and
            // invokes it with null and EventArgs.Empty. With one argument, only one-parameter
            // methods match.
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == name && m.GetParameters().Length == (args.Length == 0 && m.GetParameters().Length == 2 ? 2 : args.Length));
            // Two-parameter methods called without args get null as sender and EventArgs.Empty,
            // and all other calls pass args as given.
            return method.Invoke(target, args.Length == 0 && method.GetParameters().Length == 2 ? new object[] { null, EventArgs.Empty } : args);
        }
    }

    /// <summary>
    /// The mail jobs as the program joins them: account wizard and connection test,
    /// receive and counters, password prompts, compose, reply and drafts,
    /// templates, bulk mail and attachments.
    /// </summary>
    [Collection("Program")]
    public class MailJobsTests
    {
        #region Account and receive

        [Fact]
        public void WizardWithoutDetectedServerSavesTheTypedImapAccountOnceAfterAPassedConnectionTest()
        {
            // The first access runs the wizard, and later tests reuse the same account.
            C_Account account = ProgramMail.Account;

            Assert.NotNull(account);
            Assert.True(ProgramMail.WizardTestPassed);
            // The detection finds no server for localhost, and this shows a message box whose
            // caption contains Warning.
            Assert.Contains(ProgramMail.WizardDialogs, d => d.Contains("Warning"));
            Assert.Equal(C_Email.AccountType.IMAP, account.ServerTypeIncoming);
            Assert.Equal(143, account.PortIncoming);
            // The account becomes the default account, as the same instance the settings hold.
            Assert.Same(account, Program.FormSettings.Accounts.DefaultAccount);
            // A fresh load from the database finds the account. There is exactly one row for the
            // address, although the wizard reached its finish page twice.
            Assert.NotNull(LoadedAccount());
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACCOUNTS WHERE EMAILADDRESS = @p", "mailtest@localhost")));
        }

        [Fact]
        public void RefreshStoresTheServerFoldersAndTheNewMessageAndShowsTheUnreadCounter()
        {
            C_Account account = ProgramMail.Account;
            string subject = ProgramMail.Send();

            ProgramMail.Receive();

            Assert.Null(account.Exception);
            // The notify panel of the account shows the unread count. It must be above zero
            // because the message just sent is unread.
            Assert.True(account.NotifyPanel.NumericValue > 0);
            // The folders are read from the program's Firebird database over a new connection, so
            // this sees what the receive stored.
            DataTable folders = new C_Messages().LoadFolders(new FirebirdSql.Data.FirebirdClient.FbConnection(C_Data.ConnectionString), account);
            Assert.Contains(folders.Rows.Cast<DataRow>(), r => (string)r["FullPath"] == "INBOX");
            // The receive stored the message once, found by its unique subject.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM T_MESSAGES WHERE SUBJECT = @p", subject)));
        }

        [Fact]
        public void LocalAntispamTestFindsGtubeMailOnReceiveAndMarksItRead()
        {
            C_Account account = ProgramMail.Account;
            // The account is shared with later tests, so its mode is kept here and restored in
            // finally.
            C_AntispamTest.AntispamTestModeEnum mode = account.AntispamMode;
            account.AntispamMode = C_AntispamTest.AntispamTestModeEnum.Local;
            try
            {
                string subject = ProgramMail.Send("XJS*C4JDBQADN1.NSBN3*2IDNEN*GTUBE-STANDARD-ANTI-UBE-TEST-EMAIL*C.34X");

                ProgramMail.Receive();

                // A message found to be spam on receive is marked \Seen on the server, which IMAP
                // shows here.
                Assert.Contains(@"\Seen", ProgramMail.Flags("INBOX", subject));
            }
            finally
            {
                account.AntispamMode = mode;
            }
        }

        [Fact]
        public void NewPop3MailCountsAsArrivedAndRaisesTheCounterToTheUnreadMessages()
        {
            WithPop3Account(account =>
            {
                // The first receive takes in what the mailbox already holds. NewEmailArrived after
                // the second receive then stems from the message sent in between.
                ProgramMail.Receive();
                ProgramMail.Send();

                ProgramMail.Receive();

                Assert.True(account.NewEmailArrived);
                Assert.Equal(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM T_MESSAGES WHERE SERVERINCOMING = @p AND (FLAGS IS NULL OR FLAGS NOT LIKE '%Seen%')", "127.0.0.1")), account.NotifyPanel.NumericValue);
            });
        }

        [Fact]
        public void Pop3AccountLosesTheErrorMarkOfAWrongPasswordOnTheNextGoodCheckWithoutNewMail()
        {
            WithPop3Account(account =>
            {
                ProgramMail.Send();
                ProgramMail.Receive();
                // With the wrong password the check fails, and the counter shows -1 as its error
                // mark.
                account.Password = "wrong";
                ProgramMail.Receive();
                Assert.Equal(-1, account.NotifyPanel.NumericValue);
                account.Password = "secret";

                // A good check must clear the -1 even though the message sent above has already
                // been received.
                ProgramMail.Receive();

                Assert.NotEqual(-1, account.NotifyPanel.NumericValue);
            });
        }

        [Fact]
        public void SidebarShowsTheAccountsLinkBesideItsCounterAndTheLinkOpensTheAccountsList()
        {
            C_Account account = ProgramMail.Account;
            // an unread message, so the counter shows
            ProgramMail.Send();
            ProgramMail.Receive();
            // Each account row of the private panelAccounts holds a LinkLabel tagged with its
            // account. Single fails if there is none or more than one for this account.
            FlowLayoutPanel accounts = ProgramMail.Field<FlowLayoutPanel>(Program.FormBuddies, "panelAccounts");
            LinkLabel link = accounts.Controls.Cast<Control>().SelectMany(r => r.Controls.OfType<LinkLabel>()).Single(l => l.Tag == account);
            Program.FormBuddies.Show();
            try
            {
                // Pumps for 500 ms so the layout of the shown sidebar is done before any bounds
                // are read.
                ProgramMail.Wait(() => false, 500);
                // The link must start at or to the right of the counter's right edge and begin
                // above its bottom, so both sit on one row. It must also fit inside its parent.
                Assert.True(link.Left >= account.NotifyPanel.Right && link.Top < account.NotifyPanel.Bottom, "link at " + link.Bounds);
                Assert.True(link.Right <= link.Parent.Width && link.Bottom <= link.Parent.Height, "link at " + link.Bounds + " in " + link.Parent.Size);
                // OnLinkClicked is protected on LinkLabel, so it is invoked through reflection
                // with the first link, as a click would.
                ProgramMail.Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                // The window opened last is the one the click made, and it shows this account.
                FormMessages window = Application.OpenForms.OfType<FormMessages>().Last();
                Assert.Same(account, window.OpenAccount);
                window.Dispose();
            }
            finally
            {
                Program.FormBuddies.Hide();
            }
        }

        [Fact]
        public void AccountWithoutRememberedPasswordAsksForItOnCheck()
        {
            // With RememberPassword false, CheckPassword asks for the password, and the typed
            // value must replace "old".
            C_Account account = new C_Account { LoginName = "mailtest", ServerIncoming = "127.0.0.1", Password = "old", RememberPassword = false };

            // The answer fills the FormPassword box and closes it with OK. Because answer returns
            // true, no form is closed unanswered.
            ProgramMail.Dialogs(account.CheckPassword, form =>
            {
                ((FormPassword)form).textBoxPassword.Text = "typed";
                form.DialogResult = DialogResult.OK;
                return true;
            }, null);

            Assert.Equal("typed", account.Password);
        }

        #endregion

        #region Compose

        [Fact]
        public void NewMessageFromTheDefaultAccountAsksTheOutgoingPasswordIsDeliveredAndStoredInSent()
        {
            C_Account account = ProgramMail.Account;
            // Outgoing authentication by password with no stored password, so sending must ask for
            // it. These settings stay on the shared account for later tests.
            account.AuthenticationOutgoing = true;
            account.AutenticationTypeOutgoing = C_Email.AutenticationTypeOutgoing.PASSWORD_OUTGOING;
            account.LoginNameOutgoing = "mailtest";
            account.PasswordOutgoing = null;
            account.SendMessageMode = C_Account.TSendMessageMode.SmtpSaveToSent;
            string subject = "Compose " + Guid.NewGuid().ToString("N");
            FormMessage compose = new FormMessage();
            compose.Show();
            ProgramMail.Field<TextBox>(compose, "textBoxTo").Text = "mailtest@localhost";
            compose.textBoxSubject.Text = subject;

            // a close that is refused while a send runs keeps the window, whatever else is asked
            FieldInfo sending = typeof(FormMessage).GetField("_emailIsSending", BindingFlags.Instance | BindingFlags.NonPublic);
            sending.SetValue(compose, true);
            int answers = 0;
            ProgramMail.Dialogs(() => compose.Close(), form =>
            {
                // Questions are answered in turn, the first with No and every later one with Yes.
                // Buttons are found by their text with the & mnemonics removed.
                string answer = answers++ == 0 ? "No" : "Yes";
                form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == answer).PerformClick();
                return true;
            }, null);
            Assert.False(compose.IsDisposed);
            // Cleared so that the real send below does not count as already running.
            sending.SetValue(compose, false);

            ProgramMail.PressSend(compose, form =>
            {
                // Only FormOutgoingPassword is answered, with the password of the mailbox. Any
                // other modal form is closed.
                FormOutgoingPassword password = form as FormOutgoingPassword;
                if (password == null)
                    return false;
                password.textBoxPassword.Text = "secret";
                form.DialogResult = DialogResult.OK;
                return true;
            }, null);

            Assert.True(compose.IsDisposed);
            // The typed outgoing password is kept on the account.
            Assert.Equal("secret", account.PasswordOutgoing);
            // Delivery to INBOX and the \Seen copy in Sent are both checked on the server.
            Assert.True(ProgramMail.Wait(() => ProgramMail.Flags("INBOX", subject) != null, 10000));
            Assert.Contains(@"\Seen", ProgramMail.Flags("Sent", subject));
        }

        [Fact]
        public void DraftIsUploadedToDraftsWithItsTextAndStoredLocally()
        {
            Assert.NotNull(ProgramMail.Account);
            string subject = "Draft " + Guid.NewGuid().ToString("N");
            FormMessage compose = new FormMessage();
            compose.Show();
            ProgramMail.Field<TextBox>(compose, "textBoxTo").Text = "someone@localhost";
            compose.textBoxSubject.Text = subject;
            // The HTML is set on the editor directly, through the private c_EmailEditor field.
            ProgramMail.Field<UsLibEmailEditor.C_EmailEditor>(compose, "c_EmailEditor").TextHtml = "<html><body><p>Draft text</p></body></html>";

            // Saves the draft through the private click handler.
            ProgramMail.Call(compose, "buttonDraft_Click");

            // The draft must be in Drafts with \Draft set and its HTML kept, and it must be stored
            // once in the local database.
            Assert.Contains(@"\Draft", ProgramMail.Flags("Drafts", subject));
            Assert.Contains("<p>Draft text</p>", ProgramMail.Message("Drafts", subject).BodyHtmlText);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM T_MESSAGES WHERE SUBJECT = @p", subject)));
            compose.Dispose();
        }

        [Fact]
        public void MessageWithAnAttachmentArrivesWithItsTextTheFileAndTheFooterInsideTheBodyAndItsSentCopyKeepsThem()
        {
            // Set again because test order is not fixed and the account is shared.
            ProgramMail.Account.SendMessageMode = C_Account.TSendMessageMode.SmtpSaveToSent;
            string subject = "Attachment " + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // 3000 random bytes, so any damage in the base64 round trip shows as a mismatch. The
            // space in the file name tests the quoting of the filename parameter.
            byte[] data = new byte[3000];
            new Random().NextBytes(data);
            File.WriteAllBytes(Path.Combine(folder, "in report.bin"), data);
            FormMessage compose = new FormMessage();
            compose.Show();
            ProgramMail.Field<TextBox>(compose, "textBoxTo").Text = "mailtest@localhost";
            compose.textBoxSubject.Text = subject;
            ProgramMail.Field<UsLibEmailEditor.C_EmailEditor>(compose, "c_EmailEditor").TextHtml = "<html><body><p>Typed text</p></body></html>";
            compose.AttachFiles(new string[] { Path.Combine(folder, "in report.bin") });
            List<string> dialogs = new List<string>();

            ProgramMail.PressSend(compose, null, dialogs);

            // No modal form appeared during the send.
            Assert.Empty(dialogs);
            Assert.True(ProgramMail.Wait(() => ProgramMail.Flags("INBOX", subject) != null, 10000));
            Mail_Message received = ProgramMail.Message("INBOX", subject);
            // The plain text part holds only the typed text.
            Assert.Equal("Typed text", received.BodyText.Trim());
            // The HTML part ends with a paragraph holding a link, placed inside the body after the
            // typed text.
            Assert.EndsWith("</a></p></body></html>", received.BodyHtmlText.Trim());
            Assert.Equal("in report.bin", received.Attachments.Single().ContentDisposition.Param_FileName);
            // The decoded bytes of the attachment body must equal the file.
            Assert.Equal(data, ((MIME_b_SinglepartBase)received.Attachments.Single().Body).Data);
            // The copy in Sent keeps the same HTML text and the same attachment data.
            Mail_Message sent = ProgramMail.Message("Sent", subject);
            Assert.Contains("<p>Typed text</p>", sent.BodyHtmlText);
            Assert.Equal("in report.bin", sent.Attachments.Single().ContentDisposition.Param_FileName);
            Assert.Equal(data, ((MIME_b_SinglepartBase)sent.Attachments.Single().Body).Data);
        }

        [Fact]
        public void ReplyAndForwardOfAMessageToSeveralRecipientsOpenWithoutAnErrorAndTheForwardKeepsTheAttachmentName()
        {
            ProgramMail.Account.SendMessageMode = C_Account.TSendMessageMode.SmtpSaveToSent;
            // A hand-built row with the columns this test fills. EmailTo holds two recipients, and
            // Source is raw MIME with a PDF attachment whose name contains a space.
            DataTable table = new DataTable("T_MESSAGES");
            foreach (string column in new string[] { "EmailTo", "EmailFrom", "Subject", "DateField", "BodyType" })
                table.Columns.Add(column);
            table.Columns.Add("BodyText", typeof(byte[]));
            table.Columns.Add("Source", typeof(byte[]));
            DataRow row = table.Rows.Add("mailtest@localhost, \"Bob Other\" <bob@localhost>", "\"Ann\" <ann@localhost>", "Report", "2021-06-01 10:00:00", "TEXT", Encoding.UTF8.GetBytes("See the report."),
                Encoding.UTF8.GetBytes("From: Ann <ann@localhost>\r\nTo: mailtest@localhost, Bob Other <bob@localhost>\r\nSubject: Report\r\nMIME-Version: 1.0\r\n"
                + "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain\r\n\r\nSee the report.\r\n"
                + "--b1\r\nContent-Type: application/pdf\r\nContent-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"in report.pdf\"\r\n\r\nAQID\r\n--b1--\r\n"));
            FormMessage reply = new FormMessage();
            FormMessage forward = new FormMessage();
            List<string> dialogs = new List<string>();

            // Loading a reply and a forward from the row must raise no dialog. Any dialog would be
            // closed and recorded.
            ProgramMail.Dialogs(() => reply.LoadFromRow(row, FormMessage.MessageType.Reply), null, dialogs);
            ProgramMail.Dialogs(() => forward.LoadFromRow(row, FormMessage.MessageType.Forward), null, dialogs);
            reply.Dispose();
            Assert.Empty(dialogs);

            // a sender that is no address still gives a filled reply and forward
            row["EmailFrom"] = "root";
            using (FormMessage replyToRoot = new FormMessage())
            using (FormMessage forwardOfRoot = new FormMessage())
            {
                ProgramMail.Dialogs(() => replyToRoot.LoadFromRow(row, FormMessage.MessageType.Reply), null, null);
                ProgramMail.Dialogs(() => forwardOfRoot.LoadFromRow(row, FormMessage.MessageType.Forward), null, null);
                // The subjects get the Re: and Fwd: prefixes even when the sender is no address.
                Assert.Equal("Re: Report", replyToRoot.textBoxSubject.Text);
                Assert.Equal("Fwd: Report", forwardOfRoot.textBoxSubject.Text);
            }
            // The forward carries the attachment of the source into its compose panel under the
            // original file name.
            Assert.Equal("in report.pdf", forward.c_AttachmentPanelButtons.c_AttachmentsPanel.Attachments.Single().ContentDisposition.FileName);
            string subject = "Forward " + Guid.NewGuid().ToString("N");
            forward.Show();
            ProgramMail.Field<TextBox>(forward, "textBoxTo").Text = "mailtest@localhost";
            forward.textBoxSubject.Text = subject;
            // Sending the forward must raise no dialog, and the received copy must keep the
            // attachment name.
            ProgramMail.PressSend(forward, null, dialogs);

            Assert.Empty(dialogs);
            Assert.True(ProgramMail.Wait(() => ProgramMail.Flags("INBOX", subject) != null, 10000));
            Assert.Equal("in report.pdf", ProgramMail.Message("INBOX", subject).Attachments.Single().ContentDisposition.Param_FileName);
        }

        [Fact]
        public void ComposeOpensWithoutAQuestionAndAPickedTemplatePutsTheTypedTextAtBody()
        {
            Assert.NotNull(ProgramMail.Account);
            string name = "Greeting " + Guid.NewGuid().ToString("N");
            C_EmailTemplates templates = new C_EmailTemplates();
            DataSet dataSet = new DataSet("DATASET");
            // Loads the stored templates into the first table of dataSet.
            templates.LoadEmailTemplates(dataSet);
            foreach (string text in new string[] { "<p>Plain</p>", "<html><body><p>Dear friend,</p>%body%<p>Regards</p></body></html>" })
            {
                DataRow template = dataSet.Tables[0].NewRow();
                // The plain template is named "Plain " + name and the other exactly name, so
                // FindStringExact(name) selects only the second.
                template["TemplateName"] = text == "<p>Plain</p>" ? "Plain " + name : name;
                template["TemplateText"] = text;
                // OrderIndex 1000 plus the current row count places the two new templates after
                // the existing ones, with distinct values.
                template["OrderIndex"] = 1000 + dataSet.Tables[0].Rows.Count;
                dataSet.Tables[0].Rows.Add(template);
            }
            templates.SaveEmailTemplates(dataSet);
            try
            {
                FormMessage compose = null;
                List<string> dialogs = new List<string>();

                // Opening the compose window must raise no question, and any dialog would be
                // closed and recorded.
                ProgramMail.Dialogs(() => compose = new FormMessage(), null, dialogs);
                compose.Show();
                UsLibEmailEditor.C_EmailEditor editor = ProgramMail.Field<UsLibEmailEditor.C_EmailEditor>(compose, "c_EmailEditor");
                editor.TextHtml = "<html><body><p>Typed words</p></body></html>";
                ComboBox combo = ProgramMail.Field<ComboBox>(compose, "comboBoxTemplate");
                // Picking the template asks a question. Answering Yes must put the typed text in
                // place of %body%.
                ProgramMail.Dialogs(() => combo.SelectedIndex = combo.FindStringExact(name), form =>
                {
                    form.DialogResult = DialogResult.Yes;
                    return true;
                }, null);

                Assert.Empty(dialogs);
                // Result: <p>Dear friend,</p><p>Typed words</p><p>Regards</p>, with the typed
                // paragraph between the template's own.
                Assert.Contains("<p>Dear friend,</p><p>Typed words</p><p>Regards</p>", editor.TextHtml);
                compose.Dispose();
            }
            finally
            {
                // Reloads the templates and deletes every row whose name ends with name, both
                // added ones, even when an assertion failed.
                templates.LoadEmailTemplates(dataSet);
                foreach (DataRow template in dataSet.Tables[0].Select("TemplateName LIKE '%" + name + "'"))
                    template.Delete();
                templates.SaveEmailTemplates(dataSet);
            }
        }

        [Fact]
        public void BulkListSendsEveryRowAndFilesEachInSentWithoutAnError()
        {
            ProgramMail.Account.SendMessageMode = C_Account.TSendMessageMode.SmtpSaveToSent;
            string subject = "Bulk " + Guid.NewGuid().ToString("N");
            // the list goes into the bulk folder of the settings, which the sidebar watches; the
            // watcher hands its events to the sidebar's window, which a shown sidebar has
            Assert.NotEqual(IntPtr.Zero, Program.FormBuddies.Handle);
            // xunit may run this test on another thread than the one that made the sidebar, whose
            // queue nobody pumps then; the events go to this thread through a window made here.
            FileSystemWatcher watcher = ProgramMail.Field<FileSystemWatcher>(Program.FormBuddies, "fileSystemWatcherBulk");
            Form host = new Form();
            Assert.NotEqual(IntPtr.Zero, host.Handle);
            // Restored to the sidebar in finally.
            watcher.SynchronizingObject = host;
            // Turns bulk sending on in the settings and applies it to the sidebar. Its folder is
            // read from the settings below.
            Program.FormSettings.checkBoxBulk.Checked = true;
            Program.FormBuddies.SetBulkSending();
            string folder = Program.FormSettings.textBoxBulk.Text;
            string list = subject + ".csv";
            // Creates the Archive subfolder, where the list file is expected after processing.
            Directory.CreateDirectory(Path.Combine(folder, "Archive"));
            List<string> dialogs = new List<string>();

            try
            {
                ProgramMail.Dialogs(() =>
                {
                    // The CSV has the header To;Subject;Body and two rows to the mailbox, with the
                    // subject followed by 1 and by 2. It is written inside Dialogs, so the
                    // watcher's events run while the timer closes any dialog.
                    File.WriteAllText(Path.Combine(folder, list), "To;Subject;Body\r\nmailtest@localhost;" + subject + " 1;<p>one</p>\r\nmailtest@localhost;" + subject + " 2;<p>two</p>\r\n");
                    // Waits up to 20 s until both messages are in Sent.
                    ProgramMail.Wait(() => ProgramMail.Flags("Sent", subject + " 1") != null && ProgramMail.Flags("Sent", subject + " 2") != null, 20000);
                }, null, dialogs);
            }
            finally
            {
                // Bulk sending is switched off and the watcher handed back to the sidebar even
                // when the send failed.
                Program.FormSettings.checkBoxBulk.Checked = false;
                Program.FormBuddies.SetBulkSending();
                watcher.SynchronizingObject = Program.FormBuddies;
                host.Dispose();
            }

            Assert.Empty(dialogs);
            Assert.NotNull(ProgramMail.Flags("Sent", subject + " 1"));
            Assert.NotNull(ProgramMail.Flags("Sent", subject + " 2"));
            // The processed list was moved into the Archive subfolder.
            Assert.True(File.Exists(Path.Combine(folder, "Archive", list)));
        }

        #endregion

        /// <summary>
        /// Runs the test with a POP3 account of mailtest among the program's accounts, removed
        /// afterwards; its own domain keeps its messages apart from those of the IMAP account of
        /// the same mailbox.
        /// </summary>
        private static void WithPop3Account(Action<C_Account> test)
        {
            // Makes sure the IMAP account exists first, so the POP3 account is added beside it.
            Assert.NotNull(ProgramMail.Account);
            C_Account account = MailTests.Account(C_Email.AccountType.POP3, 110);
            account.EmailAddress = "mailtest@127.0.0.1";
            // Added to the program's accounts, so Receive also checks the POP3 account.
            Program.FormSettings.Accounts.Add(account);
            try
            {
                test(account);
            }
            finally
            {
                // Removed from the private list of the accounts directly.
                ProgramMail.Field<List<C_Account>>(Program.FormSettings.Accounts, "_accounts").Remove(account);
            }
        }

        private static C_Account LoadedAccount()
        {
            C_Accounts accounts = new C_Accounts();
            // A new C_Accounts loaded from the database, apart from the program's list in memory.
            accounts.LoadAccounts(new FirebirdSql.Data.FirebirdClient.FbConnection(C_Data.ConnectionString), null);
            return accounts.FindAccount("localhost", "mailtest");
        }

        internal static object Scalar(string sql, object value)
        {
            using (FirebirdSql.Data.FirebirdClient.FbConnection connection = new FirebirdSql.Data.FirebirdClient.FbConnection(C_Data.ConnectionString))
            {
                connection.Open();
                FirebirdSql.Data.FirebirdClient.FbCommand command = new FirebirdSql.Data.FirebirdClient.FbCommand(sql, connection);
                command.Parameters.AddWithValue("@p", value);
                return command.ExecuteScalar();
            }
        }
    }
}
