/*
 * Gives the SQLite mail database an EasyMail type: it passes the path straight to the base class
 * and adds no members.
 */
using System.Data.Common;
using C_UsLibPublic.Db;

namespace EasyMail
{
    public class SqliteEasyEmailDb :SqliteMailDb
    {
        #region property

        #endregion property

        #region variable

        #endregion variable

        public SqliteEasyEmailDb(string databasePath)
            : base(databasePath)
        {
        }

        ~SqliteEasyEmailDb()
        {
        }
    }
}
