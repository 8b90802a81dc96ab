// Stand-in for Aspose.Email's PST store (paid licence, not used here; no served package writes
// PST). It is not a PST file: it keeps the store's name, its folders with their classes, and
// its messages as Outlook .msg files, in one zip archive at the .pst path, which FromFile
// opens again. Entries: ".store" (the name), "<folder path>.folder" (the folder's class) and
// "<folder path><number>.msg".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Appointments,
        Contacts,
        Journal,
        Drafts,
        Outbox,
        SentItems,
        Tasks
    }

    public class PersonalStorage : IDisposable
    {
        private static readonly Dictionary<StandardIpmFolder, string> predefinedClasses = new Dictionary<StandardIpmFolder, string>
        {
            { StandardIpmFolder.Appointments, "IPF.Appointment" },
            { StandardIpmFolder.Contacts, "IPF.Contact" },
            { StandardIpmFolder.Journal, "IPF.Journal" },
            { StandardIpmFolder.Drafts, "IPF.Note" },
            { StandardIpmFolder.Outbox, "IPF.Note" },
            { StandardIpmFolder.SentItems, "IPF.Note" },
            { StandardIpmFolder.Tasks, "IPF.Task" }
        };

        internal readonly ZipArchive Archive;

        private PersonalStorage(string fileName, FileMode mode)
        {
            Archive = new ZipArchive(new FileStream(fileName, mode, FileAccess.ReadWrite), ZipArchiveMode.Update);
            Store = new StoreInfo(this);
            RootFolder = new FolderInfo(this, "");
        }

        public StoreInfo Store { get; private set; }

        public FolderInfo RootFolder { get; private set; }

        public static PersonalStorage Create(string fileName, FileFormatVersion version)
        {
            // The version argument is ignored here, unlike Aspose.Email, where it selects the PST
            // format that is written.
            return new PersonalStorage(fileName, FileMode.CreateNew);
        }

        public static PersonalStorage FromFile(string fileName, bool writable)
        {
            // writable is ignored here and the archive is always opened for update, unlike
            // Aspose.Email, where false opens the store read-only.
            return new PersonalStorage(fileName, FileMode.Open);
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            return RootFolder.AddSubFolder(name, predefinedClasses[folder]);
        }

        public void Dispose()
        {
            Archive.Dispose();
        }

        internal void WriteText(string entryName, string text)
        {
            Write(entryName, stream =>
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(text);
                }
            });
        }

        internal void Write(string entryName, Action<Stream> write)
        {
            Archive.GetEntry(entryName)?.Delete();
            using (Stream stream = Archive.CreateEntry(entryName).Open())
            {
                write(stream);
            }
        }
    }

    public class StoreInfo
    {
        private readonly PersonalStorage storage;

        internal StoreInfo(PersonalStorage storage)
        {
            this.storage = storage;
        }

        public void ChangeDisplayName(string name)
        {
            storage.WriteText(".store", name);
        }
    }

    /// <summary>
    /// A folder's path is its names, each followed by '/': "" is the root, "Inbox/" a folder in
    /// it; a name may be empty.
    /// </summary>
    public class FolderInfo
    {
        private readonly PersonalStorage storage;
        private readonly string path;

        internal FolderInfo(PersonalStorage storage, string path)
        {
            this.storage = storage;
            this.path = path;
        }

        public string DisplayName
        {
            get
            {
                return path == "" ? "" : path.Substring(Parent(path).Length, path.Length - Parent(path).Length - 1);
            }
        }

        public int ContentCount
        {
            get
            {
                return storage.Archive.Entries.Count(entry => Folder(entry.FullName) == path && entry.Name.EndsWith(".msg"));
            }
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return storage.Archive.Entries.Where(entry => entry.Name == ".folder" && Folder(entry.FullName) != "" && Parent(Folder(entry.FullName)) == path)
                .Select(entry => new FolderInfo(storage, Folder(entry.FullName))).ToList();
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "");
        }

        public FolderInfo AddSubFolder(string name, string folderClass)
        {
            FolderInfo folder = new FolderInfo(storage, path + name + "/");
            storage.WriteText(folder.path + ".folder", folderClass);
            return folder;
        }

        public string RetrieveFullPath()
        {
            return "\\" + path.TrimEnd('/').Replace('/', '\\');
        }

        public void AddMessage(MapiMessage message)
        {
            storage.Write(path + (ContentCount + 1).ToString("D6") + ".msg", message.Save);
        }

        /// <summary>
        /// The folder that holds an entry.
        /// </summary>
        private static string Folder(string entryName)
        {
            return entryName.Substring(0, entryName.LastIndexOf('/') + 1);
        }

        private static string Parent(string folderPath)
        {
            return Folder(folderPath.Substring(0, folderPath.Length - 1));
        }
    }
}
