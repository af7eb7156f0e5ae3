using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Mail;
using System.Xml;
using System.Xml.Linq;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Looks up the mail servers of an address's domain in a Thunderbird-style autoconfig file
    /// (clientConfig/emailProvider/incomingServer|outgoingServer). The file is fetched from the
    /// address in the "EmailAutoconfigUrl" setting followed by the domain.
    /// </summary>
    public class C_EmailAutoconfig
    {
        #region C_EmailServer

        /// <summary>
        /// One incomingServer or outgoingServer entry.
        /// </summary>
        public class C_EmailServer
        {
            /// <summary>Connection security (socketType).</summary>
            public enum TSocketType { Plain, SSL, STARTTLS }

            /// <summary>Authentication method; None stands for "none" and "client-IP-address".</summary>
            public enum TAuthentication { None, Plain, Encrypted, Certificate, OAuth2, Spa, Kerberos, Ntlm }

            internal C_EmailServer(XElement server, MailAddress address)
            {
                ServerType = (string)server.Attribute("type");
                HostName = GetValue(server, "hostname", address);
                Port = (int)server.Element("port");
                SocketType = (TSocketType)Enum.Parse(typeof(TSocketType), GetValue(server, "socketType", address), true);
                UserName = GetValue(server, "username", address);
                switch (GetValue(server, "authentication", address).ToLower())
                {
                    case "password-cleartext":
                    case "plain":
                        Authentication = TAuthentication.Plain;
                        break;
                    case "password-encrypted":
                    case "secure":
                        Authentication = TAuthentication.Encrypted;
                        break;
                    case "tls-client-cert":
                        Authentication = TAuthentication.Certificate;
                        break;
                    case "oauth2":
                        Authentication = TAuthentication.OAuth2;
                        break;
                    case "gssapi":
                        Authentication = TAuthentication.Kerberos;
                        break;
                    case "ntlm":
                        Authentication = TAuthentication.Ntlm;
                        break;
                }
            }

            /// <summary>Gets the server type: "imap", "pop3" or "smtp".</summary>
            public string ServerType { get; private set; }

            /// <summary>Gets the host name.</summary>
            public string HostName { get; private set; }

            /// <summary>Gets the port.</summary>
            public int Port { get; private set; }

            /// <summary>Gets the connection security.</summary>
            public TSocketType SocketType { get; private set; }

            /// <summary>Gets the authentication method.</summary>
            public TAuthentication Authentication { get; private set; }

            /// <summary>Gets the login name.</summary>
            public string UserName { get; private set; }

            /// <summary>
            /// Returns the element's text with the %EMAILADDRESS%, %EMAILLOCALPART% and %EMAILDOMAIN%
            /// placeholders filled in; "" when the element is missing.
            /// </summary>
            private static string GetValue(XElement server, string name, MailAddress address)
            {
                return ((string)server.Element(name) ?? string.Empty).Trim()
                    .Replace("%EMAILADDRESS%", address.Address)
                    .Replace("%EMAILLOCALPART%", address.User)
                    .Replace("%EMAILDOMAIN%", address.Host);
            }
        }

        #endregion

        #region C_EmailSettings

        /// <summary>
        /// The servers found for an address, or the exception that stopped the lookup.
        /// </summary>
        public class C_EmailSettings
        {
            private List<C_EmailServer> _incomingServers = new List<C_EmailServer>();
            private List<C_EmailServer> _outgoingServers = new List<C_EmailServer>();

            /// <summary>Gets the incoming servers in the file's order.</summary>
            public List<C_EmailServer> IncomingServers
            {
                get { return _incomingServers; }
            }

            /// <summary>Gets the outgoing servers in the file's order.</summary>
            public List<C_EmailServer> OutgoingServers
            {
                get { return _outgoingServers; }
            }

            /// <summary>Gets the exception of a failed lookup, or null.</summary>
            public Exception Exception { get; internal set; }
        }

        #endregion

        /// <summary>
        /// Fetches and reads the autoconfig file of the address's domain. Errors (bad address, no
        /// file, bad XML) are returned in Exception.
        /// </summary>
        public C_EmailSettings GetSettings(string email)
        {
            C_EmailSettings settings = new C_EmailSettings();
            try
            {
                MailAddress address = new MailAddress(email);
                XElement provider;
                using (XmlReader reader = XmlReader.Create(ConfigurationManager.AppSettings["EmailAutoconfigUrl"] + address.Host))
                {
                    provider = XDocument.Load(reader).Root.Element("emailProvider");
                }
                foreach (XElement server in provider.Elements("incomingServer"))
                {
                    settings.IncomingServers.Add(new C_EmailServer(server, address));
                }
                foreach (XElement server in provider.Elements("outgoingServer"))
                {
                    settings.OutgoingServers.Add(new C_EmailServer(server, address));
                }
            }
            catch (Exception ex)
            {
                settings.Exception = ex;
            }
            return settings;
        }
    }
}
