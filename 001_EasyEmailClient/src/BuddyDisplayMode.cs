using System.Windows.Forms;
using System.Net.Sockets;

using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    /// <summary>
    /// Mode of showing welcom window
    /// </summary>
    public enum BuddyDisplayMode
    {
        /// <summary>
        /// Normal window
        /// </summary>
        Normal,
        
        /// <summary>
        /// Window minimized
        /// </summary>
        Minimized,
        
        /// <summary>
        /// Preview of message
        /// </summary>
        Preview,
        
        /// <summary>
        /// Photo mode
        /// </summary>
        BigPhoto
    }
}
