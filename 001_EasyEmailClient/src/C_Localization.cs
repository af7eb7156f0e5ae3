/*
 * Looks up strings in the application's resources, either for the current UI culture or for an
 * explicitly given culture.
 */
using System.Text;
using System.Globalization;
using EasyEmailClient.Properties;

namespace EasyEmailClient
{
    class C_Localization
    {
        public static string GetResouceString(string name)
        {
            return Resources.ResourceManager.GetString(name);
        }

        public static string  GetResouceString(string name, CultureInfo culture)
        {
            return Resources.ResourceManager.GetString(name, culture);
        }
    }
}
