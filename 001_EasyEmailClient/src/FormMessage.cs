/*
 * Composes, sends and saves one email message in a Windows Forms window, and can also drive a bulk
 * run row by row. Each constructor first checks Program.FormBuddies.GetStatValue(); when it
 * returns null the form disposes itself and builds no controls, and otherwise InitForm fills the
 * From list, the templates and the address suggestions. LoadFromRow fills the fields from a stored
 * message row for a reply, forward, draft or preview, and SendMessage builds a MailMessage with
 * CreateMessage and passes it to C_Email. AfterMessageSent then stores the sent copy and closes
 * the window. The methods share state through fields: the mailMessage property holds the last
 * built message until DisposeMailmessage, forceClose lets a close skip the prompts, and
 * _bulkNextMessage and _firstTimeSetTemplate coordinate the bulk loop and the template combo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

namespace EasyEmailClient {
    public partial class FormMessage : Form {
        /// <summary>
        /// Assigned only through the Buddy property, which also appends the buddy's addresses to
        /// To; while it is non-null, SetEmailTemplate leaves To alone.
        /// </summary>
        private C_Buddy _buddy;
        private C_Folder _folder;
        private C_Account _account;
        /// <summary>
        /// Dirty flag: the TextChanged handlers and attachment adds set it, and it is reset after
        /// each programmatic fill, so FormClosing asks before discarding only real edits.
        /// </summary>
        private bool _updated;
        /// <summary>
        /// Set just before each programmatic Close so that FormClosing skips both the sending and
        /// the unsaved-changes questions.
        /// </summary>
        private bool forceClose;
        /// <summary>
        /// MessageUid of the row given to LoadFromRow; saving a draft uses it to replace the stored
        /// copy and, on IMAP accounts, to delete the server copy.
        /// </summary>
        private string _messageUidOriginal;
        private FormMessages _formMessages;
        /// <summary>
        /// One-shot flag: set just before the template combo is moved back, so the
        /// SelectedIndexChanged this raises is ignored and then cleared.
        /// </summary>
        private bool _cancelTemplate;
        private C_BulkMail _bulkMail;
        /// <summary>
        /// Polled by the bulk preview loop in _bulkMail_OnMessage; SendMessage and FormClosed set
        /// it to release that loop, and the loop resets it.
        /// </summary>
        private bool _bulkNextMessage;
        /// <summary>
        /// Arguments of the bulk row being handled; while non-null, send errors are stored on it
        /// and shown only when its ShowError is set.
        /// </summary>
        private C_BulkMail.C_MessageEventArgs currentBulkMessage;
        private FormWait formWait;
        private BindingSource _bindingSourceAddressList;
        /// <summary>
        /// Recipient box the suggestion list reads from and writes into, set by the recipient
        /// TextChanged handlers and by AddEmailListTo.
        /// </summary>
        private Control _selectedControl;
        /// <summary>
        /// Set when a suggestion is inserted; the search timer tick raised by that same text change
        /// then skips the search and clears the flag, so the list does not reopen at once.
        /// </summary>
        private bool _showAddressListBlocked;
        /// <summary>
        /// Set before each send and cleared in email_OnSendCompleted; while it is true, FormClosing
        /// asks before closing.
        /// </summary>
        private bool _emailIsSending;
        private Exception _emailSendException;
        /// <summary>
        /// Folder for this window under the system temp folder, with a random last segment so that
        /// windows do not share image files; cid: image links are pointed into it.
        /// </summary>
        private string _tempPath;
        /// <summary>
        /// Set by ShowEmbededImages once it finds a cid: source; until then SaveEmbededImages
        /// writes nothing.
        /// </summary>
        private bool isEmbededImage;
        private UsLibEmailEditor.C_HtmlEmail.C_EmailMessageContent emailContent;
        /// <summary>
        /// Number put into the next pasted image's name: with the start value 1 the first paste
        /// becomes Image1.jpg, the next Image2.jpg.
        /// </summary>
        private int _clipboardIndex = 1;
        /// <summary>
        /// While true, applying a template asks no overwrite question and puts the loaded bodyText
        /// into %body% in place of the editor's current body.
        /// </summary>
        private bool _firstTimeSetTemplate = true;
        /// <summary>
        /// Mirrors the bulk preview check box; AfterMessageSent closes the wait window only while
        /// it is true.
        /// </summary>
        private bool _bulkWait = true;
        private List<Attachment> _attachmentsNoEmbeded = new List<Attachment>();
        /// <summary>
        /// Replaced on every CreateEmailContent call and handed to CreateEmailMessageEmbeded.
        /// </summary>
        private SortedList<string, string> _embededImagesUrl = new SortedList<string, string>();
        /// <summary>
        /// Plain-text form of the body; CreateMessage computes it before CreateEmailContent and the
        /// text view read it.
        /// </summary>
        private string plainText = "";
        /// <summary>
        /// Passed to C_Email.SendEmail; when true AfterMessageSent runs from email_OnSendCompleted,
        /// otherwise straight after SendEmail returns.
        /// </summary>
        private bool _sendAsynchronously = true;

        /// <summary>
        /// When GetStatValue() returns null the form is disposed before InitializeComponent, so no
        /// control exists and the caller gets a disposed form.
        /// </summary>
        public FormMessage() {
            SetThread();
            if (Program.FormBuddies.GetStatValue() == null) {
                base.Dispose();
                return;
            }
            InitializeComponent();
            InitForm();
        }

        /// <summary>
        /// Sets the priority class of the whole process, not of one thread, back to Normal each
        /// time a message window is created.
        /// </summary>
        private static void SetThread() {
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;
        }

        /// <summary>
        /// The owner list, account and folder are stored before InitForm, because InitForm selects
        /// the account's address in the From combo and later the owner list is refreshed after
        /// sending.
        /// </summary>
        public FormMessage(FormMessages formMessages, C_Account account, C_Folder folder) {
            SetThread();
            if (Program.FormBuddies.GetStatValue() == null) {
                base.Dispose();
                return;
            }
            InitializeComponent();
            _formMessages = formMessages;
            _account = account;
            _folder = folder;
            InitForm();
        }

        /// <summary>
        /// _bulkMail is set only after InitForm, so InitForm runs as for a new message; rows arrive
        /// through OnMessage once FormMessage_Shown calls RunAll.
        /// </summary>
        public FormMessage(C_BulkMail bulkMail) {
            SetThread();
            if (Program.FormBuddies.GetStatValue() == null) {
                base.Dispose();
                return;
            }
            InitializeComponent();
            InitForm();
            _bulkMail = bulkMail;
            // Rows share the mailMessage field and RunAll reads each row's Exception after the handler: send each row before the next.
            _sendAsynchronously = false;
            _bulkMail.OnMessage += new C_BulkMail.OnMessageDelegate(_bulkMail_OnMessage);
        }

        /// <summary>
        /// Handles one bulk row: fills the fields, then sends or waits for the user, then closes
        /// after the last row. Only non-empty values are written, so any field a row leaves empty
        /// keeps the value of the previous row or of the template. The counter shows the row's
        /// position counting from one: MessageNumber 0 of MessageCount 5 reads "1/5". On a disposed
        /// form the row is cancelled and nothing is touched.
        /// </summary>
        private void _bulkMail_OnMessage(object sender, C_BulkMail.C_MessageEventArgs args) {
            if (IsDisposed) {
                args.Cancel = true;
                return;
            }
            currentBulkMessage = args;
            panelBulk.Visible = true;
            labelBulkCount.Text = string.Format("{0}/{1}", args.MessageNumber + 1, args.MessageCount);
            // The preview box takes the bulk setting only on the first row; on later rows the
            // user's choice on the form stands.
            if (args.MessageNumber == 0) {
                checkBoxBulkPreview.Checked = args.Preview;
            }
            c_AttachmentPanelButtons.RemoveSelectedAttachments(true);
            if (!string.IsNullOrEmpty(args.TemplateName)) {
                int templateIndex = comboBoxTemplate.FindString(args.TemplateName);
                if (templateIndex >= 0) {
                    // Flag raised around the selection so the template is applied without the
                    // overwrite question and uses the loaded body.
                    _firstTimeSetTemplate = true;
                    comboBoxTemplate.SelectedIndex = templateIndex;
                    _firstTimeSetTemplate = false;
                }
            }
            if (!string.IsNullOrEmpty(args.From)) {
                int fromIndex = comboBoxFrom.FindString(args.From);
                if (fromIndex >= 0) {
                    comboBoxFrom.SelectedIndex = fromIndex;
                }
            }
            if (!string.IsNullOrEmpty(args.To)) {
                textBoxTo.Text = args.To;
            }
            if (!string.IsNullOrEmpty(args.Cc)) {
                textBoxCc.Text = args.Cc;
                panelBcc.Visible = true;
            }
            if (!string.IsNullOrEmpty(args.Bcc)) {
                textBoxBcc.Text = args.Bcc;
                // Unlike Cc, which only shows the panel, Bcc also switches the link text through
                // ShowHideBcc.
                ShowHideBcc(true);
            }
            if (!string.IsNullOrEmpty(args.Subject)) {
                textBoxSubject.Text = args.Subject;
            }
            if (!string.IsNullOrEmpty(args.Body)) {
                c_EmailEditor.TextHtml = args.Body;
            }
            if (args.Attachments != null) {
                AttachFiles(args.Attachments);
            }
            // Preview mode pumps window messages every 200 ms until the Send button (through
            // SendMessage) or a form close sets _bulkNextMessage; the flag is then reset for the
            // next row.
            if (args.Preview && checkBoxBulkPreview.Checked) {
                while (!_bulkNextMessage) {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                }
                _bulkNextMessage = false;
            } else {
                SendMessage();
            }
            // Closes after the last row, for example MessageNumber 4 with MessageCount 5, or at
            // once when the bulk object has bulk emails disabled; forceClose avoids the closing
            // prompts.
            if (!args.BulMail.BulkEmailsEnabled || args.MessageNumber >= args.MessageCount - 1) {
                CloseFormWait();
                forceClose = true;
                Close();
            }
        }

        /// <summary>
        /// Filtered view of the address table used for suggestions; BindAddressList replaces it and
        /// AddEmailListTo sets its Filter.
        /// </summary>
        public BindingSource BindingSourceAddressList {
            get { return _bindingSourceAddressList; }
            set { _bindingSourceAddressList = value; }
        }

        private void CloseFormWait() {
            if (formWait != null && !formWait.IsDisposed) {
                formWait.Close();
            }
        }

        /// <summary>
        /// Order matters: the From list must be filled before an account can be selected, and
        /// Updated is cleared only after the selection, which raises
        /// comboBoxFrom_SelectedIndexChanged and marks the form changed.
        /// </summary>
        private void InitForm() {
            WindowSize();
            listBoxAddress.Visible = false;
            EasyEmailClassLibrary.C_IeSettings.IENavigationSound(false);
            // The random file name loses its extension and becomes the last folder segment; only
            // the path is built here, and the folder is created when images are saved.
            _tempPath = Path.GetTempPath() + "EvraLia\\EasyEmail\\" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            LoadComboboxFromItems();
            try {
                // With the parameterless and bulk constructors _account is still null, so this
                // throws and the empty catch leaves the From combo unselected.
                comboBoxFrom.SelectedItem = _account.EmailAddress;
            } catch {
            }
            ShowHideBcc(false);
            Updated = false;
            LoadTemplates();
            BindAddressList();
        }

        /// <summary>
        /// Builds a fresh DataView over the shared address table each time, so the filter set on
        /// this form does not change the table's default view.
        /// </summary>
        private void BindAddressList() {
            DataView addressView = new DataView(Program.FormBuddies.TableAddress);
            _bindingSourceAddressList = new BindingSource(addressView, null);
        }

        /// <summary>
        /// Selects the first template whose IsDefault column reads "True"; moving Position moves
        /// the bound combo, whose handler applies it without a question because the flag is raised.
        /// With no default the first template is applied directly; with no templates Current is
        /// null and SetEmailTemplate does nothing. Any error is shown and the template stays
        /// unapplied.
        /// </summary>
        private void LoadTemplates() {
            try {
                BindEmailTemplate();
                bool defaultFound = false;
                for (int i = 0; i < bindingSourceTemplate.List.Count; i++) {
                    DataRowView template = bindingSourceTemplate.List[i] as DataRowView;
                    if (template["IsDefault"] != DBNull.Value && template["IsDefault"].ToString() == bool.TrueString) {
                        _firstTimeSetTemplate = true;
                        bindingSourceTemplate.Position = i;
                        defaultFound = true;
                        break;
                    }
                }
                if (!defaultFound) {
                    bindingSourceTemplate.Position = 0;
                    SetEmailTemplate(bindingSourceTemplate.Current as DataRowView);
                }
            } catch (Exception ex) {
                C_Exception.ShowException(ex);
            }
            // Only a template picked after this asks first: Mono raises SelectedIndexChanged more than once while the combo binds.
            _firstTimeSetTemplate = false;
        }

        /// <summary>
        /// Reloads the template DataSet and rebinds the combo to its EmailTemplate table; the
        /// template panel is shown only when the first table has at least one row.
        /// </summary>
        private void BindEmailTemplate() {
            _emailTemplates.LoadEmailTemplates(_dsTemplates);
            bindingSourceTemplate.DataSource = null;
            panelTemplate.Visible = false;
            if (_dsTemplates != null && _dsTemplates.Tables.Count > 0) {
                bindingSourceTemplate.DataSource = _dsTemplates;
                bindingSourceTemplate.DataMember = "EmailTemplate";
                comboBoxTemplate.DataSource = bindingSourceTemplate;
                comboBoxTemplate.DisplayMember = "TemplateName";
                comboBoxTemplate.ValueMember = "Id";
                if (_dsTemplates.Tables[0].Rows.Count > 0) {
                    panelTemplate.Visible = true;
                }
            }
        }

        /// <summary>
        /// Fills From, To (only when no buddy chose the recipients) and Subject from a template
        /// row, then builds the body from its TemplateText. The first "%body%", matched without
        /// regard to case and six characters long, is replaced with the body: template
        /// "&lt;p&gt;Hi&lt;/p&gt;%BODY%&lt;p&gt;Bye&lt;/p&gt;" with body "&lt;b&gt;x&lt;/b&gt;"
        /// gives "&lt;p&gt;Hi&lt;/p&gt;&lt;b&gt;x&lt;/b&gt;&lt;p&gt;Bye&lt;/p&gt;". A template
        /// without the placeholder replaces the whole body. Subject is always overwritten, even
        /// with an empty value.
        /// </summary>
        private void SetEmailTemplate(DataRowView row) {
            if (row != null) {
                try {
                    string templateFrom = Global_Fun.GetFieldValueString(row.Row, "EmailFrom");
                    if (!string.IsNullOrEmpty(templateFrom)) {
                        comboBoxFrom.SelectedText = templateFrom;
                    }
                    if (Buddy == null) {
                        string templateTo = Global_Fun.GetFieldValueString(row.Row, "EmailTo");
                        if (!string.IsNullOrEmpty(templateTo)) {
                            // The trailing comma lets a later address be appended to the
                            // template's recipient without a separator of its own.
                            textBoxTo.Text = templateTo + ",";
                        }
                    }
                    textBoxSubject.Text = Global_Fun.GetFieldValueString(row.Row, "Subject");
                    string templateText = Global_Fun.GetFieldValueString(row.Row, "TemplateText");
                    int bodyIndex = templateText.IndexOf("%body%", 0, StringComparison.CurrentCultureIgnoreCase);
                    if (bodyIndex >= 0) {
                        templateText = templateText.Remove(bodyIndex, 6);
                        // On the first apply the loaded bodyText is used; later the editor's
                        // current body is used so that switching templates keeps what the user
                        // typed.
                        templateText = templateText.Insert(bodyIndex, _firstTimeSetTemplate ? bodyText : c_EmailEditor.BodyHtml);
                    }
                    c_EmailEditor.TextHtml = templateText;
                } catch (Exception ex) {
                    C_Exception.ShowException(ex);
                }
            }
        }

        /// <summary>
        /// Records the editor's HTML each time its document finishes loading, so bodyText holds the
        /// last loaded body for the first template apply.
        /// </summary>
        private void c_HtmlEditor_DocumentCompleted(object sender, EventArgs e) {
            bodyText = c_EmailEditor.TextHtml;
        }

        /// <summary>
        /// Shows or hides the Bcc panel and sets the link text to the action that the next click
        /// will take.
        /// </summary>
        private void ShowHideBcc(bool show) {
            panelBcc.Visible = show;
            if (show) {
                linkLabelBcc.Text = C_Localization.GetResouceString("HiddeBcc");
                return;
            }
            linkLabelBcc.Text = C_Localization.GetResouceString("ShowBcc");
        }

        /// <summary>
        /// Width is the working area minus twice the buddies window width minus 40, capped at 1024:
        /// a 1920 wide area with a 300 wide buddies window gives 1280, cut to 1024. Height is the
        /// working area minus 80, and the form is then centred.
        /// </summary>
        private void WindowSize() {
            StartPosition = FormStartPosition.Manual;
            Application.DoEvents();
            Width = Screen.PrimaryScreen.WorkingArea.Width - 2 * Program.FormBuddies.Width - 40;
            Height = Screen.PrimaryScreen.WorkingArea.Height - 80;
            if (Width > 1024) {
                Width = 1024;
            }
            StartPosition = FormStartPosition.CenterScreen;
            Application.DoEvents();
        }

        /// <summary>
        /// Restores the saved position, then for replies chooses the account whose address equals
        /// the From text ignoring case; this matches only when that text is the bare address.
        /// Without a match the default account is used, and the Account setter rewrites the From
        /// text. Updated is cleared last because these steps mark the form changed.
        /// </summary>
        private void FormMessage_Load(object sender, EventArgs e) {
            try {
                try {
                    C_Functions.LoadControlPosition(this);
                } catch {
                }
                try {
                    if (_messageType == MessageType.Reply || _messageType == MessageType.ReplyAll) {
                        foreach (C_Account account in Program.FormSettings.Accounts) {
                            if (account.EmailAddress.ToLower() == comboBoxFrom.Text.ToLower()) {
                                Account = account;
                                break;
                            }
                        }
                    }
                } catch {
                }
                if (Account == null) {
                    Account = Program.FormSettings.Accounts.DefaultAccount;
                }
                buttonSend.Select();
            } catch {
            }
            Updated = false;
        }

        private void LoadComboboxFromItems() {
            comboBoxFrom.Items.Clear();
            comboBoxFrom.AutoCompleteCustomSource.Clear();
            foreach (C_Account account in Program.FormSettings.Accounts) {
                if (!string.IsNullOrEmpty(account.EmailAddress)) {
                    try {
                        MailAddress address = new MailAddress(account.EmailAddress, account.AccountName);
                        comboBoxFrom.Items.Add(address.ToString());
                        comboBoxFrom.AutoCompleteCustomSource.Add(address.Address);
                    } catch {
                    }
                }
            }
        }

        /// <summary>
        /// Escapes a value for a DataView LIKE pattern: '[', ']', '*' and '%' are wrapped in
        /// brackets and a single quote is doubled, so "a%b'c" becomes "a[%]b''c".
        /// </summary>
        private static string EscapeLikeValue(string value) {
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value) {
                switch (c) {
                case '[':
                case ']':
                case '*':
                case '%':
                    escaped.Append('[').Append(c).Append(']');
                    break;
                case '\'':
                    escaped.Append("''");
                    break;
                default:
                    escaped.Append(c);
                    break;
                }
            }
            return escaped.ToString();
        }

        private void AddEmailListTo(Control control) {
            try {
                _selectedControl = control;
                string text = control.Text;
                if (text != text.TrimEnd(';', ',', ' ')) {
                    listBoxAddress.Visible = false;
                    return;
                }
                string[] parts = text.Trim().Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                string search = text;
                if (parts.Length > 0) {
                    search = parts[parts.Length - 1].Trim();
                }
                listBoxAddress.Items.Clear();
                int maxCount = 200;
                // Every occurrence of {0} takes the escaped search, so quotes and wildcards in
                // typed text cannot break the filter expression.
                BindingSourceAddressList.Filter = string.Format("Email LIKE '{0}%' OR Email LIKE '%@{0}%' OR Email LIKE '%.{0}%' OR Email LIKE '%<{0}%'  OR Email LIKE '% {0}%' OR Email LIKE '%\"{0}%'", EscapeLikeValue(search));
                int count = BindingSourceAddressList.List.Count;
                if (count <= 0) {
                    listBoxAddress.Visible = false;
                    return;
                }
                if (count > maxCount) {
                    listBoxAddress.Visible = false;
                    return;
                }
                control.SuspendLayout();
                string[] addresses = new string[count];
                int index = 0;
                // Each Email value is parsed and stored in display form; values MailAddress
                // rejects are skipped and do not advance the index.
                foreach (DataRowView rowView in BindingSourceAddressList.List as DataView) {
                    string email = Global_Fun.GetFieldValueString(rowView.Row, "Email");
                    try {
                        string address = new MailAddress(email).ToString();
                        if (!string.IsNullOrEmpty(address)) {
                            addresses[index] = address;
                        }
                        if (index >= maxCount) {
                            break;
                        }
                        index++;
                    } catch {
                    }
                }
                control.ResumeLayout();
                listBoxAddress.Items.AddRange(addresses);
                listBoxAddress.Parent = this;
                // The box position is turned into form coordinates so the list, which belongs to
                // the form, lies just below the box even inside nested panels.
                Point location = control.FindForm().PointToClient(control.Parent.PointToScreen(control.Location));
                listBoxAddress.Location = new Point(location.X, location.Y + control.Height);
                // Room for one item more than listed, capped at 400: five items of height 16 give
                // 96.
                listBoxAddress.Height = addresses.Length * listBoxAddress.GetItemHeight(0) + listBoxAddress.GetItemHeight(0);
                if (listBoxAddress.Height > 400) {
                    listBoxAddress.Height = 400;
                }
                // Child index 0 puts the list in front of the other controls it overlaps.
                Controls.SetChildIndex(listBoxAddress, 0);
                listBoxAddress.Visible = true;
            } catch {
            }
        }

        /// <summary>
        /// Appends every entry of one autocomplete source to another; entries already present are
        /// not removed.
        /// </summary>
        private void CopyAutocompleteFromTo(AutoCompleteStringCollection from, AutoCompleteStringCollection to) {
            string[] items = new string[from.Count];
            from.CopyTo(items, 0);
            to.AddRange(items);
        }

        /// <summary>
        /// Collects the distinct sender and account addresses from the local database; the
        /// connection is closed and disposed in any case, and any failure returns null.
        /// </summary>
        private SortedList CreateEmailList() {
            SortedList list = null;
            EasyEmailClassLibrary.C_FirebirdLite database = new EasyEmailClassLibrary.C_FirebirdLite(C_Data.ConnectionString);
            try {
                DataSet dataSet = new DataSet("DATASET");
                string sql = "\r\nSELECT DISTINCT EMAIL FROM\r\n(\r\nSelect EmailFrom as Email from T_MESSAGES\r\nUnion\r\nSelect EmailAddress as Email From Accounts\r\n)\r\n";
                database.Fill(database.Connection, dataSet, sql);
                list = AddDataSetToEmaiList(dataSet);
            } catch {
            } finally {
                database.CloseConnection();
                database.Dispose();
            }
            return list;
        }

        private SortedList AddDataSetToEmaiList(DataSet dsEmailFrom) {
            SortedList list = new SortedList();
            if (dsEmailFrom != null && dsEmailFrom.Tables.Count > 0) {
                foreach (DataRow row in dsEmailFrom.Tables[0].Rows) {
                    string emails = Global_Fun.GetFieldValueString(row, "EmailFrom");
                    if (!string.IsNullOrEmpty(emails)) {
                        emails += ",";
                    }
                    emails += Global_Fun.GetFieldValueString(row, "Email");
                    if (!string.IsNullOrEmpty(emails)) {
                        string[] parts = emails.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string part in parts) {
                            try {
                                MailAddress address = new MailAddress(part.Trim());
                                string key = address.ToString();
                                if (!list.ContainsKey(key)) {
                                    list.Add(key, address.ToString());
                                }
                                key = address.Address;
                                if (!list.ContainsKey(key)) {
                                    list.Add(key, key);
                                }
                            } catch {
                            }
                        }
                    }
                }
            }
            return list;
        }

        public int ClipboardIndex {
            get { return _clipboardIndex; }
            set { _clipboardIndex = value; }
        }

        /// <summary>
        /// FormClosing also takes the editor's own Updated flag when this one is false.
        /// </summary>
        public bool Updated {
            get { return _updated; }
            set { _updated = value; }
        }

        public MailAddress EmailFrom {
            get { return emailFrom; }
            set { emailFrom = value; }
        }

        public SortedList EmailList {
            get { return _emailList; }
            set { _emailList = value; }
        }

        /// <summary>
        /// Reads and replaces the list held by the attachments panel; no copy is kept here.
        /// </summary>
        public List<Attachment> Attachments {
            get { return c_AttachmentPanelButtons.c_AttachmentsPanel.Attachments; }
            set { c_AttachmentPanelButtons.c_AttachmentsPanel.Attachments = value; }
        }

        /// <summary>
        /// Last built message, set by SendMessage and buttonDraft_Click, read by AfterMessageSent
        /// and disposed and cleared by DisposeMailmessage.
        /// </summary>
        public MailMessage mailMessage {
            get { return _mailMessage; }
            set { _mailMessage = value; }
        }

        public C_Folder Folder {
            get { return _folder; }
            set { _folder = value; }
        }

        public C_Buddy Buddy {
            get { return _buddy; }
            set {
                _buddy = value;
                if (_buddy != null && _buddy.EmailAddresses != null) {
                    foreach (string emailAddress in _buddy.EmailAddresses) {
                        try {
                            MailAddress address = new MailAddress(emailAddress, _buddy.labelBuddyName.Text);
                            textBoxTo.Text = textBoxTo.Text + address.ToString() + ", ";
                        } catch {
                        }
                    }
                    if (textBoxTo != null) {
                        textBoxTo.Text = textBoxTo.Text.Trim(',', ' ');
                    }
                }
            }
        }

        /// <summary>
        /// Writes the account in display form into the From combo text; an address MailAddress
        /// rejects makes the setter throw after _account has already been stored.
        /// </summary>
        public C_Account Account {
            get { return _account; }
            set {
                _account = value;
                if (_account != null) {
                    MailAddress address = new MailAddress(_account.EmailAddress, _account.AccountName);
                    comboBoxFrom.Text = address.ToString();
                }
            }
        }

        private void buttonSend_Click(object sender, EventArgs e) {
            SendMessage();
        }

        /// <summary>
        /// Shows the wait window (reusing it while it lives), builds the message, records the
        /// recipients in the address list, and sends through C_Email. A build failure hides the
        /// wait window and goes to AfterMessageSent as the send error. Errors thrown outside those
        /// steps go to the current bulk row, shown only when it asks, or are shown directly.
        /// </summary>
        private void SendMessage() {
            Cursor = Cursors.WaitCursor;
            try {
                if (formWait == null || formWait.IsDisposed) {
                    formWait = new FormWait();
                    formWait.labelMessage.Text = Properties.Resources.EmailSending;
                }
                if (!formWait.Visible) {
                    formWait.Show(this);
                }
            } catch (Exception ex) {
                C_Exception.ShowException(ex);
            }
            // Lets the wait window paint before the blocking build and send.
            Application.DoEvents();
            try {
                Exception sendException = null;
                bool messageCreated = true;
                try {
                    mailMessage = CreateMessage(checkBoxPlainText.Checked);
                } catch (Exception ex) {
                    if (formWait != null && formWait.Visible) {
                        formWait.Visible = false;
                    }
                    sendException = ex;
                    messageCreated = false;
                }
                if (sendException == null) {
                    Program.FormBuddies.AddEmailToAddressList(textBoxTo.Text);
                    Program.FormBuddies.AddEmailToAddressList(textBoxCc.Text);
                    Program.FormBuddies.AddEmailToAddressList(textBoxBcc.Text);
                    C_Email email = new C_Email();
                    email.OnSendCompleted += new SendCompletedEventHandler(email_OnSendCompleted);
                    // Set before the send so that FormClosing warns while it runs;
                    // email_OnSendCompleted clears it.
                    _emailIsSending = true;
                    _emailSendException = null;
                    sendException = email.SendEmail(Account, mailMessage, _sendAsynchronously);
                }
                // When the send is asynchronous and the message was built, the completion event
                // calls AfterMessageSent instead, so the follow-up runs once.
                if (!_sendAsynchronously || !messageCreated) {
                    AfterMessageSent(sendException);
                }
            } catch (Exception ex) {
                if (currentBulkMessage != null) {
                    currentBulkMessage.Exception = ex;
                    if (currentBulkMessage.ShowError) {
                        C_Exception.ShowException(ex);
                    }
                } else {
                    C_Exception.ShowException(ex);
                }
            }
            // Releases the bulk preview loop in _bulkMail_OnMessage, which is waiting for this
            // flag.
            _bulkNextMessage = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Finishes a send: closes the wait window while _bulkWait is set and reports any error to
        /// the bulk row or the user. On success it files the message in the account's Sent folder
        /// with the \Seen flag, uploading only in SaveToSent and SmtpSaveToSent modes. A single
        /// message then refreshes the lists and closes; in bulk mode the form stays open for the
        /// next row.
        /// </summary>
        private void AfterMessageSent(Exception ex) {
            if (_bulkWait) {
                formWait.Close();
            }
            if (ex != null) {
                if (currentBulkMessage != null) {
                    currentBulkMessage.Exception = ex;
                    if (currentBulkMessage.ShowError) {
                        C_Exception.ShowException(ex);
                    }
                } else {
                    C_Exception.ShowException(ex);
                }
            }
            if (ex == null) {
                string messageUid = null;
                try {
                    // Message-ID wins over the custom uid header when present; CreateMessage sets
                    // both to the same value.
                    messageUid = mailMessage.Headers["X-EasyEmailMessageUid"];
                    if (!string.IsNullOrEmpty(mailMessage.Headers["Message-ID"])) {
                        messageUid = mailMessage.Headers["Message-ID"];
                    }
                } catch {
                }
                bool uploadToServer = false;
                switch (Account.SendMessageMode) {
                case C_Account.TSendMessageMode.SaveToSent:
                case C_Account.TSendMessageMode.SmtpSaveToSent:
                    uploadToServer = true;
                    break;
                }
                SaveMessageToSpecialFolder(mailMessage, _messageDate, "\\Sent", "\\Seen", uploadToServer, messageUid);
                if (_bulkMail == null) {
                    forceClose = true;
                    SynchronizeFolders();
                    Close();
                }
            }
        }

        /// <summary>
        /// Completion of an asynchronous send: on error the form is made visible again, and the
        /// finally block disposes the message and clears the sending flag even when
        /// AfterMessageSent throws or has already closed the form.
        /// </summary>
        private void email_OnSendCompleted(object sender, AsyncCompletedEventArgs e) {
            try {
                _emailSendException = e.Error;
                if (_emailSendException != null) {
                    Visible = true;
                }
                AfterMessageSent(e.Error);
            } catch {
            } finally {
                DisposeMailmessage();
                _emailIsSending = false;
            }
        }

        private void DisposeAttachments() {
        }

        private string SplitEmail(string name, string email) {
            return "\"" + name + "\" <" + email + ">";
        }

        /// <summary>
        /// Builds the editor's content object from the current HTML and plainText, with a
        /// placeholder sender when none is given; its embedded-image pass fills _embededImagesUrl
        /// and the body is marked HTML. On failure the error is shown and the previous content
        /// object, possibly null, is returned. The result is also kept in emailContent, which
        /// FormClosed disposes.
        /// </summary>
        private UsLibEmailEditor.C_HtmlEmail.C_EmailMessageContent CreateEmailContent(string from, List<Attachment> allAttachments, List<Attachment> attachmetsNoEmbeded) {
            try {
                if (attachmetsNoEmbeded == null) {
                    attachmetsNoEmbeded = new List<Attachment>();
                }
                _embededImagesUrl = new SortedList<string, string>();
                if (string.IsNullOrEmpty(from)) {
                    from = "undefined@undefined.undefined";
                }
                emailContent = new UsLibEmailEditor.C_HtmlEmail.C_EmailMessageContent(from, "undefined@undefined.undefined", textBoxSubject.Text, c_EmailEditor.DocumentHtml, plainText, attachmetsNoEmbeded);
                emailContent.CreateEmailMessageEmbeded(_embededImagesUrl);
                emailContent.EmailMessage.IsBodyHtml = true;
            } catch (Exception ex) {
                C_Exception.ShowException(ex);
            }
            return emailContent;
        }

        /// <summary>
        /// Builds the outgoing MailMessage from the editor and the fields. Plain text is taken from
        /// "&lt;body&gt;" on: "&lt;br&gt;" becomes a marker, line breaks are dropped, tags are
        /// stripped, and the marker becomes CRLF, so "&lt;body&gt;Hi&lt;br&gt;there&lt;/body&gt;"
        /// yields "Hi\r\nthere". An exact "&lt;body&gt;" tag is needed; "&lt;body class=x&gt;" is
        /// not found, so the whole document is used. A bad recipient throws out of this method and
        /// stops the send.
        /// </summary>
        private MailMessage CreateMessage(bool sendAsPlainText) {
            Encoding encoding = Encoding.UTF8;
            int bodyIndex = c_EmailEditor.DocumentHtml.IndexOf("<body>", StringComparison.CurrentCultureIgnoreCase);
            string body;
            if (bodyIndex >= 0) {
                body = c_EmailEditor.DocumentHtml.Substring(bodyIndex);
            } else {
                body = c_EmailEditor.DocumentHtml;
            }
            if (body != null) {
                body = Global_Fun.ReplaceStr(body, "<br>", "[[br]]", StringComparison.CurrentCultureIgnoreCase).Replace("\r\n", "");
            }
            plainText = UsLibEmailEditor.C_HtmlParser.RemoveHtmlTags(body);
            if (plainText != null) {
                plainText = plainText.Replace("[[br]]", "\r\n");
            }
            List<Attachment> allAttachments = new List<Attachment>();
            UsLibEmailEditor.C_HtmlEmail.C_EmailMessageContent content = CreateEmailContent(emailFrom.ToString(), allAttachments, c_AttachmentPanelButtons.c_AttachmentsPanel.Attachments);
            MailMessage message = new MailMessage();
            // Format "N" gives 32 hex digits without hyphens; the same id goes in Message-ID and
            // the custom uid header, so saved copies can be matched to the sent mail.
            string uid = Guid.NewGuid().ToString("N");
            string messageId = string.Format("<{0}@{1}>", uid, emailFrom.Host);
            message.Headers.Add("Message-ID", messageId);
            message.Headers.Add("X-EasyEmailMessageUid", messageId);
            message.Headers.Add("X-Mailer", "EvraLia_" + Application.ProductName + "_" + Application.ProductVersion);
            // The sender is rebuilt with UTF-8 so non-ASCII display names are encoded; Reply-To
            // repeats only the bare sender address.
            message.From = new MailAddress(EmailFrom.Address, EmailFrom.DisplayName, encoding);
            SetMailAddresses(textBoxTo, message.To, encoding);
            SetMailAddresses(textBoxCc, message.CC, encoding);
            SetMailAddresses(textBoxBcc, message.Bcc, encoding);
            message.Headers.Set("Reply-To", string.Format("<{0}>", message.From.Address));
            message.BodyEncoding = encoding;
            message.SubjectEncoding = message.BodyEncoding;
            message.Subject = textBoxSubject.Text;
            string htmlBody = content.BodyEmbeded;
            // Outside Manager mode a text from the resources, formatted with the purchase URL, is
            // inserted before the first "</body>", or appended when there is none; a failure here
            // leaves the body unchanged.
            if (Program.FormBuddies.AppMode != C_Functions.AppMode.Manager) {
                try {
                    string bodyEnd = "</body>";
                    int bodyEndIndex = htmlBody.IndexOf(bodyEnd, StringComparison.CurrentCultureIgnoreCase);
                    if (bodyEndIndex >= 0) {
                        htmlBody = htmlBody.Insert(bodyEndIndex, string.Format(Properties.Resources.AddBodyText, Program.FormBuddies.GetStatValue().PurchaseUrl));
                    } else {
                        htmlBody += string.Format(Properties.Resources.AddBodyText, Program.FormBuddies.GetStatValue().PurchaseUrl);
                    }
                } catch {
                }
            }
            // The message counts as HTML only when an HTML view is built below, which plain-text
            // sending skips.
            message.IsBodyHtml = false;
            AlternateView plainView = null;
            AlternateView htmlView = null;
            if (htmlBody != null) {
                plainView = AlternateView.CreateAlternateViewFromString(Global_Fun.Convert(plainText, Encoding.Default, encoding), encoding, "text/plain");
            }
            if (!sendAsPlainText && htmlBody != null) {
                htmlView = AlternateView.CreateAlternateViewFromString(Global_Fun.Convert(htmlBody, Encoding.Default, encoding), encoding, "text/html");
                message.IsBodyHtml = true;
            }
            message.Attachments.Clear();
            Attachment[] attachments = new Attachment[content.Attachments.Count];
            int attachmentCount = 0;
            foreach (Attachment source in content.Attachments) {
                try {
                    // Each content stream is read from its start into a new MemoryStream, so the
                    // new attachment does not depend on the position or lifetime of the content
                    // object's stream.
                    byte[] data = new byte[source.ContentStream.Length];
                    source.ContentStream.Seek(0L, SeekOrigin.Begin);
                    source.ContentStream.Read(data, 0, (int)source.ContentStream.Length);
                    MemoryStream stream = new MemoryStream(data);
                    Attachment attachment = new Attachment(stream, source.Name, source.ContentType.MediaType);
                    if (source.ContentId != null) {
                        attachment.ContentId = source.ContentId;
                    }
                    attachment.ContentStream.Seek(0L, SeekOrigin.Begin);
                    if (source.ContentDisposition != null) {
                        attachment.ContentDisposition.Inline = source.ContentDisposition.Inline;
                        if (attachment.ContentDisposition.Inline) {
                            attachment.ContentDisposition.DispositionType = "inline";
                            // With an HTML view, an inline part becomes a linked resource of that
                            // view carrying the same Content-ID, so cid: links in the HTML
                            // resolve; continue keeps it out of the attachment list.
                            if (htmlView != null) {
                                LinkedResource resource = new LinkedResource(stream, source.ContentType);
                                resource.ContentId = source.ContentId;
                                try {
                                    resource.ContentType.Name = source.ContentType.Name;
                                    resource.ContentType.Parameters.Remove("filename");
                                    resource.ContentType.Parameters.Add("filename", source.ContentDisposition.FileName);
                                } catch {
                                }
                                try {
                                    resource.ContentType.Parameters.Remove("name");
                                    resource.ContentType.Parameters.Add("name", source.ContentDisposition.FileName);
                                } catch {
                                }
                                try {
                                    resource.ContentType.Parameters.Remove("disposition-type");
                                    resource.ContentType.Parameters.Add("disposition-type", "inline");
                                } catch {
                                }
                                htmlView.LinkedResources.Add(resource);
                                continue;
                            }
                        }
                        attachment.ContentDisposition.FileName = source.ContentDisposition.FileName;
                    }
                    // Only parts that copied without error are stored and counted; a failing part
                    // is shown and skipped.
                    attachments[attachmentCount] = attachment;
                    attachmentCount++;
                } catch (Exception ex) {
                    C_Exception.ShowException(ex);
                }
            }
            if (plainView != null && attachmentCount > 0) {
                // With attachments Mono's SmtpClient leaves the alternate views out of every part unless Body is set: the text goes in Body, the first view.
                message.Body = Global_Fun.Convert(plainText, Encoding.Default, encoding);
                message.IsBodyHtml = false;
            } else if (plainView != null) {
                message.AlternateViews.Add(plainView);
            }
            if (htmlView != null) {
                message.AlternateViews.Add(htmlView);
            }
            // Cleared again so only the copies collected above are attached, in their original
            // order.
            message.Attachments.Clear();
            for (int i = 0; i < attachmentCount; i++) {
                message.Attachments.Add(attachments[i]);
            }
            return message;
        }

        private void SetMailAddresses(Control fromControl, MailAddressCollection addresses, Encoding encoding) {
            if (!string.IsNullOrEmpty(fromControl.Text)) {
                while (fromControl.Text.Contains(",,")) {
                    fromControl.Text = fromControl.Text.Replace(",,", ",");
                }
                while (fromControl.Text.Contains(";;")) {
                    fromControl.Text = fromControl.Text.Replace(";;", ";");
                }
                fromControl.Text = fromControl.Text.Replace("  ", " ").Trim(',', ';');
                List<string> parsedAddresses = EasyEmailClassLibrary.C_EmailAddressParser.Parse(fromControl.Text);
                foreach (string parsedAddress in parsedAddresses) {
                    try {
                        MailAddress address = new MailAddress(parsedAddress.Trim(',', ';', ' '));
                        addresses.Add(new MailAddress(address.Address, address.DisplayName, encoding));
                    } catch (Exception ex) {
                        throw new Exception(string.Format(C_Localization.GetResouceString("BadEmailAddress"), parsedAddress), ex);
                    }
                }
            }
        }

        private void buttonInsert_Click(object sender, EventArgs e) {
            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                try {
                    AttachFiles(openFileDialog.FileNames);
                } catch (Exception ex) {
                    C_Exception.ShowException(ex);
                }
            }
        }

        /// <summary>
        /// Turns attachment preview on, then attaches each file; AttachFile shows and skips a
        /// failing file, so the others are still attached.
        /// </summary>
        public void AttachFiles(string[] fileNames) {
            c_AttachmentPanelButtons.checkBoxPreview.Checked = true;
            foreach (string fileName in fileNames) {
                AttachFile(fileName);
            }
        }

        /// <summary>
        /// The MIME type is chosen from the file name before the Attachment is created from the
        /// file path.
        /// </summary>
        public void AttachFile(string fileName) {
            try {
                string mimeType = EasyEmailClassLibrary.C_MimeType.GetMIMEType(fileName);
                Attachment attachment = new Attachment(fileName, mimeType);
                AddAttachment(attachment);
            } catch (Exception ex) {
                C_Exception.ShowException(ex);
            }
        }

        /// <summary>
        /// The attachments panel is shown only while it holds at least one attachment, and adding
        /// one marks the form changed.
        /// </summary>
        public void AddAttachment(Attachment attachment) {
            c_AttachmentPanelButtons.checkBoxPreview.Checked = true;
            c_AttachmentPanelButtons.c_AttachmentsPanel.AddFromAttachment(attachment, true);
            c_AttachmentPanelButtons.Visible = c_AttachmentPanelButtons.c_AttachmentsPanel.Attachments.Count > 0;
            Updated = true;
        }

        /// <summary>
        /// Saves the message as HTML into the account's Drafts folder with \Draft and \Seen, asking
        /// for an IMAP upload. A draft opened for editing first has its local copy deleted and is
        /// saved under its old uid; any other message is saved under its custom uid header. Errors
        /// in the save step show a message box and keep the form open.
        /// </summary>
        private void buttonDraft_Click(object sender, EventArgs e) {
            try {
                Cursor = Cursors.WaitCursor;
                mailMessage = CreateMessage(false);
                string folderType = "\\Drafts";
                string flags = "\\Draft,\\Seen";
                if (_messageType == MessageType.Draft) {
                    if (!string.IsNullOrEmpty(_messageUidOriginal)) {
                        messages.DeleteMessage(_folder, _messageUidOriginal);
                        SaveMessageToSpecialFolder(mailMessage, _messageDate, folderType, flags, true, _messageUidOriginal);
                    } else {
                        SaveMessageToSpecialFolder(mailMessage, _messageDate, folderType, flags, true);
                    }
                } else {
                    string messageUid = GetMessageUid(mailMessage, null);
                    SaveMessageToSpecialFolder(mailMessage, _messageDate, folderType, flags, true, messageUid);
                }
                try {
                    // On IMAP accounts the old draft is also deleted on the server, since the
                    // upload above stored a new copy there.
                    if (_messageType == MessageType.Draft && !string.IsNullOrEmpty(_messageUidOriginal) && _account.ServerTypeIncoming == C_Email.AccountType.IMAP) {
                        C_Email email = new C_Email();
                        try {
                            email.DeleteMessageIMAP(_folder, true, _messageUidOriginal, true);
                        } catch (Exception ex) {
                            C_Exception.ShowException(ex);
                        }
                    }
                    // The folder is marked for synchronisation, the data row behind the list's
                    // first grid row is deleted when the grid has a current row, and the list is
                    // rebound; failures in these steps are ignored and the form still closes.
                    _folder.SynchronizationNeeded = true;
                    if (_formMessages != null && _formMessages.dataGridViewMessages.CurrentRow != null) {
                        DataRowView rowView = _formMessages.dataGridViewMessages.Rows[0].DataBoundItem as DataRowView;
                        if (rowView != null) {
                            rowView.Row.Delete();
                        }
                    }
                    try {
                        if (_formMessages != null) {
                            _formMessages.BindData(true, 0);
                        }
                    } catch {
                    }
                } catch {
                }
                forceClose = true;
                Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            } finally {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the custom uid header of the message; a missing header gives null, and the
        /// passed value is returned only when reading the header throws.
        /// </summary>
        public static string GetMessageUid(MailMessage mailMessage, string messageUid = null) {
            try {
                messageUid = mailMessage.Headers["X-EasyEmailMessageUid"];
            } catch {
            }
            return messageUid;
        }

        private string SaveMessageToSpecialFolder(MailMessage mailMessage, DateTime messageDate, string folderType, string flagsStr, bool uploadToIMAPServer) {
            return SaveMessageToSpecialFolder(mailMessage, messageDate, folderType, flagsStr, uploadToIMAPServer, null);
        }

        /// <summary>
        /// Files a message in the account's folder of the given special type; with no such folder
        /// nothing happens and null is returned. For an IMAP account with upload requested, the
        /// server's uid is used for the local copy; a failed upload is shown, and a null server uid
        /// stores nothing locally. Otherwise the message is stored locally under the given uid, or
        /// a new hyphenated GUID, and that uid is returned.
        /// </summary>
        private string SaveMessageToSpecialFolder(MailMessage mailMessage, DateTime messageDate, string folderType, string flagsStr, bool uploadToIMAPServer, string messageUid) {
            string savedUid = null;
            if (messageUid == null) {
                messageUid = Guid.NewGuid().ToString();
            }
            C_Folder folder = messages.GetSpecialFolder(Account, folderType);
            if (folder != null) {
                C_Folders folders = new C_Folders(Account);
                if (uploadToIMAPServer && Account.ServerTypeIncoming == C_Email.AccountType.IMAP) {
                    try {
                        C_Email email = new C_Email();
                        savedUid = email.UploadMessage(mailMessage, folder, flagsStr, messageDate);
                        if (savedUid != null) {
                            folders.AddMessage(folder, mailMessage, flagsStr, savedUid);
                        }
                    } catch (Exception ex) {
                        C_Exception.ShowException(ex);
                    }
                } else {
                    folders.AddMessage(folder, mailMessage, flagsStr, messageUid);
                    savedUid = messageUid;
                }
            }
            return savedUid;
        }

        private string SaveMessageToOutputFolder(MailMessage mailMessage, DateTime messageDate, string folderType, string flagsStr, bool uploadToIMAPServer, string messageUid) {
            string savedUid = null;
            if (messageUid == null) {
                try {
                    messageUid = mailMessage.Headers["X-EasyEmailMessageUid"];
                } catch {
                    messageUid = Guid.NewGuid().ToString();
                }
            }
            C_Folder folder = messages.GetSpecialFolder(Account, folderType);
            if (folder != null) {
                C_Folders folders = new C_Folders(Account);
                folders.AddMessage(folder, mailMessage, flagsStr, messageUid);
                savedUid = messageUid;
            }
            return savedUid;
        }

        /// <summary>
        /// Fills the form from a stored message row for the given type, and the type chooses which
        /// fields are copied and how the body is quoted. The raw source's first 500 characters are
        /// searched for a Delivered-To header, whose value becomes the From text. Replies quote the
        /// sender and body, forwards add a header block, and drafts restore their sender. Any error
        /// is shown, and Updated is cleared at the end since every fill marks the form changed.
        /// </summary>
        public void LoadFromRow(DataRow row, MessageType messageType) {
            _messageType = messageType;
            try {
                Encoding encoding = Encoding.UTF8;
                LoadComboboxFromItems();
                string source = C_Functions.GetFieldBlobString(row, "Source", encoding);
                string deliveredToHeader = "Delivered-To:";
                string deliveredTo = string.Empty;
                try {
                    if (source != null) {
                        int headerIndex = source.IndexOf(deliveredToHeader, 0, Math.Min(500, source.Length), StringComparison.CurrentCultureIgnoreCase);
                        if (headerIndex >= 0) {
                            int lineEnd = source.IndexOf("\n", headerIndex);
                            if (lineEnd > headerIndex) {
                                string headerValue = source.Substring(headerIndex + deliveredToHeader.Length, lineEnd - headerIndex - deliveredToHeader.Length).Trim('\r');
                                int dashIndex = headerValue.IndexOf("-");
                                if (dashIndex >= 0) {
                                    deliveredTo = headerValue.Substring(dashIndex + 1).Trim();
                                } else {
                                    deliveredTo = headerValue.Trim();
                                }
                            }
                        }
                    }
                } catch {
                }
                comboBoxFrom.Text = deliveredTo;
                _messageUidOriginal = C_Functions.GetFieldValueString(row, "MessageUid");
                try {
                    // An unreadable DateField falls back to the current time for the saved copy's
                    // date.
                    _messageDate = DateTime.Parse(C_Functions.GetFieldValueString(row, "DateField"));
                } catch {
                    _messageDate = DateTime.Now;
                }
                string emailTo = C_Functions.GetFieldValueString(row, "EmailTo");
                string senderText = C_Functions.GetFieldValueString(row, "EmailFrom");
                MailAddress toAddress = null;
                try {
                    if (!string.IsNullOrEmpty(emailTo)) {
                        // Only the first parsed recipient is kept; replies and forwards use it to
                        // choose the From account.
                        toAddress = new MailAddress(EasyEmailClassLibrary.C_EmailAddressParser.Parse(emailTo)[0]);
                    }
                } catch (Exception ex) {
                    C_Exception.ShowException(ex);
                }
                // Cc and Bcc are copied only for drafts, previews and reply-all, and the Bcc panel
                // is shown when either is non-empty.
                if (messageType == MessageType.Draft || messageType == MessageType.Preview || messageType == MessageType.ReplyAll) {
                    textBoxCc.Text = C_Functions.GetFieldValueString(row, "Cc");
                    textBoxBcc.Text = C_Functions.GetFieldValueString(row, "Bcc");
                }
                ShowHideBcc(textBoxBcc.Text.Length > 0 || textBoxCc.Text.Length > 0);
                textBoxTo.Text = emailTo;
                textBoxSubject.Text = C_Functions.GetFieldValueString(row, "Subject");
                string dateText = C_Functions.GetFieldValueString(row, "DateField");
                DateTime date = DateTime.Now;
                try {
                    date = DateTime.Parse(dateText);
                } catch {
                }
                // Text bodies have CRLF turned into "<br>" so they render in the HTML editor; HTML
                // bodies fall back to the text body, converted the same way, when empty.
                if (C_Functions.GetFieldValueString(row, "BodyType") == C_Email.BodyType.TEXT.ToString()) {
                    bodyText = C_Functions.GetFieldBlobString(row, "BodyText", encoding);
                    if (!string.IsNullOrEmpty(bodyText)) {
                        bodyText = bodyText.Replace("\r\n", "<br>");
                    }
                } else {
                    bodyText = C_Functions.GetFieldBlobString(row, "BodyHtml", encoding);
                    if (string.IsNullOrEmpty(bodyText)) {
                        bodyText = C_Functions.GetFieldBlobString(row, "BodyText", encoding);
                        if (!string.IsNullOrEmpty(bodyText)) {
                            bodyText = bodyText.Replace("\r\n", "<br>");
                        }
                    }
                }
                if (messageType == MessageType.Preview) {
                    c_AttachmentPanelButtons.checkBoxPreview.Checked = true;
                }
                if (messageType == MessageType.Draft) {
                    c_AttachmentPanelButtons.checkBoxPreview.Checked = true;
                    comboBoxFrom.Text = senderText;
                }
                if (messageType == MessageType.Reply || messageType == MessageType.ReplyAll) {
                    MailAddress senderAddress = null;
                    try {
                        senderAddress = new MailAddress(senderText);
                    } catch (Exception ex) {
                        MessageBox.Show(ex.Message);
                    }
                    if (senderAddress != null) {
                        textBoxTo.Text = senderAddress.ToString();
                        try {
                            // Selects the From item equal to the lowercased address the message
                            // was sent to; items in display form do not match, and any failure
                            // leaves the selection alone.
                            int fromIndex = comboBoxFrom.Items.IndexOf(toAddress.Address.ToLower());
                            if (fromIndex >= 0) {
                                comboBoxFrom.SelectedIndex = fromIndex;
                            }
                        } catch {
                        }
                    }
                    if (messageType == MessageType.ReplyAll) {
                        try {
                            string otherRecipients = string.Empty;
                            string[] recipients = C_Email.GetEmailAddresses(emailTo);
                            MailAddress ownAddress = null;
                            try {
                                ownAddress = new MailAddress(comboBoxFrom.Text);
                            } catch (Exception ex) {
                                MessageBox.Show(ex.Message);
                            }
                            for (int i = 0; i < recipients.Length; i++) {
                                try {
                                    MailAddress recipient = new MailAddress(recipients[i]);
                                    if (ownAddress == null || recipient.Address.ToLower() != ownAddress.Address.ToLower()) {
                                        otherRecipients = otherRecipients + recipient.ToString() + ", ";
                                    }
                                } catch (Exception ex) {
                                    MessageBox.Show(ex.Message);
                                }
                            }
                            if (!string.IsNullOrEmpty(otherRecipients)) {
                                otherRecipients = otherRecipients.Trim(',', ';', ' ');
                                textBoxTo.Text = textBoxTo.Text + ", " + otherRecipients;
                            }
                        } catch {
                        }
                    }
                    string senderHtml = senderText;
                    if (senderHtml != null) {
                        senderHtml = senderHtml.Replace("\"", "");
                        // A sender that is no single address is quoted as its text.
                        try {
                            MailAddress quotedSender = new MailAddress(senderHtml);
                            // A parsed sender becomes its display name followed by a link to its
                            // address inside angle brackets.
                            senderHtml = quotedSender.DisplayName + " <<A href=\"" + quotedSender.Address + "\" target=\"_blank\">" + quotedSender.Address + "</A>>";
                        } catch (Exception) {
                            senderHtml = senderHtml.Replace("<", "&lt;").Replace(">", "&gt;");
                        }
                    }
                    textBoxSubject.Text = "Re: " + textBoxSubject.Text;
                    // The quoted body sits in a blockquote with a grey left border, under two
                    // blank lines and a line with the date as year/month/day without leading zeros
                    // and the sender.
                    bodyText = "<blockquote style=\"margin:0 0 0 .8ex;border-left:1px #ccc solid;padding-left:1ex\">" + bodyText + "</blockquote>";
                    bodyText = "<br><br>" + date.ToString("yyyy\\/M\\/d") + " " + senderHtml + "\r\n" + bodyText;
                }
                // A forward takes the original recipient as From, empties To, and puts a header
                // block with sender, date, subject and escaped recipients above the body.
                if (messageType == MessageType.Forward) {
                    try {
                        if (toAddress != null) {
                            comboBoxFrom.Text = toAddress.Address.ToLower();
                        }
                    } catch (Exception ex) {
                        C_Exception.ShowException(ex);
                    }
                    textBoxTo.Text = "";
                    string forwardHeader = "<br><br>---------- Forwarded message ----------<br>";
                    string forwardSender = senderText;
                    if (forwardSender != null) {
                        forwardSender = forwardSender.Replace("\"", "");
                        // A sender that is no single address is quoted as its text.
                        try {
                            MailAddress forwardAddress = new MailAddress(forwardSender);
                            forwardHeader = forwardHeader + "From: <b>" + forwardAddress.DisplayName + "</b> &lt;" + forwardAddress.Address + "&gt;<br>";
                        } catch (Exception) {
                            forwardHeader = forwardHeader + "From: " + forwardSender.Replace("<", "&lt;").Replace(">", "&gt;") + "<br>";
                        }
                    }
                    forwardHeader = forwardHeader + "Date: " + date.ToString("yyyy\\/M\\/d") + "<br>";
                    forwardHeader = forwardHeader + "Subject: " + textBoxSubject.Text + "<br>";
                    if (emailTo != null) {
                        forwardHeader = forwardHeader + "To: " + emailTo.Replace("<", "&lt;").Replace(">", "&gt;") + "<br><br>";
                    }
                    textBoxSubject.Text = "Fwd: " + textBoxSubject.Text;
                    bodyText = forwardHeader + bodyText;
                }
                // A body with no exact "<body>" tag, ignoring case, is wrapped in an HTML and Body
                // element so the editor gets a full document.
                if (bodyText.IndexOf("<body>", StringComparison.InvariantCultureIgnoreCase) < 0) {
                    bodyText = "<Html><Body>" + bodyText + "</Body></Html>";
                }
                // Replies take no attachments from the original; other types load them from the
                // row into the panel.
                if (messageType != MessageType.Reply && messageType != MessageType.ReplyAll) {
                    c_AttachmentPanelButtons.c_AttachmentsPanel.RowDetail = row;
                    Attachments = c_AttachmentPanelButtons.c_AttachmentsPanel.Attachments;
                }
                c_AttachmentPanelButtons.Visible = c_AttachmentPanelButtons.c_AttachmentsPanel.Controls.Count > 0;
                // For replies and forwards the current template wraps the quoted body at its first
                // %body%; a template without the placeholder leaves the body unchanged.
                if (messageType == MessageType.Forward || messageType == MessageType.Reply || messageType == MessageType.ReplyAll) {
                    try {
                        DataRowView template = bindingSourceTemplate.Current as DataRowView;
                        if (template != null) {
                            string templateText = Global_Fun.GetFieldValueString(template.Row, "TemplateText");
                            if (templateText != null) {
                                int bodyIndex = templateText.IndexOf("%body%", 0, StringComparison.CurrentCultureIgnoreCase);
                                if (bodyIndex >= 0) {
                                    templateText = templateText.Remove(bodyIndex, 6);
                                    bodyText = templateText.Insert(bodyIndex, bodyText);
                                }
                            }
                        }
                    } catch (Exception ex) {
                        C_Exception.ShowException(ex);
                    }
                }
                // The body is set three times in order: as loaded, with cid: links pointed into
                // the temp folder, then with those links renamed after the saved image files.
                c_EmailEditor.TextHtml = bodyText;
                c_EmailEditor.TextHtml = ShowEmbededImages(c_EmailEditor.TextHtml);
                c_EmailEditor.TextHtml = SaveEmbededImages(false, c_EmailEditor.TextHtml);
                c_EmailEditor.webBrowserEditor.Refresh(WebBrowserRefreshOption.Completely);
            } catch (Exception ex) {
                C_Exception.ShowException(ex);
            }
            Updated = false;
        }

        /// <summary>
        /// Writes embedded images to the temp folder and rewrites links to them, only when not
        /// secure and after ShowEmbededImages found a cid: source. Each attachment goes to
        /// _tempPath plus its name with angle brackets trimmed; a name whose full path leaves that
        /// folder, such as "..\x.png", is skipped. Links by temp path plus Content-ID or by "cid:"
        /// plus Content-ID are replaced with the path by name, then the file is saved. A failing
        /// attachment is skipped.
        /// </summary>
        private string SaveEmbededImages(bool secure, string bodyHtml) {
            string html = bodyHtml;
            if (!secure && isEmbededImage) {
                string baseFolder = Path.GetFullPath(_tempPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (EasyEmailClassLibrary.C_Attachment item in c_AttachmentPanelButtons.c_AttachmentsPanel.Controls) {
                    try {
                        string fileName = _tempPath + "\\" + item.Attachment.Name.Trim('<', '>');
                        if (!Path.GetFullPath(fileName).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase)) {
                            continue;
                        }
                        string directory = Path.GetDirectoryName(fileName);
                        if (!Directory.Exists(directory)) {
                            Directory.CreateDirectory(directory);
                        }
                        html = html.Replace(directory + "\\" + item.Attachment.ContentId, directory + "\\" + item.Attachment.Name);
                        html = html.Replace("cid:" + item.Attachment.ContentId, directory + "\\" + item.Attachment.Name);
                        item.SaveAttachmentAs(item.Attachment, fileName, false);
                    } catch {
                    }
                }
            }
            return html;
        }

        /// <summary>
        /// Points every cid: image source at the temp folder: from each "src=" the first following
        /// "\"cid:" is used, or "'cid:" when there is none, and "cid:" is replaced with _tempPath
        /// and a backslash. So src="cid:img1" becomes src="&lt;_tempPath&gt;\img1". The search
        /// restarts after each change and stops when no "src=" is left.
        /// </summary>
        private string ShowEmbededImages(string bodyHtml) {
            int searchStart = 0;
            int srcIndex = 0;
            while (srcIndex >= 0) {
                srcIndex = bodyHtml.IndexOf("src=", searchStart, StringComparison.CurrentCultureIgnoreCase);
                if (srcIndex >= 0) {
                    int cidIndex = bodyHtml.IndexOf("\"cid:", srcIndex, StringComparison.CurrentCultureIgnoreCase);
                    if (cidIndex < 0) {
                        cidIndex = bodyHtml.IndexOf("'cid:", srcIndex, StringComparison.CurrentCultureIgnoreCase);
                    }
                    if (cidIndex >= 0) {
                        isEmbededImage = true;
                        bodyHtml = bodyHtml.Remove(cidIndex + 1, 4);
                        bodyHtml = bodyHtml.Insert(cidIndex + 1, _tempPath + "\\");
                        searchStart = cidIndex + 1;
                    } else {
                        searchStart = srcIndex + 1;
                    }
                }
            }
            return bodyHtml;
        }

        private void webBrowserEditor_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
        }

        private void checkBoxPreview_CheckedChanged(object sender, EventArgs e) {
            c_AttachmentPanelButtons.c_AttachmentsPanel.Preview = c_AttachmentPanelButtons.checkBoxPreview.Checked;
        }

        /// <summary>
        /// Focus goes to To for forwards, since To was emptied, and to the editor otherwise. A bulk
        /// run starts here, once the window is shown. When the shared address table is still null,
        /// a timer polls for it; otherwise suggestions are bound at once.
        /// </summary>
        private void FormMessage_Shown(object sender, EventArgs e) {
            try {
                if (_messageType == MessageType.Forward) {
                    textBoxTo.Focus();
                } else {
                    c_EmailEditor.Focus();
                }
                if (_bulkMail != null) {
                    _bulkMail.RunAll();
                }
            } catch (Exception ex) {
                C_Exception.ShowException(ex);
            }
            timerAddressList.Enabled = Program.FormBuddies.TableAddress == null;
            if (!timerAddressList.Enabled) {
                BindAddressList();
                AddressListDone();
            }
        }

        private void buttonRecipient_Click(object sender, EventArgs e) {
        }

        private void buttonTo_Click(object sender, EventArgs e) {
            AddEmailAddressTo(textBoxTo);
        }

        private void AddEmailAddressTo(Control controlTo) {
            FormBuddyList buddyList = new FormBuddyList(Program.FormBuddies.Buddies.Buddies);
            DialogResult result = buddyList.ShowDialog(this);
            if (result == DialogResult.OK) {
                if (!string.IsNullOrEmpty(controlTo.Text)) {
                    controlTo.Text = controlTo.Text.Trim(',', ';', ' ');
                    if (!string.IsNullOrEmpty(controlTo.Text)) {
                        controlTo.Text += ", ";
                    }
                }
                controlTo.Text += buddyList.GetSelectedAddresses();
                controlTo.Text = controlTo.Text.Trim(' ', ',', ';');
                if (controlTo != null) {
                    controlTo.Focus();
                    TextBox textBox = controlTo as TextBox;
                    if (textBox != null) {
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                }
            }
        }

        private void comboBoxTo_TextChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Parses the chosen item and finds the account with the same address, ignoring case;
        /// EmailFrom takes the account address with its UserName as display name, or the chosen
        /// address if that fails. The Account setter then rewrites the combo text. With no matching
        /// account EmailFrom is unchanged, though the form is still marked changed and the tooltip
        /// updated.
        /// </summary>
        private void comboBoxFrom_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxFrom.SelectedItem != null) {
                try {
                    MailAddress selectedAddress = new MailAddress(comboBoxFrom.SelectedItem.ToString());
                    foreach (C_Account account in Program.FormSettings.Accounts) {
                        if (account.EmailAddress != null && account.EmailAddress.ToLower() == selectedAddress.Address.ToLower()) {
                            try {
                                EmailFrom = new MailAddress(account.EmailAddress, account.UserName);
                            } catch {
                                EmailFrom = selectedAddress;
                            }
                            Account = account;
                            break;
                        }
                    }
                    Updated = true;
                    toolTip.SetToolTip(comboBoxFrom, comboBoxFrom.SelectedItem.ToString());
                } catch (Exception ex) {
                    C_Exception.ShowException(ex);
                }
            }
        }

        private void comboBoxTo_SelectedIndexChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Stores the address list from the worker, copies the To autocomplete entries to Cc and
        /// Bcc, and ends the wait cursors on all three boxes.
        /// </summary>
        private void backgroundWorkerEmailList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Result != null) {
                _emailList = e.Result as SortedList;
                AddEmailListTo(null);
                CopyAutocompleteFromTo(textBoxTo.AutoCompleteCustomSource, textBoxCc.AutoCompleteCustomSource);
                CopyAutocompleteFromTo(textBoxTo.AutoCompleteCustomSource, textBoxBcc.AutoCompleteCustomSource);
            }
            textBoxTo.UseWaitCursor = false;
            textBoxCc.UseWaitCursor = false;
            textBoxBcc.UseWaitCursor = false;
        }

        /// <summary>
        /// Runs on the worker thread and only queries the database, so no control is touched here.
        /// </summary>
        private void backgroundWorkerEmailList_DoWork(object sender, DoWorkEventArgs e) {
            e.Result = CreateEmailList();
        }

        private void linkLabelBcc_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ShowHideBcc(!panelBcc.Visible);
        }

        private void buttonCc_Click(object sender, EventArgs e) {
            AddEmailAddressTo(textBoxCc);
        }

        private void buttonAddCc_Click(object sender, EventArgs e) {
            AddEmailAddressTo(textBoxCc);
        }

        private void buttonAddBcc_Click(object sender, EventArgs e) {
            AddEmailAddressTo(textBoxBcc);
        }

        private void buttonBcc_Click(object sender, EventArgs e) {
            AddEmailAddressTo(textBoxBcc);
        }

        /// <summary>
        /// Restarting the timer delays the search until typing pauses; To searches only while it
        /// has focus, so text set by code elsewhere does not open the list.
        /// </summary>
        private void textBoxTo_TextChanged(object sender, EventArgs e) {
            Updated = true;
            _selectedControl = sender as Control;
            timerAddressSearch.Enabled = false;
            if (textBoxTo.Focused) {
                timerAddressSearch.Enabled = true;
            }
        }

        private void textBoxCc_TextChanged(object sender, EventArgs e) {
            Updated = true;
            _selectedControl = sender as Control;
            timerAddressSearch.Enabled = false;
            timerAddressSearch.Enabled = true;
        }

        private void textBoxBcc_TextChanged(object sender, EventArgs e) {
            Updated = true;
            _selectedControl = sender as Control;
            timerAddressSearch.Enabled = false;
            timerAddressSearch.Enabled = true;
        }

        /// <summary>
        /// The subject tooltip shows the full text, which may not fit the box.
        /// </summary>
        private void textBoxSubject_TextChanged(object sender, EventArgs e) {
            Updated = true;
            toolTip.SetToolTip(sender as Control, (sender as Control).Text);
        }

        /// <summary>
        /// Unless forced, asks before closing during a send and, if the form or editor has changes,
        /// before discarding them; a No to either cancels the close.
        /// </summary>
        private void FormMessage_FormClosing(object sender, FormClosingEventArgs e) {
            if (!forceClose) {
                if (_emailIsSending && MessageBox.Show(this, Properties.Resources.EmailIsSendingNow, Properties.Resources.Warning, MessageBoxButtons.YesNo) != DialogResult.Yes) {
                    e.Cancel = true;
                }
                if (!Updated) {
                    Updated = c_EmailEditor.Updated;
                }
                // A close already refused during a send is not asked about again.
                if (Updated && !e.Cancel) {
                    DialogResult result = MessageBox.Show(C_Localization.GetResouceString("MessageUpdated"), C_Localization.GetResouceString("MessageUpdatedTitle"), MessageBoxButtons.YesNo);
                    e.Cancel = result == DialogResult.No;
                }
            }
            if (!e.Cancel) {
                DisposeAttachments();
            }
        }

        private void buttonSource_Click(object sender, EventArgs e) {
        }

        private void contextMenuStripMessage_Opening(object sender, CancelEventArgs e) {
        }

        private void editHtmlSourceToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void c_HtmlEditor_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Sets every attachment's check box to the state of the select-all box; each child of the
        /// panel is cast to C_Attachment.
        /// </summary>
        private void checkBoxAll_CheckedChanged(object sender, EventArgs e) {
            foreach (EasyEmailClassLibrary.C_Attachment item in c_AttachmentPanelButtons.c_AttachmentsPanel.Controls) {
                item.checkBoxAttachment.Checked = c_AttachmentPanelButtons.checkBoxAll.Checked;
            }
        }

        private void buttonSaveAttachment_Click(object sender, EventArgs e) {
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// With an image on the clipboard, saves it as JPEG into memory and attaches it as
        /// ImageN.jpg, then advances the counter; without an image nothing happens.
        /// </summary>
        private void AddAttachmentFromClipboard() {
            if (Clipboard.ContainsImage()) {
                MemoryStream stream = new MemoryStream();
                Clipboard.GetImage().Save(stream, ImageFormat.Jpeg);
                Attachment attachment = new Attachment(stream, "Image" + ClipboardIndex.ToString() + ".jpg", "image/jpg");
                ClipboardIndex += 1;
                AddAttachment(attachment);
            }
        }

        private void toolStripMenuItemPaste_Click(object sender, EventArgs e) {
            AddAttachmentFromClipboard();
        }

        /// <summary>
        /// Releases the form's resources, each step in its own try so one failure does not stop the
        /// rest. Setting _bulkNextMessage releases a bulk preview loop that is still waiting, and
        /// the window position is saved last.
        /// </summary>
        private void FormMessage_FormClosed(object sender, FormClosedEventArgs e) {
            c_AttachmentPanelButtons.c_AttachmentsPanel.AttachmentsClear(true);
            if (emailContent != null) {
                try {
                    emailContent.Dispose();
                    emailContent = null;
                } catch {
                }
            }
            try {
                c_EmailEditor.Dispose();
                c_EmailEditor = null;
                c_AttachmentPanelButtons.Dispose();
            } catch {
            }
            try {
                backgroundWorkerEmailList.Dispose();
                backgroundWorkerEmailList = null;
            } catch {
            }
            DisposeMailmessage();
            try {
                _dsTemplates.Dispose();
                _dsTemplates = null;
            } catch {
            }
            try {
                BindingSourceAddressList.Dispose();
                BindingSourceAddressList = null;
            } catch {
            }
            _bulkNextMessage = true;
            GC.Collect();
            C_Functions.SaveControlPosition(this);
        }

        /// <summary>
        /// Closes each attachment stream and disposes the message, then clears the field; with no
        /// message the error is swallowed, so a second call does nothing.
        /// </summary>
        private void DisposeMailmessage() {
            try {
                try {
                    foreach (Attachment attachment in mailMessage.Attachments) {
                        try {
                            attachment.ContentStream.Close();
                            attachment.ContentStream.Dispose();
                        } catch {
                        }
                    }
                } catch {
                }
                mailMessage.Dispose();
                mailMessage = null;
            } catch {
            }
        }

        /// <summary>
        /// Only a form opened from a message list refreshes it: the list is told to notify, marked
        /// stale, and every window is notified for its selected account or for all.
        /// </summary>
        private void SynchronizeFolders() {
            try {
                if (_formMessages != null) {
                    _formMessages.NotifyMe = true;
                    _formMessages.MessagesAreUpdated = false;
                    if (_formMessages.SelectedAccount != null) {
                        Program.FormBuddies.NotifyAll(_formMessages.SelectedAccount);
                    } else {
                        Program.FormBuddies.NotifyAll();
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Files dropped on the message panel are attached; other data is ignored.
        /// </summary>
        private void panelMessage_DragDrop(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                AttachFiles(fileNames);
            }
        }

        private void panelMessage_DragEnter(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void c_HtmlEditor_DragDrop(object sender, DragEventArgs e) {
        }

        /// <summary>
        /// The editor accepts dragged text as a copy.
        /// </summary>
        private void c_HtmlEditor_DragEnter(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.Text)) {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void c_AttachmentPanelButtons_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Applies the chosen template, asking first unless _firstTimeSetTemplate is set. On No the
        /// combo is moved back to the earlier position with _cancelTemplate raised, so the event
        /// this raises is ignored.
        /// </summary>
        private void comboBoxTemplate_SelectedIndexChanged(object sender, EventArgs e) {
            if (_cancelTemplate) {
                _cancelTemplate = false;
                return;
            }
            int previousPosition = bindingSourceTemplate.Position;
            bindingSourceTemplate.Position = ((ComboBox)sender).SelectedIndex;
            if (bindingSourceTemplate.Position >= 0) {
                bool applyTemplate = true;
                if (!_firstTimeSetTemplate && MessageBox.Show(Properties.Resources.EmailTemplateOverwrite, Properties.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) {
                    applyTemplate = false;
                }
                if (applyTemplate) {
                    SetEmailTemplate(bindingSourceTemplate.Current as DataRowView);
                } else {
                    _cancelTemplate = true;
                    comboBoxTemplate.SelectedIndex = previousPosition;
                }
            }
        }

        /// <summary>
        /// After the template editor closes with OK the templates are rebound and the current one
        /// is applied to the body without a question.
        /// </summary>
        private void linkLabelTemplates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            FormEmailTemplate formTemplate = new FormEmailTemplate(_dsTemplates);
            if (formTemplate.ShowDialog() == DialogResult.OK) {
                BindEmailTemplate();
                if (bindingSourceTemplate.Position >= 0) {
                    SetEmailTemplate(bindingSourceTemplate.Current as DataRowView);
                }
            }
        }

        private void comboBoxTemplate_DropDown(object sender, EventArgs e) {
        }

        private void comboBoxTemplate_DropDownClosed(object sender, EventArgs e) {
        }

        /// <summary>
        /// Ctrl+V and Shift+Insert both try to attach a clipboard image; text paste in the focused
        /// control is not prevented.
        /// </summary>
        private void FormMessage_KeyDown(object sender, KeyEventArgs e) {
            if (e.Control && e.KeyCode == Keys.V) {
                AddAttachmentFromClipboard();
            }
            if (e.Shift && e.KeyCode == Keys.Insert) {
                AddAttachmentFromClipboard();
            }
        }

        /// <summary>
        /// The paste-image button shows only while the clipboard holds an image; a clipboard read
        /// error hides it.
        /// </summary>
        private void timerPasteImage_Tick(object sender, EventArgs e) {
            try {
                buttonPasteImage.Visible = Clipboard.ContainsImage();
            } catch {
                buttonPasteImage.Visible = false;
            }
        }

        private void buttonPasteImage_Click(object sender, EventArgs e) {
            AddAttachmentFromClipboard();
        }

        /// <summary>
        /// The clipboard is polled only while the form is visible.
        /// </summary>
        private void FormMessage_VisibleChanged(object sender, EventArgs e) {
            timerPasteImage.Enabled = Visible;
        }

        /// <summary>
        /// Turning bulk preview on closes the wait window, since preview waits for the user.
        /// </summary>
        private void checkBoxBulkPreview_CheckedChanged(object sender, EventArgs e) {
            _bulkWait = checkBoxBulkPreview.Checked;
            if (_bulkWait) {
                CloseFormWait();
            }
        }

        private void listBoxAddress_Click(object sender, EventArgs e) {
            AddAddressFromAddressList();
            listBoxAddress.Visible = false;
        }

        private void listBoxAddress_SelectedIndexChanged(object sender, EventArgs e) {
        }

        private void AddAddressFromAddressList() {
            try {
                if (_selectedControl != null) {
                    _showAddressListBlocked = true;
                    string selectedAddress = listBoxAddress.Items[listBoxAddress.SelectedIndex].ToString();
                    Control control = _selectedControl;
                    string text = control.Text;
                    int separatorIndex = text.LastIndexOfAny(new char[] { ',', ';' });
                    if (separatorIndex >= 0) {
                        text = text.Substring(0, separatorIndex);
                    } else {
                        text = "";
                    }
                    if (!string.IsNullOrEmpty(text)) {
                        text = text.Trim(',', ';', ' ');
                        if (!string.IsNullOrEmpty(text)) {
                            text += ", ";
                        }
                    }
                    text += selectedAddress;
                    text = text.Trim(' ', ',', ';');
                    control.Text = text;
                }
            } catch {
            }
            listBoxAddress.Visible = false;
            if (_selectedControl != null) {
                _selectedControl.Focus();
                TextBox textBox = _selectedControl as TextBox;
                if (textBox != null) {
                    textBox.SelectionStart = textBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// Polls until the shared address table exists, then stops itself and binds the
        /// suggestions.
        /// </summary>
        private void timerAddressList_Tick(object sender, EventArgs e) {
            if (Program.FormBuddies.TableAddress != null) {
                timerAddressList.Enabled = false;
                try {
                    BindAddressList();
                } catch {
                }
                AddressListDone();
            }
        }

        private void AddressListDone() {
            textBoxTo.UseWaitCursor = false;
            textBoxCc.UseWaitCursor = false;
            textBoxBcc.UseWaitCursor = false;
        }

        /// <summary>
        /// Hides the suggestions when the box loses focus, unless focus moved into the list.
        /// </summary>
        private void textBoxTo_Leave(object sender, EventArgs e) {
            if (!listBoxAddress.Focused) {
                listBoxAddress.Visible = false;
            }
        }

        /// <summary>
        /// Escape hides the list; Enter inserts the selected address.
        /// </summary>
        private void listBoxAddress_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                listBoxAddress.Visible = false;
            }
            if (e.KeyCode == Keys.Return) {
                AddAddressFromAddressList();
                listBoxAddress.Visible = false;
            }
        }

        /// <summary>
        /// Down moves focus into the suggestions and selects the first one when there is any.
        /// </summary>
        private void textBoxTo_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Down) {
                try {
                    listBoxAddress.Focus();
                    if (listBoxAddress.Items.Count > 0) {
                        listBoxAddress.SelectedIndex = 0;
                    }
                } catch {
                }
            }
        }

        private void listBoxAddress_DoubleClick(object sender, EventArgs e) {
            AddAddressFromAddressList();
            listBoxAddress.Visible = false;
        }

        /// <summary>
        /// One-shot search: the timer stops itself, and the block flag is cleared after the tick
        /// whether or not it skipped the search.
        /// </summary>
        private void timerAddressSearch_Tick(object sender, EventArgs e) {
            timerAddressSearch.Enabled = false;
            if (!_showAddressListBlocked) {
                AddEmailListTo(_selectedControl);
            }
            _showAddressListBlocked = false;
        }

        private void FormMessage_MouseClick(object sender, MouseEventArgs e) {
            listBoxAddress.Visible = false;
        }

        /// <summary>
        /// Set by LoadFromRow; it decides which fields are copied, how the body is quoted and where
        /// focus goes when the form is shown.
        /// </summary>
        public enum MessageType {
            New = 0,
            Preview = 1,
            Draft = 2,
            Reply = 3,
            ReplyAll = 4,
            Forward = 5,
        }
    }
}
