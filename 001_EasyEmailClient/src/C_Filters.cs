/*
 * Loads, saves and runs the message filters kept in the Filters table against messages in
 * T_MESSAGES, all through one SQLite wrapper created per instance. DoFilters is the entry point
 * for an account. It reads the enabled filters and runs DoFilter for each. DoFilter selects the
 * matching messages and hands each one to DoFilterCommand to move or copy it on the server.
 * Finally DoFilters clears the ",F," marker from every message of the account still carrying it.
 * Marker removal takes two steps: the static RemoveFStat edits a row in memory, and the instance
 * RemoveFStat writes Stat values back by Id. Errors for a single filter or message are swallowed
 * so the rest still run.
 */
using System;
using System.Data;
using EasyEmailClassLibrary;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;


namespace EasyEmailClient
{
    class C_Filters
    {

        /// <summary>
        /// The connection string comes from C_Data, so each new C_Filters instance, including the
        /// one DoFilterRow creates, gets its own wrapper.
        /// </summary>
        private C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);
        private C_Messages messages = new C_Messages();

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal: ab'c becomes ab''c,
        /// and null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the filters of one account, or of every account when account is null. On success
        /// the result is a DataSet whose first table is named Filters and keyed on Id. The
        /// connection is closed in finally even if Fill throws.
        /// </summary>
        public DataSet Load(C_Account account)
        {
            DataSet filters = new DataSet("DATASET");
            try
            {
                String sql = "Select * From Filters Where (ID is not null) ";
                if (account != null)
                {
                    sql += " AND (ServerIncoming) = '" + EscapeSql(account.EmailDomain) + "'";
                    sql += " AND (LoginName) ='" + EscapeSql(account.LoginNameToLowerShort) + "'";
                }
                sqLite.Fill(sqLite.Connection, filters, sql);
                // When Fill yields no table, an empty table with the full column set is built, so
                // callers still get the expected columns to add rows to.
                if ((filters == null) || (filters.Tables.Count < 1))
                {
                    filters = new DataSet("DATASET");
                    DataTable tab = new DataTable("Filters");
                    tab.Columns.Add("Id", typeof(System.Int32));
                    tab.Columns.Add("ServerIncoming");
                    tab.Columns.Add("LoginName");
                    tab.Columns.Add("FolderId");
                    tab.Columns.Add("FilterName");
                    tab.Columns.Add("FilterDescription");
                    tab.Columns.Add("Stat");
                    tab.Columns.Add("FilterField");
                    tab.Columns.Add("FilterFolderId");
                    tab.Columns.Add("FilterAction");
                    tab.Columns.Add("FilterMessage");
                    tab.Columns.Add("Enabled");
                    SetTableFilters(tab);
                    filters.Tables.Add(tab);
                }
                else
                {
                    SetTableFilters(filters.Tables[0]);
                }
            }
            finally
            {
                sqLite.Connection.Close();

            }
            return filters;
        }

        /// <summary>
        /// Gives loaded and freshly built tables the same shape: the name Filters, Id as primary
        /// key, and ServerIncoming, LoginName and FilterName required, so a row with a null in any
        /// of them is rejected.
        /// </summary>
        public static void SetTableFilters(DataTable tab)
        {
            tab.TableName = "Filters";
            C_Data.SetFieldAsPrimaryKey(tab, "Id", true);
            tab.Columns["ServerIncoming"].AllowDBNull = false;
            tab.Columns["LoginName"].AllowDBNull = false;
            tab.Columns["FilterName"].AllowDBNull = false;
        }

        /// <summary>
        /// Does nothing for a null or table-less DataSet. Otherwise the pending changes are written
        /// through the wrapper in AutoCommit mode.
        /// </summary>
        public void Save(DataSet dsFilters)
        {
            if (dsFilters != null)
            {
                if (dsFilters.Tables.Count > 0)
                {
                    sqLite.Update(dsFilters, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.AutoCommit);
                }
            }
        }

