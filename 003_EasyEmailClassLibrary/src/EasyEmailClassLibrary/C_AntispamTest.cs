using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Tests a message file for spam with SpamAssassin.
    /// </summary>
    public class C_AntispamTest
    {
        #region Enums

        /// <summary>
        /// How messages are tested: None and Trusted test nothing, Local runs only the local rules,
        /// Online also runs the network tests (blocklists, DKIM/SPF lookups...).
        /// </summary>
        public enum AntispamTestModeEnum { None, Local, Online, Trusted }

        /// <summary>
        /// What RunTest returns.
        /// </summary>
        public enum TestResultTypeEnum { SpamResult }

        #endregion

        #region C_AntispamTestResult

        /// <summary>
        /// The verdict SpamAssassin writes into the X-Spam-Status header of the message it returns.
        /// </summary>
        public class C_AntispamTestResult
        {
            private static readonly Regex _statusRegex = new Regex(@"^X-Spam-Status:\s*(\w+),\s*score=(\S+)\s+required=(\S+)\s+tests=(.*?)\s+(?:autolearn|version)=",
                RegexOptions.Multiline | RegexOptions.Singleline);

            internal C_AntispamTestResult(string checkedMessage)
            {
                Match status = _statusRegex.Match(checkedMessage);
                IsSpam = status.Groups[1].Value == "Yes";
                Score = double.Parse(status.Groups[2].Value, CultureInfo.InvariantCulture);
                Required = double.Parse(status.Groups[3].Value, CultureInfo.InvariantCulture);
                Tests = Regex.Replace(status.Groups[4].Value, @"\s", string.Empty);
            }

            /// <summary>Gets whether the score reached the required threshold.</summary>
            public bool IsSpam { get; private set; }

            /// <summary>Gets the message's spam score.</summary>
            public double Score { get; private set; }

            /// <summary>Gets the score from which a message is spam.</summary>
            public double Required { get; private set; }

            /// <summary>Gets the names of the rules that hit, comma separated.</summary>
            public string Tests { get; private set; }
        }

        #endregion

        private string _programPath;

        /// <summary>
        /// Uses the SpamAssassin program at the path; where no file is there (the Windows layout on
        /// another system), the spamassassin on the PATH is used.
        /// </summary>
        public C_AntispamTest(string programPath)
        {
            _programPath = File.Exists(programPath) ? programPath : "spamassassin";
        }

        /// <summary>
        /// Tests the message file. Returns null for the modes that test nothing; a program or parse
        /// failure throws.
        /// </summary>
        public C_AntispamTestResult RunTest(string fileName, AntispamTestModeEnum mode, TestResultTypeEnum resultType)
        {
            if (mode != AntispamTestModeEnum.Local && mode != AntispamTestModeEnum.Online)
            {
                return null;
            }
            // The caller's Windows-style path is given to the program with the system's separators.
            ProcessStartInfo startInfo = new ProcessStartInfo(_programPath, (mode == AntispamTestModeEnum.Local ? "-L " : "") + "\"" + fileName.Replace('\\', Path.DirectorySeparatorChar) + "\"");
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow = true;
            using (Process process = Process.Start(startInfo))
            {
                string checkedMessage = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return new C_AntispamTestResult(checkedMessage);
            }
        }
    }
}
