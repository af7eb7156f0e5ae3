/*
 * Tests of the database layer against the started program's Firebird database, which TempData
 * checks lies below the temp folder before any test writes to it. Scratch databases, backups and
 * invalid files go in one per-run folder under temp. Database copies are addressed by replacing
 * only the Database part of the program's connection string. Tests that change shared state, such
 * as the stored version, RequiredDataVersion, the settings form's Accounts or RestartRequired,
 * restore it in finally blocks, because other classes in the "Program" collection use the same
 * program. Settings and template tests reach private handlers and fields through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using EasyEmailClient;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// The Firebird data layer (start-up, backup, restore, shrink) through C_Data and
    /// C_FirebirdLite, settings Apply and Cancel and e-mail templates.
    /// In the "Program" collection because C_Data's database is shared with the started program.
    /// </summary>
    [Collection("Program")]
    public class DataTests
    {
        /// <summary>
        /// The static initializer runs once for the class, and the GUID makes the folder unique to
        /// this run.
        /// </summary>
        private static readonly string _tempFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "EasyEmailDataTests" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// C_Data of the started program's database, which must lie below the temp folder because
        /// the tests write to it.
        /// </summary>
        private static C_Data TempData()
        {
            // Refuses to go on if the program's database lies outside the temp folder, before any
            // test writes to it.
            Assert.StartsWith(Path.GetTempPath(), new FbConnectionStringBuilder(C_Data.ConnectionString).Database);
            return new C_Data();
        }

        private static string ConnectionStringOf(string databaseFile)
        {
            // Keeps every other setting of the program's connection, so the copy is opened the
            // same way as the real database.
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder(C_Data.ConnectionString);
            builder.Database = databaseFile;
            return builder.ToString();
        }

        [Fact]
        public void FirstRunCopiesTheTemplateAndStoresTheRequiredVersion()
        {
            C_Data data = TempData();

            Assert.True(File.Exists(Path.Combine(C_Data.DataPath, data.DatabaseFileName)));
            // The test expects null from CreateDatabase on an existing, current database, and the
            // stored version to equal RequiredDataVersion.
            Assert.Null(data.CreateDatabase());
            Assert.Equal(C_Data.RequiredDataVersion, new C_SqSetings(C_Data.ConnectionString).LoadDataVersion());
        }

        [Fact]
        public void StatValuesAreWrittenAndReadWithParameters()
        {
            C_Data data = TempData();
            string where = "WHERE Category = @Category AND Name = @Name";
            List<FbParameter> parameters = new List<FbParameter> { new FbParameter("@Category", "Data"), new FbParameter("@Name", "Version") };
            // Clears the field first, so values left by an earlier run do not change the result.
            data.UpdateFieldValue("Settings", "Priority", null, where, parameters);

            data.AddStat("Settings", "Priority", "7", where, parameters);
            data.AddStat("Settings", "Priority", "9", where, parameters);
            data.RemoveStat("Settings", "Priority", "7", where, parameters);

            // Values are expected as a list with a comma on each side of every value: adding 7 and
            // 9 and then removing 7 leaves ",9,".
            Assert.Equal(",9,", data.GetFieldValue("Settings", "Priority", where, parameters));
            // Closes the connection held by FbLite, which the calls above leave open.
            data.FbLite.CloseConnection();
        }

        [Fact]
        public void ScriptHonoursSetTermAndGoesOnAfterAFailingStatement()
        {
            string databaseFile = Path.Combine(_tempFolder, "script.FDB");
            // Works on a copy of the template database in the scratch folder, overwriting any copy
            // from a previous test.
            File.Copy("EasyEmail_Temp.FDB", databaseFile, true);
            // The generator is set to 41, so the trigger gives the row inserted without an ID the
            // value 42. SET TERM switches the terminator to ^ so the semicolons inside the trigger
            // body stay in one statement, then switches it back. The insert into the missing table
            // fails, and the last insert has a semicolon inside a string literal.
            string script = @"
CREATE TABLE NOTES (ID INTEGER NOT NULL, TEXTFIELD VARCHAR(20));
CREATE GENERATOR GEN_NOTES_ID;
SET GENERATOR GEN_NOTES_ID TO 41;
SET TERM ^ ;
CREATE TRIGGER NOTES_BI FOR NOTES
ACTIVE BEFORE INSERT POSITION 0
as
begin
  if (new.id is null) then
    new.id = gen_id(gen_notes_id,1);
end
^
SET TERM ; ^
INSERT INTO MISSING_TABLE (ID) VALUES (1);
INSERT INTO NOTES (TEXTFIELD) VALUES ('a;b');
";
            List<Exception> errors = C_FirebirdLite.ExecuteScriptFirebird(new FbConnection(ConnectionStringOf(databaseFile)), script);

            C_FirebirdLite fbLite = new C_FirebirdLite(ConnectionStringOf(databaseFile));
            // Exactly one error, from the missing table, shows that execution went on past it.
            Assert.Single(errors);
            // 42 proves the trigger ran and that 'a;b' was not split at its semicolon.
            Assert.Equal(42, fbLite.ExecuteScalar(fbLite.Connection, "SELECT ID FROM NOTES WHERE TEXTFIELD = 'a;b'"));
            fbLite.CloseConnection();
        }

        [Fact]
        public void StartUpUpgradesAnOlderDatabaseAndStoresTheNewVersion()
        {
            C_SqSetings settings = new C_SqSetings(C_Data.ConnectionString);
            string requiredVersion = C_Data.RequiredDataVersion;
            C_Data data = TempData();
            // Stores an older version, so the next CreateDatabase has upgrade scripts to run.
            settings.UpdateVersion(new C_Version("2.5.0.8"));
            // The last script (2.5.0.9 to 2.5.0.10) writes system tables, which Firebird 3 refuses.
            C_Data.RequiredDataVersion = "2.5.0.9";
            try
            {
                // The upgrade is expected to succeed with a null result and to store the new
                // required version.
                Assert.Null(data.CreateDatabase());
                Assert.Equal("2.5.0.9", settings.LoadDataVersion());
                // The backup taken before the scripts is deleted only when they all succeeded.
                Assert.False(File.Exists(Path.Combine(C_Data.DataPath, "EasyEmailBackup_2_5_0_8.bak")));

                // a failing script keeps the old version, so the next start restores and retries
                settings.UpdateVersion(new C_Version("2.5.0.8"));
                // Requiring the real version brings in the last script, which fails.
                C_Data.RequiredDataVersion = requiredVersion;
                ProgramMail.Dialogs(() => TempData().CreateDatabase(), null, null);
                // The stored version stays at the old one, and the backup taken before the scripts
                // is kept.
                Assert.Equal("2.5.0.8", settings.LoadDataVersion());
                Assert.True(File.Exists(Path.Combine(C_Data.DataPath, "EasyEmailBackup_2_5_0_8.bak")));

                // free space that can't be read (a share, a drive that is not listed) does not stop the program
                List<string> closed = new List<string>();
                bool enough = false;
                // The test expects true and no dialog closed by ProgramMail.Dialogs.
                ProgramMail.Dialogs(() => enough = TempData().CheckDiskSpaceBeforeUpdate(@"C:\EasyEmail\EasyEmail.FDB", 1.3f), null, closed);
                Assert.True(enough);
                Assert.Empty(closed);
            }
            finally
            {
                // Removes the kept backup and puts the stored and required versions back, whatever
                // the outcome.
                File.Delete(Path.Combine(C_Data.DataPath, "EasyEmailBackup_2_5_0_8.bak"));
                C_Data.RequiredDataVersion = requiredVersion;
                settings.UpdateVersion(new C_Version(requiredVersion));
            }
        }

        [Fact]
        public void BackupCanBeRestoredWithItsServiceOutputReported()
        {
            C_Data data = TempData();
            // Writes a marker value, which the restored copy must contain.
            data.UpdateFieldValue("Settings", "Flags", "backed-up", "WHERE Name = @Name", new List<FbParameter> { new FbParameter("@Name", "Version") });
            string backupFile = Path.Combine(_tempFolder, "backup.bak");
            string restoredFile = Path.Combine(_tempFolder, "restored.FDB");
            int lines = 0;
            ServiceOutputEventHandler handler = (sender, e) => lines++;
            // OnBackupRestore is static, so the handler is removed in finally and does not count
            // output for later tests.
            C_FirebirdLite.OnBackupRestore += handler;
            try
            {
                C_Data.BackupDatabaseTo(backupFile);
                Assert.True(lines > 0);
                lines = 0;
                // Restores into a separate file in the scratch folder, leaving the program's
                // database untouched.
                C_FirebirdLite.RestoreDatabase(new FbConnection(C_Data.ConnectionString), backupFile, restoredFile, null);
                Assert.True(lines > 0);
            }
            finally
            {
                C_FirebirdLite.OnBackupRestore -= handler;
            }

            C_FirebirdLite restored = new C_FirebirdLite(ConnectionStringOf(restoredFile));
            Assert.Equal("backed-up", restored.ExecuteScalar(restored.Connection, "SELECT Flags FROM Settings WHERE Name = 'Version'"));
            restored.CloseConnection();
        }

        [Fact]
        public void RestoreFromAFileThatIsNoBackupThrowsAndLeavesTheDatabase()
        {
            string database = new FbConnectionStringBuilder(C_Data.ConnectionString).Database;
            string notABackup = Path.Combine(_tempFolder, "notabackup.fbk");
            File.WriteAllText(notABackup, "no backup");

            // Restoring from a text file is expected to throw. The next lines check that the
            // database file still exists and that its version is still readable.
            Assert.ThrowsAny<Exception>(() => C_Data.RestoreDatabase(notABackup, C_Data.DataPath, null));
            Assert.True(File.Exists(database));
            Assert.Equal(C_Data.RequiredDataVersion, new C_SqSetings(C_Data.ConnectionString).LoadDataVersion());
        }

        [Fact]
        public void RestoreInTheSettingsDialogClosesTheSidebarOnceTheDialogHasClosed()
        {
            string backupFile = Path.Combine(_tempFolder, "restart.bak");
            C_Data.BackupDatabaseTo(backupFile);
            C_Accounts accounts = Program.FormSettings.Accounts;
            // A sidebar of its own, with no accounts to receive for, stands for the program's.
            Program.FormSettings.Accounts = new C_Accounts();
            FormBuddies sidebar = new FormBuddies();
            try
            {
                sidebar.Show();
                ProgramMail.Dialogs(() => sidebar.ShowSettings(null), form =>
                {
                    // Returns false for every form other than the settings dialog.
                    if (form != Program.FormSettings)
                        return false;
                    // Started from the dialog's message loop as its Restore button is, so the
                    // timer goes on to answer the message box of the restore.
                    form.BeginInvoke(new MethodInvoker(() => C_Data.RestoreDatabase(backupFile, _tempFolder, Program.FormSettings)));
                    return true;
                }, null);

                // After the restore the program is expected to require a restart, and the sidebar
                // to have been disposed.
                Assert.True(Program.RestartRequired);
                Assert.True(sidebar.IsDisposed);
            }
            finally
            {
                // Clears the restart flag, so later tests do not see it.
                Program.RestartRequired = false;
                Program.FormSettings.Accounts = accounts;
                sidebar.Dispose();
            }
        }

        [Fact]
        public void ShrinkAsksThenDeletesTheMessagesOfRemovedAccountsAndSweepsTheDatabase()
        {
            C_Accounts accounts = Program.FormSettings.Accounts;
            // A copy of the current accounts plus one for kept.example: only the "removed"
            // messages belong to no account.
            Program.FormSettings.Accounts = new C_Accounts();
            foreach (C_Account account in accounts)
                Program.FormSettings.Accounts.Add(new C_Account { EmailAddress = account.EmailAddress, ServerIncoming = account.ServerIncoming, LoginName = account.LoginName });
            Program.FormSettings.Accounts.Add(new C_Account { EmailAddress = "kept@kept.example", ServerIncoming = "kept.example", LoginName = "kept" });
            string kept = Guid.NewGuid().ToString("N"), removed = Guid.NewGuid().ToString("N");
            foreach (string guid in new[] { kept, removed })
            {
                string account = guid == kept ? "kept" : "removed";
                // Each GUID gets a row in T_MESSAGES with its account's server and login, and a
                // row in MESSAGES in the next line.
                MailJobsTests.Scalar("INSERT INTO T_MESSAGES (DATEFIELD, SERVERINCOMING, LOGINNAME, ACCOUNTID, FOLDERID, MESSAGEGUID) VALUES ('2021-06-01', '" + account + ".example', '" + account + "', 0, 0, @p)", guid);
                MailJobsTests.Scalar("INSERT INTO MESSAGES (MESSAGEGUID) VALUES (@p)", guid);
            }
            List<string> closed = new List<string>();
            bool asked = false;
            try
            {
                // The handler answers the first form with Yes and returns false for any later
                // form.
                ProgramMail.Dialogs(() => Click(Program.FormSettings, "button_Click"), form =>
                {
                    if (asked)
                        return false;
                    asked = true;
                    form.DialogResult = DialogResult.Yes;
                    return true;
                }, closed);
            }
            finally
            {
                Program.FormSettings.Accounts = accounts;
            }

            Assert.True(asked);
            Assert.Empty(closed);
            foreach (string table in new[] { "T_MESSAGES", "MESSAGES" })
            {
                // In both tables the message of the kept account must remain, and the message of
                // the removed account must be gone.
                Assert.Equal(1, Convert.ToInt32(MailJobsTests.Scalar("SELECT COUNT(*) FROM " + table + " WHERE MESSAGEGUID = @p", kept)));
                Assert.Equal(0, Convert.ToInt32(MailJobsTests.Scalar("SELECT COUNT(*) FROM " + table + " WHERE MESSAGEGUID = @p", removed)));
            }
        }

        private static T Member<T>(object form, string name)
        {
            // Reads an instance field by name, public or not, and casts it to T.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        private static void Click(object form, string handler)
        {
            // Calls a private instance event handler with a null sender and empty event arguments.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void SettingsApplyStoresValuesAndSwitchesLanguage()
        {
            FormSettings settings = Program.FormSettings;
            ComboBox language = Member<ComboBox>(settings, "comboBoxLanguage");
            bool stayOnTop = settings.checkBoxStayOnTop.Checked;
            try
            {
                settings.checkBoxStayOnTop.Checked = !stayOnTop;
                // Index 2 is expected to switch the UI culture to sk-SK.
                language.SelectedIndex = 2;
                Click(settings, "buttonApply_Click");

                Assert.Equal(!stayOnTop, C_Functions.GetBooleanValue("StayOnTop", stayOnTop));
                Assert.Equal(2, C_Functions.GetIntegerValue("Language", 0));
                Assert.Equal("sk-SK", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                // Restores the checkbox and the first language, then applies again so the stored
                // settings and the culture are back.
                settings.checkBoxStayOnTop.Checked = stayOnTop;
                language.SelectedIndex = 0;
                Click(settings, "buttonApply_Click");
            }
        }

        [Fact]
        public void SettingsCancelLeavesTheSidebarAsItWas()
        {
            FormBuddies sidebar = Program.FormBuddies;
            Rectangle bounds = sidebar.Bounds;
            Point moved = new Point(bounds.X - 100, bounds.Y + 50);
            try
            {
                // Moves the sidebar before opening the settings.
                sidebar.Location = moved;
                ProgramMail.Dialogs(() => sidebar.ShowSettings(null), form =>
                {
                    // Checks Lock position and then cancels, so the sidebar should keep the moved
                    // location.
                    Program.FormSettings.checkBoxLockPosition.Checked = true;
                    form.DialogResult = DialogResult.Cancel;
                    return true;
                }, null);

                Assert.Equal(moved, sidebar.Location);
            }
            finally
            {
                Program.FormSettings.checkBoxLockPosition.Checked = false;
                // Puts back the lock setting and the sidebar's original bounds.
                sidebar.Bounds = bounds;
            }
        }

        [Fact]
        public void NewEmailTemplateIsSavedOnOk()
        {
            string name = "Greeting " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (FormEmailTemplate form = new FormEmailTemplate(null))
            {
                Click(form, "buttonNew_Click");
                // After New the template panel is expected to be enabled for editing.
                Assert.True(Member<Panel>(form, "panelTemplate").Enabled);
                // Current is the new template row, and its fields are filled directly.
                DataRowView current = (DataRowView)Member<BindingSource>(form, "bindingSourceTemplates").Current;
                current["TemplateName"] = name;
                current["TemplateText"] = "Dear %body%";
                // Saves on OK. The templates are then read back into a new DataSet, so the check
                // sees stored rows.
                Click(form, "buttonOk_Click");
            }

            DataSet templates = new DataSet("DATASET");
            new C_EmailTemplates().LoadEmailTemplates(templates);
            Assert.Contains(templates.Tables[0].Rows.Cast<DataRow>(), row => (string)row["TemplateName"] == name);
        }
    }
}
