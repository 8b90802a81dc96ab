/*
 * Connects to an Office 365 or on-premises Exchange mailbox through Exchange Web Services and
 * uploads messages from selected local folders or mailbox files into matching server folders.
 * btnConnect_Click validates the inputs, and connectExchange runs startProcess on a thread while
 * pumping UI messages. connect builds the static service and probes it with FindFolders; on
 * success a BackgroundWorker runs LoadData. For each checked node, LoadData resolves a server
 * folder through GetSelectedFolderDatastoreEXCH and CreateFolderEXCH and stores it in fStore;
 * CreateEMLEXCH then uploads either the node's .eml files or messages split out of a file at lines
 * starting with "From - ". The worker reports progress only by invoking delegates on the UI
 * thread, and it shares service, fStore, lstMessage and isConnFlag with the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Management;
using Microsoft.Exchange.WebServices.Data;

namespace ElnoTra
{
    public partial class ExportOffice365 : Form
    {
        #region "Varibale Declaration"

        string keyHolderName;
        string keyWD;
        Mime msg;

        System.Threading.Thread thrStartup;
        System.Threading.ThreadStart thStartup;

        /// <summary>
        /// Its pd_title is the caption of the validation and connection message boxes, so it must
        /// be set before Connect is clicked; btnConnect_Click dereferences it on every path.
        /// </summary>
        public Product ProductInfo { get; set; }


        /* For Export */
        private Aspose.Email.Storage.Pst.PersonalStorage pststore, pststore1; // Primary PST store
        Aspose.Email.Storage.Pst.FolderInfo CurrentFolder; // Current Outlook folder
        string LogFilePath = null; // Log file path
        int mainMessageCount = 0;
        string EmailXML;
        string fromAddress;
        int iCancel = 0;
        int iReadMessageCount = 0;
        string LoggedMessage;
        System.IO.StreamWriter LogRdr;

        string strFocusColumn;
        string exchnageUN;
        string exchnagePWD;
        string strTestExchangeVersion;
        string exchangeUserWDN;
        bool isConnFlag = false;
        /// <summary>
        /// The server folder that receives uploads for the node being exported. LoadData sets it
        /// once per checked node before any upload, and CreateEMLEXCH reads it for every message.
        /// </summary>
        Microsoft.Exchange.WebServices.Data.Folder fStore;
        /// <summary>
        /// Replaced with an empty list at the start of each LoadData run.
        /// </summary>
        List<savingLogProgress> finalList = null;
        /// <summary>
        /// Parsed messages for the current folder. The constructor creates it, AddSelectedMailboxes
        /// appends to it, and LoadData swaps in a new list for each checked node.
        /// </summary>
        List<Mime> files = null;
        /// <summary>
        /// The list-view row for the folder being exported. The UI-thread delegates read this field
        /// when they run, so they always refresh the current row and not the row that was current
        /// when the delegate was created.
        /// </summary>
        savingLogProgress lstMessage;
        /// <summary>
        /// Static, so every instance of the form shares one connection. startProcess clears it and
        /// connect replaces it; the folder and item methods all send their requests through it.
        /// </summary>
        static ExchangeService service = new ExchangeService();


        /// <summary>
        /// In connect, "1" selects the fixed Office 365 endpoint and "2" selects an Exchange server
        /// built from the typed host and chosen version. With any other value no service is created
        /// and the connection fails. The Load handler checks the Exchange option only for "2".
        /// </summary>
        public string SERVER { get; set; }
        public TreeView treeView { get; set; }
        /// <summary>
        /// Appended to the destination label on Load. When it is anything other than "1", LoadData
        /// caps how many messages it exports from each folder.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// Copied into the mailbox name column of every progress row.
        /// </summary>
        public string DestinationStoreName { get; set; }

        /// <summary>
        /// Prefix that is stripped from each checked node's full path to get the server folder
        /// path. It must be non-empty, because String.Replace throws on a null or empty search
        /// string, and in LoadData that throw ends the whole run at the outer catch.
        /// </summary>
        public string SourceFolderPath
        {
            get
            {
                return sourceFolderPath;
            }
            set
            {
                sourceFolderPath = value;
            }
        }
        /// <summary>
        /// Candidate folders. Only entries whose TreeNode is checked are exported, and each node's
        /// FullPath is treated as a file-system path, either a directory of .eml files or a single
        /// mailbox file.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        string sourceFolderPath;

        #endregion "Variable Declaration"

        public string tempPath { get; set; }

        /// <summary>
        /// Sets the string fields to empty and creates the message list, so AddSelectedMailboxes
        /// can append to it before any export has run.
        /// </summary>
        public ExportOffice365()
        {
            InitializeComponent();
            keyHolderName = "";
            LogFilePath = "";
            strFocusColumn = "";
            exchnageUN = "";
            exchnagePWD = "";
            strTestExchangeVersion = "";
            exchangeUserWDN = "";
            files = new List<Mime>();
        }

        private void btnHelpLicence_Click(object sender, EventArgs e)
        {
            keyHolderName = "10";
        }


        #region Save To PST

        /// <summary>
        /// Loads the messages of one folder entry into files and pFolder.MBOXMessageList without
        /// uploading anything. A directory contributes its .eml files. Any other path is read as a
        /// mailbox file and split into temporary .eml files. Errors outside the per-file parse are
        /// shown in a message box and end the load.
        /// </summary>
        private void AddSelectedMailboxes(clsFolderList pFolder)
        {
            DirectoryInfo di;
            try
            {
                // The same FullPath decides between the directory branch and the mailbox-file
                // branch.
                if (Directory.Exists(pFolder.TreeNode.FullPath))
                {
                    if (lblProcess.InvokeRequired)
                    {
                        lblProcess.Invoke((MethodInvoker)delegate
                        {
                            // running on the UI thread
                            lblProcess.Text = "Source Folder Path: " + pFolder.TreeNode.FullPath;
                        });
                    }
                    else
                    {
                        lblProcess.Text = "Source Folder Path: " + pFolder.TreeNode.FullPath;
                    }
                    di = new DirectoryInfo(pFolder.TreeNode.FullPath);
                    // A directory with no files leaves MBOXMessageList unchanged, because the
                    // assignment below sits inside this check.
                    if (di.GetFiles().Count() > 0)
                    {

                        int intCount = di.GetFiles().Count();

                        if (intCount > 0)
                        {
                            int iCount = 0;
                            foreach (FileInfo fi in di.GetFiles())
                            {
                                string sExt = fi.Extension;
                                // The comparison is exact, so a file ending in ".EML" is skipped
                                // here, whereas LoadData lower-cases the extension first.
                                if (sExt == ".eml")
                                {
                                    try
                                    {
                                        // A file that fails to parse is dropped by the empty catch
                                        // and is not counted.
                                        Mime mime = Mime.Parse(fi.FullName);
                                        string subject = mime.MainEntity.Subject;
                                        files.Add(mime);
                                        iCount++;
                                        if (lblProcess.InvokeRequired)
                                        {
                                            lblProcess.Invoke((MethodInvoker)delegate
                                            {
                                                // running on the UI thread
                                                lblProcess.Text = "Total Loaded Messages: " + subject;
                                            });
                                        }
                                        else
                                        {
                                            lblProcess.Text = "Total Loaded Messages: " + subject;
                                        }
                                    }
                                    catch
                                    {

                                    }

                                }

                            }

                        }
                        // This stores a reference to the shared list. The entry therefore sees
                        // every message appended to files so far, including those from earlier
                        // calls, until LoadData replaces files with a new list.
                        pFolder.MBOXMessageList = files;
                    }
                }
                else
                {
                    // Mailbox-file branch: a line starting with "From - " marks where one message
                    // ends and the next begins.
                    StreamReader streamReader = File.OpenText(pFolder.TreeNode.FullPath);
                    String line = null;
                    bool flag = true;

                    long intcount = 0;
                    if (lblProcess.InvokeRequired)
                    {
                        lblProcess.Invoke((MethodInvoker)delegate
                        {
                            // running on the UI thread
                            lblProcess.Text = "Source Folder Path: " + pFolder.TreeNode.FullPath;
                        });
                    }
                    else
                    {
                        lblProcess.Text = "Source Folder Path: " + pFolder.TreeNode.FullPath;
                    }


                    // The same temp folder is used by the mailbox branch of LoadData. It is
                    // emptied before each split, so both splits must not run at the same time.
                    string attachmentsPath = System.IO.Path.GetTempPath() + @"ImportMails\";
                    // Create directory if not exists
                    if (Directory.Exists(attachmentsPath))
                    {
                        DeleteDirectoryContents(attachmentsPath);
                    }

                    Directory.CreateDirectory(attachmentsPath);

                    StringBuilder singleMessage = new StringBuilder();

                    // Sequence number for the temp file name: 0 gives "00000.eml" and 12 gives
                    // "00012.eml".
                    int Ccount = 0;
                    // Trace for lines "From - a", "X", "From - b", "Y": the first line is appended
                    // because flag is still true, "X" is appended, and "From - b" writes "From -
                    // a" and "X" to 00000.eml without being kept itself. "Y" is appended and then
                    // flushed to 00001.eml because the stream has ended. A file with a single line
                    // produces no message, because flag is still true at the end.
                    while (!streamReader.EndOfStream)
                    {

                        line = streamReader.ReadLine();
                        // The end-of-stream test also flushes here, after the file's last line is
                        // appended unless it is a separator.
                        if (line.StartsWith("From - ") || streamReader.EndOfStream)
                        {

                            if (!flag)
                            {
                                if (!line.StartsWith("From - "))
                                    singleMessage.AppendLine(line);
                                var allText = singleMessage.ToString();
                                var fileName = Ccount.ToString("00000");
                                var path = attachmentsPath + fileName + @".eml";

                                // The text is written first because Mime.Parse reads from the
                                // path. A parse failure here has no local catch, so it ends the
                                // whole split at the outer catch, which shows the message.
                                System.IO.File.WriteAllText(path, allText);
                                Mime _mime = Mime.Parse(path);
                                string subject = _mime.MainEntity.Subject;
                                files.Add(_mime);

                                if (lblProcess.InvokeRequired)
                                {
                                    lblProcess.Invoke((MethodInvoker)delegate
                                    {
                                        // running on the UI thread
                                        lblProcess.Text = "Total Loaded Messages: " + subject;
                                    });
                                }
                                else
                                {
                                    lblProcess.Text = "Total Loaded Messages: " + subject;
                                }

                                // Running total of characters flushed so far, summed from each
                                // message's builder length.
                                intcount += singleMessage.Length;
                                // Empties the builder so it can be reused for the next message.
                                singleMessage.Remove(0, singleMessage.Length);

                                Ccount = Ccount + 1;

                                // Skips the append and the flag reset, so the separator line that
                                // closed a message is not carried into the next one.
                                continue;
                            }
                        }

                        singleMessage.AppendLine(line);

                        // After the first line has been handled, only later separator lines close
                        // a message.
                        flag = false;

                    }
                    streamReader.Close();

                    pFolder.MBOXMessageList = files;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
        }

        /// <summary>
        /// Deletes every file, then recurses into each subdirectory and removes it once it is
        /// empty; the folder at path itself is kept. The first exception, for example a locked
        /// file, stops the rest quietly. Any file that stays behind is overwritten by a later
        /// WriteAllText that uses the same name.
        /// </summary>
        private void DeleteDirectoryContents(string path)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                foreach (System.IO.FileInfo file in dir.GetFiles())
                {
                    file.Delete();
                }
                foreach (System.IO.DirectoryInfo subDirectory in dir.GetDirectories())
                {
                    DeleteDirectoryContents(subDirectory.FullName);
                    subDirectory.Delete();
                }
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// The file is not opened when this is called but on the first iteration, so a missing file
        /// throws inside the caller's foreach.
        /// </summary>
        public static IEnumerable<string> ReadLines(string fileName)
        {
            using (var sr = File.OpenText(fileName))
            {
                string str;
                while ((str = sr.ReadLine()) != null)
                {
                    yield return str;
                }
            }
        }

        /// <summary>
        /// DoWork handler of the BackgroundWorker started after a successful connect. It runs off
        /// the UI thread, so it touches controls only through Invoke. For each checked node it adds
        /// a progress row, resolves the server folder and uploads that node's messages. The
        /// completion message appears even when nothing was connected or checked. An exception that
        /// escapes the inner handlers skips that message.
        /// </summary>
        public void LoadData(object sender, System.ComponentModel.DoWorkEventArgs doWorkEventArgs)
        {
            try
            {
                finalList = new List<savingLogProgress>();

                if (isConnFlag)
                {
                    // Create folder in Office365/Exchange account
                    foreach (clsFolderList fCD in this.FolderList)
                    {
                        // Unchecked entries get no row and no upload.
                        if (fCD.TreeNode.Checked)
                        {
                            // Each exported folder gets its own row, starting with loaded and
                            // saved counts of 0.
                            lstMessage = new savingLogProgress();
                            lstMessage.mailbox_name = DestinationStoreName;
                            lstMessage.folder_path = fCD.TreeNode.FullPath;
                            lstMessage.loaded_message_count = 0;
                            lstMessage.saved_message_count = 0;
                            // On the worker thread this is true. Invoke blocks until the delegate
                            // has run on the UI thread, so the row is in the list before the
                            // uploads refresh it.
                            if (pgbImport.InvokeRequired)
                            {
                                pgbImport.Invoke((MethodInvoker)delegate
                                {
                                    // running on the UI thread
                                    if (lstMessage != null)
                                    {
                                        fastObjectListView1.AddObject(lstMessage);
                                        fastObjectListView1.RefreshObject(lstMessage);
                                        // Scrolls to the newest row, at index count minus one.
                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                    }
                                });
                            }
                            else if (lstMessage != null)
                            {
                                fastObjectListView1.AddObject(lstMessage);
                                fastObjectListView1.RefreshObject(lstMessage);
                                fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                            }


                            // A new list for each folder. An entry that received the old list
                            // through MBOXMessageList keeps it.
                            files = new List<Mime>();
                            #region "LoadFolder"

                            // Example: with SourceFolderPath "C:\Export" and node
                            // "C:\Export\Inbox\Work", this gives "\Inbox\Work", which
                            // CreateFolderEXCH splits into "", "Inbox" and "Work". Replace removes
                            // every occurrence of the prefix, not only the leading one.
                            string orgDir = fCD.TreeNode.FullPath.Replace(SourceFolderPath, "");

                            // Any path containing ".pst", compared case-insensitively, is skipped,
                            // and its row stays at zero counts.
                            if (!orgDir.ToLower().Contains(@".pst"))
                            {
                                // Because "IPF.Note" is passed, every folder this creates gets
                                // that class, and the name table in CreateFolderEXCH is not
                                // consulted. This call sits outside the try below, so a failure
                                // that even the Inbox fallback cannot handle ends the run.
                                this.fStore = GetSelectedFolderDatastoreEXCH(orgDir, "IPF.Note");
                                #region Folder loading

                                try
                                {
                                    // A directory is exported file by file. Any other path is
                                    // treated as one mailbox file.
                                    if (Directory.Exists(fCD.TreeNode.FullPath))
                                    {
                                        if (lblProcess.InvokeRequired)
                                        {
                                            this.lblProcess.Invoke(new MethodInvoker(delegate
                                            {
                                                // Block style, because this branch sets the bar's
                                                // value per message.
                                                pgbImport.Style = ProgressBarStyle.Blocks;
                                                lblProcess.Text = "Source Folder Path: " + fCD.TreeNode.FullPath;
                                            }));
                                        }
                                        else
                                        {
                                            // running on the UI thread
                                            pgbImport.Style = ProgressBarStyle.Blocks;
                                            lblProcess.Text = "Source Folder Path: " + fCD.TreeNode.FullPath;
                                        }
                                        DirectoryInfo di = new DirectoryInfo(fCD.TreeNode.FullPath);
                                        // An empty directory uploads nothing and leaves the row at
                                        // zero.
                                        if (di.GetFiles().Count() > 0)
                                        {

                                            int intCount = di.GetFiles().Count();

                                            if (intCount > 0)
                                            {
                                                int iCount = 0;
                                                foreach (FileInfo fi in di.GetFiles())
                                                {
                                                    string sExt = fi.Extension;
                                                    // The extension check ignores case here.
                                                    if (sExt.ToLower() == ".eml")
                                                    {
                                                        // iCount counts .eml files that parsed. With the
                                                        // limit active, the check fails once iCount reaches
                                                        // 31, so at most 31 messages are exported from each
                                                        // folder.
                                                        if (SoftwareAs != "1" && iCount > 30)
                                                        {
                                                            break;
                                                        }
                                                        try
                                                        {
                                                            // Parsing only screens the file; the upload reads
                                                            // the raw bytes again. A file that fails to parse is
                                                            // skipped by the outer empty catch and not counted.
                                                            Mime mime = Mime.Parse(fi.FullName);

                                                            try
                                                            {
                                                                string subjectA = "";

                                                                // try to save message
                                                                CreateEMLEXCH(fi.FullName);

                                                                lstMessage.saved_message_count = iCount;
                                                                if (pgbImport.InvokeRequired)
                                                                {
                                                                    pgbImport.Invoke((MethodInvoker)delegate
                                                                    {
                                                                        // running on the UI thread
                                                                        if (lstMessage != null)
                                                                        {
                                                                            fastObjectListView1.RefreshObject(lstMessage);
                                                                        }
                                                                    });
                                                                }
                                                                else if (lstMessage != null)
                                                                {
                                                                    fastObjectListView1.RefreshObject(lstMessage);
                                                                }
                                                                if (lblProcess.InvokeRequired)
                                                                {
                                                                    this.lblProcess.Invoke(new MethodInvoker(delegate
                                                                    {
                                                                        pgbImport.Value = iCount;
                                                                        lblProcess.Text = "Exported Messages: " + iCount.ToString() + " Message Subject: " + subjectA;
                                                                    }));
                                                                }
                                                                else
                                                                {
                                                                    // running on the UI thread
                                                                    lblProcess.Text = "Exported Messages: " + iCount.ToString() + " Message Subject: " + subjectA;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            // This sits outside the upload's try, so every
                                                            // parsed file is counted as loaded, whether or not
                                                            // its upload succeeded.
                                                            iCount++;
                                                            lstMessage.loaded_message_count = iCount;
                                                            if (lblProcess.InvokeRequired)
                                                            {
                                                                this.lblProcess.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    fastObjectListView1.RefreshObject(lstMessage);
                                                                    lblProcess.Text = "Exporting Messages From Eml: " + fi.FullName;
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                // running on the UI thread
                                                                fastObjectListView1.RefreshObject(lstMessage);

                                                                lblProcess.Text = "Exporting Messages From Eml: " + fi.FullName;
                                                            }
                                                            mime = null;
                                                        }
                                                        catch
                                                        {
                                                        }

                                                    }
                                                }
                                            }



                                        }
                                    }
                                    else
                                    {
                                        #region "Logic For If Root Directory is having Mbox files"
                                        // Mailbox-file branch: messages are split out, written to
                                        // numbered temp files and uploaded one at a time.
                                        try
                                        {

                                            // Marquee style, because the number of messages is not
                                            // known in advance.
                                            if (pgbImport.InvokeRequired)
                                            {
                                                pgbImport.Invoke((MethodInvoker)delegate
                                                {
                                                    // running on the UI thread                                                    
                                                    pgbImport.Style = ProgressBarStyle.Marquee;
                                                });
                                            }
                                            else
                                            {
                                                // running on the UI thread                                                    
                                                pgbImport.Style = ProgressBarStyle.Marquee;
                                            }

                                            string sPath = fCD.TreeNode.FullPath;

                                            // True until the first line has been seen, so a
                                            // separator on the first line does not flush an empty
                                            // message.
                                            bool flag = true;

                                            long intcount = 0;
                                            // Shared with AddSelectedMailboxes and emptied here
                                            // before the split.
                                            string attachmentsPath = System.IO.Path.GetTempPath() + @"ImportMails\";
                                            // Create directory if not exists
                                            if (Directory.Exists(attachmentsPath))
                                            {
                                                DeleteDirectoryContents(attachmentsPath);
                                            }

                                            Directory.CreateDirectory(attachmentsPath);

                                            StringBuilder singleMessage = new StringBuilder();
                                            // Index of the next message: it names the temp file
                                            // and drives the row counts.
                                            int i = 0;
                                            // ReadLines yields lazily and keeps the file open
                                            // until the foreach ends or breaks. A large mailbox
                                            // file is never loaded whole into memory. A closing
                                            // separator flushes the last message.
                                            IEnumerable<string> lines = ReadLines(sPath).Concat(new[] { "From - " });
                                            // Any error while reading, such as a file that cannot
                                            // be opened, ends this file quietly and moves on to
                                            // the Blocks reset below.
                                            try
                                            {
                                                foreach (String line in lines)
                                                {
                                                    // Trace for lines "From - a", "X", "From - b", "Y",
                                                    // plus the appended terminator: "X" is flushed to
                                                    // 00000.eml at "From - b", and "Y" to 00001.eml at
                                                    // the terminator, so i ends at 2. Separator lines
                                                    // are never stored. Lines before the first separator
                                                    // form the first message, and two separators in a
                                                    // row produce an empty temp file.
                                                    if (line.StartsWith("From - ") && !flag)
                                                    {
                                                        // i counts flushed messages, whether or not they
                                                        // uploaded. When the limit applies, the check fails
                                                        // at i = 31, so at most 31 messages are sent.
                                                        // Breaking out also disposes the enumerator, which
                                                        // closes the file.
                                                        if (SoftwareAs != "1" && i > 30)
                                                        {
                                                            break;
                                                        }

                                                        var allText = singleMessage.ToString();
                                                        var fileName = i.ToString("00000");
                                                        var path = attachmentsPath + fileName + @".eml";

                                                        // Written to disk because both Mime.Parse and the
                                                        // upload read from a path.
                                                        System.IO.File.WriteAllText(path, allText);

                                                        try
                                                        {
                                                            // This local hides the class field of the same name.
                                                            Mime msg = Mime.Parse(path);
                                                            string subjectA = msg.MainEntity.Subject;

                                                            // try to save message
                                                            CreateEMLEXCH(path);

                                                            // Loaded and saved counts are both set to the
                                                            // number of messages sent so far.
                                                            lstMessage.loaded_message_count = i + 1;
                                                            lstMessage.saved_message_count = i + 1;
                                                            if (pgbImport.InvokeRequired)
                                                            {
                                                                pgbImport.Invoke((MethodInvoker)delegate
                                                                {
                                                                    // running on the UI thread
                                                                    if (lstMessage != null)
                                                                    {
                                                                        fastObjectListView1.RefreshObject(lstMessage);
                                                                    }
                                                                });
                                                            }
                                                            else if (lstMessage != null)
                                                            {
                                                                fastObjectListView1.RefreshObject(lstMessage);
                                                            }
                                                            if (lblProcess.InvokeRequired)
                                                            {
                                                                this.lblProcess.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    lblProcess.Text = "Exported Messages: " + i.ToString() + " Message Subject: " + subjectA;
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                // running on the UI thread
                                                                lblProcess.Text = "Exported Messages: " + i.ToString() + " Message Subject: " + subjectA;
                                                            }

                                                            msg = null;

                                                        }
                                                        catch
                                                        {
                                                        }

                                                        intcount += singleMessage.Length;
                                                        singleMessage.Remove(0, singleMessage.Length);
                                                        i++;
                                                    }
                                                    else if (!line.StartsWith("From - "))
                                                    {
                                                        // Only non-separator lines become message content.
                                                        singleMessage.AppendLine(line);
                                                    }

                                                    // Cleared after every line, so every later separator
                                                    // closes a message.
                                                    flag = false;
                                                }
                                            }
                                            catch (Exception)
                                            {

                                            }

                                        }
                                        catch (Exception)
                                        {

                                        }
                                        #endregion
                                        // Reached even when the split failed, so the bar always
                                        // leaves marquee mode.
                                        if (pgbImport.InvokeRequired)
                                        {
                                            pgbImport.Invoke((MethodInvoker)delegate
                                            {
                                                // running on the UI thread                                                    
                                                pgbImport.Style = ProgressBarStyle.Blocks;
                                            });
                                        }
                                        else
                                        {
                                            // running on the UI thread                                                    
                                            pgbImport.Style = ProgressBarStyle.Blocks;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                #endregion "Folder Loading"
                            }

                            #endregion "LoadFolder"


                        }
                    }
                }

                // Invoke makes the worker wait here until the user dismisses the box, because the
                // MessageBox runs inside the delegate.
                if (lblProcess.InvokeRequired)
                {
                    lblProcess.Invoke(new MethodInvoker(delegate
                    {
                        // Clears the bar for the next export.
                        pgbImport.Value = 0;
                        lblProcess.Text = "Exporting Operation has been Completed!";
                        MessageBox.Show("Exporting Operation has been Completed!", "FREE-MIGRATION-SOFTWARE");
                    }));
                }
                else
                {
                    // running on the UI thread                                                    
                    pgbImport.Value = 0;
                    lblProcess.Text = "Exporting Operation has been Completed!";
                    MessageBox.Show("Exporting Operation has been Completed!", "FREE-MIGRATION-SOFTWARE");
                }
            }
            catch
            {

            }
        }

        #region To Exchange 

        /// <summary>
        /// Walks the path one segment at a time from the message folder root. It reuses a child
        /// folder with the same display name or creates it, and returns the deepest folder. Empty
        /// segments from leading or doubled separators are skipped. A failure to bind the root
        /// reaches the caller.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder CreateFolderEXCH(string folderPath, string folderClass)
        {
            try
            {
                // A page size of int.MaxValue asks for all the child folders in one response.
                Microsoft.Exchange.WebServices.Data.FolderView folderView = new Microsoft.Exchange.WebServices.Data.FolderView(int.MaxValue);

                // Example: "\Inbox\Work" gives "", "Inbox" and "Work"; the empty segment is
                // skipped by the check below.
                string[] folderArray = folderPath.Split('\\');
                // Segments are matched from the message folder root, so "Inbox" is compared
                // against the root's direct children.
                Microsoft.Exchange.WebServices.Data.Folder currentFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(service, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot);
                foreach (string folderName in folderArray)
                {
                    if (!string.IsNullOrEmpty(folderName) && service != null)
                    {
                        try
                        {
                            // The view keeps the default shallow traversal, so only the direct
                            // children of currentFolder come back.
                            Microsoft.Exchange.WebServices.Data.FindFoldersResults foundFolderList = service.FindFolders(currentFolder.Id, folderView);
                            bool isFolderExist = false;
                            // The loop does not stop at a match, so when several children share a
                            // display name, the last one returned is used.
                            foreach (Microsoft.Exchange.WebServices.Data.Folder tmpFolder in foundFolderList)
                            {
                                // The comparison is ordinal and case-sensitive: an existing
                                // "inbox" does not match a segment named "Inbox", so a new folder
                                // is created.
                                if (tmpFolder.DisplayName == folderName)
                                {
                                    isFolderExist = true;
                                    currentFolder = tmpFolder;
                                }
                            }

                            // folder not exist
                            if (!isFolderExist)
                            {
                                // new folder
                                if (folderClass == "")
                                {
                                    if (folderName == "Outbox")
                                        folderClass = "IPF.Note";
                                    else if (folderName == "Inbox")
                                        folderClass = "IPF.Note";
                                    else if (folderName == "Calendar")
                                        folderClass = "IPF.Appointment";
                                    else if (folderName == "Contacts")
                                        folderClass = "IPF.Contact";
                                    else if (folderName == "Draft")
                                        folderClass = "IPF.Note";
                                    else if (folderName == "Journal")
                                        folderClass = "IPF.Journal";
                                    else if (folderName == "Notes")
                                        folderClass = "IPF.Note";
                                    else if (folderName == "Sent Items")
                                        folderClass = "IPF.Note";
                                    else if (folderName == "Tasks")
                                        folderClass = "IPF.Task";
                                    else folderClass = "IPF.Note";
                                }

                                Microsoft.Exchange.WebServices.Data.Folder newFolder = new Microsoft.Exchange.WebServices.Data.Folder(service);
                                newFolder.DisplayName = folderName;
                                newFolder.FolderClass = folderClass;
                                // Saved under the current parent, then used as the parent of the
                                // next segment.
                                newFolder.Save(currentFolder.Id);

                                currentFolder = newFolder;
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }

                return currentFolder;
            }
            catch (Exception)
            {
                // Only a failure to bind the root reaches this point, because segment errors are
                // swallowed above.
                throw;
            }
        }




        /// <summary>
        /// Falls back to the Inbox if CreateFolderEXCH throws.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder GetSelectedFolderDatastoreEXCH(string folderPath, string folderClass)
        {
            try
            {
                return CreateFolderEXCH(folderPath, folderClass);
            }
            catch (Exception)
            {
                // This bind can throw as well; that exception reaches LoadData's outer catch and
                // ends the run.
                return Microsoft.Exchange.WebServices.Data.Folder.Bind(service, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Inbox);
            }
        }

        /// <summary>
        /// Uploads one file into the folder held in fStore. It does nothing when fStore is null;
        /// an upload error reaches the caller, so the message is not counted as saved.
        /// </summary>
        private void CreateEMLEXCH(string strSourceFile)
        {
            try
            {

                if (fStore != null)
                {
                    try
                    {

                        CreateItemInExchange(fStore.Id, strSourceFile);


                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch
            {
                throw;
            }
        }




        /// <summary>
        /// Creates one message on the server from a MIME file and saves it into the given folder.
        /// Read or save errors reach the caller.
        /// </summary>
        private void CreateItemInExchange(Microsoft.Exchange.WebServices.Data.FolderId fCurrentIdEXCH, string strSourceFile)
        {
            try
            {
                // Built on the static service, so it goes to whichever account connect last
                // created.
                Microsoft.Exchange.WebServices.Data.EmailMessage message = new Microsoft.Exchange.WebServices.Data.EmailMessage(service);

                // The whole file is read into memory; a read error propagates to the caller.
                byte[] binaryContent = System.IO.File.ReadAllBytes(strSourceFile);

                // The raw bytes become the item's MIME content, and the server takes the headers,
                // body and attachments from them.
                message.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent("UTF-8", binaryContent);


                // The definition is rebuilt on each call, and the property with tag 3591 is set to
                // the integer 1 before the save.
                Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition PidTagMessageFlags = new Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition(3591, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                message.SetExtendedProperty(PidTagMessageFlags, 1);
                try
                {


                    // A message that fails to save is not counted by the caller.
                    message.Save(fCurrentIdEXCH);
                }
                catch (Exception)
                {
                    throw;

                }
                message = null;
            }
            catch (Exception)
            {
                throw;
            }

        }
        #endregion




        #endregion "Save To PST"

        #region "User Defined Functions"

        /// <summary>
        /// StreamReader defaults to UTF-8 and switches encoding when the data starts with a
        /// byte-order mark.
        /// </summary>
        private static string readContent(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (StreamReader sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing file or creates a new one. Any failure, including
        /// a null array, is written to the console and returns false.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                System.IO.FileStream fileStream = new System.IO.FileStream(_FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fileStream.Write(_ByteArray, 0, _ByteArray.Length);
                fileStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return false;
        }

        string CreateNewMailClass(string strFileName, string senderMailId,
            string email_body, string email_body_type, string strPath, string strReplyTo, string strTo, string strCC,
              string strBCC, string myDate, string subject, string strCOMMA, string strSENDER, string strATTACH)
        {
            string from = "";
            try
            {
                Mime mimeMessage = new Mime();
                MimeEntity me = mimeMessage.MainEntity;
                //Specifies the message's recipients
                me.To = new AddressList();
                // A null strTo throws here, and the outer catch then skips the whole build, so no
                // file is written.
                strTo.Trim();


                if (strTo != "")
                {
                    try
                    {
                        // strCOMMA and strSENDER are regular-expression patterns, so
                        // metacharacters in them act as regex syntax.
                        string[] arr = System.Text.RegularExpressions.Regex.Split(strTo, strCOMMA);

                        foreach (string s in arr)
                        {
                            if (s != "")
                            {
                                string[] arr1 = System.Text.RegularExpressions.Regex.Split(s, strSENDER);
                                int len = 0;
                                string Email = "";
                                string EmailName = "";
                                len = arr1.Length;
                                // An entry with no sender delimiter is used whole as the address.
                                if (len == 1)
                                {
                                    me.To.Add(new MailboxAddress(s));

                                }
                                else
                                {
                                    if (len > 1)
                                    {
                                        Email = arr1[0];
                                        EmailName = arr1[1];
                                        // Removes the closing angle bracket left over from a
                                        // "<Name>" part; an entry with more than two pieces uses
                                        // only the first two.
                                        EmailName = EmailName.Replace(">", "");
                                    }
                                    // When the address and the name are the same text, only the
                                    // address is stored.
                                    if (Email == EmailName)
                                    {
                                        me.To.Add(new MailboxAddress(Email));
                                    }
                                    else
                                    {
                                        me.To.Add(new MailboxAddress(Email, EmailName));
                                    }


                                }
                            }
                        }

                    }
                    catch
                    {

                    }
                }
                //Specifies the message's sender
                if (strReplyTo != "")
                {
                    try
                    {
                        // From is filled only when strReplyTo is non-empty; otherwise the message
                        // has no From list.
                        me.From = new AddressList();
                        strReplyTo.Trim();
                        string[] arr = System.Text.RegularExpressions.Regex.Split(strReplyTo, strCOMMA);

                        foreach (string s in arr)
                        {
                            if (s != "")
                            {
                                string[] arr1 = System.Text.RegularExpressions.Regex.Split(s, strSENDER);
                                int len = 0;

                                len = arr1.Length;
                                if (len == 1)
                                {
                                    me.From.Add(new MailboxAddress(s));
                                }
                                else
                                {
                                    string Email = "";
                                    string EmailName = "";
                                    if (len > 1)
                                    {
                                        Email = arr1[0];
                                        EmailName = arr1[1];
                                        EmailName = EmailName.Replace(">", "");
                                    }
                                    if (Email == EmailName)
                                    {
                                        me.From.Add(new MailboxAddress(Email));
                                    }
                                    else
                                    {
                                        me.From.Add(new MailboxAddress(Email, EmailName));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }



                //Specifies the carbon copy (CC) recipients
                if (strCC != "")
                {
                    try
                    {
                        me.Cc = new AddressList();
                        strCC.Trim();
                        string[] arr = System.Text.RegularExpressions.Regex.Split(strCC, strCOMMA);
                        int len = 0;
                        foreach (string s in arr)
                        {
                            if (s != "")
                            {
                                string[] arr1 = System.Text.RegularExpressions.Regex.Split(s, strSENDER);

                                len = arr1.Length;
                                if (len == 1)
                                {
                                    me.Cc.Add(new MailboxAddress(s));
                                }
                                else
                                {
                                    string Email = "";
                                    string EmailName = "";
                                    if (len > 1)
                                    {
                                        Email = arr1[0];
                                        EmailName = arr1[1];
                                        EmailName = EmailName.Replace(">", "");
                                    }
                                    if (Email == EmailName)
                                    {
                                        me.Cc.Add(new MailboxAddress(Email));
                                    }
                                    else
                                    {

                                        me.Cc.Add(new MailboxAddress(Email, EmailName));
                                    }
                                }
                            }
                        }

                    }
                    catch
                    {

                    }
                }

                //Specifies the blind carbon copy (BCC) recipients
                if (strBCC != "")
                {
                    try
                    {
                        me.Bcc = new AddressList();
                        strBCC.Trim();
                        string[] arr = System.Text.RegularExpressions.Regex.Split(strBCC, strCOMMA);

                        foreach (string s in arr)
                        {
                            if (s != "")
                            {
                                string[] arr1 = System.Text.RegularExpressions.Regex.Split(s, strSENDER);
                                int len = 0;

                                len = arr1.Length;
                                if (len == 1)
                                {
                                    me.Bcc.Add(new MailboxAddress(s));
                                }
                                else
                                {
                                    string Email = "";
                                    string EmailName = "";
                                    if (len > 1)
                                    {
                                        Email = arr1[0];
                                        EmailName = arr1[1];
                                        EmailName = EmailName.Replace(">", "");
                                    }
                                    if (Email == EmailName)
                                    {
                                        me.Bcc.Add(new MailboxAddress(Email));
                                    }
                                    else
                                    {
                                        me.Bcc.Add(new MailboxAddress(Email, EmailName));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                if (myDate != null && myDate != "")
                {
                    // An unparsable date leaves the Date header unset.
                    try { me.Date = DateTime.Parse(myDate); }
                    catch { }
                }

                if (subject != null)
                {
                    me.Subject = subject;
                }


                try
                {

                    //Specifies the message's content and MIME encoding
                    me.ContentType = MediaType_enum.Multipart_mixed;
                    if (strPath != "")
                    {
                        // Each non-empty piece is a file path that is attached as a Base64 octet
                        // stream under its file name. A failing attachment stops the remaining
                        // attachments, but the body part is still added, because it has its own
                        // try.
                        string[] str1 = System.Text.RegularExpressions.Regex.Split(strPath, strATTACH);
                        foreach (string s in str1)
                        {
                            if (s != "")
                            {
                                from = Path.GetFileName(s);

                                MimeEntity child0 = me.ChildEntities.Add();
                                child0.ContentType = MediaType_enum.Application_octet_stream;
                                child0.ContentDisposition = ContentDisposition_enum.Attachment;
                                child0.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                child0.ContentDisposition_FileName = from;
                                child0.DataFromFile(s);
                            }
                        }
                    }

                }
                catch
                {

                }

                try
                {
                    // The body part is added after the attachments, so it is the last child. If
                    // the body type is neither value, an empty child part is still added.
                    MimeEntity child = me.ChildEntities.Add();
                    if (email_body_type == "Plain_Text")
                    {
                        child.ContentType = MediaType_enum.Text_plain;
                        child.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        child.ContentDisposition = ContentDisposition_enum.Inline;
                        child.DataText = email_body;
                    }
                    else if (email_body_type == "HTML_Text")
                    {
                        child.ContentType = MediaType_enum.Text_html;
                        child.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        child.ContentDisposition = ContentDisposition_enum.Inline;
                        child.DataText = email_body;

                    }

                }
                catch
                {

                }

                mimeMessage.ToFile(strFileName);
            }
            catch
            {

            }

            return strFileName;
        }

        /// <summary>
        /// Decodes as UTF-8 unless a byte-order mark names another encoding, reads one character at
        /// a time, and leaves out every U+0000 character.
        /// </summary>
        private static string ReadTextWithoutNulls(string filePath)
        {
            System.IO.StreamReader reader;
            string text = "";
            char ch;
            int count = 0;
            reader = new System.IO.StreamReader(filePath, System.Text.Encoding.UTF8, true);
            do
            {
                ch = (char)reader.Read();
                if (Convert.ToInt32(ch) != 0)
                {
                    text = text + ch;
                }
                count++;
            } while (!reader.EndOfStream);
            reader.Close();
            reader.Dispose();
            return text;
        }

        /// <summary>
        /// Strips HTML to plain text in a fixed order. Whitespace is collapsed first, so the later
        /// "." patterns can span what were separate lines. Head, script and style blocks are
        /// removed, row and block tags become line breaks or tabs, and every remaining tag is
        /// deleted. A null source throws at the first Replace.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            var result = source;

            // Remove HTML Development formatting
            // Replace line breaks with space
            // because browsers inserts space
            result = result.Replace("\r", " ");
            // Replace line breaks with space
            // because browsers inserts space
            result = result.Replace("\n", " ");
            // Remove step-formatting
            result = result.Replace("\t", string.Empty);
            // Remove repeating spaces because browsers ignore them
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"( )+", " ");



            // Remove the header (prepare first by clearing attributes)
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*head([^>])*>", "<head>",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Opening and closing tags are normalised first, so the removal below matches tags
            // that carried attributes or spaces.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"(<( )*(/)( )*head( )*>)", "</head>",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The match is greedy, so everything from the first "<head>" to the last "</head>"
            // goes.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"(<head>).*(</head>)", string.Empty,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // remove all scripts (prepare first by clearing attributes)
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*script([^>])*>", "<script>",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"(<( )*(/)( )*script( )*>)", "</script>",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The match is lazy, so each script block is removed separately and text between two
            // blocks survives.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"(<script>).*?(</script>)", string.Empty,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // remove all styles (prepare first by clearing attributes)
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*style([^>])*>", "<style>",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"(<( )*(/)( )*style( )*>)", "</style>",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"(<style>).*?(</style>)", string.Empty,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // insert tabs in spaces of <td> tags
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*td([^>])*>", "\t",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // insert space in text
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*br( )*>", "<br>",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"(<br>)", System.Environment.NewLine,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // A list item becomes a new line starting with " .".
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*li( )*>", System.Environment.NewLine + " .",
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);


            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*div([^>])*>", System.Environment.NewLine,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*tr([^>])*>", System.Environment.NewLine,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The pattern matches any tag whose name starts with "p", such as "<pre>", and turns
            // it into a line break.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<( )*p([^>])*>", System.Environment.NewLine,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);


            // Remove placing-tags
            result = System.Text.RegularExpressions.Regex.Replace(result,
                     @"<[^>]*>", string.Empty,
                     System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Each pass replaces runs of the current length and then lengthens the patterns by
            // one. Example: three CRLF pairs become two in the first pass, because only one
            // non-overlapping four-character match fits, and no later pattern is short enough to
            // match again. Runs of fewer than five tabs are left alone.
            string breaks = "\r\n\r\n";
            string tabs = "\t\t\t\t\t";
            for (int index = 0; index < result.Length; index++)
            {
                result = result.Replace(breaks, System.Environment.NewLine);
                result = result.Replace(tabs, "\t");

                breaks = breaks + "\r\n";
                tabs = tabs + "\t";
            }
            return result;
        }

        // Remove all special characters from a string
        public string RemoveSpecialCharacters(string str)
        {
            // Keeps only ASCII letters, digits, underscore and dot: "My File (1).eml" becomes
            // "MyFile1.eml".
            return System.Text.RegularExpressions.Regex.Replace(str, "[^a-zA-Z0-9_.]+", "", System.Text.RegularExpressions.RegexOptions.Compiled);
        }
        string decodeheader(string input)
        {
            byte[] binarydata;
            // Input that is not valid Base64 throws FormatException to the caller.
            binarydata = Convert.FromBase64String(input);
            return System.Text.Encoding.UTF8.GetString(binarydata);
        }

        /// <summary>
        /// Null gives an empty string. Anything else must be an object array with a non-null first
        /// element, or the cast, index or ToString throws.
        /// </summary>
        private static string FirstItemToString(object MyStr)
        {
            if (MyStr == null)
            {
                return "";
            }
            else
            {
                return ((object[])MyStr)[0].ToString();

            }
        }
        #endregion "User Defined Functions"

        #region To Node From Path 
        /// <summary>
        /// Depth-first, pre-order search that returns the first node whose FullPath matches
        /// exactly, or null when none does.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode found = null;
            foreach (TreeNode tn in nodes)
            {
                if (tn.FullPath == path) { return tn; }
                if (tn.Nodes.Count > 0) { found = GetNodeFromPath(tn.Nodes, path); }
                if (found != null) { return found; }
            }
            return null;
        }
        #endregion To Node From Path 

        #region "Events Section"

        /// <summary>
        /// Asks for confirmation and then closes the form; before closing it suspends the startup
        /// thread if that thread is running. Any exception from inspecting or suspending the thread
        /// is swallowed, so Close still runs.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult resInfo = MessageBox.Show("Are you sure want to exit?", "Confirmation", MessageBoxButtons.YesNo);

            if (resInfo == DialogResult.Yes)
            {
                iCancel = 1;
                try
                {
                    if (thrStartup.ThreadState.ToString() == System.Threading.ThreadState.Running.ToString() && thrStartup != null)
                    {
                        thrStartup.Suspend();
                        thStartup = null;
                    }
                }
                catch
                {
                }

                // Closing raises FormClosing, which repeats the thread check.
                this.Close();
            }

        }

        /// <summary>
        /// Never cancels the close; any error from the thread check is ignored.
        /// </summary>
        private void ExportOffice365_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (thrStartup.ThreadState.ToString() == System.Threading.ThreadState.Running.ToString() && thrStartup != null)
                {
                    thrStartup.Suspend();
                    thStartup = null;

                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Selects the server option from SERVER and appends SoftwareAs to the destination label,
        /// for example "Destination Mail To X".
        /// </summary>
        private void ExportOffice365_Load(object sender, EventArgs e)
        {
            if (SERVER == "2") // Exchange 
            {
                rdbEXCHANGE.Checked = true;
            }
            else // Office365 
            {
                rdbOFFICE365.Checked = true;
            }

            label1.Text = label1.Text + " To " + SoftwareAs;
        }

        #region Generic Connection Class and Helper Method

        private bool ValidateEmailAddress(string emailAddress)
        {
            try
            {
                System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(emailAddress);
                return address.Address == emailAddress;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the credentials in the fields startProcess reads, resets the connection flag, and
        /// runs the attempt on a new thread. The loop pumps UI messages every 100 ms until the
        /// thread ends, so the window keeps repainting while the call waits. It returns only after
        /// isConnFlag holds the result.
        /// </summary>
        private void connectExchange(string sMailId, string sPassword, string exchangeVer, string Url)
        {
            exchnageUN = sMailId;
            exchnagePWD = sPassword;
            strTestExchangeVersion = exchangeVer;
            exchangeUserWDN = Url;
            isConnFlag = false;
            strFocusColumn = "";

            System.Threading.Thread thrStartup = new System.Threading.Thread(startProcess);
            thrStartup.Start();
            while (thrStartup.IsAlive)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }

        }


        private void startProcess()
        {

            try
            {
                // Cleared first, so when connect creates no service for SERVER, the shared service
                // stays null.
                service = null;
                isConnFlag = connect(exchnageUN, exchnagePWD, exchangeUserWDN);
            }
            catch { }



        }

        /// <summary>
        /// Builds the service for SERVER and proves the credentials with one FindFolders call on
        /// the message folder root. A failed probe returns false without a message. Other errors,
        /// such as a host that cannot form a Uri, show their message and return false.
        /// </summary>
        private bool connect(string sMailId, string sPassword, string Url)
        {
            isConnFlag = false;
            try
            {
                if (SERVER == "1")
                {

                    // Uses the library's default server version and a fixed endpoint; the version
                    // and URL arguments are not used here.
                    service = new ExchangeService();
                    service.Credentials = new WebCredentials(sMailId, sPassword);
                    service.Url = new Uri("https://outlook.office365.com/ews/exchange.asmx");

                    try
                    {
                        var folderView = new FolderView(int.MaxValue);
                        // The credentials are checked only by this request; constructing the
                        // service contacts nothing.
                        service.FindFolders(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, folderView);


                        isConnFlag = true;
                    }
                    catch (Exception)
                    {
                        isConnFlag = false;


                    }
                }
                if (SERVER == "2")
                {
                    // Maps the version text to an enum value; see getExchangeVersion for the
                    // fallback.
                    ExchangeVersion _version = getExchangeVersion(strTestExchangeVersion);

                    service = new ExchangeService(_version);
                    service.UseDefaultCredentials = false;
                    service.Credentials = new WebCredentials(sMailId, sPassword); // Email Address and Password of Outlook Account
                    // The text typed as the host is placed between the https scheme and the fixed
                    // EWS path.
                    service.Url = new Uri("https://" + Url + "/ews/exchange.asmx"); // EWS URL

                    try
                    {
                        var folderView = new FolderView(int.MaxValue);
                        service.FindFolders(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot, folderView);

                        isConnFlag = true;
                    }
                    catch (Exception)
                    {
                        isConnFlag = false;


                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

                isConnFlag = false;
            }
            return isConnFlag;
        }

        /// <summary>
        /// Maps each combo box entry to the enum value of the same name. Any other text, including
        /// an empty string, gives Exchange2010_SP1 rather than the initial Exchange2007_SP1.
        /// </summary>
        private static ExchangeVersion getExchangeVersion(string ver)
        {
            ExchangeVersion version = ExchangeVersion.Exchange2007_SP1;
            if (ver == "Exchange2007_SP1")
            {
                version = ExchangeVersion.Exchange2007_SP1;
            }
            else if (ver == "Exchange2010")
            {
                version = ExchangeVersion.Exchange2010;
            }
            else if (ver == "Exchange2010_SP1")
            {
                version = ExchangeVersion.Exchange2010_SP1;
            }
            else if (ver == "Exchange2010_SP2")
            {
                version = ExchangeVersion.Exchange2010_SP2;
            }
            else if (ver == "Exchange2013")
            {
                version = ExchangeVersion.Exchange2013;
            }
            else if (ver == "Exchange2013_SP1")
            {
                version = ExchangeVersion.Exchange2013_SP1;
            }
            else
            {
                version = ExchangeVersion.Exchange2010_SP1;
            }
            return version;
        }






        #endregion Generic Connection Class and Helper Method

        /// <summary>
        /// The selected option decides which fields are validated. The Office 365 path also checks
        /// the address format, whereas the Exchange path requires the URL and version but not a
        /// well-formed address. connect, however, picks the endpoint from SERVER. After a
        /// successful connect the account box is disabled and LoadData starts on a background
        /// worker.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (rdbOFFICE365.Checked)
            {
                if (string.IsNullOrEmpty(txtEmailId.Text))
                {
                    MessageBox.Show("Please enter Email Address", ProductInfo.pd_title);
                    txtEmailId.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter Password", ProductInfo.pd_title);
                    txtPassword.Focus();
                    return;
                }
                if (!ValidateEmailAddress(txtEmailId.Text))
                {
                    MessageBox.Show("Please Enter Valid Email Address", ProductInfo.pd_title);
                    txtEmailId.Focus();
                    return;
                }
                lblconnsuccess.Visible = true;
                // The version text is passed along but has no effect on the Office 365 path in
                // connect.
                connectExchange(txtEmailId.Text, txtPassword.Text, cmbVersion.Text, "");

                if (isConnFlag)
                {
                    lblconnsuccess.Text = "Connected!";
                    // Disabling the box stops the credentials from changing while the export runs
                    // against the shared service.
                    groupBox1.Enabled = false;

                    try
                    {
                        System.ComponentModel.BackgroundWorker mainThread;

                        // DoWork runs on a thread-pool thread, and LoadData swallows its own
                        // errors, so the worker reports no failure here.
                        mainThread = new System.ComponentModel.BackgroundWorker();
                        mainThread.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
                        mainThread.RunWorkerAsync();

                    }
                    catch
                    {

                    }



                }
                else
                {
                    lblconnsuccess.Text = "Not Connected";
                    MessageBox.Show("Can Not Connect Office 365 Account : " + strFocusColumn, ProductInfo.pd_title);
                }

            }
            else
            {
                // The checks run in the order URL, version, email, password, and the first missing
                // field receives focus.
                if (string.IsNullOrEmpty(txtUrl.Text))
                {
                    MessageBox.Show(this, "Please enter Exchange URL", "Inform", MessageBoxButtons.OK);
                    txtUrl.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(cmbVersion.Text))
                {
                    MessageBox.Show("Please enter Exchange Version", ProductInfo.pd_title);
                    cmbVersion.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtEmailId.Text))
                {
                    MessageBox.Show("Please enter Email Address", ProductInfo.pd_title);
                    txtEmailId.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter Password", ProductInfo.pd_title);
                    txtPassword.Focus();
                    return;
                }

                // Blocks, while still pumping messages, until the connection attempt finishes, so
                // isConnFlag is final when it is read below.
                connectExchange(txtEmailId.Text, txtPassword.Text, cmbVersion.Text, txtUrl.Text);

                if (isConnFlag)
                {
                    lblconnsuccess.Text = "Connected";
                    groupBox1.Enabled = false;



                    try
                    {
                        System.ComponentModel.BackgroundWorker mainThread;

                        mainThread = new System.ComponentModel.BackgroundWorker();
                        mainThread.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
                        mainThread.RunWorkerAsync();


                    }
                    catch
                    {

                    }

                }
                else
                {

                    MessageBox.Show("Can Not Connect On-Premise Exchange Account : " + strFocusColumn, ProductInfo.pd_title);
                }

            }
        }

        #endregion "Events Section"
    }
}
