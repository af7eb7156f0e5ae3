using Microsoft.Win32;

namespace EasyEmailClient
{
    /// <summary>
    /// Reads e-mail data that Windows keeps for the user.
    /// </summary>
    public static class C_EasyEmailFun
    {
        /// <summary>
        /// The addresses Windows keeps unread-mail counts for (subkeys of
        /// Software\Microsoft\Windows\CurrentVersion\UnreadMail); empty when there are none.
        /// </summary>
        public static string[] GetUnreadEmailsList()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\UnreadMail"))
            {
                return key == null ? new string[0] : key.GetSubKeyNames();
            }
        }
    }
}
