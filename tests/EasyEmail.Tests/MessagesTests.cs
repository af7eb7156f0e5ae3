/*
 * Checks the message list window of the mail client in two ways. MessagesTests calls static
 * helpers of FormMessages directly with fixed inputs: the row search behind the previous and next
 * buttons, the rule of the mark combo and the name given to an exported file. MessagesWindowTests
 * drives a live window: each test sends and receives real messages through ProgramMail, opens the
 * list, invokes the window's handlers by name and then checks the grid, the flags and folders on
 * the server and the rows of the local database. Those tests share one account, server and
 * database, so some expectations, such as the starred row to land on, are computed from the list
 * as it stands rather than fixed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EasyEmailClassLibrary;
using EasyEmailClient;
using LumiSoft.Net.IMAP;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// Rules of the message list window: moving between messages, marking rows and
    /// export file names.
    /// </summary>
    public class MessagesTests
    {
        // Row flags of a list: 0 read, 1 unread (no flags), 2 read+starred, 3 unread+starred, 4 read.
        private static readonly string[] Rows = { @"\Seen", null, @"\Seen,\Flagged", @"\Flagged", @"\Seen" };

        #region Previous / next

        [Fact]
        public void NextAndPreviousUnreadSkipReadRowsAndCountMissingFlagsAsUnread()
        {
            // The predicate gets the parsed flags of a row; a row whose flag string is null yields
            // flags with Seen false, which is why row 1 counts as unread below.
            Predicate<C_Email.C_Flags> unread = f => !f.Seen;

            // The search skips the start row, steps one row at a time in the given direction and
            // returns the first match or -1. From row 0 going down, row 1 has no flags and so is
            // unread, giving 1.
            Assert.Equal(1, FormMessages.FindMessageRow(Rows, 0, 1, unread));
            // From row 1 going down, row 2 holds \Seen and is skipped, while row 3 holds only
            // \Flagged, giving 3.
            Assert.Equal(3, FormMessages.FindMessageRow(Rows, 1, 1, unread));
            // From row 3 going up, row 2 is read and row 1 is unread, giving 1.
            Assert.Equal(1, FormMessages.FindMessageRow(Rows, 3, -1, unread));
            // Going down from row 3 only row 4 is left, and it is read, so nothing matches and -1
            // comes back.
            Assert.Equal(-1, FormMessages.FindMessageRow(Rows, 3, 1, unread));
        }

        [Fact]
        public void StarredSearchStartsNextToCurrentRowAndStopsAtTheEnds()
        {
            Predicate<C_Email.C_Flags> starred = f => f.Flagged;

            // A start of -1 makes the search begin at row 0: rows 0 and 1 are not starred, row 2
            // is, giving 2.
            Assert.Equal(2, FormMessages.FindMessageRow(Rows, -1, 1, starred));
            // The start row is skipped even though it is starred itself, so the result is row 3.
            Assert.Equal(3, FormMessages.FindMessageRow(Rows, 2, 1, starred));
            // Going up from row 2, rows 1 and 0 hold no \Flagged, so -1.
            Assert.Equal(-1, FormMessages.FindMessageRow(Rows, 2, -1, starred));
            // Row 4 is the last row, so going down finds nothing even with a predicate that
            // accepts every row, while going up returns the adjacent row 3.
            Assert.Equal(-1, FormMessages.FindMessageRow(Rows, 4, 1, f => true));
            Assert.Equal(3, FormMessages.FindMessageRow(Rows, 4, -1, f => true));
        }

        #endregion

        #region Mark

        [Fact]
        public void MarkComboChoicesMarkMatchingRowsAndUnmarkTheOthers()
        {
            // MarkValue takes a choice index of the mark combo, a row's flag string and two
            // further booleans, and returns whether that row ends up marked. Choice 3 accepts a
            // row holding \Seen but rejects one without flags, so each choice marks its matching
            // rows and unmarks the others.
            Assert.True(FormMessages.MarkValue(3, @"\Seen", false, false));
            Assert.False(FormMessages.MarkValue(3, null, false, true));
            Assert.True(FormMessages.MarkValue(4, null, false, false));
            Assert.True(FormMessages.MarkValue(5, @"\Seen,\Flagged", false, false));
            Assert.False(FormMessages.MarkValue(6, @"\Flagged", false, true));
            Assert.True(FormMessages.MarkValue(7, @"\Seen", true, false));
            Assert.False(FormMessages.MarkValue(8, null, false, true));
            // Choice 0 accepts the unflagged row with the same arguments that choice 8 rejects, so
            // the result depends on the choice and not only on the row.
            Assert.True(FormMessages.MarkValue(0, null, false, true));
        }

        #endregion

        #region Export

        [Fact]
        public void ExportFileNameIsNumberedWithTheSubjectMadeSafeAndShort()
        {
            // The number is padded to five digits, and the colon, quotes, vertical bar and slash
            // each become an underscore while spaces stay, so "Re: offer \"2\" | a/b" turns into
            // "Re_ offer _2_ _ a_b".
            Assert.Equal("00007 Re_ offer _2_ _ a_b.eml", FormMessages.ExportFileName(7, "Re: offer \"2\" | a/b"));
            // A null subject leaves only the number and the extension, without a separating space.
            Assert.Equal("00012.eml", FormMessages.ExportFileName(12, null));
            // An 80-character subject is cut to its first 50 characters.
            Assert.Equal("00001 " + new string('x', 50) + ".eml", FormMessages.ExportFileName(1, new string('x', 80)));
        }

        #endregion
    }

    /// <summary>
    /// The message list window as its user works it, against the
    /// account and server of ProgramMail.
    /// </summary>
    [Collection("Program")]
    public class MessagesWindowTests
    {
        #region Helpers

        /// <summary>
        /// Receives a new message (with the body given), opens the list from the sidebar (it starts on
        /// the inbox of the only account) and makes the message's row current; returns the window.
        /// </summary>
        private static FormMessages OpenWithNewMessage(out string subject, string body = null)
        {
            Assert.NotNull(ProgramMail.Account);
            // The returned subject is what identifies the new message in the grid from here on.
            subject = ProgramMail.Send(body);
            ProgramMail.Receive();
            ProgramMail.Call(Program.FormBuddies, "toolStripButtonMessages_Click");
            // Last takes the most recently opened list window, so a window left open elsewhere is
            // not the one checked.
            FormMessages window = Application.OpenForms.OfType<FormMessages>().Last();
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            // C# does not let a lambda capture an out parameter, so the subject is copied into a
            // local that the wait condition can read.
            string wanted = subject;
            // The list is filled in the background, so the row is polled for up to ten seconds
            // before it is made current.
            Assert.True(ProgramMail.Wait(() => Row(grid, wanted) >= 0, 10000));
            MakeCurrent(grid, Row(grid, subject));
            // A condition that never holds turns the wait into a fixed pause of 1.5 seconds,
            // letting the work started by the change of current row, such as the preview the tests
            // check, settle.
            ProgramMail.Wait(() => false, 1500);
            return window;
        }

        private static int Row(DataGridView grid, string subject)
        {
            // Only rows bound to a DataRowView are compared, which passes over any row without
            // bound data; the subject must match exactly.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.DataBoundItem is DataRowView && ((DataRowView)r.DataBoundItem)["Subject"].ToString() == subject);
            // -1 stands for a subject not (yet) listed, the value the callers' waits poll against.
            return row == null ? -1 : row.Index;
        }

        /// <summary>
        /// Sends a message that the list shows below those sent after it: the list orders by the
        /// received time, in seconds, so the next message waits a second.
        /// </summary>
        private static string SendOlder()
        {
            string subject = ProgramMail.Send();
            // The pause comes after the send, so a message the caller sends next is received at
            // least a second later and sorts above this one.
            ProgramMail.Wait(() => false, 1000);
            return subject;
        }

        /// <summary>Makes the row current through its first visible cell, as a click on the row does.</summary>
        private static void MakeCurrent(DataGridView grid, int row)
        {
            // DataGridView refuses a hidden cell as the current cell, so the first visible one is
            // chosen; setting it also moves the current row.
            grid.CurrentCell = grid.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        }

        private static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // Depth-first: a node is returned when its text matches, otherwise its subtree is
            // searched; Select is lazy, so FirstOrDefault stops at the first hit, and null comes
            // back when no node in the tree has the text.
            return nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : Node(n.Nodes, text)).FirstOrDefault(n => n != null);
        }

        /// <summary>Clicks the middle of a cell with the left mouse button, as the user does.</summary>
        private static void ClickCell(DataGridView grid, int column, int row)
        {
            // The rectangle is in grid coordinates, the same frame the mouse event arguments use,
            // and the click lands at its centre.
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            // The protected mouse handlers are raised in the order a real click produces them:
            // down, up, then click.
            ProgramMail.Call(grid, "OnMouseDown", click);
            ProgramMail.Call(grid, "OnMouseUp", click);
            ProgramMail.Call(grid, "OnMouseClick", click);
        }

        /// <summary>The values of a field of the messages table in the order the list shows them.</summary>
        private static List<string> Values(DataGridView grid, string field)
        {
            // Every row is taken as bound to a DataRowView; DBNull becomes null so that callers
            // can test a missing value with == null.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)[field]).Select(v => v == DBNull.Value ? null : v.ToString()).ToList();
        }

        /// <summary>Runs a list command and waits until its flag/move worker is done.</summary>
        private static void Command(FormMessages window, string handler, params object[] args)
        {
            ProgramMail.Call(window, handler, args);
            // This short pause lets the handler start the worker before IsBusy is read; read too
            // early, the idle worker would end the next wait at once.
            ProgramMail.Wait(() => false, 300);
            // Waits up to 20 seconds for the worker, and the pause after it lets the list take in
            // the result before the caller checks it.
            ProgramMail.Wait(() => !ProgramMail.Field<System.ComponentModel.BackgroundWorker>(window, "backgroundWorkerMessages").IsBusy, 20000);
            ProgramMail.Wait(() => false, 500);
        }

        #endregion

        [Fact]
        public void ListOpensOnTheInboxAndPreviewsTheSelectedMessageWhoseAttachmentCanBeSaved()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);

            // Without any folder choice by the test, the list is expected to open on the inbox.
            Assert.Equal("INBOX", ProgramMail.Field<TreeView>(window, "treeViewFolders").SelectedNode.Text);
            Assert.Equal(subject, ProgramMail.Field<Label>(window, "labelSubject").Text);
            Assert.Equal("body of " + subject, ProgramMail.Field<RichTextBox>(window, "richTextBoxMessage").Text.Trim());
            // The attachment panel is reached through the button panel; Single fails unless
            // exactly one attachment comes back.
            C_Attachment attachment = ProgramMail.Field<C_AttachmentsPanel>(ProgramMail.Field<object>(window, "c_AttachmentPanelButtons"), "c_AttachmentsPanel").GetSelectedAttachments(true).Single();
            // A folder named with a fresh GUID keeps this run's files apart, so the file count
            // below sees only what this test saved.
            string folder = Path.Combine(Path.GetTempPath(), "MessagesTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            attachment.SaveAttachment(folder);
            Assert.Equal("attached text", File.ReadAllText(Path.Combine(folder, "note.txt")));
            // a control whose attachment could not be read saves nothing
            Assert.Equal(DialogResult.None, new C_Attachment().SaveAttachment(folder));
            // The folder still holds only note.txt, so the failed save wrote nothing.
            Assert.Single(Directory.GetFiles(folder));
            window.Dispose();
        }

        [Fact]
        public void RowsShowTheirMessageAndTheStatusBarCountsTheList()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            // A message counts as unread when its flags are missing or lack \Seen in any letter
            // case; the status bar is expected to count by the same rule.
            int unread = Values(grid, "Flags").Count(f => f == null || !f.ToLower().Contains(@"\seen"));

            // The title cell holds the subject on its first line, followed by a CRLF and further
            // text.
            Assert.StartsWith(subject + "\r\n", (string)grid.CurrentRow.Cells["ColumnTitle"].Value);
            Assert.Equal("Messages: " + grid.Rows.Count + ", unread: " + unread, ProgramMail.Field<ToolStripItem>(window, "toolStripStatusLabelCounts").Text);
            Command(window, "toolStripButtonRead_Click");
            // Once read, the row's flag column is expected to format to an image.
            Assert.IsAssignableFrom<Image>(grid.Rows[Row(grid, subject)].Cells["ColumnFlag"].FormattedValue);
            window.Dispose();
        }

        [Fact]
        public void PrevStarredGoesToTheNearestStarredRowAbove()
        {
            // three new messages: the upper two are starred, and the search starts from the lowest
            string[] subjects = new string[3];
            // Two messages a second apart, then a third through the helper, so the three sort into
            // distinct rows by received time.
            for (int i = 0; i < 2; i++)
            {
                subjects[i] = SendOlder();
            }
            FormMessages window = OpenWithNewMessage(out subjects[2]);
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            Assert.True(ProgramMail.Wait(() => subjects.All(s => Row(grid, s) >= 0), 10000));
            // Reordered by row index, subjects[0] is the top of the three and subjects[2] the
            // lowest.
            subjects = subjects.OrderBy(s => Row(grid, s)).ToArray();
            for (int i = 0; i < 2; i++)
            {
                MakeCurrent(grid, Row(grid, subjects[i]));
                // The star command acts on the current row, which is why each row is made current
                // first.
                Command(window, "toolStripButtonStar_Click");
            }
            int last = Row(grid, subjects[2]);
            // Rows starred by other tests may lie between, so the expected row is searched
            // backward from last - 1 for \Flagged: with the lowest at row 5 and rows 2 and 4
            // starred, the search returns 4.
            int starred = Values(grid, "Flags").FindLastIndex(last - 1, f => f != null && f.Contains(@"\Flagged"));
            MakeCurrent(grid, last);

            ProgramMail.Call(window, "toolStripButtonPrevStared_Click");

            Assert.Equal(starred, grid.CurrentRow.Index);
            window.Dispose();
        }

        [Fact]
        public void BuddysListHoldsItsMessagesWithAndWithoutTheSendersNameAndLeavesTheAccountsUnreadCounterAsItIs()
        {
            string subject = ProgramMail.Send();
            // The second message carries the sender address that the buddy added below is given.
            string unnamed = ProgramMail.Send(null, "sender@localhost");
            ProgramMail.Receive();
            C_NotifyPanel counter = ProgramMail.Account.NotifyPanel;
            // A marker value is set so that any write to the counter while the buddy's list opens
            // shows in the last assertion.
            counter.NumericValue = 1000;
            Program.FormBuddies.AddNewBuddy("Sender", "sender@localhost");
            // Last takes the newest control named Sender, since several buddies of that name may
            // exist.
            C_Buddy buddy = Program.FormBuddies.Buddies.panelBuddies.Controls.OfType<C_Buddy>().Last(b => b.labelBuddyName.Text == "Sender");

            ProgramMail.Call(buddy, "C_Buddy_Click", buddy, EventArgs.Empty);

            FormMessages window = Application.OpenForms.OfType<FormMessages>().Last();
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            Assert.True(ProgramMail.Wait(() => Row(grid, subject) >= 0, 10000));
            Assert.True(Row(grid, unnamed) >= 0);
            ProgramMail.Wait(() => false, 1500);
            // After the pause the counter still holds the marker, so opening the list left it
            // untouched.
            Assert.Equal(1000, counter.NumericValue);
            window.Dispose();
        }

        [Fact]
        public void SortItemsOrderTheListBySubjectAndPutStarredRowsFirstAlsoAfterARefresh()
        {
            // an older message, starred, below a new one that is not
            string older = SendOlder();
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            // The wait ensures the older message's row already sits below the new one before
            // anything is starred.
            Assert.True(ProgramMail.Wait(() => Row(grid, older) > Row(grid, subject), 10000));
            MakeCurrent(grid, Row(grid, older));
            Command(window, "toolStripButtonStar_Click");
            // One boolean per displayed row, true where the flags hold \Flagged, read afresh at
            // each call.
            Func<List<bool>> starred = () => Values(grid, "Flags").Select(f => f != null && f.Contains(@"\Flagged")).ToList();

            ProgramMail.Call(window, "sortBySubjectAscendingToolStripMenuItem_Click");
            // The subjects must already be in the order a case-insensitive sort in the current
            // culture gives.
            Assert.Equal(Values(grid, "Subject").OrderBy(v => v, StringComparer.CurrentCultureIgnoreCase), Values(grid, "Subject"));
            ProgramMail.Call(window, "sortByFlagDescendingToolStripMenuItem_Click");
            // Sorting the booleans descending puts true first, so every starred row must lead; the
            // older starred message now sits above the new one.
            Assert.Equal(starred().OrderByDescending(s => s), starred());
            Assert.True(Row(grid, older) < Row(grid, subject));
            // RefreshMessages replaces the data set, so a reference to the current one tells when
            // the reload has happened.
            DataSet shown = ProgramMail.Field<DataSet>(window, "dsMessages");
            ProgramMail.Call(window, "RefreshMessages");
            Assert.True(ProgramMail.Wait(() => ProgramMail.Field<DataSet>(window, "dsMessages") != shown, 10000));
            ProgramMail.Wait(() => false, 500);
            // The flag sort is expected to survive the reload.
            Assert.Equal(starred().OrderByDescending(s => s), starred());
            Assert.True(Row(grid, older) < Row(grid, subject));
            window.Dispose();
        }

        [Fact]
        public void ClickingTheMarkBoxMarksTheRowAndClickingAgainUnmarksIt()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            // DataTable.Select with the filter Mark='True' returns the rows whose mark is set; the
            // lambda reads the current data set each time, so it sees replacements too.
            Func<IEnumerable<string>> marked = () => ProgramMail.Field<DataSet>(window, "dsMessages").Tables["T_Messages"].Select("Mark='True'").Select(r => r["Subject"].ToString());
            int mark = grid.Columns["ColumnMark"].Index;

            // The first click marks only this row, so the marked set is exactly this subject; the
            // second click empties it.
            ClickCell(grid, mark, grid.CurrentRow.Index);
            Assert.Equal(new[] { subject }, marked());
            ClickCell(grid, mark, grid.CurrentRow.Index);
            Assert.Empty(marked());
            window.Dispose();
        }

        [Fact]
        public void DoubleClickedRowOpensTheReaderWhoseNextGoesToTheFollowingRow()
        {
            string subject;
            // an older message follows the new one
            SendOlder();
            FormMessages window = OpenWithNewMessage(out subject);
            string shown = null, next = null;
            Exception error = null;
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            // Counts reader windows, so a second opening from one double-click fails the test.
            int opened = 0;

            // Dialogs runs the double-click and hands each form that appears to the handler; forms
            // other than the reader are declined with false.
            ProgramMail.Dialogs(() => ProgramMail.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, grid.CurrentRow.Index)), form =>
            {
                if (!(form is FormMessageReadOnly))
                    return false;
                opened++;
                shown = ProgramMail.Field<Label>(form, "labelSubject").Text;
                // the list is loaded again (as after the auto-read), which replaces its rows
                window.BindData(true, 0);
                // The reload runs on the search worker, so it must finish before Next is tried
                // against the replaced rows.
                ProgramMail.Wait(() => !ProgramMail.Field<System.ComponentModel.BackgroundWorker>(window, "backgroundWorkerSearch").IsBusy, 10000);
                ProgramMail.Wait(() => false, 500);
                // Record.Exception returns what the call throws, or null, so a failure inside the
                // reader reaches the assertion below rather than ending inside the dialog handler.
                error = Record.Exception(() => ProgramMail.Call(form, "toolStripButtonNextMessage_Click"));
                next = ProgramMail.Field<Label>(form, "labelSubject").Text;
                form.Close();
                return true;
            }, null);

            Assert.Null(error);
            Assert.Equal(1, opened);
            Assert.Equal(subject, shown);
            Assert.NotNull(next);
            // Next must show another message, the older one sent before, instead of staying on the
            // same subject.
            Assert.NotEqual(subject, next);
            window.Dispose();
        }

        [Fact]
        public void ReadAndStarCommandsSetTheFlagsOnTheServer()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);

            Command(window, "toolStripButtonStar_Click");
            // ProgramMail.Flags reads the message's flags from the named server folder, so each
            // command is checked on the server itself.
            Assert.Contains(@"\Flagged", ProgramMail.Flags("INBOX", subject));
            Command(window, "toolStripButtonUnread_Click");
            Assert.DoesNotContain(@"\Seen", ProgramMail.Flags("INBOX", subject));
            Command(window, "toolStripButtonRead_Click");
            Assert.Contains(@"\Seen", ProgramMail.Flags("INBOX", subject));
            window.Dispose();
        }

        [Fact]
        public void QueuedFlagsOfSeveralMessagesReachTheServerAndTheDatabaseEachWithItsOwnFlag()
        {
            string[] subjects = { ProgramMail.Send(), ProgramMail.Send(), null };
            FormMessages window = OpenWithNewMessage(out subjects[2]);
            DataGridView grid = ProgramMail.Field<DataGridView>(window, "dataGridViewMessages");
            // Each message gets a different flag, so a flag applied to the wrong message fails its
            // check.
            string[] flags = { @"\Flagged", @"\Seen", @"\Seen" };

            // As UpdateFlags queues the commands of marked rows for the flag worker.
            for (int i = 0; i < 3; i++)
            {
                // The lambda reads i while the wait runs within the same iteration, so the loop
                // variable it shares still holds the right value.
                Assert.True(ProgramMail.Wait(() => Row(grid, subjects[i]) >= 0, 10000));
                string uid = ((DataRowView)grid.Rows[Row(grid, subjects[i])].DataBoundItem)["MessageUid"].ToString();
                // Each command adds one flag to the message with this uid in the selected folder,
                // as UpdateFlags queues them.
                ProgramMail.Field<C_Messages>(window, "messages").UpdateFlagsQueue.Enqueue(new C_UpdateFlag(window.SelectedFolder, uid, IMAP_Flags_SetType.Add, flags[i]));
            }
            // The timer tick hands the queued commands to the worker, and Command waits until the
            // worker is done.
            Command(window, "timerMessages_Tick");

            for (int i = 0; i < 3; i++)
            {
                Assert.Contains(flags[i], ProgramMail.Flags("INBOX", subjects[i]));
                // The local database's FLAGS column must hold the same flag as the server.
                Assert.Contains(flags[i], (string)MailJobsTests.Scalar("SELECT FLAGS FROM T_MESSAGES WHERE SUBJECT = @p", subjects[i]));
            }
            window.Dispose();
        }

        [Fact]
        public void DeleteInTheReaderWindowMovesTheMessageToTrashOnTheServer()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);

            ProgramMail.Dialogs(() => ProgramMail.Call(window, "OpenMessage"), form =>
            {
                if (!(form is FormMessageReadOnly))
                    return false;
                ProgramMail.Call(form, "toolStripButtonDelete_Click");
                return true;
            }, null);

            // Flags gives null for a message absent from an existing folder; it throws for a
            // folder that does not exist, which the folder test relies on.
            Assert.Null(ProgramMail.Flags("INBOX", subject));
            Assert.NotNull(ProgramMail.Flags("Trash", subject));
            window.Dispose();
        }

        [Fact]
        public void ShowImagesInThePreviewIsRememberedForTheMessage()
        {
            string subject;
            // An HTML body with a remote image, so the preview blocks it and shows the
            // blocked-images panel.
            FormMessages window = OpenWithNewMessage(out subject, "<html><body><img src=\"http://127.0.0.1:8199/a.png\"></body></html>");
            Assert.True(ProgramMail.Field<Control>(window, "flowLayoutPanelBlocked").Visible);

            ProgramMail.Call(window, "linkLabelEnableBlockedImages_LinkClicked", null, null);

            // The stored status of the message is expected to contain ",P," once images are
            // enabled.
            Assert.Contains(",P,", (string)MailJobsTests.Scalar("SELECT STAT FROM T_MESSAGES WHERE SUBJECT = @p", subject));
            window.Dispose();
        }

        [Fact]
        public void RefusedCleanUpSuggestionLeavesTheNextSearchAsTyped()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);
            List<string> closed = new List<string>();

            // With no handler, the forms that open are closed and their names collected; one of
            // them must be FormLimitation.
            ProgramMail.Dialogs(() => ProgramMail.Call(window, "toolStripMenuItemOldMessages_Click"), null, closed);
            ProgramMail.Field<TextBox>(window, "textBoxSearch").Text = subject;
            // Enter in the search box runs the search for the typed subject, which must still find
            // the message.
            ProgramMail.Call(window, "textBoxSearch_KeyDown", null, new KeyEventArgs(Keys.Enter));

            Assert.Contains(closed, c => c.StartsWith("FormLimitation"));
            Assert.True(ProgramMail.Wait(() => Row(ProgramMail.Field<DataGridView>(window, "dataGridViewMessages"), subject) >= 0, 10000));
            window.Dispose();
        }

        [Fact]
        public void CopyMoveSpamAndDeleteTakeTheMessageToTheirFoldersOnTheServer()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);

            // Copying to Sent leaves the original in the inbox, so the server holds the message in
            // both folders.
            Command(window, "toolStripDropDownButtonCopy_DropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Sent")));
            Assert.NotNull(ProgramMail.Flags("Sent", subject));
            Assert.NotNull(ProgramMail.Flags("INBOX", subject));
            // the refresh after the copy stores the Sent copy beside the original at once
            Assert.Equal(2, Convert.ToInt32(MailJobsTests.Scalar("SELECT COUNT(*) FROM T_MESSAGES WHERE SUBJECT = @p", subject)));
            // toolStripButton1_Click is expected to move the message from the inbox to Junk.
            Command(window, "toolStripButton1_Click");
            Assert.Null(ProgramMail.Flags("INBOX", subject));
            Assert.NotNull(ProgramMail.Flags("Junk", subject));
            window.Dispose();

            // The moved message has left the inbox, so a fresh one is received for the delete.
            window = OpenWithNewMessage(out subject);
            Command(window, "toolStripButtonDelete_Click");
            Assert.Null(ProgramMail.Flags("INBOX", subject));
            Assert.NotNull(ProgramMail.Flags("Trash", subject));
            window.Dispose();
        }

        [Fact]
        public void CopyOnAPop3AccountStoresTheCopyLocallyBesideTheOriginal()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);
            // the account stands in for a POP3 one, whose copies are made in the database only
            ProgramMail.Account.ServerTypeIncoming = C_Email.AccountType.POP3;
            // The finally restores IMAP even if the copy throws, so later tests in the collection
            // find an IMAP account.
            try
            {
                ProgramMail.Dialogs(() => Command(window, "toolStripDropDownButtonCopy_DropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Junk"))), null, null);
            }
            finally
            {
                ProgramMail.Account.ServerTypeIncoming = C_Email.AccountType.IMAP;
            }

            // The copy is stored as a second database row, while the Junk folder on the server
            // stays without it.
            Assert.Equal(2, Convert.ToInt32(MailJobsTests.Scalar("SELECT COUNT(*) FROM T_MESSAGES WHERE SUBJECT = @p", subject)));
            Assert.Null(ProgramMail.Flags("Junk", subject));
            window.Dispose();
        }

        [Fact]
        public void FolderIsCreatedRenamedAndDeletedOnTheServerFromTheTree()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);
            // Six hex digits of a GUID give a folder name unlikely to clash with folders left by
            // earlier runs.
            string name = "Tests" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Builds a dialog handler: the first text box of a form gets the text and the form
            // answers OK, while a form without one, such as a confirmation, answers Yes.
            Func<string, Func<Form, bool>> type = text => form =>
            {
                TextBox box = form.Controls.OfType<TextBox>().FirstOrDefault();
                if (box != null)
                {
                    box.Text = text;
                    form.DialogResult = DialogResult.OK;
                }
                else
                {
                    form.DialogResult = DialogResult.Yes;
                }
                return true;
            };

            ProgramMail.Dialogs(() => ProgramMail.Call(window, "toolStripMenuItemCreateFolder_Click"), type(name), null);
            // The new folder exists under INBOX, so Flags returns null instead of throwing: the
            // folder is there but the message is not.
            Assert.Null(ProgramMail.Flags("INBOX/" + name, subject));
            TreeView tree = ProgramMail.Field<TreeView>(window, "treeViewFolders");
            tree.SelectedNode = Node(tree.Nodes, name);
            ProgramMail.Dialogs(() => ProgramMail.Call(window, "renameFolderToolStripMenuItem_Click"), type(name + "R"), null);
            // After the rename the old name is gone, so asking for it throws, while the new name
            // answers null.
            Assert.ThrowsAny<Exception>(() => ProgramMail.Flags("INBOX/" + name, subject));
            Assert.Null(ProgramMail.Flags("INBOX/" + name + "R", subject));
            tree.SelectedNode = Node(tree.Nodes, name + "R");
            ProgramMail.Dialogs(() => ProgramMail.Call(window, "toolStripMenuItemRemoveFolder_Click"), type(null), null);
            // Once removed, the folder no longer exists, so Flags throws.
            Assert.ThrowsAny<Exception>(() => ProgramMail.Flags("INBOX/" + name + "R", subject));
            window.Dispose();
        }

        [Fact]
        public void ImportedEmlIsListedInTheFolderAndExportedBackAsEmlAndAFileThatIsNoMessageIsReported()
        {
            string subject;
            FormMessages window = OpenWithNewMessage(out subject);
            string import = Path.Combine(Path.GetTempPath(), "MessagesTestsIn" + Guid.NewGuid().ToString("N"));
            string export = Path.Combine(Path.GetTempPath(), "MessagesTestsOut" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(import);
            Directory.CreateDirectory(export);
            string imported = "Imported " + Guid.NewGuid().ToString("N");
            // A complete plain-text message with a unique subject, so the import can be counted by
            // subject.
            File.WriteAllText(Path.Combine(import, "a.eml"), "From: Ann <ann@example.org>\r\nTo: mailtest@localhost\r\nSubject: " + imported
                + "\r\nDate: Tue, 01 Jun 2021 10:00:00 +0000\r\nMessage-ID: <" + imported.Replace(" ", "") + "@example.org>\r\nMIME-Version: 1.0\r\n"
                + "Content-Type: text/plain; charset=utf-8\r\n\r\nImported body\r\n");
            // a file that is no message is named in the report
            File.WriteAllText(Path.Combine(import, "b.eml"), "");
            // The inbox is taken from the window and used both as the import target and as the
            // folder to export.
            C_Folder inbox = window.SelectedFolder;
            // the preview of the opened message downloads its source, which the export needs
            Assert.True(ProgramMail.Wait(() => Convert.ToInt32(MailJobsTests.Scalar("SELECT COUNT(*) FROM T_MESSAGES t JOIN MESSAGES m ON m.MESSAGEGUID = t.MESSAGEGUID WHERE t.SUBJECT = @p AND m.SOURCE IS NOT NULL", subject)) > 0, 15000));

            // Imports every *.eml file of the folder; the empty file must not stop the valid one.
            ProgramMail.Dialogs(() => new C_ImportEml(inbox, import, "*.eml").Import(), null, null);
            ProgramMail.Dialogs(() => ProgramMail.Call(window, "ExportMessages", inbox, export), null, null);

            // Exactly one row holds the imported subject, so the valid file was stored once.
            Assert.Equal(1, Convert.ToInt32(MailJobsTests.Scalar("SELECT COUNT(*) FROM T_MESSAGES WHERE SUBJECT = @p", imported)));
            FormReport report = Application.OpenForms.OfType<FormReport>().Single();
            // The single report window names the empty file in its error text.
            Assert.Contains(Path.Combine(import, "b.eml"), report.textBoxErrors.Text);
            report.Dispose();
            // Among the exported files, one holds the imported message and one the received
            // message.
            Assert.Contains(Directory.GetFiles(export), f => File.ReadAllText(f).Contains("Subject: " + imported));
            Assert.Contains(Directory.GetFiles(export), f => File.ReadAllText(f).Contains(subject));
            window.Dispose();
        }
    }
}
