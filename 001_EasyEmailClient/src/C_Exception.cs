using System;
using System.IO;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Reports errors: shown to the user, or written to the error log by work that runs without a
    /// window.
    /// </summary>
    public static class C_Exception
    {
        /// <summary>
        /// Shows the error message in a message box.
        /// </summary>
        public static void ShowException(Exception exception)
        {
            MessageBox.Show(exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Appends the time and the full error text to Errors.log in the data folder; a failing
        /// write is ignored.
        /// </summary>
        public static void SaveException(Exception exception)
        {
            try
            {
                File.AppendAllText(Path.Combine(C_Data.DataPath, "Errors.log"), DateTime.Now.ToString("s") + " " + exception + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
