namespace EasyEmailClient
{
    /// <summary>
    /// stores folder data from server for comparasion with last recieved messages from server
    /// </summary>
    public class C_AccountFolder
    {
        /// <summary>
        /// A value of -1 means no server message count has been stored for this folder yet.
        /// </summary>
        private int _oldMessageCountServer = -1;
        private string _lastMessageUid;

        public int OldMessageCountServer
        {
            get { return _oldMessageCountServer; }
            set { _oldMessageCountServer = value; }
        }

        public string LastMessageUid
        {
            get { return _lastMessageUid; }
            set { _lastMessageUid = value; }
        }
    }
}
