/*
 * Persists window layout, startup registration and settings in the current user's registry, and
 * reads typed values from data rows and readers. Registry paths are built from the executable's
 * file name, so every key belongs to one program. Settings live under two roots: a fixed vendor
 * folder used by SetValue/GetValue and a folder named after Application.CompanyName used by the
 * user-value methods, so a value written through one family is not seen by the other. Most methods
 * catch failures and return either the exception or a fallback value instead of throwing.
 * C_GridPosition snapshots a grid's sort and position so they can be restored after the grid's
 * data is reloaded.
 */
namespace EasyEmailClient
{
  #region using directives

  using System;
  using System.Windows.Forms;
  using System.Data.Common;
  using System.Reflection;
  using System.ComponentModel;
  using System.Data;
  using System.Text;
  using System.IO;
  using Microsoft.Win32;

  #endregion

  #region C_Functions

  /// <summary>
  /// A static helper collection plus two nested types; it keeps no state besides the company name
  /// read once at type initialisation.
  /// </summary>
  public class C_Functions
  {
    /// <summary>
    /// Read once when the class is first used; GetUserValue, SetUserValue and SetUserStrings use it
    /// as the registry folder.
    /// </summary>
    private static string _companyName = Application.CompanyName;

    /// <summary>
    /// Uses the name of the assembly that contains this class, without its extension, as the
    /// registry subkey and as the Run value name.
    /// </summary>
    private static string GetAppName()
    {
      string executable = Path.GetFileNameWithoutExtension(typeof(C_Functions).Assembly.Location);
      return executable;
    }

