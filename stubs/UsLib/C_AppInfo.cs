// Stand-in for C_UsLib.C_AppInfo of the maker's licence library, which is not available here.
// It never activates: every install runs as the unactivated copy (Trial), and the program's own
// edition checks limit it. ExpiredDays counts the days since this install's first run, stored on
// the first call in the user's application data and never replaced; PurchaseUrl is the App.config
// key "PurchaseUrl".
using System;
using System.Configuration;
using System.Globalization;
using System.IO;

namespace C_UsLib
{
    /// <summary>
    /// Licence status of an installed application.
    /// </summary>
    public class C_AppInfo
    {
        /// <summary>
        /// Edition number of an unactivated copy (EasyEmailClient.C_Functions.AppMode.Trial).
        /// </summary>
        private const int AppModeTrial = 1;

        /// <summary>
        /// Licence status values the program reads.
        /// </summary>
        public class TStatValue
        {
            /// <summary>Name of the application the status belongs to.</summary>
            public string ApplicationName { get; private set; }

            /// <summary>Page where a licence can be bought.</summary>
            public string PurchaseUrl { get; private set; }

            /// <summary>Days since the first run of this install.</summary>
            public int ExpiredDays { get; private set; }

            /// <summary>Edition granted; always the unactivated one here.</summary>
            public int AppMode { get; private set; }

            internal TStatValue(string applicationName, string purchaseUrl, int expiredDays, int appMode)
            {
                ApplicationName = applicationName;
                PurchaseUrl = purchaseUrl;
                ExpiredDays = expiredDays;
                AppMode = appMode;
            }
        }

        /// <summary>
        /// Reads the status of the application; the first call of an install stores now as its
        /// first-run date, which then stands: an unreadable or future date counts as expired.
        /// Never returns null.
        /// </summary>
        public static TStatValue GetStatValue(string applicationName)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "C_UsLib", applicationName + ".firstrun");
            DateTime firstRun = DateTime.UtcNow;
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, firstRun.ToString("o", CultureInfo.InvariantCulture));
            }
            else if (!DateTime.TryParse(File.ReadAllText(path), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out firstRun)
                || firstRun.ToUniversalTime() > DateTime.UtcNow)
            {
                firstRun = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
            int expiredDays = (int)(DateTime.UtcNow - firstRun.ToUniversalTime()).TotalDays;
            return new TStatValue(applicationName, ConfigurationManager.AppSettings["PurchaseUrl"], expiredDays, AppModeTrial);
        }
    }
}
