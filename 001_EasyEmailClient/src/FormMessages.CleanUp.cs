/*
 * Deletes messages chosen in the message grid, builds an "old messages" search filter, and handles
 * the message list's binding, context menu and form events. Deletion works on the DataTable behind
 * the grid. Each marked row, or the current row if none is marked, is resolved to its account and
 * folder and passed to messages.DeleteMessage before the local row is removed. The old-messages
 * menu item stores a WHERE clause and an ORDER BY in _sqlWherePriority and _sqlOrderByPriority,
 * then calls Search. The enableSynchro flag links deletion to the PositionChanged handler: while
 * it is false, the handler does not refresh the detail view.
 */
namespace EasyEmailClient {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data;

    using EasyEmailClassLibrary;
    using HtmlEditorClassLibrary;

    public partial class FormMessages : Form {
   
        #region Delete Message
        void DeleteMessageFromDb() {

            // Are sure ?
            if (MessageBox.Show(Properties.Resources.DeleteMessageDb, Properties.Resources.Warning,
                MessageBoxButtons.YesNo) != DialogResult.Yes) return;

            //Limitation
            if (Program.FormBuddies.AppMode == C_Functions.AppMode.Standard) {
                // In Standard mode deletion is not offered; the limitation dialog is shown
                // instead.
                new FormLimitation().ShowDialog();
                return;
            }

            Application.DoEvents();
            // The first grid row is used only to reach the shared DataTable; an empty grid skips
            // deletion but still clears the attachments panel.
            DataRowView drv = dataGridViewMessages.Rows.Count > 0 ? dataGridViewMessages.Rows[0].DataBoundItem as DataRowView : null;

            if (drv != null) {
                DataRow drSelect = drv.Row;
                DataTable dt = drSelect.Table;
                // Turning enableSynchro off keeps bindingSourceMessages_PositionChanged from
                // calling SynchronizeDetailNew while pending changes are committed.
                enableSynchro = false;
                dt.AcceptChanges();
                enableSynchro = true;

                // Rows whose Mark column is 'True' are the user's selection; with none marked,
                // only the grid's current row is deleted.
                DataRow[] rowsSelMar = dt.Select("Mark='True'");
                if (rowsSelMar == null | rowsSelMar.Length == 0) {
                    if (dataGridViewMessages.CurrentRow != null) {
                        DataRowView drvCurrent = dataGridViewMessages.CurrentRow.DataBoundItem as DataRowView;
                        rowsSelMar = new[] { drvCurrent.Row };
                    }
                }

                foreach (DataRow item in rowsSelMar) {
                    // The account is looked up by the row's ServerIncoming and LoginName values,
                    // and the folder is rebuilt from the row's folder record.
                    DataRow drFolder = messages.FindFolderRow(sqLite.Connection, item);
                    C_Account account = Program.FormSettings.Accounts.
                        FindAccount(C_Functions.GetFieldValueString(item, "ServerIncoming"),
                        C_Functions.GetFieldValueString(item, "LoginName"));
                    C_Folder folder = C_Messages.FolderFromFolderRow(account, null, drFolder);
                    try {
                        string messageId = C_Functions.GetFieldValueString(item, "MessageUid");
                        messages.DeleteMessage(folder, messageId);
                        // The local row is removed only after DeleteMessage returns. On an
                        // exception the row stays, the error is shown, and the loop moves on to
                        // the next message.
                        item.Delete();
                    } catch (Exception ex) {
                        C_Exception.ShowException(ex);
                    }

                }


            }
            // Clearing attachments afterwards keeps the panel from showing files of a message that
            // may be gone.
            c_AttachmentPanelButtons.c_AttachmentsPanel.AttachmentsClear(true);

        }

        #endregion



        #region Old messages suggestion
        void toolStripTextBox1_Click(object sender, EventArgs e) {

        }
        private void toolStripMenuItemOldMessages_Click(object sender, EventArgs e) {
            DateTime dateBig;
            DateTime dadeOld;

            DateTime nowD = DateTime.Now;
            // The cutoffs are four months back for large messages and three years back for any
            // message.
            dateBig = nowD.AddMonths(-4);
            dadeOld = DateTime.Now.AddYears(-3);

            // If formatting fails, CreateSqlSuggestion returns null, and that null replaces
            // _sqlWherePriority here.
            _sqlWherePriority = CreateSqlSuggestion(dateBig, dadeOld);
            Search();
        }

