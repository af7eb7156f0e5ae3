using System;
using System.Threading;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Start of the program and holder of its two long-lived windows.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main window (buddies sidebar).
        /// </summary>
        public static FormBuddies FormBuddies;

        /// <summary>
        /// The settings dialog; it owns accounts and stored settings for the whole session.
        /// </summary>
        public static FormSettings FormSettings;

        /// <summary>
        /// Set when the program must start again after it ends (after a database restore).
        /// </summary>
        public static bool RestartRequired;

        /// <summary>
        /// Creates the settings (database, accounts) first, then the main window, which needs them.
        /// </summary>
        public static void CreateForms()
        {
            FormSettings = new FormSettings();
            FormBuddies = new FormBuddies();
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += Application_ThreadException;
            CreateForms();
            Application.Run(FormBuddies);
            if (RestartRequired)
            {
                Application.Restart();
            }
        }

        /// <summary>
        /// Shows an error that no handler caught and lets the program go on (Mono would end it).
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            C_Exception.ShowException(e.Exception);
        }
    }
}
