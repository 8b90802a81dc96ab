// Stand-in for Aspose.Email's MapiMessage (paid licence, not used here): it keeps what the
// program gives a message and writes it as an Outlook .msg through MsgKit, as .eml through
// MimeKit, or as an HTML page of its headers and body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using MimeKit;
using MsgKit;

namespace Aspose.Email.Mapi
{
    public enum MapiRecipientType
    {
        MAPI_TO = 1,
        MAPI_CC = 2,
        MAPI_BCC = 3
    }

    [Flags]
    public enum MapiMessageFlags
    {
        MSGFLAG_READ = 1
    }

    public enum BodyContentType
    {
        PlainText,
        Html,
        Rtf
    }

    public class MapiRecipient
    {
        public string EmailAddress;
        public string DisplayName;
        public MapiRecipientType RecipientType;
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string emailAddress, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = emailAddress, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public class MapiAttachment
    {
        public string LongFileName;
        public byte[] BinaryData;
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            Add(new MapiAttachment { LongFileName = name, BinaryData = data });
        }
    }

    public class MapiMessage
    {
        private string body;
        private BodyContentType bodyType;
        private MapiMessageFlags flags;

        public MapiMessage()
        {
            Recipients = new MapiRecipientCollection();
            Attachments = new MapiAttachmentCollection();
        }

        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string Subject { get; set; }
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public MapiRecipientCollection Recipients { get; private set; }
        public MapiAttachmentCollection Attachments { get; private set; }

        /// <summary>
        /// The flags are stored but never written by either Save, unlike Aspose.Email, which keeps
        /// them as the message flags property of the saved .msg.
        /// </summary>
        public void SetMessageFlags(MapiMessageFlags flags)
        {
            this.flags = flags;
        }

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            body = content;
            bodyType = contentType;
        }

        /// <summary>
        /// Writes an Outlook .msg, whatever the file's extension.
        /// </summary>
        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                Save(stream);
            }
        }

        internal void Save(Stream stream)
        {
            using (MsgKit.Email email = new MsgKit.Email(new Sender(SenderEmailAddress ?? "", SenderName ?? ""), Subject ?? ""))
            {
                foreach (MapiRecipient recipient in Recipients)
                {
                    if (recipient.RecipientType == MapiRecipientType.MAPI_TO)
                        email.Recipients.AddTo(recipient.EmailAddress, recipient.DisplayName);
                    else if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                        email.Recipients.AddCc(recipient.EmailAddress, recipient.DisplayName);
                    else
                        email.Recipients.AddBcc(recipient.EmailAddress, recipient.DisplayName);
                }
                if (ClientSubmitTime != DateTime.MinValue)
                    email.SentOn = ClientSubmitTime;
                if (DeliveryTime != DateTime.MinValue)
                    email.ReceivedOn = DeliveryTime;
                if (bodyType == BodyContentType.Html)
                    email.BodyHtml = body;
                else if (bodyType == BodyContentType.Rtf)
                    email.BodyRtf = body;
                else
                    email.BodyText = body;
                foreach (MapiAttachment attachment in Attachments)
                {
                    email.Attachments.Add(new MemoryStream(attachment.BinaryData), attachment.LongFileName);
                }
                email.Save(stream);
            }
        }

        public void Save(string fileName, SaveOptions options)
        {
            if (options == SaveOptions.DefaultHtml)
            {
                File.WriteAllText(fileName, ToHtml(), Encoding.UTF8);
                return;
            }
            MimeMessage message = new MimeMessage();
            message.From.Add(new MailboxAddress(SenderName ?? "", SenderEmailAddress ?? ""));
            foreach (MapiRecipient recipient in Recipients)
            {
                InternetAddressList list = recipient.RecipientType == MapiRecipientType.MAPI_TO ? message.To : recipient.RecipientType == MapiRecipientType.MAPI_CC ? message.Cc : message.Bcc;
                list.Add(new MailboxAddress(recipient.DisplayName ?? "", recipient.EmailAddress));
            }
            message.Subject = Subject ?? "";
            if (ClientSubmitTime != DateTime.MinValue)
                message.Date = ClientSubmitTime;
            BodyBuilder builder = new BodyBuilder();
            if (bodyType == BodyContentType.Html)
                builder.HtmlBody = body;
            else
                builder.TextBody = body;
            foreach (MapiAttachment attachment in Attachments)
            {
                builder.Attachments.Add(attachment.LongFileName, attachment.BinaryData);
            }
            message.Body = builder.ToMessageBody();
            message.WriteTo(fileName);
        }

        private string ToHtml()
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Subject) + "</title></head><body>\n");
            html.AppendLine("<p><b>From:</b> " + WebUtility.HtmlEncode(SenderName + " <" + SenderEmailAddress + ">") + "</p>");
            foreach (MapiRecipient recipient in Recipients)
            {
                string kind = recipient.RecipientType == MapiRecipientType.MAPI_TO ? "To" : recipient.RecipientType == MapiRecipientType.MAPI_CC ? "Cc" : "Bcc";
                html.AppendLine("<p><b>" + kind + ":</b> " + WebUtility.HtmlEncode(recipient.DisplayName + " <" + recipient.EmailAddress + ">") + "</p>");
            }
            html.AppendLine("<p><b>Sent:</b> " + ClientSubmitTime + "</p>");
            html.AppendLine("<p><b>Subject:</b> " + WebUtility.HtmlEncode(Subject) + "</p><hr/>");
            html.AppendLine(bodyType == BodyContentType.Html ? body : "<pre>" + WebUtility.HtmlEncode(body) + "</pre>");
            return html.Append("</body></html>").ToString();
        }
    }
}
