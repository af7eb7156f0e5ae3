/*
 * Keeps the state of one block-wise search over a message query. It holds the query text as given
 * and as currently used, a DataSet for results, the block number, a start flag and a minimum date.
 * The constructor stores the query and date, calls CreateSql to set the block state, and only then
 * creates an empty DataSet named DATASET. BlockSize is shared by every instance.
 */
using EasyEmailClassLibrary;
using System;
using System.Data;
using System.Linq;

namespace EasyEmailClient
{
    /// <summary>
    /// Class created to dynamically store the sql and dataset, and temporary counts of the message display window when sqlite filter and find is applied
    /// </summary>
    public class SearchData
    {
        private string _sql;
        private string _originalSql;
        private DataSet _dataSet;
        private bool _lastBlock;
        /// <summary>
        /// Starts at -1, but the constructor replaces it with the caller's block number through
        /// CreateSql.
        /// </summary>
        private int _blockNumber = -1;
        private bool _startSearch = true;
        private DateTime _minDate = DateTime.MinValue;
        /// <summary>
        /// Static with only a getter, so every search sees the same block size of 3000.
        /// </summary>
        private static int _blockSize = 3000;
        /// <summary>
        /// Each instance builds its own helper from the shared connection string; the SqLite setter
        /// can replace it.
        /// </summary>
        private C_FirebirdLite _sqLite = new C_FirebirdLite(C_Data.ConnectionString);

        public SearchData(string sql, int blockNumber, DateTime minDate)
        {
            _originalSql = sql;
            _sql = sql;
            _blockNumber = blockNumber;
            DateTime now = DateTime.Now;
            _minDate = minDate;
            CreateSql(sql, blockNumber, now);
            _dataSet = new DataSet("DATASET");
        }

        public void CreateSql(string originalSql, int blockNumber, DateTime now)
        {
            // A block number of zero or below marks the start of a search: 0 or -1 sets
            // StartSearch true, while 1 sets it false. The current query is reset to the given
            // text, and LastBlock is set back to true.
            _startSearch = blockNumber <= 0;
            _blockNumber = blockNumber;
            _sql = originalSql;
            _lastBlock = true;
        }

        public C_FirebirdLite SqLite
        {
            set { _sqLite = value; }
            get { return _sqLite; }
        }

        public string OriginalSql
        {
            get { return _originalSql; }
        }

        public bool StartSearch
        {
            get { return _startSearch; }
            set { _startSearch = value; }
        }

        public DateTime MinDate
        {
            get { return _minDate; }
            set { _minDate = value; }
        }

        public bool LastBlock
        {
            get { return _lastBlock; }
            set { _lastBlock = value; }
        }

        public DataSet DataSet
        {
            get { return _dataSet; }
            set { _dataSet=value; }
        }

        public string Sql
        {
            set { _sql = value; }
            get { return _sql; }
        }

        public int BlockNumber
        {
            get { return _blockNumber; }
        }

        public static int BlockSize
        {
            get { return _blockSize; }
        }

        /// <summary>
        /// Gets the min date of the messages in the database from the last ten years.
        /// </summary>
        private void GetMinDate()
        {
            // Only dates after a cutoff ten years before the current local time count. The cutoff
            // goes into the query as yyyy-MM-dd text.
            DateTime dateToCheck = DateTime.Now.AddYears(-10);
            string sql = "Select Min(DateField) from T_MESSAGES Where DateField > '" + dateToCheck.ToString("yyyy-MM-dd") + "'";
            object val = _sqLite.ExecuteScalar(_sqLite.Connection, sql, C_FirebirdLite.TransactionMode.NoTransaction);
            // A null result leaves MinDate at DateTime.MinValue. So does a DBNull result, whose
            // text is empty and fails to parse.
            if (val != null)
            {
                try
                {
                    _minDate = DateTime.Parse(val.ToString());
                }
                catch
                {
                    _minDate = DateTime.MinValue;
                }
            }
            else _minDate = DateTime.MinValue;
        }



    }
}
