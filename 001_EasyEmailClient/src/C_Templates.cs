/*
 * Manages the account templates table. It loads rows from the AccountTemplates database table or
 * from an XML file, gives the loaded table an Id key and a required, unique Name column, and
 * returns filtered copies of it. LoadFromWeb starts an asynchronous download to an XML file under
 * the data path, and its completion handler reads that file and replaces the stored rows through
 * SaveTemplates. Each instance creates its database wrapper, download client and file path from
 * C_Data's connection string and data path. A load method must run before FindTemplates, which
 * works on the loaded table.
 */
using System;
using System.IO;
using System.Web;
using System.Net;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data.Sql;
using Microsoft.Win32;
using FirebirdSql.Data.FirebirdClient;
using HtmlEditorClassLibrary;
using LumiSoft.Net;
using LumiSoft.Net.MIME;
using LumiSoft.Net.SMTP.Client;
using LumiSoft.Net.POP3.Client;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using EasyEmailClassLibrary;
using C_UsLibPublic;

namespace EasyEmailClient
{
    public class C_Templates
    {
        private string _templateName = "Templates";
        private DataTable tabTemplates;
        private DataSet dsTemplates = new DataSet("DATASET");
        private EasyEmailClassLibrary.C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);
        private WebClient _webClient = new C_WebClient();
        private string _pathTemplates = C_Data.DataPath + "\\Accounts\\" + "AccountTemplates.XML";

