/*
 * Runs IMAP folder synchronizations one at a time on a BackgroundWorker, queueing requests that
 * arrive while a job is running. Each job syncs its folder through a new C_Folders for the
 * folder's account. The completion handler then applies C_Filters for that account over a Firebird
 * connection and starts any queued jobs. When the job asked for it and the settings allow, it also
 * rebinds open message windows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Security.Cryptography;
using LumiSoft.Net.Log;
using System.Net.Mail;
using LumiSoft.Net;
using LumiSoft.Net.Security;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.MIME;
using LumiSoft.Net.IO;
using LumiSoft.Net.IMAP.Client;
using System.Net.Sockets;
using EasyEmailClassLibrary;
using FirebirdSql.Data.FirebirdClient;

namespace EasyEmailClient
{
    public partial class C_AsynWorker : Component
    {
        public class C_SyncFolderData
        {
            public C_SyncFolderData(C_Folder folder, bool bindDataWhenDone)
            {
                _folder = folder;
                _bindDataWhenDone = bindDataWhenDone;
            }

            C_Folder _folder;

            public C_Folder Folder
            {
                get { return _folder; }
                set { _folder = value; }
            }

            bool _bindDataWhenDone = false;

            public bool BindDataWhenDone
            {
                get { return _bindDataWhenDone; }
                set { _bindDataWhenDone = value; }
            }

        }

        public C_AsynWorker()
        {
            InitializeComponent();
        }

        public C_AsynWorker(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        Queue<C_SyncFolderData> queueSyncFolderData = new Queue<C_SyncFolderData>();

        /// <summary>
        /// When the worker is idle, the item just enqueued is dequeued and started at once.
        /// Otherwise it waits in the queue for the completion handler.
        /// </summary>
        public void SynchronizeFolderIMAP(C_SyncFolderData syncFolderData)
        {
            queueSyncFolderData.Enqueue(syncFolderData);
            
            if (!this.backgroundWorkerSyncFolder.IsBusy)
            {
                this.backgroundWorkerSyncFolder.RunWorkerAsync(queueSyncFolderData.Dequeue());
            }
        }

        private void backgroundWorkerSyncFolder_DoWork(object sender, DoWorkEventArgs e)
        {
            C_SyncFolderData syncData = e.Argument as C_SyncFolderData;

            // Runs on a background thread and uses a fresh C_Folders for each job.
            C_Folders folders = new C_Folders(syncData.Folder.Account);
            folders.SynchronizeFolderIMAP(syncData.Folder);

            e.Result = syncData;
            return;
        }

        private void backgroundWorkerSyncFolder_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A job that threw has no usable result, so data is null and both filtering and
            // rebinding are skipped.
            C_SyncFolderData data = e.Error == null ? e.Result as C_SyncFolderData : null;

            C_Filters filters = new C_Filters();

            if (data != null)
            {
                FbConnection connectionFb = new FbConnection(C_Data.ConnectionString);
                filters.DoFilters(connectionFb, data.Folder.Account);
                connectionFb.Close();
            }

            // Drains the queue from inside this handler. It polls every 100 ms and starts the next
            // job whenever the worker is idle, while Application.DoEvents keeps window messages
            // and completion events flowing during the wait.
            while (queueSyncFolderData.Count > 0)
            {
                if (!this.backgroundWorkerSyncFolder.IsBusy)
                {
                    this.backgroundWorkerSyncFolder.RunWorkerAsync(queueSyncFolderData.Dequeue());
                }
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }

            if (data != null && data.BindDataWhenDone)
            {
                // Rebinds only FormMessages windows whose MessagesAreUpdated is false, and only
                // when message notification is enabled and the buddies form allows updates.
                if (Program.FormSettings.checkBoxNotifyMessages.Checked && Program.FormBuddies.CanUpdateMessages)
                {
                    foreach (Form frm in Application.OpenForms)
                    {
                        FormMessages frmMessages = frm as FormMessages;
                        if (frmMessages != null && !frmMessages.MessagesAreUpdated)
                        {
                            frmMessages.BindData(true, 0);
                        }
                    }
                }
            }
        }

    }
}
