using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// The mail accounts of the settings window. They are loaded from the ACCOUNTS table, changed
    /// in memory through each account's RowState, and written back together by SaveAccounts.
    /// </summary>
    public class C_Accounts
    {
        #region Fields

        private List<C_Account> _accounts = new List<C_Account>();
        private C_Data _data = new C_Data();
        private DataSet _dsAccounts = new DataSet("DATASET");
        private TreeView _treeViewAccounts;

        #endregion

        #region Properties

        /// <summary>
        /// Tree that ShowAccounts fills, one top-level node per account with the account as Tag.
        /// </summary>
        public TreeView TreeViewAccounts
        {
            get { return _treeViewAccounts; }
            set { _treeViewAccounts = value; }
        }

        /// <summary>
        /// The first account marked as default; without one the first account, or null.
        /// </summary>
        public C_Account DefaultAccount
        {
            get
            {
                foreach (C_Account account in _accounts)
                {
                    if (account.IsDefaultAccount)
                        return account;
                }
                return _accounts.Count > 0 ? _accounts[0] : null;
            }
        }

        /// <summary>
        /// Where-condition that matches the message rows of every account: message rows keep the
        /// account's EmailDomain as ServerIncoming and its short lower-case login as LoginName.
        /// Empty when there are no accounts.
        /// </summary>
        public string AllSql
        {
            get
            {
                string sql = string.Empty;
                foreach (C_Account account in _accounts)
                {
                    if (sql.Length > 0)
                        sql += " OR ";
                    sql += "(ServerIncoming = '" + SqlQuote(account.EmailDomain) + "' AND LoginName = '" + SqlQuote(account.LoginNameToLowerShort) + "')";
                }
                return sql.Length == 0 ? sql : "(" + sql + ")";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the account; it keeps a reference back to this list.
        /// </summary>
        public void Add(C_Account account)
        {
            account.Accounts = this;
            _accounts.Add(account);
        }

        /// <summary>
        /// Lets foreach run over the accounts.
        /// </summary>
        public IEnumerator<C_Account> GetEnumerator()
        {
            return _accounts.GetEnumerator();
        }

        /// <summary>
        /// Finds the account a message, folder or filter row belongs to, by its ServerIncoming and
        /// LoginName values (compared as the rows store them: domain lower-case, login short and
        /// lower-case). Null when no account matches.
        /// </summary>
        public C_Account FindAccount(string serverIncoming, string loginName)
        {
            string domain = serverIncoming == null ? null : serverIncoming.ToLower();
            string login = C_Messages.GetLoginName(loginName);
            foreach (C_Account account in _accounts)
            {
                if (account.EmailDomain == domain && account.LoginNameToLowerShort == login)
                    return account;
            }
            return null;
        }

        /// <summary>
        /// Asks each account for its password where it is not remembered.
        /// </summary>
        public void CheckPassword()
        {
            foreach (C_Account account in _accounts)
            {
                account.CheckPassword();
            }
        }

        /// <summary>
        /// Replaces the list with the accounts of the ACCOUNTS table; each keeps its row so a save
        /// updates it. The worker, when given, is handed to every account.
        /// </summary>
        public void LoadAccounts(DbConnection dbConnection, BackgroundWorker backgroundWorker)
        {
            _accounts.Clear();
            _dsAccounts = new DataSet("DATASET");
            _data.LoadAccounts(dbConnection, _dsAccounts);
            if (_dsAccounts.Tables.Count == 0)
                return;

            foreach (DataRow row in _dsAccounts.Tables[0].Rows)
            {
                C_Account account = new C_Account(backgroundWorker);
                account.Row = row;
                account.AccountName = C_Functions.GetFieldValueString(row, "AccountName");
                account.AuthenticationMethod = GetEnum(row, "AuthenticationMethod", account.AuthenticationMethod);
                account.EnableReceiving = GetBool(row, "EnableReceiving", account.EnableReceiving);
                account.Organization = C_Functions.GetFieldValueString(row, "Organization");
                account.LoginName = C_Functions.GetFieldValueString(row, "LoginName");
                account.Password = Global_Fun.UfDecodeStr(C_Functions.GetFieldValueString(row, "Password"));
                account.ServerIncoming = C_Functions.GetFieldValueString(row, "ServerIncoming");
                account.PortIncoming = C_Functions.GetFieldValueInteger(row, "PortIncoming");
                account.UseSslIncoming = GetBool(row, "UseSslIncoming", false);
                account.ServerOutgoing = C_Functions.GetFieldValueString(row, "ServerOutgoing");
                account.PortOutgoing = C_Functions.GetFieldValueInteger(row, "PortOutgoing");
                account.UseSslOutgoing = GetBool(row, "UseSslOutgoing", false);
                account.UserName = C_Functions.GetFieldValueString(row, "UserName");
                account.ServerTypeIncoming = GetEnum(row, "ServerTypeIncoming", account.ServerTypeIncoming);
                account.AuthenticationOutgoing = GetBool(row, "AuthenticationOutgoing", false);
                account.AutenticationTypeOutgoing = GetEnum(row, "AuthenticationTypeOutgoing", account.AutenticationTypeOutgoing);
                account.LoginNameOutgoing = C_Functions.GetFieldValueString(row, "LoginNameOutgoing");
                account.PasswordOutgoing = Global_Fun.UfDecodeStr(C_Functions.GetFieldValueString(row, "PasswordOutgoing"));
                account.EmailAddress = C_Functions.GetFieldValueString(row, "EmailAddress");
                account.EmailReplay = C_Functions.GetFieldValueString(row, "EmailReplay");
                account.RememberPassword = GetBool(row, "RememberPassword", false);
                account.EncryptionType = GetEnum(row, "EncryptionType", account.EncryptionType);
                account.IsDefaultAccount = GetBool(row, "IsDefaultAccount", false);
                account.RememberPasswordOutgoing = GetBool(row, "RememberPasswordOutgoing", false);
                // STAT keeps the send mode, antispam mode and antispam action as "n;n;n".
                string[] stat = (C_Functions.GetFieldValueString(row, "Stat") + ";;").Split(';');
                account.SendMessageMode = GetEnum(stat[0], account.SendMessageMode);
                account.AntispamMode = GetEnum(stat[1], account.AntispamMode);
                account.AntispamAction = GetEnum(stat[2], account.AntispamAction);
                Add(account);
            }
        }

        /// <summary>
        /// Writes added and modified accounts to their rows (new rows for new accounts), deletes
        /// the rows of deleted accounts and drops those accounts, then saves the table. Passwords
        /// are stored encoded, and only when they are remembered.
        /// </summary>
        public void SaveAccounts()
        {
            DataTable tab = _dsAccounts.Tables["ACCOUNTS"];
            if (tab == null)
                return;

            foreach (C_Account account in _accounts)
            {
                if (account.RowState == DataRowState.Added || account.RowState == DataRowState.Modified)
                {
                    DataRow row = account.Row ?? tab.NewRow();
                    row["AccountName"] = account.AccountName ?? string.Empty;
                    row["AuthenticationMethod"] = account.AuthenticationMethod.ToString();
                    row["EnableReceiving"] = account.EnableReceiving.ToString();
                    row["Organization"] = DbValue(account.Organization);
                    row["LoginName"] = DbValue(account.LoginName);
                    row["Password"] = DbValue(account.RememberPassword ? Global_Fun.UfEncodeStrLen(account.Password, 8) : null);
                    row["ServerIncoming"] = DbValue(account.ServerIncoming);
                    row["PortIncoming"] = account.PortIncoming.ToString();
                    row["UseSslIncoming"] = account.UseSslIncoming.ToString();
                    row["ServerOutgoing"] = DbValue(account.ServerOutgoing);
                    row["PortOutgoing"] = account.PortOutgoing.ToString();
                    row["UseSslOutgoing"] = account.UseSslOutgoing.ToString();
                    row["UserName"] = DbValue(account.UserName);
                    row["ServerTypeIncoming"] = account.ServerTypeIncoming.ToString();
                    row["AuthenticationOutgoing"] = account.AuthenticationOutgoing.ToString();
                    row["AuthenticationTypeOutgoing"] = account.AutenticationTypeOutgoing.ToString();
                    row["LoginNameOutgoing"] = DbValue(account.LoginNameOutgoing);
                    row["PasswordOutgoing"] = DbValue(account.RememberPasswordOutgoing ? Global_Fun.UfEncodeStrLen(account.PasswordOutgoing, 8) : null);
                    row["EmailAddress"] = DbValue(account.EmailAddress);
                    row["EmailReplay"] = DbValue(account.EmailReplay);
                    row["RememberPassword"] = account.RememberPassword.ToString();
                    row["EncryptionType"] = account.EncryptionType.ToString();
                    row["IsDefaultAccount"] = account.IsDefaultAccount.ToString();
                    row["RememberPasswordOutgoing"] = account.RememberPasswordOutgoing.ToString();
                    row["Stat"] = (int)account.SendMessageMode + ";" + (int)account.AntispamMode + ";" + (int)account.AntispamAction;
                    if (row.RowState == DataRowState.Detached)
                    {
                        tab.Rows.Add(row);
                        account.Row = row;
                    }
                }
                else if (account.RowState == DataRowState.Deleted && account.Row != null)
                {
                    account.Row.Delete();
                }
            }

            _accounts.RemoveAll(account => account.RowState == DataRowState.Deleted);
            foreach (C_Account account in _accounts)
            {
                account.RowState = DataRowState.Unchanged;
            }
            _data.SaveDataTable(tab);
        }

        /// <summary>
        /// Lists the accounts not marked as deleted in TreeViewAccounts.
        /// </summary>
        public void ShowAccounts()
        {
            if (_treeViewAccounts == null)
                return;

            _treeViewAccounts.BeginUpdate();
            _treeViewAccounts.Nodes.Clear();
            foreach (C_Account account in _accounts)
            {
                if (account.RowState != DataRowState.Deleted)
                    _treeViewAccounts.Nodes.Add(account.AccountNameFriendly).Tag = account;
            }
            _treeViewAccounts.EndUpdate();
        }

        /// <summary>
        /// Sets Id as the auto-increment primary key of the loaded ACCOUNTS table.
        /// </summary>
        public static void SetTableAccount(DataTable tab)
        {
            C_Data.SetFieldAsPrimaryKey(tab, "Id", true);
        }

        #endregion

        #region Helpers

        private static bool GetBool(DataRow row, string fieldName, bool defaultValue)
        {
            bool value;
            return bool.TryParse(C_Functions.GetFieldValueString(row, fieldName), out value) ? value : defaultValue;
        }

        private static T GetEnum<T>(DataRow row, string fieldName, T defaultValue) where T : struct
        {
            return GetEnum(C_Functions.GetFieldValueString(row, fieldName), defaultValue);
        }

        /// <summary>
        /// The enum value of a name or number; the default when the text holds none.
        /// </summary>
        private static T GetEnum<T>(string text, T defaultValue) where T : struct
        {
            T value;
            return Enum.TryParse(text, true, out value) ? value : defaultValue;
        }

        private static object DbValue(string value)
        {
            return (object)value ?? DBNull.Value;
        }

        private static string SqlQuote(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        #endregion
    }
}
