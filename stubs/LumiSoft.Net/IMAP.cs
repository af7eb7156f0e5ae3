// Stand-in for the IMAP part of the LumiSoft.Net mail library (not available): the types and members the
// program calls, handing the protocol work to MailKit's ImapClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.MIME;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace LumiSoft.Net.IMAP
{
    /// <summary>How IMAP_Client.StoreMessageFlags applies the given flags.</summary>
    public enum IMAP_Flags_SetType
    {
        /// <summary>The flags are added.</summary>
        Add,
        /// <summary>The flags are removed.</summary>
        Remove,
        /// <summary>The flags replace all flags of the message.</summary>
        Replace,
    }

    /// <summary>
    /// STATUS reply for one folder.
    /// </summary>
    public class IMAP_r_u_Status
    {
        internal IMAP_r_u_Status(IMailFolder folder)
        {
            MessagesCount = folder.Count;
            RecentCount = folder.Recent;
            UnseenCount = folder.Unread;
            UidNext = folder.UidNext.HasValue ? folder.UidNext.Value.Id : 0;
            FolderUid = folder.UidValidity;
        }

        /// <summary>Number of messages in the folder.</summary>
        public int MessagesCount { get; private set; }

        /// <summary>Number of messages with the \Recent flag.</summary>
        public int RecentCount { get; private set; }

        /// <summary>Number of messages without the \Seen flag.</summary>
        public int UnseenCount { get; private set; }

        /// <summary>UID the next message added to the folder gets.</summary>
        public long UidNext { get; private set; }

        /// <summary>UIDVALIDITY of the folder.</summary>
        public long FolderUid { get; private set; }
    }

    /// <summary>
    /// LIST reply for one folder.
    /// </summary>
    public class IMAP_r_u_List
    {
        internal IMAP_r_u_List(string folderName, char hierarchyDelimiter, string[] folderAttributes)
        {
            FolderName = folderName;
            HierarchyDelimiter = hierarchyDelimiter;
            FolderAttributes = folderAttributes;
        }

        /// <summary>Full folder name, e.g. "INBOX/Work".</summary>
        public string FolderName { get; private set; }

        /// <summary>Separator between the levels of a folder name.</summary>
        public char HierarchyDelimiter { get; private set; }

        /// <summary>Folder attributes as the server names them, e.g. "\HasNoChildren", "\Sent".</summary>
        public string[] FolderAttributes { get; private set; }
    }

    /// <summary>
    /// IMAP sequence set such as "1,4,7:9" or "5:*", of message sequence numbers or UIDs.
    /// </summary>
    public class IMAP_SequenceSet
    {
        private readonly List<long[]> _ranges = new List<long[]>();

        /// <summary>Reads the set from its IMAP text; "*" stands for the largest number in use.</summary>
        public void Parse(string value)
        {
            _ranges.Clear();
            foreach (string part in value.Split(','))
            {
                string[] ends = part.Split(':');
                long start = ParseNumber(ends[0]);
                _ranges.Add(new long[] { start, ends.Length > 1 ? ParseNumber(ends[1]) : start });
            }
        }

        private static long ParseNumber(string text)
        {
            return text.Trim() == "*" ? -1 : long.Parse(text.Trim());
        }

        /// <summary>The numbers of the set, "*" taken as max; with clamp, numbers above max are dropped.</summary>
        private IEnumerable<long> Numbers(long max, bool clamp)
        {
            foreach (long[] range in _ranges)
            {
                long a = range[0] < 0 ? max : range[0];
                long b = range[1] < 0 ? max : range[1];
                long last = clamp ? Math.Min(Math.Max(a, b), max) : Math.Max(a, b);
                for (long n = Math.Min(a, b); n <= last; n++)
                {
                    yield return n;
                }
            }
        }

        internal IList<UniqueId> ToUids(IMailFolder folder)
        {
            long max = folder.UidNext.HasValue ? folder.UidNext.Value.Id - 1 : 0;
            return new UniqueIdSet(Numbers(max, false).Where(n => n > 0).Select(n => new UniqueId((uint)n)));
        }

        internal IList<int> ToIndexes(IMailFolder folder)
        {
            return Numbers(folder.Count, true).Where(n => n > 0).Select(n => (int)n - 1).Distinct().ToList();
        }
    }

    /// <summary>Envelope of a message (no fetch data item of this library asks for it).</summary>
    public class IMAP_Envelope
    {
        internal IMAP_Envelope()
        {
        }
    }

    /// <summary>
    /// One item asked for by IMAP_Client.Fetch; it raises its event on the fetch handler for each message.
    /// </summary>
    public abstract class IMAP_Fetch_DataItem
    {
        internal IMAP_Fetch_DataItem()
        {
        }

        internal abstract MessageSummaryItems Items { get; }

        internal abstract void Raise(IMAP_Client_FetchHandler handler, IMailFolder folder, IMessageSummary message);
    }

    /// <summary>Fetch item UID: raises the handler's UID event.</summary>
    public class IMAP_Fetch_DataItem_Uid : IMAP_Fetch_DataItem
    {
        internal override MessageSummaryItems Items { get { return MessageSummaryItems.UniqueId; } }

        internal override void Raise(IMAP_Client_FetchHandler handler, IMailFolder folder, IMessageSummary message)
        {
            handler.RaiseUid(message.UniqueId.Id);
        }
    }

    /// <summary>Fetch item FLAGS: raises the handler's Flags event with strings like "\Seen".</summary>
    public class IMAP_Fetch_DataItem_Flags : IMAP_Fetch_DataItem
    {
        internal override MessageSummaryItems Items { get { return MessageSummaryItems.Flags; } }

        internal override void Raise(IMAP_Client_FetchHandler handler, IMailFolder folder, IMessageSummary message)
        {
            handler.RaiseFlags(ImapFlags.ToStrings(message.Flags ?? MessageFlags.None, message.Keywords));
        }
    }

    /// <summary>Fetch item INTERNALDATE: raises the handler's InternalDate event (local time).</summary>
    public class IMAP_Fetch_DataItem_InternalDate : IMAP_Fetch_DataItem
    {
        internal override MessageSummaryItems Items { get { return MessageSummaryItems.InternalDate; } }

        internal override void Raise(IMAP_Client_FetchHandler handler, IMailFolder folder, IMessageSummary message)
        {
            handler.RaiseInternalDate(message.InternalDate.HasValue ? message.InternalDate.Value.LocalDateTime : DateTime.MinValue);
        }
    }

    /// <summary>Fetch item RFC822.HEADER: raises the handler's Rfc822Header event with the header text.</summary>
    public class IMAP_Fetch_DataItem_Rfc822Header : IMAP_Fetch_DataItem
    {
        internal override MessageSummaryItems Items { get { return MessageSummaryItems.Headers; } }

        internal override void Raise(IMAP_Client_FetchHandler handler, IMailFolder folder, IMessageSummary message)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                message.Headers.WriteTo(CrlfFormat.Options, ms);
                handler.RaiseRfc822Header(Encoding.UTF8.GetString(ms.ToArray()));
            }
        }
    }

    /// <summary>Fetch item BODY.PEEK[]: the whole message, without setting \Seen; raises the handler's Body event.</summary>
    public class IMAP_Fetch_DataItem_BodyPeek : IMAP_Fetch_DataItem
    {
        internal override MessageSummaryItems Items { get { return MessageSummaryItems.None; } }

        internal override void Raise(IMAP_Client_FetchHandler handler, IMailFolder folder, IMessageSummary message)
        {
            handler.RaiseBody(folder, message.UniqueId);
        }
    }

    /// <summary>Turns IMAP flag strings ("\Seen", "$Label1") into MailKit flags and keywords and back.</summary>
    internal static class ImapFlags
    {
        private static readonly MessageFlags[] _systemFlags = { MessageFlags.Seen, MessageFlags.Answered, MessageFlags.Flagged, MessageFlags.Deleted, MessageFlags.Draft, MessageFlags.Recent };

        internal static MessageFlags Parse(string[] flags, ISet<string> keywords)
        {
            MessageFlags result = MessageFlags.None;
            foreach (string text in flags ?? new string[0])
            {
                string flag = text.Trim();
                MessageFlags systemFlag = _systemFlags.FirstOrDefault(f => string.Equals("\\" + f, flag, StringComparison.OrdinalIgnoreCase));
                if (systemFlag != MessageFlags.None)
                {
                    result |= systemFlag;
                }
                else if (flag.Length > 0)
                {
                    keywords.Add(flag);
                }
            }
            return result;
        }

        internal static string[] ToStrings(MessageFlags flags, IEnumerable<string> keywords)
        {
            return _systemFlags.Where(f => (flags & f) != 0).Select(f => "\\" + f).Concat(keywords ?? new string[0]).ToArray();
        }
    }
}

