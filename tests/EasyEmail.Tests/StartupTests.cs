/*
 * Tests the program's start-up against a temporary data folder. StartupFixture points the DataPath
 * registry value at a fresh temporary folder, seeds an old SQLite database there and calls
 * Program.CreateForms once. The tests in the "Program" collection share the forms this creates, so
 * they read and change the same sidebar and database. They check where the new database lands,
 * that buddies are copied from the old file, that new buddies are saved, and how the trial licence
 * status is shown and stored.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EasyEmailClient;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// Starts the program once through Program.CreateForms with the data folder pointed at a
    /// temporary directory (registry value DataPath, read by C_Data) that holds an old SQLite
    /// database, and closes it afterwards. Shared by the "Program" collection.
    /// </summary>
    public class StartupFixture : IDisposable
    {
        /// <summary>
        /// This field initializer runs before the constructor body, so it captures the user's real
        /// DataPath before it is overwritten, and Dispose can put it back.
        /// </summary>
        private readonly object _oldDataPath = C_Functions.GetValue("DataPath", null);

        public StartupFixture()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "EasyEmailStartup" + Guid.NewGuid().ToString("N"));
            // The registry value is set before Program.CreateForms runs, so the program reads its
            // data from the temporary folder rather than the user's own.
            C_Functions.SetValue("DataPath", DataPath);
            Directory.CreateDirectory(DataPath);
            using (SQLiteConnection oldDatabase = new SQLiteConnection("Data Source=" + Path.Combine(DataPath, "EasyEmail.db")))
            {
                oldDatabase.Open();
                new SQLiteCommand("CREATE TABLE Buddies (ID INTEGER PRIMARY KEY, Hidden TEXT, Name TEXT, Email TEXT); " +
                    "INSERT INTO Buddies (Hidden, Name, Email) VALUES ('False', 'Olga Oldfile', 'olga@example.org')", oldDatabase).ExecuteNonQuery();
            }
            // This runs once for the whole collection, so every test sees the same
            // Program.FormBuddies and Program.FormSettings.
            Program.CreateForms();
        }

        public string DataPath { get; private set; }

        /// <summary>
        /// Puts the stored data folder back and writes it out at once (Mono's registry writes
        /// changes a few seconds later, which a closing test host may not wait for).
        /// </summary>
        public void Dispose()
        {
            C_Functions.SetValue("DataPath", _oldDataPath);
            using (RegistryKey settings = Registry.CurrentUser.OpenSubKey(@"Software\EvraLia\EasyEmailClient\Settings", true))
            {
                if (settings != null)
                {
                    settings.Flush();
                }
            }
            Program.FormBuddies.ForceClose = true;
            Program.FormBuddies.Dispose();
            Program.FormSettings.Dispose();
        }
    }

    /// <summary>
    /// Start-up, the buddies sidebar, the product version the update check
    /// compares, and the edition and trial days from the licence status.
    /// </summary>
    [Collection("Program")]
    public class StartupTests
    {
        private readonly StartupFixture _fixture;

        public StartupTests(StartupFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void Start_CreatesDatabaseInDataFolderThenTrialSidebarAtRightEdge()
        {
            // The database path is taken from the Firebird connection string, and it must sit
            // under the temporary folder, which proves the DataPath value was honoured.
            string database = new FbConnectionStringBuilder(C_Data.ConnectionString).Database;
            Assert.StartsWith(_fixture.DataPath, database);
            Assert.True(File.Exists(database));
            Assert.NotNull(Program.FormSettings);

            FormBuddies sidebar = Program.FormBuddies;
            // For example, with a 1920-pixel working area the sidebar's right edge must be 1920
            // and its width under 480.
            Assert.Equal(Screen.PrimaryScreen.WorkingArea.Right, sidebar.Right);
            Assert.True(sidebar.Width < Screen.PrimaryScreen.WorkingArea.Width / 4);
            Assert.Equal(C_Functions.AppMode.Trial, sidebar.AppMode);
            Assert.False(Program.RestartRequired);
        }

        [Fact]
        public void ProductVersionIsTheAssemblyVersionTheUpdateCheckComparesWith()
        {
            // Mono's Application.ProductVersion is the entry assembly's informational version.
            string productVersion = typeof(Program).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal(typeof(Program).Assembly.GetName().Version, new Version(productVersion));
        }

        [Fact]
        public void AboutBoxShowsTheEditionAndTrialDaysOfTheLicenceStatus()
        {
            C_UsLib.C_AppInfo.TStatValue status = Program.FormBuddies.GetStatValue();
            using (FormAboutEasyEmail about = new FormAboutEasyEmail())
            {
                about.Init(status, 0, status.ApplicationName);
                Assert.Contains("Trial", ProgramMail.Field<Label>(about, "labelLicenseType").Text);
                Assert.Contains(status.ExpiredDays.ToString(), ProgramMail.Field<Label>(about, "labelWarning").Text);
            }
        }

        [Fact]
        public void StoredFirstRunDateStandsAndAFutureOrUnreadableOneCountsAsExpired()
        {
            string name = "Trial" + Guid.NewGuid().ToString("N");
            // The Guid in the name keeps this trial record apart from any real one in the same
            // folder.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "C_UsLib", name + ".firstrun");
            // A name that has never been seen starts with 0 expired days.
            Assert.Equal(0, C_UsLib.C_AppInfo.GetStatValue(name).ExpiredDays);
            // One date is 40 days in the future and one cannot be parsed, and both must count as
            // more than 30 expired days.
            foreach (string stored in new[] { DateTime.UtcNow.AddDays(40).ToString("o"), "not a date" })
            {
                File.WriteAllText(path, stored);
                Assert.True(C_UsLib.C_AppInfo.GetStatValue(name).ExpiredDays > 30);
                // The stored text must be left as it was, so a bad value is not replaced with a
                // fresh start date.
                Assert.Equal(stored, File.ReadAllText(path));
            }
            // The file is deleted only after both cases pass, so a failed assert leaves it on
            // disk.
            File.Delete(path);
        }

        [Fact]
        public void Start_CopiesTheBuddiesOfAnOldSqliteDatabaseIntoTheNewOne()
        {
            Assert.Contains(Program.FormBuddies.Buddies.Buddies.Values.Cast<C_Buddy>(), b => b.EmailAddressesString == "olga@example.org");

            // a row that the new database refuses (a name over its 40 characters) is skipped and reported
            string folder = Directory.CreateDirectory(Path.Combine(_fixture.DataPath, "copy")).FullName;
            // The file is overwritten in place, so a rerun starts from the same empty template.
            File.Copy("EasyEmail_Temp.FDB", Path.Combine(folder, "copy.FDB"), true);
            // This keeps the app's connection settings but targets the copied file, so the copy
            // never touches the database the sidebar uses.
            FbConnectionStringBuilder target = new FbConnectionStringBuilder(C_Data.ConnectionString) { Database = Path.Combine(folder, "copy.FDB") };
            using (SQLiteConnection source = new SQLiteConnection("Data Source=" + Path.Combine(folder, "old.db")))
            using (FbConnection destination = new FbConnection(target.ToString()))
            {
                source.Open();
                destination.Open();
                new SQLiteCommand("CREATE TABLE Buddies (ID INTEGER PRIMARY KEY, Name TEXT, Email TEXT); " +
                    "INSERT INTO Buddies (Name, Email) VALUES ('" + new string('n', 50) + "', 'long@example.org'); " +
                    "INSERT INTO Buddies (Name, Email) VALUES ('Kim', 'kim@example.org')", source).ExecuteNonQuery();

                Assert.NotNull(new C_SqUpgrade().CopyDatabaseContent(source, destination));
                // ExecuteScalar reads only the first row. Finding Kim there means the 50-character
                // row was left out.
                Assert.Equal("kim@example.org", new FbCommand("SELECT EMAIL FROM BUDDIES", destination).ExecuteScalar());
            }
        }

        [Fact]
        public void AddNewBuddy_ShowsTileAndSavesIt()
        {
            Program.FormBuddies.AddNewBuddy("Anna Example", "anna@example.org");

            // Single fails on zero or several matching tiles, so exactly one tile may carry this
            // name.
            C_Buddy tile = Program.FormBuddies.Buddies.panelBuddies.Controls.OfType<C_Buddy>()
                .Single(b => b.labelBuddyName.Text == "Anna Example");
            Assert.Equal(new[] { "anna@example.org" }, tile.EmailAddresses);

            // Reloading from the database shows the buddy was stored, not only shown on screen.
            Program.FormBuddies.Buddies.LoadBuddies();
            Assert.Contains(Program.FormBuddies.Buddies.Buddies.Values.Cast<C_Buddy>(), b => b.EmailAddressesString == "anna@example.org");

            // a buddy row that the database refuses (a name over its 40 characters) is reported and no longer holds up the next save
            DataTable table = new DataTable("Buddies");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name");
            table.Columns.Add("Image", typeof(byte[]));
            // This is called on the table before any row is added.
            C_Buddies.SetTableBuddies(table);
            table.Rows.Add(null, new string('n', 50), null);
            // The 50-character name must make the save throw.
            Assert.ThrowsAny<Exception>(() => new C_Data().SaveDataTableBuddies(table));
            table.Rows.Add(null, "Kim Example", null);
            // The save that follows the failed one must go through and return 1.
            Assert.Equal(1, new C_Data().SaveDataTableBuddies(table));
        }
    }
}
