/*
 * Loads a chosen mailbox directory into a checkable tree, parses the messages of the selected node
 * into a virtual list, and previews one message's headers, attachments and body. Browsing opens a
 * dialog, and its close handler starts a worker that runs LoadTree_DoWork, LoadMailBox, BuildTree,
 * AddFolderNodes and PopulateFolderTreeView, recording each created node in folderList. Selecting
 * a node looks up its folderList entry, and LoadFolderMessages fills mailList and
 * messageHeaderList in step, storing each position in header.no so ShowMessage can index both
 * lists. Worker threads reach controls only through Invoke. On form load, IsLicensed fills pd and
 * lc from registry and downloaded XML, and that result sets the window title and softWareAs.
 */
namespace ElnoTra
{
    using BrightIdeasSoftware;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml.Linq;

    public partial class ElnoTra : Form
    {

        /// <summary>
        /// Static display name, overwritten with pd.pd_title whenever the license state is
        /// refreshed; its initial value shows only until then.
        /// </summary>
        public static string PdName = "Mbox to Office365 Converter";

        #region variables

        /// <summary>
        /// Root directory returned by the browse dialog. It becomes the text of the tree's root
        /// node, so a descendant's TreeNode.FullPath (node texts joined by the default backslash
        /// separator) is a real file-system path, which LoadFolderMessages relies on.
        /// </summary>
        private string mailBoxPath = "";
        /// <summary>
        /// Raw value of the registry entry named "hey", filled by IsLicensed before being
        /// decrypted.
        /// </summary>
        private string encryptedLicense = "";

        /// <summary>
        /// mailList and messageHeaderList are parallel: entry i of each describes the same message,
        /// and that header's no field equals i. ShowMessage indexes both lists by no, so an item
        /// must never be added to one list without the other.
        /// </summary>
        List<Mime> mailList = new List<Mime>();
        List<clsMessageHeader> messageHeaderList = new List<clsMessageHeader>();

        /// <summary>
        /// One entry per tree node created while loading, pairing the TreeNode with a type
        /// ("folder", ".mbox", or unset for the starting node). AfterSelect finds entries by node
        /// reference, and the export forms receive this same list.
        /// </summary>
        List<clsFolderList> folderList = new List<clsFolderList>();

        public List<ExMailHeaderClass> tempMessageHeaderList = new List<ExMailHeaderClass>();
        /// <summary>
        /// Written on the UI thread by AfterSelect and read by the loading worker in
        /// LoadMessages_DoWork; null means the clicked node has no folderList entry.
        /// </summary>
        clsFolderList selectedFolder = null;

        /// <summary>
        /// A new worker is created for every completed browse, so a stored reference only points at
        /// the most recent load.
        /// </summary>
        private System.ComponentModel.BackgroundWorker treeLoadingWorker;

        #endregion


        #region license variable

        /// <summary>
        /// Either "Limited Version" or "Full Version", set by the license check and passed on to
        /// the export and activation dialogs.
        /// </summary>
        string softWareAs = "Limited Version";
        /// <summary>
        /// File name appended to the download URI when no product data is cached in the registry.
        /// </summary>
        string productDataFile = "MboxtoOffice365.xml";
        /// <summary>
        /// Key under HKEY_CURRENT_USER that holds the "hey" (license) and "tik" (product XML)
        /// values. Whether this key exists decides which branch IsLicensed takes.
        /// </summary>
        string registryPath = @"Software\Priretra Soft\Mbox to Office365 Converter";

        /// <summary>
        /// lc receives the parsed license fields and pd the product fields. Both are fields, so
        /// values from an earlier parse stay in place when a later parse fails partway.
        /// </summary>
        Lisense lc = new Lisense();
        Product pd = new Product();
        //for export
        public string EDBTempPath = "";

        #endregion

        /// <summary>
        /// Both lists are set to 32-bit colour and 16x16 images in MainForm_Load, then handed to
        /// IconListManager and to the attachments list, so their icons stay in step.
        /// </summary>
        private ImageList smallImages = new ImageList();
        private ImageList largeImages = new ImageList();
        private IconListManager iconListManager;

