/*
 * Keeps the incoming server name, port and SSL flag, and opens a LumiSoft POP3_Client to them on
 * demand. Connect never throws. It creates a new client on each call, stores any connection
 * exception in the Exception property after clearing the previous one, and returns the client
 * either way. Callers must check Exception before using it.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using LumiSoft.Net.POP3.Client;

namespace EasyEmailClient
{
    /// <summary>
    /// The server connection.
    /// </summary>
    
    
    public class Pop3Connection
    {
        #region Fields
        private string _serverIncoming;
        /// <summary>
        /// The constructor always replaces this 110 default with its own argument.
        /// </summary>
        private int _portIncoming = 110;
        private bool _useSslIncoming;
        #endregion

        public Pop3Connection(string serverIncoming, int portIncoming, bool useSslIncoming)
        {
            _serverIncoming = serverIncoming;
            _portIncoming = portIncoming;
            _useSslIncoming = useSslIncoming;
        }

        private POP3_Client _pop3Client;
        /// <summary>
        /// Holds the client from the latest Connect call, or null before the first call.
        /// </summary>
        public POP3_Client Pop3Client
        {
            get
            {
                return (_pop3Client);
            }
        }

        private Exception _exception;
        public POP3_Client Connect()
        {
            _exception = null;
            _pop3Client = new POP3_Client();
            try
            {
                _pop3Client.Connect(_serverIncoming, _portIncoming, _useSslIncoming);
             }
            catch (Exception ex)
            {
                _exception = ex;
            }
            return (_pop3Client);
        }

        #region Properties Implementation

    public Exception Exception
		{
			get{ return _exception; }
            set { _exception = value; }
		}

    public string ServerIncoming
    {
        get { return _serverIncoming; }
        set { _serverIncoming = value; }
    }

    public int PortIncoming
    {
        get { return _portIncoming; }
        set { _portIncoming = value; }
    }

public bool UseSslIncoming
{
  get { return _useSslIncoming; }
  set { _useSslIncoming = value; }
}

#endregion	
    }
}
