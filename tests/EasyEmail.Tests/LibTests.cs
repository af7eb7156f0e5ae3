/*
 * Unit tests of the library helpers, each building its input in memory or in a temporary file with
 * a Guid name so runs do not collide, and removing or closing what it made. Two tests reach
 * outside the process. The autoconfig test serves its own XML from a local HttpListener and stops
 * it in finally. The local antispam test runs the spamassassin program under the application's
 * startup path. The attachment panel test takes its expected names from C_Mime parsing the same
 * bytes the panel reads, so the library itself defines the order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// Helper classes of 003: attachment list, antispam verdict, mail autoconfig, message source,
    /// SQLite saves and the text rules.
    /// </summary>
    public class LibTests
    {
        /// <summary>
        /// The GTUBE test pattern. A body holding it gives the local antispam test a certain spam
        /// verdict, and gives the None and Trusted test a body that would be flagged if anything
        /// ran.
        /// </summary>
        private const string Gtube = "XJS*C4JDBQADN1.NSBN3*2IDNEN*GTUBE-STANDARD-ANTI-UBE-TEST-EMAIL*C.34X";

        #region Attachments

        [Fact]
        public void AttachmentsPanel_ShowsMessageAttachmentsAndAddedOnesInOrder()
        {
            // A raw multipart/mixed message with a text part and two base64 attachments, one.bin
            // and two.pdf. The boundary XX must match each --XX delimiter and the closing --XX--.
            string source = "From: a@example.com\r\nTo: b@example.com\r\nSubject: files\r\nMIME-Version: 1.0\r\n" +
                "Content-Type: multipart/mixed; boundary=\"XX\"\r\n\r\n" +
                "--XX\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nSee the files.\r\n" +
                "--XX\r\nContent-Type: application/octet-stream; name=\"one.bin\"\r\nContent-Disposition: attachment; filename=\"one.bin\"\r\n" +
                "Content-Transfer-Encoding: base64\r\n\r\nAQID\r\n" +
                "--XX\r\nContent-Type: application/pdf; name=\"two.pdf\"\r\nContent-Disposition: attachment; filename=\"two.pdf\"\r\n" +
                "Content-Transfer-Encoding: base64\r\n\r\nJVBERi0=\r\n--XX--\r\n";
            // The panel reads the message from the Source column of a row as bytes, so a
            // one-column table with a byte[] Source is enough to feed RowDetail.
            DataTable messages = new DataTable();
            messages.Columns.Add("Source", typeof(byte[]));
            DataRow row = messages.Rows.Add(Encoding.UTF8.GetBytes(source));
            // The attachments as C_Mime parses them from the same bytes, followed by the one added
            // later, for example one.bin, two.pdf, three.txt.
            string[] expected = new C_Mime(Encoding.UTF8.GetBytes(source), Encoding.UTF8).Attachments.Select(a => a.Name)
                .Concat(new[] { "three.txt" }).ToArray();

            // The panel is built into this Container, and the using block disposes the container
            // at the end of the test.
            using (Container container = new Container())
            {
                C_AttachmentsPanel panel = new C_AttachmentsPanel(container);
                // Setting RowDetail loads the attachments of the message in the row. The file
                // added next therefore ends up last in the list.
                panel.RowDetail = row;
                panel.AddFromAttachment(new Attachment(new MemoryStream(new byte[] { 1 }), "three.txt", "text/plain"), false);

                // This guards the parse itself. If C_Mime found no attachments, expected would
                // hold only three.txt and the Equal below could still pass.
                Assert.Contains("two.pdf", expected);
                Assert.Equal(expected, panel.Attachments.Select(a => a.Name));
                // With true, the method returns a control for every attachment, in display order,
                // whether its box is checked or not. The next assertion checks this against
                // panel.Attachments.
                List<C_Attachment> shown = panel.GetSelectedAttachments(true);
                Assert.Equal(panel.Attachments, shown.Select(c => c.Attachment));
                // The controls are stacked from top to bottom in list order: each Top is strictly
                // below the one before.
                Assert.True(shown[0].Top < shown[1].Top && shown[1].Top < shown[2].Top);
                // No box is checked yet, so nothing is selected.
                Assert.Empty(panel.SelectedAttachments);

                // Checking the box of the second control makes it the only selected attachment,
                // which is expected[1], two.pdf here.
                shown[1].checkBoxAttachment.Checked = true;
                Assert.Equal(expected[1], panel.SelectedAttachments.Single().Attachment.Name);

                // Clearing with true empties both the attachment list and the child controls of
                // the panel.
                panel.AttachmentsClear(true);
                Assert.Empty(panel.Attachments);
                Assert.Empty(panel.Controls);
            }
        }

        #endregion

        #region Antispam

        [Fact]
        public void AntispamTest_LocalModeFlagsGtubeAndPassesPlainMail()
        {
            // Local mode runs the spamassassin executable from the spamassassin folder under
            // Application.StartupPath, so this test needs that program there.
            C_AntispamTest antispamTest = new C_AntispamTest(Application.StartupPath + @"\spamassassin\spamassassin.exe");

            // Both calls go through RunTest below, which wraps each body into a minimal message
            // file.
            C_AntispamTest.C_AntispamTestResult spam = RunTest(antispamTest, Gtube, C_AntispamTest.AntispamTestModeEnum.Local);
            C_AntispamTest.C_AntispamTestResult ham = RunTest(antispamTest, "See you at noon.", C_AntispamTest.AntispamTestModeEnum.Local);

            Assert.True(spam.IsSpam);
            // Tests is a comma-separated list of the rule names that fired, so splitting it finds
            // GTUBE as a whole entry.
            Assert.Contains("GTUBE", spam.Tests.Split(','));
            // The verdict agrees with the score: spam reaches the required threshold, and the
            // plain mail checked below stays under it.
            Assert.True(spam.Score >= spam.Required);
            Assert.False(ham.IsSpam);
            Assert.True(ham.Score < ham.Required);
        }

        [Fact]
        public void AntispamTest_NoneAndTrustedModesTestNothing()
        {
            // The program path does not exist. Both modes below must return null without starting
            // it, or the call would fail.
            C_AntispamTest antispamTest = new C_AntispamTest("no-such-program");

            Assert.Null(RunTest(antispamTest, Gtube, C_AntispamTest.AntispamTestModeEnum.None));
            Assert.Null(RunTest(antispamTest, Gtube, C_AntispamTest.AntispamTestModeEnum.Trusted));
        }

        /// <summary>
        /// Writes the body under a minimal header block to a temporary .eml file with a unique name
        /// and runs the test on that path. The finally block deletes the file even when RunTest
        /// throws.
        /// </summary>
        private static C_AntispamTest.C_AntispamTestResult RunTest(C_AntispamTest antispamTest, string body, C_AntispamTest.AntispamTestModeEnum mode)
        {
            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eml");
            // The Date and Message-ID headers make the message complete. A fresh Guid keeps each
            // Message-ID unique.
            File.WriteAllText(fileName, "From: a@example.com\r\nTo: b@example.com\r\nSubject: test\r\n" +
                "Date: Sun, 13 Dec 2026 10:00:00 +0000\r\nMessage-ID: <" + Guid.NewGuid() + "@example.com>\r\n\r\n" + body + "\r\n");
            try
            {
                return antispamTest.RunTest(fileName, mode, C_AntispamTest.TestResultTypeEnum.SpamResult);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        #endregion

        #region Autoconfig (wizard)

        /// <summary>
        /// Autoconfig XML for one provider. The tests check that its placeholders are filled from
        /// the address: imap.%EMAILDOMAIN% becomes imap.example.org, %EMAILADDRESS% the whole
        /// address, and %EMAILLOCALPART% the part before @.
        /// </summary>
        private const string AutoconfigXml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<clientConfig version=""1.1"">
  <emailProvider id=""example.org"">
    <domain>example.org</domain>
    <incomingServer type=""imap"">
      <hostname>imap.%EMAILDOMAIN%</hostname><port>993</port><socketType>SSL</socketType>
      <authentication>password-cleartext</authentication><username>%EMAILADDRESS%</username>
    </incomingServer>
    <incomingServer type=""pop3"">
      <hostname>pop.example.org</hostname><port>110</port><socketType>plain</socketType>
      <authentication>password-encrypted</authentication><username>%EMAILLOCALPART%</username>
    </incomingServer>
    <outgoingServer type=""smtp"">
      <hostname>smtp.example.org</hostname><port>587</port><socketType>STARTTLS</socketType>
      <authentication>client-IP-address</authentication><username>%EMAILADDRESS%</username>
    </outgoingServer>
  </emailProvider>
</clientConfig>";

        [Fact]
        public void EmailAutoconfig_ReadsServersOfTheDomainFileAndReportsMissingOnes()
        {
            // The listener prefix is the EmailAutoconfigUrl app setting. The test relies on the
            // lookups of C_EmailAutoconfig arriving under that prefix.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["EmailAutoconfigUrl"]);
            listener.Start();
            // Answers requests on a pool thread in an endless loop. listener.Stop in the finally
            // block below makes GetContext throw, and the catch then ends the task.
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        // Only paths ending in /example.org get the XML with status 200. Every
                        // other domain gets an empty 404 response.
                        byte[] body = context.Request.Url.AbsolutePath.EndsWith("/example.org") ? Encoding.UTF8.GetBytes(AutoconfigXml) : new byte[0];
                        context.Response.StatusCode = body.Length > 0 ? 200 : 404;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // the listener was stopped
                }
            });
            try
            {
                // The address is given with a display name, and the domain is taken from the part
                // inside the angle brackets. The second lookup uses a domain the server does not
                // know.
                C_EmailAutoconfig.C_EmailSettings settings = new C_EmailAutoconfig().GetSettings("Jane Doe <jane@example.org>");
                C_EmailAutoconfig.C_EmailSettings missing = new C_EmailAutoconfig().GetSettings("joe@unknown.example");

                Assert.Null(settings.Exception);
                // Describe flattens each server to type|host|port|socket|auth|user. The XML values
                // map to enum names: password-cleartext to Plain, password-encrypted to Encrypted,
                // client-IP-address to None, and socketType plain to Plain.
                Assert.Equal(new[] { "imap|imap.example.org|993|SSL|Plain|jane@example.org", "pop3|pop.example.org|110|Plain|Encrypted|jane" },
                    settings.IncomingServers.Select(Describe));
                Assert.Equal("smtp|smtp.example.org|587|STARTTLS|None|jane@example.org", Describe(settings.OutgoingServers.Single()));
                // The 404 for the unknown domain is kept in the Exception of the settings instead
                // of being thrown, and the server lists stay empty.
                Assert.IsType<WebException>(missing.Exception);
                Assert.Empty(missing.IncomingServers);
            }
            finally
            {
                // Stopping the listener also ends the serving task through its catch.
                listener.Stop();
            }
        }

        /// <summary>
        /// One line per server, so a whole server compares as a single string and a mismatch shows
        /// every field at once.
        /// </summary>
        private static string Describe(C_EmailAutoconfig.C_EmailServer server)
        {
            return string.Join("|", server.ServerType, server.HostName, server.Port, server.SocketType, server.Authentication, server.UserName);
        }

        #endregion

        #region Message source

        [Fact]
        public void MimeSource_OfAMessageWithoutBodyHoldsItsHeadersAndAttachment()
        {
            // The message has a subject but no body text, and one three-byte attachment. Its
            // source must still carry the headers and the attachment part.
            MailMessage message = new MailMessage("ann@example.org", "bob@example.org") { Subject = "No body" };
            message.Attachments.Add(new Attachment(new MemoryStream(new byte[] { 1, 2, 3 }), "a.bin"));

            // The date is passed in UTC so the header is fixed: 2026-01-02 03:04:05 UTC is written
            // as Fri, 02 Jan 2026 03:04:05 GMT.
            string source = new C_MimeSource(message, new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc)).MessageMimeString;

            Assert.Contains("Date: Fri, 02 Jan 2026 03:04:05 GMT\r\n", source);
            Assert.Contains("Content-Disposition: attachment; filename=\"a.bin\"", source);
            // The bytes 1, 2, 3 must appear base64 encoded in the attachment part.
            Assert.Contains(Convert.ToBase64String(new byte[] { 1, 2, 3 }), source);
        }

        #endregion

        #region SQLite

        [Fact]
        public void SqLiteLib_SavesAddedAndChangedRowsWithAByteArrayColumn()
        {
            // Each run gets a new database file under a Guid name in the temp folder, so no rows
            // from earlier runs exist.
            C_SqLiteLib lib = new C_SqLiteLib("Data Source=" + Path.Combine(Path.GetTempPath(), "sqlitelib" + Guid.NewGuid().ToString("N") + ".db"));
            DataTable table = new DataTable("Pictures");
            // Id is an auto-increment primary key starting at 1, so the two rows added with a null
            // Id get 1 and 2 before any save.
            DataColumn id = table.Columns.Add("Id", typeof(int));
            id.AutoIncrement = true;
            id.AutoIncrementSeed = 1;
            table.PrimaryKey = new[] { id };
            table.Columns.Add("Name");
            table.Columns.Add("Data", typeof(byte[]));
            table.Rows.Add(null, "a", new byte[] { 1 });
            DataRow b = table.Rows.Add(null, "b", new byte[] { 2 });

            // The first save inserts both added rows and returns 2, the number of rows written.
            Assert.Equal(2, lib.SaveDataTable(table));
            // Replacing one byte array marks only row b as modified. The save then writes 1 row,
            // which also shows the first save accepted the changes of both inserts.
            b["Data"] = new byte[] { 3, 4 };
            Assert.Equal(1, lib.SaveDataTable(table));

            // The blob comes back from ExecuteScalar as a byte array equal to what was saved: { 1
            // } for a, and the changed { 3, 4 } for b.
            Assert.Equal(new byte[] { 1 }, lib.ExecuteScalar("SELECT Data FROM Pictures WHERE Name = 'a'"));
            Assert.Equal(new byte[] { 3, 4 }, lib.ExecuteScalar("SELECT Data FROM Pictures WHERE Name = 'b'"));
            // Closes the connection the library opened for the saves and queries.
            lib.CloseConnection();
        }

        #endregion

        #region Text rules

        [Fact]
        public void EmailAddressParser_SplitsAtSeparatorsOutsideQuotesAndBrackets()
        {
            // The parser splits at ; and , but not inside quotes or angle brackets. The empty
            // entry between ,, is dropped and the spaces around entries are trimmed, which gives
            // four items.
            Assert.Equal(new[] { "\"Doe, John\" <john@example.com>", "jane@example.com", "<x;y@example.com>", "\"A\" <a@example.com>" },
                C_EmailAddressParser.Parse("\"Doe, John\" <john@example.com>; jane@example.com,, <x;y@example.com> , \"A\" <a@example.com>"));
        }

        /// <summary>
        /// The lookup ignores the directory and the case of the extension. An unknown extension and
        /// a null name both fall back to application/octet-stream.
        /// </summary>
        [Theory]
        [InlineData(@"C:\files\Photo.JPG", "image/jpeg")]
        [InlineData("report.pdf", "application/pdf")]
        [InlineData("data.unknownextension", "application/octet-stream")]
        [InlineData(null, "application/octet-stream")]
        public void MimeType_FollowsTheFileExtension(string fileName, string mimeType)
        {
            Assert.Equal(mimeType, C_MimeType.GetMIMEType(fileName));
        }

        [Fact]
        public void Ascii_FoldsAccentsToBaseLetters()
        {
            // Diacritics are dropped while letters keep their case: ř becomes r, ů u, Ä A and ç c,
            // and the rest of the text stays as it is.
            Assert.Equal("Prilis zlutoucky kun, Arger facade", C_Ascii.ToBaseASCIIString("Příliš žluťoučký kůň, Ärger façade"));
        }

        [Fact]
        public void HtmlRemoval_StripsTagsAcrossLinesAndKeepsEntities()
        {
            // Tag removal spans the line break inside the opening p tag, and the entity &amp; is
            // kept as written, not decoded.
            Assert.Equal("Hi there &amp; bye", C_HtmlRemoval.StripTagsRegexCompiled("<p class=\"x\"\r\n>Hi <b>there</b> &amp; bye</p>"));
            // A null input returns null rather than throwing.
            Assert.Null(C_HtmlRemoval.StripTagsRegexCompiled(null));
        }

        #endregion
    }
}
