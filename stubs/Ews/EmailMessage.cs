// Part of the stand-in for the EWS Managed API and its server: see ExchangeService.cs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum MapiPropertyType
    {
        /// <summary>
        /// Only Integer is defined here, while the EWS Managed API's MapiPropertyType has many more
        /// MAPI types, such as String and Boolean.
        /// </summary>
        Integer
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; private set; }

        public byte[] Content { get; private set; }
    }

    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
        {
            Tag = tag;
            MapiType = type;
        }

        public int Tag { get; private set; }

        public MapiPropertyType MapiType { get; private set; }
    }

    public class EmailMessage
    {
        private readonly ExchangeService service;
        private readonly Dictionary<ExtendedPropertyDefinition, object> extendedProperties = new Dictionary<ExtendedPropertyDefinition, object>();

        public EmailMessage(ExchangeService service)
        {
            this.service = service;
        }

        public MimeContent MimeContent { get; set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            extendedProperties[definition] = value;
        }

        /// <summary>
        /// Creates the item in the folder.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            string directory = service.FolderPath(parentFolderId);
            string item = Path.Combine(directory, (Directory.GetFiles(directory, "*.eml").Length + 1).ToString("D6"));
            File.WriteAllBytes(item + ".eml", MimeContent.Content);
            File.WriteAllLines(item + ".props", extendedProperties.Select(property => property.Key.Tag + ":" + property.Key.MapiType + "=" + property.Value));
        }
    }
}
