/*
 * Drives the main message window: it lists the messages of the selected folder or buddy in a grid
 * and shows the chosen message in detail panes. The constructor reads settings from
 * Program.FormSettings and Program.FormBuddies, caches the envelope, star and attachment icons as
 * byte arrays, and subscribes to the move-message progress event of the shared C_Messages object.
 * BindData builds the search SQL, records whether it differs from the previous search, and then
 * either hands it to backgroundWorkerSearch or fills dsMessages on the calling thread. After a
 * fill, AddVirtualColumns gives the messages table its computed and display-only columns. Each
 * database step closes the shared sqLite connection when it finishes, in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using EasyEmailClient.Properties;
using HtmlEditorClassLibrary;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.IMAP.Server;
using LumiSoft.Net.IO;
using LumiSoft.Net.Mime;
using LumiSoft.Net.Mime.vCard;
using LumiSoft.Net.SMTP.Client;
using System.Data.Common;

namespace EasyEmailClient
{
    ///*********************************************************************************************************
    ///*********************************************************************************************************
    public partial class FormMessages : Form
    {
        private int _offset;
        private DataTable tabDetail;
        private DataRow rowDetail;
        private bool foundUnsecureTag;
        private C_Buddy _selectedBuddy;
        private C_Account _selectedAccount;
        private C_Folder _selectedFolder;
        private string _selectedFolderId;
        private string _selectedServerIncomin;
        private string _selectedLoginName;
        private string _selectedFolderName;
        private string _selectedBuddyEmail;
        private string _searchText;
        private DataRow currentFolderRow;
        private DataRow currentMessageRow;
        private string currentFolderAttr;
        private C_Account currentAccount;
        private Control _selectedControl;
        private bool _messagesAreUpdated;
        /// <summary>
        /// Icon bytes cached once by the constructor from the image lists; the Flag and Attachment
        /// columns of the messages table are typed byte[] so that rows can hold these values.
        /// </summary>
        private byte[] bytesOpen;
        private byte[] bytesOpenStar;
        private byte[] bytesClosed;
        private byte[] bytesClosedStar;
        private byte[] bytesAttachment;
        /// <summary>Shown by the image columns for a row without an icon (DBNull).</summary>
        private readonly System.Drawing.Bitmap _emptyImage = new System.Drawing.Bitmap(1, 1);
        private int messagesCount;
        private int messagesUnread;
        private MemoryStream memoryStreamSource;
        private LumiSoft.Net.Mail.Mail_Message mimeSource;
        private StartMode _startMode;
        private C_Account _openAccount;
        private string _tempPath;
        private bool isEmbededImage;
        private bool _notifyMe;
        private DataGridViewColumn _lastSortedColumn;
        private bool _gridCtrlPressed;
        private Control _focusedControl;
        private KeyEventArgs _lastKeyDown;
        private DataGridViewRow _rowFrom;
        private C_UsLib.C_AppInfo.TStatValue _statValue;
        private DataRowView _currentRow;
        private string _sqlWherePriority;
        private string _sqlOrderByPriority;
        private IContainer components;
        private Panel panelBottom;
        private Panel panelTop;
        private SplitContainer splitContainerMain;
        private SplitContainer splitContainerMessages;
        private LinkLabel linkLabelEnableBlockedImages;
        private Label labelBlockedImages;
        private BackgroundWorker backgroundWorkerAttachment;
        private Panel panelBody;
        private FlowLayoutPanel flowLayoutPanelDetail;
        private Label labelFromTitle;
        private Label labelFrom;
        private LinkLabel linkLabelFrom;
        private Label labelDate;
        private Label labelToDescription;
        private Label labelTo;
        private Panel panelWebBrowser;
        private FlowLayoutPanel flowLayoutPanelBlocked;
        private Label labelFolders;
        private RichTextBox richTextBoxMessage;
        private Panel panelTextMessage;
        private ContextMenuStrip contextMenuStripClipboard;
        private ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private Panel panelMessages;
        private Panel panelSearch;
        private System.Windows.Forms.Timer timerSearch;
        private BackgroundWorker backgroundWorkerSearch;
        private CheckBox checkBoxFullText;
        private Label labelSearchIn;
        private ToolStrip toolStripMain;
        private ToolStripButton toolStripButtonNewMessage;
        private ToolStripButton toolStripButtonReplay;
        private ToolStripButton toolStripButtonReplayAll;
        private Panel panelFolders;
        private Panel panelBuddy;
        private ImageList imageListBuddies;
        private Label labelBuddyTitle;
        private Label labelBuddyName;
        private Button buttonSearch;
        private Panel panelBodyMain;
        private ToolStripButton toolStripButtonForward;
        private ToolStripButton toolStripButtonDelete;
        private ToolStrip toolStripRight;
        private ToolStripButton toolStripButtonClose;
        private FlowLayoutPanel flowLayoutPanelSubject;
        private ToolStripButton toolStripButtonUnread;
        private ToolStripButton toolStripButtonRead;
        private System.Windows.Forms.Timer timerAttachments;
        private CheckBox checkBoxAll;
        private BackgroundWorker backgroundWorkerMessages;
        private System.Windows.Forms.Timer timerMessages;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ImageList imageList;
        private ToolStripButton toolStripButtonStar;
        private ToolStripButton toolStripButtonUnstar;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonRefresh;
        public TreeView treeViewFolders;
        private ToolStripStatusLabel toolStripStatusLabelCounts;
        private System.Windows.Forms.Timer timerRead;
        private ContextMenuStrip contextMenuStripGrid;
        private ToolStripMenuItem sortByFromToolStripMenuItemAscending;
        private ToolStripMenuItem sortByFromToolStripMenuItemDescending;
        private Button buttonSort;
        private ToolTip toolTip;
        private ToolStripMenuItem sortByDateDescendingToolStripMenuItem;
        private ToolStripMenuItem sortBySubjectAscendingToolStripMenuItem;
        private ToolStripMenuItem sortBySubjectDescendingToolStripMenuItem;
        private ToolStripMenuItem sortByFlagAscendingToolStripMenuItem;
        private ToolStripMenuItem sortByFlagDescendingToolStripMenuItem;
        private ToolStripMenuItem sortBySizeAscendingToolStripMenuItem;
        private ToolStripMenuItem sortBySizeDescendingToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabelSize;
        private ToolStripStatusLabel toolStripStatusLabelFolder;
        private ToolStrip toolStripSenior;
        private ToolStripButton toolStripButtonPrevMessage;
        private ToolStripButton toolStripButtonNextMessage;
        private ToolStripButton toolStripButtonPrevUnread;
        private ToolStripButton toolStripButtonNextUnread;
        private Panel panelSenior;
        private SplitContainer splitContainerGrid;
        private Label labelCcDescription;
        private Label labelCc;
        private Label labelBccDescription;
        private Label labelBcc;
        private C_HtmlEditor c_HtmlEditor;
        private ToolStripMenuItem toolStripMenuItemOpen;
        private ToolStripTextBox toolStripTextBox1;
        private ToolStripMenuItem sortByDateAscendingToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemReplay;
        private ToolStripSeparator toolStripSeparatorUnread;
        private ToolStripMenuItem toolStripMenuItemForward;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripMenuItem toolStripMenuItemUnread;
        private ToolStripMenuItem toolStripMenuItemRead;
        private ToolStripMenuItem toolStripMenuItemStar;
        private ToolStripMenuItem toolStripMenuItemUnstar;
        private C_AttachmentPanelButtons c_AttachmentPanelButtons;
        private Label labelEmpty;
        private Panel panelSubject;
        private Panel panelButtonOpen;
        private Button buttonOpen;
        private LinkLabel labelSubject;
        private Label labelEmptySubject;
        private ToolStripButton toolStripButtonSpam;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripDropDownButton toolStripDropDownButtonMove;
        private ToolStripMenuItem toolStripMenuItemSpam;
        private ContextMenuStrip contextMenuStripFolders;
        private ToolStripMenuItem toolStripMenuItemCreateFolder;
        private ToolStripMenuItem toolStripMenuItemRemoveFolder;
        private ToolStripMenuItem renameFolderToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButtonCopy;
        private ToolStripMenuItem toolStripMenuItemPrint;
        private ImageList imageListAttachment;
        private Panel PanelNoMessages;
        private ToolStripButton toolStripButtonPrint;
        private ToolStripSeparator toolStripSeparator2;
        private LinkLabel linkLabelAllBuddies;
        private BindingSource bindingSourceMessages;
        public TextBox textBoxSearch;
        private ToolStripMenuItem toolStripMenuItemMessageSource;
        public DataGridView dataGridViewMessages;
        private ToolStripProgressBar toolStripProgressBarSearch;
        private ToolStripMenuItem toolStripMenuItemImport;
        private ToolStripMenuItem toolStripMenuItemExportMessages;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem toolStripMenuItemReplayAll;
        public ToolStripStatusLabel toolStripStatusLabelSynchro;
        private System.Windows.Forms.Timer timerShowAccountStatus;
        private System.Windows.Forms.Timer timerAttachmentsDequeue;
        private LinkLabel linkLabelLicenseExpired;
        private ToolStripStatusLabel toolStripStatusLabelAntispam;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ComboBox comboBoxMark;
        private System.Windows.Forms.Timer timerShowMessageDetails;
        private ToolStripStatusLabel toolStripStatusLabel2;
        public ToolStripStatusLabel toolStripStatusLabelError;
        private ToolStripButton toolStripButtonPrevStared;
        private ToolStripButton toolStripButtonNextStared;
        private ToolStripMenuItem toolStripMenuItemDeleteDb;
        private DataGridViewImageColumn ColumnFlag;
        private DataGridViewCheckBoxColumn ColumnMark;
        private DataGridViewTextBoxColumn ColumnTitle;
        private DataGridViewImageColumn ColumnIsAttachment;
        private DataGridViewTextBoxColumn ColumnDateStr;
        private DataGridViewTextBoxColumn ColumnSubject;
        private DataGridViewTextBoxColumn ColumnEmailFrom;
        private DataGridViewTextBoxColumn ColumnFlags;
        private DataGridViewTextBoxColumn Columnid;
        private DataGridViewTextBoxColumn ColumnSize;
        private DataGridViewTextBoxColumn ColumnAttachmentsText;
        private DataGridViewTextBoxColumn ColumnMessageGuid;
        private ToolStripMenuItem toolStripMenuItemOldMessages;
        private ContextMenuStrip contextMenuStripRichEdit;
        private ToolStripMenuItem toolStripMenuItemRichEditClipboard;
        private ToolStripMenuItem toolStripMenuItemRichEditPrint;
        private LinkLabel linkLabelNoMessages;
        private Label LabelNoMessages;
        /// <summary>
        /// One connection wrapper shared by every database step of the form; each step closes it
        /// afterwards through CloseConnection or sqLite.CloseConnection.
        /// </summary>
        private C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);
        private C_Data _data = new C_Data();
        private C_Messages messages = new C_Messages();
        private C_Email email = new C_Email();
        private int forceScrollPos = -1;
        private int autoSelectColumnIndex = 2;
        private int maxSplitter = 334;
        /// <summary>
        /// The data set bound to the grid. BindData recreates it when null, clears its rows before
        /// a new search, and merges fresh results into it, so its table objects and added columns
        /// survive across searches.
        /// </summary>
        private DataSet dsMessages = new DataSet("DATASET");
        private DataSet dsDetail = new DataSet("DATASET");
        private bool enableSynchro = true;
        /// <summary>
        /// Starts empty, so the first search whose SQL is not empty counts as new. BindData
        /// compares it without regard to case and overwrites it on every call, even when the search
        /// then cannot start.
        /// </summary>
        private string lastSqlSearch = string.Empty;
        private bool _isNewSearch = true;
        /// <summary>
        /// Reset to -1 by every BindData call.
        /// </summary>
        private long lastSynchroId = -1;
        private long lastReadId = -1;
        private bool showExeption = true;
        private bool enableReadFlag = true;
        private bool toolStripCheck = true;
        private FormMessage.MessageType messageClickType = FormMessage.MessageType.Preview;
        /// <summary>
        /// Handed to each SearchData that BindData creates for a background search.
        /// </summary>
        private DateTime _minDate = DateTime.MinValue;
        private bool _start = true;
        private bool _autoReadEnabled = true;
        /// <summary>
        /// Paired with _lastSortedColumn, which the constructor sets to the date column, so the
        /// starting sort is newest first.
        /// </summary>
        private System.Windows.Forms.SortOrder _lastSortOrder = System.Windows.Forms.SortOrder.Descending;
        private bool _firstSearch = true;
        private bool secure = true;
        /// <summary>
        /// FIFO of mail attachments. Items leave in the order they were queued.
        /// </summary>
        private Queue<System.Net.Mail.Attachment> _attachmentQueue = new Queue<System.Net.Mail.Attachment>();
        private Guid _currentGuid = Guid.Empty;
        private Guid _lastGuid = Guid.Empty;
        private bool _refreshWebBrowser = true;
        private bool _saveLocation = true;

        /// <summary>
        /// The whole setup runs inside one try. If any step throws, the error is shown through
        /// C_Exception.ShowException and the steps after it are skipped, leaving the form only
        /// partly set up.
        /// </summary>
        public FormMessages(StartMode startMode)
        {
            try
            {
                //= Priority is extremely important! If it runs too slow the "wait" runs out and new datamessage will be send
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;

                _startMode = startMode;
                // Read before InitializeComponent, so it cannot depend on this form's controls.
                _statValue = Program.FormBuddies.GetStatValue();
                InitializeComponent();
                
                // Must follow InitializeComponent: the setter writes labelBuddyName, panelBuddy
                // and linkLabelAllBuddies. With null it clears SelectedBuddyEmails and hides the
                // buddy panel and the all-buddies link.
                SelectedBuddy = null;
                Cursor = Cursors.WaitCursor;
                
                // Enables double buffering on the grid through reflection, because the property
                // cannot be set from outside the control.
                SetDoubleBuffered(dataGridViewMessages, true);
                
                linkLabelLicenseExpired.Visible = false; 
                panelWebBrowser.Visible = true;
                // The grid starts sorted by the date column; together with _lastSortOrder this
                // gives a descending date sort.
                _lastSortedColumn = dataGridViewMessages.Columns["ColumnDateStr"];
                
                toolStripButtonReplayAll.Visible = Program.FormSettings.checkBoxReplayAll.Checked;

                // Copies the wait text and visibility from the buddies form, so a synchronisation
                // already running there shows here from the start.
                toolStripStatusLabelSynchro.Text = Program.FormBuddies.labelWait.Text;
                toolStripStatusLabelSynchro.Visible = Program.FormBuddies.panelWait.Visible;

                // Builds a per-instance temp folder name from the system temp path, a fixed
                // subfolder and a random name with its extension dropped. For example, a random
                // name "k2j4x9qa.ab1" yields a folder ending in "k2j4x9qa". The folder itself is
                // not created here.
                _tempPath = Path.GetTempPath() + @"EvraLia\EasyEmail\" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
                // The open button follows the user setting, but in Standard mode the next lines
                // always show it.
                panelButtonOpen.Visible = Program.FormSettings.checkBoxOpenButton.Checked;
                if ( Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
                {
                    panelButtonOpen.Visible = true;
                }

                // Move and Copy are offered only outside Standard mode.
                toolStripDropDownButtonMove.Visible = !( Program.FormBuddies.AppMode == C_Functions.AppMode.Standard );
                toolStripDropDownButtonCopy.Visible = !( Program.FormBuddies.AppMode == C_Functions.AppMode.Standard );


                // Progress of move and copy operations is reported to messages_OnMoveMessage,
                // which drives the status bar progress and refreshes folders when a copy
                // completes.
                messages.OnMoveMessage += new C_Messages.MoveMessageDelegate(messages_OnMoveMessage);

                //----------------------------------------------
                foreach (ToolStripItem toolStripItem in toolStripSenior.Items)
                {
                    // Captions of the senior toolbar may hold the four literal characters
                    // backslash-r-backslash-n. They are turned into a real line break so that the
                    // button text shows on two lines; buttons without that sequence keep their
                    // text.
                    ToolStripButton toolStripButton = toolStripItem as ToolStripButton;
                    if (toolStripButton != null && toolStripButton.Text.Contains(@"\r\n"))
                    {
                        toolStripButton.Text = toolStripButton.Text.Replace(@"\r\n", "\r\n");
                    }
                }

                //----------------------------------------------
                C_IeSettings.IENavigationSound(false);

                // Cached as bytes so that rows can store icons in the byte[] Flag and Attachment
                // columns. The starred open icon comes from Star16.png, while the closed starred
                // icon has its own image.
                bytesOpen = ImageToBytes(imageList.Images["OpenEnvelope16.png"]);
                bytesOpenStar = ImageToBytes(imageList.Images["Star16.png"]);
                bytesClosed = ImageToBytes(imageList.Images["CloseEnvelope16.png"]);
                bytesClosedStar = ImageToBytes(imageList.Images["CloseEnvelopeStar16.png"]);
                bytesAttachment = ImageToBytes(imageListAttachment.Images["Attachment.png"]);
                // Selects the first mark option. This assumes the combo box already holds at least
                // one item from the designer.
                comboBoxMark.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex);
            }
        }
        //--------------------------------------------------------------
        //destructor
        //--------------------------------------------------------------
        ~FormMessages()
        {
            // Finalizer: disposes the attachment panel and then the form, each in its own try, so
            // that a failure in the first still lets the second run. All errors are discarded.
            try
            {
                c_AttachmentPanelButtons.Dispose();
            }
            catch
            {
            }
            try
            {
                Dispose();
            }
            catch
            {
            }
        }
        //--------------------------------------------------------------
        //Fast repaint?
        //--------------------------------------------------------------
        private void SetDoubleBuffered(System.Windows.Forms.Control control, bool enabled)
        {
            // DoubleBuffered is a protected member of Control, so it is found with the NonPublic
            // flag. If the lookup returns null, SetValue throws, the error is swallowed, and the
            // control keeps its current buffering.
            try
            {
                var type = control.GetType();
                var prop = type.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
                prop.SetValue(control, enabled, null);
            }
            catch
            {
            }
        }
        //--------------------------------------------------------------
        private void messages_OnMoveMessage(C_Messages.MoveMessageArg arg)
        {
            // Maximum is set before Value so that a Value above the old maximum is accepted. If
            // Value is still out of range, the error is swallowed and only the progress display is
            // skipped. DoEvents lets the bar repaint while the work that raises the event goes on.
            try
            {
                toolStripProgressBar.Maximum = arg.MaxPossition;
                toolStripProgressBar.Value = arg.Possition;
                toolStripProgressBar.Invalidate();
                Application.DoEvents();
            }
            catch 
            {
            }
            // While the position is below its maximum the status shows the updating text. At
            // completion, for example position 5 of 5, the folder refresh below may run. A report
            // of 0 of 0 counts as complete but does nothing, because the copy branch needs a
            // position above zero.
            if (arg.Possition != arg.MaxPossition)
            {
                toolStripStatusLabel.Text = Resources.StringUpdateMessages;
            }
            else
            {
                //- Update IMAP folders if Move Messages
                if (arg.MessageCommand == C_MoveMessage.TMessageCommand.CopyMessage && arg.Possition > 0)
                {
                    // The wait cursor and the connection are reset in finally even if the IMAP
                    // refresh or the filters throw. There is no catch here, so such an error
                    // passes on to whoever raised the event.
                    Cursor = Cursors.WaitCursor;

                    try
                    {
                        C_Folders folders = new C_Folders(arg.Folder.Account);
                        folders.GetFolderInfoIMAP(sqLite.Connection, arg.Folder);

                        C_Filters filters = new C_Filters();
                        filters.Load(currentAccount);
                        filters.DoFilters(sqLite.Connection, currentAccount);
                    }
                    finally
                    {
                        CloseConnection();
                        Cursor = Cursors.Default;
                    }
                }
            }
        }
        //---------------------------------------------------------
        //- Close Connection
        //---------------------------------------------------------
        private void CloseConnection()
        {
            // Close errors are swallowed, so this can run in finally blocks without hiding an
            // earlier exception under a new one.
            try
            {
                sqLite.Connection.Close();
            }
            catch 
            {
            }
        }        
        //****************************************************
        //* FormMessages Properties
        //****************************************************
        //************************************************************
        //Currently open Guid
        //************************************************************
        public Guid CurrentGuid
        {
            get { return _currentGuid; }
            set { _currentGuid = value; }
        }
        //************************************************************
        public C_Account OpenAccount
        {
            get { return _openAccount; }
            set { _openAccount = value; }
        }
        //************************************************************
        public bool NotifyMe
        {
            get { return _notifyMe; }
            set { _notifyMe = value; }
        }
        //************************************************************
        public C_Buddy SelectedBuddy
        {
            get { return _selectedBuddy; }
            // Copies the buddy's displayed name and its email address string for later searches;
            // null clears the addresses. The buddy panel and the all-buddies link are shown only
            // while a buddy is selected.
            set 
            { _selectedBuddy = value;
              if (_selectedBuddy != null )
              {
                  labelBuddyName.Text = _selectedBuddy.labelBuddyName.Text;
                  SelectedBuddyEmails = _selectedBuddy.EmailAddressesString;
              }
              else
              {
                  SelectedBuddyEmails = null; 
              }
              panelBuddy.Visible = !(_selectedBuddy == null);
              linkLabelAllBuddies.Visible = !(_selectedBuddy == null);
            }
        }
        /// <summary>
        /// Temporary folder path
        /// </summary>
        public string TempPath
        {
            get { return _tempPath; }
        }
        public bool IsNewSearch
        {
            get { return _isNewSearch; }
            set { _isNewSearch = value; }
        }
        public bool AutoReadEnabled
        {
            get { return _autoReadEnabled;} 
            set { _autoReadEnabled = value; } 
        }        
        public bool MessagesAreUpdated
        {
            get { return _messagesAreUpdated; }

            // While true, the read, unread, star and unstar buttons are disabled and the buddies
            // form is told it cannot update messages. Setting false re-enables the buttons and
            // hides the progress bar but leaves CanUpdateMessages as it is.
            set
            {
                _messagesAreUpdated = value;
                toolStripButtonRead.Enabled = !_messagesAreUpdated;
                toolStripButtonUnread.Enabled = !_messagesAreUpdated;
                toolStripButtonStar.Enabled = !_messagesAreUpdated;
                toolStripButtonUnstar.Enabled = !_messagesAreUpdated;
                if (!_messagesAreUpdated)
                {
                    toolStripProgressBar.Visible = false;
                }
                if (value)
                {
                    Program.FormBuddies.CanUpdateMessages = false;
                }
            }
        }
        public C_Account SelectedAccount
        {
            get { return _selectedAccount; }
            // In Standard mode the antispam label is hidden and the rest is skipped. Otherwise it
            // is visible only with an account, its text is cleared, and then it is formatted from
            // the account's antispam mode.
            set 
            { 
                _selectedAccount = value;
                if ( Program.FormBuddies.AppMode == C_Functions.AppMode.Standard)
                {
                    toolStripStatusLabelAntispam.Visible = false;
                    return;
                }
                {
                    toolStripStatusLabelAntispam.Visible = !(_selectedAccount == null);
                    
                    toolStripStatusLabelAntispam.Text = null;
                    if (_selectedAccount != null)
                    {
                        // Only the None, Local and Online modes set a text; any other value leaves
                        // the label empty.
                        switch (_selectedAccount.AntispamMode)
                        {
                            case EasyEmailClassLibrary.C_AntispamTest.AntispamTestModeEnum.None:
                                toolStripStatusLabelAntispam.Text = String.Format(Resources.AntispamStatus ,Resources.AntispamModeNone);
                                break;
                            case EasyEmailClassLibrary.C_AntispamTest.AntispamTestModeEnum.Local:
                                toolStripStatusLabelAntispam.Text = String.Format(Resources.AntispamStatus, Resources.AntispamModeLocal);
                                break;
                            case EasyEmailClassLibrary.C_AntispamTest.AntispamTestModeEnum.Online:
                                toolStripStatusLabelAntispam.Text = String.Format(Resources.AntispamStatus, Resources.AntispamModeOnline);
                                break;
                        }
                    }
                }
            }
        }
        public C_Folder SelectedFolder
        {
            get { return _selectedFolder; }
            set 
            {
                _selectedFolder = value;
            }
        }        
        public string SelectedBuddyEmails
        {
            get { return _selectedBuddyEmail; }
            set { _selectedBuddyEmail = value; }
        }
        public string SelectedFolderId
        {
            get { return _selectedFolderId; }
            
            set 
            {
                // Non-empty values are trimmed, so " Inbox " is stored as "Inbox"; null and empty
                // strings are stored unchanged. The two properties below follow the same rule.
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }
                _selectedFolderId = value; 
            }
        }
        public string SelectedServerIncomin
        {
            get { return _selectedServerIncomin; }
            
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }
                _selectedServerIncomin = value;
            }
        }
        public string SelectedLoginName
        {
            get { return _selectedLoginName; }
           
            set 
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }
                _selectedLoginName = value; 
            }
        }
        public string SelectedFolderNameTreeView
        {
            get { return _selectedFolderName; }
            set { _selectedFolderName = value; }
        }        
        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; }
        }
        //****************************************************
        //Methods
        //****************************************************
        //- Start datBinding, message can set _IsNewSearch = false ;
        public void BindData()
        {
            // Runs a synchronous search with no block number.
            BindData(false, -1);
        }
        //-------------------------------------------------------
        //- Start datBinding, message can set _IsNewSearch = false ;
        //-------------------------------------------------------
        public void BindData(bool asynchronously, int blockNumber)
        {
            // The whole body sits in a catch-all: any failure leaves the grid as it was, with no
            // message shown.
            try
            {
                // ReSharper disable RedundantCheckBeforeAssignment
                if (System.Windows.Forms.Cursor.Current != Cursors.WaitCursor)
                // ReSharper restore RedundantCheckBeforeAssignment
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                }
                
                // Reset at the start of every rebind, whether or not the search later runs.
                lastSynchroId = -1;
                
                string sqlSearch = CreateSqlSearch();
                
                //- Create new '_isNewSearch' 
                IsNewSearch = sqlSearch.ToLower() != lastSqlSearch.ToLower();              
                lastSqlSearch = sqlSearch;
                
                // A freshly created data set has no tables, so the AddVirtualColumns call below
                // changes nothing until a fill gives it tables.
                if (dsMessages == null)
                {
                    dsMessages = new DataSet("DATASET");                    
                    //- Reset Columns
                    //-----------------------
                    
                    AddVirtualColumns(dsMessages);
                }

                //- Start searching Thread
                if (asynchronously)
                {
                    //--------------------------------------------
                    //Start search in new thread
                    //--------------------------------------------
                    if (!backgroundWorkerSearch.IsBusy)
                    {
                        buttonSearch.Enabled = false;

                        Cursor = Cursors.WaitCursor;
                        Application.DoEvents();

                        
                        // Carries the SQL, the block number and the minimum date to the worker.
                        // Its StartSearch value decides whether the current rows are dropped
                        // first; when it is false the rows already in the grid stay.
                        SearchData searchData = new SearchData(sqlSearch, blockNumber, _minDate);
                        
                        if(searchData.StartSearch)
                        {
                            dsMessages.Clear();

                            //Clear all Columns in DataGridView
                            BindDataGridAfter();
                            
                            //Enable/Disable Synchro
                            enableSynchro = true;
                        }
                        
                        // Cancellation is enabled before the worker starts, so a later CancelAsync
                        // on it is accepted.
                        backgroundWorkerSearch.WorkerSupportsCancellation = true;
                        backgroundWorkerSearch.RunWorkerAsync(searchData);
                    }
                    else
                    {
                        //- Search is running, try again later
                        timerSearch.Enabled = true;
                    }
                }
                else
                {
                    // Synchronous path: rows are cleared, but the tables, their schema and the
                    // added columns are kept, so the grid's binding keeps the same table objects.
                    try
                    {
                        foreach (DataTable table in dsMessages.Tables)
                        {
                            table.Clear();
                        }

                        DataSet dsSearch = new DataSet("DATASET");
                        sqLite.Fill(sqLite.Connection, dsSearch, sqlSearch);
                        // On the first fill the result's schema is cloned so that the merge below
                        // has matching tables.
                        if (dsMessages.Tables.Count <= 0)
                        {
                            dsMessages = dsSearch.Clone();
                        }

                        // Tables are merged by position, so the result must list its tables in the
                        // same order as dsMessages. Added columns missing from the result are left
                        // as DBNull in the merged rows.
                        for (int i = 0; i < dsSearch.Tables.Count; i++)
                        {
                            dsMessages.Tables[i].Merge(dsSearch.Tables[i]);
                        }
                        C_Messages.SetTableMessages(dsMessages.Tables[0]);

                        // The message split area is shown only when the messages table has at
                        // least one row.
                        splitContainerMessages.Visible = dsMessages.Tables.Count > 0 && dsMessages.Tables["T_Messages"].Rows.Count > 0;

                        // Adds the extra columns after a first fill. On later fills they already
                        // exist and nothing is added.
                        AddVirtualColumns(dsMessages);
                    }
                    finally
                    {
                        // The connection is closed even if the fill throws. The error then skips
                        // BindDataAfter and is swallowed by the outer catch.
                        sqLite.CloseConnection();
                    }
                    BindDataAfter(true);
                }
            }
            catch
            {
            }
        }
        //----------------------------------------------------
        // Add  Virtual Columns 
        //----------------------------------------------------
        private void AddVirtualColumns(DataSet dsMessages)
        {
            // Does nothing for a null data set or one with no tables. Each column is added only
            // when missing, so repeated calls add nothing. The mark column goes on the first
            // table, the others on the table named T_Messages.
            if( dsMessages != null && dsMessages.Tables.Count > 0)
            {
                if (!dsMessages.Tables[0].Columns.Contains("Mark"))
                {
                    // Typed bool: Mono's check box cells read only bool values.
                    dsMessages.Tables[0].Columns.Add("Mark", typeof(bool));
                }
                if (!dsMessages.Tables["T_Messages"].Columns.Contains("DateTime"))
                {
                    // A typed DateTime column beside the stored date text; it starts as DBNull for
                    // every row.
                    dsMessages.Tables["T_Messages"].Columns.Add("DateTime", typeof(DateTime));
                }
                if (!dsMessages.Tables["T_Messages"].Columns.Contains("Title"))
                {
                    // Added with no type given, so it holds strings.
                    dsMessages.Tables["T_Messages"].Columns.Add("Title");
                }
                if (!dsMessages.Tables["T_Messages"].Columns.Contains("Flag"))
                {
                    // Holds icon bytes such as the cached envelope images; DBNull rows show
                    // _emptyImage.
                    dsMessages.Tables["T_Messages"].Columns.Add("Flag", typeof(byte[]));
                }
                // Computed column: null Flags counts as empty text, and the row gets 1 when
                // \Flagged appears anywhere in it. For example, "\Seen \Flagged" gives 1, while
                // "\Seen" or null gives 0. It is added only once Flags exists, so a call made
                // before the fill skips it and a later call adds it.
                if (!dsMessages.Tables["T_Messages"].Columns.Contains("Starred") && dsMessages.Tables["T_Messages"].Columns.Contains("Flags"))
                {
                    // 1 for a starred message, so the Flag sort items group the starred rows;
                    // added once the filled table holds Flags.
                    dsMessages.Tables["T_Messages"].Columns.Add("Starred", typeof(int), @"IIF(ISNULL(Flags, '') LIKE '%\Flagged%', 1, 0)");
                }
                // Holds the cached attachment icon bytes for rows with attachments; other rows
                // stay DBNull and show the empty image.
                if (!dsMessages.Tables["T_Messages"].Columns.Contains("Attachment"))
                {
                    dsMessages.Tables["T_Messages"].Columns.Add("Attachment", typeof(byte[]));
                }
            }
        }
    }
}
