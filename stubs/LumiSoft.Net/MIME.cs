// Stand-in for the MIME part of the LumiSoft.Net mail library (not available): entities, header fields and
// bodies as the program reads them, handing the parsing and encoding to MimeKit.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace LumiSoft.Net.MIME
{
    /// <summary>Header word encoding for writing headers (the program passes null: headers are written as they are).</summary>
    public class MIME_EncodedWordEncoding
    {
        private MIME_EncodedWordEncoding()
        {
        }
    }

    /// <summary>Settings for writing MIME text: lines always end in CRLF, as mail protocols require.</summary>
    internal static class CrlfFormat
    {
        internal static readonly FormatOptions Options = new FormatOptions { NewLineFormat = NewLineFormat.Dos };
    }

    /// <summary>
    /// One header field.
    /// </summary>
    public class MIME_h
    {
        private readonly Header _header;

        internal MIME_h(Header header)
        {
            _header = header;
        }

        /// <summary>Field name, e.g. "Content-Type".</summary>
        public string Name
        {
            get { return _header.Field; }
        }

        /// <summary>Field value, unfolded, encoded words decoded.</summary>
        public string ValueToString()
        {
            return _header.Value;
        }

        /// <summary>The whole field: "Name: value" and CRLF.</summary>
        public override string ToString()
        {
            return Name + ": " + ValueToString() + "\r\n";
        }
    }

    /// <summary>One parameter of a header field, e.g. charset=utf-8.</summary>
    public class MIME_h_Parameter
    {
        internal MIME_h_Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>Parameter name.</summary>
        public string Name { get; private set; }

        /// <summary>Parameter value (decoded).</summary>
        public string Value { get; private set; }
    }

    /// <summary>The parameters of a header field.</summary>
    public class MIME_h_ParameterCollection : IEnumerable<MIME_h_Parameter>
    {
        private readonly List<MIME_h_Parameter> _parameters;

        internal MIME_h_ParameterCollection(ParameterList parameters)
        {
            _parameters = parameters.Select(p => new MIME_h_Parameter(p.Name, p.Value)).ToList();
        }

        /// <summary>Enumerates the parameters.</summary>
        public IEnumerator<MIME_h_Parameter> GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The Content-Type field.</summary>
    public class MIME_h_ContentType : MIME_h
    {
        private readonly ContentType _contentType;

        internal MIME_h_ContentType(Header header, ContentType contentType) : base(header)
        {
            _contentType = contentType;
        }

        /// <summary>Media type, e.g. "text/plain".</summary>
        public string TypeWithSubtype
        {
            get { return _contentType.MimeType; }
        }

        /// <summary>The charset parameter, or null.</summary>
        public string Param_Charset
        {
            get { return _contentType.Charset; }
        }

        /// <summary>The name parameter, or null.</summary>
        public string Param_Name
        {
            get { return _contentType.Name; }
        }

        /// <summary>All parameters.</summary>
        public MIME_h_ParameterCollection Parameters
        {
            get { return new MIME_h_ParameterCollection(_contentType.Parameters); }
        }
    }

    /// <summary>The Content-Disposition field.</summary>
    public class MIME_h_ContentDisposition : MIME_h
    {
        private readonly ContentDisposition _disposition;

        internal MIME_h_ContentDisposition(Header header, ContentDisposition disposition) : base(header)
        {
            _disposition = disposition;
        }

        /// <summary>The filename parameter, or null.</summary>
        public string Param_FileName
        {
            get { return _disposition.FileName; }
        }
    }

    /// <summary>
    /// The header fields of an entity or of a delivery status block.
    /// </summary>
    public class MIME_h_Collection : IEnumerable<MIME_h>
    {
        private readonly HeaderList _headers;

        internal MIME_h_Collection(HeaderList headers)
        {
            _headers = headers;
        }

        /// <summary>Writes the fields to a stream; wordEncoder and charset may be null.</summary>
        public void ToStream(Stream stream, MIME_EncodedWordEncoding wordEncoder, Encoding charset)
        {
            _headers.WriteTo(CrlfFormat.Options, stream);
        }

        /// <summary>Enumerates the fields in order.</summary>
        public IEnumerator<MIME_h> GetEnumerator()
        {
            return _headers.Select(h => new MIME_h(h)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Body of an entity; a multipart body is of this base type.
    /// </summary>
    public class MIME_b
    {
        internal MIME_b()
        {
        }

        internal static MIME_b Create(MimeEntity entity)
        {
            if (entity is MessageDeliveryStatus)
            {
                return new MIME_b_MessageDeliveryStatus((MessageDeliveryStatus)entity);
            }
            if (entity is MimePart || entity is MessagePart)
            {
                return new MIME_b_SinglepartBase(entity);
            }
            return new MIME_b();
        }
    }

    /// <summary>Body of a single-part entity.</summary>
    public class MIME_b_SinglepartBase : MIME_b
    {
        private readonly MimeEntity _entity;

        internal MIME_b_SinglepartBase(MimeEntity entity)
        {
            _entity = entity;
        }

        /// <summary>The content with its transfer encoding (base64, quoted-printable) decoded.</summary>
        public byte[] Data
        {
            get
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    MimePart part = _entity as MimePart;
                    if (part != null)
                    {
                        if (part.Content != null)
                        {
                            part.Content.DecodeTo(ms);
                        }
                    }
                    else
                    {
                        ((MessagePart)_entity).Message.WriteTo(CrlfFormat.Options, ms);
                    }
                    return ms.ToArray();
                }
            }
        }
    }

    /// <summary>Body of a message/delivery-status entity.</summary>
    public class MIME_b_MessageDeliveryStatus : MIME_b
    {
        private readonly MessageDeliveryStatus _status;

        internal MIME_b_MessageDeliveryStatus(MessageDeliveryStatus status)
        {
            _status = status;
        }

        /// <summary>The per-recipient field blocks (the blocks after the per-message block).</summary>
        public List<MIME_h_Collection> RecipientBlocks
        {
            get { return _status.StatusGroups.Skip(1).Select(g => new MIME_h_Collection(g)).ToList(); }
        }
    }

    /// <summary>
    /// One MIME entity: header and body.
    /// </summary>
    public class MIME_Entity
    {
        internal MIME_Entity(MimeEntity entity)
        {
            Entity = entity;
        }

        internal MimeEntity Entity { get; private set; }

        /// <summary>The Content-Type field, or null when the entity has none.</summary>
        public MIME_h_ContentType ContentType
        {
            get
            {
                Header header = Find(HeaderId.ContentType);
                return header == null ? null : new MIME_h_ContentType(header, Entity.ContentType);
            }
        }

        /// <summary>The Content-Disposition field, or null when the entity has none.</summary>
        public MIME_h_ContentDisposition ContentDisposition
        {
            get
            {
                Header header = Find(HeaderId.ContentDisposition);
                return header == null || Entity.ContentDisposition == null ? null : new MIME_h_ContentDisposition(header, Entity.ContentDisposition);
            }
        }

        /// <summary>The Content-ID value as written, e.g. "&lt;image1@host&gt;", or null.</summary>
        public string ContentID
        {
            get
            {
                Header header = Find(HeaderId.ContentId);
                return header == null ? null : header.Value.Trim();
            }
        }

        /// <summary>The body.</summary>
        public MIME_b Body
        {
            get { return MIME_b.Create(Entity); }
        }

        /// <summary>The header fields.</summary>
        public MIME_h_Collection Header
        {
            get { return new MIME_h_Collection(Entity.Headers); }
        }

        /// <summary>The entity in MIME form (header and encoded body).</summary>
        public override string ToString()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                if (Entity != null)
                {
                    Entity.WriteTo(CrlfFormat.Options, ms);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private Header Find(HeaderId id)
        {
            return Entity == null ? null : Entity.Headers.FirstOrDefault(h => h.Id == id);
        }
    }
}
