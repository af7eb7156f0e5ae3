using System.Globalization;
using System.Text;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Folds letters with diacritics to their base ASCII letters, so that searching ignores accents.
    /// </summary>
    public static class C_Ascii
    {
        /// <summary>
        /// Returns the text with the accents removed, e.g. "Příliš žluťoučký" gives "Prilis zlutoucky".
        /// </summary>
        public static string ToBaseASCIIString(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    result.Append(c);
                }
            }
            return result.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