        /// <summary>
        /// InitializeComponent must run first because every control field is created there. The
        /// protocol setting applies to the whole process, including the product-data download in
        /// IsLicensed. Any exception from the networking setup is swallowed so the form still
        /// opens.
        /// </summary>
        public ElnoTra()
        {
            InitializeComponent();
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                Run();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Subscribes to the process-wide certificate callback. It uses += so each call adds one
        /// more handler, and the handler governs every HTTPS request made through
        /// ServicePointManager, not just this form's.
        /// </summary>
        public void Run()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
        }
        /// <summary>
        /// Accepts a server certificate only when the platform reported no policy errors. A
        /// rejected certificate makes the request throw, and in IsLicensed that exception is
        /// swallowed and the product data becomes "Data Not Available".
        /// </summary>
        public static bool ValidateServerCertificate(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// ImageKey is the column's fallback image key, and ImageGetter replaces it per row. Keys
        /// "1" and "6" are the names given to entries 2 and 6 of messageImageList in the designer
        /// code, so renaming those keys there breaks both columns.
        /// </summary>
        private void SetColumnImageGetters()
        {
            attachmentColumn.ImageKey = "1";
            iconColumn.ImageKey = "6";
            attachmentColumn.ImageGetter = new ImageGetterDelegate(GetAttachmentImage);
            iconColumn.ImageGetter = new ImageGetterDelegate(GetMessageImage);
        }
        /// <summary>
        /// Shows the image keyed "1" for any header whose szATTSTAT is not empty
        /// (LoadFolderMessages sets "Yes" when a named attachment exists). A null row or a row that
        /// is not a clsMessageHeader yields -1, which the list treats as no image.
        /// </summary>
        private Object GetAttachmentImage(Object e)
        {
            try
            {
                if (e == null)
                    return -1;
                else
                {
                    clsMessageHeader node = (clsMessageHeader)e;
                    if (node.szATTSTAT != "")
                        return "1";
                    else
                        return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the same key "6" for every clsMessageHeader row. The cast is kept so that a row
        /// of any other type throws and falls through to the -1 result.
        /// </summary>
        private Object GetMessageImage(Object e)
        {
            try
            {
                if (e == null)
                    return -1;
                else
                {
                    clsMessageHeader node = (clsMessageHeader)e;
                    return "6";
                }
            }
            catch
            {
                return -1;
            }
        }

        #region Function License
        /// <summary>
        /// Fires a worker with no completion handler; all of its effects come from the marshalled
        /// call inside CheckLicense_DoWork.
        /// </summary>
        private void CheckLicenseAsync()
        {
            var backgroundworker = new System.ComponentModel.BackgroundWorker();
            backgroundworker.DoWork += new DoWorkEventHandler(CheckLicense_DoWork);
            backgroundworker.RunWorkerAsync();
        }
        /// <summary>
        /// On the worker thread InvokeRequired is true, so the method only marshals
        /// UpdateLicenseState to the UI thread and returns. The code below it runs only if the
        /// method is called directly on the UI thread. Either way, IsLicensed and its registry and
        /// network work run on the UI thread.
        /// </summary>
        private void CheckLicense_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateLicenseState));
                return;
            }

            if (IsLicensed() == true)
            {
                try
                {
                    softWareAs = "Full Version";
                    PdName = pd.pd_title;
                    // Example: with pd_title "Converter" and pd_version "2.1" the title becomes
                    // "Converter v2.1"; the limited branch gives "Converter (Limited Version)
                    // v2.1".
                    this.Text = PdName + " v" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    // An empty pd (for example after a failed download) shows here only if
                    // building the title throws; string concatenation with null fields does not
                    // throw.
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
            else
            {
                try
                {
                    softWareAs = "Limited Version";
                    PdName = pd.pd_title;
                    this.Text = PdName + " (Limited Version) v" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread by way of Invoke. It chooses between the full and limited title
        /// and softWareAs value from IsLicensed, with the same two title formats as
        /// CheckLicense_DoWork.
        /// </summary>
        private void UpdateLicenseState()
        {
            if (IsLicensed() == true)
            {
                try
                {
                    PdName = pd.pd_title;
                    softWareAs = "Full Version";
                    this.Text = PdName + " v" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
            else
            {
                try
                {
                    softWareAs = "Limited Version";
                    PdName = pd.pd_title;
                    this.Text = PdName + " (Limited Version) v" + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
        }
        /// <summary>
        /// Expects base64 text whose first four bytes hold the uncompressed length as an Int32 in
        /// machine byte order (little-endian on Windows), followed by a gzip stream. The inflated
        /// bytes are decoded as UTF-8.
        /// </summary>
        private String DecompressText(String text)
        {
            Byte[] compressedData = Convert.FromBase64String(text);
            using (MemoryStream ms = new MemoryStream())
            {
                // The length prefix sizes the output buffer. Example: 108 decoded bytes give a
                // 4-byte prefix and 104 bytes of gzip data copied into the stream below.
                int msgLength = BitConverter.ToInt32(compressedData, 0);
                ms.Write(compressedData, 4, compressedData.Length - 4);

                var buffer = new byte[msgLength];

                // The copy leaves the stream positioned at its end, so it must be rewound before
                // GZipStream can read the compressed bytes.
                ms.Position = 0;
                using (var zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    // Makes a single Read call into a buffer of exactly the announced length.
                    zip.Read(buffer, 0, buffer.Length);
                }
                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Reverses AES encryption whose key and IV come from a passphrase through PBKDF2
        /// (Rfc2898DeriveBytes). Its output is itself base64 text, which callers then pass to
        /// DecompressText. Any input that is not valid base64, or bytes that do not decrypt with
        /// valid padding, raise an exception that callers catch.
        /// </summary>
        private static string DecryptText(String EncryptedText)
        {
            String EncryptionKey = "abc123";
            // Turns spaces back into plus signs, so base64 whose '+' characters became spaces (as
            // happens with form or URL decoding) still parses.
            EncryptedText = EncryptedText.Replace(" ", "+");

            byte[] cipherBytes = Convert.FromBase64String(EncryptedText);
            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                // Key and IV come from one continuous derivation stream: the first 32 bytes form
                // the key and the next 16 form the IV. Requesting them in the other order would
                // produce different values.
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    // In write mode the CryptoStream decrypts whatever is written to it and passes
                    // the plaintext into ms. Close flushes the final block and removes its
                    // padding; reading ms before that would lose the last block.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        cs.Close();
                    }
                    // The plaintext is read as UTF-16LE (Encoding.Unicode), so it must have been
                    // encrypted from UTF-16 text.
                    EncryptedText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return EncryptedText;
        }

        /// <summary>
        /// Returns true only when a stored license decrypts, parses and has STATUS "enable". If the
        /// registry key is missing, it downloads product data, and saving that data creates the
        /// key, so the next call takes the other branch. Both branches also fill pd from the
        /// product XML as a side effect.
        /// </summary>
        private bool IsLicensed()
        {
            String licenseXml = "", productXml = "";

            var regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath);
            if (regkey == null)
            {
                // productXml is always empty at this point, so this path always attempts the
                // download.
                if (productXml == "")
                {
                    var uri = "https://www.vendor.example/softwarexmldata/" + productDataFile;
                    Byte[] data = null;
                    try
                    {
                        using (WebClient wc = new WebClient())
                            data = wc.DownloadData(uri);
                    }
                    catch
                    {

                    }

                    // The downloaded bytes are decoded with the windows-1257 code page. On a
                    // failed download the placeholder text is stored instead. It is not XML, so
                    // parsing fails silently, and because "tik" is then non-empty, later runs read
                    // that placeholder instead of downloading again.
                    if (data != null)
                        productXml = Encoding.GetEncoding("windows-1257").GetString(data);
                    else
                        productXml = "Data Not Available";

                    SaveProductData(productXml);

                }

                if (productXml != "")
                {
                    try
                    {
                        // Elements("Setup") searches the document's top level, so the root element
                        // itself must be named Setup. A missing child element makes .Value throw,
                        // and the catch leaves pd holding only the fields assigned before it.
                        XDocument xDoc = XDocument.Parse(productXml);
                        if (xDoc != null)
                        {
                            foreach (var info in xDoc.Elements("Setup"))
                            {
                                pd.pd_title = info.Element("Product_Name").Value.ToString();
                                pd.pd_version = info.Element("Product_Version").Value.ToString();
                                pd.pd_buyurl = info.Element("Product_Buynow_URL").Value.ToString();
                                pd.pd_sales = info.Element("Sales_Email").Value.ToString();
                                pd.pd_support = info.Element("Support_Email").Value.ToString();
                                pd.pd_helpurl = info.Element("Product_HelpDoc_URL").Value.ToString();
                                pd.pd_support_url = info.Element("Product_Support_URL").Value.ToString();
                                pd.pd_about_url = info.Element("Product_AboutUS_URL").Value.ToString();
                                pd.pd_contact_url = info.Element("Product_Contact_URL").Value.ToString();
                                pd.pd_demo_url = info.Element("Product_Demo_URL").Value.ToString();
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Without the registry key there can be no stored license, so this path never
                // reports a licensed state.
                return false;
            }
            else
            {
                // Of all the value names under the key, only "hey" (encrypted license) and "tik"
                // (cached product XML) are read; any others are ignored.
                string[] keyNames = regkey.GetValueNames();
                object val;
                foreach (String key in keyNames)
                {
                    val = regkey.GetValue(key);
                    if (key == "hey")
                        encryptedLicense = val.ToString();
                    if (key == "tik")
                        productXml = val.ToString();
                }
                // licenseXml is set to the raw value before decoding. If decryption or
                // decompression throws, it keeps the still-encoded text, which then fails XML
                // parsing below and leaves lc unchanged.
                try
                {
                    licenseXml = encryptedLicense;
                    licenseXml = DecompressText(DecryptText(licenseXml));
                }
                catch
                {
                }
                // Same fetch-and-cache as the keyless branch, but only when "tik" was absent or
                // empty.
                if (productXml == "")
                {
                    var uri = "https://www.vendor.example/softwarexmldata/" + productDataFile;
                    Byte[] data = null;
                    try
                    {
                        using (WebClient wc = new WebClient())
                            data = wc.DownloadData(uri);
                    }
                    catch
                    {

                    }

                    if (data != null)
                        productXml = Encoding.GetEncoding("windows-1257").GetString(data);
                    else
                        productXml = "Data Not Available";

                    SaveProductData(productXml);

                }

                if (productXml != "")
                {
                    try
                    {
                        XDocument xDoc = XDocument.Parse(productXml);
                        if (xDoc != null)
                        {
                            foreach (var info in xDoc.Elements("Setup"))
                            {
                                pd.pd_title = info.Element("Product_Name").Value.ToString();
                                pd.pd_version = info.Element("Product_Version").Value.ToString();
                                pd.pd_buyurl = info.Element("Product_Buynow_URL").Value.ToString();
                                pd.pd_sales = info.Element("Sales_Email").Value.ToString();
                                pd.pd_support = info.Element("Support_Email").Value.ToString();
                                pd.pd_helpurl = info.Element("Product_HelpDoc_URL").Value.ToString();
                                pd.pd_support_url = info.Element("Product_Support_URL").Value.ToString();
                                pd.pd_about_url = info.Element("Product_AboutUS_URL").Value.ToString();
                                pd.pd_contact_url = info.Element("Product_Contact_URL").Value.ToString();
                                pd.pd_demo_url = info.Element("Product_Demo_URL").Value.ToString();
                            }
                        }
                    }
                    catch
                    {
                    }
                }


                // An absent "hey" value leaves licenseXml empty and skips straight to returning
                // false.
                if (licenseXml != "")
                {
                    if (licenseXml != null)
                    {
                        try
                        {
                            // License fields are read from each <Info> child of the root. The
                            // pd_type block has its own catch, so a missing pd_type or a trial
                            // license without the fileSupport fields does not stop signature from
                            // being read. A missing mandatory field aborts the rest, but STATUS
                            // may already be set by then.
                            XDocument xDoc = XDocument.Parse(licenseXml);
                            if (xDoc != null)
                            {
                                foreach (var info in xDoc.Root.Elements("Info"))
                                {
                                    lc.Product = info.Element("Product").Value.ToString();
                                    lc.Plan = info.Element("Plan").Value.ToString();
                                    lc.email_id = info.Element("email_id").Value.ToString();
                                    lc.machine_id = info.Element("machine_id").Value.ToString();
                                    lc.serial_no = info.Element("serial_no").Value.ToString();
                                    lc.start_date = info.Element("start_date").Value.ToString();
                                    lc.expire_date = info.Element("expire_date").Value.ToString();
                                    lc.STATUS = info.Element("STATUS").Value.ToString();
                                    try
                                    {
                                        lc.pd_type = info.Element("pd_type").Value.ToString();
                                        if (lc.pd_type == "trial")
                                        {
                                            lc.fileSupportEDB = info.Element("fileSupportEDB").Value.ToString();
                                            lc.fileSupportOST = info.Element("fileSupportOST").Value.ToString();
                                            lc.fileSupportPST = info.Element("fileSupportPST").Value.ToString();
                                            lc.fileSupportNSF = info.Element("fileSupportNSF").Value.ToString();
                                            lc.fileSupportMBOX = info.Element("fileSupportMBOX").Value.ToString();
                                            lc.fileSupportEML = info.Element("fileSupportEML").Value.ToString();
                                            lc.fileSupportMSG = info.Element("fileSupportMSG").Value.ToString();
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    lc.signature = info.Element("signature").Value.ToString();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The comparison is exact and case-sensitive, and lc.STATUS may still hold a
                    // value from an earlier call if this parse failed.
                    if (lc.STATUS == "enable")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// CreateSubKey opens the key, or creates it, with write access. Creating it here is what
        /// switches later IsLicensed calls to the registry branch.
        /// </summary>
        private void SaveProductData(String dt_val)
        {
            var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryPath);
            key.SetValue("tik", dt_val, Microsoft.Win32.RegistryValueKind.String);
        }
        #endregion
        /// <summary>
        /// The content-based autosize is overwritten straight away with fixed proportions: the
        /// width is split into 15 units, the three narrow columns (check, attachment, icon) get one
        /// unit each, and number, subject and from get four each. Example: width 644 gives a unit
        /// of 42, so 42, 42, 42, 168, 168, 168. A width under 15 gives a unit of 1.
        /// </summary>
        void ResizeColumns(BrightIdeasSoftware.FastObjectListView lvx)
        {
            lvx.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            int widthColumn = lvx.Width / 15 == 0 ? 1 : lvx.Width / 15;
            lvx.Columns[0].Width = widthColumn;
            lvx.Columns[1].Width = widthColumn;
            lvx.Columns[2].Width = widthColumn;
            lvx.Columns[3].Width = widthColumn * 4;
            lvx.Columns[4].Width = widthColumn * 4;
            lvx.Columns[5].Width = widthColumn * 4;
        }
        /// <summary>
        /// The close handler runs before ShowDialog returns, because the dialog is modal. It copies
        /// the temp path and mailbox path from the dialog and starts a fresh tree-loading worker
        /// only when the dialog was not cancelled.
        /// </summary>
        private void BrowseFiles_Click(object sender, EventArgs e)
        {
            BrowseLoadDialog browseDialog = new BrowseLoadDialog();
            browseDialog.Owner = this;
            browseDialog.pd = pd;
            browseDialog.StartPosition = FormStartPosition.CenterScreen;

            browseDialog.FormClosed += new FormClosedEventHandler((sdr, gesd) =>
            {

                if (browseDialog != null && !browseDialog.CancelProcess)
                {
                    this.EDBTempPath = browseDialog.EDBTempPath;

                    this.mailBoxPath = browseDialog.MBOXFolderPath;

                    treeLoadingWorker = new System.ComponentModel.BackgroundWorker();
                    treeLoadingWorker.DoWork += new DoWorkEventHandler(LoadTree_DoWork);
                    treeLoadingWorker.RunWorkerAsync();
                    // Clears the captured variable so the null check above skips the work if the
                    // handler is entered again.
                    browseDialog = null;
                }
            });

            browseDialog.ShowDialog();
        }
        /// <summary>
        /// Runs on a pool thread, so the progress bar is toggled through the tree's Invoke. The
        /// final message box is shown from the worker thread without an owner window.
        /// </summary>
        private void LoadTree_DoWork(object sender, DoWorkEventArgs e)
        {
            if (mailBoxTreeView.InvokeRequired)
            {
                this.mailBoxTreeView.Invoke(new MethodInvoker(ShowProgressBar));
            }
            else
            {
                progressBar.Visible = true;
            }

            LoadMailBox(mailBoxPath);

            if (mailBoxTreeView.InvokeRequired)
            {
                this.mailBoxTreeView.Invoke(new MethodInvoker(HideProgressBar));
            }
            else
            {
                progressBar.Visible = false;
            }

            MessageBox.Show("MBOX Files Successfully Loaded!!!!", pd.pd_title);
        }
        /// <summary>
        /// Clearing the tree runs on the UI thread. folderList is cleared as well, so no entry
        /// keeps pointing at a node that was just removed. Any exception from the rebuild is
        /// reported in a message box.
        /// </summary>
        private void LoadMailBox(string directory)
        {
            try
            {
                if (mailBoxTreeView.InvokeRequired)
                {
                    mailBoxTreeView.Invoke(new MethodInvoker(ClearTree));
                }
                else
                {
                    mailBoxTreeView.Nodes.Clear();
                    mailBoxTreeView.Enabled = true;
                }

                folderList.Clear();
                BuildTree();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Creates a checked root node whose text is the full mailBoxPath, then fills it. The
        /// Aspose.Email license is applied before any files are examined. If the directory does not
        /// exist the root stays null, and only the progress reset below happens.
        /// </summary>
        private void BuildTree()
        {
            TreeNode rootNode = null;
            if (Directory.Exists(mailBoxPath) == true)
            {
                int imageIndex = 0;
                if (mailBoxTreeView.InvokeRequired)
                {
                    this.mailBoxTreeView.Invoke(new MethodInvoker(delegate ()
                    {
                        // The key and the text are both the path, and image 0 is the folder icon.
                        // Setting Checked raises AfterCheck, which has no children to update yet.
                        rootNode = mailBoxTreeView.Nodes.Add(mailBoxPath, mailBoxPath, imageIndex, imageIndex);
                        rootNode.Checked = true;
                    }));
                }
                else
                {
                    rootNode = mailBoxTreeView.Nodes.Add(mailBoxPath);
                    rootNode.Checked = true;
                }

                try
                {
                    ApplyAsposeLicense();
                    AddFolderNodes(mailBoxPath, rootNode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // The progress reset and root expansion must happen on the UI thread; return prevents
            // them from running a second time outside Invoke.
            if (mailBoxTreeView.InvokeRequired)
            {
                this.mailBoxTreeView.Invoke(new MethodInvoker(delegate ()
                {
                    progressBar.Value = 0;
                    if (rootNode != null)
                    {
                        rootNode.Expand();
                    }
                }));
                return;
            }
            progressBar.Value = 0;
            if (rootNode != null)
            {
                rootNode.Expand();
            }
        }

        /// <summary>
        /// Records the starting node in folderList with no type set. Subfolders are then added
        /// recursively through PopulateFolderTreeView, and only after that are the mbox files found
        /// directly in this directory appended, so they come after the subfolder nodes. Any
        /// exception ends the method silently.
        /// </summary>
        private void AddFolderNodes(string directory, TreeNode parentNode)
        {
            try
            {
                clsFolderList folderInfo = new clsFolderList();
                folderInfo.TreeNode = parentNode;
                folderList.Add(folderInfo);

                PopulateFolderTreeView(directory, parentNode);

                DirectoryInfo dirs = new DirectoryInfo(directory);
                foreach (FileInfo file in dirs.GetFiles())
                {
                    if (IsMboxFile(file.FullName))
                    {
                        if (mailBoxTreeView.InvokeRequired)
                        {
                            this.mailBoxTreeView.Invoke(new MethodInvoker(delegate ()
                            {
                                // Invoke is synchronous, so reusing the captured folderInfo
                                // variable inside the delegate is finished before the loop moves
                                // on. Image 14 is the mailbox-file icon used for every mbox node.
                                TreeNode nodes;
                                nodes = parentNode.Nodes.Add(file.Name, file.Name, 14, 14);
                                nodes.Checked = true;
                                folderInfo = new clsFolderList();
                                folderInfo.TreeNode = nodes;
                                folderInfo.type = ".mbox";

                                folderList.Add(folderInfo);
                            }));
                        }
                        else
                        {
                            TreeNode nodes;
                            nodes = parentNode.Nodes.Add(file.Name, file.Name, 14, 14);
                            nodes.Checked = true;
                            folderInfo = new clsFolderList();
                            folderInfo.TreeNode = nodes;
                            folderInfo.type = ".mbox";

                            folderList.Add(folderInfo);
                        }
                    }

                }
                // Selecting the node programmatically raises AfterSelect, so when the tree
                // finishes loading, the messages of the starting folder (its .eml files) load
                // automatically.
                if (mailBoxTreeView.InvokeRequired)
                {
                    this.mailBoxTreeView.Invoke(new MethodInvoker(delegate ()
                    {
                        if (parentNode != null)
                        {
                            parentNode.ExpandAll();
                            mailBoxTreeView.SelectedNode = parentNode;
                        }
                    }));
                }
                else
                {
                    if (parentNode != null)
                    {
                        parentNode.ExpandAll();
                        mailBoxTreeView.SelectedNode = parentNode;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Depth-first walk over subdirectories. Each one gets a checked folder node named after
        /// its last path segment, which is registered as "folder", attached to the parent, filled
        /// with the mbox files found directly inside it, and then recursed into. A directory that
        /// cannot be listed gets an "Access Denied" child, which has no folderList entry, so
        /// selecting it loads nothing.
        /// </summary>
        public void PopulateFolderTreeView(string directoryValue, TreeNode parentNode)
        {
            string[] array = null;
            DirectoryInfo directory = null;
            try
            {
                array = Directory.GetDirectories(directoryValue);

                if (array.Length != 0)
                {
                    foreach (string directoryPath in array)
                    {
                        try
                        {
                            // Takes the text after the last slash or backslash. Example:
                            // "C:\Mail\Work" becomes "Work".
                            string subTree = directoryPath.Substring(directoryPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                            TreeNode folderNode = new TreeNode(subTree);
                            folderNode.Checked = true;
                            folderNode.ImageIndex = 0;
                            folderNode.StateImageIndex = 0;
                            folderNode.SelectedImageIndex = 0;

                            // The node is registered before it is attached to the tree; folderList
                            // and the tree are matched only by node reference, so the order does
                            // not affect lookups.
                            clsFolderList folderInfo = new clsFolderList();
                            folderInfo.TreeNode = folderNode;
                            folderInfo.type = "folder";
                            folderList.Add(folderInfo);
                            if (mailBoxTreeView.InvokeRequired)
                            {
                                this.mailBoxTreeView.Invoke(new MethodInvoker(delegate ()
                                {
                                    parentNode.Nodes.Add(folderNode);
                                }));
                            }
                            else
                            {
                                parentNode.Nodes.Add(folderNode);
                            }

                            directory = new DirectoryInfo(directoryPath);

                            foreach (FileInfo file in directory.GetFiles())
                            {
                                if (IsMboxFile(file.FullName))
                                {

                                    if (mailBoxTreeView.InvokeRequired)
                                    {
                                        this.mailBoxTreeView.Invoke(new MethodInvoker(delegate ()
                                        {
                                            TreeNode nodes;
                                            nodes = folderNode.Nodes.Add(file.Name, file.Name, 14, 14);
                                            nodes.Checked = true;
                                            folderInfo = new clsFolderList();
                                            folderInfo.TreeNode = nodes;
                                            folderInfo.type = ".mbox";

                                            folderList.Add(folderInfo);
                                        }));
                                    }
                                    else
                                    {
                                        TreeNode nodes;
                                        nodes = folderNode.Nodes.Add(file.Name, file.Name, 14, 14);
                                        nodes.Checked = true;
                                        folderInfo = new clsFolderList();
                                        folderInfo.TreeNode = nodes;
                                        folderInfo.type = ".mbox";

                                        folderList.Add(folderInfo);
                                    }
                                }


                            }

                            try
                            {
                                // A failure deeper in the tree is reported per subfolder in a
                                // message box, and the sibling loop goes on with the next
                                // directory.
                                PopulateFolderTreeView(directoryPath, folderNode);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }

                        }
                        catch (UnauthorizedAccessException)
                        {
                            parentNode.Nodes.Add("Access Denied");
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                parentNode.Nodes.Add("Access Denied");
            }
        }
        /// <summary>
        /// Reads the file line by line until some line longer than four characters begins with
        /// "From", with no space or colon required, and closes the reader on every normal return.
        /// So "From - Mon" and also an .eml header line "From: a@b" both qualify, while a line that
        /// is exactly "From" does not. A file without such a line is read to the end. Read errors
        /// count as not mbox.
        /// </summary>
        private bool IsMboxFile(string strPath)
        {
            try
            {
                StreamReader sr = File.OpenText(strPath);
                if (sr != null)
                {
                    while (!sr.EndOfStream)
                    {
                        string sLine = sr.ReadLine();
                        if (sLine.Length > 4)
                        {
                            string shortString = sLine.Substring(0, 4);
                            if (shortString == "From")
                            {
                                sr.Close();
                                return true;
                            }
                        }
                    }
                    sr.Close();
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Runs the embedded license text through the same DecryptText and DecompressText steps as
        /// the stored license, then passes the resulting XML to the Aspose.Email license object as
        /// a stream. Any failure is ignored and loading continues.
        /// </summary>
        private void ApplyAsposeLicense()
        {
            try
            {
                string licenseText = "ASPOSE_LICENSE_PLACEHOLDER";
                Aspose.Email.License license = new Aspose.Email.License();
                licenseText = DecryptText(licenseText);
                string licenseXml = DecompressText(licenseText);
                Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(licenseXml));
                stream.Seek(0, SeekOrigin.Begin);
                license.SetLicense(stream);
                stream.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finds the folderList entry whose node is the selected node by a linear search. Only on a
        /// match are the list view and both parallel lists replaced with empty ones before a worker
        /// loads the folder. A node without an entry leaves the current list as it is.
        /// </summary>
        private void MailBoxTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode selectedNode = mailBoxTreeView.SelectedNode;
                selectedFolder = null;
                foreach (clsFolderList folder in folderList)
                {
                    if (folder.TreeNode == selectedNode)
                    {
                        selectedFolder = folder;
                        break;
                    }
                }
                if (selectedFolder != null)
                {
                    messageListView.ClearObjects();
                    messageHeaderList = new List<clsMessageHeader>();
                    mailList = new List<Mime>();
                    var worker = new System.ComponentModel.BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(LoadMessages_DoWork);
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The tree is disabled while loading so the selection, and with it selectedFolder, cannot
        /// change until LoadFolderMessages returns.
        /// </summary>
        private void LoadMessages_DoWork(object sender, DoWorkEventArgs e)
        {
            if (mailBoxTreeView.InvokeRequired)
            {
                this.mailBoxTreeView.Invoke(new MethodInvoker(DisableTree));
            }
            else
            {
                mailBoxTreeView.Enabled = false;
            }

            LoadFolderMessages(selectedFolder);

            if (mailBoxTreeView.InvokeRequired)
            {
                this.mailBoxTreeView.Invoke(new MethodInvoker(EnableTree));
                return;
            }
            mailBoxTreeView.Enabled = true;
        }

        /// <summary>
        /// Appends each non-null address's MailboxString followed by ";" to the existing text.
        /// Example: "a@x;" plus a list holding b@y gives "a@x;b@y;". Because callers pass in the
        /// running text for every entity, an address repeated in several MIME entities appears more
        /// than once.
        /// </summary>
        private string AppendAddresses(string text, AddressList addresses)
        {
            try
            {
                for (int i = 0; i < addresses.Count; i++)
                {
                    if (addresses[i] != null)
                    {
                        try
                        {
                            MailboxAddress address = addresses[i];
                            if (address != null)
                            {
                                text = text + address.MailboxString + ";";
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return text;
        }

        /// <summary>
        /// Takes one of two paths depending on whether the node's FullPath is a directory. For a
        /// directory, each .eml file in it is parsed. Otherwise the path is treated as a single
        /// mbox file, split into messages at "From " lines, and each message is saved to a temp
        /// .eml file and parsed. Both paths add the header to the list view and append to mailList
        /// and messageHeaderList with no equal to the list position.
        /// </summary>
        private void LoadFolderMessages(clsFolderList folder)
        {
            try
            {
                if (Directory.Exists(folder.TreeNode.FullPath))
                {
                    DirectoryInfo directory = new DirectoryInfo(folder.TreeNode.FullPath);
                    // The count covers every file, not only .eml files, so it drives both the
                    // progress maximum and the "of N" status text. Example: 10 files of which 4
                    // are .eml show "Loading message 1 of 10".
                    if (directory.GetFiles().Count() > 0)
                    {
                        int fileCount = directory.GetFiles().Count();
                        if (fileCount > 0)
                        {
                            if (subjectLabel.InvokeRequired)
                            {
                                subjectLabel.Invoke(new MethodInvoker(delegate ()
                                {
                                    // Setting the maximum to one more than the file count keeps
                                    // every later progress value, which never exceeds the number
                                    // of files, inside the bar's range.
                                    progressBar.Maximum = fileCount + 1;
                                    statusLabel.Text = "Reading folder " + folder.TreeNode.FullPath + " ...";
                                }));
                            }
                            else
                            {
                                progressBar.Maximum = fileCount + 1;
                                statusLabel.Text = "Reading folder " + folder.TreeNode.FullPath + " ...";
                            }

                            int processedCount = 0;
                            int totalCount = fileCount;
                            foreach (FileInfo file in directory.GetFiles())
                            {
                                string extension = file.Extension;
                                if (extension.ToLower() == ".eml")
                                {
                                    // The limit is checked before each .eml file, so the loop
                                    // stops as soon as processedCount has passed 500, and the
                                    // message box then shows from the worker thread.
                                    if (processedCount > 500)
                                    {
                                        MessageBox.Show("Only the first 500 messages of this folder are loaded.", pd.pd_title, MessageBoxButtons.OK);
                                        break;
                                    }
                                    try
                                    {
                                        // All MIME entities are visited: From, Cc, Bcc and To
                                        // addresses accumulate across them, while the last
                                        // non-null Subject wins. The date comes only from the main
                                        // entity.
                                        Mime message = Mime.Parse(file.FullName);
                                        clsMessageHeader header = new clsMessageHeader();
                                        string from = "", cc = "", bcc = "", subject = "", to = "", date = "";
                                        MimeEntity[] entities = message.MimeEntities;
                                        if (entities != null)
                                        {
                                            foreach (MimeEntity entity in entities)
                                            {
                                                if (entity.From != null)
                                                    from = AppendAddresses(from, entity.From);
                                                if (entity.Cc != null)
                                                    cc = AppendAddresses(cc, entity.Cc);
                                                if (entity.Bcc != null)
                                                    bcc = AppendAddresses(bcc, entity.Bcc);
                                                if (entity.To != null)
                                                    to = AppendAddresses(to, entity.To);
                                                if (entity.Subject != null)
                                                    subject = entity.Subject;
                                            }
                                            date = message.MainEntity.Date.ToString();
                                        }
                                        // Set to "Yes" when any attachment carries a
                                        // Content-Disposition file name, which turns on the
                                        // paperclip icon through GetAttachmentImage.
                                        header.szATTSTAT = "";
                                        for (int i = 0; i < message.Attachments.Length; i++)
                                        {
                                            if (message.Attachments[i].ContentDisposition_FileName != null)
                                                header.szATTSTAT = "Yes";
                                        }
                                        // no is read before the increment below, so it equals this
                                        // message's index in mailList after the Add. A message
                                        // whose parsing throws is never added and never counted,
                                        // which keeps the two lists aligned.
                                        header.no = processedCount;
                                        header.szDate = date;
                                        header.szFrom = from;
                                        header.szTO = to;
                                        header.szBCC = bcc;
                                        header.szCC = cc;
                                        header.szSubject = subject;
                                        if (messageListView.InvokeRequired)
                                        {
                                            messageListView.Invoke(new MethodInvoker(delegate ()
                                            {
                                                progressBar.Value = processedCount;
                                                messageListView.AddObject(header);
                                            }));
                                        }
                                        else
                                        {
                                            progressBar.Value = processedCount;
                                            messageListView.AddObject(header);
                                        }
                                        mailList.Add(message);
                                        messageHeaderList.Add(header);
                                        processedCount++;
                                        if (subjectLabel.InvokeRequired)
                                        {
                                            subjectLabel.Invoke(new MethodInvoker(delegate ()
                                            {
                                                progressBar.Value = processedCount;
                                                // A null subject makes ToString throw inside the
                                                // delegate. Invoke rethrows that exception on the
                                                // worker, where the catch below absorbs it after the
                                                // message has already been recorded, so only the
                                                // status text is lost.
                                                statusLabel.Text = "Loading message " + processedCount + " of " + totalCount + " : " + message.MainEntity.Subject.ToString() + " ...";
                                            }));
                                        }
                                        else
                                        {
                                            statusLabel.Text = "Loading message " + processedCount + " of " + totalCount + " : " + message.MainEntity.Subject.ToString() + " ...";
                                        }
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
                    // Each mbox load empties and recreates MboxTemp under the system temp path, so
                    // the .eml files written for a previously selected mailbox are removed.
                    StreamReader reader = File.OpenText(folder.TreeNode.FullPath);
                    string line = null;
                    bool firstLine = true;
                    string tempFolder = Path.GetTempPath() + @"MboxTemp\";
                    if (Directory.Exists(tempFolder))
                    {
                        DeleteDirectoryContents(tempFolder);
                    }
                    Directory.CreateDirectory(tempFolder);
                    StringBuilder messageText = new StringBuilder();
                    int messageCount = 0;
                    while (!reader.EndOfStream)
                    {
                        if (messageCount > 500)
                        {
                            MessageBox.Show("Only the first 500 messages of this mailbox are loaded.", "Message Limit");
                            break;
                        }
                        line = reader.ReadLine();
                        // A message is flushed when a later line starts with "From " or when the
                        // line just read was the last one. The first line always falls into the
                        // else branch and is buffered, so message 0 keeps its separator line,
                        // while every later "From " separator starts a new, empty buffer and is
                        // dropped. A body line starting with "From " also splits the message. A
                        // one-line file produces no message.
                        if ((line.StartsWith("From ") || reader.EndOfStream) && !firstLine)
                        {
                            if (!line.StartsWith("From "))
                                messageText.AppendLine(line);
                            string messageContent = messageText.ToString();
                            // Six-digit, zero-padded names keep temp files unique per mailbox
                            // load. Example: messageCount 7 gives "000007.eml".
                            string fileName = messageCount.ToString("D6");
                            string messagePath = tempFolder + fileName + ".eml";
                            File.WriteAllText(messagePath, messageContent);
                            string from = "", to = "", cc = "", bcc = "", subject = "", date = "";
                            // This parse is not inside its own try block. A failure here jumps to
                            // the outer catch, which ends the whole load with a message box but
                            // keeps the messages already added.
                            Mime message = Mime.Parse(messagePath);
                            mailList.Add(message);
                            clsMessageHeader header = new clsMessageHeader();
                            MimeEntity[] entities = message.MimeEntities;
                            if (entities != null)
                            {
                                foreach (MimeEntity entity in entities)
                                {
                                    if (entity.From != null)
                                        from = AppendAddresses(from, entity.From);
                                    if (entity.Cc != null)
                                        cc = AppendAddresses(cc, entity.Cc);
                                    if (entity.Bcc != null)
                                        bcc = AppendAddresses(bcc, entity.Bcc);
                                    // To addresses are handled here rather than by
                                    // AppendAddresses: double quotes are stripped. A
                                    // single-recipient list replaces the text without a trailing
                                    // semicolon, while longer lists append "recipient;" for each
                                    // entry. Example: one recipient r gives "r"; two give
                                    // "r1;r2;".
                                    if (entity.To != null)
                                    {
                                        try
                                        {
                                            AddressList toList = entity.To;
                                            for (int i = 0; i < toList.Count; i++)
                                            {
                                                if (toList[i] != null)
                                                {
                                                    try
                                                    {
                                                        MailboxAddress address = toList[i];
                                                        if (address != null)
                                                        {
                                                            string recipient = address.MailboxString;
                                                            recipient = recipient.Replace("\"", "");
                                                            if (toList.Count == 1)
                                                                to = recipient;
                                                            else
                                                                to = to + recipient + ";";
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    if (entity.Subject != null)
                                        subject = entity.Subject;
                                }
                                date = message.MainEntity.Date.ToString();
                                // A main-entity date equal to default(DateTime) means no usable
                                // Date header was found, so the raw message text is searched
                                // instead. The check compares the strings produced by ToString,
                                // formatted with the current culture.
                                if (date == default(DateTime).ToString())
                                {
                                    date = ParseDateFromText(messageContent).ToString();
                                }
                            }
                            header.szATTSTAT = "";
                            // Unlike the .eml directory path, an attachment here also counts when
                            // it has only a Content-Type name.
                            for (int i = 0; i < message.Attachments.Length; i++)
                            {
                                if (message.Attachments[i].ContentDisposition_FileName != null || message.Attachments[i].ContentType_Name != null)
                                    header.szATTSTAT = "Yes";
                            }
                            // mailList.Add already ran right after parsing, so messageCount is
                            // this message's index in both lists.
                            header.no = messageCount;
                            header.szDate = date;
                            header.szFrom = from;
                            header.szSubject = subject;
                            header.szTO = to;
                            header.szBCC = bcc;
                            header.szCC = cc;
                            if (messageListView.InvokeRequired)
                            {
                                messageListView.Invoke(new MethodInvoker(delegate ()
                                {
                                    messageListView.AddObject(header);
                                }));
                            }
                            else
                            {
                                messageListView.AddObject(header);
                            }
                            messageHeaderList.Add(header);
                            // Empties the buffer so the next message starts fresh; firstLine turns
                            // false after the first pass, which allows later "From " lines to
                            // flush.
                            messageText.Remove(0, messageText.Length);
                            messageCount++;
                        }
                        else
                        {
                            messageText.AppendLine(line);
                        }
                        firstLine = false;
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Finds the first text in the message shaped like a day number, three-letter month,
        /// four-digit year and hour:minute with optional seconds. It can come from any header or
        /// from the body. A missing match, or text that DateTime.TryParse rejects under the current
        /// culture, yields the current time.
        /// </summary>
        private DateTime ParseDateFromText(string text)
        {
            string pattern = @"\d{1,2}\s+[A-Za-z]{3}\s+\d{4}\s+\d{1,2}:\d{2}(:\d{2})?";
            Match match = Regex.Match(text, pattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string value = match.Value;
                DateTime date;
                if (DateTime.TryParse(value, out date))
                {
                    return date;
                }
                return DateTime.Now;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Deletes files first, then empties and removes each subdirectory recursively, but leaves
        /// the given directory itself in place. The first exception silently stops the rest of the
        /// cleanup at that level.
        /// </summary>
        private void DeleteDirectoryContents(string path)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(path);
                foreach (FileInfo file in directory.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo subDirectory in directory.GetDirectories())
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
        /// Copies the node's new check state to all of its descendants. BeginUpdate and EndUpdate
        /// hold off repainting while the children change. Each child assignment raises AfterCheck
        /// again, which repeats the propagation from that child.
        /// </summary>
        private void MailBoxTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            mailBoxTreeView.BeginUpdate();
            if (e.Node.Checked)
            {
                CheckChildNodes(e.Node, true);
            }
            else
            {
                CheckChildNodes(e.Node, false);
            }
            mailBoxTreeView.EndUpdate();
        }

        /// <summary>
        /// Every path ends in false, so the early return inside the loop never fires and every
        /// descendant is visited.
        /// </summary>
        private bool CheckChildNodes(TreeNode treeNode, bool isChecked)
        {
            if (treeNode.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = isChecked;
                if (CheckChildNodes(node, isChecked))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Column widths are set before any rows exist. The icon image lists must be configured
        /// before IconListManager is built on them. The license check is started last and changes
        /// the title once it finishes on the UI thread.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            ResizeColumns(messageListView);

            smallImages.ColorDepth = ColorDepth.Depth32Bit;
            largeImages.ColorDepth = ColorDepth.Depth32Bit;
            smallImages.ImageSize = new Size(16, 16);
            largeImages.ImageSize = new Size(16, 16);
            this.iconListManager = new IconListManager(smallImages, largeImages);

            attachmentsListView.SmallImageList = smallImages;
            attachmentsListView.LargeImageList = largeImages;

            SetColumnImageGetters();

            CheckLicenseAsync();

            this.MaximizeBox = true;
        }

        /// <summary>
        /// SelectedObject is null when no row is selected; otherwise the row's clsMessageHeader is
        /// previewed.
        /// </summary>
        private void MessageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var obj = messageListView.SelectedObject;
            if (obj == null)
                return;
            clsMessageHeader header = (clsMessageHeader)obj;

            ShowMessage(header);
        }
        /// <summary>
        /// Creates or truncates the file and writes every byte. Returns false and writes the error
        /// to the console when opening or writing fails.
        /// </summary>
        private bool WriteFile(string sPath, byte[] data)
        {
            try
            {
                FileStream fs = new FileStream(sPath, FileMode.Create, FileAccess.Write);
                fs.Write(data, 0, data.Length);
                fs.Close();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error {0}", ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// Keeps only the text after the last slash or backslash, replaces each invalid file-name
        /// character with "_", and prefixes "_" when only dots and spaces remain. Examples:
        /// "..\\a:b.txt" becomes "a_b.txt", ".." becomes "___", and "" becomes "_".
        /// </summary>
        private static string AttachmentFileName(string name)
        {
            string fileName = name.Substring(name.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c.ToString(), "_");
            }
            if (fileName.Trim('.', ' ') == "")
            {
                fileName = "_" + fileName.Replace(".", "_");
            }
            return fileName;
        }
        /// <summary>
        /// Uses selected.no as an index into both parallel lists. An index that is out of range
        /// throws into the outer catch, and nothing changes on screen. It then fills the header
        /// boxes, writes each named attachment and lists it with an icon, and finally writes the
        /// body to one file that the browser loads.
        /// </summary>
        private void ShowMessage(clsMessageHeader selected)
        {
            if (selected != null)
            {
                try
                {
                    int rowNumber = selected.no;

                    clsMessageHeader header = messageHeaderList[rowNumber];
                    Mime message = mailList[rowNumber];
                    fromTextBox.Text = header.szFrom;
                    subjectTextBox.Text = header.szSubject;
                    sentTextBox.Text = header.szDate;
                    toTextBox.Text = header.szTO;
                    ccTextBox.Text = header.szCC;
                    attachmentsListView.Items.Clear();
                    string bodyPath = "";
                    try
                    {
                        attachmentsListView.Items.Clear();

                        for (var i = 0; i < message.Attachments.Length; i++)
                        {
                            if (message.Attachments[i].ContentDisposition_FileName != null || message.Attachments[i].ContentType_Name != null)
                            {
                                string attachment = "";

                                // The Content-Disposition file name is preferred, and the
                                // Content-Type name is used only when it is missing.
                                if (message.Attachments[i].ContentDisposition_FileName != null)
                                {
                                    attachment = message.Attachments[i].ContentDisposition_FileName;
                                }
                                if (attachment == "" && message.Attachments[i].ContentType_Name != null)
                                {
                                    attachment = message.Attachments[i].ContentType_Name;
                                }
                                attachment = attachment.Replace("$*$*$", "");
                                // The attachment path is plain concatenation, so EDBTempPath must
                                // end with a directory separator for attachments to land inside
                                // it. A second attachment with the same name overwrites the first.
                                var attachmentPath = EDBTempPath + AttachmentFileName(attachment);

                                try
                                {
                                    // Decoded Data is written first. Only if reading it throws are
                                    // the raw DataEncoded bytes written instead.
                                    if (message.Attachments[i].Data != null)
                                    {
                                        var bytes = message.Attachments[i].Data;
                                        WriteFile(attachmentPath, bytes);
                                    }
                                }
                                catch (Exception)
                                {
                                    try
                                    {

                                        if (message.Attachments[i].DataEncoded != null)
                                        {
                                            var bytes = message.Attachments[i].DataEncoded;
                                            WriteFile(attachmentPath, bytes);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                try
                                {
                                    // The icon is looked up from the path whether or not the write
                                    // succeeded. If the lookup throws, the attachment is left out
                                    // of the list.
                                    attachmentsListView.Items.Add(attachment, iconListManager.AddFileIcon(attachmentPath));
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                        if (message.BodyHtml != null)
                        {
                            // Every preview reuses the same email_body.txt, deleting and rewriting
                            // it, so only the last selected message's body remains on disk. HTML
                            // is preferred over plain text.
                            bodyPath = EDBTempPath + @"\email_body.txt";
                            if (System.IO.File.Exists(bodyPath) == true)
                            {
                                System.IO.File.Delete(bodyPath);
                            }
                            using (StreamWriter writer = new StreamWriter(bodyPath, false, Encoding.UTF8))
                            {
                                writer.Write(message.BodyHtml);
                                writer.Close();
                            }
                        }
                        else if (message.BodyText != null)
                        {
                            bodyPath = EDBTempPath + @"\email_body.txt";
                            if (System.IO.File.Exists(bodyPath) == true)
                            {
                                System.IO.File.Delete(bodyPath);
                            }
                            using (StreamWriter writer = new StreamWriter(bodyPath, false, Encoding.UTF8))
                            {
                                writer.Write(message.BodyText);
                                writer.Close();
                            }
                        }
                        else
                        {
                            bodyPath = EDBTempPath + @"\email_body.txt";

                            if (System.IO.File.Exists(bodyPath) == true)
                            {
                                System.IO.File.Delete(bodyPath);
                            }

                            // With neither body available, each entity's raw Data is written to
                            // the same path with FileMode.Create, so the last entity that has data
                            // becomes the body. A message with no entities gets an empty file.
                            int entityCount = message.MimeEntities.Length;
                            if (entityCount > 0)
                            {
                                for (var i = 0; i < entityCount; i++)
                                {
                                    MimeEntity m = message.MimeEntities[i];
                                    if (m.Data != null)
                                    {
                                        var bytes = m.Data;
                                        WriteFile(bodyPath, bytes);
                                    }
                                }
                            }
                            else
                            {
                                using (StreamWriter writer = new StreamWriter(bodyPath, false, Encoding.UTF8))
                                {
                                    writer.Write("");
                                    writer.Close();
                                }
                            }
                        }

                        if (bodyPath != "")
                        {
                            if (System.IO.File.Exists(bodyPath) == true)
                            {
                                // new Uri turns the absolute path into a file URI. A relative path
                                // throws, and the inner catch leaves the browser showing the
                                // previous body.
                                bodyBrowser.Url = new Uri(bodyPath);
                            }
                        }

                    }
                    catch (Exception)
                    {

                    }
                }
                catch
                {
                }
            }
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit closes every open form and ends the message loop.
            Application.Exit();
        }
        private void ExitButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Opens the activation dialog through its setter methods, passing softWareAs as well as
        /// product and license data, unlike SoftwareActivation_Click, which assigns only pd and lc.
        /// </summary>
        private void ContactButton_Click(object sender, EventArgs e)
        {
            ActivateSoftware dialog = new ActivateSoftware();

            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.setProduct(pd);
            dialog.setLicense(lc);
            dialog.setSoftware(softWareAs);

            dialog.FormClosed += new FormClosedEventHandler((sdr, es) => { });

            dialog.ShowDialog();
        }
        /// <summary>
        /// Does nothing until a tree has been loaded. The export form gets the live tree and
        /// folderList, so the check states the user set pick what is exported. The destination
        /// store is named after the last segment of mailBoxPath, for example "C:\Mail\Archive"
        /// gives "Archive", with a fixed name when that is empty.
        /// </summary>
        private void ExportData(object sender, EventArgs e)
        {
            if (mailBoxTreeView.Nodes.Count == 0)
                return;
            string database_File_Name = new DirectoryInfo(mailBoxPath).Name;
            if (database_File_Name == "" || database_File_Name == null)
            {
                database_File_Name = "Mbox_From_Mbox_Import";
            }
            ExportMboxData exportForm = new ExportMboxData();
            exportForm.Owner = this;
            exportForm.tempPath = EDBTempPath;
            exportForm.treeView = mailBoxTreeView;
            exportForm.FolderList = folderList;
            exportForm.SourceFolderPath = mailBoxPath;
            exportForm.SoftwareAs = softWareAs;

            exportForm.ProductDetails = pd;

            exportForm.DestinationStoreName = database_File_Name;
            exportForm.StartPosition = FormStartPosition.CenterScreen;
            exportForm.FormClosed += new FormClosedEventHandler((sdr, es) => { });
            exportForm.ShowDialog();
        }
        private void BrowseButton_Click(object sender, EventArgs e)
        {
            BrowseFiles_Click(null, null);
        }
        /// <summary>
        /// Launches the URL through the shell only when it parses as an absolute http or https URI.
        /// Null, empty or other values, such as fields left unset after failed product data, are
        /// ignored.
        /// </summary>
        private static void OpenUrl(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }
        private void SupportButton_Click(object sender, EventArgs e)
        {
            // Each help or support entry opens one pd URL field, all filled from the product XML
            // in IsLicensed.
            OpenUrl(pd.pd_support_url);
        }
        private void HelpDocumentation_Click(object sender, EventArgs e)
        {
            OpenUrl(pd.pd_helpurl);
        }
        private void VideoTutorials_Click(object sender, EventArgs e)
        {
            OpenUrl(pd.pd_demo_url);
        }
        private void Feedback_Click(object sender, EventArgs e)
        {
            OpenUrl(pd.pd_about_url);
        }
        private void ExportMenuItem_Click(object sender, EventArgs e)
        {
            ExportData(null, null);
        }

        private void SoftwareActivation_Click(object sender, EventArgs e)
        {
            ActivateSoftware dialog = new ActivateSoftware();

            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.pd = pd;
            dialog.lc = lc;
            dialog.FormClosed += new FormClosedEventHandler((sdr, es) => { });
            dialog.ShowDialog();
        }

        /// <summary>
        /// lc is created with the form, so the non-null branch is the one that runs. A license with
        /// Plan "trial" shows a warning and forces "Limited Version"; any other plan passes the
        /// current softWareAs through. The export form receives the live tree and folderList, like
        /// ExportData.
        /// </summary>
        private void UploadButton_Click(object sender, EventArgs e)
        {
            ExportOffice365 oExport = new ExportOffice365();
            if (lc != null)
            {
                if (lc.Plan == "trial")
                {
                    MessageBox.Show("This software is trial version \nYou cannot export more than 25 messages in to office365", pd.pd_title);
                    oExport.SoftwareAs = "Limited Version";
                }
                else
                {
                    oExport.SoftwareAs = softWareAs;
                }
            }
            else
            {
                oExport.SoftwareAs = softWareAs;
            }
            oExport.StartPosition = FormStartPosition.CenterParent;
            oExport.tempPath = EDBTempPath;
            oExport.SourceFolderPath = mailBoxPath;
            oExport.treeView = mailBoxTreeView;
            oExport.ProductInfo = pd;
            oExport.SERVER = "1";
            oExport.FolderList = folderList;

            oExport.FormClosed += new FormClosedEventHandler((sdr, es) => { });
            oExport.ShowDialog();
        }

        /// <summary>
        /// ShowProgressBar, HideProgressBar, ClearTree, DisableTree and EnableTree are small
        /// MethodInvoker targets, so worker threads can change these controls on the UI thread
        /// through Invoke.
        /// </summary>
        private void ShowProgressBar()
        {
            progressBar.Visible = true;
        }

        private void HideProgressBar()
        {
            progressBar.Visible = false;
        }

        /// <summary>
        /// Re-enables the tree as well, in case an earlier message load left it disabled.
        /// </summary>
        private void ClearTree()
        {
            mailBoxTreeView.Nodes.Clear();
            mailBoxTreeView.Enabled = true;
        }

        private void DisableTree()
        {
            mailBoxTreeView.Enabled = false;
        }

        private void EnableTree()
        {
            mailBoxTreeView.Enabled = true;
        }
    }
}
