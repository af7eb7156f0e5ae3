/*
 * Models the folders of a mail account and the per-message state kept for each one. A C_Folder
 * adds itself to its parent's child list when it is built, takes short and display names from its
 * path and delimiter, and works out whether it is an inbox, sent, trash or other special folder
 * from its path and server attributes. It holds server and client message counts and several
 * UID-keyed lists of MessageInfo. The old server message count and last message UID are not kept
 * on the folder but read from and written to the owning account's per-folder entry. MessageInfo
 * pairs a message UID and numeric id with its server and client flag strings and the path of its
 * folder.
 */
using C_UsLibPublic;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.POP3.Client;
using LumiSoft.Net.SMTP;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// One node in an account's folder tree. The parent and child links are joined only in the
    /// constructor; the ParentFolder and ChildFolders setters replace their own field and leave the
    /// other side unchanged.
    /// </summary>
    public class C_Folder
    {
        /*
* http://imapwiki.org/ClientImplementation/SpecialFolders
* 
Classname         Flag                Common-Name     Typical purpose                                                         No selecting
\All            All                 All messages, i.e. all messages in this folder and children
\Archive        Archive             Archive         Used to archive messages (typically used in Gmail)
\Drafts         Drafts              Drafts          Messages that are not finished (stores the state if you detach)
\Flagged        Flagged             Flagged         Messages with the “starred” or “flagged” flag set (special search folder for Gmail)
\Junk           Junk / Spam         Spam            Mark unwanted messages as spam using this folder                        x
\Sent           Sent                Sent            Mails you have sent
\Trash          Trash               Trash           
\Inbox
Drafts, Inbox, Sent und Trash sollte nicht gelöscht oder umbenannt werden. Dies kann einige Mail–Clients verwirren, speziell diejenigen, die speziell auf diese Namen in East-German testen. mail und East-Francalligenden
 */

        public enum TFolderAttribute { None = 0, Inbox, Spam, Sent, Trash, Starred, Important, Drafts, AllMail }

        private C_Account _account;
        private char _delimiter;
        private string _fullPath = String.Empty;
        private string _shortName = String.Empty;
        private string _fullPathFriendly = String.Empty;
        private string _shortNameFriendly = String.Empty;
        /// <summary>
        /// Raw attribute strings as given for the folder; FolderAttribute reads them through
        /// AttributesStr to detect special folders.
        /// </summary>
        private string[] _attributes;
        private C_Folder _parentFolder;
        private List<C_Folder> _childFolders = new List<C_Folder>();
        private int _folderIndex;
        private long _folderId;
        private POP3_ClientMessageCollection _serverMessagesPOP3;
        /// <summary>
        /// Both arrays start empty rather than null, so callers can read Length before any server
        /// data has been stored.
        /// </summary>
        private int[] _serverMessages = new int[0];
        private int[] _serverMessagesQuick = new int[0];
        private C_Folders.FolderType _folderType;

        //******** Data Folder

        private bool _firstTime = true;
        /// <summary>
        /// A new folder starts as first-time with new messages flagged, so the first pass over it
        /// treats everything as new.
        /// </summary>
        private bool _newMessageArrived = true;
        private int _messagesCountServer = 0;
        private int _unseenCountServer = 0;
        private int _messagesCountClient = 0;
        private int _unseenCountClient = 0;
        private int _spamCount = 0;
        private string _stat = null;
        private bool _synchronizationNeeded = false;
        private int _headersCount = 0;
        private int _messagesCount = 0;
        private bool _autoGenerUid = false;
        private string _lastMessageUid;
        private int _oldMessageCountServer = -1;

        /// <summary>
        /// fullPath is the server path and fullPathFriendly an optional display form of it; when
        /// the display form is null the server path is used for both.
        /// </summary>
        public C_Folder(C_Account account, C_Folder parentFolder, int folderIndex, long folderId, string fullPath, string fullPathFriendly,
            char delimiter, string[] attributes)
        {
            _parentFolder = parentFolder;
            if (_parentFolder != null)
            {
                // A null parent makes this a root folder; otherwise the new instance is appended
                // to the parent's child list right away.
                _parentFolder.ChildFolders.Add(this);
            }
            _fullPath = fullPath;
            try
            {
                // Turns delimiters into backslashes so Path.GetFileName returns the last segment,
                // e.g. "INBOX.Sent" with '.' becomes "INBOX\Sent" and then "Sent". A null path or
                // invalid path characters throw, the exception is swallowed, and the short name
                // stays String.Empty.
                _shortName = Path.GetFileName(fullPath.Replace(delimiter, '\\'));
            }
            catch
            {
            }
            if (fullPathFriendly != null)
            {
                _fullPathFriendly = fullPathFriendly;
            }
            else
            {
                // _fullPath was set above, so the FullPath property already returns the server
                // path here.
                _fullPathFriendly = FullPath;
            }
            try
            {
                // Same last-segment rule as the short name, applied to the display path; on
                // failure it stays String.Empty.
                _shortNameFriendly = Path.GetFileName(_fullPathFriendly.Replace(delimiter, '\\'));
            }
            catch
            {
            }

            _delimiter = delimiter;
            _attributes = attributes;
            _folderIndex = folderIndex;
            _folderId = folderId;
            _account = account;
        }

        /// <summary>
        /// Both validity flags start false until a caller marks the server or client data as
        /// loaded.
        /// </summary>
        private bool _folderServerDataValid;
        private bool _folderClientDataValid;

        /// <summary>
        /// Cached result of the FolderAttribute getter; it starts as None and is only ever
        /// overwritten, never reset.
        /// </summary>
        private TFolderAttribute _folderAttribute;

        /// <summary>
        /// Classifies the folder in two stages. Whole-path matches on the lower-cased path come
        /// first, then any special-use attribute found in AttributesStr overrides them and returns
        /// at once. For example "INBOX.Sent" with no attributes yields Sent, but the same folder
        /// flagged "\Trash" yields Trash.
        /// </summary>
        public TFolderAttribute FolderAttribute
        {
            get
            {
                if (FullPath != null)
                {
                    // Only exact, case-insensitive matches of the whole path count; "Archive/Sent"
                    // matches none of them.
                    string p = FullPath.ToLower();

                    if (p == "inbox")
                    {
                        _folderAttribute = TFolderAttribute.Inbox;
                    }

                    if (p == "trash")
                    {
                        _folderAttribute = TFolderAttribute.Trash;
                    }
                    if (p == "spam")
                    {
                        _folderAttribute = TFolderAttribute.Spam;
                    }
                    if (p == "sent")
                    {
                        _folderAttribute = TFolderAttribute.Sent;
                    }

                    if (p == "drafts")
                    {
                        _folderAttribute = TFolderAttribute.Drafts;
                    }

                    // The "inbox." forms are tried only while the cached value is still None.
                    // After a value has been stored, a later call skips this block and keeps that
                    // value unless a top-level name or an attribute replaces it.
                    if (_folderAttribute == TFolderAttribute.None)
                    {
                        if (p == "inbox.trash")
                        {
                            _folderAttribute = TFolderAttribute.Trash;
                        }
                        if (p == "inbox.spam")
                        {
                            _folderAttribute = TFolderAttribute.Spam;
                        }
                        if (p == "inbox.sent")
                        {
                            _folderAttribute = TFolderAttribute.Sent;
                        }
                        if (p == "inbox.drafts")
                        {
                            _folderAttribute = TFolderAttribute.Drafts;
                        }
                    }
                }

                // AttributesStr returns an empty string rather than null, so this block always
                // runs. The tests are substring searches taken in a fixed order and the first hit
                // wins, so a folder carrying both "\Inbox" and "\Trash" is classed as Inbox.
                if (AttributesStr != null)
                {
                    string s = AttributesStr.ToLower();
                    if (s.IndexOf(@"\inbox") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Inbox;
                        return _folderAttribute;
                    }

                    if (s.IndexOf(@"\allmail") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Inbox;
                        return _folderAttribute;
                    }

                    if (s.IndexOf(@"\trash") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Trash;
                        return _folderAttribute;
                    }
                    if (s.IndexOf(@"\sent") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Sent;
                        return _folderAttribute;
                    }
                    if (s.IndexOf(@"\spam") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Spam;
                        return _folderAttribute;
                    }
                    if (s.IndexOf(@"\drafts") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Drafts;
                        return _folderAttribute;
                    }
                    if (s.IndexOf(@"\starred") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Starred;
                        return _folderAttribute;
                    }
                    if (s.IndexOf(@"\important") >= 0)
                    {
                        _folderAttribute = TFolderAttribute.Important;
                        return _folderAttribute;
                    }
                }
                // Reached when no attribute matched: returns the path-based result, or whatever
                // value an earlier call cached.
                return _folderAttribute;
            }
        }

        /// <summary>
        /// Starts true; only outside code sets it to false.
        /// </summary>
        private bool _validFolderIMAP = true;

        public bool ValidFolderIMAP
        {
            get { return _validFolderIMAP; }
            set { _validFolderIMAP = value; }
        }

        /// <summary>
        /// Returns the account's folder collection, or null for a folder with no account.
        /// </summary>
        public C_Folders Folders
        {
            get
            {
                if (_account != null)
                {
                    return _account.Folders;
                }
                return null;
            }
        }

        /// <summary>
        /// Stored in the account's AccountFolders entry at index FolderId, not on this instance, so
        /// FolderId must be a valid index there. With no account the getter returns -1 and the
        /// setter does nothing.
        /// </summary>
        public int OldMessageCountServer
        {
            get
            {
                if (_account != null)
                {
                    return _account.AccountFolders[(int)FolderId].OldMessageCountServer;
                }
                return -1;
            }
            set
            {
                if (_account != null)
                {
                    _account.AccountFolders[(int)FolderId].OldMessageCountServer = value;
                }
            }
        }

        /// <summary>
        /// Kept in the same account entry as OldMessageCountServer; with no account the getter
        /// returns null and the setter does nothing.
        /// </summary>
        public string LastMessageUid
        {
            get
            {
                if (_account != null)
                {
                    return _account.AccountFolders[(int)FolderId].LastMessageUid;
                }
                return null;
            }
            set
            {
                if (_account != null)
                {
                    _account.AccountFolders[(int)FolderId].LastMessageUid = value;
                }
            }
        }

        public int SpamCount { get { return _spamCount; } set { _spamCount = value; } }

        /// <summary>
        /// UIDs of messages recorded as deleted in this folder; starts empty.
        /// </summary>
        private List<String> _deletedMessageUid = new List<String>();

        public List<String> DeletedMessageUid
        {
            get { return _deletedMessageUid; }
            set { _deletedMessageUid = value; }
        }

        public bool FolderClientDataValid { get { return _folderClientDataValid; } set { _folderClientDataValid = value; } }
        public bool FolderServerDataValid { get { return _folderServerDataValid; } set { _folderServerDataValid = value; } }

        /// <summary>
        /// These four lists are keyed by UID string and sort with the default string comparer, so
        /// the key "10" comes before "9".
        /// </summary>
        private SortedList<String, MessageInfo> _serverHeadsArrived = new SortedList<String, MessageInfo>();

        public SortedList<String, MessageInfo> ServerHeadsArrived
        {
            get { return _serverHeadsArrived; }
            set { _serverHeadsArrived = value; }
        }

        private SortedList<String, MessageInfo> _serverHeads = new SortedList<String, MessageInfo>();

        public SortedList<String, MessageInfo> ServerHeads
        {
            get { return _serverHeads; }
            set { _serverHeads = value; }
        }

        private SortedList<String, MessageInfo> _serverHeadsUpdateFlag = new SortedList<String, MessageInfo>();

        public SortedList<String, MessageInfo> ServerHeadsUpdateFlag
        {
            get { return _serverHeadsUpdateFlag; }
            set { _serverHeadsUpdateFlag = value; }
        }

        private SortedList<String, MessageInfo> _folderClientInfos = new SortedList<String, MessageInfo>();

        public SortedList<String, MessageInfo> FolderClientInfos
        {
            get { return _folderClientInfos; }
            set { _folderClientInfos = value; }
        }

        public bool AutoGenerUid { get { return _autoGenerUid; } set { _autoGenerUid = value; } }

        public int HeadersCount { get { return _headersCount; } set { _headersCount = value; } }

        public int MessagesCount { get { return _messagesCount; } set { _messagesCount = value; } }

        public bool SynchronizationNeeded { get { return _synchronizationNeeded; } set { _synchronizationNeeded = value; } }

        public int MessagesCountServer { get { return _messagesCountServer; } set { _messagesCountServer = value; } }

        public int UnseenCountServer { get { return _unseenCountServer; } set { _unseenCountServer = value; } }

        /// <summary>
        /// Derived from FolderClientInfos, so it has no setter and always matches that list's size.
        /// </summary>
        public int MessagesCountClient { get { return _folderClientInfos.Count; } }

        public int UnseenCountClient { get { return _unseenCountClient; } set { _unseenCountClient = value; } }

        /// <summary>
        /// Starts at 1 until a caller stores the server's next UID.
        /// </summary>
        private long _uidNextServer = 1;

        public long UidNextServer { get { return _uidNextServer; } set { _uidNextServer = value; } }

        public string Stat { get { return _stat; } set { _stat = value; } }
        public bool FirstTime { get { return _firstTime; } set { _firstTime = value; } }
        public bool NewMessagesArrived { get { return _newMessageArrived; } set { _newMessageArrived = value; } }

        /// <summary>
        /// When AutoGenerUid is set, the id is computed from the full path on every read and the
        /// stored _folderId is ignored.
        /// </summary>
        public long FolderId
        {
            get
            {
                if (_autoGenerUid)
                {
                    return MakeFolderUidAuto(_fullPath);
                }
                return _folderId;
            }
            set { _folderId = value; }
        }

        /// <summary>
        /// Weighted sum over the path's characters: character n (counting from 1) adds (c + c*n) *
        /// 1024. Each char is cast to byte, so only its low 8 bits count.
        /// </summary>
        public static long MakeFolderUidAuto(string folderFullPath)
        {
            int iNum = 1;
            long iSum = 0;

            foreach (char c in folderFullPath)
            {
                // For "ab": 'a' adds (97 + 97*1) * 1024 = 198656, 'b' adds (98 + 98*2) * 1024 =
                // 301056, total 499712.
                iSum += ((byte)c + (byte)c * iNum) * 1024;
                iNum++;
            }

            return iSum;
        }

        public string FolderIdStr
        {
            get
            {
                // The decimal text of FolderId with any spaces removed, e.g. 499712 becomes
                // "499712".
                string s = String.Format("{0}", FolderId).Replace(" ", "");
                return s;
            }
        }

        public C_Account Account { get { return _account; } set { _account = value; } }

        public C_Folders.FolderType FolderType { get { return _folderType; } set { _folderType = value; } }

        public POP3_ClientMessageCollection ServerMessagesPOP3 { get { return _serverMessagesPOP3; } set { _serverMessagesPOP3 = value; } }

        public int[] ServerMessages
        {
            get { return _serverMessages; }
            set
            {
                _serverMessages = value;

                // Only POP3 accounts update the server count from the array: its length, or 0 for
                // null. Account must be set before this setter is used.
                if (Account.ServerTypeIncoming == C_Email.AccountType.POP3)
                {
                    if (_serverMessages != null)
                    {
                        _messagesCountServer = _serverMessages.Length;
                    }
                    else
                    {
                        _messagesCountServer = 0;
                    }
                }
            }
        }

        public int[] ServerMessagesQuick
        {
            get { return _serverMessagesQuick; }
            set { _serverMessagesQuick = value; }
        }

        public int FolderIndex { get { return _folderIndex; } set { _folderIndex = value; } }

        public char Delimiter { get { return _delimiter; } set { _delimiter = value; } }

        public string FullPath { get { return _fullPath; } set { _fullPath = value; } }

        public string ShortName { get { return _shortName; } set { _shortName = value; } }

        public string FullPathFriendly { get { return _fullPathFriendly; } set { _fullPathFriendly = value; } }

        public string ShortNameFriendly { get { return _shortNameFriendly; } set { _shortNameFriendly = value; } }

        public string[] Attributes { get { return _attributes; } set { _attributes = value; } }

        /// <summary>
        /// Joins attributes into one string with a comma after each, e.g. {"\HasNoChildren",
        /// "\Trash"} gives "\HasNoChildren,\Trash,". No attributes give an empty string.
        /// </summary>
        public string AttributesStr
        {
            get
            {
                string sSend = String.Empty;

                if (_attributes != null)
                {
                    foreach (string s in _attributes)
                    {
                        sSend += s + ",";
                    }
                }
                return sSend;
            }
            set
            {
                if (value != null)
                {
                    // Splits on commas or semicolons and drops empty entries, so the trailing
                    // comma the getter writes does not add an empty attribute.
                    Attributes = value.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    Attributes = null;
                }
            }
        }

        public C_Folder ParentFolder { get { return _parentFolder; } set { _parentFolder = value; } }

        public List<C_Folder> ChildFolders { get { return _childFolders; } set { _childFolders = value; } }
    }

    /// <summary>
    /// Per-message record used in the folder's UID-keyed lists. The UID and numeric id are fixed at
    /// construction; the flag strings and folder path can change later.
    /// </summary>
    public class MessageInfo
    {
        private string _uid;
        private string _serverFlags;
        private string _clientFlags;
        private string _folderFullPath;
        /// <summary>
        /// The -1 default is always replaced by the constructor argument.
        /// </summary>
        private long _messageId = -1;

        public MessageInfo(string uid, long messageId, string messageFlags, string folderFullPath)
        {
            // The flags given at construction are taken as the server flags; ClientFlags stays
            // null until set.
            _serverFlags = messageFlags;
            _uid = uid;
            _messageId = messageId;
            _folderFullPath = folderFullPath;
        }

        public string Uid { get { return _uid; } }

        public long MessageId { get { return _messageId; } }

        public string ServerFlags { get { return _serverFlags; } set { _serverFlags = value; } }

        public string FolderFullPath { get { return _folderFullPath; } set { _folderFullPath = value; } }

        public string ClientFlags { get { return _clientFlags; } set { _clientFlags = value; } }
    }
}
