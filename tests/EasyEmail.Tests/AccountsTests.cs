/*
 * Tests of the account list and the forms around accounts, run against the program that
 * StartupFixture starts once for every class in the "Program" collection, so they share its forms
 * and database and xUnit does not run them in parallel with each other. Tests that save rows build
 * unique logins or file names from a fresh GUID, so rows from other tests or earlier runs cannot
 * match. The UI tests call private handlers through reflection. Modal dialogs opened by those
 * handlers are answered by a WinForms Timer that polls Application.OpenForms, or through
 * ProgramMail.Dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EasyEmailClient;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// Tests that need the started program (Program.FormSettings, Program.FormBuddies and the
    /// database of C_Data) share one start-up.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<StartupFixture>
    {
    }

    /// <summary>
    /// The account list (load, add, edit, delete), the message condition of all
    /// accounts, account templates and an edition check of the unactivated copy.
    /// </summary>
    [Collection("Program")]
    public class AccountsTests
    {
        #region Accounts

        /// <summary>
        /// RowState is set before each SaveAccounts, marking the account as added, then modified,
        /// then deleted. Each stage is checked against a list freshly loaded from the database.
        /// </summary>
        [Fact]
        public void SavedAndEditedAccountLoadsFromDatabaseIsFoundByMessageRowKeysAndDeleteRemovesIt()
        {
            // Eight hex digits of a GUID make the login unique in the shared database, so
            // FindAccount cannot hit an account from another run.
            string login = "ann" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The list the program loaded at start, from the then empty ACCOUNTS table.
            C_Accounts accounts = Program.FormSettings.Accounts;
            // The password contains an apostrophe, and the assert below expects it back unchanged
            // after the save and reload.
            C_Account account = new C_Account
            {
                EmailAddress = login + "@Example.org",
                LoginName = login + "@example.org",
                ServerIncoming = "pop.example.org",
                ServerTypeIncoming = C_Email.AccountType.POP3,
                PortIncoming = 110,
                UseSslIncoming = true,
                Password = "s3cr'et",
                RememberPassword = true,
                RowState = DataRowState.Added
            };
            accounts.Add(account);
            accounts.SaveAccounts();
            // Port 110 becomes 995 and three enum settings change. The reloaded values below can
            // only equal these if the second save updated the stored row.
            account.PortIncoming = 995;
            account.SendMessageMode = C_Account.TSendMessageMode.SmtpSaveToSent;
            account.AntispamMode = EasyEmailClassLibrary.C_AntispamTest.AntispamTestModeEnum.Local;
            account.AntispamAction = C_Account.AntispamActionEnum.MoveToTrash;
            account.RowState = DataRowState.Modified;
            accounts.SaveAccounts();

            // Load builds a new C_Accounts from the database, so the asserts see stored values and
            // not the object edited above.
            C_Accounts loaded = Load();
            // The test expects a match although the server is given as the upper-case domain
            // without the "pop." prefix, and the login is given in upper case with another domain.
            C_Account found = loaded.FindAccount("EXAMPLE.ORG", login.ToUpper() + "@elsewhere.net");
            Assert.NotNull(found);
            // The found account links back to the list that loaded it, not to the program's list
            // it was first added to.
            Assert.Same(loaded, found.Accounts);
            Assert.Equal(C_Email.AccountType.POP3, found.ServerTypeIncoming);
            Assert.Equal(995, found.PortIncoming);
            Assert.True(found.UseSslIncoming);
            Assert.Equal("s3cr'et", found.Password);
            Assert.Equal(C_Account.TSendMessageMode.SmtpSaveToSent, found.SendMessageMode);
            Assert.Equal(EasyEmailClassLibrary.C_AntispamTest.AntispamTestModeEnum.Local, found.AntispamMode);
            Assert.Equal(C_Account.AntispamActionEnum.MoveToTrash, found.AntispamAction);
            // The bare login with a different domain finds nothing, so the server argument does
            // take part in the match.
            Assert.Null(loaded.FindAccount("example.net", login));

            account.RowState = DataRowState.Deleted;
            accounts.SaveAccounts();
            // After the delete the account is gone from the in-memory list, and the next line
            // shows it is also gone from the database.
            Assert.Null(accounts.FindAccount("example.org", login));
            Assert.Null(Load().FindAccount("example.org", login));
        }

        /// <summary>
        /// AllSql is used as a DataTable.Select filter. It is empty without accounts, and otherwise
        /// it picks the message rows whose ServerIncoming and LoginName belong to one account.
        /// </summary>
        [Fact]
        public void AllSqlMatchesTheMessageRowsOfEveryAccountOnlyAndIsEmptyWithoutAccounts()
        {
            C_Accounts accounts = new C_Accounts();
            Assert.Equal(string.Empty, accounts.AllSql);
            accounts.Add(new C_Account { EmailAddress = "ann@example.org", LoginName = "Ann" });
            // The apostrophe has to reach the filter escaped, or DataTable.Select could not parse
            // the expression.
            accounts.Add(new C_Account { EmailAddress = "o'brien@mail.ie", LoginName = "o'brien@mail.ie" });

            DataTable messages = new DataTable();
            messages.Columns.Add("ServerIncoming");
            messages.Columns.Add("LoginName");
            // The first two rows belong to the accounts. The third has a known server with an
            // unknown login, and the fourth has a known login on the other account's server, so
            // only both columns together may match. "ann" matches the account login "Ann" because
            // DataTable comparisons ignore case by default.
            messages.Rows.Add("example.org", "ann");
            messages.Rows.Add("mail.ie", "o'brien");
            messages.Rows.Add("example.org", "bob");
            messages.Rows.Add("mail.ie", "ann");

            // Sorting makes the comparison independent of the order in which Select returns the
            // rows.
            Assert.Equal(new[] { "ann", "o'brien" }, messages.Select(accounts.AllSql).Select(r => (string)r["LoginName"]).OrderBy(l => l));
        }

        #endregion

        #region Edition of the unactivated copy

        /// <summary>
        /// In the Trial edition, entering the Filters tab shows FormLimitation and puts the
        /// settings tabs back on index 0.
        /// </summary>
        [Fact]
        public void FiltersTabOfTrialCopyOpensLimitationAndGoesBackToFirstTab()
        {
            Assert.Equal(C_Functions.AppMode.Trial, Program.FormBuddies.AppMode);
            TabControl tabs = Program.FormSettings.tabControlSettings;
            FormLimitation shown = null;
            // The timer records and closes the limitation dialog as soon as it appears. Its ticks
            // run on this thread's message loop, which the modal dialog and the wait provide.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    shown = Application.OpenForms.OfType<FormLimitation>().FirstOrDefault();
                    if (shown != null)
                        shown.Close();
                };
                timer.Start();
                // Enter comes only from a shown window, which has its handle.
                Assert.NotEqual(IntPtr.Zero, Program.FormSettings.Handle);
                tabs.SelectedTab = tabs.TabPages["tabPageFilters"];
                // The private Enter handler is called directly through reflection with a null
                // sender, after the tab has been selected.
                typeof(FormSettings).GetMethod("tabPageFilters_Enter", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Program.FormSettings, new object[] { null, EventArgs.Empty });
                // The switch back and the dialog run once the tab switch has finished.
                ProgramMail.Wait(() => shown != null, 5000);
            }

            Assert.NotNull(shown);
            // Index 0 is the first tab, where the switch back has to land.
            Assert.Equal(0, tabs.SelectedIndex);
        }

        #endregion

        #region Account templates

        [Fact]
        public void CtrlLImportsTheChosenTemplatesFile()
        {
            // A GUID in the name keeps concurrent or earlier runs from sharing the file.
            string file = Path.Combine(Path.GetTempPath(), "templates" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<DATASET><AccountTemplates><Name>Imported Mail</Name><Domain>imported.example</Domain>" +
                "<IncomingServerType>IMAP</IncomingServerType><IncomingServer>imap.imported.example</IncomingServer></AccountTemplates></DATASET>");
            // Mono's file dialog is a form; its Open button takes the file name it shows.
            Func<Form, bool> openFile = dialog =>
            {
                // Returns false for a form without an Open button, and true after clicking one.
                Button open = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                if (open == null)
                    return false;
                open.PerformClick();
                return true;
            };
            using (FormAccountTemplates form = new FormAccountTemplates())
            {
                form.Show();
                // The form's own dialog field is given the file name before Ctrl+L, so the dialog
                // shows this file when it opens.
                ProgramMail.Field<OpenFileDialog>(form, "openFileDialogXmlTemplate").FileName = file;
                ProgramMail.Dialogs(() => ProgramMail.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.L)), openFile, null);

                Assert.Contains(ProgramMail.Field<TreeView>(form, "treeViewTemplates").Nodes.Cast<TreeNode>(), n => n.Text == "Imported Mail");

                // a template whose name is longer than its column fails to save and leaves the stored ones
                File.WriteAllText(file, "<DATASET><AccountTemplates><Name>" + new string('x', 100) + "</Name></AccountTemplates></DATASET>");
                List<string> closed = new List<string>();
                // The second import is expected to close exactly one other form on the way, which
                // closed records.
                ProgramMail.Dialogs(() => ProgramMail.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.L)), openFile, closed);
                Assert.Single(closed);
                // A count of one shows that the failed import neither duplicated nor removed the
                // template stored by the first import.
                Assert.Equal(1, Convert.ToInt32(MailJobsTests.Scalar("SELECT COUNT(*) FROM ACCOUNTTEMPLATES WHERE NAME = @p", "Imported Mail")));
            }
            File.Delete(file);
        }

        #endregion

        #region Filters of an account

        [Fact]
        public void NewFilterFromAccountFiltersIsSavedWithItsConditions()
        {
            // The unique address ensures Load(account) returns only the filter made here, which
            // Single requires.
            string address = "flt" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
            C_Account account = new C_Account { EmailAddress = address, LoginName = address };
            FormAccountFilters form = new FormAccountFilters(account);
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    FormFilterEditor editor = Application.OpenForms.OfType<FormFilterEditor>().FirstOrDefault();
                    if (editor != null)
                    {
                        editor.textBoxFilterName.Text = "Shop";
                        editor.c_FilterBuilder.C_FilterRowFirst.comboBoxFields.SelectedIndex = 0;
                        // The condition is a format string with the field at {0} and the value at
                        // {1}. With the value "shop" it yields the LIKE '%shop%' checked below.
                        editor.c_FilterBuilder.C_FilterRowFirst.comboBoxCondition.SelectedValue = "{0} LIKE '%{1}%'";
                        editor.comboBoxFilterAction.SelectedIndex = 0;
                        editor.c_FilterBuilder.C_FilterRowFirst.textBoxValue.Text = "shop";
                        // Setting DialogResult on a modal form closes it, which lets
                        // buttonNew_Click go on.
                        editor.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                typeof(FormAccountFilters).GetMethod("buttonNew_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            }

            DataRow saved = new C_Filters().Load(account).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("Shop", saved["FilterName"]);
            Assert.Contains("LIKE '%shop%'", new C_Filter(saved).FilterSql);
            // The form was never shown modally and is not in a using block, so it is disposed
            // here.
            form.Dispose();
        }

        #endregion

        private static C_Accounts Load()
        {
            C_Accounts accounts = new C_Accounts();
            // Passes null as the second argument and reads through a new connection to the
            // program's database.
            accounts.LoadAccounts(new FbConnection(C_Data.ConnectionString), null);
            return accounts;
        }
    }
}
