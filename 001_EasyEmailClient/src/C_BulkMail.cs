/*
 * Turns a bulk-mail job file into one OnMessage event per recipient row, then archives the file.
 * Setting FilePath parses delimited text or XML into HEAD and ROW tables. It keeps the first HEAD
 * row as defaults and prepares an empty copy of the schema for failed rows. RunAll then rebuilds
 * _messageEventArgs for each ROW from the defaults plus that row, and raises OnMessage. Rows whose
 * handler set an Exception are copied into the failure set with their message. That set is written
 * as a report under a Report subfolder, and the job file is moved into an Archive subfolder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace EasyEmailClient
{
    public class C_BulkMail
    {
        /// <summary>
        /// Handlers receive the args object for the current row and answer through it: setting
        /// Exception records the row as failed, and setting Cancel stops RunAll.
        /// </summary>
        public delegate void OnMessageDelegate(object sender, C_MessageEventArgs args);
        public event OnMessageDelegate OnMessage;
        /// <summary>
        /// The text loader creates tables with these names, and every later lookup uses them, so an
        /// XML job file must use the same names for its defaults and recipient rows to be found.
        /// </summary>
        private string _headTableName = "HEAD";
        private string _rowTableName = "ROW";

        /// <summary>
        /// Each text line is split on this whole string, so a multi-character separator such as
        /// "||" works as well as a single character.
        /// </summary>
        private string _fieldSeparator = ";";

        /// <summary>
        /// This is the starting Preview value for each message; a PreviewMessage cell in the HEAD
        /// row or a recipient row can override it.
        /// </summary>
        private bool _previewMessage = true;

        /// <summary>
        /// The fields are stored before FilePath is assigned because the setter parses the file at
        /// once, using _fieldSeparator, and reads _previewMessage through ClearData.
        /// </summary>
        public C_BulkMail(string path, string fieldSeparator, bool previewMessage)
        {
            _previewMessage = previewMessage;
            _fieldSeparator = fieldSeparator;
            FilePath = path;
        }
        private string _filePath;
        private DataSet _dataSet;
        /// <summary>
        /// This is a copy of _dataSet's schema (DataSet.Clone copies no rows). It collects the HEAD
        /// row and every failed ROW plus an ErrorMessage column, and RunAll writes it as the
        /// report.
        /// </summary>
        private DataSet _dsExeptions;
        /// <summary>
        /// Holds the first HEAD row, or null when there is none; ApplyRow applies it before each
        /// recipient row so its values act as defaults.
        /// </summary>
        private DataRow _rowHead;
        /// <summary>
        /// When false, RunAll stops after the first row whose OnMessage handler returns without
        /// throwing.
        /// </summary>
        private bool _bulkEmailsEnabled;

        /// <summary>
        /// ClearData replaces this with a new object for every row, so Cancel, Exception and Body
        /// text never carry over from one row to the next.
        /// </summary>
        private C_MessageEventArgs _messageEventArgs;

        public bool BulkEmailsEnabled
        {
            get { return _bulkEmailsEnabled; }
            set { _bulkEmailsEnabled = value; }
        }
        public string FilePath
        {
            get { return _filePath; }
            // Assigning a path reloads everything: the old DataSet is discarded, the file is read
            // at once, and the defaults and failure copy are rebuilt. Files ending in .csv or
            // .txt, in any case, are parsed as text, and every other extension goes to
            // DataSet.ReadXml.
            set
            {
                _filePath = value;
                string ext = Path.GetExtension(_filePath).ToLower();

                _dataSet = new DataSet("DATASET");
                bool readXML = true;
                if (ext == ".csv" || ext == ".txt")
                {
                    readXML = false;

                    DataTable tabHead = CreateTable(_headTableName);
                    _dataSet.Tables.Add(tabHead);

                    DataTable tabRow = CreateTable(_rowTableName);
                    _dataSet.Tables.Add(tabRow);

                    string[] lines = null;
                    // The read is retried once after a two-second pause; a second failure is not
                    // caught here, so it propagates out of the setter and therefore out of the
                    // constructor.
                    try
                    {
                        lines = File.ReadAllLines(_filePath);
                    }
                    catch
                    {
                        System.Threading.Thread.Sleep(2000);
                        lines = File.ReadAllLines(_filePath);

                    }

                    string[] fieldsNames = null;
                    if (lines != null)
                    {
                        // A header line is only looked for when the file has at least two lines; a
                        // single-line file becomes one recipient row.
                        if (lines.Length > 1)
                        {
                            fieldsNames = lines[0].Split(new string[] { _fieldSeparator }, StringSplitOptions.None);
                            for (int i = 0; i < fieldsNames.Length; i++)
                            {
                                if (fieldsNames[i] != null) {
                                    // Header names lose surrounding quotes, spaces and a
                                    // byte-order mark, so a quoted name, or the first name after a
                                    // UTF-8 BOM, still matches a column.
                                    fieldsNames[i] = fieldsNames[i].Trim(new char[] { '"', ' ', '\uFEFF' });
                                }
                            }

                            // A first line with one column that is not "To" is treated as data,
                            // not a header. With the names discarded, every line, the first
                            // included, fills only To from its first field. For example, lines "A"
                            // and "B" give two recipient rows with To set to A and B.
                            if (fieldsNames.Length == 1 && fieldsNames[0].ToLower().CompareTo("to") != 0)
                            {
                                fieldsNames = null;
                            }
                        }
                    }

                    // Every line, the header included, passes through this loop. A header
                    // containing a To name is dropped below because its To cell reads "to". A
                    // header without one has a null To cell and is added as a row like any other.
                    foreach (string s in lines)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            string[] fields = s.Split(new string[] { _fieldSeparator }, StringSplitOptions.None);
                            for (int i = 0; i < fields.Length; i++)
                            {
                                if (fields[i] != null)
                                {
                                    // Values lose quotes and the BOM but, unlike header names,
                                    // keep their surrounding spaces.
                                    fields[i] = fields[i].Trim(new char[] { '"', '\uFEFF' });
                                }
                            }
                            DataRow row = tabRow.NewRow();
                            if (fieldsNames != null)
                            {
                                for (int i = 0; i < fieldsNames.Length; i++)
                                {
                                    string fldName = fieldsNames[i];
                                    // Header names that match no column from CreateTable are
                                    // ignored, and a line with fewer fields than the header leaves
                                    // the later columns null.
                                    if (tabRow.Columns.Contains(fldName) && fields.Length > i)
                                    {
                                        row[fieldsNames[i]] = fields[i];
                                    }
                                }
                            }
                            else
                            {
                                if (fields.Length > 0)
                                {
                                    row["To"] = fields[0];
                                }
                            }
                            string fieldTo = Global_Fun.GetFieldValueString(row, "To");
                            if (!string.IsNullOrEmpty(fieldTo))
                            {
                                fieldTo = fieldTo.ToLower();
                            }
                            // The To value decides where the line goes. "head", in any case, makes
                            // it a defaults row in HEAD with To cleared. "to" marks the header
                            // line and drops it. Anything else, null included, makes a recipient
                            // row.
                            if (fieldTo != null && fieldTo.CompareTo("head") == 0)
                            {
                                DataRow rowHead = tabHead.NewRow();
                                rowHead.BeginEdit();
                                // Copying ItemArray works because both tables come from
                                // CreateTable with the same columns in the same order.
                                rowHead.ItemArray = row.ItemArray;
                                rowHead["To"] = null;
                                rowHead.EndEdit();
                                tabHead.Rows.Add(rowHead);
                            }
                            else if (fieldTo == null || fieldTo.CompareTo("to") != 0)
                            {
                                tabRow.Rows.Add(row);
                            }
                        }
                    }
                }

                try
                {
                    if (readXML)
                    {
                        try
                        {
                            _dataSet.ReadXml(_filePath);
                        }
                        catch
                        {
                            System.Threading.Thread.Sleep(2000);
                            _dataSet.ReadXml(_filePath);
                        }
                    }
                    // The clone is taken after loading, so the failure copy has the same tables
                    // and columns as the source, whether they came from CreateTable or from the
                    // XML.
                    _dsExeptions = _dataSet.Clone();
                    if (_dataSet.Tables.Contains(_headTableName) && _dataSet.Tables[_headTableName].Rows.Count > 0)
                    {
                        // Only the first HEAD row is used; any further HEAD rows stay in the
                        // DataSet but are never applied.
                        _rowHead = _dataSet.Tables[_headTableName].Rows[0];
                        // ClearData must run first because ApplyDataRow writes into
                        // _messageEventArgs; this also gives MoveToArchive an ArchivePath before
                        // any recipient row is applied.
                        ClearData();
                        ApplyDataRow(_rowHead);
                        // The head row's values are added to the failure copy, so the report also
                        // carries the defaults.
                        _dsExeptions.Tables[_headTableName].Rows.Add(_rowHead.ItemArray);
                    }
                    // ErrorMessage is added after the cloned columns, so a failed row's ItemArray
                    // still lines up with the leading columns when RunAll copies it in.
                    if (_dsExeptions.Tables.Contains(_rowTableName) && !_dsExeptions.Tables[_rowTableName].Columns.Contains("ErrorMessage"))
                    {
                        _dsExeptions.Tables[_rowTableName].Columns.Add("ErrorMessage");
                    }
                    foreach (DataTable item in _dsExeptions.Tables)
                    {
                        foreach (DataColumn col in item.Columns)
                        {
                            // Attribute mapping makes WriteXml write each row as one element, with
                            // its values as attributes.
                            col.ColumnMapping = MappingType.Attribute;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures from the XML retry and from the steps above are shown here instead
                    // of leaving the setter; the DataSet then holds whatever was loaded before the
                    // failure.
                    C_Exception.ShowException(ex);
                }
            }
        }

        /// <summary>
        /// This is the fixed column set for text job files: eight message fields, then ImportBody,
        /// PreviewMessage and ShowError, which ApplyDataRow also reads.
        /// </summary>
        private static DataTable CreateTable(string tableName)
        {
            DataTable tab = new DataTable(tableName);

            tab.Columns.Add("From");
            tab.Columns.Add("To");
            tab.Columns.Add("Cc");
            tab.Columns.Add("Bcc");
            tab.Columns.Add("Subject");
            tab.Columns.Add("Body");
            tab.Columns.Add("Attachments");
            tab.Columns.Add("TemplateName");

            tab.Columns.Add("ImportBody");
            tab.Columns.Add("PreviewMessage");
            tab.Columns.Add("ShowError");

            return tab;
        }

        /// <summary>
        /// The order matters: a fresh args object first, then the HEAD defaults, then the row. Each
        /// non-empty row value overrides the default, and empty cells keep it. Body is the
        /// exception: both contribute, in the order head ImportBody text, head Body, row ImportBody
        /// text, row Body.
        /// </summary>
        public void ApplyRow(DataRow row)
        {
            ClearData();
            ApplyDataRow(_rowHead);
            ApplyDataRow(row);
        }
        private void ClearData()
        {
            _messageEventArgs = new C_MessageEventArgs(this, FilePath);
            _messageEventArgs.Preview = _previewMessage;
        }

        /// <summary>
        /// A null row, such as a missing HEAD row, is ignored. Only non-empty cells change the
        /// args; Body is appended to, and every other field is replaced.
        /// </summary>
        private void ApplyDataRow(DataRow row)
        {
            if (row != null)
            {
                string pm = Global_Fun.GetFieldValueString(row, "PreviewMessage");
                if (!string.IsNullOrEmpty(pm))
                {
                    // Any non-empty value other than "false", in any case, turns the flag on, so
                    // "0" or "no" still mean true; ShowError below follows the same rule.
                    _messageEventArgs.Preview = pm.ToLower() != bool.FalseString.ToLower();
                }

                string sheow = Global_Fun.GetFieldValueString(row, "ShowError");
                if (!string.IsNullOrEmpty(sheow))
                {
                    _messageEventArgs.ShowError = sheow.ToLower() != bool.FalseString.ToLower();
                }
                string valFrom = Global_Fun.GetFieldValueString(row, "From");
                string valTo = Global_Fun.GetFieldValueString(row, "To");
                string valCc = Global_Fun.GetFieldValueString(row, "Cc");
                string valBcc = Global_Fun.GetFieldValueString(row, "Bcc");
                string valSubject = Global_Fun.GetFieldValueString(row, "Subject");
                string valTemplateName = Global_Fun.GetFieldValueString(row, "TemplateName");

                if (!string.IsNullOrEmpty(valFrom))
                {
                    _messageEventArgs.From = valFrom;
                }
                if (!string.IsNullOrEmpty(valTo))
                {
                    _messageEventArgs.To = valTo;
                }
                if (!string.IsNullOrEmpty(valCc))
                {
                    _messageEventArgs.Cc = valCc;
                }
                if (!string.IsNullOrEmpty(valBcc))
                {
                    _messageEventArgs.Bcc = valBcc;
                }
                if (!string.IsNullOrEmpty(valSubject))
                {
                    _messageEventArgs.Subject = valSubject;
                }
                if (!string.IsNullOrEmpty(valTemplateName))
                {
                    _messageEventArgs.TemplateName = valTemplateName;
                }

                // ImportBody names a file whose text is appended to the body; a read failure is
                // shown but the message still goes ahead.
                string valImportBody = Global_Fun.GetFieldValueString(row, "ImportBody");
                if (!string.IsNullOrEmpty(valImportBody))
                {
                    try
                    {
                        string txt = File.ReadAllText(valImportBody);
                        if (!string.IsNullOrEmpty(txt))
                        {
                            _messageEventArgs.Body += txt;
                        }
                    }
                    catch (Exception ex)
                    {
                        C_Exception.ShowException(ex);
                    }
                }

                string valBody = Global_Fun.GetFieldValueString(row, "Body");
                if (!string.IsNullOrEmpty(valBody))
                {
                    _messageEventArgs.Body += valBody;
                }

                string valAttachments = Global_Fun.GetFieldValueString(row, "Attachments");
                if (!string.IsNullOrEmpty(valAttachments))
                {
                    // Splits on commas and semicolons and drops empty pieces, so "a.pdf;;b.pdf"
                    // gives two entries. A row's list replaces the head list rather than adding to
                    // it.
                    _messageEventArgs.Attachments = valAttachments.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
        }

        public DataSet DataSet
        {
            get { return _dataSet; }
            set { _dataSet = value; }
        }

        /// <summary>
        /// Does nothing unless a ROW table exists. Without an OnMessage handler, every row is still
        /// applied, but nothing is raised, recorded or stopped.
        /// </summary>
        public void RunAll()
        {
            if (_dataSet != null && _dataSet.Tables.Contains(_rowTableName))
            {
                int count = _dataSet.Tables[_rowTableName].Rows.Count;
                // This zero-based index is passed with the total so a handler can show progress:
                // the third of ten rows arrives as MessageNumber 2 with MessageCount 10.
                int number = 0;
                foreach (DataRow row in _dataSet.Tables[_rowTableName].Rows)
                {
                    ApplyRow(row);

                    if (OnMessage != null)
                    {
                        try
                        {
                            _messageEventArgs.MessageNumber = number;
                            _messageEventArgs.MessageCount = count;

                            OnMessage(this, _messageEventArgs);

                            if (!_dsExeptions.Tables[_rowTableName].Columns.Contains("ErrorMessage"))
                            {
                                _dsExeptions.Tables[_rowTableName].Columns.Add("ErrorMessage");
                            }
                            if (_messageEventArgs.Exception != null)
                            {
                                // The copied array is one shorter than a row of the failure table,
                                // so Rows.Add leaves the trailing ErrorMessage empty, and the next
                                // line fills it with the handler's exception text.
                                object[] ar = new object[row.ItemArray.Length];
                                row.ItemArray.CopyTo(ar, 0);
                                _dsExeptions.Tables[_rowTableName].Rows.Add(ar);
                                _dsExeptions.Tables[_rowTableName].Rows[_dsExeptions.Tables[_rowTableName].Rows.Count - 1]["ErrorMessage"] = _messageEventArgs.Exception.Message;
                            }
                            // Checked after the handler returns, so the current row is handled
                            // before stopping; the report and archive steps after the loop still
                            // run after a break.
                            if (_messageEventArgs.Cancel || !_bulkEmailsEnabled)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A handler that throws is shown here, and the loop goes on to the
                            // next row; the throwing row is not added to the report.
                            C_Exception.ShowException(ex);
                        }
                    }
                    number++;
                }
                if (_dsExeptions != null)
                {
                    try
                    {
                        // For a job at C:\Jobs\list.csv, the report goes to
                        // C:\Jobs\Report\list.XML. It is written even when no row failed, and it
                        // replaces a report from an earlier run with the same file name.
                        string reportPath = Path.GetDirectoryName(FilePath) + "\\Report\\" + Path.GetFileNameWithoutExtension(FilePath) + ".XML";
                        Directory.CreateDirectory(Path.GetDirectoryName(reportPath));
                        _dsExeptions.WriteXml(reportPath);

                    }
                    catch
                    {
                    }
                }

                // Runs after every pass, including one stopped by Cancel, so the job file is moved
                // even when rows were left unhandled.
                MoveToArchive();
            }
        }
        /// <summary>
        /// Moves the job file to the ArchivePath of the current args, first deleting any file of
        /// the same name there. Nothing happens when no args were ever built. A failed Move, for
        /// example when the Archive folder does not exist, is shown, and the file stays where it
        /// is.
        /// </summary>
        public void MoveToArchive()
        {
            try
            {
                if (_messageEventArgs != null)
                {
                    string path = _messageEventArgs.ArchivePath;
                    try
                    {
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        File.Move(FilePath, path);
                    }
                    catch (Exception ex)
                    {
                        C_Exception.ShowException(ex);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Carries one message between RunAll and OnMessage handlers: RunAll fills the addressing,
        /// content and counters, and the handler reads them and may set Exception or Cancel.
        /// </summary>
        public class C_MessageEventArgs
        {
            private bool _cancel;

            private string _templateName;
            private string _from;
            private string _to;
            private string _cc;
            private string _bcc;
            private string _subject;
            private string[] _attachments;

            private string _body;

            private int _messageNumber;
            private int _messageCount;
            private Exception _exception;
            private bool _Preview = true;

            private string _filePath;
            private C_BulkMail _bulMail;

            private string _archivePath;
            /// <summary>
            /// Stays true unless a ShowError cell holds "false".
            /// </summary>
            private bool _showError = true;

            public C_MessageEventArgs(C_BulkMail bulkMail, string filePath)
            {
                _filePath = filePath;
                _bulMail = bulkMail;

                try
                {
                    // For C:\Jobs\list.csv this gives C:\Jobs\Archive\list.csv; if the path cannot
                    // be split, the exception is swallowed and ArchivePath stays null.
                    _archivePath = Path.GetDirectoryName(_filePath) + "\\Archive\\" + Path.GetFileName(_filePath);
                }
                catch
                {
                }
            }

            public C_BulkMail BulMail
            {
                get { return _bulMail; }
            }
            public string FilePath
            {
                get { return _filePath; }
            }
            public string ArchivePath
            {
                get { return _archivePath; }
            }

            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }
            public bool ShowError
            {
                get { return _showError; }
                set { _showError = value; }
            }

            public int MessageCount
            {
                get { return _messageCount; }
                set { _messageCount = value; }
            }

            public Exception Exception
            {
                get { return _exception; }
                set { _exception = value; }
            }
            public bool Preview
            {
                get { return _Preview; }
                set { _Preview = value; }
            }

            public string TemplateName
            {
                get { return _templateName; }
                set { _templateName = value; }
            }
            public string From
            {
                get { return _from; }
                set { _from = value; }
            }
            public string To
            {
                get { return _to; }
                set { _to = value; }
            }
            public string Cc
            {
                get { return _cc; }
                set { _cc = value; }
            }
            public string Bcc
            {
                get { return _bcc; }
                set { _bcc = value; }
            }
            public string Subject
            {
                get { return _subject; }
                set { _subject = value; }
            }
            public string Body
            {
                get { return _body; }
                set { _body = value; }
            }
            public string[] Attachments
            {
                get { return _attachments; }
                set { _attachments = value; }
            }
            public int MessageNumber
            {
                get { return _messageNumber; }
                set { _messageNumber = value; }
            }
        }
    }
}