    /// <summary>
    /// Returns null on success or the caught exception, so callers must check the result instead of
    /// catching.
    /// </summary>
    public static Exception SaveControlPosition(Control control)
    {
      Exception error = null;
      try
      {
        AppDomain domain = AppDomain.CurrentDomain;
        string executable = GetAppName();

        // CreateSubKey opens or creates the key, so a first save works with no setup; each control
        // is stored under its own Name, so controls that share a name overwrite each other.
        RegistryKey appKey = Registry.CurrentUser.CreateSubKey(@"Software\EvraLia\" + executable + @"\Controls\" + control.Name);

        appKey.SetValue("Left", control.Left);
        appKey.SetValue("Top", control.Top);
        appKey.SetValue("Width", control.Width);
        appKey.SetValue("Height", control.Height);

        appKey.Close();
      }
      catch(Exception x)
      {
        error = x;
      }

      return error;
    }

    /// <summary>
    /// Width and height are applied before Left and Top because both position clamps use the
    /// control's final size; the result is null or the caught exception.
    /// </summary>
    public static Exception LoadControlPosition(Control control)
    {
      Exception error = null;
      try
      {
        AppDomain domain = AppDomain.CurrentDomain;
        string executable = GetAppName();

        RegistryKey appKey = Registry.CurrentUser.CreateSubKey(@"Software\EvraLia\" + executable + @"\Controls\" + control.Name);

        int width = 0;
        // A missing width keeps the control's own width.
        if (int.TryParse(appKey.GetValue("Width") + "", out width))
        {
          control.Width = width;
        }
        // A saved width wider than the primary screen, for example 2500 on a 1920-pixel screen, is
        // cut to 1920.
        if (control.Width > Screen.PrimaryScreen.Bounds.Width)
        {
          control.Width = Screen.PrimaryScreen.Bounds.Width;
        }

        int height = 0;
        // With no stored height, the control takes the screen height minus 40, for example 1040 on
        // a 1080-pixel screen.
        if (int.TryParse(appKey.GetValue("Height") + "", out height) == false)
        {
          height = Screen.PrimaryScreen.Bounds.Height - 40;
        }
        control.Height = height;

        int left = Screen.PrimaryScreen.Bounds.Width - control.Width;
        // TryParse overwrites the preset value even when it fails, so the fallback must be
        // assigned again; with no stored Left the control sits against the right edge.
        if (int.TryParse(appKey.GetValue("Left") + "", out left) == false)
        {
          left = Screen.PrimaryScreen.Bounds.Width - control.Width;
        }
        if (left < 0)
        {
          left = 0;
        }
        // Keeps the whole control on screen horizontally: on a 1920-pixel screen with width 800, a
        // saved Left of 1500 becomes 1120 and -50 becomes 0.
        if (left > (Screen.PrimaryScreen.Bounds.Width - control.Width))
        {
          left = Screen.PrimaryScreen.Bounds.Width - control.Width;
        }
        control.Left = left;

        int top = 0;
        // A missing or unparsable Top leaves 0, so the control starts at the top edge.
        int.TryParse(appKey.GetValue("Top") + "", out top);
        if (top < 0)
        {
          top = 0;
        }
        // With height 1040 on a 1080-pixel screen, a saved Top of 100 is lowered to 40 so the
        // bottom edge stays visible.
        if (top > (Screen.PrimaryScreen.Bounds.Height - control.Height))
        {
          top = Screen.PrimaryScreen.Bounds.Height - control.Height;
        }
        control.Top = top;

        appKey.Close();
      }
      catch (Exception x)
      {
        error = x;
      }

      return error;
    }

    #region ZReminder

    /// <summary>
    /// Reports true when the per-user Run key holds a value named after the executable; the value's
    /// content is not checked, and any failure reports false.
    /// </summary>
    public static bool GetWindowsStartUp()
    {
      bool setting = false;
      try
      {
        string executable = GetAppName();

        RegistryKey appKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
        if (appKey != null)
        {
          object value = appKey.GetValue(executable);
          setting = value != null;
        }

        appKey.Close();
      }
      catch
      {
      }

      return setting;
    }

    /// <summary>
    /// Removes any existing Run entry and then, only if autorun is true, writes a new one, so
    /// calling it with false unregisters the program; only an error outside the two inner blocks is
    /// returned.
    /// </summary>
    public static Exception SetWindowsStartUp(bool autorun)
    {
      Exception error = null;
      try
      {
        string executable = GetAppName();

        RegistryKey appKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");

        try
        {
          string[] valueNames = appKey.GetValueNames();
          foreach (string valueName in valueNames)
          {
            // Matching is case-insensitive on a substring, but the value deleted is the one named
            // exactly after the executable.
            if (valueName.ToLower().Contains(executable.ToLower()))
            {
              // After the first match deletes the value, later matches find it gone and skip the
              // delete.
              if (appKey.GetValue(executable) != null)
              {
                appKey.DeleteValue(executable);
              }
            }
          }
        }
        catch (Exception x)
        {
          // Errors here are shown to the user and do not stop the following step or reach the
          // return value.
          C_Exception.ShowException(x);
        }

        try
        {
          if (autorun)
          {
            // The entry assembly's full path is written, so the program that started the process
            // is the one launched at logon.
            appKey.SetValue(executable, Assembly.GetEntryAssembly().Location);
          }
        }
        catch (Exception x)
        {
          C_Exception.ShowException(x);
        }

        appKey.Close();
      }
      catch (Exception x)
      {
        error = x;
      }

      return error;
    }

    #endregion

    /// <summary>
    /// A null value removes the named setting; deleting a name that does not exist fails and the
    /// exception is returned.
    /// </summary>
    public static Exception SetValue(string valueName, object value)
    {
      Exception error = null;
      try
      {
        AppDomain domain = AppDomain.CurrentDomain;
        string executable = GetAppName();

        RegistryKey appKey = Registry.CurrentUser.CreateSubKey(@"Software\EvraLia\" + executable + @"\Settings\");

        if (value == null)
        {
          appKey.DeleteValue(valueName);
        }
        else
        {
          appKey.SetValue(valueName, value);
        }
      }
      catch (Exception x)
      {
        error = x;
      }

      return error;
    }

    #region function GetIntegerValue

    /// <summary>
    /// A missing key or value yields defaultValue, but a stored value that does not parse as an
    /// integer yields 0.
    /// </summary>
    public static int GetIntegerValue(string valueName, int defaultValue)
    {
      object value = GetValue(valueName, defaultValue);
      if (value != null)
      {
        int retVal = 0;
        int.TryParse(value.ToString(), out retVal);

        return retVal;
      }

      return defaultValue;
    }

    #endregion

    #region function GetBooleanValue

    /// <summary>
    /// Unlike GetUserValueBoolean there is no catch here, so a stored text other than True or False
    /// (any case) makes bool.Parse throw to the caller.
    /// </summary>
    public static bool GetBooleanValue(string valueName, bool defaultValue)
    {
      object value = GetValue(valueName, defaultValue);
      if (value != null)
      {
        return bool.Parse(value.ToString());
      }

      return defaultValue;
    }

    #endregion

    /// <summary>
    /// Opens the key read-only and never creates it; a missing key returns defaultValue, and a
    /// failure returns the caught exception object as the value.
    /// </summary>
    public static object GetValue(string valueName, object defaultValue)
    {
      object retVal = null;

      try
      {
        AppDomain domain = AppDomain.CurrentDomain;
        string executable = GetAppName();

        RegistryKey appKey = Registry.CurrentUser.OpenSubKey(@"Software\EvraLia\" + executable + @"\Settings\");
        if (appKey != null)
        {
          // RegistryKey.GetValue returns defaultValue when the named value does not exist in the
          // key.
          retVal = appKey.GetValue(valueName, defaultValue);
        }
        else
        {
          retVal = defaultValue;
        }
      }
      catch (Exception x)
      {
        retVal = x;
      }

      return retVal;
    }


    #region function GetFieldValueString
    #region function GetFieldValueString

    /// <summary>
    /// Returns null for a missing column, a DBNull field or any failure while reading, so callers
    /// cannot tell these cases apart.
    /// </summary>
    public static string GetFieldValueString(DataRow row, string fieldName)
    {
      string retVal = null;

      try
      {
        if (row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
        {
          retVal = row[fieldName].ToString();
        }
      }
      catch
      {
      }

      return retVal;
    }

    /// <summary>
    /// The reader has no column check, so any failure of the indexer, such as an unknown field
    /// name, also yields null.
    /// </summary>
    public static string GetFieldValueString(DbDataReader row, string fieldName)
    {
      string retVal = null;

      try
      {
        if (row[fieldName] != DBNull.Value)
        {
          retVal = row[fieldName].ToString();
        }
      }
      catch
      {
      }

      return retVal;
    }

    /// <summary>
    /// Decodes a byte-array field with the given encoding; the field must hold a byte[] for the
    /// cast to succeed.
    /// </summary>
    public static string GetFieldBlobString(DataRow row, string fieldName, Encoding encoding)
    {
      string retVal = null;

      if (row.Table.Columns.Contains(fieldName))
      {
        // Only the four listed states are read; any other state, such as a detached row, returns
        // null.
        switch (row.RowState)
        {
          case DataRowState.Unchanged:
          case DataRowState.Added:
          case DataRowState.Deleted:
          case DataRowState.Modified:
            if (row[fieldName] != DBNull.Value)
            {
              retVal = encoding.GetString((byte[]) row[fieldName]);
            }
            break;
        }
      }

      return retVal;
    }

    #endregion
    #endregion

    #region function GetFieldBlob

    /// <summary>
    /// Returns the stored array itself rather than a copy, or null for a missing column, DBNull or
    /// an unlisted row state.
    /// </summary>
    public static byte[] GetFieldBlob(DataRow row, string fieldName)
    {
      byte[] retVal = null;

      if (row.Table.Columns.Contains(fieldName))
      {
        switch (row.RowState)
        {
          case DataRowState.Unchanged:
          case DataRowState.Added:
          case DataRowState.Deleted:
          case DataRowState.Modified:
            if (row[fieldName] != DBNull.Value)
            {
              retVal = (byte[])row[fieldName];
            }
            break;
        }
      }

      return retVal;
    }

    #endregion

    #region function GetFieldValueInteger

    /// <summary>
    /// Narrows the long result with a cast, so it shares all of GetFieldValueLong's zero cases.
    /// </summary>
    public static int GetFieldValueInteger(DataRow row, string fieldName)
    {
      return (int)GetFieldValueLong(row, fieldName);
    }

    #endregion

    #region function GetFieldValueLong

    /// <summary>
    /// Returns 0 for a null row, a missing column, DBNull or text that does not parse as a whole
    /// number.
    /// </summary>
    public static long GetFieldValueLong(DataRow row, string fieldName)
    {
      long retVal = 0;

      if (row != null && row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
      {
        // Parsing goes through the field's text, so a decimal field holding 12.5 gives 0 rather
        // than 12.
        long.TryParse(row[fieldName].ToString(), out retVal);
      }

      return retVal;
    }

    public static long GetFieldValueLong(DbDataReader row, string fieldName)
    {
      long retVal = 0;

      if (row != null && row[fieldName] != DBNull.Value)
      {
        long.TryParse(row[fieldName].ToString(), out retVal);
      }

      return retVal;
    }

    #endregion

    #region function GetFieldValueEnum

    /// <summary>
    /// The runtime type of defaultValue selects the enum, so it must be an enum value; an empty or
    /// missing field falls back to its name.
    /// </summary>
    public static object GetFieldValueEnum(DataRow row, string fieldName, object defaultValue)
    {
      Type enumType = defaultValue.GetType();
      string stringValue = C_Functions.GetFieldValueString(row, fieldName);
      if (string.IsNullOrEmpty(stringValue))
      {
        stringValue = defaultValue.ToString();
      }

      // Parsing ignores case and also accepts numbers: with an AppMode default, "basic" gives
      // Basic and "3" gives Standard, while an unknown name throws.
      object retVal = Enum.Parse(enumType, stringValue, true);

      return retVal;
    }

    #endregion

    /// <summary>
    /// Returns defaultValue when text is null or not an integer, because TryParse sets the out
    /// value to 0 on failure.
    /// </summary>
    public static int StrToInt(string text, int defaultValue)
    {
      int appMode = defaultValue;
      if (int.TryParse(text, out appMode))
      {
        return appMode;
      }

      return defaultValue;
    }

    /// <summary>
    /// Maintains a flag list stored as upper-case names wrapped in commas, such as ",A,B,"; setting
    /// a flag adds it once and clearing it removes it.
    /// </summary>
    public static string AddRemoveStatValue(string stat, string flag, bool value)
    {
      if (flag != null)
      {
        flag = flag.ToUpper();
      }

      if (!string.IsNullOrEmpty(stat))
      {
        stat = stat.ToUpper();
        if (value)
        {
          if (!stat.Contains("," + flag + ","))
          {
            // Appending relies on the list already ending with a comma: ",A," plus flag "b"
            // becomes ",A,B,".
            stat = stat + flag + ",";
          }
        }
        else if (stat.Contains("," + flag + ","))
        {
          // Replacing ",A," with "," removes the flag and keeps its neighbours delimited: ",A,B,"
          // becomes ",B,".
          stat = stat.Replace("," + flag + ",", ",");
          // Removing the only flag leaves a bare comma, which becomes null so an empty list has a
          // single form.
          if (stat == ",")
          {
            stat = null;
          }
        }
      }
      else if (value)
      {
        // An empty list that gains a flag starts as ",FLAG,"; clearing a flag in an empty list
        // returns the input unchanged.
        stat = "," + flag + ",";
      }

      return stat;
    }

    /// <summary>
    /// Deletes only paths that contain "temp\" after their first character; other paths and every
    /// failure are ignored silently.
    /// </summary>
    public static void DeleteDirectory(string _tempPath)
    {
      try
      {
        if (Directory.Exists(_tempPath))
        {
          int index = _tempPath.IndexOf("temp\\");
          if (index > 0)
          {
            // Files are deleted one by one first so a file that cannot be removed does not stop
            // the rest; the final recursive delete then removes what remains.
            string[] files = Directory.GetFiles(_tempPath, "*.*", SearchOption.AllDirectories);
            foreach (string file in files)
            {
              try
              {
                File.Delete(file);
              }
              catch
              {
              }
            }
            Directory.Delete(_tempPath, true);
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Names the integer values 0 to 4 so they can be stored and parsed by name, for example with
    /// GetFieldValueEnum.
    /// </summary>
    public enum AppMode
    {
      Notifier = 0,
      Trial = 1,
      Basic = 2,
      Standard = 3,
      Manager = 4,
    }

    #region class C_GridPosition

    /// <summary>
    /// Create one before the grid's data is refreshed, then call LoadGridPosition afterwards; rows
    /// are matched by the value in the named ID column, not by their index.
    /// </summary>
    public class C_GridPosition
    {
      private int _scrollIndex;
      private object _currentId;
      private object _scrollToId;
      private string _columnIdName;
      private DataGridView _dataGridView;
      private DataGridViewColumn _sortedColumn;
      private SortOrder _sortOrder;
      private int _defaultColumnIndex;
      private DataGridViewRow _dataGridViewRow;
      private DataGridViewCell _dataGridViewCell;

      /// <summary>
      /// Any failure here, such as an unknown ID column name, is swallowed, leaving later fields
      /// unset and possibly making a later restore do nothing.
      /// </summary>
      public C_GridPosition(DataGridView dataGridView, string columnIdName, int defaultColumnIndex)
      {
        try
        {
          _dataGridViewCell = dataGridView.CurrentCell;
          _dataGridViewRow = dataGridView.CurrentRow;

          _dataGridView = dataGridView;

          _columnIdName = columnIdName;
          _defaultColumnIndex = defaultColumnIndex;

          // The first visible row's ID is stored because its index can change once the data is
          // reloaded or re-sorted.
          _scrollIndex = dataGridView.FirstDisplayedScrollingRowIndex;
          if (_scrollIndex >= 0)
          {
            _scrollToId = dataGridView.Rows[_scrollIndex].Cells[columnIdName].Value;
          }
          if (dataGridView.CurrentRow != null)
          {
            _currentId = dataGridView.CurrentRow.Cells[columnIdName].Value;
          }

          _sortedColumn = dataGridView.SortedColumn;
          _sortOrder = dataGridView.SortOrder;
        }
        catch
        {
        }
      }

      /// <summary>
      /// Does nothing and returns null when no row was current at capture; otherwise returns the
      /// matching row, or null if no row still has that ID.
      /// </summary>
      public DataGridViewRow LoadGridPosition(bool setCurrentCell)
      {
        DataGridViewRow retRow = null;
        if (_currentId != null)
        {
          try
          {
            // Reapplies the captured sort first so the row search and scroll index use the
            // restored order.
            if (_sortedColumn != null)
            {
              if (_sortOrder == SortOrder.Ascending)
              {
                _dataGridView.Sort(_sortedColumn, ListSortDirection.Ascending);
              }
              if (_sortOrder == SortOrder.Descending)
              {
                _dataGridView.Sort(_sortedColumn, ListSortDirection.Descending);
              }
            }

            bool selected = false;
            foreach (DataGridViewRow dataGridRow in _dataGridView.Rows)
            {
              // Both IDs are compared as Int32, so the ID column must hold integer-convertible
              // values; the loop stops at the current row, so only a scroll row found before or at
              // it updates the index.
              if (Convert.ToInt32(dataGridRow.Cells[_columnIdName].Value) == Convert.ToInt32(_scrollToId))
              {
                _scrollIndex = dataGridRow.Index;
              }
              if (Convert.ToInt32(dataGridRow.Cells[_columnIdName].Value) == Convert.ToInt32(_currentId))
              {
                _dataGridView.FirstDisplayedScrollingRowIndex = _scrollIndex;
                retRow = dataGridRow;

                if (setCurrentCell)
                {
                  // The first visible column is used so setting the current cell does not scroll
                  // sideways; defaultColumnIndex applies only when no column is displayed.
                  int columnIndex = _dataGridView.FirstDisplayedScrollingColumnIndex;
                  if (columnIndex < 0)
                  {
                    columnIndex = _defaultColumnIndex;
                  }
                  _dataGridView.CurrentCell = dataGridRow.Cells[columnIndex];
                }
                selected = true;
                break;
              }
            }
            // When the current row is gone, the grid still scrolls to the captured or found index,
            // with negative values raised to 0.
            if (!selected)
            {
              int i = _scrollIndex;
              if (i < 0)
              {
                i = 0;
              }
              _dataGridView.FirstDisplayedScrollingRowIndex = i;
            }
          }
          catch
          {
          }
        }

        return retRow;
      }
    }

    #endregion

    #region User Values

    /// <summary>
    /// Private config
    /// </summary>
    /// <param name="valueName"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static bool GetUserValueBoolean(string valueName, bool defaultValue)
    {
      // Any parse failure is caught, so the result falls back to defaultValue.
      bool retVal = defaultValue;
      object value = GetUserValue(valueName, defaultValue);
      try
      {
        if (value != null)
        {
          retVal = bool.Parse(value.ToString());
        }
      }
      catch
      {
      }

      return retVal;
    }

    /// <summary>
    /// Private config
    /// </summary>
    /// <param name="valueName"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static int GetUserValueInteger(string valueName, int defaultValue)
    {
      int retVal = defaultValue;
      object value = GetUserValue(valueName, defaultValue);
      if (value != null)
      {
        // A stored value that is not an integer gives 0, because TryParse overwrites the preset
        // default.
        int.TryParse(value.ToString(), out retVal);
      }

      return retVal;
    }

    /// <summary>
    /// Private config
    /// </summary>
    /// <param name="valueName"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static string GetUserValueString(string valueName, string defaultValue)
    {
      // Returns the text form of whatever is stored, so a stored number comes back as its digits.
      string retVal = defaultValue;
      object value = GetUserValue(valueName, defaultValue);
      if (value != null)
      {
        retVal = value.ToString();
      }

      return retVal;
    }

    public static string[] GetUserValueStrings(string valueName, string defaultValue, string separator = ";")
    {
      // Empty entries are kept, so "a;;b" gives three items and an empty default gives one empty
      // string.
      string[] retVal = defaultValue.Split(new string[] { separator }, StringSplitOptions.None);
      object value = GetUserValue(valueName, defaultValue);
      if (value != null)
      {
        retVal = value.ToString().Split(new string[] { separator }, StringSplitOptions.None);
      }

      return retVal;
    }

    /// <summary>
    /// Private config
    /// </summary>
    /// <param name="valueName"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static object GetUserValue(string valueName, object defaultValue)
    {
      // Unlike GetValue, any failure returns defaultValue rather than the exception, and a missing
      // key is never created.
      object retVal = null;

      try
      {
        AppDomain domain = AppDomain.CurrentDomain;
        string executable = GetAppName();
        RegistryKey appKey = Registry.CurrentUser.OpenSubKey("Software\\" + _companyName + @"\" + executable + @"\Settings\");
        if (appKey != null)
        {
          retVal = appKey.GetValue(valueName, defaultValue);
        }
        else
        {
          retVal = defaultValue;
        }
      }
      catch (Exception)
      {
        retVal = defaultValue;
      }

      return retVal;
    }

    /// <summary>
    /// Private config
    /// </summary>
    /// <param name="valueName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static Exception SetUserValue(string valueName, object value)
    {
      Exception error = null;
      try
      {
        AppDomain domain = AppDomain.CurrentDomain;
        string executable = GetAppName();
        // Writes under the company-name root, the same place GetUserValue reads, creating the key
        // if needed.
        RegistryKey appKey = Registry.CurrentUser.CreateSubKey("Software\\" + _companyName + @"\" + executable + @"\Settings\");
        appKey.SetValue(valueName, value);
      }
      catch (Exception x)
      {
        error = x;
      }

      return error;
    }

    public static Exception SetUserStrings(string valueName, string[] value, string separator = ";")
    {
      Exception error = null;
      try
      {
        AppDomain domain = AppDomain.CurrentDomain;
        string executable = GetAppName();
        RegistryKey appKey = Registry.CurrentUser.CreateSubKey("Software\\" + _companyName + @"\" + executable + @"\Settings\");
        string s = null;
        if (value != null)
        {
          // Joins with the same separator that GetUserValueStrings splits on, so ["a","b"] is
          // stored as "a;b" and reads back as the same two items.
          s = string.Join(separator, value);
        }
        appKey.SetValue(valueName, s);
      }
      catch (Exception x)
      {
        error = x;
      }

      return error;
    }

    #endregion
  }

  #endregion
}
