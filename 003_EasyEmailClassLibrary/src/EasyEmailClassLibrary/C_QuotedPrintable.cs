/*
 * Decodes MIME-encoded text: RFC 2047 encoded words in header values, quoted-printable data, and
 * =XX=XX byte pairs read as UTF-8. DecodeEncodedWordValue finds each =?charset?B|Q?value?= token,
 * keeps the text between tokens, and sends B values to base64 and Q values to
 * DecodeQuotedPrintable. DecodeQuotedPrintable gathers raw bytes and decodes them once at the end,
 * so a multi-byte character spread over several =XX escapes comes back whole. UTF8Decode works
 * separately and rewrites its input string in place, one chunk at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;

namespace EasyEmailClassLibrary
{
    internal class C_QuotedPrintable
    {
        public static string DecodeEncodedWordValue(string mimeString)
        {

            // The lazy groups stop at the first '?', so =?utf-8?Q?a_b?= gives charset utf-8,
            // encoding Q and value a_b.
            const string pattern = @"=\?(?<charset>.*?)\?(?<encoding>[qQbB])\?(?<value>.*?)\?=";
            var rgx = new Regex(pattern);
            var result = mimeString;
            var decodedString = string.Empty;
            while (result.Length > 0)
            {
                var m = rgx.Match(result);

                if (m.Success)
                {
                    // Text before the match, including whitespace between neighbouring encoded
                    // words, is copied unchanged.
                    decodedString += result.Substring(0, m.Index);
                    var charset = m.Groups["charset"].Value;
                    var encoding = m.Groups["encoding"].Value.ToUpper();
                    var value = m.Groups["value"].Value;

                    if (encoding.Equals("B"))
                    {
                        // Invalid base64 or an unknown charset name throws out of this method.
                        var valueBytes = Convert.FromBase64String(value);
                        decodedString += Encoding.GetEncoding(charset).GetString(valueBytes);
                    }
                    else if (encoding.Equals("Q"))
                    {
                        decodedString += DecodeQuotedPrintable(charset, value);
                    }
                    else
                    {
                        decodedString += result;
                        break;
                    }

                    // The scan resumes after the token and ends when the rest is empty or holds no
                    // further token.
                    result = result.Substring(m.Index + m.Length);
                }
                else
                {
                    decodedString += result;
                    break;
                }
            }
            return decodedString;
        }

        public static string DecodeQuotedPrintable(string charset, string value)
        {
            return DecodeQuotedPrintable(value, Encoding.GetEncoding(charset));
        }

        public static string DecodeQuotedPrintable(string value, Encoding encoding)
        {
            var idx = 0;
            var mimeBytes = new List<byte>();
            char char1 = '\0'; // состоит из '\0' для генерации char1.ToString() / char1 is made \0 to generate char.ToString().
            char char2;
            while (idx < value.Length)
            {
                // An '=' as the final character is a soft line break at the end of input and is
                // dropped.
                if ((value[idx] == '=')
                    && (idx == value.Length - 1))
                    break;

                // Past the end, char1 and char2 become '\0', so the tests below need no further
                // bounds checks.
                if (idx < value.Length - 1)
                    char1 = value[idx + 1];
                else
                    char1 = '\0';

                if (idx < value.Length - 2)
                    char2 = value[idx + 2];
                else
                    char2 = '\0';

                if (value[idx] == '='
                    && char1 == '\r'
                    && char2 == '\n')
                    idx += 3; //soft crlf 
                else if (value[idx] == '='
                         && char1 == '\n')
                    idx += 2; // soft lf 
                else if (value[idx] == '=') // quoted printable character
                {
                    byte quoteValue = 0;
                    string str = null;

                    try
                    {
                        str = char1.ToString() + char2;
                        // Two hex digits, upper or lower case, become one byte: =C3=A9 adds 0xC3
                        // and 0xA9, which UTF-8 later joins into é. A pair that is not hex,
                        // including one cut short by '\0', leaves the '=' as a literal byte.
                        if (byte.TryParse(str, NumberStyles.AllowHexSpecifier, null, out quoteValue))
                        {
                            mimeBytes.Add(quoteValue);
                            idx += 3;
                        }
                        else
                        {
                            mimeBytes.Add((byte) value[idx]);
                            //write just the "="
                            idx++;
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }
                else
                {
                    if (value[idx] == '_') // underscore encoding of space
                    {
                        try
                        {
                            // The space is encoded through the target encoding so that it fits
                            // multi-byte encodings. If that throws, a plain 0x20 byte is used.
                            mimeBytes.AddRange(encoding.GetBytes(" "));
                        }
                        catch
                        {
                            mimeBytes.Add(0x20);
                        }
                    }
                    else
                    {
                        try
                        {
                            // If encoding the character throws, its low byte is added instead.
                            mimeBytes.AddRange(encoding.GetBytes(value[idx].ToString()));
                        }
                        catch
                        {
                            mimeBytes.Add((byte) value[idx]);
                        }
                    }
                    idx++;
                }
            }
            // All bytes are decoded together here, so escapes that belong to one character are
            // joined.
            return encoding.GetString(mimeBytes.ToArray());
        }



        /// <summary>
        /// Декодирует пары байтов вида =XX=XX как символы UTF-8
        /// </summary>
        /// <param name="sInput"></param>
        /// <returns></returns>
        public static string UTF8Decode(string sInput)
        {

            int pos;
            string strTemp, LastChunk;

            byte[] bTemp = new byte[2];

            //Searching for encoded chunks
            pos = sInput.IndexOf("=");

            if (pos == -1) return (sInput);

            //Converting the chunk by chunk
            UTF8Encoding utfe = new UTF8Encoding();
            while (pos < sInput.Length)
            {
                pos = sInput.IndexOf("=", pos);
                if (pos == -1) break;
                int step = 1;
                // A chunk needs six characters, such as "=C3=A9". The five after the first '=' are
                // split at the inner '=' into two hex bytes, which are decoded together as one
                // UTF-8 character.
                if (pos + 6 <= sInput.Length)
                {
                    strTemp = sInput.Substring(pos + 1, 5);
                    string[] parts = strTemp.Split('=');
                    int b0, b1;
                    if (parts.Length == 2 && parts[0].Length == 2
                        && int.TryParse(parts[0], System.Globalization.NumberStyles.HexNumber, null, out b0)
                        && int.TryParse(parts[1], System.Globalization.NumberStyles.HexNumber, null, out b1))
                    {
                        bTemp[0] = Convert.ToByte(b0);
                        bTemp[1] = Convert.ToByte(b1);

                        LastChunk = utfe.GetString(bTemp);
                        // Replace changes every occurrence of this chunk in the string. Pos then
                        // moves past the decoded text, or by one character when nothing was
                        // decoded.
                        sInput = sInput.Replace("=" + strTemp, LastChunk);
                        step = LastChunk.Length;
                    }
                }

                pos = pos + step;
            }

            return (sInput);
        }

    }
}
