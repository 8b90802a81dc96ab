using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace ElnoTra
{
    /// <summary>
    /// A whole message: read with Parse, or built on MainEntity and written with ToFile.
    /// </summary>
    public class Mime
    {
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }

        /// <summary>
        /// The main entity and every part below it, in message order.
        /// </summary>
        public MimeEntity[] MimeEntities
        {
            get
            {
                return MainEntity.SelfAndDescendants().ToArray();
            }
        }

        /// <summary>
        /// The parts, holding no other part, that are attachments or carry a file name.
        /// </summary>
        public MimeEntity[] Attachments
        {
            get
            {
                return MimeEntities.Where(entity => entity.ChildEntities.Count == 0 && (entity.ContentDisposition == ContentDisposition_enum.Attachment
                    || entity.ContentDisposition_FileName != null || entity.ContentType_Name != null)).ToArray();
            }
        }

        public string BodyHtml { get; private set; }

        public string BodyText { get; private set; }

        /// <summary>
        /// A message split out of an mbox file still begins with its "From - ..." line; its headers
        /// follow that line.
        /// </summary>
        public static Mime Parse(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                byte[] start = new byte[5];
                int length = stream.Read(start, 0, start.Length);
                stream.Position = 0;
                MimeFormat format = Encoding.ASCII.GetString(start, 0, length) == "From " ? MimeFormat.Mbox : MimeFormat.Entity;
                MimeMessage message = new MimeParser(stream, format).ParseMessage();
                Mime mime = new Mime();
                mime.MainEntity = MimeEntity.FromMessage(message);
                mime.BodyHtml = message.HtmlBody;
                mime.BodyText = message.TextBody;
                return mime;
            }
        }

        public void ToFile(string fileName)
        {
            MimeMessage message = new MimeMessage();
            AddAddresses(message.From, MainEntity.From);
            AddAddresses(message.To, MainEntity.To);
            AddAddresses(message.Cc, MainEntity.Cc);
            AddAddresses(message.Bcc, MainEntity.Bcc);
            if (MainEntity.Subject != null)
            {
                message.Subject = MainEntity.Subject;
            }
            if (MainEntity.Date != System.DateTime.MinValue)
            {
                message.Date = MainEntity.Date;
            }
            message.Body = MainEntity.ToPart();
            message.WriteTo(fileName);
        }

        private static void AddAddresses(InternetAddressList header, AddressList addresses)
        {
            foreach (MailboxAddress address in addresses ?? new AddressList())
            {
                header.Add(new MimeKit.MailboxAddress(address.DisplayName, address.EmailAddress));
            }
        }
    }
}
