/*
 * Prepares, upgrades and serves the local Firebird database of the mail client. The constructor
 * copies a template file into place when the database file is missing. CreateDatabase then
 * compares the version kept in the settings table with the required version and takes at most one
 * path: an upgrade run through UpdateDatabase, a stop when the stored data are newer, a copy of
 * content from an older SQLite file, or an upgrade script run directly on the settings connection.
 * After an upgrade, AfterUpdate rewrites the incoming server names of accounts and
 * DropReturnReceiptIfExists removes an old column. The load, save and stat helpers all work
 * through one shared C_FirebirdLite instance, so they share its connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

using EasyEmailClassLibrary;
using EasyMail;
using FirebirdSql.Data.FirebirdClient;

namespace EasyEmailClient
{
    public class C_Data
    {
        /// <summary>
        /// Progress window used only while SQLite content is copied into Firebird;
        /// sqUpgrade_OnCopyEvent writes to it and does nothing while it is null.
        /// </summary>
        private FormUpdate _formUpdateOld = null;
        /// <summary>
        /// Stored data version as set by CreateDatabase; it stays null when the settings hold no
        /// version, and a null here sends CreateDatabase into the SQLite copy branch.
        /// </summary>
        private EasyEmailClassLibrary.C_Version _dataVersion;
        private Version _sqLiteDataVersion;

        /// <summary>
        /// Wait window created at the start of CreateDatabase; UpdateDatabaseIfRequired reads its
        /// Visible property, so CreateDatabase must have run on this instance first.
        /// </summary>
        private FormWaitMessage formWait;

        /// <summary>
        /// Default data folder under the user's roaming application data; DataPath returns it
        /// unless a stored DataPath value replaces it.
        /// </summary>
        private static string _dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EvraLia", "EasyEmail");
        /// <summary>
        /// Bare file name; it is joined with DataPath for size checks, disk-space checks and
        /// restores.
        /// </summary>
        private static string _databaseFileName = "EasyEmail.FDB";
        /// <summary>
        /// These static initializers call DataPath, which reads _dataPath, so _dataPath must stay
        /// declared above them because static fields are initialized in textual order. Both paths
        /// are fixed when the type is first used, so a later change of the stored DataPath takes
        /// effect only after a restart.
        /// </summary>
        private static string _connectionStringSqLite = "Data Source=" + Path.Combine(C_Data.DataPath, "EasyEmail.db") + ";Version=3;New=False;Compress=True";
        /// <summary>
        /// ServerType=1 selects the embedded Firebird engine, which opens the file in-process;
        /// Pooling=false means that closing a connection also closes its attachment.
        /// </summary>
        private static string _connectionString = "ServerType=1;ClientLibrary=libfbclient.so.2;Pooling=false;charset=utf8;User=sysdba;Password=masterkey;Dialect=3;ConnectionTimeout=60;Database=" +
             Path.Combine(C_Data.DataPath, "EasyEmail.FDB");

        // При обновнении версии использовать формат в котором последняя цифра больше других (например: 2.0.0.5 -> 2.0.1.0)
        private static EasyEmailClassLibrary.C_Version _requiredDataVersion = new EasyEmailClassLibrary.C_Version("2.5.0.10");

        /// <summary>
        /// Column lengths per field name, shared by all instances because the field is static;
        /// LoadAccounts replaces the whole dictionary with values read from the database schema.
        /// </summary>
        private static Dictionary<string, int> _fieldsLenght = new Dictionary<string, int>();

        /// <summary>
        /// Settings access built on the Firebird connection string; CreateDatabase reads and writes
        /// the data version through it, and runs backups, restores and upgrade scripts on its
        /// SqLite.Connection.
        /// </summary>
        private C_SqSetings sqSettings = new C_SqSetings(_connectionString);

        /// <summary>
        /// Ensures a database file exists before anything opens it. Any failure here, such as a
        /// missing template, is swallowed, so the first later attempt to open the database is where
        /// the problem shows.
        /// </summary>
        public C_Data()
        {
            try
            {
                // The path is read back from the connection string so that the file that is
                // checked and created is exactly the one connections will open.
                FbConnectionStringBuilder csb = new FbConnectionStringBuilder(ConnectionString);
                string databaseFileName = csb.Database;

                if (!File.Exists(databaseFileName))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(databaseFileName));
                    string tempFilename = Path.GetFileNameWithoutExtension(databaseFileName);
                    // The template path has no folder, so it is resolved against the current
                    // working directory: for EasyEmail.FDB the file copied is EasyEmail_Temp.FDB
                    // from that directory.
                    File.Copy(tempFilename + "_Temp" + Path.GetExtension(databaseFileName), databaseFileName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Данные версия требуемая для работы текущей версии программы.
        /// </summary>
        public static string RequiredDataVersion
        {
            // Returns null only if the required version was cleared; RequiredDBVersion has no such
            // check.
            get
            {
                return _requiredDataVersion != null ? _requiredDataVersion.ToString() : null;
            }
            set
            {
                // Every comparison in CreateDatabase and UpdateDatabaseIfRequired reads the static
                // field, so setting this changes the target version for all instances.
                _requiredDataVersion = new EasyEmailClassLibrary.C_Version(value);
            }
        }

        /// <summary>
        /// Данные версия требуемая для работы текущей версии программы.
        /// </summary>
        public static Version RequiredDBVersion
        {
            get
            {
                // A new System.Version is parsed on each read, so the == comparison in
                // CreateDatabase depends on the overloaded value equality of Version, not on
                // reference identity.
                return new Version(_requiredDataVersion.ToString());
            }
        }

        public string DatabaseFileName
        {
            get
            {
                // Only the file name, without DataPath; callers combine the two themselves.
                return _databaseFileName;
            }
        }

        public static Dictionary<string, int> FieldsLenght
        {
            get
            {
                // Empty until LoadAccounts has run on some instance.
                return _fieldsLenght;
            }
            set
            {
                _fieldsLenght = value;
            }
        }

        /// <summary>
        /// Chooses at most one upgrade path from the stored, required and last-upgraded versions.
        /// Most errors on each path are shown through C_Exception.ShowException and are not
        /// rethrown; the path for newer data aborts the calling thread.
        /// </summary>
        public Exception CreateDatabase()
        {
            Exception result = null;

            // A new wait window is made on every call; the upgrade paths show it, and it is
            // disposed at the end if it is still visible.
            formWait = new FormWaitMessage();
            formWait.labelMessage.Text = Properties.Resources.DatabaseUpdate;

            // This stays false in this method, so the first group of the SQLite branch condition
            // can never hold here.
            Boolean sqLiteExists = false;

            // Can be null.
            string dataVersionStr = sqSettings.LoadDataVersion();
            // Stays null when no version is stored; together with _dataVersion it selects the
            // SQLite copy branch below.
            Version dataVersion = null;

            if (string.IsNullOrEmpty(dataVersionStr)) // Если версия данных не установлена или равна пустой строке, скорей всего создалась новая таблица, значит устанавливаем её равной текущей (требуемая)
            {
                // _dataVersion and dataVersion stay null after this call, so this run still takes
                // the SQLite copy branch even though a version is now saved.
                sqSettings.CreateSettings(_requiredDataVersion.ToString());
            }
            else
            {
                _dataVersion = new C_Version(dataVersionStr);
                dataVersion = new Version(dataVersionStr);
            }

            // From version 2.0.0.8 is used firebird database.
            string oldVersionStr = C_Functions.GetUserValueString("LastUpgradedDbVersion", null);
            Version oldVersion = new Version("0.0.0.0");
            try
            {
                if (oldVersionStr != null)
                    oldVersion = new Version(oldVersionStr);

            }
            catch
            {
            }

            // Positive when the required version is above the stored one, which starts the upgrade
            // paths; negative when the stored data are newer than this program handles.
            int comareResult = _requiredDataVersion.CompareTo(_dataVersion);

            string backupPath = null;
            if (dataVersion != null)
                backupPath = Path.Combine(DataPath, "EasyEmailBackup_" + dataVersion.ToString().Replace(".", "_") + ".bak");

            if (comareResult > 0 && dataVersion > new Version("2.0.0.6"))
            {
                try
                {
                    // A refused check either ends the process or returns false, and false skips
                    // the upgrade entirely for this start.
                    if (CheckDiskSpaceBeforeUpdate(1.3f))
                    {
                        formWait.Visible = true;
                        // Lets the wait window paint before the long backup blocks the UI thread.
                        Application.DoEvents();
                        // An existing backup means an earlier upgrade did not finish.
                        // RestoreDatabase then asks the user, and answering No keeps the current
                        // file while the upgrade still runs on it.
                        if (!File.Exists(backupPath))
                            C_FirebirdLite.BackupDatabase(sqSettings.SqLite.Connection, backupPath);
                        else
                            RestoreDatabase(backupPath);

                        // The upgrade never runs without a backup on disk; without one,
                        // BackupError is thrown and shown by the outer catch.
                        if (File.Exists(backupPath))
                        {
                            // UpdateDatabase shows its own error and returns it. AfterUpdate and
                            // the column drop run even when the upgrade failed, but the version is
                            // not saved.
                            Exception exUpdate = UpdateDatabase(dataVersion, backupPath, false);


                            // after update
                            AfterUpdate(dataVersion);

                            // after 2.5.0.7 the ReturnReceipt is accepted as comma separated list
                            DropReturnReceiptIfExists();

                            try
                            {
                                // A failed upgrade keeps the old version stored, so the next
                                // start restores the backup and runs the upgrade again.
                                if (sqSettings != null && exUpdate == null)
                                    sqSettings.UpdateVersion(_requiredDataVersion);

                                if (exUpdate == null)
                                {
                                    // The backup is removed only after a clean upgrade, so that a
                                    // failed one leaves it in place for the restore offered on the
                                    // next start.
                                    if (File.Exists(backupPath))
                                    {
                                        try
                                        {
                                            File.Delete(backupPath);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            catch (Exception exUpdateVersion)
                            {
                                // A failure to save the version is shown here. The backup has then
                                // not been deleted, so the next start offers the restore again.
                                C_Exception.ShowException(exUpdateVersion);
                            }
                        }
                        else
                            throw new Exception(Properties.Resources.BackupError);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the disk check, the backup, AfterUpdate or the thrown
                    // BackupError all end up here and are only shown.
                    C_Exception.ShowException(ex);
                }
            }
            else if (comareResult < 0)
            {
                // Stored data newer than the required version cannot be used by this program.
                C_Exception.ShowException(new Exception("Incorrect data version."));
                // Aborting the calling thread means nothing after this point in CreateDatabase
                // runs on that thread.
                System.Threading.Thread.CurrentThread.Abort();
            }
            // Обновление SQLite в Firebird
            else if (sqLiteExists && _sqLiteDataVersion != null && dataVersion == RequiredDBVersion && oldVersion < _sqLiteDataVersion || _dataVersion == null || dataVersion == null || dataVersion <= new Version("1.0.0.6"))
            {
                // The SQLite file name is made by changing the extension of EasyEmail.FDB to .db.
                // If that file is missing its size counts as 0, the required space is 0 and the
                // check passes.
                if (CheckDiskSpaceBeforeUpdate(Path.Combine(DataPath, Path.ChangeExtension(_databaseFileName, ".db")), 1.5f))
                {
                    try
                    {
                        // Any failure in this block, including opening either database, is
                        // swallowed without a message; the outer finally still runs.
                        try
                        {
                            C_SqLiteLib srLib = new C_SqLiteLib(_connectionStringSqLite);
                            srLib.OpenConnection();

                            FbLite.OpenConnection();
                            // The copy is wanted only into an empty Firebird database, so the
                            // number of folders is counted first.
                            string sql = "Select Count(ID) From Folders";
                            DbCommand com = C_FirebirdLite.CreateDbCommand(sql, FbLite.Connection);
                            object countResult = com.ExecuteScalar();
                            long rows = 0;
                            if (countResult != null)
                                try
                                {
                                    // A boxed value unboxes only to its exact type. A 64-bit count
                                    // such as 5L makes the int cast throw, and the long cast then
                                    // gives 5. If both casts fail, rows stays 0 and the copy runs.
                                    rows = (int)countResult;
                                }
                                catch
                                {
                                    try
                                    {
                                        rows = (long)countResult;
                                    }
                                    catch
                                    {
                                    }
                                }

                            // A database that already has folders is left as it is, so running
                            // this branch again does not copy the rows a second time.
                            if (rows <= 0)
                            {
                                // Вывод окна обновления БД.
                                _formUpdateOld = new FormUpdate();
                                // The form is shown non-modally; the copy runs on this thread and
                                // refreshes it through sqUpgrade_OnCopyEvent.
                                _formUpdateOld.Show();

                                C_SqUpgrade sqUpgrade = new C_SqUpgrade();
                                sqUpgrade.OnCopyEvent += new C_SqUpgrade.CopyDelegate(sqUpgrade_OnCopyEvent);

                                try
                                {
                                    try
                                    {
                                        // Progress is reported per table on progressBarTable, and
                                        // the number of copied records appears in labelCount.
                                        _formUpdateOld.c_UpgradeVisual.progressBarRow.Visible = false;
                                        _formUpdateOld.c_UpgradeVisual.labelCount.Visible = true;

                                        Exception copyError = sqUpgrade.CopyDatabaseContent(srLib.Connection, FbLite.Connection);

                                        AfterUpdate(new Version("2.5.0.7"));
                                        // after 2.5.0.7 the ReturnReceipt is accepted as comma separated list
                                        DropReturnReceiptIfExists();

                                        // A row that could not be copied is reported once the copy is done.
                                        if (copyError != null)
                                            C_Exception.ShowException(copyError);

                                        // Records which SQLite version has been moved over,
                                        // compared with _sqLiteDataVersion by the branch condition
                                        // on later starts.
                                        if (_sqLiteDataVersion != null)
                                            C_Functions.SetUserValue("LastUpgradedDbVersion", _sqLiteDataVersion.ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        C_Exception.ShowException(ex);
                                    }
                                }
                                finally
                                {
                                    try
                                    {
                                        // The required version is saved even when the copy failed.
                                        // On later starts the stored and required versions are
                                        // then equal, so none of the upgrade branches is taken.
                                        sqSettings.UpdateVersion(_requiredDataVersion);
                                    }
                                    catch (Exception ex)
                                    {
                                        C_Exception.ShowException(ex);
                                    }
                                }

                                _formUpdateOld.ForceClose = true;
                                _formUpdateOld.Hide();
                            }
                        }
                        catch
                        {
                        }
                    }
                    finally
                    {
                        try
                        {
                            // When no version was stored at the start, the required version is
                            // recorded here whatever the copy did.
                            if (string.IsNullOrEmpty(dataVersionStr))
                                sqSettings.UpdateVersion(_requiredDataVersion);
                        }
                        catch (Exception ex)
                        {
                            C_Exception.ShowException(ex);
                        }
                    }
                }
            }
            else if (dataVersion < RequiredDBVersion && CheckDiskSpaceBeforeUpdate(1.2f))
            {
                formWait.Show();
                // Show and Update paint the window at once, before the backup blocks the UI
                // thread.
                formWait.Update();
                Application.DoEvents();
                try
                {
                    try
                    {
                        // The same rule as in the first branch: a leftover backup is offered for
                        // restore instead of being overwritten.
                        if (!File.Exists(backupPath))
                            C_FirebirdLite.BackupDatabase(sqSettings.SqLite.Connection, backupPath);
                        else
                            RestoreDatabase(backupPath);

                        // One script covering every step from the stored version to the required
                        // one.
                        string scr = C_Database.GetUpdateSql(dataVersion, RequiredDBVersion);

                        // Script errors come back as a list rather than being thrown; the first
                        // one is wrapped so that the catch below shows it and offers a restore.
                        List<Exception> exList = C_FirebirdLite.ExecuteScriptFirebird(sqSettings.SqLite.Connection, scr);

                        if (exList.Count > 0) // save firebird Errors
                            throw new Exception(Properties.Resources.UpdateError, exList[0]);

                        if (dataVersion < new Version("2.5.0.7") && RequiredDBVersion >= new Version("2.5.0.7"))
                        {
                            string sql = "Select ID, MessageGuid From Messages";
                            DbDataAdapter da = C_FirebirdLite.CreateDataAdapter(sql, sqSettings.SqLite.Connection, true);
                            DataTable tabMessages = new DataTable("Messages");
                            da.Fill(tabMessages);

                            foreach (DataRow row in tabMessages.Rows)
                            {
                                string guid = row.GetFieldValueString("MessageGuid");
                                if (string.IsNullOrEmpty(guid))
                                {
                                    row.BeginEdit();
                                    // The N format gives 32 hexadecimal digits with no hyphens.
                                    row["MessageGuid"] = Guid.NewGuid().ToString("N");
                                    row.EndEdit();
                                }
                            }

                            try
                            {
                                // A failed save is shown, and the upgrade carries on with the next
                                // script.
                                da.Update(tabMessages);
                            }
                            catch (Exception ex)
                            {
                                exList.Add(ex);
                                C_Exception.ShowException(ex);
                            }

                            scr = C_Database.AfterUpdate2_5_0_7;

                            exList = C_FirebirdLite.ExecuteScriptFirebird(sqSettings.SqLite.Connection, scr);
                            if (exList.Count > 0) // save firebird Errors
                                throw new Exception(Properties.Resources.UpdateError, exList[0]);

                            scr = "Update settings set ValueField='2.5.0.7' Where Lower(Name) = 'version'; ";
                            exList = C_FirebirdLite.ExecuteScriptFirebird(sqSettings.SqLite.Connection, scr);
                            if (exList.Count > 0) // save firebird Errors
                                throw new Exception(Properties.Resources.UpdateError, exList[0]);

                            // save value to registry in case if the user will want to update database to earlier version
                            C_Functions.SetUserValue("LastUpgradedDbVersion", dataVersion);
                        }

                        // after update
                        if (exList.Count <= 0)
                        {
                            try
                            {
                                AfterUpdate(dataVersion);

                            }
                            catch (Exception ex)
                            {
                                exList.Add(ex);
                            }
                            // after 2.5.0.7 the ReturnReceipt is accepted as comma separated list
                            DropReturnReceiptIfExists();
                        }

                        if (exList.Count <= 0)
                        {
                            scr = String.Format("Update settings set ValueField='{0}' Where Lower(Name) = 'version'; ", RequiredDBVersion);
                            exList = C_FirebirdLite.ExecuteScriptFirebird(sqSettings.SqLite.Connection, scr);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is shown, and then the user may restore the backup taken
                        // before the script ran.
                        C_Exception.ShowException(ex);

                        // This one-argument call shows a box with only an OK button.
                        if (MessageBox.Show(Properties.Resources.RestoreDatabase) == DialogResult.OK)
                        {
                            try
                            {
                                // The instance RestoreDatabase asks once more with Yes or No
                                // before anything is overwritten.
                                RestoreDatabase(backupPath); 
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                finally
                {
                    // The window is closed on every outcome of this branch.
                    formWait.Close();
                }
            }

            // The first branch leaves the window visible, so it is hidden and disposed here; paths
            // that never showed it skip this.
            if (formWait != null && formWait.Visible)
            {
                formWait.Visible = false;
                formWait.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Drops the RETURNRECEIPT column from T_MESSAGES on the shared FbLite connection. Every
        /// error is swallowed, so running it when the column is already gone does nothing visible.
        /// The connection is opened here and not closed.
        /// </summary>
        private void DropReturnReceiptIfExists()
        {
            try
            {
                FbLite.OpenConnection();
                string sqlDel = "ALTER TABLE T_MESSAGES DROP RETURNRECEIPT";
                DbCommand commDel = C_FirebirdLite.CreateDbCommand(sqlDel, FbLite.Connection);
                commDel.ExecuteNonQuery();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs UpdateDatabaseIfRequired, shows any error and returns it; null means the upgrade
        /// succeeded or was not needed.
        /// </summary>
        private Exception UpdateDatabase(Version dbVersion, string backupPath, bool deleteBackupIfSuccess)
        {
            Exception result = null;
            try
            {
                UpdateDatabaseIfRequired(dbVersion, backupPath, deleteBackupIfSuccess);
            }
            catch (Exception ex)
            {
                result = ex;
                C_Exception.ShowException(ex);
            }
            return result;
        }

        /// <summary>
        /// Программа работает с новой структурой базы данных, из-за загрязнения базы таблица аккаунтов должна быть обновлён.
        /// После обновления базы даных. Обновление значений в таблице аккаунтов согласно IMAP спецификации.
        /// </summary>
        private static void AfterUpdate(Version dbVersion)
        {
            if (dbVersion <= new Version("2.5.0.7"))
            {
                Application.DoEvents();
 
                DataSet tab = new DataSet();
                // A separate connection object is used, independent of FbLite, and is opened and
                // closed once per account.
                EasyEmailClassLibrary.C_FirebirdLite fbLite = new EasyEmailClassLibrary.C_FirebirdLite(C_Data.ConnectionString);
                fbLite.OpenConnection();
                string sql = "Select * From Accounts";
                fbLite.Fill(fbLite.Connection, tab, sql);
                // The accounts query fills a single table; any other table count leaves the data
                // untouched.
                if (tab != null && tab.Tables.Count == 1)
                {
                    DbCommand com = null;

                    foreach (DataRow row in tab.Tables[0].Rows)
                    {
                        try
                        {

                            string emailAddress = row.GetFieldValueString("EmailAddress");
                            string serverInc = row.GetFieldValueString("ServerIncoming");
                            // The login name is taken from the address before it is lowercased; it
                            // is lowercased right after like the other values.
                            string loginName = C_Messages.GetLoginName(emailAddress);

                            // Address, server and login are lowercased, and so are the stored
                            // values they are matched against, whatever case those were saved in.
                            if (emailAddress != null)
                                emailAddress = emailAddress.ToLower();

                            if (serverInc != null)
                                serverInc = serverInc.ToLower();

                            if (loginName != null)
                                loginName = loginName.ToLower();

                            // The matching values are lowercased first, so the domain is computed
                            // from the lowercased address and server.
                            string domain = C_Account.GetEmaiDomain(emailAddress, serverInc); // getting new incoming domain

                            // The finally block closes the connection after each account, so it is
                            // opened again at the top of every pass.
                            fbLite.OpenConnection();
                            DbTransaction transaction = fbLite.Connection.BeginTransaction();
                            try
                            {
                                sql = "Update Folders Set ServerIncoming = @Domain Where Lower(LoginName)=@LoginName AND Lower(ServerIncoming)=@ServerIncoming ";
                                com = C_FirebirdLite.CreateDbCommand(sql, fbLite.Connection, transaction);
                                // Each command is a new object, so the three parameters have to be
                                // added again every time.
                                AddServerParameters(com, domain, loginName, serverInc);
                                com.ExecuteNonQuery();

                                // And many times is duplicated messages added. I don't know from where.
                                // And I don't correct it, because duplicated message with "ServerIncoming" = '_loginName.pop3.domain'
                                // has those slashes and not interesting to me at this stage.
                                // But I want to remove those duplicated messages.
                                // I know that the message is duplicated in different folders if has equal values
                                // in the fields: "LoginName", "MessageUid", "FolderID" but different in ServerIncoming.
                                // Message on server in two different folders is not possible, so I will cleart the database from the messages
                                // that has "_loginName.pop3.domain" incoming serever and have the same values in mentioned above fields
                                // with the messages with incoming domains from IMAP standard.   
                                sql = @"
Delete FROM T_Messages

WHERE (Lower(ServerIncoming) = @ServerIncoming)
AND (Lower(LoginName) = @LoginName)
AND Id IN
(
    SELECT A.Id
    FROM T_Messages A, T_Messages B 
    WHERE (Lower(A.ServerIncoming) = @ServerIncoming) AND (Lower(B.ServerIncoming) = @Domain)
    AND (Lower(A.LoginName) = @LoginName) 
    AND (Lower(A.LoginName) = Lower(B.LoginName)) 
    AND (A.FOLDERID = B.FOLDERID)
    AND (A.MessageUid = B.MessageUid)
)
";
                                // The duplicates are deleted before T_Messages is renamed. Once
                                // renamed, the old-server copies would carry the same
                                // ServerIncoming as their twins, and the subquery could no longer
                                // tell them apart.
                                com = C_FirebirdLite.CreateDbCommand(sql, fbLite.Connection, transaction);
                                AddServerParameters(com, domain, loginName, serverInc);
                                com.ExecuteNonQuery();

                                sql = "Update T_Messages Set ServerIncoming = @Domain Where Lower(LoginName)=@LoginName AND Lower(ServerIncoming)=@ServerIncoming";
                                com = C_FirebirdLite.CreateDbCommand(sql, fbLite.Connection, transaction);
                                AddServerParameters(com, domain, loginName, serverInc);
                                com.ExecuteNonQuery();

                                sql = "Update Filters Set ServerIncoming = @Domain Where Lower(LoginName)=@LoginName AND Lower(ServerIncoming)=@ServerIncoming ";
                                com = C_FirebirdLite.CreateDbCommand(sql, fbLite.Connection, transaction);
                                AddServerParameters(com, domain, loginName, serverInc);
                                com.ExecuteNonQuery();

                                sql = "Update BlockList Set ServerIncoming = @Domain Where Lower(LoginName)=@LoginName AND Lower(ServerIncoming)=@ServerIncoming ";
                                com = C_FirebirdLite.CreateDbCommand(sql, fbLite.Connection, transaction);
                                AddServerParameters(com, domain, loginName, serverInc);
                                com.ExecuteNonQuery();

                                // All five statements for this account take effect together or not
                                // at all.
                                transaction.Commit();
 
                                Application.DoEvents();
                            }
                            catch (Exception ex)
                            {
                                // The rollback undoes this account's changes only. The finally
                                // block still closes the connection before continue moves to the
                                // next account.
                                if (transaction != null && transaction.Connection != null)
                                    transaction.Rollback();

                                C_Exception.ShowException(ex);

                                continue;
                            }
                            finally
                            {
                                fbLite.CloseConnection();

                            }
                        }
                        catch
                        {
                            // Errors outside the transaction, such as reading fields, computing
                            // the domain or starting the transaction, end the loop and reach the
                            // caller.
                            throw;
                        }
                    }
                }
            }
        }

        private static void AddServerParameters(DbCommand com, string domain, string loginName, string serverInc)
        {
            AddParameter(com, "@Domain", domain);
            AddParameter(com, "@LoginName", loginName);
            AddParameter(com, "@ServerIncoming", serverInc);
        }

        private static void AddParameter(DbCommand com, string name, string value)
        {
            DbParameter parameter = com.CreateParameter();
            parameter.ParameterName = name;
            // Null is bound as an empty string, so Lower(LoginName) = @LoginName then matches only
            // empty login names and never rows where LoginName is NULL.
            parameter.Value = value ?? string.Empty;
            com.Parameters.Add(parameter);
        }

        /// <summary>
        /// Opens the SQLite file and parses the Value column of its Settings table as a version.
        /// Any failure, or a missing value, gives null.
        /// </summary>
        private Version GetSqLiteDataVersion()
        {
            Version result = null;
			try
            {
                C_SqLiteLib srLib = new C_SqLiteLib(_connectionStringSqLite);
                srLib.OpenConnection();

                string verStr = C_SqSetings.LoadDataVersion(srLib.Connection, "Settings", "Value");
                if (verStr != null)
                    result = new Version(verStr);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Asks the user whether to restore from an existing backup. Yes restores into
        /// DatabaseFileName inside DataPath over the settings connection; No or a missing file
        /// changes nothing.
        /// </summary>
        private void RestoreDatabase(string backUpPath)
        {
            if (File.Exists(backUpPath))
            {
                DialogResult res = MessageBox.Show(string.Format(Properties.Resources.BackupExist, backUpPath), Properties.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                if (res == DialogResult.Yes)
                    C_FirebirdLite.RestoreDatabase(sqSettings.SqLite.Connection, backUpPath, Path.Combine(C_Data.DataPath, DatabaseFileName), null);
            }
        }

        /// <summary>
        /// Maximum is set before Value because a ProgressBar throws when Value is above Maximum;
        /// reversing the two lines would fail when the table count grows.
        /// </summary>
        void sqUpgrade_OnCopyEvent(object Sender, C_SqUpgrade.CopyEventArgs e)
        {
            if (_formUpdateOld != null)
            {
                _formUpdateOld.c_UpgradeVisual.progressBarTable.Maximum = e.TableCount;
                _formUpdateOld.c_UpgradeVisual.progressBarTable.Value = e.TablePos;
                _formUpdateOld.c_UpgradeVisual.labelCount.Text = e.RecPos.ToString();
            }
        }

        public static string DataPath
        {
            get 
            {
                // The stored DataPath wins over the default folder.
                object objValue = C_Functions.GetValue("DataPath", _dataPath);
                // GetValue returns the exception itself when the registry cannot be read.
                return objValue is Exception ? _dataPath : objValue.ToString();
            }
        }

        public static string ConnectionString
        {
            get
            {
                return _connectionString;
            }
        }

        /// <summary>
        /// Active data base connection.
        /// </summary>
        public C_FirebirdLite FbLite
        {
            get
            {
                return _sqLite;
            }
            set
            {
                _sqLite = value;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this instance exists even when
        /// the constructor's file copy failed.
        /// </summary>
        C_FirebirdLite _sqLite = new C_FirebirdLite(ConnectionString);

        public int SaveDataTable(DataTable tab)
        {
            return _sqLite.SaveDataTable(tab);
        }

        /// <summary>
        /// Changes are accepted only when UpdateBuddies returns a count of zero or more. An
        /// exception from it passes straight through, and AcceptChanges is skipped.
        /// </summary>
        public int SaveDataTableBuddies(DataTable tab)
        {
            int count = -1;
            count = UpdateBuddies(tab);
            if (count >= 0)
            {
                tab.AcceptChanges();
            }
            return count;
        }

        /// <summary>
        /// Fill DataSet from specified sql.
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="dataSet"></param>
        /// <param name="sql"></param>
        public void FillDataSet(DbConnection dbConnection, DataSet dataSet, string sql)
        {
            try
            {
                _sqLite.Fill(dbConnection, dataSet, sql);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets data table field as primary key.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="fieldName"></param>
        /// <param name="autoIncremet">Specifies incremetly is auto incremet field.</param>
        public static void SetFieldAsPrimaryKey(DataTable tab, string fieldName, bool autoIncremet)
        {
            C_FirebirdLite.SetFieldAsPrimaryKey(tab, fieldName, autoIncremet);
        }

        /// <summary>
        /// Load accounts from database to "dataSet" argument.
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="dataSet"></param>
        public void LoadAccounts(DbConnection dbConnection, DataSet dataSet)
        {
            try
            {
                if (dbConnection.State != ConnectionState.Open)
                    dbConnection.Open();
                FillDataSet(dbConnection, dataSet, "Select * From ACCOUNTS ORDER BY Id");

                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    dataSet.Tables[0].TableName = "ACCOUNTS";
                    // New rows get the Ids the insert trigger gives them, also in an empty table.
                    dataSet.Tables["ACCOUNTS"].Columns["Id"].AutoIncrementSeed = _sqLite.GetAutoincrementSeed(dbConnection, "ACCOUNTS", "Id", 0);

                    // The lengths are read on the shared FbLite connection, not on the
                    // dbConnection passed in.
                    FieldsLenght = C_FirebirdLite.GetFieldsLenght(_sqLite.Connection);
                    C_Accounts.SetTableAccount(dataSet.Tables[0]);
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
            finally
            {
                try
                {
                    dbConnection.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same steps as LoadAccounts for Buddies, ordered by OrderIndex and then id. The
        /// connection is not closed here.
        /// </summary>
        public void LoadBuddies(DbConnection dbConnection, DataSet dataSet)
        {
            try
            {
                if (dbConnection.State != ConnectionState.Open)
                    dbConnection.Open();
                FillDataSet(dbConnection, dataSet, "Select * From Buddies ORDER BY OrderIndex, id");

                if (dataSet != null && dataSet.Tables.Count == 1)
                {
                    dataSet.Tables[0].TableName = "Buddies";
                    dataSet.Tables["Buddies"].Columns["Id"].AutoIncrementSeed = _sqLite.GetAutoincrementSeed(dbConnection, "Buddies", "Id", 0);
                    C_Buddies.SetTableBuddies(dataSet.Tables[0]);
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// Saves each buddy row as its own SQL command built from the row, inside the shared
        /// transaction, and returns the sum of affected rows.
        /// </summary>
        public int UpdateBuddies(DataTable tab)
        {
            int result = 0;

            foreach (DataRow row in tab.Rows)
            {
                try
                {
                    string sqlText = String.Empty;
                    sqlText += C_FirebirdLite.CreateSqlCommand(row) + "; ";

                    // Removes the separator added just above. Example: an UPDATE statement
                    // followed by "; " is trimmed back to the bare statement, and an empty command
                    // becomes an empty string so the row is skipped.
                    sqlText = sqlText.TrimEnd(' ', ';');
                    if (String.IsNullOrEmpty(sqlText))
                        continue;

                    // Every command gets an @Image parameter bound to the row's Image bytes. A
                    // DBNull value, a missing column or a value that is not a byte array binds
                    // DBNull instead.
                    FbParameter imgParamFb = new FbParameter("@Image", DbType.Binary);
                    imgParamFb.ParameterName = "@Image";
                    try
                    {
                        if (row["Image"] != DBNull.Value)
                            imgParamFb.Value = (byte[])row["Image"];
                        else
                            imgParamFb.Value = DBNull.Value;
                    }
                    catch
                    {
                        imgParamFb.Value = DBNull.Value;
                    }

                    List<FbParameter> paramList = new List<FbParameter>(1);
                    paramList.Add(imgParamFb);
                    result += _sqLite.ExecuteNonQuery(_sqLite.Connection, sqlText, C_FirebirdLite.TransactionMode.Transaction, paramList);
                }
                catch
                {
                    // The refused row is dropped from the pending changes so that it does not
                    // fail every later save; the other rows stay pending for the next one.
                    row.RejectChanges();
                    throw;
                }
            }
            // The shared transaction opened by the per-row commands is committed once after all
            // rows; a row that throws rolls it back and its error reaches the caller, so no row
            // is accepted as saved.
            if (_sqLite.Transaction != null && _sqLite.Transaction.Connection != null)
                _sqLite.Transaction.Commit();
            _sqLite.CloseConnection();
            return result;
        }

        /// <summary>
        /// Adds Stat or some something value to data row. Used in serach part.
        /// The result: ",serachItemID1,serachItemID2,serachItemID3,".
        /// </summary>
        /// <param name="statValue"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public string AddStat(string tableName, string fieldName, string statValue, string where, List<FbParameter> parameters)
        {
            string result = null;
            object val = GetFieldValue(tableName, fieldName, where, parameters);

            if (val != null)
            {
                result = val.ToString();
                if (!string.IsNullOrEmpty(result))
                {
                    // The commas on both sides make the test match whole items only: looking for 7
                    // does not find it inside ",17,".
                    if (!result.Contains("," + statValue + ","))
                        result += statValue + ",";
                }
                else
                    result = "," + statValue + ",";
            }
            else
                result = "," + statValue + ",";

            UpdateFieldValue(tableName, fieldName, result, where, parameters);
            return result;
        }

        /// <summary>
        /// Adds Stat or some something value to data row. Used in serach part. Only removes if the search item was found otherwise Value = null.
        /// </summary>
        /// <param name="statValue"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public int RemoveStat(string tableName, string fieldName, string statValue, string where, List<FbParameter> parameters)
        {
            int result = 0;
            string val = null;
            object valObj = GetFieldValue(tableName, fieldName, where, parameters);

            if (valObj != null)
            {
                val = valObj.ToString();
                // removes founded item.
                if (!string.IsNullOrEmpty(val))
                {
                    int position = val.IndexOf("," + statValue + ",");
                    if (position >= 0)
                    {
                        // position points at the leading comma, so the removal starts one
                        // character later and takes the value plus its trailing comma: in ",3,7,"
                        // the match is at 2, and Remove(3, 2) cuts "7,".
                        val = val.Remove(position + 1, statValue.Length + 1);

                        if (string.IsNullOrEmpty(val.Trim(',')))
                            val = null;
                    }
                }
                else
                    val = null;

                result = UpdateFieldValue(tableName, fieldName, val, where, parameters);
            }
            return result;
        }

        /// <summary>
        /// The table, field and where text are pasted into the SQL as given. where must begin with
        /// its own Where keyword, and its values go in through the parameters.
        /// </summary>
        public object GetFieldValue(string tableName, string fieldName, string where, List<FbParameter> parameters)
        {
            object result = null;

            string sql;

            sql = "Select " + fieldName + " From " + tableName + " " + where;

            result = _sqLite.ExecuteScalar(_sqLite.Connection, sql, C_FirebirdLite.TransactionMode.NoTransaction, parameters);

            return result;
        }

        public int UpdateFieldValue(string tableName, string fieldName, string valueStr, string where, List<FbParameter> parameters)
        {
            int result = 0;

            string sql;

            sql = "Update " + tableName + " Set " + fieldName + "=@FieldValue " + where;

            List<FbParameter> queryParameters = parameters != null ? new List<FbParameter>(parameters) : new List<FbParameter>();
            queryParameters.Add(new FbParameter("@FieldValue", valueStr ?? string.Empty));

            result = _sqLite.ExecuteNonQuery(_sqLite.Connection, sql, C_FirebirdLite.TransactionMode.AutoCommit, queryParameters);

            return result;
        }

        /// <summary>
        /// Runs only when the given version is below RequiredDBVersion. It shows the wait window,
        /// makes a backup if none exists, refuses to go on without one, runs the update script on a
        /// new connection and throws the first script error. The connection is closed if it is
        /// still open.
        /// </summary>
        public void UpdateDatabaseIfRequired(Version _currentDatabaseVersion, string backUpPath, bool deleteBackupIfSuccess)
        {
            FbConnection conn = new FbConnection(ConnectionString);
            try
            {
                if (_currentDatabaseVersion < RequiredDBVersion)
                {
                    try
                    {
                        if (!formWait.Visible)
                            formWait.Visible = true;
                        Application.DoEvents();

                        // The backup uses its own connection through BackupDatabaseTo; an existing
                        // file is kept as it is.
                        if (!File.Exists(backUpPath))
                            BackupDatabaseTo(backUpPath);

                        if (File.Exists(backUpPath))
                        {
                            String scr = C_Database.GetUpdateSql(_currentDatabaseVersion, RequiredDBVersion);

                            List<Exception> exList = C_FirebirdLite.ExecuteScriptFirebird(conn, scr);

                            if (exList.Count > 0) // save firebird Errors
                                throw new Exception(Properties.Resources.UpdateError, exList[0]);

                            // When false, the backup stays on disk and deleting it is left to the
                            // caller, as CreateDatabase does after saving the version.
                            if (deleteBackupIfSuccess)
                            {
                                try
                                {
                                    File.Delete(backUpPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                            throw new Exception(Properties.Resources.BackupError);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
        }

        /// <summary>
        /// Backs up through a fresh connection built from the connection string, independent of the
        /// shared ones.
        /// </summary>
        public static void BackupDatabaseTo(string backupPath)
        {
            FbConnection conn = new FbConnection(C_Data.ConnectionString);

            C_FirebirdLite.BackupDatabase(conn, backupPath);
        }

        /// <summary>
        /// Restores database.
        /// </summary>
        /// <param name="restoreFromPath">Restore database from.</param>
        /// <param name="restoreToPath">Restore database to.</param>
        /// <param name="formSettings">Settings form. Can be null.</param>
        public static void RestoreDatabase(string restoreFromPath, string restoreToPath, FormSettings formSettings)
        {
            if (formSettings != null)
                formSettings.textBoxBackupRestore.Text = "";

            FbConnection conn = new FbConnection(C_Data.ConnectionString);

            FbConnection.ClearAllPools();
            // Connections still open keep the database attached in the embedded engine, which
            // then refuses to replace it; the restore goes to a new file that takes its name
            // only when the restore succeeded, so a failed one leaves the database in place.
            string target = Directory.Exists(restoreToPath) ? Path.Combine(restoreToPath, Path.GetFileName(conn.Database)) : restoreToPath;
            C_FirebirdLite.RestoreDatabase(conn, restoreFromPath, target + ".restore", null);
            // File.Delete does not throw when the file is absent, so a missing target still ends
            // with the restored file moved into place.
            File.Delete(target);
            File.Move(target + ".restore", target);

            MessageBox.Show(Properties.Resources.RestartRequired);
            try
            {
                if (formSettings != null && formSettings.Visible)
                    formSettings.Close();
            }
            catch
            {
            }
            Application.DoEvents();
            // Two DoEvents passes let the settings form finish closing before the restart flag is
            // set.
            Application.DoEvents();
            // After a restore the program needs a restart; FormBuddies.ShowSettings closes the
            // buddies form once the settings dialog has closed, which starts the shutdown.
            Program.RestartRequired = true;
        }

        public static long GetDatabaseSize()
        {
            // 0 when the database file does not exist yet.
            return GetFileSize(Path.Combine(C_Data.DataPath, _databaseFileName));
        }

        public static long GetFileSize(string path)
        {
            long result = 0;
            if (File.Exists(path))
            {
                FileInfo fileInfo = new FileInfo(path);
                result = fileInfo.Length;
            }
            return result;
        }

        public long GetTotalFreeSpace(string driveName)
        {
            // Drive names are roots such as C:\, which is what Path.GetPathRoot returns for a full
            // path on that drive, so the two compare equal.
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady && string.Equals(drive.Name, driveName, StringComparison.OrdinalIgnoreCase))
                {
                    return drive.AvailableFreeSpace;
                }
            }
            // -1 when no ready drive has that root name.
            return -1;
        }

        /// <summary>
        /// Checks free hard disk space.
        /// </summary>
        /// <param name="dataPath"></param>
        /// <param name="diskSpace">Returns requied disk space.</param>
        /// <returns></returns>
        public bool CheckFreeDiskSpace(string dataPath, long requiredDiskSpace, out long diskSpace)
        {
            bool result = false;
            diskSpace = GetTotalFreeSpace(Path.GetPathRoot(dataPath));
            if (requiredDiskSpace < diskSpace)
                result = true;

            return result;
        }

        public bool CheckDiskSpaceBeforeUpdate(float koef)
        {
            // Sizes the check from the Firebird database file in DataPath.
            return CheckDiskSpaceBeforeUpdate(Path.Combine(C_Data.DataPath, C_Data._databaseFileName), koef);
        }

        /// <summary>
        /// Checks free hard disk space.
        /// </summary>
        /// <param name="dataPath"></param>
        /// <param name="koef">Required disk space relative to the file size.</param>
        /// <returns></returns>
        public bool CheckDiskSpaceBeforeUpdate(string dataPath, float koef)
        {
            bool result = true;

            try
            {
                string rootPath = Path.GetPathRoot(dataPath);
                long dbSize = GetFileSize(dataPath);
                // The root is matched against the drives' root names whatever its case; a path on
                // a mounted folder or a network share gives -1.
                long freeSpace = GetTotalFreeSpace(rootPath); // may be not root.
                // The float product is cut back to whole bytes.
                long requiredSpace = (long)((float)dbSize * koef);
                // A drive that is not found or not ready gives -1: its free space is unknown, so
                // the check does not stop the program.
                result = freeSpace < 0 || requiredSpace <= freeSpace;

                if (!result)
                {
                    // Both amounts are shown in whole megabytes by integer division.
                    DialogResult res = MessageBox.Show(string.Format(Properties.Resources.DiskSpace, requiredSpace / 1024 / 1024, freeSpace / 1024 / 1024, rootPath), Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (res == DialogResult.OK)
                    {
                        // Close all forms, stop all threads
                        if (Program.FormBuddies != null)
                        {
                            Program.FormBuddies.ForceClose = true;
                            Program.FormBuddies.Close();
                        }


                        Application.Exit();
                        Application.ExitThread();
                        Application.DoEvents();
                        // Environment.Exit ends the process here, so on this path the method never
                        // returns false to its caller.
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception before the comparison leaves result true, so the update goes ahead
                // without a space check.
                C_Exception.ShowException(ex);
            }
            return result;
        }
    }
}
