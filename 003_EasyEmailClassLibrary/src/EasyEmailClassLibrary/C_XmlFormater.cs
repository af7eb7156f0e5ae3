using System.Text;
using System.IO;
using System.Xml;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Class which helps formating xml strings.
    /// </summary>
    public class C_XmlFormater
    {
        /// <summary>
        /// Formats specified xml.
        /// </summary>
        /// <param name="xml">Xml string which needs to be formated.</param>
        /// <param name="throwException">Whether to rethrow an error.</param>
        /// <returns>Formated xml.</returns>
        public static string XmlFormater(string xml, bool throwException = false)
        {
            // If parsing fails and nothing is rethrown, the empty builder is returned as "".
            StringBuilder retVal = new StringBuilder();
            try
            {
                var xdoc = System.Xml.Linq.XElement.Parse(xml);

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = false;
                settings.Indent = true;
                // Each attribute is written on its own line as well as each element.
                settings.NewLineOnAttributes = true;

                using (XmlWriter xmlWriter = XmlWriter.Create(retVal, settings))
                {
                    xdoc.Save(xmlWriter);
                }
            }
            catch
            {
                if (throwException)
                {
                    throw;
                }
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Converts the string to formatted XML.
        /// </summary>
        /// <param name="XML">The XML.</param>
        /// <param name="throwException">Whether to rethrow an error.</param>
        /// <returns>Formatted XML.</returns>
        public static string PrintXML(string XML, bool throwException = false)
        {
            string result = "";

            MemoryStream mStream = new MemoryStream();
            // The bytes are written as UTF-16; the StreamReader below reads them back through its
            // byte order mark detection.
            XmlTextWriter writer = new XmlTextWriter(mStream, Encoding.Unicode);

            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the input are not
            // fetched.
            document.XmlResolver = null;
            try
            {
                // Load the XmlDocument with the XML.
                document.LoadXml(XML);

                writer.Formatting = Formatting.Indented;

                // Write the XML into a formatting XmlTextWriter
                document.WriteContentTo(writer);
                writer.Flush();
                mStream.Flush();

                // Have to rewind the MemoryStream in order to read
                // its contents.
                mStream.Position = 0;

                // Read MemoryStream contents into a StreamReader.
                StreamReader sReader = new StreamReader(mStream);

                // Extract the text from the StreamReader.
                string formattedXML = sReader.ReadToEnd();

                result = formattedXML;
            }
            catch
            {
                // Without a rethrow the method returns "" for input that fails to load.
                if (throwException)
                {
                    throw;
                }
            }
            finally
            {
                mStream.Close();
                writer.Close();
            }

            return result;
        }
    }
}
