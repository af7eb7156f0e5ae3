/*
 * Holds one settings record taken from a database row. The constructor copies the ID, CATEGORY,
 * PRIORITY, FLAGS, NAME and VALUEFIELD columns into fields, which are exposed through plain
 * get/set properties. No other logic is attached, so the object keeps the row's values as they
 * were at construction.
 */
using System;
using System.Data;

using C_UsLibPublic.Db;

namespace EasyMail
{
    public class C_DbSetting
    {
        #region variable
        private int _ID;

        private string _Category;
        private string _Priority;
        private string _Flags;
        private string _Name;
        private string _ValueField;
        #endregion variable

        #region property
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        public string Prority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        public string Flags
        {
            get { return _Flags; }
            set { _Flags = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string ValueField
        {
            get { return _ValueField; }
            set { _ValueField = value; }
        }


        #endregion property

        #region static property and variable
        #endregion static property and variable

        #region constructor
        /// <summary>
        /// The row must have all six columns under these exact names, or the indexer throws. ID is
        /// unboxed directly, so its stored value must be a boxed int rather than a long or DBNull,
        /// or the cast throws. The text columns go through ToString, so a DBNull value becomes text
        /// instead of null.
        /// </summary>
        public C_DbSetting(DataRow row)
        {
            this.ID = (int)row["ID"];

            this.Category = row["CATEGORY"].ToString();
            this.Prority = row["PRIORITY"].ToString();
            this.Flags = row["FLAGS"].ToString();
            this.Name = row["NAME"].ToString();
            this.ValueField = row["VALUEFIELD"].ToString();
        }
        #endregion constructor

        #region method

        #endregion method

        #region static method
        #endregion static method

	}
}
