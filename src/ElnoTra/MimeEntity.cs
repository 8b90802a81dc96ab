/*
 * Models a message as a tree of parts and converts between MimeKit objects and this model in both
 * directions. FromMessage turns a parsed MimeMessage into the root entity, copies the address
 * headers, subject and date onto it, and builds the children with FromPart recursively. ToPart
 * walks the tree the other way to build MimeKit parts for writing. The media type is kept as a
 * private lower-case string that either the ContentType setter or FromPart fills, and ToPart
 * parses it again, so a multipart type decides whether children or Data get written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace ElnoTra
{
    /// <summary>
    /// One part of a message. The main entity carries the message headers; a part that a header
    /// is missing from gives null for it (DateTime.MinValue for Date).
    /// </summary>
    public class MimeEntity
    {
        /// <summary>
        /// A new entity whose ContentType is never set is written by ToPart as plain text.
        /// </summary>
        private string mediaType = "text/plain";

        public MimeEntity()
        {
            ChildEntities = new MimeEntityCollection();
            ContentDisposition = ContentDisposition_enum.NotSpecified;
        }

        public AddressList From { get; set; }

        public AddressList To { get; set; }

        public AddressList Cc { get; set; }

        public AddressList Bcc { get; set; }

        public string Subject { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Set-only: the chosen type lives in mediaType, which only ToPart reads.
        /// </summary>
        public MediaType_enum ContentType
        {
            set
            {
                string name = value.ToString().ToLowerInvariant();
                // Application_octet_stream becomes application_octet_stream; the text before the
                // first underscore is the type and the rest, with underscores turned to hyphens,
                // the subtype, giving application/octet-stream. Multipart_mixed gives
                // multipart/mixed.
                mediaType = name.Substring(0, name.IndexOf('_')) + "/" + name.Substring(name.IndexOf('_') + 1).Replace('_', '-');
            }
        }

        public ContentDisposition_enum ContentDisposition { get; set; }

        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; }

        public string ContentDisposition_FileName { get; set; }

        /// <summary>
        /// Filled only by FromPart from the Content-Type name parameter, so it stays null on
        /// entities built in code.
        /// </summary>
        public string ContentType_Name { get; private set; }

        /// <summary>
        /// The decoded content of a part that holds no other parts, else null.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// The content as it stands in the message, still in its transfer encoding.
        /// </summary>
        public byte[] DataEncoded { get; private set; }

        /// <summary>
        /// ToPart labels text parts utf-8, matching the UTF-8 bytes stored here.
        /// </summary>
        public string DataText
        {
            set
            {
                Data = Encoding.UTF8.GetBytes(value);
            }
        }

        public MimeEntityCollection ChildEntities { get; private set; }

        public void DataFromFile(string fileName)
        {
            Data = File.ReadAllBytes(fileName);
        }

        internal IEnumerable<MimeEntity> SelfAndDescendants()
        {
            // Pre-order: each entity comes before its children, and children keep their list
            // order, so Mime.MimeEntities follows message order.
            return new[] { this }.Concat(ChildEntities.SelectMany(child => child.SelfAndDescendants()));
        }

        internal static MimeEntity FromMessage(MimeMessage message)
        {
            // A message without a body still gets an empty root entity to carry its headers.
            MimeEntity entity = message.Body == null ? new MimeEntity() : FromPart(message.Body);
            entity.From = Addresses(message, HeaderId.From, message.From);
            entity.To = Addresses(message, HeaderId.To, message.To);
            entity.Cc = Addresses(message, HeaderId.Cc, message.Cc);
            entity.Bcc = Addresses(message, HeaderId.Bcc, message.Bcc);
            entity.Subject = message.Subject;
            // A missing Date header gives DateTime.MinValue, which Mime.ToFile checks before
            // writing a date; a present one is converted to local time.
            entity.Date = message.Headers.Contains(HeaderId.Date) ? message.Date.LocalDateTime : DateTime.MinValue;
            return entity;
        }

        private static AddressList Addresses(MimeMessage message, HeaderId header, InternetAddressList list)
        {
            // A missing header gives null, while a header with no mailboxes gives an empty list,
            // so the two cases stay distinct.
            if (!message.Headers.Contains(header))
            {
                return null;
            }
            AddressList addresses = new AddressList();
            foreach (MimeKit.MailboxAddress mailbox in list.Mailboxes)
            {
                // A mailbox without a name gets an empty DisplayName, which MailboxString relies
                // on to leave out the quotes.
                addresses.Add(new MailboxAddress(mailbox.Name ?? "", mailbox.Address));
            }
            return addresses;
        }

        private static MimeEntity FromPart(MimeKit.MimeEntity part)
        {
            MimeEntity entity = new MimeEntity();
            // Stored lower-case, for example "text/html", so ToPart can parse it back.
            entity.mediaType = part.ContentType.MimeType.ToLowerInvariant();
            entity.ContentType_Name = part.ContentType.Name;
            // Without a Content-Disposition header, the disposition stays NotSpecified from the
            // constructor and the file name stays null.
            if (part.ContentDisposition != null)
            {
                entity.ContentDisposition_FileName = part.ContentDisposition.FileName;
                // IsAttachment takes precedence; otherwise "inline" maps to Inline and any other
                // value to Unknown.
                entity.ContentDisposition = part.ContentDisposition.IsAttachment ? ContentDisposition_enum.Attachment
                    : part.ContentDisposition.Disposition == MimeKit.ContentDisposition.Inline ? ContentDisposition_enum.Inline : ContentDisposition_enum.Unknown;
            }
            Multipart multipart = part as Multipart;
            // A multipart entity keeps only its children; its Data and DataEncoded stay null.
            if (multipart != null)
            {
                foreach (MimeKit.MimeEntity child in multipart)
                {
                    entity.ChildEntities.Add(FromPart(child));
                }
                return entity;
            }
            // Every leaf gets both arrays, and they are empty when the part has no content it can
            // read.
            using (MemoryStream decoded = new MemoryStream())
            using (MemoryStream encoded = new MemoryStream())
            {
                MimePart mimePart = part as MimePart;
                if (mimePart != null && mimePart.Content != null)
                {
                    // DecodeTo removes the transfer encoding to give Data, while WriteTo keeps the
                    // raw form for DataEncoded.
                    mimePart.Content.DecodeTo(decoded);
                    mimePart.Content.WriteTo(encoded);
                }
                else if (part is MessagePart)
                {
                    ((MessagePart)part).Message.WriteTo(decoded);
                    ((MessagePart)part).Message.WriteTo(encoded);
                }
                // For an attached message, the whole message was written to both streams, so the
                // two arrays hold the same bytes.
                entity.Data = decoded.ToArray();
                entity.DataEncoded = encoded.ToArray();
            }
            return entity;
        }

        internal MimeKit.MimeEntity ToPart()
        {
            // Parsing the stored string recovers type and subtype; multipart/mixed, for example,
            // yields a Multipart with subtype mixed.
            MimeKit.ContentType contentType = MimeKit.ContentType.Parse(mediaType);
            if (contentType.MediaType == "multipart")
            {
                Multipart multipart = new Multipart(contentType.MediaSubtype);
                foreach (MimeEntity child in ChildEntities)
                {
                    // Recursion mirrors FromPart, so nested multiparts are rebuilt at their
                    // original depth.
                    multipart.Add(child.ToPart());
                }
                return multipart;
            }
            MimePart part = new MimePart(contentType);
            if (contentType.MediaType == "text")
            {
                // Only text parts carry a charset.
                part.ContentType.Charset = "utf-8";
            }
            // A null Data writes an empty body rather than throwing.
            part.Content = new MimeKit.MimeContent(new MemoryStream(Data ?? new byte[0]));
            // Any value but Base64 gives quoted-printable, which is also the default, since
            // QuotedPrintable is the enum's first member.
            part.ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64 ? ContentEncoding.Base64 : ContentEncoding.QuotedPrintable;
            // NotSpecified and Unknown write no Content-Disposition here.
            if (ContentDisposition == ContentDisposition_enum.Attachment || ContentDisposition == ContentDisposition_enum.Inline)
            {
                part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? MimeKit.ContentDisposition.Attachment : MimeKit.ContentDisposition.Inline);
            }
            if (ContentDisposition_FileName != null)
            {
                part.FileName = ContentDisposition_FileName;
            }
            return part;
        }
    }

    /// <summary>
    /// A list of child parts, plus a helper that creates and appends an empty part in one call.
    /// </summary>
    public class MimeEntityCollection : List<MimeEntity>
    {
        /// <summary>
        /// Adds a new, empty part and returns it.
        /// </summary>
        public MimeEntity Add()
        {
            // The new part starts as text/plain with no data; the caller fills it through the
            // returned reference.
            MimeEntity entity = new MimeEntity();
            Add(entity);
            return entity;
        }
    }
}
