// Stand-in for the POP3 client of the LumiSoft.Net mail library (not available): the members the program
// calls, handing the protocol work to MailKit's Pop3Client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailKit.Net.Pop3;
using MailKit.Security;

namespace LumiSoft.Net.POP3.Client
{
    /// <summary>
    /// POP3 client. Messages marked for deletion are deleted by the server when Disconnect ends the session.
    /// </summary>
    public class POP3_Client
    {
        private readonly Pop3Client _client = new Pop3Client();
        private POP3_ClientMessageCollection _messages;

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

        /// <summary>The messages in the mailbox, listed once after login.</summary>
        public POP3_ClientMessageCollection Messages
        {
            get
            {
                if (_messages == null)
                {
                    _messages = new POP3_ClientMessageCollection(_client);
                }
                return _messages;
            }
        }

        /// <summary>Connects to the server; with ssl the connection is TLS from the start, otherwise plain.</summary>
        public void Connect(string host, int port, bool ssl)
        {
            _client.Connect(host, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
        }

        /// <summary>Logs in; APOP is used only when tryApop is true and the server offers it.</summary>
        public void Authenticate(string userName, string password, bool tryApop)
        {
            if (!tryApop)
            {
                _client.Capabilities &= ~Pop3Capabilities.Apop;
            }
            _client.Authenticate(userName, password);
        }

        /// <summary>Ends the session with QUIT, so messages marked for deletion are deleted.</summary>
        public void Disconnect()
        {
            _messages = null;
            _client.Disconnect(true);
        }
    }

    /// <summary>
    /// The messages of a POP3 mailbox, by index (0-based) or by UID.
    /// </summary>
    public class POP3_ClientMessageCollection
    {
        private readonly List<POP3_ClientMessage> _messages = new List<POP3_ClientMessage>();

        internal POP3_ClientMessageCollection(Pop3Client client)
        {
            IList<string> uids = (client.Capabilities & Pop3Capabilities.UIDL) != 0 ? client.GetMessageUids() : null;
            for (int i = 0; i < client.Count; i++)
            {
                _messages.Add(new POP3_ClientMessage(client, i, uids == null ? null : uids[i]));
            }
        }

        /// <summary>Number of messages.</summary>
        public int Count
        {
            get { return _messages.Count; }
        }

        /// <summary>Message at a 0-based index.</summary>
        public POP3_ClientMessage this[int index]
        {
            get { return _messages[index]; }
        }

        /// <summary>Message with the given UID, or null.</summary>
        public POP3_ClientMessage this[string uid]
        {
            get { return _messages.FirstOrDefault(m => m.Uid == uid); }
        }

        /// <summary>Drops the list.</summary>
        public void Dispose()
        {
            _messages.Clear();
        }
    }

    /// <summary>
    /// One message of a POP3 mailbox.
    /// </summary>
    public class POP3_ClientMessage
    {
        private readonly Pop3Client _client;
        private readonly int _index;

        internal POP3_ClientMessage(Pop3Client client, int index, string uid)
        {
            _client = client;
            _index = index;
            Uid = uid;
        }

        internal string Uid { get; private set; }

        /// <summary>UIDL of the message; throws when the server gives no UIDs.</summary>
        public string UID
        {
            get
            {
                if (Uid == null)
                {
                    throw new NotSupportedException("The POP3 server does not support UIDL.");
                }
                return Uid;
            }
        }

        /// <summary>Message number in the session (1-based).</summary>
        public int SequenceNumber
        {
            get { return _index + 1; }
        }

        /// <summary>RETR: the whole message as it is stored on the server.</summary>
        public byte[] MessageToByte()
        {
            using (Stream message = _client.GetStream(_index))
            using (MemoryStream ms = new MemoryStream())
            {
                message.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>DELE: marks the message; the server deletes it when the session ends.</summary>
        public void MarkForDeletion()
        {
            _client.DeleteMessage(_index);
        }
    }
}
