/*
 * Holds a C_FirebirdLite data-access object and a C_Accounts collection that are passed in
 * together and exposed as settable properties, with no logic of its own.
 */
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    public class C_FilterData
    {
        private C_FirebirdLite _fbLite;
        private C_Accounts _accounts;

        /// <summary>
        /// Both references are stored as given, without null checks.
        /// </summary>
        public C_FilterData(C_FirebirdLite fbLite, C_Accounts accounts)
        {
            _fbLite = fbLite;
            _accounts = accounts;
        }


        public C_FirebirdLite FbLite
        {
            get
            {
                return _fbLite;
            }
            set
            {
                _fbLite = value;
            }
        }
        public C_Accounts Accounts
        {
            get
            {
                return _accounts;
            }
            set
            {
                _accounts = value;
            }
        }

    }
}
