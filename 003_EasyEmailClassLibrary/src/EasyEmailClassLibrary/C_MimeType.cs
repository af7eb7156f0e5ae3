namespace EasyEmailClassLibrary
{
    /// <summary>
    /// MIME types of files.
    /// </summary>
    public static class C_MimeType
    {
        /// <summary>
        /// Returns the MIME type for the file name's extension, "application/octet-stream" when it is
        /// unknown or the name is null.
        /// </summary>
        public static string GetMIMEType(string fileName)
        {
            return System.Web.MimeMapping.GetMimeMapping(fileName ?? string.Empty);
        }
    }
}
