/*
 * Checks that a read-only C_HtmlEditor turns a body marked ContentEditable="true" into
 * ContentEditable=false while keeping the other attributes and the text.
 */
using HtmlEditorClassLibrary;
using Xunit;

namespace EasyEmail.Tests
{
    /// <summary>
    /// The HTML editor control of 002.
    /// </summary>
    public class HtmlEditorTests
    {
        [Fact]
        public void ReadOnlyEditorKeepsItsTextWithContentEditableTurnedOff()
        {
            using (C_HtmlEditor editor = new C_HtmlEditor())
            {
                editor.ReadOnly = true;
                editor.TextHtml = "<html><body ContentEditable=\"true\" id=b>Hello</body></html>";

                // The expected markup has the value false without quotes, while id=b and the body
                // text Hello come back exactly as they were given.
                Assert.Equal("<html><body ContentEditable=false id=b>Hello</body></html>", editor.TextHtml);
            }
        }
    }
}
