/*
 * Looks up a named string in the library's resource manager, either for the current UI culture or
 * for a given culture.
 */
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using EasyEmailClassLibrary.Properties;

public static class C_Localization
{
  public static string GetResouceString(string name)
  {

    return Resources.ResourceManager.GetString(name);
  }

  public static string GetResouceString(string name, CultureInfo culture)
  {

    return Resources.ResourceManager.GetString(name, culture);
  }

}
