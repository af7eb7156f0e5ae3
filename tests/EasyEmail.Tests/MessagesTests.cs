using System;
using EasyEmailClient;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// Rules of the message list window: moving between messages (J18), marking rows (J29) and
    /// export file names (J43).
    /// </summary>
    public class MessagesTests
    {
        // Row flags of a list: 0 read, 1 unread (no flags), 2 read+starred, 3 unread+starred, 4 read.
        private static readonly string[] Rows = { @"\Seen", null, @"\Seen,\Flagged", @"\Flagged", @"\Seen" };

        #region Previous / next (J18)

        [Fact]
        public void NextAndPreviousUnreadSkipReadRowsAndCountMissingFlagsAsUnread()
        {
            Predicate<C_Email.C_Flags> unread = f => !f.Seen;

            Assert.Equal(1, FormMessages.FindMessageRow(Rows, 0, 1, unread));
            Assert.Equal(3, FormMessages.FindMessageRow(Rows, 1, 1, unread));
            Assert.Equal(1, FormMessages.FindMessageRow(Rows, 3, -1, unread));
            Assert.Equal(-1, FormMessages.FindMessageRow(Rows, 3, 1, unread));
        }

        [Fact]
        public void StarredSearchStartsNextToCurrentRowAndStopsAtTheEnds()
        {
            Predicate<C_Email.C_Flags> starred = f => f.Flagged;

            Assert.Equal(2, FormMessages.FindMessageRow(Rows, -1, 1, starred));
            Assert.Equal(3, FormMessages.FindMessageRow(Rows, 2, 1, starred));
            Assert.Equal(-1, FormMessages.FindMessageRow(Rows, 2, -1, starred));
            Assert.Equal(-1, FormMessages.FindMessageRow(Rows, 4, 1, f => true));
            Assert.Equal(3, FormMessages.FindMessageRow(Rows, 4, -1, f => true));
        }

        #endregion

        #region Mark (J29)

        [Fact]
        public void MarkComboChoicesMarkMatchingRowsAndUnmarkTheOthers()
        {
            Assert.True(FormMessages.MarkValue(3, @"\Seen", false, false));
            Assert.False(FormMessages.MarkValue(3, null, false, true));
            Assert.True(FormMessages.MarkValue(4, null, false, false));
            Assert.True(FormMessages.MarkValue(5, @"\Seen,\Flagged", false, false));
            Assert.False(FormMessages.MarkValue(6, @"\Flagged", false, true));
            Assert.True(FormMessages.MarkValue(7, @"\Seen", true, false));
            Assert.False(FormMessages.MarkValue(8, null, false, true));
            Assert.True(FormMessages.MarkValue(0, null, false, true));
        }

        [Fact]
        public void MarkCellTextIsTrueOnlyForTrue()
        {
            Assert.True(FormMessages.GetBoolValue(Boolean.TrueString));
            Assert.False(FormMessages.GetBoolValue("False"));
            Assert.False(FormMessages.GetBoolValue(DBNull.Value));
            Assert.False(FormMessages.GetBoolValue(null));
        }

        #endregion

        #region Export (J43)

        [Fact]
        public void ExportFileNameIsNumberedWithTheSubjectMadeSafeAndShort()
        {
            Assert.Equal("00007 Re_ offer _2_ _ a_b.eml", FormMessages.ExportFileName(7, "Re: offer \"2\" | a/b"));
            Assert.Equal("00012.eml", FormMessages.ExportFileName(12, null));
            Assert.Equal("00001 " + new string('x', 50) + ".eml", FormMessages.ExportFileName(1, new string('x', 80)));
        }

        #endregion
    }
}