        string CreateSqlSuggestion(DateTime dateBig, DateTime dadeOld) {
            // The clause skips messages whose Stat holds ",F," or ",D,", messages flagged as
            // \flagged, and messages whose lowercased body or subject contains any listed keyword
            // fragment. Null Stat counts as neither. Of the rest, it keeps messages larger than
            // 100000 that are older than the four-month cutoff, and every message older than the
            // three-year cutoff. For example, a 150000-byte message received five months ago
            // matches, while a 50000-byte one of the same age does not.
            const string sql = @"
(
( Stat is null OR (NOT Stat LIKE '%,F,%' AND NOT Stat LIKE '%,D,%'))
and
(
 not lower(flags) like '%\flagged%'
 )
and
(Not lower(bodysearch) Like '%passw%'
and
Not lower(bodysearch) Like '%heslo%'
and
Not lower(bodysearch) Like '%user%'
and
Not lower(bodysearch) Like '%login%'
and
Not lower(bodysearch) Like '%prihlas%'
and
Not lower(bodysearch) Like '%subscri%'
and
Not lower(bodysearch) Like '%agreeme%'
and
Not lower(bodysearch) Like '%zmluva%'
and
Not lower(bodysearch) Like '%dohoda%'
and
Not lower(bodysearch) Like '%order%'
and
Not lower(bodysearch) Like '%objedna%'
and
Not lower(bodysearch) Like '%invoice%'
and
Not lower(bodysearch) Like '%faktur%'
)
and
(Not lower(subjectsearch) Like '%passw%'
and
Not lower(subjectsearch) Like '%heslo%'
and
Not lower(subjectsearch) Like '%user%'
and
Not lower(subjectsearch) Like '%login%'
and
Not lower(subjectsearch) Like '%prihlas%'
and
Not lower(subjectsearch) Like '%subscri%'
and
Not lower(subjectsearch) Like '%agreeme%'
and
Not lower(subjectsearch) Like '%zmluva%'
and
Not lower(subjectsearch) Like '%dohoda%'
and
Not lower(subjectsearch) Like '%order%'
and
Not lower(subjectsearch) Like '%objedna%'
and
Not lower(subjectsearch) Like '%invoice%'
and
Not lower(subjectsearch) Like '%faktur%'
)
)
AND
(
 (sizeField > 100000
  AND
  receiveddate <= '{1}'
 )
 or
 (
  receiveddate <= '{2}'
 )
)
";
            string sqlWhereNew=null;
            try {
                // Dates are written as yyyy-MM-dd, so the text comparison with receiveddate
                // follows calendar order when receiveddate uses the same layout.
                sqlWhereNew = string.Format(sql,
                                            C_Messages.FieldsMessages,
                                            dateBig.ToString("yyyy-MM-dd"),
                                            dadeOld.ToString("yyyy-MM-dd"));
                _sqlWherePriority = sqlWhereNew;
                // Largest messages come first, and newer ones first among equal sizes.
                _sqlOrderByPriority = "sizeField desc, receiveddate desc";

            } catch (Exception ex) {
                C_Exception.ShowException(ex);
            }
            return sqlWhereNew;
        }
        #endregion


        #region Context menu

        private void toolStripMenuItemRichEditPrint_Click(object sender, EventArgs e) {
            PrintMessage();
        }

        private void toolStripMenuItemRichEditClipboard_Click(object sender, EventArgs e) {
            CopyToClipboard();
        }

        private void contextMenuStripRichEdit_Opening(object sender, CancelEventArgs e) {
            ContextMenuStrip snd = sender as ContextMenuStrip;
            // This records which control the menu was opened over, in _selectedControl.
            _selectedControl = snd.SourceControl;
        }
        #endregion

        #region BindingSource
        private void bindingSourceMessages_PositionChanged(object sender, EventArgs e) {
            SetCurrentRow();
            // During the AcceptChanges in DeleteMessageFromDb this is false, so only the current
            // row is updated then.
            if (enableSynchro) {
                lastSynchroId = -1;
                SynchronizeDetailNew(false);

            }



        }

        /// <summary>
        /// This refreshes _currentRow and CurrentGuid from bindingSourceMessages.Current by parsing
        /// the row's MessageGuid text.
        /// </summary>
        void SetCurrentRow() {
            _currentRow = null;
            try {
                // Any failure, such as no current row, a stale position or an unreadable value,
                // leaves CurrentGuid as Guid.Empty.
                _currentRow = bindingSourceMessages.Current as DataRowView;
                CurrentGuid = new Guid(_currentRow["MessageGuid"].ToString());
            } catch {
                CurrentGuid = Guid.Empty;

            }
        }

        private void bindingSourceMessages_CurrentChanged(object sender, EventArgs e) {

        }
        private void linkLabelNoMessages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Outside Standard mode, the link opens settings for _selectedAccount; in Standard
            // mode, only a message is shown.
            if (Program.FormBuddies.AppMode != C_Functions.AppMode.Standard) {
                Program.FormBuddies.ShowSettings(_selectedAccount);
            } else {
                MessageBox.Show(this, Properties.Resources.SetAccount);
            }

        }
        #endregion







        #region Form
        private void FormMessages_SizeChanged(object sender, EventArgs e) {
            // Any resize sets _saveLocation.
            _saveLocation = true;
        }
        #region Click
        private void panelBody_Click(object sender, EventArgs e) {

        }
        private void panelWebBrowser_Click(object sender, EventArgs e) {

        }
        private void c_HtmlEditor_KeyDown(object sender, KeyEventArgs e) {

        }
        private void panelBodyMain_Click(object sender, EventArgs e) {

        }
        private void splitContainerMessages_Panel2_Click(object sender, EventArgs e) {

        }

        private void c_HtmlEditor_MouseClick(object sender, MouseEventArgs e) {
            // A click gives the HTML editor focus only if it does not already have it.
            if (!c_HtmlEditor.Focused) {
                c_HtmlEditor.Focus();
            }
        }
        #endregion

        /// <summary>
        /// This disposes the components container when disposing is requested, then runs the base
        /// Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
