/*
 * Wraps one row of the Filters table as a filter rule. Assigning the row decodes every other value
 * from its columns at once, and the constructor does this through FilterRow. The stored condition
 * is Base64 text of UTF-16 bytes; C_FilterBuilder.GetSql turns it into an SQL fragment, which is
 * exposed read-only as FilterSql. The action name becomes a TMessageCommand, the two folder ids
 * are parsed as longs, and the owning account is found by server and login name. The other
 * properties are plain get/set wrappers that callers can override after construction, as C_Filters
 * does with FolderTo and ApplyForAllMessages.
 */
using System;
using System.Data;
using EasyEmailClassLibrary;
using System.Data.SQLite;
using System.Text;

namespace EasyEmailClient
{
    public class C_Filter
    {
        /// <summary>
        /// These are the actions a filter can carry out. The FilterAction column text is matched
        /// against these names ignoring case, so "movetofolder" parses as MoveToFolder.
        /// </summary>
        public enum TMessageCommand
        {
            MoveToFolder,
            CopyToFolder,
            MarkAsRead,
            MarkAsUnread,
        }
        private TMessageCommand _filterCommand;
        private C_Account _account;
        private long _folderApplyForId;
        private string _text;
        private Int64 _folderToId;
        private bool _applyForAllMessages;
        private DataRow _filterRow;
        private string _filterSql;
        private C_Folder _folderTo;

        public C_Filter(DataRow filterRow)
        {
            this.FilterRow = filterRow;
        }
        public string FilterSql
        {
            get
            {
                return _filterSql;
            }
        }
        public C_Folder FolderTo
        {
            get
            {
                return _folderTo;
            }
            set
            {
                _folderTo = value;
            }
        }

        public DataRow FilterRow
        {
            get
            {
                return _filterRow;
            }
            set
            {
                _filterRow = value;
                String strCodedSql = C_Functions.GetFieldValueString(value, "FilterField");
                // A null FilterField leaves FilterSql unchanged, which is null for a new instance.
                if (strCodedSql != null)
                {
                    strCodedSql = Encoding.Unicode.GetString(Convert.FromBase64String(strCodedSql));
                    this._filterSql = C_FilterBuilder.GetSql(strCodedSql);
                }
                // Enum.Parse throws if the column holds no matching name, so a row with an unknown
                // action stops here, before the folder ids and the account are set.
                _filterCommand = (TMessageCommand)Enum.Parse(typeof(TMessageCommand), C_Functions.GetFieldValueString(_filterRow, "FilterAction"), true);
                // TryParse writes 0 when the column is empty or not a number, so an unreadable
                // folder id becomes 0 rather than an error.
                long.TryParse(C_Functions.GetFieldValueString(_filterRow, "FolderId"), out _folderApplyForId);
                long.TryParse(C_Functions.GetFieldValueString(_filterRow, "FilterFolderId"), out _folderToId);
                // The account is matched by incoming server plus the login name as normalised by
                // C_Messages.GetLoginName.
                _account = Program.FormSettings.Accounts.FindAccount(C_Functions.GetFieldValueString(_filterRow, "ServerIncoming"), C_Messages.GetLoginName(C_Functions.GetFieldValueString(_filterRow, "LoginName")));

            }
        }

        public bool ApplyForAllMessages
        {
            get
            {
                return _applyForAllMessages;
            }
            set
            {
                _applyForAllMessages = value;
            }
        }
        public C_Account Account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
            }
        }

        public long FolderApplyForId
        {
            get
            {
                return _folderApplyForId;
            }
            set
            {
                _folderApplyForId = value;
            }
        }

        public TMessageCommand FilterCommand
        {
            get
            {
                return _filterCommand;
            }
            set
            {
                _filterCommand = value;
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
        public Int64 FolderToId
        {
            get
            {
                return _folderToId;
            }
            set
            {
                _folderToId = value;
            }
        }

    }
}
