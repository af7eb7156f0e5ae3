/*
 * Tests the white list and message filters against embedded Firebird databases, each built from
 * its own CREATE statements in a temporary file. The white-list test saves entries through
 * C_BlockList, reads them back the way C_Folders does, and queries them the way its antispam
 * bypass does. The filter tests build condition rows, encode them as FormFilterEditor stores them,
 * and let C_Filter turn them into SQL. That SQL is then run against fixed messages in two folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Resources;
using System.Security;
using System.Text;
using EasyEmailClient;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// Rules of the white list and of message filters, each on its own temporary
    /// Firebird database; C_Filter and C_Filters need the started program.
    /// </summary>
    [Collection("Program")]
    public class RulesTests
    {
        #region White list

        [Fact]
        public void WhiteListSkipsAntispamOnlyForEnabledWhiteListedAddressOrDomain()
        {
            // AddEntry never sets ID, so the generator and the before-insert trigger must number
            // the rows that Save writes.
            using (TestDb db = new TestDb(
                "CREATE TABLE BLOCKLIST (ID INTEGER NOT NULL PRIMARY KEY, ENABLED VARCHAR(5), FROMEMAIL VARCHAR(80) CHARACTER SET UTF8 COLLATE UNICODE_CI, " +
                "FROMDOMAIN VARCHAR(40) CHARACTER SET UTF8 COLLATE UNICODE_CI, DESCRIPTION VARCHAR(250), STAT VARCHAR(32))",
                "CREATE GENERATOR GEN_BLOCKLIST_ID",
                "CREATE TRIGGER BLOCKLIST_BI FOR BLOCKLIST ACTIVE BEFORE INSERT POSITION 0 AS BEGIN IF (NEW.ID IS NULL) THEN NEW.ID = GEN_ID(GEN_BLOCKLIST_ID, 1); END"))
            {
                C_BlockList white = new C_BlockList { DbConnection = db.Connection, IsWhiteList = true };
                white.BindData();
                AddEntry(white.TabBlockList, "friend@a.com", null, true);
                AddEntry(white.TabBlockList, null, "trusted.org", true);
                AddEntry(white.TabBlockList, "old@a.com", null, false);
                white.Save();
                // Block-list rows go into the same BLOCKLIST table, so the white-list read must
                // leave them out.
                C_BlockList block = new C_BlockList { DbConnection = db.Connection };
                block.BindData();
                AddEntry(block.TabBlockList, "spam@b.com", null, true);
                block.Save();

                // As the C_Folders constructor reads it.
                C_BlockList whiteList = new C_BlockList();
                // IsWhiteListed filters TabDoBlockList as this call fills it with true.
                whiteList.GetTableDoBlockList(db.Connection, true);

                Assert.True(IsWhiteListed(whiteList, "Friend <FRIEND@a.com>"));
                // Matches through the domain: Host is trusted.org, and that domain has an enabled
                // entry.
                Assert.True(IsWhiteListed(whiteList, "anyone@trusted.org"));
                // The entry exists but is disabled, so it must not count.
                Assert.False(IsWhiteListed(whiteList, "old@a.com"));
                Assert.False(IsWhiteListed(whiteList, "spam@b.com"));
                Assert.False(IsWhiteListed(whiteList, "friend@b.com"));
            }
        }

        /// <summary>
        /// Null email or domain is stored as DBNull. Enabled is written only for disabled entries,
        /// so enabled ones keep the value the new row starts with.
        /// </summary>
        private static void AddEntry(DataTable table, string email, string domain, bool enabled)
        {
            DataRow row = table.NewRow();
            row["FromEmail"] = (object)email ?? DBNull.Value;
            row["FromDomain"] = (object)domain ?? DBNull.Value;
            if (!enabled)
            {
                row["Enabled"] = bool.FalseString;
            }
            table.Rows.Add(row);
        }

        /// <summary>
        /// The antispam bypass test of C_Folders on a sender.
        /// </summary>
        private static bool IsWhiteListed(C_BlockList whiteList, string from)
        {
            // MailAddress accepts the display-name form, and it throws FormatException on a string
            // it cannot parse.
            MailAddress address = new MailAddress(from);
            // Single quotes are doubled so that an address containing one cannot end the string
            // literal of the DataTable filter expression. Either column matching is enough.
            return whiteList.TabDoBlockList.Select("FromEmail = '" + address.Address.Replace("'", "''") + "' OR FromDomain='" + address.Host.Replace("'", "''") + "' ").Length > 0;
        }

        #endregion

        #region Filters

        [Theory]
        [InlineData("ConditionContains", " ", "EmailFrom", "SHOP", new[] { 1, 2 })]
        [InlineData("ConditionStarting", "NOT", "SubjectSearch", "re:", new[] { 2, 3 })]
        [InlineData("ConditionEnding", " ", "EmailFrom", "mail.com", new[] { 3 })]
        [InlineData("ConditionEqual", " ", "EmailFrom", "news@shop.com", new[] { 2 })]
        [InlineData("ConditionEmpty", " ", "EmailTo", "", new[] { 1, 2 })]
        public void SavedFilterConditionSelectsMatchingMessagesOfItsFolder(string condition, string not, string field, string value, int[] expected)
        {
            Assert.Equal(expected, RunFilter(FilterRow("", not, field, condition, value)));
        }

        [Fact]
        public void SavedFilterJoinsConditionsAndEscapesQuotes()
        {
            // Row 1 contains shop, but its subject "Re: Anna's order" contains "'s order", so NOT
            // drops it. Row 2 has no such subject and stays. The query also only runs if the
            // apostrophe is escaped.
            string filter = FilterRow("", " ", "EmailFrom", "ConditionContains", "shop") + FilterRow("AND", "NOT", "SubjectSearch", "ConditionContains", "'s order");

            Assert.Equal(new[] { 2 }, RunFilter(filter));
        }

        /// <summary>
        /// One condition row as C_FilterRow writes it, with the SQL format the editor offers.
        /// </summary>
        private static string FilterRow(string op, string not, string field, string condition, string value)
        {
            // The resource key gives the condition's caption, and CreateConditions maps that
            // caption to the SQL format.
            string caption = new ResourceManager("EasyEmailClient.Properties.Resources", typeof(FormFilterEditor).Assembly).GetString(condition);
            string format = (string)FormFilterEditor.CreateConditions()[caption];
            // SecurityElement.Escape replaces XML special characters, so quotes in the format or
            // value cannot end the attribute.
            return "<ROW Operator=\"" + op + "\" Not=\"" + not + "\" FieldName=\"" + field + "\" Condition=\"" + SecurityElement.Escape(format) +
                "\" Value=\"" + SecurityElement.Escape(value) + "\" />";
        }

        /// <summary>
        /// Stores the rows in a Filters row as FormFilterEditor.EditRow does (Base64 of UTF-16 XML),
        /// lets C_Filter read its condition and runs it as C_Filters.DoFilter does, on folder 1.
        /// </summary>
        private static int[] RunFilter(string rows)
        {
            // Only the schema of the first table is used; the new row is never added to it.
            DataRow stored = new C_Filters().Load(null).Tables[0].NewRow();
            // Encoding.Unicode is UTF-16 little-endian.
            stored["FilterField"] = Convert.ToBase64String(Encoding.Unicode.GetBytes("<DATASET>" + rows + "</DATASET>"));
            stored["FilterAction"] = C_Filter.TMessageCommand.CopyToFolder.ToString();
            // The SQL is only a string at this point, so it can be built before any database
            // exists.
            string filterSql = new C_Filter(stored).FilterSql;
            using (TestDb db = new TestDb(
                "CREATE TABLE T_MESSAGES (ID INTEGER NOT NULL, FOLDERID INTEGER NOT NULL, EMAILFROM VARCHAR(120) CHARACTER SET UTF8 COLLATE UNICODE_CI, " +
                "EMAILTO VARCHAR(2048) CHARACTER SET UTF8 COLLATE UNICODE_CI, SUBJECTSEARCH VARCHAR(250) CHARACTER SET UTF8 COLLATE UNICODE_CI_AI)"))
            {
                // UNICODE_CI makes the address and subject comparisons case-insensitive, and
                // UNICODE_CI_AI also ignores accents in the subject.
                db.Insert(1, 1, "Shop@Example.com", null, "Re: Anna's order");
                db.Insert(2, 1, "news@shop.com", "", "Weekly offers");
                db.Insert(3, 1, "friend@mail.com", "me@x.com", "Hello");
                db.Insert(4, 2, "shop@example.com", null, "Offer");
                List<int> ids = new List<int>();
                // The filter SQL is appended to FolderId = 1 AND. Order By Id makes the result
                // comparable with the expected arrays.
                using (FbCommand command = new FbCommand("Select Id From T_MESSAGES Where FolderId = 1 AND " + filterSql + " Order By Id", db.Connection))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ids.Add(reader.GetInt32(0));
                    }
                }
                return ids.ToArray();
            }
        }

        #endregion

        /// <summary>
        /// An embedded Firebird database in a temporary file, created with the given statements
        /// and deleted on Dispose.
        /// </summary>
        private sealed class TestDb : IDisposable
        {
            /// <summary>
            /// The "N" format gives 32 hex digits, so every TestDb gets a file of its own.
            /// </summary>
            private readonly string _file = Path.Combine(Path.GetTempPath(), "EasyEmailRules" + Guid.NewGuid().ToString("N") + ".fdb");

            public TestDb(params string[] statements)
            {
                // ServerType=1 selects the embedded server. With Pooling=false, disposing the
                // connection closes it for real, so File.Delete can remove the file.
                string connectionString = "Database=" + _file + ";User=SYSDBA;Password=masterkey;ServerType=1;ClientLibrary=libfbclient.so.2;Pooling=false;Charset=UTF8";
                // The arguments are page size 8192, forced writes on, and overwrite off.
                FbConnection.CreateDatabase(connectionString, 8192, true, false);
                Connection = new FbConnection(connectionString);
                Connection.Open();
                // Statements run in the given order, so the generator exists before the trigger
                // that uses it.
                foreach (string sql in statements)
                {
                    using (FbCommand command = new FbCommand(sql, Connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }

            public FbConnection Connection { get; private set; }

            public void Insert(params object[] values)
            {
                using (FbCommand command = new FbCommand("Insert Into T_MESSAGES Values (@p0, @p1, @p2, @p3, @p4)", Connection))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                    }
                    command.ExecuteNonQuery();
                }
            }

            public void Dispose()
            {
                // The connection is closed first so the database file is no longer in use when it
                // is deleted.
                Connection.Dispose();
                File.Delete(_file);
            }
        }
    }
}
