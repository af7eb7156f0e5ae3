/*
 * Static helpers used across the library: random text and noise images, resource file lookup,
 * string replacement and extraction, and two reversible hex encoders. The rest covers an HTML
 * rewriter for src attributes, encoding conversion, substring and DataRow extension methods, and
 * ComboBox selection by value. UfEncodeStrPwd and UfDecodeStr form a pair that shares the coding
 * switch and mirrored byte arithmetic, and EncodeStr and DecodeStr form another.
 * C_FilterBuilder.GetSql reads every filter column through GetFieldValueString. The coding field
 * is the only shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security;


/// <summary>
/// Summary description for Global_Fun
/// </summary>
public static class Global_Fun
{
  /// <summary>
  /// When false, UfEncodeStrPwd and UfDecodeStr return their input unchanged; EncodeStr and
  /// DecodeStr ignore it.
  /// </summary>
  public static bool coding = true;

  //For create form auth name and pssw
  public static Image GenPicture(String text, Point size)
  {
    // First ten random lines are drawn, then each character of text, each with a random font and
    // brush from these arrays.
    String[] fonts = new String[] { "Verdana", "Arial", "Courier", "Times New Roman" };
    Brush[] cols = new Brush[] {
                Brushes.SeaShell,
                Brushes.Red,
                Brushes.LightPink,
                Brushes.GreenYellow,
                Brushes.YellowGreen
            };

    MemoryStream ms = new MemoryStream();
    // Bitmap takes width then height, so size.Y is the width and size.X the height; Point(40, 150)
    // gives a 150-wide, 40-high image.
    Bitmap bmp = new Bitmap(size.Y, size.X);
    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
    ms.Flush();
    Image result = Image.FromStream(ms);

    Graphics g = Graphics.FromImage(result);
    Random random = new Random();

    /* Linie */
    for (int i = 0; i < 10; i++)
    {
      Pen p = new Pen(cols[random.Next(cols.Length)], 1.5f);
      g.DrawLine(p,
                     random.Next(size.Y / 4), random.Next(size.X),
                     size.Y - random.Next(size.Y / 4), size.X - random.Next(size.X)
               );
    }

    /* Písmena */
    int dx = 0;
    foreach (char c in text)
    {
      // Font size is half of size.X, and each glyph's top lies between -4 and size.X/4 - 5; for
      // size.X 40 that is -4 to 5.
      Font fn = new Font(fonts[random.Next(fonts.Length)], size.X * 0.5f, FontStyle.Bold);
      g.DrawString("" + c, fn, cols[random.Next(cols.Length)], 1 + dx, random.Next(size.X / 4) - 4);
      SizeF s = g.MeasureString("" + c, fn);
      // Each next character starts one pixel past the measured width of the previous one.
      dx += (int)s.Width + 1;
    }

    ms = new MemoryStream();
    result.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
    ms.Flush();
    ms.Position = 0;
    return Image.FromStream(ms);
  }



  //For create form auth name and pssw
  public static String GenText(int length)
  {
    String t = "";
    Random r = new Random();
    for (int i = 0; i < length; i++)
    {
      // Adds 0 to 22 to 65, so only letters A through W appear; a length of 0 gives an empty
      // string.
      t += (char)(65 + r.Next(23));
    }
    return t;
  }
  public static String GetResourceFilePath(String rootPath, String fileName, String culture)
  {
    // rootPath is concatenated as given, so it needs a trailing separator. With "res\", "a.txt"
    // and "de", the method tries "res\de\a.txt", then the full path of "res\a.txt", and otherwise
    // returns null.
    String targetFullFileName = rootPath + culture + "\\" + fileName;
    if (File.Exists(targetFullFileName))
    {
      return targetFullFileName;
    }

    targetFullFileName = Path.GetFullPath(rootPath + fileName);
    if (File.Exists(targetFullFileName))
    {
      return Path.GetFullPath(rootPath + fileName);
    }

    return null;
  }
  public static string ReplaceStr(string text, string name, string value, StringComparison stringComparison)
  {
    if (string.IsNullOrEmpty(text))
    {
      return text;
    }

    // Searching resumes after the inserted value, so a value containing name is not replaced
    // again: "abab", "b", "cc" gives "accacc". Null or empty text is returned as is.
    for (int index = text.IndexOf(name, stringComparison); index >= 0; index = text.IndexOf(name, index + value.Length, stringComparison))
    {
      text = text.Remove(index, name.Length);
      text = text.Insert(index, value);
    }
    return text;
  }

  public static string ReplaceStrEx(string original, string pattern, string replacement)
  {
    int count, position0, position1;
    count = position0 = position1 = 0;

    // Matching uses upper-cased copies and so ignores case, while the copied text and the
    // replacement keep their own case.
    string upperString = original.ToUpper();
    string upperPattern = pattern.ToUpper();
    // inc is the growth if every pattern-sized slice matched, so chars fits the worst case.
    // "aXbx", "x", "yy" gives inc 4, an 8-char buffer and "ayybyy".
    int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
    char[] chars = new char[original.Length + Math.Max(0, inc)];
    while ((position1 = upperString.IndexOf(upperPattern, position0)) != -1)
    {
      for (int i = position0; i < position1; ++i)
        chars[count++] = original[i];
      for (int i = 0; i < replacement.Length; ++i)
        chars[count++] = replacement[i];
      position0 = position1 + pattern.Length;
    }
    // position0 stays 0 only when nothing matched, and then the original instance is returned.
    if (position0 == 0) return original;
    for (int i = position0; i < original.Length; ++i)
      chars[count++] = original[i];
    return new string(chars, 0, count);
  }

  /// <summary>
  /// Drops the end position reported by the full overload.
  /// </summary>
  public static string Hodnota(string text, string preFix, string postFix, StringComparison stringComparison)
  {
    int twoChars;
    return Hodnota(text, preFix, postFix, stringComparison, out twoChars);
  }
  /// <summary>
  /// Returns the text between the first preFix and the next postFix after it, or the rest of text
  /// when postFix is null. "a[b]c" with "[" and "]" returns "b" and sets possition to 4, one past
  /// the postFix start.
  /// </summary>
  public static string Hodnota(string text, string preFix, string postFix, StringComparison stringComparison, out int possition)
  {
    if (string.IsNullOrEmpty(text))
    {
      possition = -1;
      return null;
    }

    int index = text.IndexOf(preFix, stringComparison);
    int stopIndex = text.Length;

    if ((postFix != null) && (index >= 0))
    {
      stopIndex = text.IndexOf(postFix, index + preFix.Length, stringComparison);
    }
    // A missing preFix, or a postFix not found after it (stopIndex -1), falls through: possition
    // becomes text.Length and null is returned. Null or empty text gives -1.
    if ((index >= 0) && (stopIndex > index))
    {
      index += preFix.Length;
      possition = stopIndex + 1;
      return text.Substring(index, stopIndex - index);
    }
    //stop= 0 If no Found
    possition = text.Length;
    return null;
  }

  /// <summary>
  /// Makes a random key of len characters, each 0 to 255. Since UfEncodeStrPwd embeds its key in
  /// the output, UfDecodeStr needs no password.
  /// </summary>
  public static string UfEncodeStrLen(string str, int len)
  {
    string enedeStr = "";
    Random random = new Random();

    for (int i = 0; i < len; i++)
    {
      enedeStr += (char)(byte)random.Next(256);
    }

    return UfEncodeStrPwd(str, enedeStr);
  }
  public static string UfEncodeStrPwd(string str, string password)
  {
    if (str == null) return null;
    if (!coding) return str;

    byte[] temp;
    string entStr = "";

    byte np = 0;
    byte ap;

    byte al = 23;
    byte cl = (byte)253;
    Random random = new Random();

    // np is a random start position in password and ap a random byte; both go into the header so
    // UfDecodeStr can repeat the same offsets.
    np = (byte)random.Next(password.Length);
    ap = (byte)random.Next(256);

    // The header holds four byte pairs, each wrapped to a byte: ap, the check value 1 + ap + al,
    // np + cl, and password.Length + ap + al + cl. One pair per password character follows,
    // shifted by ap + al + i * cl. The length round-trips only up to 255.
    entStr = string.Format("{0:X2}", ap) +
             string.Format("{0:X2}", (byte)(1 + ap + al)) +
             string.Format("{0:X2}", (byte)(np + cl)) +
             string.Format("{0:X2}", (byte)(password.Length + ap + al + cl));

    for (int i = 0; i < password.Length; i++)
    {
      entStr += string.Format("{0:X2}", (byte)(password[i] + (ap + al + (i * cl))));
    }

    // nc starts at the output length so far, 8 + 2 * password.Length, and grows by 2 per byte, so
    // it is always the offset of the pair being written; UfDecodeStr uses its loop index for the
    // same value.
    int nc = entStr.Length;

    // Each UTF-8 byte of str becomes one pair, cycling through password from np and wrapping to 0.
    // An empty password works only with an empty str.
    temp = Encoding.UTF8.GetBytes(str);
    char ch;

    foreach (byte c in temp)
    {
      ch = (char)c;
      entStr += string.Format("{0:X2}", (byte)(ch + password[np] + ap + cl + al * np * nc));
      np++;
      nc += 2;
      if (np >= password.Length) np = 0;
    }

    return entStr;
  }
  public static string UfDecodeStr(string str)
  {
    if (str == null) return null;
    if (!coding) return str;

    var deEntStr = "";
    byte np = 0;
    byte np9 = 0;
    byte np1 = 0;
    byte ap;
    byte bnp;
    byte al = 23;
    byte cl = 253;

    string password = "";

    if (str.Length <= 4)
    {
      return "";
    }

    // A failed TryParse leaves 0 in the out byte; the byte subtractions wrap modulo 256 to undo
    // the encoder's additions.
    byte.TryParse(str.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out ap);
    byte.TryParse(str.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out np9);
    np9 = (byte)(np9 - ap - al);
    // Only a check value that reduces to 1, as UfEncodeStrPwd writes it, is accepted; anything
    // else returns an empty string.
    if (np9 != 1)
    {
      return "";
    }
    byte.TryParse(str.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out np);
    np -= cl;
    byte.TryParse(str.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out np1);
    np1 = (byte)(np1 - ap - al - cl);
    for (int i = 0; i < np1; i++)
    {
      byte.TryParse(str.Substring(8 + i * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out bnp);
      password += (char)(bnp - (ap + al + (i * cl)));
    }

    // Offset of the first data pair, equal to the encoder's starting nc.
    int _8np = 8 + password.Length * 2;
    byte[] dstBytes = new byte[(str.Length - _8np) / 2];
    var nu = 0;

    for (int i = _8np; i < str.Length; i += 2)
    {
      byte.TryParse(str.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out bnp);
      dstBytes[nu] = (byte)(bnp - (byte)(password[np] + ap + cl + al * np * i));
      np++;
      if (np >= password.Length) np = 0;
      nu++;
    }
    // Decodes the bytes as UTF-8, mirroring the encoder.
    deEntStr = Encoding.UTF8.GetString(dstBytes);

    return deEntStr;
  }



  //Use for encode PWD and login
  public static string EncodeStr(string str, string password)
  {
    // The output is "A1" followed by one pair per character. Each pair is the character plus the
    // cycling password character plus cl * np * nc, cast to a byte, where nc is 0, 2, 4 and so on.
    // str "A" with password "k" gives "A1AC", since 65 + 107 = 172 = 0xAC. DecodeStr uses its loop
    // index in place of nc.
    string entStr = "";

    byte np = 0;

    np = 0;

    byte cl = 27;

    int nc = entStr.Length;
    char[] arrC = str.ToCharArray();

    foreach (char c in arrC)
    {
      entStr += string.Format("{0:X2}", (byte)(c + password[np] + (cl * np * nc)));
      np++;
      nc += 2;
      if (np >= password.Length) np = 0;
    }

    return "A1" + entStr;
  }
  public static string DecodeStr(string str, string password)
  {
    var deEntStr = "A1";
    byte np = 0;

    // Text without the "A1" prefix returns null.
    if (!str.StartsWith(deEntStr)) return null;


    deEntStr = "";
    str = str.Substring(2);
    np = 0;


    byte cl = 27;
    byte char2;
    for (int i = 0; i < str.Length; i += 2)
    {
      byte.TryParse(str.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out char2);
      deEntStr += (char)((byte)(char2 - (byte)(password[np] + (cl * np * i))));
      np++;
      if (np >= password.Length) np = 0;
    }

    return deEntStr;
  }



  //E.g. src=   src =  ... Outlook rises SRC sringto lowercase.
  public static string GetSecureHtml(string sourceHtml, out bool foundUnsecureTag)
  {
    foundUnsecureTag = false;
    if (sourceHtml != null)
    {
      int startIndex = 0;
      // Each case-insensitive "src" whose next non-space character is '=' becomes "_src_" and sets
      // foundUnsecureTag. Only plain spaces are skipped, so <img SRC = "a"> becomes <img _src_ =
      // "a">, while "srcset=" and "src" followed by a tab and "=" stay unchanged.
      int index = sourceHtml.IndexOf("src", startIndex, StringComparison.InvariantCultureIgnoreCase);
      while (index >= 0)
      {
        bool foundEqual = false;
        bool foundChar = false;
        startIndex = index + 3;
        for (int i = index + 3; i < sourceHtml.Length; i++)
        {
          char ch = sourceHtml[i];
          if (ch != ' ')
          {
            if (ch == '=')
            {
              foundUnsecureTag = true;
              foundEqual = true;
            }
            else
            {
              foundChar = true;
            }
          }
          // startIndex ends at the first non-space character. The "src" inside an inserted "_src_"
          // lies before it, so it is not found again.
          startIndex = i;
          if (foundEqual || foundChar)
          {
            break;
          }
        }

        if (foundEqual)
        {
          sourceHtml = sourceHtml.Remove(index, 3);
          sourceHtml = sourceHtml.Insert(index, "_src_");
        }
        index = sourceHtml.IndexOf("src", startIndex, StringComparison.InvariantCultureIgnoreCase);
      }
    }
    return sourceHtml;
  }


  /// <summary>
  /// Convert betwean encodings
  /// </summary>
  /// <param name="source"></param>
  /// <param name="srcEncoding"></param>
  /// <param name="dstEncoding"></param>
  /// <returns></returns>
  public static string Convert(String source, Encoding srcEncoding, Encoding dstEncoding)
  {
    // Returns source as it reads after passing through both encodings' byte forms.
    byte[] srcStringBytes = srcEncoding.GetBytes(source);
    byte[] dstStringBytes = Encoding.Convert(srcEncoding, dstEncoding, srcStringBytes);

    return dstEncoding.GetString(dstStringBytes);
  }

  /// <summary>
  /// Return substring
  /// </summary>
  /// <param name="value"></param>
  /// <param name="startIndex"></param>
  /// <param name="length"></param>
  /// <returns></returns>
  public static string SubString(this string value, int startIndex, int length)
  {
    // A range past the end is clipped, so "hello", 3, 10 gives "lo".
    if (value == null)
    {
      return value;
    }
    if ((startIndex + length) < value.Length)
    {
      return value.Substring(startIndex, length);
    }
    return value.Substring(startIndex, value.Length - startIndex);
  }

  public static string GetFieldValueString(this DataRow row, string fieldName)
  {
    string returnValue = null;
    // Returns null for a null row, a missing column or DBNull, and the value's ToString otherwise;
    // GetSql relies on this for optional columns.
    if (((row != null) && row.Table.Columns.Contains(fieldName)) && (row[fieldName] != DBNull.Value))
    {
      returnValue = row[fieldName].ToString();
    }
    return returnValue;
  }

  /// <summary>
  /// Nastaví ComboBox vybranou hodnotu dle hledané Value
  /// </summary>
  /// <param name="value"></param>
  public static void FindByValue(ComboBox comboBox, object value)
  {
    // Clearing first means that when nothing matches, nothing stays selected; otherwise the first
    // match, at position nu, is selected.
    comboBox.SelectedIndex = -1;
    int nu = 0;
    foreach (object comborBoxItem in comboBox.Items)
    {
      // Items whose type name is KeyValuePair`2 are cast to KeyValuePair<String, String> and
      // matched on Value ignoring case. DictionaryEntry and other items use Equals, which is
      // case-sensitive for strings.
      if (comborBoxItem.GetType().Name == "KeyValuePair`2")
      {
        KeyValuePair<String, String> item = (KeyValuePair<String, String>)comborBoxItem;
        if (item.Value.ToString().ToLower() != value.ToString().ToLower())
        {
          nu++;
          continue;
        }
        else
        {
          comboBox.SelectedIndex = nu;
          break;
        }
      }
      else if (comborBoxItem.GetType() == typeof(DictionaryEntry))
      {
        DictionaryEntry item = (DictionaryEntry)comborBoxItem;
        if (!item.Value.Equals(value))
        {
          nu++;
          continue;
        }
        else
        {
          comboBox.SelectedIndex = nu;
          break;
        }
      }
      else
      {
        if (!comborBoxItem.Equals(value))
        {
          nu++;
          continue;
        }
        else
        {
          comboBox.SelectedIndex = nu;
          break;
        }
      }
    }
  }

  public static string GetValueFromString(string sourceString, string startString, string endString, string defaultValue = null)
  {
    string returnVaue = defaultValue;
    // Both searches ignore case in the current culture. A missing endString runs to the end, and a
    // missing startString returns defaultValue. "a=1;B=2" with "b=" and ";" gives "2".
    int startPossition = sourceString.IndexOf(startString, StringComparison.CurrentCultureIgnoreCase);
    if (startPossition >= 0)
    {
      int endPossition = sourceString.IndexOf(endString, startPossition + startString.Length, StringComparison.CurrentCultureIgnoreCase);
      if (endPossition < 0)
      {
        endPossition = sourceString.Length;
      }
      if (endPossition > startPossition)
      {
        returnVaue = sourceString.Substring(startPossition + startString.Length, endPossition - startPossition - startString.Length);
      }
    }
    return returnVaue;
  }
}
