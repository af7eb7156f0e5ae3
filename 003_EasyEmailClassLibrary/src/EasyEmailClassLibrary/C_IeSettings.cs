using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace EasyEmailClassLibrary
{
    public class C_IeSettings
    {
        private const int DISABLE_NAVIGATION_SOUNDS = 21;

        // SET_FEATURE Constants goes here: http://msdn.microsoft.com/en-us/library/ms537184%28v=vs.85%29.aspx
        private const int SET_FEATURE_ON_PROCESS = 0x00000002; // only the current process

        [DllImport("urlmon.dll")]
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        static extern int CoInternetSetFeatureEnabled(int FeatureEntry, [MarshalAs(UnmanagedType.U4)] int dwFlags, bool fEnable);

        /// <summary>
        /// <para>It disables or enables the IE SCRIPT Sounds at:  C:\WINDOWS\Media\Windows XP Navegacion *.wav</para>
        /// </summary>
        public static void IENavigationSound(bool enableSound)
        {
            try
            {
                // Set Internet Explorer Scripting Sounds
                CoInternetSetFeatureEnabled(DISABLE_NAVIGATION_SOUNDS, SET_FEATURE_ON_PROCESS, !enableSound);
            }
            catch { }
        }
    }

}
