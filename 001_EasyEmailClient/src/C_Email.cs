/*
 * Wraps LumiSoft's POP3 and IMAP clients and System.Net.Mail's SmtpClient to send mail, connect to
 * an account's incoming server, fetch headers and whole messages, manage folders, move and copy
 * messages, and set flags. Connect methods try the configured port first, then, if autoConnect is
 * on, a fixed list of ports and several login variants, keeping the first error seen. IMAP fetches
 * run through a fetch handler whose callbacks write the current message's UID, flags, date and
 * data into instance fields, so a message's event can only be built once its parts have arrived.
 * Each finished header or body is wrapped in EmailMessageEventArgs and raised through OnHeaderData
 * or OnMessageData. The wrapper parses the raw source at construction, falling back from a plain
 * MIME parse to a reflowed parse and then to C_Mime under code page 1250.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using LumiSoft.Net.POP3.Client;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IO;
using LumiSoft.Net.Log;
using LumiSoft.Net.Mail;
using LumiSoft.Net.MIME;
using LumiSoft.Net.POP3;
using LumiSoft.Net.TCP;


namespace EasyEmailClient
{
    /// <summary>
    /// Instance fields carry the state of the IMAP fetch in progress between handler callbacks. The
    /// static members (the default account, encoding and address helpers, and one SendEmail
    /// overload) need no instance.
    /// </summary>
    public class C_Email
    {
        /// <summary>
        /// Sequence number of the message whose header parts are being collected. The value -1
        /// means no message has started yet, and fetchHandler_NextMessage checks for it so it does
        /// not raise a header event before the first message.
        /// </summary>
        int _currentHeadSeqNumber = -1;
        /// <summary>
        /// Sequence number of the message whose body is being fetched. GetMessagesIMAP resets it to
        /// -1, and the NextMessage and UID handlers of the body fetch update it.
        /// </summary>
        int _currentMessageSeqNumber = -1;
        /// <summary>
        /// INTERNALDATE last reported during a header fetch. fetchHandler_NextMessage does not
        /// clear it, so each message's header event uses the most recent value received.
        /// </summary>
        DateTime _internalDate = DateTime.Now;
        /// <summary>
        /// INTERNALDATE last reported during a body fetch, used when the message event is built.
        /// </summary>
        DateTime _internalDateMessage = DateTime.Now;

        /// <summary>
        /// Most recent event arguments built for a header and for a message body.
        /// </summary>
        EmailMessageEventArgs _headerArgs;
        EmailMessageEventArgs _messageArgs;
        /// <summary>
        /// Raw header text, header UID and body UID of the current message. All are kept as
        /// strings, since that is what EmailMessageEventArgs takes.
        /// </summary>
        string _currentHeader;
        string _currentHeaderUID;
        string _currentMessageUID;
        /// <summary>
        /// Flags of the current message after ParseFlags has filtered them, one list for the header
        /// fetch and one for the body fetch.
        /// </summary>
        List<string> _flagsIncomingHeader;
        List<string> _flagsIncomingBody;
        /// <summary>
        /// Fetch item lists, rebuilt on each GetHeadersIMAP or GetMessagesIMAP call.
        /// </summary>
        IMAP_Fetch_DataItem[] _imapHeadersDataItems;
        IMAP_Fetch_DataItem[] _imapBodyDataItems;

        #region Types
        /// <summary>
        /// Matched against the account's ServerTypeIncoming in Notify to choose the POP3 or IMAP
        /// path.
        /// </summary>
        public enum AccountType : int
        {
            POP3 = 0,
            IMAP = 1,
        }

        /// <summary>
        /// PASSWORD_INCOMING reuses the incoming login name and password for SMTP. Every other
        /// value, PASSWORD_SPA included, uses the outgoing login fields in the SendEmail methods.
        /// </summary>
        public enum AutenticationTypeOutgoing : int
        {
            PASSWORD_INCOMING = 0,
            PASSWORD_OUTGOING = 1,
            PASSWORD_SPA = 2,
        }

        /// <summary>
        /// Only APOP changes behaviour in this file: it sets tryApop on the first POP3
        /// authentication attempt. TEXT and USERPASS are handled the same way.
        /// </summary>
        public enum AuthenticationMethod : int
        {
            TEXT = 0,
            USERPASS = 1,
            APOP = 2,
        }

        public enum BodyType : int
        {
            TEXT = 0,
            HTML = 1,
        }

        /// <summary>
        /// Tags each event. Header comes from the IMAP header fetch; Message comes from the IMAP
        /// body fetch or a POP3 download.
        /// </summary>
        public enum DataType : int
        {
            Header = 0,
            Message = 1,
        }

        public enum EncryptionType : int
        {
            None = 0,
            SSL = 1,
            TLS = 2,
        }

        /// <summary>
        /// Signature shared by OnHeaderData and OnMessageData. The handler receives only the
        /// arguments, no sender.
        /// </summary>
        public delegate void EmailMessageHandler(EmailMessageEventArgs args);
        #endregion

        #region Helper Classes
        /// <summary>
        /// Pairs a folder id with a SortedList of message ids. SortedList keeps its keys ordered
        /// and throws if Add is given a key that is already present.
        /// </summary>
        public class FolderInfo
        {
            SortedList _messageIds = new SortedList();

           public SortedList MessageIds
           {
               get
               {
                   return _messageIds;
               }
               set
               {
                   _messageIds = value;
               }
           }

           private int _folderId;

           public int FolderId
           {
               get
               {
                   return _folderId;
               }
               set
               {
                   _folderId = value;
               }
           }
        }

        /// <summary>
        /// Three independent markers for the parts of a header. IsComplet is true only when all
        /// three are set, and Clear resets all of them to false.
        /// </summary>
        public class HeadComplet
        {
            private bool _hasHead;

            public bool HasHead
            {
                get
                {
                    return _hasHead;
                }
                set
                {
                    _hasHead = value;
                }
            }

            private bool _hasFlags;

            public bool HasFlags
            {
                get
                {
                    return _hasFlags;
                }
                set
                {
                    _hasFlags = value;
                }
            }

            private bool _hasUid;

            public bool HasUid
            {
                get
                {
                    return _hasUid;
                }
                set
                {
                    _hasUid = value;
                }
            }

            public bool IsComplet
            {
                get
                {
                    return HasUid && HasFlags && HasHead;
                }
            }

            public void Clear()
            {
                _hasFlags = false;
                _hasHead = false;
                _hasUid = false;
            }
        }

        /// <summary>
        /// Immutable pair of a numeric message id and its string UID, both fixed in the
        /// constructor.
        /// </summary>
        public class MessageId
        {
            private int _id;
            private string _uid;

            public MessageId(int id, string uid)
            {
                _id = id;
                _uid = uid;
            }

            public int Id
            {
                get
                {
                    return _id;
                }
            }

            public string Uid
            {
                get
                {
                    return _uid;
                }
            }
        }

        /// <summary>
        /// Holds one incoming message as raw bytes together with up to two parsed forms: a LumiSoft
        /// Mail_Message when that parser accepts the source, or a C_Mime built by the fallback
        /// path. It also keeps the encoding used to turn the bytes back into text.
        /// </summary>
        public class EmailMessageIncoming : System.IDisposable
        {
            byte[] _messageSource;
            LumiSoft.Net.Mail.Mail_Message _mime;
            Encoding _messageEncoding;

            EasyEmailClassLibrary.C_Mime _mimeContent;

            public EasyEmailClassLibrary.C_Mime MimeContent
            {
                get
                {
                    return _mimeContent;
                }
                set
                {
                    _mimeContent = value;
                }
            }

            public LumiSoft.Net.Mail.Mail_Message Mime
            {
                get
                {
                    return _mime;
                }
                set
                {
                    _mime = value;
                }
            }

            public byte[] MessageSource
            {
                get
                {
                    return _messageSource;
                }
                set
                {
                    _messageSource = value;
                }
            }

            public Encoding MessageEncoding
            {
                get
                {
                    return _messageEncoding;
                }
                set
                {
                    _messageEncoding = value;
                }
            }

            /// <summary>
            /// Decodes MessageSource with MessageEncoding, which means UTF-8 whenever
            /// MessageEncoding is null.
            /// </summary>
            public string SourceString
            {
                get
                {
                    return GetSource(_messageEncoding);
                }
            }

            /// <summary>
            /// A null argument falls back to UTF-8, and a null source gives null rather than an
            /// empty string. For example, GetSource(null) on the bytes of "Subject: x" returns
            /// "Subject: x" decoded as UTF-8.
            /// </summary>
            public string GetSource(Encoding encoding)
            {
                Encoding enc = encoding;
                if (enc == null)
                {
                    enc = Encoding.UTF8;
                }

                if (_messageSource != null)
                {
                    return enc.GetString(_messageSource);
                }
                else
                {
                    return null;
                }
            }

            #region IDisposable Members

            /// <summary>
            /// Each parsed form is released in its own try block, so an exception while disposing
            /// Mime still lets MimeContent be disposed. Because the fields are set to null, a
            /// second call finds nothing to dispose.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    _messageSource = null;
                    if (_mime != null)
                    {
                        _mime.Dispose();
                    }

                    _mime = null;
                }
                catch
                {
                }

                try
                {
                    if (_mimeContent != null)
                    {
                        _mimeContent.Dispose();
                    }

                    _mimeContent = null;
                }
                catch
                {
                }
            }

            #endregion
        }

        /// <summary>
        /// Event payload for one header or message. The constructor parses the source at once, so
        /// handlers get parsed content together with the raw bytes, UID, sequence number, date and
        /// flags.
        /// </summary>
        public class EmailMessageEventArgs : EventArgs, IDisposable
        {
            EmailMessageIncoming _email;
            DataType _dataType;
            /// <summary>
            /// Defaults stay in place only until Init overwrites them. A sequence number of -1 is
            /// what CurrentSeqNo returns before Init has run.
            /// </summary>
            AccountType _accountType = AccountType.IMAP;
            string[] _flags;
            private string _messageUid;
            int _currentSeqNo = -1;
            private bool _dataSent;
            /// <summary>
            /// UTF-8 unless the first parse of the source fails, in which case Init switches it to
            /// code page 1250.
            /// </summary>
            Encoding _messageEncoding = Encoding.UTF8;

            DateTime _internalDate = DateTime.Now;

            /// <summary>
            /// Text sources, such as the header string from an IMAP header fetch, are converted to
            /// UTF-8 bytes first, so both constructors parse bytes through Init. Encoding.GetBytes
            /// throws ArgumentNullException on a null string, before Init runs.
            /// </summary>
            public EmailMessageEventArgs(AccountType accoutType, DataType dataType, string messageUid, int currenSeqNo, string messageSource, DateTime internalDate)
            {
                byte[] byteMessageSource = Encoding.UTF8.GetBytes(messageSource);
                Init(accoutType, dataType, messageUid, currenSeqNo, byteMessageSource, internalDate);
            }

            public EmailMessageEventArgs(AccountType accoutType, DataType dataType, string messageUid, int currenSeqNo, byte[] messageSource, DateTime internalDate)
            {
                Init(accoutType, dataType, messageUid, currenSeqNo, messageSource, internalDate);
            }

            /// <summary>
            /// Parsing runs in three stages. First the bytes are parsed as they are. If that
            /// throws, the source is reflowed to short lines and parsed again. If that also fails,
            /// C_Mime parses it under code page 1250. The outer catch means that any failure leaves
            /// Mime and MimeContent unset, but the arguments are still fully built and the raw
            /// bytes are kept.
            /// </summary>
            private void Init(AccountType accoutType, DataType dataType, string messageUid, int currenSeqNo, byte[] messageSource, DateTime internalDate)
            {
                _accountType = accoutType;
                _messageUid = messageUid;
                _dataType = dataType;

                _email = new EmailMessageIncoming();
                _email.MessageSource = messageSource;
                
                _internalDate = internalDate;

                #region ---------------- try mime from messageSource
                try
                {
                    // A null source makes the MemoryStream constructor throw
                    // ArgumentNullException. The outer catch absorbs it, leaving the email with a
                    // null MessageSource.
                    MemoryStream ms = new MemoryStream(messageSource);

                    #region ---------- at first try as is
                    try
                    {
                       _email.Mime = Mail_Message.ParseFromStream(ms);
                    }
                    catch
                    {
                    #endregion

                    #region ------------------ then try windows-1250
                        // The encoding is switched before the retry. As a result, even a
                        // successful reflowed parse leaves the arguments marked as code page 1250,
                        // not UTF-8.
                        _messageEncoding = Encoding.GetEncoding(1250);
                        try
                        {
                           // CorrectMimeSource already falls back to ParseMimeContent internally.
                           // This catch only runs when that internal fallback throws as well, and
                           // then it tries C_Mime once more.
                           CorrectMimeSource(messageSource);
                        }
                        catch
                        {
                            ParseMimeContent(messageSource);
                        }    
                    #endregion
                    }

                    ms.Close();
                    ms.Dispose();
                    ms = null;
                }
                catch
                {
                }
                #endregion

                // Runs after every parse path, including after a swallowed failure. The email
                // therefore ends with UTF-8 when the first parse succeeded, and with code page
                // 1250 otherwise.
                _email.MessageEncoding = _messageEncoding;

                _currentSeqNo = currenSeqNo;
            }

            /// <summary>
            /// Closes the stream it is given and parses a fresh stream over the same bytes with an
            /// explicit encoding. The new stream is returned to the caller, which then owns it.
            /// </summary>
            private MemoryStream CreateMime(byte[] messageSource, MemoryStream ms, Encoding messageEncoding)
            {
                try
                {
                    if (ms != null)
                    {
                        ms.Close();
                    }
                }
                catch
                {
                }

                ms = new MemoryStream(messageSource);
                ms.Position = 0;
                _email.Mime = Mail_Message.ParseFromStream(ms, messageEncoding);


                return ms;
            }

            /// <summary>
            /// ProcessHeaderData checks this before raising OnHeaderData and sets it to true
            /// afterwards, marking that the arguments have gone to subscribers.
            /// </summary>
            public bool DataSent
            {
                get
                {
                    return _dataSent;
                }
                set
                {
                    _dataSent = value;
                }
            }

            public DateTime InternalDate
            {
                get
                {
                    return _internalDate;
                }
                set
                {
                    _internalDate = value;
                }
            }

            /// <summary>
            /// Copies the source and inserts CRLF so that no run of bytes exceeds 80 without a line
            /// break, then parses the copy. For example, a 200-byte first line followed by CRLF
            /// becomes lines of 80, 80 and 40 bytes. The counter resets at each CR of a CRLF, and
            /// the CR and LF then count towards the next line, so later lines are cut after 78
            /// further bytes.
            /// </summary>
            private void CorrectMimeSource(byte[] messageSource)
            {
                MemoryStream msOut = new MemoryStream();
                try
                {
                    try
                    {
                        #region ---- write source to msOut file and set crlf each 80 chars
                        int imax = 80;
                        int idx = 0;
                        for (int i = 0; i < messageSource.Length - 1; i++)
                        {
                            // A CR directly followed by LF marks an existing line end, so the
                            // counter restarts there and lines that are already short are left as
                            // they are.
                            if (messageSource[i] == (byte)13 && messageSource[i + 1] == 10)
                            {
                                idx = 0;
                            }

                            if (idx >= imax)
                            {
                                msOut.WriteByte((byte)13);
                                msOut.WriteByte((byte)10);
                                idx = 0;
                            }

                            msOut.WriteByte((byte)messageSource[i]);
                            idx++;
                        }

                        msOut.Position = 0;
                        _email.Mime = Mail_Message.ParseFromStream(msOut);
                        // On success, MessageSource is replaced by the reflowed bytes.
                        // SourceString then shows the text that was actually parsed, not the
                        // server's original bytes.
                        _email.MessageSource = msOut.ToArray();
                        #endregion
                    }
                    catch
                    {
                        // A parse failure on the reflowed copy goes to C_Mime, which is given the
                        // original bytes, not the reflowed ones.
                        ParseMimeContent(messageSource);
                    }
                }
                finally
                {
                    msOut.Dispose();
                    msOut = null;
                }
            }

            /// <summary>
            /// Last parse attempt. C_Mime gets the source with code page 1250 as its encoding, and
            /// the email takes whatever encoding C_Mime reports.
            /// </summary>
            private void ParseMimeContent(byte[] messageSource)
            {
                _messageEncoding = Encoding.GetEncoding(1250);
                _email.MimeContent = new EasyEmailClassLibrary.C_Mime(messageSource, _messageEncoding);
                _email.MessageEncoding = _email.MimeContent.MessageEncoding;
            }

            public Encoding MessageEncoding
            {
                get
                {
                    return _messageEncoding;
                }
            }

            /// <summary>
            /// Returns the server UID passed to the constructor. When that UID is null or empty, it
            /// falls back to the Message-ID header of the parsed message.
            /// </summary>
            public string MessageUid
            {
                get
                {
                    if (!string.IsNullOrEmpty(_messageUid))
                    {
                        return _messageUid;
                    }

                    return this.Email.Mime.MessageID;
                }
                set
                {
                    _messageUid = value;
                }
            }

            public int CurrentSeqNo
            {
                get
                {
                    return _currentSeqNo;
                }
            }

            public DataType DataType
            {
                get
                {
                    return _dataType;
                }
            }

            /// <summary>
            /// Not set by the constructor. The header path assigns null when the server sent no
            /// usable flags, and the body path assigns the filtered list as an array.
            /// </summary>
            public string[] Flags
            {
                get
                {
                    return _flags;
                }
                set
                {
                    _flags = value;
                }
            }

            public AccountType AccountType
            {
                get
                {
                    return _accountType;
                }
            }

            public EmailMessageIncoming Email
            {
                get
                {
                    return _email;
                }
                set
                {
                    _email = value;
                }
            }

            #region IDisposable Members

            /// <summary>
            /// Exceptions from disposing the email are swallowed, so disposing the arguments never
            /// throws.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    _email.Dispose();
                }
                catch
                {
                }
            }

            #endregion
        }

        /// <summary>
        /// Reduces an IMAP flag string to five booleans. After every Add or Remove, Flags is
        /// rebuilt from ToString, so it always lists the set flags in one fixed order.
        /// </summary>
        public class C_Flags
        {
            private bool _seen;
            private bool _draft;
            private bool _flagged;
            private bool _deleted;
            private bool _answered;
            
            private string[] _flags;

            public C_Flags(string flagsStr)
            {
                Parse(flagsStr);
            }

            public string[] Flags
            {
                get
                {
                    return _flags;
                }
                set
                {
                    _flags = value;
                }
            }
            public bool Seen
            {
                get
                {
                    return _seen;
                }
                set
                {
                    _seen = value;
                }
            }

            public bool Answered
            {
                get
                {
                    return _answered;
                }
                set
                {
                    _answered = value;
                }
            }

            public bool Draft
            {
                get
                {
                    return _draft;
                }
                set
                {
                    _draft = value;
                }
            }

            public bool Deleted
            {
                get
                {
                    return _deleted;
                }
                set
                {
                    _deleted = value;
                }
            }

            public bool Flagged
            {
                get
                {
                    return _flagged;
                }
                set
                {
                    _flagged = value;
                }
            }

            /// <summary>
            /// Clears all five flags before adding, so Parse replaces the state while Add merges
            /// into it.
            /// </summary>
            public void Parse(string flagsStr)
            {
                _seen = false;
                _draft = false;
                _flagged = false;
                _deleted = false;
                _answered = false;
                
                Add(flagsStr);
            }

            public void Add(string flagsStr)
            {
                if (flagsStr != null)
                {
                    flagsStr = flagsStr.ToLower();
                    if (!string.IsNullOrEmpty(flagsStr))
                    {
                        if (flagsStr.Contains("\\unseen"))
                        {
                            _seen = false;
                        }

                        if (flagsStr.Contains("\\seen"))
                        {
                            _seen = true;
                        }

                        if (flagsStr.Contains("\\draft"))
                        {
                            _draft = true;
                        }

                        if (flagsStr.Contains("\\flagged"))
                        {
                            _flagged = true;
                        }

                        if (flagsStr.Contains("\\answered"))
                        {
                            _answered = true;
                        }

                        if (flagsStr.Contains("\\deleted"))
                        {
                            _deleted = true;
                        }  
                    }
                    else
                    {
                        _seen = false;
                    }

                    // Rebuilds the array from ToString. For example, Seen and Answered set give
                    // ["\Seen", "\Answered"], and no flags give an empty array.
                    _flags = this.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                } 
            }

            public void Remove(string flagsStr)
            {
                if (flagsStr != null)
                {
                    flagsStr = flagsStr.ToLower();
                    if (flagsStr.Contains("\\seen"))
                    {
                        _seen = false;
                    }

                    if (flagsStr.Contains("\\draft"))
                    {
                        _draft = false;
                    }

                    if (flagsStr.Contains("\\flagged"))
                    {
                        _flagged = false;
                    }

                    if (flagsStr.Contains("\\answered"))
                    {
                        _answered = false;
                    }

                    if (flagsStr.Contains("\\deleted"))
                    {
                        _deleted = false;
                    }

                    _flags = this.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }

            /// <summary>
            /// The output lists the set flags in the order Seen, Draft, Flagged, Deleted, Answered,
            /// separated by commas, with the trailing comma trimmed. Draft and Deleted set give
            /// "\Draft,\Deleted"; no flags give an empty string.
            /// </summary>
            public override string ToString()
            {
                string str = string.Empty;

                if (this.Seen)
                {
                    str = str + @"\Seen,";
                }

                if (this.Draft)
                {
                    str = str + @"\Draft,";
                }

                if (this.Flagged)
                {
                    str = str + @"\Flagged,";
                }

                if (this.Deleted)
                {
                    str = str + @"\Deleted,";
                }

                if (this.Answered)
                {
                    str = str + @"\Answered,";
                }

                str = str.TrimEnd(new char[] { ',' });
                return str;
            }
        }
        #endregion

        #region Static members
        /// <summary>
        /// Static, so every C_Email instance shares it. The overloads of SendEmail that take no
        /// account use it.
        /// </summary>
        private static C_Account _defaultAccount;

        public static C_Account DefaultAccount
        {
            get
            {
                return C_Email._defaultAccount;
            }
            set
            {
                C_Email._defaultAccount = value;
            }
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// The charset comes from the top-level Content-Type. Only when that header has no charset
        /// is the second entry of AllEntities checked. The result is null when there is no
        /// Content-Type, no charset, an unknown charset name (GetEncoding throws and the exception
        /// is swallowed), or when any other exception occurs, including a null message.
        /// </summary>
        public static Encoding GetMessageEncoding(Mail_Message message)
        {
            Encoding encoding = null;
            try
            {
                #region ------------ Get encoding
                if (message.ContentType != null)
                {
                    if (message.ContentType.Param_Charset != null)
                    {
                        string enc = message.ContentType.Param_Charset.ToLower();
                        try
                        {
                            encoding = Encoding.GetEncoding(enc);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        if (message.AllEntities.Length > 1)
                        {
                            MIME_Entity ent = message.AllEntities[1];
                            if (ent != null && ent.ContentType != null && ent.ContentType.Param_Charset != null)
                            {
                                try
                                {
                                    encoding = Encoding.GetEncoding(ent.ContentType.Param_Charset);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch
            {
            }

            return encoding;
        }

        #endregion

        #region IMAP Delegates
        /// <summary>
        /// OnHeaderData fires once per fetched IMAP header, and OnMessageData once per downloaded
        /// body, for both POP3 and IMAP. OnReadEmailsDoneIMAP fires after a batch of messages has
        /// been fetched for either protocol. OnSendCompleted relays completion of an asynchronous
        /// send.
        /// </summary>
        public event EmailMessageHandler OnHeaderData;
        public event EmailMessageHandler OnMessageData;
        public event EventHandler OnReadEmailsDoneIMAP;
        public event SendCompletedEventHandler OnSendCompleted;
        #endregion

        #region Send Mail

        /// <summary>
        /// Sends through the static default account, so DefaultAccount must be set before this
        /// overload is called.
        /// </summary>
        public Exception SendEmail(string to, string subject, string body, Attachment attachment)
        {
            return SendEmail(_defaultAccount, to, subject, body, attachment);
        }

        /// <summary>
        /// Builds a plain MailMessage from the account address and sends it synchronously. The
        /// catch records the exception and then rethrows it, so a failure reaches the caller as an
        /// exception, and a normal return always yields null.
        /// </summary>
        public static Exception SendEmail(C_Account account, string to, string subject, string body, Attachment attachment)
        {
            Exception err = null;
            try
            {
                MailMessage message = new MailMessage(account.EmailAddress, to, subject, body);
                SmtpClient client = new SmtpClient(account.ServerOutgoing, account.PortOutgoing);

                // Credentials are attached only when the account requires outgoing authentication.
                // PASSWORD_INCOMING reuses the incoming login; every other type uses the outgoing
                // login fields.
                if (account.AuthenticationOutgoing == true)
                {
                    if (account.AutenticationTypeOutgoing == C_Email.AutenticationTypeOutgoing.PASSWORD_INCOMING)
                    {
                        client.Credentials = new NetworkCredential(account.LoginName, account.Password);
                    }
                    else
                    {
                        client.Credentials = new NetworkCredential(account.LoginNameOutgoing, account.PasswordOutgoing);
                    }
                }

                client.EnableSsl = account.UseSslOutgoing;

                if (attachment != null)
                {
                    message.Attachments.Add(attachment);
                }

                client.Send(message);
            }
            catch (Exception ex)
            {
                err = ex;
                throw;
            }

            return err;
        }

        /// <summary>
        /// Sends synchronously through the static default account, using the same error handling as
        /// the account overload.
        /// </summary>
        public Exception SendEmail(MailMessage message)
        {
            return this.SendEmail(_defaultAccount, message, false);
        }

        /// <summary>
        /// Unlike the static overload, this one reports a failure by returning the exception, not
        /// by throwing it; null means the send succeeded or an asynchronous send was started. The
        /// timeout of 60000 ms gives a synchronous send up to 60 seconds.
        /// </summary>
        public Exception SendEmail(C_Account account, MailMessage message, bool asynchronously = false)
        {
            Exception result;
            string password = null;
            try
            {
                SmtpClient smtpClient = new SmtpClient(account.ServerOutgoing, account.PortOutgoing);
                smtpClient.Timeout = 60000;
                smtpClient.UseDefaultCredentials = false;
                if (account.AuthenticationOutgoing)
                {
                    if (account.AutenticationTypeOutgoing == C_Email.AutenticationTypeOutgoing.PASSWORD_INCOMING)
                    {
                        smtpClient.Credentials = new NetworkCredential(account.LoginName, account.Password);
                    }
                    else
                    {
                        // With no stored outgoing password, the user is asked for one in a modal
                        // dialog. If the dialog ends with anything other than OK, password stays
                        // null and the credential is built with a null password.
                        if (account.PasswordOutgoing == null)
                        {
                            FormOutgoingPassword formOutgoingPassword = new FormOutgoingPassword();
                            formOutgoingPassword.labelAccount.Text = account.AccountNameFriendly;
                            formOutgoingPassword.labelLoginName.Text = account.LoginNameOutgoing;
                            if (formOutgoingPassword.ShowDialog() == DialogResult.OK)
                            {
                                password = formOutgoingPassword.textBoxPassword.Text;
                            }
                        }
                        else
                        {
                            password = account.PasswordOutgoing;
                        }
                        smtpClient.Credentials = new NetworkCredential(account.LoginNameOutgoing, password);
                    }
                }
                smtpClient.EnableSsl = account.UseSslOutgoing;
                // Attachment streams are rewound to position 0 before sending. Without this, a
                // stream already read, for example by an earlier send of the same message, would
                // be sent from its end.
                foreach (Attachment attachment in message.Attachments)
                {
                    if (attachment.ContentStream != null)
                    {
                        attachment.ContentStream.Position = 0L;
                    }
                }
                if (asynchronously)
                {
                    // The message is also passed as the user state, so the SendCompleted handler
                    // can find it in e.UserState. In this mode the method returns null at once,
                    // and send errors arrive only in the completion arguments.
                    smtpClient.SendCompleted += new SendCompletedEventHandler(smtpClient_SendCompleted);
                    smtpClient.SendAsync(message, message);
                }
                else
                {
                    smtpClient.Send(message);
                }
                // Reached only when sending did not throw. A password typed into the dialog is
                // therefore stored on the account only after a synchronous send succeeded, or
                // after an asynchronous send was accepted.
                if (password != null)
                {
                    account.PasswordOutgoing = password;
                }
                result = null;
            }
            catch (Exception ex)
            {
                result = ex;
            }
            return result;
        }

        /// <summary>
        /// Passes the SmtpClient as the sender and the completion arguments, including any error,
        /// on to OnSendCompleted subscribers.
        /// </summary>
        void smtpClient_SendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                if (OnSendCompleted != null)
                {
                    OnSendCompleted(sender, e);
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Notify

        /// <summary>
        /// Returns the count from the protocol-specific helper. For IMAP this is the number of
        /// unseen messages in the inbox; for POP3 it is the total number of messages on the server,
        /// since POP3 has no seen flag. Any other account type returns 0.
        /// </summary>
        public int Notify(C_Account account)
        {
            int unseenCount = 0;
            AccountType accountType = account.ServerTypeIncoming;
            switch (accountType)
            {
                case AccountType.POP3:
                    unseenCount = this.NotifyPOP3(account);
                    break;
                case AccountType.IMAP:
                    unseenCount = this.NotifyIMAP4(account);
                    break;
            }
            return unseenCount;
        }

        /// <summary>
        /// Routes by server type to the overload taking host and credentials. Any type other than
        /// POP3 or IMAP returns 0.
        /// </summary>
        public int Notify(AccountType serverType, string host, int port, bool useSSL, string loginName, string password)
        {
            AccountType accountType = serverType;
            if (accountType != AccountType.POP3)
            {
                if (accountType != AccountType.IMAP)
                {
                    return 0;
                }
                return this.NotifyIMAP4(host, port, useSSL, loginName, password);
            }
            else
            {
                return this.NotifyPOP3(host, port, useSSL, loginName, password);
            }
        }

        public int NotifyIMAP4(string host, int port, bool useSSL, string loginName, string password)
        {
            int unseenCount = 0;
            return unseenCount;
        }
        #endregion
        #region Receiving
        #region POP3

        #region POP3 Connection
        /// <summary>
        /// Connection proceeds in order. First the configured port with the configured SSL setting
        /// is tried. If autoConnect is on and that fails, each other port in the fixed list is
        /// tried, first with the configured SSL setting and then, only when SSL is off, with SSL.
        /// Once connected, login attempts follow. The first error recorded is the one thrown if the
        /// account ends up not authenticated. IsConnected, IsAuthenticated and PortIncomingAuto on
        /// the account are updated along the way.
        /// </summary>
        public POP3_Client ConnectClientPOP3(C_Account account, bool autoConnect = true)
        {
            Exception err = null;
            Pop3Connection p3conn = null;

            // Candidate ports, tried in this order. The configured port is skipped because it was
            // already tried before the loop.
            int[] pops = new int[] { 110, 143, 993, 995 };

            account.IsConnected = false;
            account.IsAuthenticated = false;
            account.PortIncomingAuto = account.PortIncoming;
            try
            {
                p3conn = Pop3ClientConnect(account.ServerIncoming, account.PortIncoming, account.UseSslIncoming);
                err = p3conn.Exception;
            }
            catch (Exception ex)
            {
                err = ex;
            }

            // Tracks the port of the latest attempt, so that PortIncomingAuto records the port
            // that actually connected.
            int port = account.PortIncoming;

            if (autoConnect)
            {
                if (!p3conn.Pop3Client.IsConnected)
                {
                    foreach (int p in pops)
                    {
                        port = p;
                        if (p != account.PortIncoming)
                        {
                            try
                            {
                                p3conn = Pop3ClientConnect(account.ServerIncoming, p, account.UseSslIncoming);
                                if (err == null)
                                {
                                    err = p3conn.Exception;
                                }
                            }
                            catch (Exception ex)
                            {
                                if (err == null)
                                {
                                    err = ex;
                                }
                            }

                            if (p3conn.Pop3Client.IsConnected)
                            {
                                break;
                            }

                            // With SSL configured, a port is tried only with SSL. Without it, the
                            // same port is tried a second time with SSL turned on.
                            if (account.UseSslIncoming)
                            {
                                continue;
                            }

                            try
                            {
                                p3conn = Pop3ClientConnect(account.ServerIncoming, p, !account.UseSslIncoming);
                                if (err == null)
                                {
                                    err = p3conn.Exception;
                                }
                            }
                            catch (Exception ex)
                            {
                                if (err == null)
                                {
                                    err = ex;
                                }
                            }

                            if (p3conn.Pop3Client.IsConnected == true)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (p3conn.Pop3Client.IsConnected)
            {
                account.PortIncomingAuto = port;
                // Errors from the connection phase are dropped once a connection exists, so only
                // authentication errors can be thrown from here on.
                err = null;
                err = Pop3ClientAuthenticate(p3conn.Connect(), account.LoginName, account.Password,
                                             account.AuthenticationMethod == AuthenticationMethod.APOP, err);


                // Only with autoConnect, and only while still unauthenticated, four more login
                // variants are tried in turn: plain login, APOP, then login@DomainIncoming without
                // and with APOP. Each attempt goes through Pop3ClientAuthenticate, so the first
                // authentication error is kept.
                if (autoConnect)
                {
                    if (p3conn.Pop3Client.IsConnected && p3conn.Pop3Client.IsAuthenticated == false) // dva fora
                    {
                        err = Pop3ClientAuthenticate(p3conn.Connect(), account.LoginName, account.Password, false, err);
                    }

                    if (p3conn.Pop3Client.IsConnected && p3conn.Pop3Client.IsAuthenticated == false) // dva fora
                    {
                        err = Pop3ClientAuthenticate(p3conn.Connect(), account.LoginName, account.Password, true, err);
                    }

                    if (p3conn.Pop3Client.IsConnected && p3conn.Pop3Client.IsAuthenticated == false) // trik
                    {
                        err = Pop3ClientAuthenticate(p3conn.Connect(), account.LoginName + "@" + account.DomainIncoming, account.Password, false, err);
                    }

                    if (p3conn.Pop3Client.IsConnected && p3conn.Pop3Client.IsAuthenticated == false) // trik
                    {
                        err = Pop3ClientAuthenticate(p3conn.Connect(), account.LoginName + "@" + account.DomainIncoming, account.Password, true, err);
                    }


                    // The account's NotConnectionCounter is reset only on this autoConnect path,
                    // after a login has succeeded.
                    if (p3conn.Pop3Client.IsAuthenticated == true)
                    {
                        account.NotConnectionCounter = 0;
                    }
                }
            }

            // IsAuthenticated is taken from the client only when it is connected; a disconnected
            // client always leaves the account unauthenticated.
            account.IsConnected = p3conn.Pop3Client.IsConnected;
            account.IsAuthenticated = false;
            if (account.IsConnected)
            {
                account.IsAuthenticated = p3conn.Pop3Client.IsAuthenticated;
            }
            

            // A connected but unauthenticated client with no recorded error is returned rather
            // than thrown, so callers must check the account flags as well.
            if (!account.IsAuthenticated && err != null)
            {
                throw err;
            }

            return p3conn.Pop3Client;
        }

        /// <summary>
        /// Creates the connection wrapper and calls its Connect before returning it. Any exception
        /// thrown there goes to the caller, which records it.
        /// </summary>
        static Pop3Connection Pop3ClientConnect(string serverIncoming, int portIncoming, bool useSslIncoming)
        {
            Pop3Connection conn = new Pop3Connection(serverIncoming, portIncoming, useSslIncoming);

            conn.Connect();

            return conn;
        }

        /// <summary>
        /// Keeps the first failure. If the first attempt fails with error A and a later one fails
        /// with error B, A is returned. A successful attempt returns the incoming exception
        /// unchanged.
        /// </summary>
        static Exception Pop3ClientAuthenticate(POP3_Client pop3Client, string loginName, string password, bool tryApop, Exception exception)
        {
            try
            {
                pop3Client.Authenticate(loginName, password, tryApop);
            }
            catch (Exception err)
            {
                if (exception == null)
                {
                    exception = err;
                }
            }

            return exception;
        }
        #endregion

        #region POP3 Get messages
        /// <summary>
        /// Downloads the messages one by one in array order, raising OnMessageData for each, then
        /// raises OnReadEmailsDoneIMAP with the POP3 client as the sender.
        /// </summary>
        public void GetMessagesPOP3(LumiSoft.Net.POP3.Client.POP3_Client pop3Client, int[] messageIds)
        {
            foreach (int messageId in messageIds)
            {
                GetMessagePOP3(pop3Client, messageId);
            }

            if (this.OnReadEmailsDoneIMAP != null)
            {
                this.OnReadEmailsDoneIMAP(pop3Client, new EventArgs());
            }
        }

        public void GetMessagePOP3(LumiSoft.Net.POP3.Client.POP3_Client pop3Client, int messageId)
        {
            LumiSoft.Net.POP3.Client.POP3_ClientMessage message = pop3Client.Messages[messageId];

            ProcessMessagePOP3(message);
        }

        public void GetMessagePOP3(LumiSoft.Net.POP3.Client.POP3_Client pop3Client, string uid)
        {
            LumiSoft.Net.POP3.Client.POP3_ClientMessage message = pop3Client.Messages[uid];

            ProcessMessagePOP3(message);
        }

        /// <summary>
        /// Downloads the full message, normalizes its line breaks with RepairMessageCrLf, and
        /// raises OnMessageData with the repaired bytes. POP3 supplies no internal date, so
        /// DateTime.MinValue is passed. The local parse runs even when there are no subscribers,
        /// and an exception from it propagates before the try block. The event arguments parse the
        /// bytes again on their own.
        /// </summary>
        void ProcessMessagePOP3(LumiSoft.Net.POP3.Client.POP3_ClientMessage message)
        {
            byte[] buffer = message.MessageToByte();
            buffer = EasyEmailClassLibrary.C_Mime.RepairMessageCrLf(buffer, Encoding.UTF8);

            MemoryStream msIn = new MemoryStream(buffer);
            Mail_Message mime = Mail_Message.ParseFromStream(msIn);

            try
            {
                if (this.OnMessageData != null)
                {
                    #region send event
                    EmailMessageEventArgs args = new EmailMessageEventArgs(AccountType.POP3, DataType.Message,
                        message.UID, message.SequenceNumber, buffer, DateTime.MinValue);

                    this.OnMessageData(args);
                    #endregion
                }
            }
            finally
            {
                msIn.Close();
                msIn.Dispose();
                msIn = null;

                mime.Dispose();
                mime = null;

                buffer = null;
            }
        }
        #endregion
        #endregion

        #region IMAP

        #region IMAP Connection
        /// <summary>
        /// Follows the same port fallback as ConnectClientPOP3, but reuses a single IMAP_Client and
        /// records PortIncomingAuto as soon as a port connects. Login uses the plain login name
        /// first, then login@DomainIncoming when autoConnect is on. The first error is thrown only
        /// if the account ends up unauthenticated.
        /// </summary>
        public IMAP_Client ConnectClientIMAP(C_Account account, bool autoConnect = true)
        {
            Exception err = null;
            int[] pops = new int[] { 110, 143, 993, 995 };

            account.IsConnected = false;
            account.IsAuthenticated = false;
            account.PortIncomingAuto = account.PortIncoming;

            IMAP_Client client = new IMAP_Client();
            try
            {
                client.Connect(account.ServerIncoming, account.PortIncoming, account.UseSslIncoming);
            }
            catch (Exception ex)
            {
                err = ex;
            }

            if (autoConnect)
            {
                if (!client.IsConnected)
                {
                    foreach (int p in pops)
                    {
                        if (p != account.PortIncoming)
                        {
                            try
                            {
                                client.Connect(account.ServerIncoming, p, account.UseSslIncoming);
                            }
                            catch (Exception ex)
                            {
                                if (err == null)
                                {
                                    err = ex;
                                }
                            }

                            if (client.IsConnected)
                            {
                                account.PortIncomingAuto = p;
                                break;
                            }

                            if (account.UseSslIncoming)
                            {
                                continue;
                            }

                            try
                            {
                                client.Connect(account.ServerIncoming, p, !account.UseSslIncoming);
                            }
                            catch (Exception ex)
                            {
                                if (err == null)
                                {
                                    err = ex;
                                }
                            }

                            if (client.IsConnected)
                            {
                                account.PortIncomingAuto = p;
                                break;
                            }
                        }
                    }
                }
            }

            if (client.IsConnected)
            {
                err = ImapClientLogin(client, account.LoginName, account.Password, err);

                if (autoConnect)
                {
                    if (client.IsConnected && client.IsAuthenticated == false) // trik
                    {
                        err = ImapClientLogin(client, account.LoginName + "@" + account.DomainIncoming, account.Password, err);
                    }

                    if (client.IsAuthenticated == true)
                    {
                        account.NotConnectionCounter = 0;
                    }
                }
            }

            // IsAuthenticated was set to false at the start, so a client that is not connected
            // leaves it false.
            account.IsConnected = client.IsConnected;
            if (client.IsConnected)
            {
                account.IsAuthenticated = client.IsAuthenticated;
            }

            if (!account.IsAuthenticated && err != null)
            {
                throw err;
            }

            return client;
        }

        /// <summary>
        /// Keeps the first failure, in the same way as Pop3ClientAuthenticate: an error that is
        /// already set is returned even when the new attempt fails differently.
        /// </summary>
        static Exception ImapClientLogin(IMAP_Client imapClient, string loginName, string password, Exception exception)
        {
            try
            {
                imapClient.Login(loginName, password);
            }
            catch (Exception err)
            {
                if (exception == null)
                {
                    exception = err;
                }
            }

            return exception;
        }
        #endregion

        #region IMAP Get Message unseen UID
        /// <summary>
        /// The folder is selected first because SEARCH applies to the currently selected folder.
        /// UNSEEN matches the messages without the \Seen flag.
        /// </summary>
        public int[] GetUnseenIMAP(IMAP_Client imapClient, string folderName)
        {
            imapClient.SelectFolder(folderName);
            int[] unseenUID = imapClient.Search(false, null, "UNSEEN");

            return unseenUID;
        }

        /// <summary>
        /// Same pattern as GetUnseenIMAP, with the ALL criterion matching every message in the
        /// folder.
        /// </summary>
        public int[] GetAllMessagesIMAP(IMAP_Client imapClient, string folderName)
        {
            imapClient.SelectFolder(folderName);
            int[] allUID = imapClient.Search(false, null, "ALL");

            return allUID;
        }

        #endregion

        #region IMAP Upload Message with flags

        /// <summary>
        /// Splits a comma-separated flag string and drops empty entries. For example,
        /// "\Seen,\Flagged" becomes two flags, and an empty string becomes an empty array.
        /// </summary>
        public string UploadMessageIMAP(IMAP_Client imapClient, string folderPath, string flags, DateTime internalDateTime,
                                      System.IO.Stream stream, int count)
        {
            string[] flagsarr = flags.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            return UploadMessageIMAP(imapClient, folderPath, flagsarr, internalDateTime, stream, count);
        }

        /// <summary>
        /// Reads the folder STATUS before the append and returns its UidNext as the predicted UID
        /// of the stored message, or null when no status comes back. The stream is rewound first so
        /// that count bytes are sent from its start.
        /// </summary>
        public string UploadMessageIMAP(IMAP_Client imapClient, string folderPath, string[] flags, DateTime internalDateTime,
                                      System.IO.Stream stream, int count)
        {
            string uid = null;
            stream.Position = 0;

            IMAP_r_u_Status[] status = imapClient.FolderStatus(folderPath);

            imapClient.StoreMessage(folderPath, flags, internalDateTime, stream, count);

            if (status.Length > 0)
            {
                uid = status[0].UidNext.ToString();
            }

            return uid;
        }

        //folder: fullPath
        public string UploadMessage(System.Net.Mail.MailMessage mailMessage, C_Folder folder, string flagsStr, System.DateTime messageDate)
        {
            // Builds the MIME text with C_MimeSource, encodes it with the message's BodyEncoding,
            // appends it to the folder over a new connection, and disconnects. The messageDate
            // argument serves both as the MIME date and as the IMAP internal date.
            string messageUid = null;
            try
            {
                byte[] mess = mailMessage.BodyEncoding.GetBytes(new C_MimeSource(mailMessage, messageDate).MessageMimeString);
                System.IO.MemoryStream ms = new MemoryStream(mess);
                ms.Position = 0;

                IMAP_Client client = ConnectClientIMAP(folder.Account);

                messageUid = UploadMessageIMAP(client, folder.FullPath, flagsStr, messageDate, ms, (int) ms.Length);

                client.Disconnect();
            }
            catch (Exception err)
            {
                throw err;
            }

            return messageUid;
        }
        #endregion

        #region POP3 Delete

        /// <summary>
        /// Marks each UID that the server still lists for deletion, and records every UID in
        /// folder.DeletedMessageUid even when the server no longer has it. POP3 removes marked
        /// messages only when the session ends with QUIT, so all marks are made on one connection
        /// before Disconnect.
        /// </summary>
        public void DeleteMessagesPOP3(C_Folder folder, List<string> uids)
        {
            try
            {
                POP3_Client client = ConnectClientPOP3(folder.Account, true);

                foreach (string uid in uids)
                {
                    if (client.Messages[uid] != null)
                    {
                        client.Messages[uid].MarkForDeletion();
                    }
                    folder.DeletedMessageUid.Add(uid);
                }

                client.Disconnect();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #endregion

        #region IMAP Move Messages

        /// <summary>
        /// Returns without doing anything when the folder has no FullPath. Otherwise it opens a new
        /// connection, moves the messages and disconnects.
        /// </summary>
        public void MoveMessagesIMAP(C_Folder folder, string targetFolderFullPath, string messagesStr, bool uid, bool expunge)
        {
            try
            {
                if (folder.FullPath == null)
                {
                    return;
                }

                IMAP_Client imapClient = ConnectClientIMAP(folder.Account);
                if (imapClient != null)
                {
                    MoveMessagesIMAP(imapClient, folder, targetFolderFullPath, messagesStr, uid, expunge);
                    imapClient.Disconnect();
                }
                else
                {
                    throw new Exception(EasyEmailClient.Properties.Resources.NotConnected);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// The folder comparison ignores case, so moving to the same folder does nothing.
        /// messagesStr uses IMAP sequence-set syntax such as "1:5,8", and the uid argument chooses
        /// whether those numbers are UIDs or sequence numbers. An empty string leaves the set
        /// empty.
        /// </summary>
        public void MoveMessagesIMAP(IMAP_Client imapClient, C_Folder folder, string targetFolderFullPath, string messagesStr, bool uid, bool expunge)
        {
            if (folder.FullPath.ToLower() != targetFolderFullPath.ToLower())
            {
                imapClient.SelectFolder(folder.FullPath);
                IMAP_SequenceSet messages = new IMAP_SequenceSet();
                if (!string.IsNullOrEmpty(messagesStr))
                {
                    messages.Parse(messagesStr);
                }

                imapClient.MoveMessages(uid, messages, targetFolderFullPath, expunge);
            }
        }
        #endregion

        #region IMAP Copy Messages

        /// <summary>
        /// Opens its own connection, copies the messages and disconnects. Errors from connecting or
        /// copying propagate to the caller.
        /// </summary>
        public void CopyMessagesIMAP(C_Folder folder, string targetFolderFullPath, string messagesStr, bool uid, bool expunge)
        {
            try
            {
                IMAP_Client imapClient = ConnectClientIMAP(folder.Account);
                CopyMessagesIMAP(imapClient, folder, targetFolderFullPath, messagesStr, uid, expunge);
                imapClient.Disconnect();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public void CopyMessagesIMAP(IMAP_Client imapClient, C_Folder folder, string targetFolderFullPath, string messagesStr, bool uid, bool expunge)
        {
            if (folder.FullPath.ToLower() != targetFolderFullPath.ToLower())
            {
                imapClient.SelectFolder(folder.FullPath);
                IMAP_SequenceSet messages = new IMAP_SequenceSet();
                if (!string.IsNullOrEmpty(messagesStr))
                {
                    messages.Parse(messagesStr);
                }

                // COPY leaves the source messages in place. EXPUNGE then removes only the messages
                // already flagged \Deleted in the source folder.
                imapClient.CopyMessages(uid, messages, targetFolderFullPath);
                if (expunge)
                {
                    imapClient.Expunge();
                }
            }
        }
        #endregion

        #region IMAP Folder

        #region Create folder

        /// <summary>
        /// Each account-level folder operation opens a connection, performs one command and
        /// disconnects. When a command fails, the connection is not closed before the exception
        /// propagates.
        /// </summary>
        public void CreateFolderIMAP(C_Account account, string fullPath)
        {
            try
            {
                IMAP_Client imapClient = ConnectClientIMAP(account);
                CreateFolderIMAP(imapClient, fullPath);
                imapClient.Disconnect();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public void CreateFolderIMAP(IMAP_Client imapClient, string folderPath)
        {
            imapClient.CreateFolder(folderPath);
        }
        #endregion

        #region Delete folder
        public void DeleteFolderIMAP(C_Account account, string fullPath)
        {
            try
            {
                IMAP_Client imapClient = ConnectClientIMAP(account);
                DeleteFolderIMAP(imapClient, fullPath);
                imapClient.Disconnect();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public void DeleteFolderIMAP(IMAP_Client imapClient, string folderPath)
        {
            imapClient.DeleteFolder(folderPath);
        }
        #endregion

        #region RenameFolder
        public void RenameFolderIMAP(C_Account account, string fullPath, string newName)
        {
            try
            {
                IMAP_Client imapClient = ConnectClientIMAP(account);
                RenameFolderIMAP(imapClient, fullPath, newName);
                imapClient.Disconnect();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// The third argument is passed as the new full path, so callers must give the whole path,
        /// not only the last name.
        /// </summary>
        public void RenameFolderIMAP(IMAP_Client imapClient, string folderPath, string newFullPath)
        {
            imapClient.RenameFolder(folderPath, newFullPath);
        }
        #endregion

        #endregion

        #region IMAP Delete message

        /// <summary>
        /// Adds \Deleted to the messages and expunges when asked to. Each comma-separated item is
        /// then recorded in DeletedMessageUid exactly as written, so for example "12,15" adds "12"
        /// and "15", while a range "3:5" is added as the single string "3:5".
        /// </summary>
        public void DeleteMessageIMAP(C_Folder folder, bool uid, string messagesStr, bool expunge)
        {
            StoreMessageFlagsIMAP(folder, uid, messagesStr,
                IMAP_Flags_SetType.Add, @"\Deleted", expunge);

            string[] str = messagesStr.Split(new char[] { ',', }, StringSplitOptions.None);
            foreach (string s in str) // messageUid list is used to
            {
                folder.DeletedMessageUid.Add(s); // notify readtask not to read existing message
            }
        }

        #endregion

        #region IMAP Change Flags
        /// <summary>
        /// The overload without an expunge argument expunges after setting flags.
        /// </summary>
        public void StoreMessageFlagsIMAP(C_Folder folder, bool uid, string messagesStr, IMAP_Flags_SetType flagsSetType, string flags)
        {
            StoreMessageFlagsIMAP(folder, uid, messagesStr, flagsSetType, flags, true);
        }

        /// <summary>
        /// Connects, and when the client is not authenticated, disconnects and connects once more.
        /// If connecting throws, it tries once more, and a second failure propagates. It then
        /// selects the folder, stores the flags, optionally expunges, and disconnects.
        /// </summary>
        public void StoreMessageFlagsIMAP(C_Folder folder, bool uid, string messagesStr, IMAP_Flags_SetType flagsSetType, string flags, bool expunge)
        {
            try
            {
                IMAP_Client imapClient = null;
                try
                {
                    imapClient = ConnectClientIMAP(folder.Account);
                    if (imapClient.IsAuthenticated == false)
                    {
                        imapClient.Disconnect();

                        imapClient = ConnectClientIMAP(folder.Account);
                    }

                }
                catch
                {
                    imapClient = ConnectClientIMAP(folder.Account);
                }

                imapClient.SelectFolder(folder.FullPath);
                StoreMessageFlagsIMAP(imapClient,  messagesStr, flagsSetType, flags, uid);

                if (expunge)
                {
                    imapClient.Expunge();
                }
                imapClient.Disconnect();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// The overload without a uid argument treats messagesStr as UIDs.
        /// </summary>
        public void StoreMessageFlagsIMAP(IMAP_Client imapClient, string messagesStr, IMAP_Flags_SetType flagsSetType, string flags)
        {
            StoreMessageFlagsIMAP(imapClient, messagesStr, flagsSetType, flags, true);
        }

        /// <summary>
        /// Flags are split on commas without dropping empty entries. "\Seen" becomes one flag, and
        /// "\Seen,\Flagged" becomes two. The set type decides whether they are added, removed or
        /// used as a replacement.
        /// </summary>
        public void StoreMessageFlagsIMAP(IMAP_Client imapClient, string messagesStr, IMAP_Flags_SetType flagsSetType, string flags, bool uid)
        {
            IMAP_SequenceSet messages = new IMAP_SequenceSet();
            if (!string.IsNullOrEmpty(messagesStr))
            {
                messages.Parse(messagesStr);
            }

            string[] flagArr = flags.Split(new char[] { ',' }, StringSplitOptions.None);

            imapClient.StoreMessageFlags(uid, messages, flagsSetType, flagArr);
        }
        #endregion

        #region IMAP Get messages

        /// <summary>
        /// Joins the numbers into a sequence set: [3, 7, 9] becomes "3,7,9". An empty array leaves
        /// the set empty, and the fetch is still issued, whereas GetHeadersIMAP with an empty array
        /// skips the fetch.
        /// </summary>
        public void GetMessagesIMAP(IMAP_Client imapClient, int[] messages, bool uid = false)
        {
            IMAP_SequenceSet messagesToGetSeqSet = new IMAP_SequenceSet();

            string messagesStr = string.Empty;
            foreach (int message in messages)
            {
                messagesStr = messagesStr + message.ToString() + ",";
            }

            messagesStr = messagesStr.TrimEnd(new char[] { ',' });

            if (!string.IsNullOrEmpty(messagesStr))
            {
                messagesToGetSeqSet.Parse(messagesStr);
            }

            GetMessagesIMAP(imapClient, messagesToGetSeqSet, uid);
        }

        public void GetMessagesIMAP(IMAP_Client imapClient, string messagesStr, bool uid = false)
        {
            IMAP_SequenceSet messagesToGetSeqSet = new IMAP_SequenceSet();
            if (!string.IsNullOrEmpty(messagesStr))
            {
                messagesToGetSeqSet.Parse(messagesStr);
            }

            GetMessagesIMAP(imapClient, messagesToGetSeqSet, uid);
        }

        /// <summary>
        /// Requests UID, FLAGS, INTERNALDATE and BODY.PEEK. The peek form does not set \Seen on the
        /// server. The handlers store each part in instance fields, and the Body handler raises
        /// OnMessageData when the body has been stored. After Fetch returns, OnReadEmailsDoneIMAP
        /// is raised, and exceptions thrown by its subscribers are swallowed.
        /// </summary>
        public void GetMessagesIMAP(IMAP_Client imapClient, IMAP_SequenceSet seqSet, bool uid = false)
        {
            try
            {
                _currentMessageSeqNumber = -1;
                // The counter is shared with the header fetch path, which increments it in
                // fetchHandler_NextMessage.
                _nextMessageCount = 0;
                _imapBodyDataItems = new IMAP_Fetch_DataItem[4];
                _imapBodyDataItems[0] = new IMAP_Fetch_DataItem_Uid();
                _imapBodyDataItems[1] = new IMAP_Fetch_DataItem_Flags();
                _imapBodyDataItems[2] = new IMAP_Fetch_DataItem_InternalDate();
                _imapBodyDataItems[3] = new IMAP_Fetch_DataItem_BodyPeek();

                IMAP_Client_FetchHandler handBody = new IMAP_Client_FetchHandler();

                handBody.Rfc822Header += new EventHandler<LumiSoft.Net.EventArgs<string>>(fetchHandler_Rfc822HeaderMessage);
                handBody.Flags += new EventHandler<LumiSoft.Net.EventArgs<string[]>>(fetchHandler_Flags_Message);
                handBody.UID += new EventHandler<LumiSoft.Net.EventArgs<long>>(fetchHandler_UID_Message);
                handBody.InternalDate += new EventHandler<LumiSoft.Net.EventArgs<DateTime>>(fetchHandler_InternalDateMessage);
                handBody.Body += new EventHandler<IMAP_Client_Fetch_Body_EArgs>(fetchHandler_Body);
                handBody.Envelope += new EventHandler<LumiSoft.Net.EventArgs<IMAP_Envelope>>(fetchHandler_EnvelopeMessage);
                handBody.NextMessage += new EventHandler(fetchHandler_NextMessage_Body);

                imapClient.Fetch(uid, seqSet, _imapBodyDataItems, handBody);

                if (this.OnReadEmailsDoneIMAP != null)
                {
                    try
                    {
                        this.OnReadEmailsDoneIMAP(imapClient, new EventArgs());
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Records the sequence number of the message that is starting, so that the body event
        /// reports the right message.
        /// </summary>
        void fetchHandler_NextMessage_Body(object sender, EventArgs e)
        {
            IMAP_Client_FetchHandler h = sender as IMAP_Client_FetchHandler;
            _currentMessageSeqNumber = h.CurrentSeqNo;
        }

        void fetchHandler_Rfc822TextMessage(object sender, LumiSoft.Net.EventArgs<string> e)
        {
        }

        private void fetchHandler_Rfc822HeaderMessage(object sender, LumiSoft.Net.EventArgs<string> e)
        {
        }

        /// <summary>
        /// Kept in _internalDateMessage for the body event. If reading the value throws, the
        /// current time is used instead.
        /// </summary>
        void fetchHandler_InternalDateMessage(object sender, LumiSoft.Net.EventArgs<DateTime> e)
        {
            try
            {
                _internalDateMessage = e.Value;
            }
            catch
            {
                _internalDateMessage = DateTime.Now;
            }
        }

        void fetchHandler_EnvelopeMessage(object sender, LumiSoft.Net.EventArgs<IMAP_Envelope> e)
        {
        }

        void fetchHandler_Rfc822Text(object sender, LumiSoft.Net.EventArgs<string> e)
        {

        }

        /// <summary>
        /// Replaces the body flags with the filtered list for the current message.
        /// </summary>
        private void fetchHandler_Flags_Message(object sender, LumiSoft.Net.EventArgs<string[]> e)
        {
            _flagsIncomingBody = ParseFlags(e);
        }

        /// <summary>
        /// Supplies a MemoryStream for the library to write the body into, and subscribes to
        /// StoringCompleted so the message can be raised once the stream is complete.
        /// </summary>
        void fetchHandler_Body(object sender, IMAP_Client_Fetch_Body_EArgs e)
        {
            try
            {
                IMAP_Client_FetchHandler h = sender as IMAP_Client_FetchHandler;

                MemoryStream ms = new MemoryStream();
                e.Stream = ms;

                _currentHeadSeqNumber = h.CurrentSeqNo;
                e.StoringCompleted += new EventHandler(EmailStoringCompletedIMAP);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the stored body into an array, normalizes line breaks with RepairMessageCrLf, and
        /// raises OnMessageData together with the body UID, sequence number, date and flags held in
        /// the instance fields. Those fields must already hold this message's UID, FLAGS and
        /// INTERNALDATE when the body finishes, so the event depends on those parts arriving before
        /// the body.
        /// </summary>
        void EmailStoringCompletedIMAP(object sender, EventArgs e)
        {
            IMAP_Client_Fetch_Body_EArgs args = sender as IMAP_Client_Fetch_Body_EArgs;
            if (this.OnMessageData != null)
            {
                MemoryStream ms = args.Stream as MemoryStream;
                ms.Position = 0;
                byte[] messageBuffer = new byte[ms.Length];
                ms.Read(messageBuffer, 0, (Int32)ms.Length);

                messageBuffer = EasyEmailClassLibrary.C_Mime.RepairMessageCrLf(messageBuffer, Encoding.UTF8);

                _messageArgs = new EmailMessageEventArgs(AccountType.IMAP, DataType.Message, CreateUid(_currentMessageUID), _currentMessageSeqNumber, messageBuffer, _internalDateMessage);
                _messageArgs.Flags = _flagsIncomingBody.ToArray();

                this.OnMessageData(_messageArgs);

                // The MemoryStream is closed only inside this branch, after the array copy has
                // been made.
                args.Stream.Close();
            }

        }

        public string CreateUid(string currentUid)
        {
            return currentUid;
        }
        #endregion

        #region IMAP Get headers

        #region Get headers message with array message id
        /// <summary>
        /// Builds the set in reverse array order: [3, 7, 9] becomes "9,7,3". An empty array makes
        /// no fetch and raises no event.
        /// </summary>
        public void GetHeadersIMAP(IMAP_Client imapClient, int[] messages)
        {
            IMAP_SequenceSet messagesToGetSeqSet = new IMAP_SequenceSet();
            string messagesStr = string.Empty;
            for (int n = messages.Length - 1; n >= 0; n--)
            {
                messagesStr = messagesStr + messages[n].ToString() + ",";
            }

            messagesStr = messagesStr.TrimEnd(new char[] { ',' });
            if (!string.IsNullOrEmpty(messagesStr))
            {
                messagesToGetSeqSet.Parse(messagesStr);
                GetHeadersIMAP(imapClient, messagesToGetSeqSet);
            }
        }
        #endregion

        #region Get headers message with array message id string
        /// <summary>
        /// Passes the string straight to the sequence set. Unlike the array overload, an empty
        /// string still leads to a fetch and a final ProcessHeaderData call.
        /// </summary>
        public void GetHeadersIMAP(IMAP_Client imapClient, string messagesStr)
        {
            IMAP_SequenceSet messagesToGetSeqSet = new IMAP_SequenceSet();
            if (!string.IsNullOrEmpty(messagesStr))
            {
                messagesToGetSeqSet.Parse(messagesStr);
            }

            GetHeadersIMAP(imapClient, messagesToGetSeqSet);
        }
        #endregion

        /// <summary>
        /// Requests UID, FLAGS, the RFC 822 header and INTERNALDATE. Passing false to Fetch means
        /// the set is read as sequence numbers. Each message's parts are collected in fields, and
        /// fetchHandler_NextMessage raises the previous message's event when a new message starts.
        /// </summary>
        public void GetHeadersIMAP(IMAP_Client imapClient, IMAP_SequenceSet seqSet)
        {
            _currentHeadSeqNumber = -1;
            _imapHeadersDataItems = new IMAP_Fetch_DataItem[4]; // headers
            _imapHeadersDataItems[0] = new IMAP_Fetch_DataItem_Uid();
            _imapHeadersDataItems[1] = new IMAP_Fetch_DataItem_Flags();
            _imapHeadersDataItems[2] = new IMAP_Fetch_DataItem_Rfc822Header();
            _imapHeadersDataItems[3] = new IMAP_Fetch_DataItem_InternalDate();
            IMAP_Client_FetchHandler handHeaders = new IMAP_Client_FetchHandler();
            handHeaders.UID += new EventHandler<LumiSoft.Net.EventArgs<long>>(fetchHandler_UID);
            handHeaders.Flags += new EventHandler<LumiSoft.Net.EventArgs<string[]>>(fetchHandler_Flags);
            handHeaders.Rfc822Header += new EventHandler<LumiSoft.Net.EventArgs<string>>(fetchHandler_Rfc822Header);
            handHeaders.InternalDate += new EventHandler<LumiSoft.Net.EventArgs<System.DateTime>>(fetchHandler_InternalDate);
            handHeaders.NextMessage += new EventHandler(fetchHandler_NextMessage);

            // Clears any UID left over from an earlier fetch, so that the first message cannot
            // report it.
            _currentHeaderUID = null;

            imapClient.Fetch(false, seqSet, _imapHeadersDataItems, handHeaders);

            // last message header must be processed outside
            // event NextMessage is fired only when next mesage header is signaled
            // so we must do this here...
            ProcessHeaderData();
        }

        /// <summary>
        /// Wraps the collected header fields in event arguments. A null or empty flag list becomes
        /// null Flags. OnHeaderData is raised only when there is a subscriber, and DataSent is then
        /// set. Any exception, for example from a null header string in the constructor, is
        /// swallowed, so only this one header event is lost.
        /// </summary>
        void ProcessHeaderData()
        {
            try
            {
                _headerArgs = new EmailMessageEventArgs(AccountType.IMAP, DataType.Header,
                            CreateUid(_currentHeaderUID), _currentHeadSeqNumber, _currentHeader, _internalDate);

                if (_flagsIncomingHeader == null)
                {
                    _headerArgs.Flags = null;
                }
                else if (_flagsIncomingHeader.Count == 0)
                {
                    _headerArgs.Flags = null;
                }
                else
                {
                    _headerArgs.Flags = _flagsIncomingHeader.ToArray();
                }

                if (!_headerArgs.DataSent)
                {
                    if (this.OnHeaderData != null)
                    {
                        this.OnHeaderData(_headerArgs);
                        _headerArgs.DataSent = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the header fetch's date. If reading the value throws, the current time is used
        /// instead.
        /// </summary>
        void fetchHandler_InternalDate(object sender, LumiSoft.Net.EventArgs<System.DateTime> e)
        {
            try
            {
                _internalDate = e.Value;
            }
            catch
            {
                _internalDate = DateTime.Now;
            }
        }

        int _nextMessageCount = 0;

        /// <summary>
        /// Fires when a new message starts. If an earlier message exists, its collected header is
        /// raised first; the new sequence number is then taken and the per-message fields are
        /// cleared. Example with messages 5 and 6: the start of 5 sees -1 and raises nothing; the
        /// start of 6 raises 5; after Fetch returns, GetHeadersIMAP raises 6.
        /// </summary>
        void fetchHandler_NextMessage(object sender, EventArgs e)
        {
            _nextMessageCount++;

            IMAP_Client_FetchHandler h = sender as IMAP_Client_FetchHandler;
            if (_currentHeadSeqNumber >= 0)
            {
                if (this.OnHeaderData != null)
                {
                    ProcessHeaderData();
                }
            }

            _currentHeadSeqNumber = h.CurrentSeqNo;

            _currentHeader = null;
            _currentMessageUID = null;
            _currentHeaderUID = null;
            _flagsIncomingHeader = null;
        }

        /// <summary>
        /// Stores the UID as a decimal string, for example 4021 becomes "4021".
        /// </summary>
        void fetchHandler_UID(object sender, LumiSoft.Net.EventArgs<long> e)
        {
            _currentHeaderUID = e.Value.ToString();
            OnHeaderDataIfAllReceived(sender);
        }

        /// <summary>
        /// Takes both the UID and the handler's current sequence number, so the body event uses the
        /// pair reported together for that message.
        /// </summary>
        void fetchHandler_UID_Message(object sender, LumiSoft.Net.EventArgs<long> e)
        {
            IMAP_Client_FetchHandler h = sender as IMAP_Client_FetchHandler;

            _currentMessageUID = e.Value.ToString();
            _currentMessageSeqNumber = h.CurrentSeqNo;
        }

        /// <summary>
        /// Filters the flags and stores them for the current header. Any exception is rethrown
        /// after the finally block has run.
        /// </summary>
        void fetchHandler_Flags(object sender, LumiSoft.Net.EventArgs<string[]> e)
        {
            try
            {
                _flagsIncomingHeader = ParseFlags(e);
            }
            catch
            {
                throw;
            }
            finally
            {
                OnHeaderDataIfAllReceived(sender);
            }
        }

        /// <summary>
        /// The index moves forward only when a flag is kept, so consecutive removable entries are
        /// all removed. Both prefixes are matched without regard to case. For example, ["\Seen",
        /// "$HasEmbedded", "XAOL-X:1", "\Flagged"] becomes ["\Seen", "\Flagged"].
        /// </summary>
        static List<string> ParseFlags(LumiSoft.Net.EventArgs<string[]> e)
        {
            List<string> flags = new List<string>(e.Value);
            int i = 0;
            while (i < flags.Count)
            {
                if (flags[i].StartsWith("XAOL-", StringComparison.CurrentCultureIgnoreCase)) // AOL could set flags like: XAOL-IMPORTANCE:1
                {
                    flags.RemoveAt(i);
                }
                else if (flags[i].StartsWith("$hasEmbedded", StringComparison.CurrentCultureIgnoreCase))
                {
                    flags.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            return flags;
        }

        void OnHeaderDataIfAllReceived(object sender)
        {
        }

        /// <summary>
        /// Keeps the raw header text until ProcessHeaderData wraps it.
        /// </summary>
        void fetchHandler_Rfc822Header(object sender, LumiSoft.Net.EventArgs<string> e)
        {
            _currentHeader = e.Value;
            OnHeaderDataIfAllReceived(sender);
        }

        #endregion

        #region IMAP flags change
        /// <summary>
        /// Joins the UIDs with commas, for example ["10", "12"] becomes "10,12", and replaces the
        /// full flag set of those messages on a new connection. Because Replace is used, any flag
        /// not listed is cleared.
        /// </summary>
        public int ChangeFlags(C_Account account, C_Folder folder, string[] messageUid, string[] flags)
        {
            int n = 0;

            try
            {
                IMAP_Client imapClient = ConnectClientIMAP(account);

                IMAP_SequenceSet messagesToGetSeqSet = new IMAP_SequenceSet();

                string messagesStr = string.Empty;
                foreach (string message in messageUid)
                {
                    messagesStr = messagesStr + message + ",";
                }

                messagesStr = messagesStr.TrimEnd(new char[] { ',' });

                if (!string.IsNullOrEmpty(messagesStr))
                {
                    messagesToGetSeqSet.Parse(messagesStr);
                }

                imapClient.StoreMessageFlags(true, messagesToGetSeqSet, IMAP_Flags_SetType.Replace, flags);
                imapClient.Disconnect();
            }
            catch
            {
                throw;
            }

            return n;
        }
        #endregion

        #region IMAP Server - Used for notification thread
        /// <summary>
        /// Connects, counts the unseen messages in the folder named "inbox", and disconnects. IMAP
        /// treats the name INBOX without regard to case. A null search result counts as 0, and
        /// connection or search errors propagate.
        /// </summary>
        int NotifyIMAP4(C_Account account)
        {
            int unseenCount = 0;
            try
            {
                IMAP_Client imapClient = ConnectClientIMAP(account);

                int[] unseenUid = GetUnseenIMAP(imapClient, "inbox");
                if (unseenUid != null)
                {
                    unseenCount = unseenUid.Length;
                }

                imapClient.Disconnect();
            }
            catch
            {
                throw;
            }

            return unseenCount;
        }
        #endregion

        #region POP3 Server
        /// <summary>
        /// Counts every message the POP3 server lists, read or not, and disconnects. Connection
        /// errors are rethrown to the caller.
        /// </summary>
        int NotifyPOP3(C_Account account)
        {
            int unseenCount = 0;
            try
            {
                POP3_Client pop3Client = ConnectClientPOP3(account);
                unseenCount = pop3Client.Messages.Count;
                pop3Client.Disconnect();
            }
            catch
            {
                unseenCount = -1;
                throw;
            }

            return unseenCount;
        }

        public int NotifyPOP3(string host, int port, bool useSSL, string loginName, string password)
        {
            int unseenCount = -1;
            return unseenCount;
        }
        #endregion
        #endregion

        #endregion


        #region Helpers
        public static string GetEmailDomain(string emailAddress)
        {
            string domain = string.Empty;
            try
            {
                if (emailAddress != null)
                {
                    int p = emailAddress.IndexOf('@');
                    if (p >= 0)
                    {
                        domain = emailAddress.Substring(p + 1);
                    }
                }
            }
            catch
            {
            }

            return domain;
        }

        public static string[] GetEmailAddresses(string emailAddressesString)
        {
            string[] addrs = null;
            string addrStr = null;
            try
            {
                if (!string.IsNullOrEmpty(emailAddressesString))
                {
                    string[] strArr = emailAddressesString.Split(new char[] { ',', ';', }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        try
                        {
                            MailAddress address = new MailAddress(strArr[i]);
                            addrStr += address.ToString() + ',';
                        }
                        catch
                        {
                        }
                    }

                    addrs = addrStr.Split(new char[] { ',', ';', }, StringSplitOptions.RemoveEmptyEntries);
                    return addrs;
                }
            }
            catch
            {
            }

            return addrs;
        }

        public static string[] GetEmailPureAddresses(string emailAddressesString)
        {
            if (!string.IsNullOrEmpty(emailAddressesString))
            {
                string[] arrayOfString = emailAddressesString.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < arrayOfString.Length; i++)
                {
                    try
                    {
                        MailAddress mailAddress = new MailAddress(arrayOfString[i]);
                        arrayOfString[i] = mailAddress.Address;
                    }
                    catch
                    {
                    }
                }

                return arrayOfString;
            }
            return null;
        }

        #endregion
    }
}
