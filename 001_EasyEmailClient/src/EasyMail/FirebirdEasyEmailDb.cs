/*
 * Extends the Firebird mail database with schema checks that return a text message about a missing
 * table or index instead of throwing.
 */
using System;
using System.Data.Common;
using C_UsLibPublic.Db;

namespace EasyMail
{
    public class FirebirdEasyEmailDb : FirebirdMailDb
    {
        #region variable

        #endregion variable

        public FirebirdEasyEmailDb(string databasePath)
            : base(databasePath)
        {

        }

        ~FirebirdEasyEmailDb()
        {

        }

        /// <summary>
        /// Returns null when the table exists. Otherwise it returns a message that begins with a
        /// line break: "mail" gives "\r\nMAIL not exist!".
        /// </summary>
        public string TableExists(string tableName)
        {
            string initMessage = null;
            tableName = tableName.ToUpper();
            if (!EmailDb.ExistsTable(this, tableName))
                initMessage += "\r\n" + tableName + " not exist!";
            return initMessage;
        }

        /// <summary>
        /// Checks only the fixed index DOMAINS_DOMAIN and returns null or a message in the same way
        /// as TableExists.
        /// </summary>
        public string DomainsIndexExists()
        {
            string initMessage = null;
            if (!EmailDb.ExistsIndex(this, "DOMAINS_DOMAIN"))
                initMessage += "\r\n" + "DOMAINS_DOMAIN not exist!";
            return initMessage;
        }
    }
}