        public C_Templates(string templateName)
        {
            _templateName = templateName;
            // The handler is attached once here and runs each time a LoadFromWeb download ends.
            _webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(_webClient_DownloadFileCompleted);
        }
        public string TemplateName
        {
            set { _templateName = value; }
            get { return _templateName; }
        }
        public DataTable TabTemplates
        {
            set { tabTemplates = value; }
            get { return tabTemplates; }
        }
        public DataSet DsTemplates
        {
            set { dsTemplates = value; }
            get { return dsTemplates; }
        }
        public void LoadFromWeb()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_pathTemplates));
                // The URL comes from the AccountTemplatesUrl app setting. A missing setting, a bad
                // URL or a download already in progress throws here, and the error is swallowed,
                // so nothing happens.
                Uri address = new Uri(System.Configuration.ConfigurationManager.AppSettings["AccountTemplatesUrl"]);
                _webClient.DownloadFileAsync(address, _pathTemplates);
            }
            catch
            {
            }
        }
        void _webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Runs when the download ends whether or not it succeeded; any file at the path is
                // read, with DTDs prohibited and no external resolver. Stored templates are
                // replaced only when the first table has at least one row.
                if (File.Exists(_pathTemplates))
                {
                    DataSet accountTemplates = new DataSet("AccountTemplates");
                    using (XmlReader reader = XmlReader.Create(_pathTemplates, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        accountTemplates.ReadXml(reader);
                    }
                    if (accountTemplates.Tables.Count > 0 && accountTemplates.Tables[0].Rows.Count > 0)
                    {
                        // Renamed to AccountTemplates before saving, whatever name the XML gave
                        // it.
                        accountTemplates.Tables[0].TableName = "AccountTemplates";
                        SaveTemplates(accountTemplates.Tables[0]);
                    }
                }
            }
            catch 
            {
            }
        }
        /// <summary>
        /// Returns the count from SaveDataTable; save errors are rethrown after the connection is
        /// closed.
        /// </summary>
        public int SaveTemplates(DataTable tabTemplates)
        {
            int count = 0;

            try
            {
                try
                {
                    try
                    {
                        // Existing rows are deleted before saving, and a failed delete is ignored.
                        // The delete opens the transaction that the save commits, so a failing
                        // save rolls the delete back too. The connection is closed in the finally
                        // block either way.
                        sqLite.ExecuteNonQuery(sqLite.Connection, "Delete FROM AccountTemplates", 
                            C_FirebirdLite.TransactionMode.Transaction);
                    }
                    catch
                    {
                    }
                    count = sqLite.SaveDataTable(tabTemplates);
                }
                catch
                {
                    throw;
                }
            }
            finally
            {
                sqLite.CloseConnection();
            }
            return count;
        }
        public Exception LoadXmlTemplates(string path)
        {
            Exception err = null;
            try
            {
                dsTemplates = new DataSet();
                using (XmlReader reader = XmlReader.Create(path, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    dsTemplates.ReadXml(reader);
                }
                // Only a file with exactly one table holding at least one row is accepted; any
                // other shape throws.
                if(dsTemplates != null && dsTemplates.Tables.Count == 1)
                {
                    tabTemplates = dsTemplates.Tables[0];
                    if (tabTemplates.Rows.Count == 0)
                    {
                        throw new Exception("File " + path + " is empty or is not accesible.");
                    }
                    SetTableTemplates();
                }
                else
                {
                    throw new Exception("File " + path + " is empty or is not accesible.");
                }
            }
            catch (Exception ex)
            {
                // The error is stored and then rethrown, so the method returns null whenever it
                // returns normally.
                err = ex;
                throw;
            }
            finally
            {
                sqLite.CloseConnection();
            }

            return err;
        }
        public Exception LoadTemplates()
        {
            return LoadTemplates("Select * FROM AccountTemplates ORDER BY Id");
        }
        /// <summary>
        /// Unlike LoadXmlTemplates, this overload returns errors instead of throwing them. The Id
        /// column's auto-increment seed is taken from GetAutoincrementSeed for AccountTemplates.Id;
        /// a query without an Id column throws here, and that error is returned.
        /// </summary>
        public Exception LoadTemplates(string sql)
        {
            Exception err = null;
            
            try
            {
                dsTemplates = new DataSet("DATASET");
                sqLite.Fill(sqLite.Connection, dsTemplates, sql);
                if (dsTemplates != null && dsTemplates.Tables.Count == 1)
                {
                    tabTemplates = dsTemplates.Tables[0];
                    tabTemplates.Columns["Id"].AutoIncrementSeed = sqLite.GetAutoincrementSeed(sqLite.Connection, "AccountTemplates", "Id", 0);
                    SetTableTemplates();
                }
            }
            catch (Exception ex)
            {
                err = ex;
            }
            finally
            {
                sqLite.CloseConnection();
            }
            return err;
        }
        /// <summary>
        /// Names the table after TemplateName and makes sure Id exists and is the primary key. An
        /// empty Id takes the row's 1-based position: with three rows whose third Id is empty, that
        /// row gets 3. Setting the Name constraints throws if the table has no Name column or holds
        /// null or duplicate names.
        /// </summary>
        private void SetTableTemplates()
        {
            tabTemplates.TableName = TemplateName;
           
            if (!tabTemplates.Columns.Contains("Id")) 
            { 
                tabTemplates.Columns.Add("Id", typeof(int));
            }
            int autoSeed = 1;
            foreach (DataRow row in tabTemplates.Rows)
            {
                if (row["Id"] == DBNull.Value)
                {
                    row.BeginEdit();
                    row["Id"] = autoSeed;
                    row.EndEdit();
                }
                autoSeed++;
            }
            C_Data.SetFieldAsPrimaryKey(tabTemplates, "Id", true);
            tabTemplates.Columns["Name"].AllowDBNull = false;
            tabTemplates.Columns["Name"].Unique = true; 
        }
        /// <summary>
        /// Returns a separate table with the same schema holding copies of the matching rows in the
        /// given sort order, so edits to the result do not touch TabTemplates. TabTemplates must be
        /// loaded first.
        /// </summary>
        public DataTable FindTemplates(string filterExpression, string sort)
        {
            DataTable tabTemplatesFind = TabTemplates.Clone();
            tabTemplatesFind.TableName = TemplateName;
            DataRow[] rows = TabTemplates.Select(filterExpression, sort);
            foreach (DataRow row in rows)
            {
                tabTemplatesFind.ImportRow(row);
            }
            return tabTemplatesFind;
        }
    }
}
