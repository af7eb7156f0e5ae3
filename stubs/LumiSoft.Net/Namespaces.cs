// Stand-in for the LumiSoft.Net mail library (not available): the shared event argument type, and the
// namespaces the program imports without using anything from them. The mail work is handed to MailKit/MimeKit.
using System;

namespace LumiSoft.Net
{
    /// <summary>
    /// Event data carrying one value, e.g. a message UID, its flags or its header text during an IMAP fetch.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>Creates the event data.</summary>
        public EventArgs(T value)
        {
            Value = value;
        }

        /// <summary>The value the event reports.</summary>
        public T Value { get; private set; }
    }
}

// Namespaces imported by the program with no type used; each holds one internal marker so that `using` compiles.
namespace LumiSoft.Net.IMAP.Server { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.IO { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.Log { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.Mime { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.Mime.vCard { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.POP3 { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.SMTP { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.SMTP.Client { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.Security { internal static class NamespaceMarker { } }
namespace LumiSoft.Net.TCP { internal static class NamespaceMarker { } }
