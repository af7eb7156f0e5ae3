using System.Collections.Generic;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Splits an address list as typed in the To/Cc/Bcc boxes.
    /// </summary>
    public static class C_EmailAddressParser
    {
        /// <summary>
        /// Splits the list at ',' and ';' outside quotes and angle brackets, so that
        /// "Doe, John" &lt;john@example.com&gt; stays one address. Empty pieces are dropped.
        /// </summary>
        public static List<string> Parse(string addresses)
        {
            List<string> result = new List<string>();
            bool quoted = false;
            bool bracketed = false;
            int start = 0;
            for (int i = 0; i <= addresses.Length; i++)
            {
                char c = i < addresses.Length ? addresses[i] : '\0';
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && (c == '<' || c == '>'))
                {
                    bracketed = c == '<';
                }
                else if (i == addresses.Length || (!quoted && !bracketed && (c == ',' || c == ';')))
                {
                    string address = addresses.Substring(start, i - start).Trim();
                    if (address.Length > 0)
                    {
                        result.Add(address);
                    }
                    start = i + 1;
                }
            }
            return result;
        }
    }
}
