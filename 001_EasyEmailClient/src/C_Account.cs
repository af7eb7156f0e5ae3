/*
 * Holds one mail account's settings and live connection state, and opens or closes its incoming
 * POP3 or IMAP session. Connect reuses the stored client while it is still connected and
 * authenticated, and otherwise builds a new one through a C_Email helper. For IMAP it also reads
 * the inbox status. Assigning that status feeds the C_AccountSynchroManager created in the
 * constructor, which counts full-synchronization and notify requests that IsSynchroRequest and
 * IsNotifyRequest then report. CheckPassword clears an unremembered password and prompts for a new
 * one, filling the Password that IsLoggedIn checks. Static helpers derive display and domain names
 * from the server host and the e-mail address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using LumiSoft.Net;
using LumiSoft.Net.POP3.Client;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.TCP;
using EasyEmailClassLibrary;
using C_Email = EasyEmailClient.C_Email;
using LumiSoft.Net.Log;
using LumiSoft.Net.SMTP.Client;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using EasyEmailClient.Properties;

namespace EasyEmailClient
{
    public class C_Account
    {
        /// <summary>
        /// Shared C_Email helper: Connect passes this account to its ConnectClientPOP3 and
        /// ConnectClientIMAP methods whenever a new client has to be built.
        /// </summary>
        C_Email email = new C_Email();

        #region Fields

        private object _accounts;
        /// <summary>
        /// Backing data row: Id reads its "Id" column, and a null row makes Id return -1.
        /// </summary>
        private DataRow _row;
        private DataRowState _rowState = DataRowState.Unchanged;

        private string _serverIncoming = string.Empty;
        private string _serverOutgoing = string.Empty;

        private C_Email.AccountType _serverTypeIncoming = C_Email.AccountType.IMAP;

        private int _portIncoming = 110;
        private int _portOutgoing = 25;

        private bool _useSslIncoming;
        private bool _useSslOutgoing;
        private C_Email.AuthenticationMethod _authenticationMethod;

        private string _accountName = string.Empty;
        private string _loginName = string.Empty;
        private string _password = string.Empty;
        private string _userName = string.Empty;
        private string _organization = string.Empty;
        private bool _enableReceiving = true;
        private string _emailAddress = string.Empty;
        /// <summary>
        /// Most recent error. Connect writes this field directly, while the Exception property
        /// setter also appends each value to _exeptions.
        /// </summary>
        private Exception _Exception;

        private string _loginNameOutgoing;
        private string _passwordOutgoing;
        private string _emailReplay = string.Empty;

        private int[] _unreadMessagesImap;

        private bool _authenticationOutgoing;
        private C_Email.AutenticationTypeOutgoing _autenticationTypeOutgoing;
        private C_Email.EncryptionType _encryptionType;

        private C_NotifyPanel _notifyPanel = new C_NotifyPanel();

        private bool _rememberPassword;
        private bool _rememberPasswordOutgoing;
        private bool _isDefaultAccount = true;
        private bool _firstTime = true;
        private int _newEmailCount;
        private int _serverUnseenCount;
        private int _serverMessagesCount;

        /// <summary>
        /// Error log for the current connection attempt. Connect replaces it with a fresh list on
        /// every call, so its entries cover only the latest attempt plus any later Exception
        /// assignments.
        /// </summary>
        private List<Exception> _exeptions = new List<Exception>();
        /// <summary>
        /// Interval in milliseconds between full synchronizations: 5 * 60 * 1000 = 300000, i.e.
        /// five minutes. C_AccountSynchroManager.StartSynchro adds it to DateTimeSynchroAll to get
        /// the next due time.
        /// </summary>
        private int _checkFolderInterval = 5 * 60 * 1000;
        private int _notifyMessageLimit = 50;
        /// <summary>
        /// Both times start at construction. StartSynchro overwrites DateTimeUpdated on every call,
        /// and DateTimeSynchroAll only when it chooses a full synchronization.
        /// </summary>
        private DateTime _dateTimeUpdated = DateTime.Now;
        private DateTime _dateTimeSynchroAll = DateTime.Now;

        private C_Folders _folders;
        private C_AccountSynchroManager _accountSynchroManager;

        private bool _synchronizeAllMessages = true;

        private bool _blockUnsecureContent = true;

        private BackgroundWorker _backgroundWorker;

        private bool _showNotConnected = true;

        public enum TSendMessageMode
        {
            Smtp,
            SaveToSent,
            SmtpSaveToSent
        }

        private TSendMessageMode _sendMessageMode;

        private bool _isLive;
        private bool _leaveDeletedMessages;
        private int _notConnectionCounter;
        private Exception _testConnectionException;
        private IMAP_Client _imapClient;
        private POP3_Client _pop3Client;
        /// <summary>
        /// _statusInboxIMAP holds the latest inbox STATUS reply. _statusInboxIMAP_Old is the
        /// baseline that the StatusInboxIMAP setter compares against, and it is replaced only when
        /// a change is seen.
        /// </summary>
        private IMAP_r_u_Status[] _statusInboxIMAP;
        private IMAP_r_u_Status[] _statusInboxIMAP_Old;
        private bool _isConnected;
        private bool _isAuthenticated;

        private int _portIncomingAuto = 110;

        public int PortIncomingAuto
        {
            get { return _portIncomingAuto; }
            set { _portIncomingAuto = value; }
        }

        private C_AntispamTest.AntispamTestModeEnum _antispamMode = C_AntispamTest.AntispamTestModeEnum.Trusted;

        public enum AntispamActionEnum
        {
            MoveToTrash,
            MarkAsRead
        }

        private AntispamActionEnum _antispamAction = AntispamActionEnum.MarkAsRead;

        public C_AntispamTest.AntispamTestModeEnum AntispamMode
        {
            get { return _antispamMode; }
            set { _antispamMode = value; }
        }

        public AntispamActionEnum AntispamAction
        {
            get { return _antispamAction; }
            set { _antispamAction = value; }
        }

        private bool _clearFolders = true;

        public bool ClearFolders
        {
            get { return _clearFolders; }
            set { _clearFolders = value; }
        }

        private int _unreadCountWithoutSpam;

        public int UnreadCountWithoutSpam
        {
            get { return _unreadCountWithoutSpam; }
            set { _unreadCountWithoutSpam = value; }
        }

        #endregion

        public TSendMessageMode SendMessageMode
        {
            get { return _sendMessageMode; }
            set { _sendMessageMode = value; }
        }

        private SortedList<int, C_AccountFolder> _accountFolders = new SortedList<int, C_AccountFolder>();


        public SortedList<int, C_AccountFolder> AccountFolders
        {
            get { return _accountFolders; }
            set { _accountFolders = value; }
        }

        /// <summary>
        /// Creates the synchronization manager and the folder collection, both holding a
        /// back-reference to this account, and sets the notify panel's empty and warning colors.
        /// </summary>
        public C_Account()
        {
            _accountSynchroManager = new C_AccountSynchroManager(this);

            _notifyPanel.EmptyColor = Color.FromArgb(106, 154, 172);
            _notifyPanel.WarningColor = Color.FromArgb(64, 117, 142);

            _folders = new C_Folders(this);
        }


        /// <summary>
        /// Chains to the parameterless constructor first, so the manager, folders and colors are
        /// all set up before the worker is stored.
        /// </summary>
        public C_Account(BackgroundWorker backGroundWorker)
            : this()
        {
            _backgroundWorker = backGroundWorker;
        }

        /// <summary>
        /// True when the manager has a pending full-synchronization request or
        /// SynchronizeAllMessages is set. The non-short-circuit | evaluates both operands.
        /// </summary>
        public bool IsSynchroRequest
        {
            get { return this.AccountSynchroManager.IsSynchroRequest | this.SynchronizeAllMessages; }
        }

        public bool ShowNotConnected
        {
            get { return _showNotConnected; }
            set { _showNotConnected = value; }
        }


        /// <summary>
        /// Scans folders in collection order and stops at the first one reporting new messages. The
        /// result is true only if that folder's server data is valid, and later folders are not
        /// checked either way. A null collection or no flagged folder gives false.
        /// </summary>
        public bool NewEmailArrived
        {
            get
            {
                bool result = false;
                try
                {
                    if (_folders != null)
                    {
                        foreach (C_Folder folder in _folders.Values)
                        {

                            if (folder.NewMessagesArrived)
                            {
                                if (!folder.FolderServerDataValid)
                                    break;
                                result = true;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception during the scan is reported as new mail, so a failure leads to
                    // a notification rather than silence.
                    result = true;
                }
                return result;
            }
        }


        public Exception TestConnectionException
        {
            get { return _testConnectionException; }
            set { _testConnectionException = value; }
        }

        public bool LeaveDeletedMessages
        {
            get { return _leaveDeletedMessages; }
            set { _leaveDeletedMessages = value; }
        }

        public int NotConnectionCounter
        {
            get { return _notConnectionCounter; }
            set { _notConnectionCounter = value; }
        }


        public bool IsNotifyRequest
        {
            get { return this.AccountSynchroManager.IsNotifyRequest; }
        }

        public BackgroundWorker BackgroundWorker
        {
            get { return _backgroundWorker; }
            set { _backgroundWorker = value; }
        }

        public bool IsLive
        {
            get { return _isLive; }
            set { _isLive = value; }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            set { _isAuthenticated = value; }
        }

        public IMAP_Client ImapClient
        {
            get { return _imapClient; }
            set { _imapClient = value; }
        }

        public POP3_Client Pop3Client
        {
            get { return _pop3Client; }
            set { _pop3Client = value; }
        }

        public bool BlockUnsecureContent
        {
            get { return _blockUnsecureContent; }
            set { _blockUnsecureContent = value; }
        }

        public IMAP_r_u_Status[] StatusInboxIMAP
        {
            get { return _statusInboxIMAP; }
            // Setting a non-null status drives change detection against the stored baseline.
            // Setting null just stores null and leaves the baseline untouched.
            set
            {
                _statusInboxIMAP = value;
                if (_statusInboxIMAP != null)
                {
                    // The first status ever assigned has nothing to compare with. It therefore
                    // requests a full synchronization and becomes the baseline.
                    if (_statusInboxIMAP_Old == null)
                    {
                        this.AccountSynchroManager.SynchroRequest();
                        _statusInboxIMAP_Old = _statusInboxIMAP;
                        return;
                    }

                    // Only element 0 of each array is compared. An empty array throws on indexing,
                    // the empty catch ignores it, and no request is made.
                    try
                    {
                        IMAP_r_u_Status newStatus = _statusInboxIMAP[0];
                        IMAP_r_u_Status oldStatus = _statusInboxIMAP_Old[0];

                        // Any difference in message count, unseen count, next UID or recent count
                        // asks for a notify pass and moves the baseline. For example, old 10
                        // messages with 2 unseen against new 11 with 3 unseen triggers one
                        // NotifyRequest, while an identical status leaves both counters alone.
                        if ((newStatus.MessagesCount != oldStatus.MessagesCount) | (newStatus.UnseenCount != oldStatus.UnseenCount) | (newStatus.UidNext != oldStatus.UidNext) | (newStatus.RecentCount != oldStatus.RecentCount))
                        {
                            this.AccountSynchroManager.NotifyRequest();
                            _statusInboxIMAP_Old = _statusInboxIMAP;
                        }


                    }
                    catch { }
                }

            }
        }

        public bool SynchronizeAllMessages
        {
            get { return _synchronizeAllMessages; }
            set { _synchronizeAllMessages = value; }
        }

        public DateTime DateTimeSynchroAll
        {
            get { return _dateTimeSynchroAll; }
            set { _dateTimeSynchroAll = value; }
        }

        public DateTime DateTimeUpdated
        {
            get { return _dateTimeUpdated; }
            set { _dateTimeUpdated = value; }
        }

        public int CheckFolderInterval
        {
            get { return _checkFolderInterval; }
            set { _checkFolderInterval = value; }
        }

        public int NotifyMessageLimit
        {
            get { return _notifyMessageLimit; }
            set { _notifyMessageLimit = value; }
        }

        public C_AccountSynchroManager AccountSynchroManager
        {
            get { return _accountSynchroManager; }
            set { _accountSynchroManager = value; }
        }

        public string AccountNameFriendly
        {
            get
            {
                // For example, ServerIncoming "imap.example.com" gives "Example (", then
                // C_Messages.GetLoginName applied to the lower-cased login name, then ")".
                string s = this.DomainIncomingShortName + " (" + C_Messages.GetLoginName(this.LoginNameToLower) + ")";

                return s;
            }
        }

        public bool IsLoggedIn
        {
            // An empty password still counts as logged in; only a null password or a null or empty
            // login name fails. CheckPassword leaves the password null when it is not remembered
            // and the prompt is cancelled.
            get { return (!(_password == null) && !string.IsNullOrEmpty(_loginName)); }
        }

        public C_Folders Folders
        {
            get { return _folders; }
            set { _folders = value; }
        }

        public bool FirstTime
        {
            get
            {
                return _firstTime;
            }
            set
            {
                _firstTime = value;
            }
        }

        public int ServerMessagesCount
        {
            get
            {
                return _serverMessagesCount;
            }
            set
            {
                _serverMessagesCount = value;
            }
        }

        public C_Email.AutenticationTypeOutgoing AutenticationTypeOutgoing
        {
            get
            {
                return _autenticationTypeOutgoing;
            }
            set
            {
                _autenticationTypeOutgoing = value;
            }
        }

        public bool RememberPasswordOutgoing
        {
            get
            {
                return _rememberPasswordOutgoing;
            }
            set
            {
                _rememberPasswordOutgoing = value;
            }
        }

        public bool IsDefaultAccount
        {
            get
            {
                return _isDefaultAccount;
            }
            set
            {
                _isDefaultAccount = value;
            }
        }

        public int[] UnreadMessagesImap
        {
            get { return _unreadMessagesImap; }
            set { _unreadMessagesImap = value; }
        }

        public Exception Exception
        {
            get { return _Exception; }
            set
            {
                _Exception = value;
                // Every assignment, including null, is appended to the error list as well as
                // stored.
                this._exeptions.Add(value);
            }
        }

        public List<Exception> Exeptions
        {
            get { return _exeptions; }
            set { _exeptions = value; }
        }

        public C_NotifyPanel NotifyPanel
        {
            get { return _notifyPanel; }
            set { _notifyPanel = value; }
        }

        public int NewEmailCount
        {
            get
            {
                return _newEmailCount;
            }
            set
            {
                _newEmailCount = value;
            }
        }

        public int ServerUnseenCount
        {
            get
            {
                return _serverUnseenCount;
            }
            set
            {
                _serverUnseenCount = value;
            }
        }

        /// <summary>
        /// Returns -1 when there is no backing row. A row whose "Id" value does not parse as an
        /// integer gives 0, because TryParse leaves 0 on failure.
        /// </summary>
        public int Id
        {
            get
            {
                if (this.Row != null)
                {
                    int i = 0;
                    int.TryParse(this.Row["Id"].ToString(), out i);
                    return i;
                }
                else
                {
                    return -1;
                }
            }
        }

        public DataRow Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public DataRowState RowState
        {
            get { return _rowState; }
            set { _rowState = value; }
        }

        public object Accounts
        {
            get { return _accounts; }
            set { _accounts = value; }
        }

        public string LoginNameOutgoing
        {
            get { return _loginNameOutgoing; }
            set { _loginNameOutgoing = value; }
        }

        public string PasswordOutgoing
        {
            get { return _passwordOutgoing; }
            set { _passwordOutgoing = value; }
        }

        public string EmailReplay
        {
            get { return _emailReplay; }
            set { _emailReplay = value; }
        }

        public C_Email.EncryptionType EncryptionType
        {
            get { return _encryptionType; }
            set { _encryptionType = value; }
        }

        public bool AuthenticationOutgoing
        {
            get { return _authenticationOutgoing; }
            set { _authenticationOutgoing = value; }
        }

        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        public bool RememberPassword
        {
            get { return _rememberPassword; }
            set { _rememberPassword = value; }
        }

        public C_Email.AccountType ServerTypeIncoming
        {
            get { return _serverTypeIncoming; }
            set { _serverTypeIncoming = value; }
        }

        public bool EnableReceiving
        {
            get { return _enableReceiving; }
            set { _enableReceiving = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }

        public string Organization
        {
            get { return _organization; }
            set { _organization = value; }
        }

        public string ServerIncoming
        {
            get { return _serverIncoming; }
            set { _serverIncoming = value; }
        }

        /// <summary>
        /// Null-safe: a null server name gives an empty string instead of throwing.
        /// LoginNameToLower below follows the same rule.
        /// </summary>
        public string ServerIncomingToLower
        {
            get
            {
                if (_serverIncoming != null)
                {
                    return _serverIncoming.ToLower();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string ServerOutgoing
        {
            get { return _serverOutgoing; }
            set { _serverOutgoing = value; }
        }

        public int PortIncoming
        {
            get { return _portIncoming; }
            set { _portIncoming = value; }
        }

        public int PortOutgoing
        {
            get { return _portOutgoing; }
            set { _portOutgoing = value; }
        }

        public string LoginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }

        public string LoginNameToLower
        {
            get
            {
                if (_loginName != null)
                {
                    return _loginName.ToLower();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Lower-cases the login before calling C_Messages.GetLoginName. A null login gives an
        /// empty string.
        /// </summary>
        public string LoginNameToLowerShort
        {
            get
            {
                if (_loginName != null)
                {
                    return C_Messages.GetLoginName(_loginName.ToLower());
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public bool UseSslIncoming
        {
            get { return _useSslIncoming; }
            set { _useSslIncoming = value; }
        }

        public bool UseSslOutgoing
        {
            get { return _useSslOutgoing; }
            set { _useSslOutgoing = value; }
        }

        public C_Email.AuthenticationMethod AuthenticationMethod
        {
            get { return _authenticationMethod; }
            set { _authenticationMethod = value; }
        }

        /// <summary>
        /// Returns the label between the first and the last dot of a host name, lower-cased with
        /// its first letter capitalized. Null input returns an empty string.
        /// </summary>
        public static string GetDomainShorName(string serverAddress)
        {
            if (serverAddress != null)
            {
                try
                {
                    // For example, "imap.example.com": the text after the first dot is
                    // "example.com", cutting at the last dot leaves "example", and the result is
                    // "Example". With no dot at all, IndexOf returns -1, the start becomes 0, and
                    // the whole string is kept.
                    string domain = serverAddress.Substring(serverAddress.IndexOf('.') + 1);
                    // A remainder with no dot, as in "mail.com" leaving "com", makes LastIndexOf
                    // return -1. Substring then throws, and the catch returns an empty string.
                    domain = domain.Substring(0, domain.LastIndexOf('.'));
                    domain = domain.ToLower();
                    // Guards an empty label. For example, "a..com" leaves "" between the dots, so
                    // indexing [0] is skipped and "" is returned.
                    if (domain.Length > 0)
                        domain = domain[0].ToString().ToUpper() + domain.Substring(1);
                    return domain;
                }
                catch
                {
                    return string.Empty;
                }

            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Drops everything up to and including the first dot: "imap.example.com" gives
        /// "example.com". A host with no dot comes back whole, since IndexOf returns -1 and the
        /// start index becomes 0. Null input returns null.
        /// </summary>
        public static string GetDomain(string serverAddress)
        {
            if (serverAddress != null)
            {
                try
                {
                    string domain = serverAddress.Substring(serverAddress.IndexOf('.') + 1);
                    return domain;
                }
                catch
                {
                    return null;
                }

            }
            else
            {
                return null;
            }
        }

        public string DomainIncomingShortName
        {
            get { return GetDomainShorName(ServerIncoming); }
        }

        public string DomainIncoming
        {
            get { return GetDomain(ServerIncoming); }
        }

        public string EmailDomain
        {
            get
            {
                string emailDomain = EmailAddress;
                string serverIncoming = this.ServerIncoming;
                return GetEmaiDomain(emailDomain, serverIncoming);
            }
        }

        public static string GetEmaiDomain(string email, string serverIncoming)
        {
            try
            {
                MailAddress mailAddress = new MailAddress(email);
                string res = mailAddress.Host;
                if (string.IsNullOrEmpty(res))
                {
                    res = GetDomain(serverIncoming);
                }
                if (res != null)
                    res = res.ToLower();
                return res;
            }
            catch
            {
                // An unparseable address, including null or empty, lands here. res takes
                // GetDomain's result, so a null serverIncoming returns null rather than the empty
                // starting value.
                string res = string.Empty;
                try
                {
                    res = GetDomain(serverIncoming);
                    if (res != null)
                        res = res.ToLower();
                }
                catch { }
                return res;
            }
        }

        /// <summary>
        /// Returns 0 for null, empty or non-numeric text instead of throwing.
        /// </summary>
        public static int StrToInt(string intStr)
        {
            int res = 0;
            int.TryParse(intStr, out res);
            return res;
        }

        /// <summary>
        /// Clears a password that is not to be remembered, then asks for one through FormPassword
        /// when receiving is enabled.
        /// </summary>
        public void CheckPassword()
        {
            if (!this.RememberPassword)
            {
                this.Password = null;
            }

            // The prompt appears when receiving is on and either the password is not remembered or
            // it is empty; the non-short-circuit | evaluates both operands. With receiving off,
            // nothing is asked and an unremembered password stays null.
            if (this.EnableReceiving && (!this.RememberPassword | string.IsNullOrEmpty(this.Password)))
            {
                FormPassword frm = new FormPassword(this);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Only an OK result stores the typed text. Cancelling leaves Password as it
                    // was, possibly null, which makes IsLoggedIn false.
                    this.Password = frm.textBoxPassword.Text;
                }
            }
        }

        /// <summary>
        /// Makes sure the incoming client that matches ServerTypeIncoming is open and
        /// authenticated, reusing an existing one where possible. Returns it as object, or null for
        /// a type other than POP3 or IMAP.
        /// </summary>
        public object Connect()
        {
            // Errors are reset on each call, so callers see only the failures of this attempt.
            _Exception = null;
            this._exeptions = new List<Exception>();
            switch (this.ServerTypeIncoming)
            {
                case C_Email.AccountType.POP3:
                    // POP3 path: builds a client when none exists, or rebuilds it when it is not
                    // connected or not authenticated, closing a still-open connection first.
                    // Errors from ConnectClientPOP3 are not caught here and reach the caller.
                    if (this.Pop3Client == null)
                    {
                        this.Pop3Client = email.ConnectClientPOP3(this, true);
                    }
                    else if (!(this.Pop3Client.IsConnected) | !(this.Pop3Client.IsAuthenticated))
                    {
                        if (this.Pop3Client.IsConnected)
                            this.Pop3Client.Disconnect();
                        this.Pop3Client = email.ConnectClientPOP3(this, true);
                    }
                    break;

                // Every type other than POP3 is handled as IMAP here.
                default:
                    if (this.ImapClient == null)
                    {
                        this.ImapClient = email.ConnectClientIMAP(this, true);
                    }
                    else
                    {
                        // An existing IMAP client is probed with a STATUS command on the inbox.
                        // The reply goes through the StatusInboxIMAP setter, which may raise
                        // synchronization or notify requests.
                        string imapFolderName = "inbox";
                        try
                        {
                            try
                            {
                                this.StatusInboxIMAP = this.ImapClient.FolderStatus(imapFolderName);
                            }
                            catch
                            {
                                // A failed probe is treated as a dead session. Disconnecting makes
                                // IsConnected false, so the check below rebuilds the client.
                                if (this.ImapClient.IsConnected)
                                    this.ImapClient.Disconnect();
                            }

                            // Rebuilds the client when the probe failed or the server dropped the
                            // session. It then reads the inbox status on the new client so that
                            // change detection keeps running.
                            if ((!(this.ImapClient.IsConnected) || !(this.ImapClient.IsAuthenticated)))
                            {
                                if (this.ImapClient.IsConnected)
                                    this.ImapClient.Disconnect();

                                this.ImapClient = email.ConnectClientIMAP(this, true);

                                this.StatusInboxIMAP = this.ImapClient.FolderStatus(imapFolderName);

                            }
                        }
                        catch (Exception e)
                        {
                            // Keeps the first error in _Exception and logs every error in
                            // _exeptions. Setting the field directly, not through the Exception
                            // setter, keeps the error from being listed twice.
                            if (this._Exception == null)
                                this._Exception = e;

                            this._exeptions.Add(e);
                        }
                    }
                    break;
            }
           
            switch (this.ServerTypeIncoming)
            {
                case C_Email.AccountType.POP3:
                    return this.Pop3Client;

                case C_Email.AccountType.IMAP:
                    return this.ImapClient;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Closes and forgets the incoming client, so the next Connect builds a fresh one.
        /// </summary>
        public void Disconnect()
        {
            switch (this.ServerTypeIncoming)
            {
                case C_Email.AccountType.POP3:
                    // For a POP3 account, the POP3 client is closed if present; otherwise a stored
                    // IMAP client is closed instead. Errors while disconnecting are swallowed.
                    if (this.Pop3Client != null)
                    {
                        try
                        {
                            if (this.Pop3Client.IsConnected)
                                this.Pop3Client.Disconnect();
                            this.Pop3Client = null;
                        }
                        catch { }
                    }
                    else if (this.ImapClient != null)
                    {
                        try
                        {
                            if (this.ImapClient.IsConnected)
                                this.ImapClient.Disconnect();
                            this.ImapClient = null;
                        }
                        catch { }
                    }
                    break;

                default:
                    // IMAP path: nothing is done when no client exists. Unlike the POP3 branch,
                    // errors from Disconnect are not caught here and reach the caller.
                    if (this.ImapClient == null)
                        return;
                    if (this.ImapClient.IsConnected)
                        this.ImapClient.Disconnect();
                    this.ImapClient = null;
                    break;
            }
        }
    }
}