namespace LumiSoft.Net.IMAP.Client
{
    /// <summary>The folder an IMAP_Client has selected.</summary>
    public class IMAP_Client_SelectedFolder
    {
        internal IMAP_Client_SelectedFolder(string name)
        {
            Name = name;
        }

        /// <summary>Full name of the folder.</summary>
        public string Name { get; private set; }
    }

    /// <summary>
    /// Data of the Body event of a fetch: the subscriber sets Stream, the message is written to it, then
    /// StoringCompleted is raised with these event data as sender.
    /// </summary>
    public class IMAP_Client_Fetch_Body_EArgs : EventArgs
    {
        /// <summary>Stream that receives the message; left null, the message is skipped.</summary>
        public Stream Stream { get; set; }

        /// <summary>Raised once the message has been written to Stream.</summary>
        public event EventHandler StoringCompleted;

        internal void OnStoringCompleted()
        {
            if (StoringCompleted != null)
            {
                StoringCompleted(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Receives the items of an IMAP_Client.Fetch: for each message NextMessage is raised first (CurrentSeqNo
    /// then holds its sequence number), then one event per data item, in the order the items were given.
    /// </summary>
    public class IMAP_Client_FetchHandler
    {
        /// <summary>Header text of the message (RFC822.HEADER).</summary>
        public event EventHandler<EventArgs<string>> Rfc822Header;

        /// <summary>Flags of the message, e.g. "\Seen", "\Flagged" and keywords.</summary>
        public event EventHandler<EventArgs<string[]>> Flags;

        /// <summary>UID of the message.</summary>
        public event EventHandler<EventArgs<long>> UID;

        /// <summary>Date the server received the message.</summary>
        public event EventHandler<EventArgs<DateTime>> InternalDate;

        /// <summary>The whole message; see IMAP_Client_Fetch_Body_EArgs.</summary>
        public event EventHandler<IMAP_Client_Fetch_Body_EArgs> Body;

        /// <summary>Envelope of the message.</summary>
        public event EventHandler<EventArgs<IMAP_Envelope>> Envelope;

        /// <summary>Raised when the data of a new message starts.</summary>
        public event EventHandler NextMessage;

        /// <summary>Sequence number of the message whose data is being reported.</summary>
        public int CurrentSeqNo { get; private set; }

        internal void StartMessage(int seqNo)
        {
            CurrentSeqNo = seqNo;
            if (NextMessage != null)
            {
                NextMessage(this, EventArgs.Empty);
            }
        }

        internal void RaiseUid(long uid)
        {
            Raise(UID, uid);
        }

        internal void RaiseFlags(string[] flags)
        {
            Raise(Flags, flags);
        }

        internal void RaiseInternalDate(DateTime date)
        {
            Raise(InternalDate, date);
        }

        internal void RaiseRfc822Header(string header)
        {
            Raise(Rfc822Header, header);
        }

        internal void RaiseBody(IMailFolder folder, UniqueId uid)
        {
            IMAP_Client_Fetch_Body_EArgs args = new IMAP_Client_Fetch_Body_EArgs();
            if (Body != null)
            {
                Body(this, args);
            }
            if (args.Stream != null)
            {
                using (Stream message = folder.GetStream(uid, string.Empty))
                {
                    message.CopyTo(args.Stream);
                }
                args.OnStoringCompleted();
            }
        }

        private void Raise<T>(EventHandler<EventArgs<T>> handler, T value)
        {
            if (handler != null)
            {
                handler(this, new EventArgs<T>(value));
            }
        }
    }

    /// <summary>
    /// IMAP client: the commands the program uses, carried out by MailKit's ImapClient.
    /// </summary>
    public class IMAP_Client
    {
        private readonly ImapClient _client = new ImapClient();
        private IMailFolder _selected;

        /// <summary>True while connected to a server.</summary>
        public bool IsConnected
        {
            get { return _client.IsConnected; }
        }

        /// <summary>True once logged in.</summary>
        public bool IsAuthenticated
        {
            get { return _client.IsAuthenticated; }
        }

        /// <summary>The selected folder, or null when none is selected.</summary>
        public IMAP_Client_SelectedFolder SelectedFolder
        {
            get { return _selected == null || !_selected.IsOpen ? null : new IMAP_Client_SelectedFolder(_selected.FullName); }
        }

        /// <summary>Connects to the server; with ssl the connection is TLS from the start, otherwise plain.</summary>
        public void Connect(string host, int port, bool ssl)
        {
            _client.Connect(host, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
        }

        /// <summary>Logs in with user name and password.</summary>
        public void Login(string userName, string password)
        {
            _client.Authenticate(userName, password);
        }

        /// <summary>Logs out and closes the connection.</summary>
        public void Disconnect()
        {
            _selected = null;
            _client.Disconnect(true);
        }

        /// <summary>Selects a folder (read-write) for the message commands.</summary>
        public void SelectFolder(string folder)
        {
            IMailFolder imapFolder = GetFolder(folder);
            imapFolder.Open(FolderAccess.ReadWrite);
            _selected = imapFolder;
        }

        /// <summary>
        /// SEARCH in the selected folder with IMAP search criteria such as "UNSEEN" or "ALL"; returns UIDs when
        /// uid is true, else sequence numbers in ascending order.
        /// </summary>
        public int[] Search(bool uid, Encoding charset, string criteria)
        {
            ImapFolder folder = (ImapFolder)_selected;
            IList<UniqueId> uids = folder.Search((charset == null ? "" : "CHARSET " + charset.WebName + " ") + criteria).UniqueIds;
            if (uid)
            {
                return uids.Select(u => (int)u.Id).ToArray();
            }
            return folder.Fetch(uids, new FetchRequest(MessageSummaryItems.UniqueId)).Select(m => m.Index + 1).OrderBy(n => n).ToArray();
        }

        /// <summary>STATUS of a folder: one entry with its counts, UIDNEXT and UIDVALIDITY.</summary>
        public IMAP_r_u_Status[] FolderStatus(string folder)
        {
            IMailFolder imapFolder = GetFolder(folder);
            imapFolder.Status(StatusItems.Count | StatusItems.Recent | StatusItems.Unread | StatusItems.UidNext | StatusItems.UidValidity);
            return new IMAP_r_u_Status[] { new IMAP_r_u_Status(imapFolder) };
        }

        /// <summary>APPEND: stores count bytes of message from stream in folder, with flags and internal date.</summary>
        public void StoreMessage(string folder, string[] flags, DateTime internalDate, Stream message, int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            int n;
            while (read < count && (n = message.Read(data, read, count - read)) > 0)
            {
                read += n;
            }

            HashSet<string> keywords = new HashSet<string>();
            MessageFlags messageFlags = ImapFlags.Parse(flags, keywords);
            using (MimeMessage mime = MimeMessage.Load(new MemoryStream(data, 0, read)))
            {
                GetFolder(folder).Append(new AppendRequest(mime, messageFlags, keywords, internalDate));
            }
        }

        /// <summary>Moves messages of the selected folder: copy, flag \Deleted, and EXPUNGE when expunge is true.</summary>
        public void MoveMessages(bool uid, IMAP_SequenceSet seqSet, string targetFolder, bool expunge)
        {
            CopyMessages(uid, seqSet, targetFolder);
            StoreMessageFlags(uid, seqSet, IMAP_Flags_SetType.Add, new string[] { "\\Deleted" });
            if (expunge)
            {
                Expunge();
            }
        }

        /// <summary>Copies messages of the selected folder to another folder.</summary>
        public void CopyMessages(bool uid, IMAP_SequenceSet seqSet, string targetFolder)
        {
            IMailFolder target = GetFolder(targetFolder);
            if (uid)
            {
                _selected.CopyTo(seqSet.ToUids(_selected), target);
            }
            else
            {
                _selected.CopyTo(seqSet.ToIndexes(_selected), target);
            }
        }

        /// <summary>Removes the messages flagged \Deleted from the selected folder.</summary>
        public void Expunge()
        {
            _selected.Expunge();
        }

        /// <summary>Creates a folder given by its full name.</summary>
        public void CreateFolder(string folder)
        {
            string name;
            GetParent(folder, out name).Create(name, true);
        }

        /// <summary>Deletes a folder given by its full name.</summary>
        public void DeleteFolder(string folder)
        {
            GetFolder(folder).Delete();
        }

        /// <summary>Renames a folder; both names are full names.</summary>
        public void RenameFolder(string folder, string newFolder)
        {
            string name;
            IMailFolder parent = GetParent(newFolder, out name);
            GetFolder(folder).Rename(parent, name);
        }

        /// <summary>STORE: adds, removes or replaces flags ("\Seen", "\Deleted", keywords) of messages of the selected folder.</summary>
        public void StoreMessageFlags(bool uid, IMAP_SequenceSet seqSet, IMAP_Flags_SetType setType, string[] flags)
        {
            HashSet<string> keywords = new HashSet<string>();
            MessageFlags messageFlags = ImapFlags.Parse(flags, keywords);
            StoreAction action = setType == IMAP_Flags_SetType.Add ? StoreAction.Add : setType == IMAP_Flags_SetType.Remove ? StoreAction.Remove : StoreAction.Set;
            StoreFlagsRequest request = new StoreFlagsRequest(action, messageFlags, keywords) { Silent = true };
            if (uid)
            {
                _selected.Store(seqSet.ToUids(_selected), request);
            }
            else
            {
                _selected.Store(seqSet.ToIndexes(_selected), request);
            }
        }

        /// <summary>
        /// FETCH of the given items for the messages of the selected folder; the data are reported through the
        /// handler's events, message by message in ascending order.
        /// </summary>
        public void Fetch(bool uid, IMAP_SequenceSet seqSet, IMAP_Fetch_DataItem[] items, IMAP_Client_FetchHandler handler)
        {
            MessageSummaryItems wanted = MessageSummaryItems.UniqueId;
            foreach (IMAP_Fetch_DataItem item in items)
            {
                wanted |= item.Items;
            }
            FetchRequest request = new FetchRequest(wanted);
            IList<IMessageSummary> messages = uid ? _selected.Fetch(seqSet.ToUids(_selected), request) : _selected.Fetch(seqSet.ToIndexes(_selected), request);
            foreach (IMessageSummary message in messages.OrderBy(m => m.Index))
            {
                handler.StartMessage(message.Index + 1);
                foreach (IMAP_Fetch_DataItem item in items)
                {
                    item.Raise(handler, _selected, message);
                }
            }
        }

        /// <summary>LIST of all folders with the standard attribute names ("\Sent", "\Junk", "\Noselect"...); the callers pass null for the pattern.</summary>
        public IMAP_r_u_List[] GetFolders(string filter)
        {
            return ListFolders(false);
        }

        /// <summary>
        /// The folder list with attributes named as Gmail's XLIST names them ("\Inbox", "\AllMail", "\Spam",
        /// "\Starred"); taken from the server's special-use attributes. The callers pass null for the pattern.
        /// </summary>
        public IMAP_r_u_List[] GetXFolders(string filter)
        {
            return ListFolders(true);
        }

        private IMAP_r_u_List[] ListFolders(bool xlist)
        {
            List<IMAP_r_u_List> result = new List<IMAP_r_u_List>();
            foreach (IMailFolder folder in _client.GetFolders(_client.PersonalNamespaces[0]))
            {
                List<string> attributes = new List<string>();
                foreach (FolderAttributes attribute in Enum.GetValues(typeof(FolderAttributes)))
                {
                    if (attribute != FolderAttributes.None && (folder.Attributes & attribute) == attribute)
                    {
                        attributes.Add("\\" + AttributeName(attribute, xlist));
                    }
                }
                if (xlist && folder.FullName.Equals("INBOX", StringComparison.OrdinalIgnoreCase) && !attributes.Contains("\\Inbox"))
                {
                    attributes.Add("\\Inbox");
                }
                result.Add(new IMAP_r_u_List(folder.FullName, folder.DirectorySeparator, attributes.ToArray()));
            }
            return result.ToArray();
        }

        private static string AttributeName(FolderAttributes attribute, bool xlist)
        {
            switch (attribute)
            {
                case FolderAttributes.NoSelect:
                    return "Noselect";
                case FolderAttributes.NoInferiors:
                    return "Noinferiors";
                case FolderAttributes.All:
                    return xlist ? "AllMail" : "All";
                case FolderAttributes.Junk:
                    return xlist ? "Spam" : "Junk";
                case FolderAttributes.Flagged:
                    return xlist ? "Starred" : "Flagged";
                default:
                    return attribute.ToString();
            }
        }

        private IMailFolder GetFolder(string folder)
        {
            return _client.GetFolder(folder);
        }

        /// <summary>Parent folder of a full name (the namespace root for a top-level name) and the last name part.</summary>
        private IMailFolder GetParent(string fullName, out string name)
        {
            FolderNamespace personal = _client.PersonalNamespaces[0];
            int p = fullName.LastIndexOf(personal.DirectorySeparator);
            name = fullName.Substring(p + 1);
            return p < 0 ? _client.GetFolder(personal) : _client.GetFolder(fullName.Substring(0, p));
        }
    }
}