        /// <summary>
        /// Selects the messages in the filter's source folder for its account, narrowed by the
        /// filter's own SQL, and runs the filter's command on each. It then writes back any Stat
        /// changes made in memory. Unless ApplyForAllMessages is set, only messages whose Stat
        /// contains the ,F, marker are taken.
        /// </summary>
        public void DoFilter(C_Filter filter)
        {
            DataSet dsMessages = new DataSet("DATASET");
            string sql = "Select " + C_Messages.FieldsMessages + " from T_MESSAGES Where Id is not null ";
            if (!filter.ApplyForAllMessages)
            {
                sql += " AND ((Stat) LIKE '%,F,%') ";
            }
            sql += " AND (ServerIncoming) = '" + EscapeSql(filter.Account.EmailDomain) + "' ";
            sql += " AND (LoginName) = '" + EscapeSql(filter.Account.LoginNameToLowerShort) + "' ";
            sql = sql + " AND FolderId='" + filter.FolderApplyForId +"' ";
            // A fragment that already starts with and/or, compared ignoring case and optionally
            // after one space, is appended as is. Any other fragment is joined with AND: for
            // example, "Subject LIKE '%x%'" becomes " AND Subject LIKE '%x%'".
            if ((filter.FilterSql.StartsWith("and", StringComparison.CurrentCultureIgnoreCase))| (filter.FilterSql.StartsWith("or", StringComparison.CurrentCultureIgnoreCase))| (filter.FilterSql.StartsWith(" and", StringComparison.CurrentCultureIgnoreCase))| (filter.FilterSql.StartsWith(" or", StringComparison.CurrentCultureIgnoreCase)))
            {
                sql += filter.FilterSql;
            }
            else
            {
                sql = sql + " AND " + filter.FilterSql;
            }
            sqLite.Fill(sqLite.Connection, dsMessages, sql);
            if ((dsMessages != null) && (dsMessages.Tables.Count > 0))
            {
                C_Messages.SetTableMessages(dsMessages.Tables[0]);
                foreach (DataRow row in dsMessages.Tables[0].Rows)
                {
                    // A failure on one message is dropped so the remaining rows are still
                    // processed.
                    try
                    {
                        DoFilterCommand(row, filter);
                    }
                    catch
                    {
                    }
                }
            }
            {
                // GetChanges keeps only rows edited in memory, such as those whose marker
                // DoFilterCommand stripped after a failed move or copy, so untouched rows are not
                // rewritten.
                DataSet dsChanges = dsMessages.GetChanges();
                if (dsChanges != null && dsChanges.Tables.Count > 0)
                {
                    this.RemoveFStat(sqLite.Connection, dsChanges);
                }
                this.sqLite.CloseConnection();
            }
        }
        /// <summary>
        /// Writes each row's current Stat back to T_Messages by Id, and returns the summed
        /// affected-row count. A row holding DBNull gives "Update T_Messages Set Stat = null Where
        /// Id = '7'" for Id 7. A row whose update throws adds nothing and the loop continues.
        /// </summary>
        private int RemoveFStat(DbConnection dbConnection, DataSet dsChanges)
        {
            int i = 0;
            string sql;
            foreach (DataRow rowMessage in dsChanges.Tables[0].Rows)
            {
                try
                {
                    sql = "";
                    if (rowMessage["Stat"] != DBNull.Value)
                    {
                        sql += "Update T_Messages Set Stat='" + EscapeSql(rowMessage["Stat"].ToString()) + "'";
                    }
                    else
                    {
                        sql += "Update T_Messages Set Stat = null";
                    }

                    sql += " Where Id = '" + EscapeSql(rowMessage["Id"].ToString()) + "'";
                    i += sqLite.ExecuteNonQuery(dbConnection, sql, EasyEmailClassLibrary.C_FirebirdLite.TransactionMode.AutoCommit);
                }
                catch
                {
                }
            }
            return i;

        }
        /// <summary>
        /// Carries out the filter's command on a single message row. Every defined command enters
        /// the same branch, which first resolves the target folder from FolderToId into
        /// filter.FolderTo. Only MoveToFolder and CopyToFolder then queue the row and run
        /// MoveMessagesOnServer on that queue.
        /// </summary>
        private void DoFilterCommand(DataRow row, C_Filter filter)
        {
            switch (filter.FilterCommand)
            {
                case C_Filter.TMessageCommand.MoveToFolder:
                case C_Filter.TMessageCommand.CopyToFolder:
                case C_Filter.TMessageCommand.MarkAsRead:
                case C_Filter.TMessageCommand.MarkAsUnread:
                    try
                    {
                        DataRow rowFolder = messages.FindFolderRow(this.sqLite.Connection, row);
                        C_Messages.FolderFromFolderRow(filter.Account, null, rowFolder);
                        filter.FolderTo = messages.GetFolder(filter.Account, "FolderId ='" + filter.FolderToId + "'");
                        int int_WithException = 0;
                        try
                        {
                            String msgUid = C_Functions.GetFieldValueString(row, "MessageUid");

                            DataRow[] rows = new DataRow[] { row };
                            Queue<C_MoveMessage> mmq = new Queue<C_MoveMessage>();
                            switch (filter.FilterCommand)
                            {
                                case C_Filter.TMessageCommand.MoveToFolder:
                                    this.messages.MoveMessagesToFolderEnqueue(rows, C_Messages.FolderFindMode.byFoderId, filter.FolderTo.FolderId.ToString(), mmq);
                                    this.messages.MoveMessagesOnServer(mmq);
                                    break;
                                case C_Filter.TMessageCommand.CopyToFolder:
                                    this.messages.CopyMessagesToFolderEnqueue(rows, C_Messages.FolderFindMode.byFoderId, filter.FolderTo.FolderId.ToString(), mmq);
                                    this.messages.MoveMessagesOnServer(mmq);
                                    // A copy adds a message to the target folder, so that folder
                                    // is flagged for synchronization. DoFilters later copies this
                                    // flag onto the account's own folder object.
                                    filter.FolderTo.SynchronizationNeeded = true;
                                    break;
                                case C_Filter.TMessageCommand.MarkAsRead:
                                    break;
                                case C_Filter.TMessageCommand.MarkAsUnread:
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            int_WithException = 1;
                        }
                        // When the server operation threw, the marker is stripped from the row in
                        // memory only; DoFilter stores it afterwards through GetChanges.
                        if ((int_WithException == 1) && row["Stat"] != DBNull.Value)
                        {
                            RemoveFStat(row);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Errors from the folder lookups are collected on the account rather than
                        // thrown.
                        filter.Account.Exeptions.Add(ex);
                    }
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Strips the ,F, marker from a row's Stat in memory, upper-casing the whole value first so
        /// a lower-case marker matches too. An empty result becomes null. For example, ',f,,r,'
        /// becomes ',F,,R,' and then ',R,', while ',F,' alone becomes null. Any error, including a
        /// Stat that is not a string, is ignored.
        /// </summary>
        public static void RemoveFStat(DataRow row)
        {
            try
            {
                if (row["Stat"] != DBNull.Value)
                {
                    row.BeginEdit();
                    string strStat = row["Stat"] as string;
                    strStat = strStat.ToUpper().Replace(",F,", "");
                    if (String.IsNullOrEmpty(strStat))
                    {
                        strStat = null;
                    }
                    row["Stat"] = strStat;
                    row.EndEdit();
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Runs every enabled filter of the account, where Enabled counts as set when it is neither
        /// null nor empty. It then clears the ,F, marker from all of the account's messages still
        /// carrying it, so a later run skips those messages unless they are marked again. The given
        /// connection is closed in finally.
        /// </summary>
        public void DoFilters(DbConnection dbConnection, C_Account account)
        {
            string sql = "Select * From Filters Where (Enabled is NOT null AND Enabled <> '') ";
            sql += " AND (";
            sql += " (ServerIncoming) = '" + EscapeSql(account.EmailDomain) + "' ";
            sql += " AND (LoginName) = '" + EscapeSql(account.LoginNameToLowerShort) + "' ";
            sql += ") ";
            DataSet dsFilters = new DataSet("DATASET");
            try
            {

                sqLite.Fill(dbConnection, dsFilters, sql);
                if ((dsFilters != null) && (dsFilters.Tables.Count > 0))
                {
                    foreach (DataRow row in dsFilters.Tables[0].Rows)
                    {
                        try
                        {
                            C_Filter f = new C_Filter(row);
                            try
                            {
                                // Re-reads FilterFolderId with Int64.Parse. If that fails, the
                                // value from the FilterRow setter stays, which is 0 for a bad
                                // value.
                                f.FolderToId = Int64.Parse(row["FilterFolderId"].ToString());
                            }
                            catch
                            {
                            }
                            DoFilter(f);
                            // The flag set on the filter's FolderTo object is copied to the folder
                            // in account.Folders with the same FolderId.
                            if (f.FolderTo != null)
                            {
                                if (f.FolderTo.SynchronizationNeeded)
                                {
                                    foreach (C_Folder folder in account.Folders.Values)
                                    {
                                        if (folder.FolderId == f.FolderTo.FolderId)
                                        {
                                            folder.SynchronizationNeeded = f.FolderTo.SynchronizationNeeded;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                sql = "Select " + C_Messages.FieldsMessages + " from T_MESSAGES Where  ";
                sql += " (";
                sql += " (ServerIncoming) = '" + EscapeSql(account.EmailDomain) + "' ";
                sql += " AND (LoginName) = '" + EscapeSql(account.LoginNameToLowerShort) + "' ";
                sql += " ) ";
                // Every message of the account that is still marked is loaded, whether or not a
                // filter matched it.
                sql += " AND Stat LIKE '%,F,%'";
                {
                    DataSet dsMessages = new DataSet("DATASET");
                    sqLite.Fill(dbConnection, dsMessages, sql);
                    if ((dsMessages != null) && (dsMessages.Tables.Count > 0) && (dsMessages.Tables[0].Rows.Count > 0))
                    {
                        C_Messages.SetTableMessages(dsMessages.Tables[0]);
                        foreach (DataRow rowMessage in dsMessages.Tables[0].Rows)
                        {
                            RemoveFStat(rowMessage);
                        }
                        // The whole set is written back, not only changed rows, so every marked
                        // message gets its cleaned Stat stored by Id.
                        this.RemoveFStat(sqLite.Connection, dsMessages);
                    }
                    try
                    {
                        dsFilters.Dispose();
                        dsFilters = null;
                    }
                    catch
                    {
                    }
                    try
                    {
                        dsMessages.Dispose();
                        dsMessages = null;
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                dbConnection.Close();
            }
        }

        public long FilterNeeded()
        {
            return 1;
        }


        /// <summary>
        /// Runs a single filter row on a fresh C_Filters instance. applyForAllMessages decides
        /// whether unmarked messages in the source folder are included too.
        /// </summary>
        public void DoFilterRow(DataRow row, bool applyForAllMessages)
        {
            C_Filters filters = new C_Filters();
            C_Account accountFound = Program.FormSettings.Accounts.FindAccount(C_Functions.GetFieldValueString(row, "ServerIncoming"), C_Messages.GetLoginName(C_Functions.GetFieldValueString(row, "LoginName")));
            C_Filter filter = new C_Filter(row);
            filter.ApplyForAllMessages = applyForAllMessages;
            filters.DoFilter(filter);
        }




    }

}
