/*
 * Reads a ZIP-packed message store back into objects that tests can compare. Folders are marked by
 * ".folder" entries and messages are ".msg" compound files. ReadStore maps each folder prefix to a
 * list and adds each message to the folder named by its path prefix. StoredMessage opens one
 * message with OpenMcdf and reads properties from "__substg1.0_" streams, both at the root and in
 * its recipient and attachment storages.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using OpenMcdf;

namespace ElnoTra.Tests
{
    /// <summary>
    /// One Outlook .msg as the PST stand-in keeps it, read with OpenMcdf.
    /// </summary>
    internal class StoredMessage
    {
        /// <summary>
        /// Each field is null when its property stream is absent.
        /// </summary>
        public string Subject, SenderEmail, DisplayTo, DisplayCc, Body, Html;
        public List<string> RecipientEmails = new List<string>();
        public Dictionary<string, byte[]> Attachments = new Dictionary<string, byte[]>();

        public StoredMessage(Stream msg)
        {
            using (RootStorage root = RootStorage.Open(msg, StorageModeFlags.None))
            {
                Subject = Text(root, "0037001F");
                SenderEmail = Text(root, "0C1F001F");
                DisplayTo = Text(root, "0E04001F");
                DisplayCc = Text(root, "0E03001F");
                Body = Text(root, "1000001F");
                // The HTML property is read as raw bytes and decoded as UTF-8, unlike the text
                // properties, which are UTF-16.
                Html = Bytes(root, "10130102") == null ? null : Encoding.UTF8.GetString(Bytes(root, "10130102"));
                // Only sub-storages are walked. Recipients and attachments are told apart by name
                // prefix, and any other storage is ignored.
                foreach (EntryInfo entry in root.EnumerateEntries().Where(entry => entry.Type == EntryType.Storage))
                {
                    Storage part = root.OpenStorage(entry.Name);
                    if (entry.Name.StartsWith("__recip_"))
                        RecipientEmails.Add(Text(part, "3003001F"));
                    else if (entry.Name.StartsWith("__attach_"))
                        Attachments.Add(Text(part, "3707001F"), Bytes(part, "37010102"));
                }
            }
        }

        private static byte[] Bytes(Storage storage, string property)
        {
            CfbStream stream;
            // A missing stream gives null instead of an exception, which is how absent properties
            // become null fields.
            if (!storage.TryOpenStream("__substg1.0_" + property, out stream))
                return null;
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, data.Length);
            return data;
        }

        private static string Text(Storage storage, string property)
        {
            byte[] data = Bytes(storage, property);
            // Text properties are UTF-16 (Encoding.Unicode), so each character takes two bytes.
            return data == null ? null : Encoding.Unicode.GetString(data);
        }

        /// <summary>
        /// The stand-in store's folders ("" the root, "Inbox/" a folder in it) and their messages.
        /// </summary>
        public static Dictionary<string, List<StoredMessage>> ReadStore(string fileName)
        {
            using (ZipArchive store = ZipFile.OpenRead(fileName))
            {
                // The key is the entry path minus ".folder": "Inbox/.folder" gives "Inbox/", and a
                // ".folder" at the top gives "".
                Dictionary<string, List<StoredMessage>> folders = store.Entries.Where(entry => entry.Name == ".folder")
                    .ToDictionary(entry => entry.FullName.Substring(0, entry.FullName.Length - ".folder".Length), entry => new List<StoredMessage>());
                // Messages are added in full-name order, so each folder's list has a stable order.
                foreach (ZipArchiveEntry entry in store.Entries.Where(entry => entry.Name.EndsWith(".msg")).OrderBy(entry => entry.FullName))
                {
                    MemoryStream msg = new MemoryStream();
                    using (Stream stream = entry.Open())
                        stream.CopyTo(msg);
                    // The key is the path without the file name, so "Inbox/a.msg" goes to
                    // "Inbox/". A message whose folder has no ".folder" entry makes the lookup
                    // throw KeyNotFoundException.
                    folders[entry.FullName.Substring(0, entry.FullName.Length - entry.Name.Length)].Add(new StoredMessage(msg));
                }
                return folders;
            }
        }
    }
}
