// Stand-in for the Microsoft.mshtml interop assembly (the Internet Explorer engine's COM interfaces).
// The IE engine is a renderer that is not available under Mono, so only the interfaces and members that
// C_HtmlEditor calls are declared here; nothing implements them, and the editor's casts yield null.
namespace mshtml
{
    /// <summary>The HTML document of the editor's web browser.</summary>
    public interface IHTMLDocument2
    {
        object selection { get; }
        string readyState { get; }
        string designMode { get; set; }
    }

    /// <summary>The current selection of a document.</summary>
    public interface IHTMLSelectionObject
    {
        object createRange();
        string type { get; }
    }

    /// <summary>A text range of a selection.</summary>
    public interface IHTMLTxtRange
    {
        string text { get; set; }
        bool queryCommandSupported(string cmdID);
        bool queryCommandEnabled(string cmdID);
        bool execCommand(string cmdID, bool showUI, object value);
    }

    /// <summary>A range of selected controls.</summary>
    public interface IHTMLControlRange
    {
        int length { get; }
        object item(int index);
    }

    /// <summary>An element of a document.</summary>
    public interface IHTMLElement
    {
        string tagName { get; }
    }

    /// <summary>An image element of a document.</summary>
    public interface IHTMLImgElement
    {
        string href { get; }
        string alt { get; set; }
        string align { get; set; }
    }
}
