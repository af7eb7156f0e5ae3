using System.Text.RegularExpressions;

/// <summary>
/// Removes HTML tags from text.
/// </summary>
public static class C_HtmlRemoval
{
    private static readonly Regex _htmlTagRegex = new Regex("<.*?>", RegexOptions.Compiled | RegexOptions.Singleline);

    /// <summary>
    /// Returns the text without its tags (entities are left as they are); null gives null.
    /// </summary>
    public static string StripTagsRegexCompiled(string source)
    {
        return source == null ? null : _htmlTagRegex.Replace(source, string.Empty);
    }
}
