/*
 * Extension methods that serialise a MailMessage to its full MIME form without sending it, by
 * calling non-public framework members through reflection. Each method looks up the internal
 * MailWriter type in the SmtpClient assembly and builds one over a stream through its Stream
 * constructor. It then invokes MailMessage's non-public Send with that writer and finally the
 * writer's non-public Close. Save(FileName) writes to a file, Save() returns the output decoded as
 * UTF-8 text, and SaveToMime returns the raw bytes after rewinding attachment streams, ignoring
 * errors raised by Send.
 */
using System;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.IO;
using System.Web;

namespace EasyEmailClassLibrary
{
    public static class C_MailMessage
    {
        public static void Save(this MailMessage Message, string FileName)
        {
            Assembly assembly = typeof(SmtpClient).Assembly;
            // Assembly.GetType returns null when no type of that name exists, and the constructor
            // lookup below then throws; every overload depends on these internal members being
            // present.
            Type _mailWriterType = assembly.GetType("System.Net.Mail.MailWriter");

            // FileMode.Create replaces any existing file, and the using block disposes the file
            // only after the writer's Close has run inside it.
            using (FileStream _fileStream = new FileStream(FileName, FileMode.Create))
            {
                // Get reflection info for MailWriter contructor
                ConstructorInfo _mailWriterContructor =
                    _mailWriterType.GetConstructor(
                        BindingFlags.Instance | BindingFlags.NonPublic,
                        null,
                        new Type[] { typeof(Stream) },
                        null);

                // Construct MailWriter object with our FileStream
                object _mailWriter = _mailWriterContructor.Invoke(new object[] { _fileStream });

                // Get reflection info for Send() method on MailMessage
                MethodInfo _sendMethod =
                    typeof(MailMessage).GetMethod(
                        "Send",
                        BindingFlags.Instance | BindingFlags.NonPublic);

                // Call method passing in MailWriter
                _sendMethod.Invoke(
                    Message,
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new object[] { _mailWriter, true },
                    null);

                // Finally get reflection info for Close() method on our MailWriter
                MethodInfo _closeMethod =
                    _mailWriter.GetType().GetMethod(
                        "Close",
                        BindingFlags.Instance | BindingFlags.NonPublic);

                // Call close method
                _closeMethod.Invoke(_mailWriter, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { }, null);
            }
        }

        /// <summary>
        /// Same sequence as the file overload, but into a MemoryStream; the buffer is copied after
        /// Send returns and before the writer's Close is invoked, then decoded as UTF-8 whatever
        /// charset the message declares.
        /// </summary>
        public static string Save(this MailMessage Message)
        {
            string _messageText = null;

            Assembly _assembly = typeof(SmtpClient).Assembly;
            Type _mailWriterType = _assembly.GetType("System.Net.Mail.MailWriter");

            using (MemoryStream _memoryStream = new MemoryStream())
            {
                // Get reflection info for MailWriter contructor
                ConstructorInfo _mailWriterContructor =
                    _mailWriterType.GetConstructor(
                        BindingFlags.Instance | BindingFlags.NonPublic,
                        null,
                        new Type[] { typeof(Stream) },
                        null);

                // Construct MailWriter object with our MemoryStream
                object _mailWriter = _mailWriterContructor.Invoke(new object[] { _memoryStream });

                // Get reflection info for Send() method on MailMessage
                MethodInfo _sendMethod =
                    typeof(MailMessage).GetMethod(
                        "Send",
                        BindingFlags.Instance | BindingFlags.NonPublic);

                // Call method passing in MailWriter
                _sendMethod.Invoke(
                    Message,
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new object[] { _mailWriter, true },
                    null);

                _messageText = System.Text.Encoding.UTF8.GetString(_memoryStream.ToArray());

                // Finally get reflection info for Close() method on our MailWriter
                MethodInfo _closeMethod =
                    _mailWriter.GetType().GetMethod(
                        "Close",
                        BindingFlags.Instance | BindingFlags.NonPublic);

                // Call close method
                _closeMethod.Invoke(_mailWriter, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { }, null);
            }

            return _messageText;
        }

        /// <summary>
        /// The initial empty array is always replaced inside the using block, so if Send fails the
        /// result is whatever bytes had been written to the stream by then, possibly none.
        /// </summary>
        public static byte[] SaveToMime(this MailMessage Message)
        {
            byte[] _byteArray = new byte[] { };

            // Attachment streams may already have been read by an earlier send or save; rewinding
            // each to position 0 lets Send write its content again. A stream that cannot seek
            // throws when Position is set, and that exception is ignored.
            foreach (Attachment _oneAttachment in Message.Attachments)
            {
                try
                {
                    if (_oneAttachment.ContentStream != null)
                        _oneAttachment.ContentStream.Position = 0;
                }
                catch { }
            }

            Assembly _assembly = typeof(SmtpClient).Assembly;
            Type _mailWriterType = _assembly.GetType("System.Net.Mail.MailWriter");

            using (MemoryStream _memoryStream = new MemoryStream())
            {
                // Get reflection info for MailWriter contructor
                ConstructorInfo _mailWriterContructor =
                    _mailWriterType.GetConstructor(
                        BindingFlags.Instance | BindingFlags.NonPublic,
                        null,
                        new Type[] { typeof(Stream) },
                        null);

                // Construct MailWriter object with our MemoryStream
                object _mailWriter = _mailWriterContructor.Invoke(new object[] { _memoryStream });

                // Get reflection info for Send() method on MailMessage
                MethodInfo _sendMethod =
                    typeof(MailMessage).GetMethod(
                        "Send",
                        BindingFlags.Instance | BindingFlags.NonPublic);


                // Call method passing in MailWriter
                try
                {
                    // Exceptions from Send are swallowed, so the stream contents up to the failure
                    // are still returned.
                    _sendMethod.Invoke(
                        Message,
                        BindingFlags.Instance | BindingFlags.NonPublic,
                        null,
                        new object[] { _mailWriter, true },
                        null);
                }
                catch { }

                _byteArray = _memoryStream.ToArray();

                // Finally get reflection info for Close() method on our MailWriter
                MethodInfo _closeMethod =
                    _mailWriter.GetType().GetMethod(
                        "Close",
                        BindingFlags.Instance | BindingFlags.NonPublic);

                // Call close method
                _closeMethod.Invoke(_mailWriter, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { }, null);
            }

            return _byteArray;
        }
    }
}
