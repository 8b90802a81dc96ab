// Stand-in for the EWS Managed API and the Office 365 server behind it, which can't be had
// here; it uses no network. Every mailbox is a folder named by its e-mail address under the
// folder that the environment variable ELNOTRA_O365_ROOT names: an account without its folder
// there is refused at sign-in. A mail folder is a folder of the same name with its class in
// ".folderclass"; an item is "<number>.eml", its MIME bytes, beside "<number>.props", its
// extended properties as "tag:type=value" lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1
    }

    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox
    }

    public class WebCredentials
    {
        public WebCredentials(string userName, string password)
        {
            UserName = userName;
        }

        public string UserName { get; private set; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
        }
    }

    public class FolderId
    {
        internal FolderId(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The folder's path under the account's folder: "" is the message folder root.
        /// </summary>
        internal string Path { get; private set; }
    }

    public class FindFoldersResults : List<Folder>
    {
    }

    public class ExchangeService
    {
        public ExchangeService()
        {
        }

        public ExchangeService(ExchangeVersion version)
        {
        }

        public WebCredentials Credentials { get; set; }

        public Uri Url { get; set; }

        public bool UseDefaultCredentials { get; set; }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(WellKnownFolderId(parentFolderName), view);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            FindFoldersResults results = new FindFoldersResults();
            foreach (string directory in Directory.GetDirectories(FolderPath(parentFolderId)).OrderBy(name => name))
            {
                Folder folder = new Folder(this);
                folder.Load(new FolderId(System.IO.Path.Combine(parentFolderId.Path, System.IO.Path.GetFileName(directory))));
                results.Add(folder);
            }
            return results;
        }

        internal FolderId WellKnownFolderId(WellKnownFolderName name)
        {
            return new FolderId(name == WellKnownFolderName.MsgFolderRoot ? "" : name.ToString());
        }

        /// <summary>
        /// The folder on this machine; a missing account or folder is refused as the server would.
        /// </summary>
        internal string FolderPath(FolderId folderId)
        {
            string root = Environment.GetEnvironmentVariable("ELNOTRA_O365_ROOT");
            string account = root == null || Credentials == null ? null : System.IO.Path.Combine(root, Credentials.UserName);
            if (account == null || !Directory.Exists(account))
            {
                throw new UnauthorizedAccessException("The sign-in was refused.");
            }
            string folder = System.IO.Path.Combine(account, folderId.Path);
            if (!Directory.Exists(folder))
            {
                throw new DirectoryNotFoundException("The folder does not exist: " + folderId.Path);
            }
            return folder;
        }
    }

    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        public FolderId Id { get; private set; }

        public string DisplayName { get; set; }

        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            Folder folder = new Folder(service);
            folder.Load(service.WellKnownFolderId(name));
            return folder;
        }

        internal void Load(FolderId id)
        {
            string directory = service.FolderPath(id);
            string classFile = Path.Combine(directory, ".folderclass");
            Id = id;
            DisplayName = Path.GetFileName(id.Path);
            FolderClass = File.Exists(classFile) ? File.ReadAllText(classFile) : null;
        }

        /// <summary>
        /// Creates the folder under its parent, which must not hold one of that name yet.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            string directory = Path.Combine(service.FolderPath(parentFolderId), DisplayName);
            if (Directory.Exists(directory))
            {
                throw new InvalidOperationException("A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(directory);
            File.WriteAllText(Path.Combine(directory, ".folderclass"), FolderClass ?? "");
            Id = new FolderId(Path.Combine(parentFolderId.Path, DisplayName));
        }
    }
}
