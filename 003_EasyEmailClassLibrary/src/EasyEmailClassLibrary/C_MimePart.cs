/*
 * Parses one MIME entity from an array of message lines. Header lines from a start index are
 * unfolded and stored as lowercase-keyed properties until the first blank line, and the lines
 * after that blank line form the body. The body is then handled according to its Content-Type.
 * Text parts become a synthetic bodytext or bodyhtml entry. Multipart bodies are split at their
 * delimiter lines into child C_MimePart objects, which parse themselves recursively.
 * Delivery-status and rfc822 bodies are read as further header lines so a failed recipient can be
 * recorded on the parent C_Mime, and other parts are decoded into a System.Net.Mail Attachment.
 * Header parsing runs one line behind, holding the pending unfolded line in _headerLine, while the
 * body range fields are shared by the body readers and overwritten by ParseBoundary; many failures
 * are swallowed by empty catch blocks, so bad input leaves entries or the attachment unset instead
 * of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Holds one parsed entity: its header entries, its child parts, its decoded body or
    /// attachment, and the line range of its body within the shared lines array.
    /// </summary>
    public class C_MimePart
    {
        /// <summary>
        /// Property built for the most recently processed header line; ParseHeaderLine also uses it
        /// as a working variable while adding parameters.
        /// </summary>
        C_MimeProperty headPart; //Houdel kop lijn van deel
        /// <summary>
        /// Keyed by lowercase header name. Only the first header with a given name is stored, and
        /// the synthetic bodytext and bodyhtml entries live here too. SortedList.Add throws on a
        /// duplicate key, so callers either check for the key first or catch the exception.
        /// </summary>
        SortedList<string, C_MimeProperty> _content = new SortedList<string, C_MimeProperty>(); //header lines e.q. properties
        /// <summary>
        /// Child parts created by DoBoundary, in the order their delimiter lines appear.
        /// </summary>
        List<C_MimePart> _mimeParts = new List<C_MimePart>();
        /// <summary>
        /// Every Received header in order, including repeats that _content does not keep.
        /// </summary>
        List<C_MimeProperty> _received = new List<C_MimeProperty>();
        int _endHeadLineNumber;
        /// <summary>
        /// First line index of the body, which is the line after the blank line. ParseBoundary
        /// reuses this field while scanning for child parts, so after a multipart body it no longer
        /// marks this part's body.
        /// </summary>
        int startBoundary;
        /// <summary>
        /// Exclusive end index of the body range; -1 means unset.
        /// </summary>
        int endBoundary = -1;
        /// <summary>
        /// Number of body lines, equal to endBoundary minus startBoundary; GetBodyText joins
        /// exactly this many lines.
        /// </summary>
        int lenghtBoundary;
        System.Text.Encoding _defaultEncoding;
        /// <summary>
        /// Encoding actually used for body text: the charset when it is known, otherwise
        /// _defaultEncoding.
        /// </summary>
        System.Text.Encoding _currentEncoding;
        /// <summary>
        /// Encoding named by the charset parameter; null when that parameter is absent or not
        /// recognised.
        /// </summary>
        System.Text.Encoding _charSet;
        C_Mime _parentMime;
        /// <summary>
        /// Last header property stored in _content; the continuation handling appends to it.
        /// </summary>
        C_MimeProperty _lastMimeProperty;
        /// <summary>
        /// True when the last processed header line ended with ';'.
        /// </summary>
        private bool _lineEndIsSeparator = false;
        byte[] _attachmentContent;
        Attachment _attachment;
        private MemoryStream ms;
        /// <summary>
        /// Pending header line, unfolded across its continuation lines. It waits here until the
        /// next non-continuation line or a blank line shows it is complete, and it is null between
        /// headers.
        /// </summary>
        private string _headerLine;
        string _partPlainText;
        private string contentTypeName = "Content-Type";
        private string contentDispositionTypeName = "Content-Disposition";

        /// <summary>
        /// Parses from fromLineNumber to the end of lines, so the part's body runs to the last line
        /// of the array.
        /// </summary>
        public C_MimePart(C_Mime parentMime, string[] lines,int fromLineNumber, Encoding defaultEncoding)
        {
            _parentMime = parentMime;
            _defaultEncoding = defaultEncoding;
            //Hier een laag subparts laten opbouwen
            Parse(lines, fromLineNumber);
        }

        /// <summary>
        /// Parses only the lines in [fromLineNumber, toLineNumber); DoBoundary uses this to confine
        /// a child part to the lines between its delimiters.
        /// </summary>
        public C_MimePart(C_Mime parentMime, string[] lines, int fromLineNumber, int toLineNumber, System.Text.Encoding defaultEncoding)
        {
            _parentMime = parentMime;
            _defaultEncoding = defaultEncoding;
            //Hier een laag subparts laten opbouwen
            Parse(lines, fromLineNumber, toLineNumber);
        }

        /// <summary>
        /// Raw text of a delivery-status or rfc822 body, with lines joined by CRLF; null for every
        /// other part type.
        /// </summary>
        public string PartPlainText
        {
            get { return _partPlainText; }
        }

        /// <summary>
        /// Decoded bytes of the body when the part was turned into an attachment; otherwise null.
        /// </summary>
        public byte[] AttachmentContent
        {
            get { return _attachmentContent; } set { _attachmentContent = value; }
        }

        public Attachment Attachment
        {
            get { return _attachment; }
            set { _attachment = value; }
        }

        /// <summary>
        /// Parses from fromLineNumber to the end of the array.
        /// </summary>
        public void Parse(string[] lines, int fromLineNumber)
        {
            Parse(lines, fromLineNumber, lines.Length);
        }

        /// <summary>
        /// Feeds lines to ParseHeaderLine until it reports the blank line. The body then spans from
        /// the line after that blank to toLineNumber. If no blank line occurs within the range, no
        /// body is parsed and the part has header entries only.
        /// </summary>
        public void Parse(string[] lines,int fromLineNumber, int toLineNumber)//Ok
        {
            // Parse header
            for (int li = fromLineNumber; li < toLineNumber; li++)
            {
                if (!ParseHeaderLine(lines,li))
                {
                    _endHeadLineNumber = li;
                    startBoundary = li + 1;
                    endBoundary = toLineNumber;
                    lenghtBoundary = endBoundary - startBoundary;
                    // Body handling reads the header entries just collected, so it has to run
                    // after the header loop stops and before the break.
                    ParseMimePart(this, lines);
                    break;
                }
            }
            // Strips trailing ';' from every entry value except subject and the two body entries,
            // whose text is kept exactly as read.
            foreach (C_MimeProperty item in _content.Values)
            {
                if(item.Name!="subject" & item.Name!="bodytext" & item.Name!="bodyhtml" && item.Value!=null)
                {
                    item.Value=item.Value.TrimEnd(';');
                }
            }
        }

        /// <summary>
        /// Chooses how to treat the body from the header entries of mimePart. Each branch that
        /// consumes the body sets bodyTextSet. The body is decoded into an Attachment at the end
        /// only when no branch consumed it, or when the part carries a Content-ID.
        /// </summary>
        private void ParseMimePart(C_MimePart mimePart, string[] lines)
        {
            SortedList<string, C_MimeProperty> _mimePartContent = mimePart.Content;
            bool bodyTextSet = false;
            bool isInline = false;
            //Check of dit bestand niet een bestand is dat inline mee word gestuurd b.v. een logo in uw email
            if (_mimePartContent.ContainsKey("content-id"))
            {
                if (!string.IsNullOrEmpty(_mimePartContent["content-id"].Value))
                {
                    isInline = true;
                }
            }

            // A part with no Content-Type that is not inline is plain text. It is read with the
            // default encoding, because GetBodyText gets no charset to use.
            if (!isInline & _mimePartContent.IndexOfKey(contentTypeName.ToLower()) < 0)//als dit eerste niet bestaat dan gelijk bodytext invoegen
            {
                C_MimeProperty bodyText = GetBodyText("bodytext", lines, null);
                _mimePartContent.Add("bodytext", bodyText);
                bodyTextSet = true;
                return;
            }
            C_MimeProperty _contentType;
            // This default is used only when an inline part lacks a Content-Type; the catch below
            // then gives it a generated .jpg name.
            _contentType = new C_MimeProperty("Content-Type", "image/jpg");
            string generatedFileName;
            try
            {
                // SortedList's indexer throws KeyNotFoundException for a missing key, and that
                // exception is what selects the catch.
                _contentType = _mimePartContent[contentTypeName.ToLower()];
            }
            catch 
            {
                // The generated name is 32 lowercase hex digits plus .jpg, and it is set as both
                // the name and the filename parameter.
                generatedFileName = Guid.NewGuid().ToString("N").ToLower() + ".jpg";
                _contentType.Parameters.Add("name", generatedFileName);
                _contentType.Parameters.Add("filename", generatedFileName);
                _contentType.Name = generatedFileName;
            }
            
            if (_contentType.ContentTypeToLowerCase() == "text")
            {
                // A text part whose disposition contains attachment, or that has a name or
                // filename entry, is left for the attachment path. Otherwise the body becomes
                // bodytext, decoded with the Content-Type charset.
                if (_contentType.ContentSubTypeToLowerCase() == "plain" | _contentType.ContentSubTypeToLowerCase() == null)
                {
                    try
                    {
                        bool noFileName = true;
                        if (_mimePartContent.ContainsKey("content-disposition"))
                        {
                            string contentDisposition = _mimePartContent["content-disposition"].Value;
                            if (!string.IsNullOrEmpty(contentDisposition) && contentDisposition.Contains("attachment"))
                            {
                                noFileName = false;
                            }
                        }
                        if (noFileName)
                        {
                            // GetContentValue looks up header entries of this part by name, not
                            // Content-Type parameters.
                            string tmpFileName = GetContentValue("name");
                            if (string.IsNullOrEmpty(tmpFileName))
                            {
                                tmpFileName = GetContentValue("filename");
                            }
                            if (string.IsNullOrEmpty(tmpFileName))
                            {
                                C_MimeProperty bodyText = GetBodyText("bodytext", lines,_contentType);
                                _mimePartContent.Add("bodytext", bodyText);
                                bodyTextSet = true;
                            }
                        }
                    }
                    catch { }
                }
                // Same test as for plain text, but the body is stored under bodyhtml instead.
                if (_contentType.ContentSubTypeToLowerCase() == "html")
                {
                    try
                    {
                        bool noFileName = true;
                        if (_mimePartContent.ContainsKey("content-disposition"))
                        {
                            string contentDisposition = _mimePartContent["content-disposition"].Value;
                            if (!string.IsNullOrEmpty(contentDisposition) && contentDisposition.Contains("attachment"))
                            {
                                noFileName = false;
                            }
                        }
                        if (noFileName)
                        {
                            string tmpFileName = GetContentValue("name");
                            if (string.IsNullOrEmpty(tmpFileName))
                            {
                                tmpFileName = GetContentValue("filename");
                            }
                            if (string.IsNullOrEmpty(tmpFileName))
                            {
                                C_MimeProperty bodyHtml = GetBodyText("bodyhtml", lines, _contentType);
                                _mimePartContent.Add("bodyhtml", bodyHtml);
                                bodyTextSet = true;
                            }
                        }
                    }
                    catch { }
                }
            }
            //als is multipart dan geprobeert om subparts te mahen.
            if (_contentType.ContentTypeToLowerCase() == "multipart")
            {
                switch (_contentType.ContentSubTypeToLowerCase())
                {
                    // For multipart/report the boundary is also recorded on the parent message.
                    case "report":
                        if (_contentType.Parameters.ContainsKey("boundary"))
                        {
                            string boundary = _contentType.Parameters["boundary"];
                            if (_parentMime != null)
                            {
                                _parentMime.MultipartBoundary = boundary;
                            }
                            // Scanning starts at this part's body start; ParseBoundary then
                            // overwrites the body range fields as it goes.
                            ParseBoundary(lines, boundary, mimePart.startBoundary);
                        }
                        break;
                    default:
                        if (_contentType.Parameters.ContainsKey("boundary"))
                        {
                            string boundary = _contentType.Parameters["boundary"];
                            ParseBoundary(lines, boundary, mimePart.startBoundary);
                        }
                        break;
                }
                bodyTextSet = true;
            }
            // Delivery reports and attached messages are read as header lines, so fields such as
            // Status, Action and Original-Recipient land in this part's Content. An entry already
            // present under the same name is not replaced.
            if (_contentType.ContentTypeToLowerCase() == "message")
            {
                switch (_contentType.ContentSubTypeToLowerCase())
                {
                    case "delivery-status":
                    case "rfc822":
                        {
                            try
                            {
                                if (_parentMime != null)
                                {
                                    string multipartBoundary = _parentMime.MultipartBoundary;
                                }

                                try
                                {
                                    string boundary = _contentType.Parameters["boundary"];
                                }
                                catch
                                {
                                }
                                // Uses the body range set by Parse. _headerLine was cleared at the
                                // blank line, so unfolding starts fresh.
                                for (int li = mimePart.startBoundary; li < mimePart.endBoundary; li++)
                                {
                                    ParseHeaderLine(lines, li);
                                }
                                _partPlainText = string.Join("\r\n", lines, mimePart.startBoundary, mimePart.endBoundary - mimePart.startBoundary);
                                C_MimeProperty bodyText = GetBodyText("bodytext", lines, null);
                                _mimePartContent.Add("bodytext", bodyText);
                                string status = GetContentValue("Status");
                                string action = GetContentValue("Action");
                                // The full value is the whole header line, and GetRfcEmailAddress
                                // reduces it to an address.
                                string recipient = GetContentValue("original-recipient", true);
                                if (recipient != null)
                                    recipient = C_Mime.GetRfcEmailAddress(recipient);
                                bool mailIsFault = false;
                                if (!string.IsNullOrEmpty(action))
                                {
                                    // Action is compared in lowercase, so Failed and FAILED also
                                    // count.
                                    action = action.ToLower();
                                    switch (action)
                                    {
                                        case "failed":
                                            mailIsFault = true;
                                            break;
                                    }
                                }
                                // Status codes starting with 5. (permanent) or 4. (transient)
                                // count as failures, as does Action: failed. For example, Status:
                                // 5.1.1 sets mailIsFault.
                                if (!string.IsNullOrEmpty(status) && status.StartsWith("5.") | status.StartsWith("4."))
                                {
                                    mailIsFault = true;
                                }
                                // Only the first failed recipient found is kept, because
                                // ReturnBackEmail is set only while it is empty.
                                if (mailIsFault && _parentMime != null && string.IsNullOrEmpty(_parentMime.ReturnBackEmail))
                                {
                                    _parentMime.ReturnBackEmail = recipient;
                                }
                                bodyTextSet = true;
                            }
                            catch { }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            // Runs for parts that no branch consumed, and for every part that has a Content-ID.
            if (!bodyTextSet | isInline)//Als testinhoud wel secual bodytext door gezet hoeft subpart niet te worden aangemaakt. Of is ingline
            {
                try
                {
                    //bodytext maken of attchements opvangen
                    string fileName = null;
                    string mimeType = null;

                    string contentId = null;
                    string contentTransfer = null;
                    string contentDisposition = null;

                    //als het bestand inline is komt er een content-id in voor
                    if (mimePart.Content!=null)
                    {
                        if (mimePart.Content.ContainsKey("content-id"))
                        {
                            contentId = mimePart.Content["content-id"].Value;
                        }

                        if (mimePart.Content.ContainsKey("content-transfer-encoding"))
                        {
                            contentTransfer = mimePart.Content["content-transfer-encoding"].Value;
                        }

                        if (mimePart.Content.ContainsKey("content-disposition"))
                        {
                            //FileName hetZELFDE als name
                            contentDisposition = mimePart.Content["content-disposition"].Value;
                        }
                    }

                    if (contentId != null)
                    {
                        // Content-ID values are written as <id>, and the brackets are removed, so
                        // <logo@host> becomes logo@host.
                        contentId = contentId.Trim('<', '>');
                    }
                    
                    try
                    {
                        try
                        {
                            // fileName stays null when the name parameter is missing.
                            fileName =_contentType.Parameters["name"];
                        }
                        catch
                        {
                        }
                        // The MIME type is guessed from the file name only when Content-Type has
                        // no value.
                        if (string.IsNullOrEmpty(_contentType.Value))
                        {
                            mimeType = C_MimeType.GetMIMEType(fileName);
                        }
                        else
                        {
                            mimeType = _contentType.Value;
                        }
                    }
                    catch
                    { }

                    if (mimeType != null)
                    {
                        string attachmentContent = null;
                        // Lines are joined with CRLF, which base64 decoding skips as whitespace. The
                        // range is this part's body as set by Parse.
                        attachmentContent = string.Join("\r\n", lines, startBoundary, endBoundary-startBoundary);
                        // Without a Content-Transfer-Encoding the body is taken as 7bit, meaning
                        // it is just encoded to bytes with the part's encoding. Any exception from
                        // decoding, including one for an unknown encoding, ends in the outer catch
                        // and leaves _attachment null.
                        _attachmentContent = ContentTransferDecoding(contentTransfer ?? "7bit", _contentType.PropertyEncoding, ref attachmentContent);

                        //Ok
                        MemoryStream attachmentStream = new MemoryStream(_attachmentContent);
                        // The name comes from the Content-Type name parameter, otherwise from
                        // GetAttachmentFileName.
                        _attachment = new Attachment(attachmentStream, fileName ?? GetAttachmentFileName(this), _contentType.Value);

                        if (contentId != null)
                        {
                            _attachment.ContentId = contentId;
                        }

                        // The ContentId is read before the disposition edits and written back in
                        // finally, so it ends up the same whether or not those edits throw.
                        string saveContentId = null;
                        try
                        {
                            saveContentId = _attachment.ContentId;
                        }
                        catch
                        { }
                        try
                        {
                            string attachmentName = GetAttachmentFileName(this);
                            _attachment.ContentDisposition.Size = _attachment.ContentStream.Length;
                            // "filename" keeps the decoded name; "filename*" carries the RFC 2231
                            // form, for example "UTF-8''r%C3%A9sum%C3%A9.pdf".
                            _attachment.ContentDisposition.Parameters["filename"] = attachmentName;
                            _attachment.ContentDisposition.Parameters["filename*"] = "UTF-8''" + Uri.EscapeDataString(attachmentName);
                        }
                        catch
                        { }
                        finally
                        {
                            try
                            {
                                if (_attachment != null)
                                {
                                    _attachment.ContentId = saveContentId;
                                }
                            }
                            catch
                            { }
                        }

                        //Kijken of het bestand een Inline bestand is als het een inline bestand is wat ook meestal het geval is dan
                        //wordt _attachment.ContentDisposition. op false gezet.
                        try
                        {
                            // Inline is decided in this order: a Content-Type value starting with
                            // inline; an image with a Content-ID in a part no branch consumed; or
                            // a disposition containing inline. A disposition containing attachment
                            // is checked last and overrides all of them, so Content-Disposition:
                            // attachment on an image with a Content-ID gives a non-inline
                            // attachment.
                            bool documentIsInline = false;
                            if (Content.ContainsKey("content-type") && Content["content-type"].ContentTypeToLowerCase().StartsWith("inline"))
                            {
                                documentIsInline = true;
                            }
                            if (Content.ContainsKey("content-id") && !bodyTextSet && _contentType.ContentTypeToLowerCase()=="image" )
                            {
                                documentIsInline = true;
                            }

                            if (Content.ContainsKey("content-disposition"))
                            {
                                string contentDispition = GetContentValue("content-disposition");
                                if (!string.IsNullOrEmpty(contentDispition))
                                {
                                    if (contentDispition.ToLower().Contains("inline"))
                                    {
                                        documentIsInline = true;
                                    }
                                }
                            }
                            try
                            {
                                string dispositionLower = GetContentValue("content-disposition");
                                if (dispositionLower!=null)
                                {
                                    dispositionLower = dispositionLower.ToLower();
                                    if (dispositionLower.Contains("attachment"))
                                    {
                                        documentIsInline = false;
                                    }
                                }
                            }
                            catch 
                            {
                            }
                            _attachment.ContentDisposition.Inline = documentIsInline;
                            if (documentIsInline)
                            {
                                try
                                {
                                    _attachment.ContentDisposition.DispositionType= DispositionTypeNames.Inline;
                                    _attachment.ContentDisposition.Inline = true;
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Converts body text to bytes according to the transfer encoding name, ignoring case and
        /// spaces. base64 is decoded directly. quoted-printable is decoded to text with the given
        /// encoding, which also replaces the caller's string through ref, and is then re-encoded
        /// with the same encoding. A null or empty name returns null. An unknown name throws, and
        /// so does base64 input that FromBase64String rejects, because decoded stays false.
        /// </summary>
        public byte[] ContentTransferDecoding(string contentTransferEncodingStr, Encoding _currentEncoding, ref string attachmentContent)
        {
            byte[] buffer = null;
            bool decoded = false;
            if (!string.IsNullOrEmpty(contentTransferEncodingStr))
            {
                contentTransferEncodingStr = contentTransferEncodingStr.ToLower().Replace(" ", "");
                if (contentTransferEncodingStr == "base64")
                {
                    try
                    {
                        buffer = Convert.FromBase64String(attachmentContent);
                        decoded = true;
                    }
                    catch
                    {
                    }
                }

                if (contentTransferEncodingStr == "quoted-printable")
                {
                    attachmentContent = C_QuotedPrintable.DecodeQuotedPrintable(attachmentContent, _currentEncoding);
                    buffer = _currentEncoding.GetBytes(attachmentContent);
                    decoded = true;
                }

                if (contentTransferEncodingStr == "7bit")
                {
                    // 7bit, 8bit and binary bodies are already text in lines, so they are only
                    // turned into bytes with the given encoding.
                    buffer = _currentEncoding.GetBytes((attachmentContent));
                    decoded = true;
                    //Is reeds gedecoded.
                }
                if (contentTransferEncodingStr == "8bit")
                {
                    buffer = _currentEncoding.GetBytes((attachmentContent));
                    decoded = true;
                }
                if (contentTransferEncodingStr == "binary")
                {
                    buffer = _currentEncoding.GetBytes((attachmentContent));
                    decoded = true;
                }
                if (!decoded)
                {
                    throw new Exception("Unknow data encoding");
                }
            }
            return buffer;
        }

        /// <summary>
        /// Disposing the Attachment also disposes the MemoryStream it was created from.
        /// </summary>
        public void Dispose() 
        {
            if (_attachment != null)
            {
                _attachment.Dispose();
            }
            try
            {
                if (ms != null)
                {
                    ms.Dispose();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Builds a body entry from the range set by Parse. The charset of contentType selects
        /// _charSet and _currentEncoding, falling back to _defaultEncoding.
        /// Content-Transfer-Encoding then decides the decoding: base64 bytes are read as text with
        /// the charset or Encoding.Default, and quoted-printable is decoded with the charset or the
        /// current encoding. CharSet and CurrentEncoding are set as a side effect.
        /// </summary>
        private C_MimeProperty GetBodyText(string propertyName, string[] lines, C_MimeProperty contentType)
        {
            _charSet = GetContentEncoding(contentType);

            _currentEncoding = _charSet;
            if (_charSet == null)
            {
                _currentEncoding = _defaultEncoding;//Encoding.Default
            }
            bool dataSet = false;

            //Als Encoding.Default of de Charset gelijk is aan de _defaultCharSet dan bestaat er geen verschil
            //Omdat er geen verschil is mag de script het rechstreeks toe voegen

            string contentTransfer = null;
            if (Content.ContainsKey("content-transfer-encoding"))
            {
                contentTransfer = Content["content-transfer-encoding"].Value.ToLower().Replace(" ", "");
                if (contentTransfer == "7bit")
                {
                    dataSet = true;
                }

                if (contentTransfer == "8bit")
                {
                    dataSet = true;
                }
                
            }

            C_MimeProperty bodyText = null;
            //Only for Microsoft outlook outbox wrapper, I not have found the reason this is needed yet.
            if (_currentEncoding != _defaultEncoding)
            {
                // Re-decodes the whole parent message source with the part's encoding and takes
                // the same line indices. This relies on that decoding splitting into lines at the
                // same positions as lines, and it needs _parentMime to be set.
                string tempData = _currentEncoding.GetString(_parentMime.MessageSource);
                string[] tempLines = tempData.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                bodyText = new C_MimeProperty(propertyName, string.Join("\r\n", tempLines, startBoundary, lenghtBoundary));
                
            }
            else
            {
                bodyText = new C_MimeProperty(propertyName, string.Join("\r\n", lines, startBoundary, lenghtBoundary));
            }
            if (!string.IsNullOrEmpty(contentTransfer))
            {
                if (contentTransfer == "base64")
                {
                    // If the text is not valid base64, the catch leaves the raw body text in
                    // place.
                    try
                    {
                        byte[] buffer = Convert.FromBase64String(bodyText.Value);
                        if (_charSet == null)
                        {
                            bodyText.Value = Encoding.Default.GetString(buffer);
                        }
                        else
                        {
                            bodyText.Value = _currentEncoding.GetString(buffer);
                        }
                        dataSet = true;
                    }
                    catch
                    {
                    }
                }
                if (contentTransfer == "quoted-printable")
                {
                    if (_charSet != null)
                    {
                        bodyText.Value = C_QuotedPrintable.DecodeQuotedPrintable(bodyText.Value, _charSet);
                    }
                    else
                    {
                        bodyText.Value = C_QuotedPrintable.DecodeQuotedPrintable(bodyText.Value, _currentEncoding);
                    }
                    dataSet = true;
                }
                if (contentTransfer == "7bit")
                {
                    dataSet = true;
                }
                if (contentTransfer == "8bit")
                {
                    dataSet = true;
                }
                if (contentTransfer == "binary")
                {
                    dataSet = true;
                }
            }
            else if (_charSet != null && _charSet!=_defaultEncoding) //Do this if ther is no transfer.
            { 
                // Encoding and then decoding with the same charset keeps only the characters that
                // charset can represent.
                byte[] buffer = _charSet.GetBytes(bodyText.Value);
                bodyText.Value = _charSet.GetString(buffer);
            }
            return bodyText;
        }

        /// <summary>
        /// Looks up a header entry case-insensitively by lowercasing the name. With fullValue it
        /// returns the whole unfolded line instead of the value cut at ';'. Returns null for a null
        /// or unknown name.
        /// </summary>
        public string GetContentValue(string contentName, bool fullValue = false)
        {
            string value = null;

            if (contentName!=null)
            {
                contentName = contentName.ToLower();
                if (_content.ContainsKey(contentName))
                {
                    if (fullValue)
                    {
                        return _content[contentName].FullValue;
                    }
                    value = _content[contentName].Value;
                }
            }
            return  value;
        }

        /// <summary>
        /// Returns null when there is no content type, no charset parameter, or a name
        /// Encoding.GetEncoding does not know, so callers fall back to the default encoding. For
        /// example, charset=utf-8 gives UTF-8.
        /// </summary>
        private static Encoding GetContentEncoding(C_MimeProperty contentType)
        {
            Encoding encoding = null;
            if (contentType != null)
            {
                if (contentType.Parameters.ContainsKey("charset"))
                {
                    try
                    {
                        string charSet = contentType.Parameters["charset"];
                        encoding = Encoding.GetEncoding(charSet);
                    }
                    catch
                    { }
                }
            }
            return encoding;
        }

        /// <summary>
        /// One entry per Received header, each carrying the latest date ParseParam found in it.
        /// </summary>
        public List<C_MimeProperty> Received
        {
            get { return _received; }
            set { _received = value; }
        }

        /// <summary>
        /// Set by GetBodyText; null until a body has been read as text.
        /// </summary>
        public Encoding CurrentEncoding
        {
            get { return _currentEncoding; }
        }

        /// <summary>
        /// Charset encoding of the last body read as text; null when none was named or recognised.
        /// </summary>
        public Encoding CharSet
        {
            get { return _charSet; }
        }

        private void ParseBoundary(string[] lines, string boundary, int fromLineIndex)
        {
            string endTag = "--" + boundary.Trim('\"');
            string stopTag = endTag + "--";
            startBoundary = -1;
            endBoundary = -1;
            lenghtBoundary = 0;
            int endTagLine = 0;
            // The scan runs to the end of lines, not to this part's end, and stops at the first
            // closing line.
            for (int li = fromLineIndex; li < lines.Length; li++)
            {
                if (startBoundary >= 0)
                {
                    if (lines[li] == stopTag)
                    {
                        endBoundary = li;
                        break;
                    }
                    if (lines[li] == endTag)
                    {
                        endBoundary = li;
                        endTagLine = li;
                        DoBoundary(lines);
                        // Stepping back one line makes the next iteration see the same delimiter
                        // again with startBoundary reset, so it opens the next child at the line
                        // after it.
                        li = endTagLine - 1;
                        endBoundary = -1;
                        startBoundary = -1;
                        lenghtBoundary = 0;
                    }
                    lenghtBoundary++;
                }
                if (startBoundary < 0 && lines[li] == endTag)
                {
                    startBoundary = li + 1;
                }
            }
            // Creates the last child after the closing line. When no closing line is found,
            // endBoundary stays -1 and the still-open child is not created.
            DoBoundary(lines);
        }
        
        /// <summary>
        /// Creates a child only for a non-empty range. The child parses its own header and body,
        /// recursing into nested multiparts.
        /// </summary>
        private void DoBoundary(string[] lines)//Ok
        {
            if (startBoundary >= 0 && endBoundary > startBoundary)
            {
                C_MimePart part = new C_MimePart(this._parentMime, lines, startBoundary, endBoundary, this._defaultEncoding);
                _mimeParts.Add(part);
            }

        }

        /// <summary>
        /// Index in lines of the blank line that ended the header; 0 if none was found.
        /// </summary>
        public int EndHeadLineNumber
        {
            get { return _endHeadLineNumber; }
        }

        /// <summary>
        /// Returns the latest of the Date header and all Received dates. A missing or unparseable
        /// Date starts from the current time, and in that case a Received date is used only if it
        /// is later than now.
        /// </summary>
        public DateTime DateReceived
        {
            get
            {
                DateTime dt = DateTime.Now;
                try
                {
                    dt = DateTime.Parse(_content["date"].Value);
                }
                catch
                {
                }
                foreach (C_MimeProperty mp in Received)
                {
                    if (mp.ReceivedDate > dt)
                    {
                        dt = mp.ReceivedDate;
                    }
                }
                return dt;
            }
        }

        /// <summary>
        /// Processes header lines one behind. A continuation line (leading tab or space) is
        /// appended to the pending _headerLine, and any other line first processes the pending line
        /// and then becomes the new pending line. A blank line processes the pending line, clears
        /// it and returns false, which tells Parse the header ended; every other line returns true.
        /// </summary>
        private bool ParseHeaderLine(string[] lines, int lineNumber)
        {
            var result = false;
            try
            {
                bool isContinuationLine = false;
                string currentLine = lines[lineNumber];

                if (string.IsNullOrEmpty(currentLine.Trim()))
                {
                    result = true;//Einde bericht gereached!
                }

                if (!result)
                {
                    //RFC5322 Section 2.2.3 kijken of dit een doorgaand lijn is
                    //de lijn start met een TAB of SPASIE
                    if (currentLine.StartsWith("\t") | currentLine.StartsWith(" "))
                    {
                        //This is a continuition line
                        //Add to start line
                        bool isFromOutlook = false;
                        try
                        {
                            // Two adjacent encoded words (=?...?=) are joined without a space,
                            // since RFC 2047 ignores whitespace between them; other folds are
                            // joined with a single space.
                            if (lines[lineNumber].StartsWith("\t=?") | lines[lineNumber].StartsWith(" =?") && _headerLine.EndsWith("?="))
                            {
                                isFromOutlook = true;
                            }
                            if (isFromOutlook)
                            {
                                _headerLine = _headerLine + lines[lineNumber].TrimStart('\t', ' ');
                            }
                            else
                            {
                                _headerLine = _headerLine + ' ' + lines[lineNumber].TrimStart('\t', ' ');
                            }
                        }
                        catch
                        { }
                        return true;
                    }
                    else
                    { //start process last line
                        currentLine = _headerLine;
                        _headerLine = lines[lineNumber];
                        if (string.IsNullOrEmpty(currentLine))
                        {
                            return true;
                        }
                    }
                }
                else
                {//Last line.
                    currentLine = _headerLine;
                }
                string propertyName = null;
                string value = null;
                
                if (currentLine.StartsWith("\t") | currentLine.StartsWith(" ") && _lastMimeProperty != null)
                {
                    isContinuationLine = true;
                    propertyName = _lastMimeProperty.Name;
                    value = currentLine.Substring(1);
                }
                else
                {
                    // The name is the text before the first colon, and the value is the rest with
                    // leading whitespace removed. A line with no colon adds no property.
                    int indexOfColon = currentLine.IndexOf(':');
                    if (indexOfColon >= 0)
                    {
                        propertyName = currentLine.Substring(0, indexOfColon);
                        value = currentLine.Substring(indexOfColon + 1).TrimStart(' ', '\t');
                    }
                }
                string lowerName = null;
                if (propertyName != null)
                {
                    lowerName = propertyName.ToLower();
                    if (lowerName != "subject")
                    {
                        //Kijken of type de eerste gedeelte is kort van Content-Type: image/jpg; name=
                        //Let op Content-Type: image/jpg; de ; is er nog bij en moet eruit
                        int indexOfSemicolon = value.IndexOf(';');
                        if (indexOfSemicolon >= 0)
                        {
                            value = value.Substring(0, indexOfSemicolon);
                        }
                    }
                }
                // The whole line is split at ';'. Element 0 holds the name and value, and the
                // remaining elements are parameters for ParseParam.
                string[] parameters = currentLine.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < parameters.Length; i++)
                {
                    parameters[i] = parameters[i].TrimStart('\t', ' ');
                    Encoding encoding = Encoding.Default;
                }
                string mimePropertyName = null;
                if (propertyName != null)
                {
                    mimePropertyName = propertyName.ToLower();
                    headPart = new C_MimeProperty(mimePropertyName, value);
                    headPart.FullValue = currentLine;
                    for (int i = 1; i < parameters.Length; i++)
                    {
                        try
                        {
                            ParseParam(headPart, parameters[i]);
                        }
                        catch
                        {
                        }
                    }
                }
                if (isContinuationLine)
                {
                    if (_lineEndIsSeparator)
                    {
                        _lastMimeProperty.FullValue = _lastMimeProperty.FullValue + "\r\n" + headPart.Value;
                        foreach (string param in parameters)
                        {
                            ParseParam(_lastMimeProperty, param);
                        }
                    }
                    else
                    {
                        _lastMimeProperty.Value += headPart.Value;
                        C_MimeProperty tempProperty = new C_MimeProperty(_lastMimeProperty.Name, _lastMimeProperty.Value);
                        _lastMimeProperty.FullValue = tempProperty.FullValue;
                        _lastMimeProperty.Value = tempProperty.Value;
                    }
                }
                else
                {
                    try
                    {
                        if (mimePropertyName == "received")
                        {
                            Received.Add(headPart);
                        }
                        // Only the first header of a given name is kept in Content.
                        if (!_content.ContainsKey(mimePropertyName))
                        {
                            _content.Add(mimePropertyName, headPart);
                        }
                        _lastMimeProperty = headPart;
                    }
                    catch {}
                    if (propertyName.ToLower() == contentTypeName.ToLower() | propertyName.ToLower() == contentDispositionTypeName.ToLower())
                    {
                        for (int i = 1; i < parameters.Length; i++)
                        {
                            ParseParam(headPart, parameters[i]);
                        }
                    }
                }
                try
                {
                    // TrimEnd with an empty array removes trailing whitespace. An empty line
                    // throws on the index and counts as not ending with ';'.
                    string lineTrim = currentLine.TrimEnd(new char[] { });
                    _lineEndIsSeparator = lineTrim[lineTrim.Length - 1] == ';';
                }
                catch
                { 
                    _lineEndIsSeparator = false;
                }
            }
            catch
            { }
            if (result)
            {
                _headerLine = null;
            }
            return !result;
        }

        /// <summary>
        /// Adds one parameter to headPart after DecodeValue decodes it. Text containing '=' is
        /// split at its first '=' into a lowercase name and a value, both trimmed of quotes,
        /// spaces, ';' and tabs, and only the first value for a name is kept. Text without '=' is
        /// tried as a date, which is how the timestamp after the ';' of a Received header becomes
        /// its ReceivedDate.
        /// </summary>
        private void ParseParam(C_MimeProperty headPart, string value)//Ok
        {
            try
            {
                Encoding encoding = System.Text.Encoding.Default;
                try
                {
                    value = C_MimeProperty.DecodeValue(value, ref encoding);
                }
                catch
                { }
                string[] paramParts = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string paramPart in paramParts)
                {
                    string[] param = null;
                    int iEqu = value.IndexOf('=');
                    if (iEqu >= 0)
                    {
                        param = new string[2];
                        param[0] = value.Substring(0, iEqu);
                        param[1] = value.Substring(iEqu + 1);
                    }
                    //Kijken of dit bestaat
                    if (param != null && param.Length >= 2)//meer als 2 omdat er 2 delen moeten zien 1. char 2. deel.
                    {
                        // Boundary values are stripped only of quotes and tabs, so leading or
                        // trailing spaces are kept. A repeated boundary is ignored through the
                        // catch.
                        if (param[0].ToLower().Trim(new char[] { ' ', ';', '\t' }) == "boundary")
                        {
                            //Zelf Mime overnemen
                            string boundary = param[1].Trim(new char[] { '"', '\t' });
                            for (int i = 2; i < param.Length; i++)
                            {
                                boundary = boundary + '=' + param[i];
                            }
                            try
                            {
                                headPart.Parameters.Add("boundary", boundary);
                            }
                            catch 
                            { }
                            continue;
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(param[0]))
                            {
                                string propertyName = param[0].ToLower().Trim(new char[] { '"', ' ', ';', '\t' });
                                if (!headPart.Parameters.ContainsKey(propertyName))
                                {
                                    try
                                    {
                                        headPart.Parameters.Add(propertyName, param[1].Trim(new char[] { '"', ' ', ';', '\t' }));
                                    }
                                    catch { }
                                }
                            }
                        }
                        catch 
                        { }
                        continue;
                    }
                    
                    //Help to parse date.
                    string date = null;
                    try
                    {
                        date = paramPart.Trim();
                        if (!string.IsNullOrEmpty(date))
                        {
                            //Thu, 05 Jan 2006 09:53:42 -0600 (CST)
                            if (date.IndexOf(" (") >= 0)
                            {
                                date = date.Substring(0, date.IndexOf(" ("));
                            }
                            DateTime d = DateTime.Now;
                            try
                            {
                                d = DateTime.Parse(date);
                            }
                            catch
                            {
                                // The last four characters are dropped and parsing is retried
                                // once; if that also fails, nothing is stored for this part.
                                date = date.Substring(0, date.Length - 4);
                                d = DateTime.Parse(date);                                
                            }
                            // ReceivedDate only moves forward, keeping the latest date seen.
                            if (headPart.Name.ToLower() == "received" && headPart.ReceivedDate < d)
                            {
                                headPart.ReceivedDate = d;
                            }
                            // Unlike other parameters, date is overwritten by each later date
                            // found.
                            if (!headPart.Parameters.ContainsKey("date"))
                            {
                                headPart.Parameters.Add("date", date);
                            }
                            else
                            {
                                headPart.Parameters["date"] = date;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch 
            { }
		}

        /// <summary>
        /// Setting this replaces the collection that GetContentValue, GetAttachmentFileName and the
        /// body handling read.
        /// </summary>
        public SortedList<string, C_MimeProperty> Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Filled by DoBoundary for multipart bodies; empty for every other part type.
        /// </summary>
        public List<C_MimePart> MimeParts
        {
            get { return _mimeParts; }
            set { _mimeParts = value; }
        }

        /// <summary>
        /// Checks in order: Content-Disposition filename, then its name, then Content-Type
        /// filename, then its name. Returns null when none is present.
        /// </summary>
        public static string GetAttachmentFileName(C_MimePart mimePart)
        {
            string fileName = null;
            try
            {
                if (mimePart.Content.ContainsKey("content-disposition"))
                {
                    if (mimePart.Content["content-disposition"].Parameters.ContainsKey("filename"))
                    {
                        fileName = mimePart.Content["content-disposition"].Parameters["filename"];
                    }
                    else if (mimePart.Content["content-disposition"].Parameters.ContainsKey("name"))
                    {
                        fileName = mimePart.Content["content-disposition"].Parameters["name"];
                    }
                }
            }
            catch
            { }
            if (string.IsNullOrEmpty(fileName))
            {
                try
                {
                    if (mimePart.Content.ContainsKey("content-type"))
                    {
                        if (mimePart.Content["content-type"].Parameters.ContainsKey("filename"))
                        {
                            fileName = mimePart.Content["content-type"].Parameters["filename"];
                        }
                        else if (mimePart.Content["content-type"].Parameters.ContainsKey("name"))
                        {
                            fileName = mimePart.Content["content-type"].Parameters["name"];
                        }
                    }
                }
                catch
                { }
            }
            return fileName;
        }
        
        /// <summary>
        /// Same lookup as the two-argument overload without fullValue; calls that pass one argument
        /// bind here.
        /// </summary>
        public string GetContentValue(string contentName)
        {
            string value = null;

            if (contentName != null)
            {
                contentName = contentName.ToLower();
                if (_content.ContainsKey(contentName))
                {
                    value = _content[contentName].Value;
                }
            }
            return value;
        }
    }
}
