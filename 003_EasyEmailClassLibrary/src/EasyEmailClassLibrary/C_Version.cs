using System;
using System.Linq;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Class for working with version strings.
    /// Here we are using version string which is between to digits major.minor and four - 
    /// major(main, use),minor(middle, set),build,revision
    /// </summary>
    public class C_Version
    {
        /// <summary>
        /// Fields that a string does not supply stay 0; "1.4" gives 1.4.0.0.
        /// </summary>
        private int _major;
        private int _minor;
        private int _build;
        private int _revision;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public C_Version()
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="versionStr">String on maximum version(major,minor,build,revision).</param>
        /// <exception cref="ArgumentException">Throws when versionStr has a wrong number of parts.</exception>
        public C_Version(string versionStr)
        {
            // Exceptions from Parse pass straight through, so an invalid string never yields a
            // partly filled object.
            C_Version version = C_Version.Parse(versionStr);

            this._major = version.Major;
            this._minor = version.Minor;
            this._build = version.Build;
            this._revision = version.Revision;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="major">Major version.</param>
        /// <param name="minor">Minor version.</param>
        /// <param name="build">Build version.</param>
        /// <param name="revision">Revision.</param>
        public C_Version(int major,int minor,int build,int revision)
        {
            this._major = major;
            this._minor = minor;
            this._build = build;
            this._revision = revision;
        }

        /// <summary>
        /// Gets or sets major version.
        /// </summary>
        public int Major
        {
            get { return this._major; }
            set { this._major = value; }
        }

        /// <summary>
        /// Gets or sets minor version.
        /// </summary>
        public int Minor
        {
            get { return this._minor; }
            set { this._minor = value; }
        }

        /// <summary>
        /// Gets or sets build version.
        /// </summary>
        public int Build
        {
            get { return this._build; }
            set { this._build = value; }
        }

        /// <summary>
        /// Gets or sets revision.
        /// </summary>
        public int Revision
        {
            get { return this._revision; }
            set { this._revision = value; }
        }

        /// <summary>
        /// Tries to parse specified string. If succeed, value is set and method returns true. Otherwise returns false.
        /// </summary>
        /// <param name="versionStr">Version string. For example : 1.4.0.28</param>
        /// <param name="version">Out parameter. Version object. Never null.</param>
        public static bool TryParse(string versionStr, out C_Version version)
        {
            bool retVal = false;
            // Assigned before any check, so callers always get a non-null object even when false
            // is returned. A null versionStr throws NullReferenceException on Split.
            version = new C_Version();
            string[] arr = versionStr.Split('.');
            // Accepts two to four dot-separated parts; "1" and "1.2.3.4.5" both return false.
            if (arr.Length < 2 || arr.Length > 4)
            {
                return false;
            }

            int ver = 0;
            if (int.TryParse(arr[0], out ver))
            {
                version.Major = ver;
                // Success depends only on major and minor; a bad build or revision sets false
                // afterwards, but the parts that did parse stay filled in.
                if (int.TryParse(arr[1], out ver))
                {
                    version.Minor = ver;
                    retVal = true;
                    if (arr.Length >= 3)
                    {
                        if (int.TryParse(arr[2], out ver))
                        {
                            version.Build = ver;
                        }
                        else
                        {
                            retVal = false;
                        }

                        // Revision is still parsed after a failed build, so "1.2.x.7" returns
                        // false with Revision 7.
                        if (arr.Length == 4)
                        {
                            if (int.TryParse(arr[3], out ver))
                            {
                                version.Revision = ver;
                            }
                            else
                            {
                                retVal = false;
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Parses specified string. If string is wrong format, ArgumentException thrown.
        /// </summary>
        /// <param name="versionStr">Version string. For example : 1.4.0.28</param>
        /// <returns>Returns version object.</returns>
        public static C_Version Parse(string versionStr)
        {
            C_Version version = new C_Version();
            string[] arr = versionStr.Split('.');
            // Only a wrong part count throws ArgumentException. A non-numeric part throws
            // FormatException from int.Parse, and a value outside the int range throws
            // OverflowException.
            if (arr.Length < 2 || arr.Length > 4)
            {
                throw new ArgumentException();
            }

            version.Major = int.Parse(arr[0]);
            version.Minor = int.Parse(arr[1]);
            if (arr.Length >= 3)
            {
                version.Build = int.Parse(arr[2]);
            }

            if (arr.Length == 4)
            {
                version.Revision = int.Parse(arr[3]);
            }

            return version;
        }

        /// <summary>
        /// Converts version object to string.
        /// </summary>
        /// <returns>String with maximum version(major,minor,build,revision) values.</returns>
        public override string ToString()
        {
            return this._major.ToString() + "." + this._minor.ToString() + "." + this._build.ToString() + "." + this._revision.ToString();
        }

        /// <summary>
        /// Converts version object to string. In format parameter character M is major, m is minor version, 
        /// B is build, R is revision. You can use this characters to set which strings are returned.
        /// </summary>
        /// <param name="format">In this value you can specify which values are returned.</param>
        /// <returns>String with version values from specified string.</returns>
        public string ToString(string format)
        {
            if (format != null)
            {
                // Upper-casing means 'm' and 'M' both select minor. Major is always included.
                format = format.ToUpper();
            }
            else
            {
                format = string.Empty;
            }
            string retVal = this._major.ToString();

            if (format.Contains("M"))
            {
                retVal += "." + this._minor.ToString();
            }
            if (format.Contains("B"))
            {
                retVal += "." + this._build.ToString();
            }
            if (format.Contains("R"))
            {
                retVal += "." + this._revision.ToString();
            }

            return retVal;
        }

        /// <summary>
        /// Compares this instance to a specified version and indicates whether this instance is earlier than,
        /// the same as, or later than the specified version.
        /// </summary>
        /// <param name="version">Version which is used as a refference.</param>
        /// <returns>A signed number indicating the relative values of this instance and the version parameter.</returns>
        public int CompareTo(C_Version version)
        {
            // System.Version rejects negative components with ArgumentOutOfRangeException, so
            // negative fields, which the setters allow, make this throw.
            System.Version verObject = new System.Version(this._major, this._minor, this._build, this._revision);

            if (version != null)
            {
                return verObject.CompareTo(new System.Version(version.Major, version.Minor, version.Build, version.Revision));
            }

            // A null argument compares as equal rather than as earlier.
            return 0;
        }


    }
}
