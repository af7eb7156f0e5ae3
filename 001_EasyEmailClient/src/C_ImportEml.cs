/*
 * Imports .eml files from one folder into a mail folder of the local database. Import parses each
 * matching file with LumiSoft and turns it into insert parameters marked \Seen with a generated
 * UID. It adds each message through C_Folders while a progress form shows the count and offers a
 * cancel. Errors are gathered and shown in one report at the end, or a success message appears if
 * there were none.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using LumiSoft.Net.Mail;

namespace EasyEmailClient
{
    public class C_ImportEml
    {
        private C_Folder _folder;
        private string _pathImport;
        private string _sqlInsertMessage;
        private string _fileMask = "*.Eml";
        private EasyEmailClassLibrary.C_FirebirdLite sqLite = new EasyEmailClassLibrary.C_FirebirdLite(C_Data.ConnectionString);
        private C_Messages  messages = new C_Messages();
        List<string> errorList = new List<string>();
        C_Folders _folders;

        /// <summary>
        /// The fileMask, such as "*.eml", is passed to Directory.GetFiles, which searches only
        /// pathImport itself, not its subfolders.
        /// </summary>
        public C_ImportEml(C_Folder folder, string pathImport, string fileMask)
        {
           
            _folder = folder;
            _pathImport=pathImport;
            _fileMask = fileMask;
            _folders = new C_Folders(folder.Account);
            _sqlInsertMessage = EasyEmailClassLibrary.C_FirebirdLite.GenerateInsertRowSql(messages.TableMessages.NewRow(), true);
        }

        public void Import()
        {
            string[] files = Directory.GetFiles(_pathImport, _fileMask);
            FormProgessBar form = new FormProgessBar();
            form.progressBar.Value = 0;
            form.progressBar.Maximum = files.Length;
            form.Show();
            int fileNumber = 0;
            // UIDs start at 10000 and rise by one per parsed file; a file that fails to parse uses
            // none, so with files ok, bad, ok, the two stored messages get 10000 and 10001.
            int uid = 10000;

            foreach (string path in files)
            {
                try
                {
                    C_Email.EmailMessageIncoming mess = new C_Email.EmailMessageIncoming();
                    mess.Mime = Mail_Message.ParseFromFile(path);
                    mess.MessageEncoding = Encoding.UTF8;
                    mess.MessageSource = mess.Mime.ToByte(null, null);
                    FirebirdSql.Data.FirebirdClient.FbParameterCollection pa = messages.MessageToParameters(_folder, mess, new string[] { @"\Seen" }, mess.Mime.MessageID, uid, null, DateTime.MinValue);
                    // Insert failures are collected for the report; parse failures fall to the
                    // outer catch, which lists the file in the report without moving the
                    // progress bar.
                    try
                    {
                        _folders.AddMessage(pa, true);
                    }
                    catch (Exception ex)
                    {
                        errorList.Add("Message UID=" + mess.Mime.MessageID + " Error=" + ex.Message + "\r\n\r\n");
                    }
                    fileNumber++;
                    form.progressBar.Value = fileNumber;
                    // DoEvents lets the progress form handle a Cancel click between files; the
                    // check comes afterwards, so the file just stored stays in the database.
                    Application.DoEvents();
                    if (form.Cancel)
                    {
                        errorList.Add("User abort\r\n\r\n");
                        break;
                    }
                    uid++;
                }
                catch (Exception ex)
                {
                    errorList.Add("File=" + path + " Error=" + ex.Message + "\r\n\r\n");
                }
            }
            form.Close();

            // With no matching files, the loop never runs and the success message is shown.
            if (errorList.Count > 0)
            {
                FormReport form1 = new FormReport();
                foreach(string s in errorList)
                {
                    form1.textBoxErrors.Text += s;
                }
                form1.Show();
            }
            else
            {
                MessageBox.Show(Properties.Resources.ImportOk);
            }
           
        }
    }
}
