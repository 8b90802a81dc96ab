/*
 * A Windows Forms dialog that holds the state for exporting messages. When its start button is
 * clicked, it turns the format combo box choice into an export format key and runs LoadData on a
 * BackgroundWorker. The constructor sets a default format from the shared string table and creates
 * empty message and header lists before it builds the controls; the load handler then replaces
 * that default with another table entry. Callers set the public properties, such as
 * ProductDetails, SoftwareAs and the folder tree, before the start click reads them. If no format
 * is set, or the button no longer shows the start caption, the click closes the form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Exchange.WebServices.Data;
using System.Security.Principal;
using System.Net.Security;

using Aspose.Email.Mapi;
using Aspose.Email;
using BrightIdeasSoftware;
using System.Management;
using Aspose.Email.Storage.Pst;
using System.Windows.Forms.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace ElnoTra
{
    public partial class ExportMboxData : Form
    {
        /// <summary>
        /// Format key chosen in OnStartClick. An empty value makes the start click close the form
        /// instead of starting work.
        /// </summary>
        private string exportFormat;

        private string outputPath;

        private Mime currentMessage;

        private Thread workerThread;

        private ThreadStart workerStart;

        private PersonalStorage sourcePst;

        private PersonalStorage pstStorage;

        private FolderInfo currentFolder;

        private string mboxFileName;

        private int processedCount;

        private int iCancel;

        private string currentFileName;

        private string logFilePath;

        private int savedCount;

        private int totalCount;

        private string statusText;

        private StreamWriter logWriter;

        /// <summary>
        /// Created empty in the constructor, so the list is not null before any message is added.
        /// </summary>
        private List<Mime> messages;

        /// <summary>
        /// Also created empty in the constructor, alongside the message list.
        /// </summary>
        private List<clsMessageHeader> messageHeaders;

        private List<savingLogProgress> saveProgressList;

        private savingLogProgress CurrentLogEntry;

        private IContainer components;

        private TextBox SourcePathBox;

        private GroupBox SourceGroup;

        private LinkLabel HelpLink;

        private Button BrowseButton;

        private Button StartButton;

        private Button CancelButton;

        private ProgressBar ProgressBar;

        private Label statusLabel;

        private FolderBrowserDialog FolderBrowser;

        private Label FormatLabel;

        private ComboBox formatComboBox;

        private Label StatusTitleLabel;

        private Label ListLabel;

        private FastObjectListView MessageList;

        private OLVColumn PrimaryColumn;

        private OLVColumn SecondaryColumn;

        private OLVColumn TertiaryColumn;

        private Label FooterLabel;

        /// <summary>
        /// The caller must set this before the start click, because every message box shown there
        /// uses its pd_title as the caption.
        /// </summary>
        private Product product;

        public Product ProductDetails
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
            }
        }

        private TreeView folderTree;

        public TreeView treeView
        {
            get
            {
                return folderTree;
            }
            set
            {
                folderTree = value;
            }
        }

        private string softwareAs;

        public string SoftwareAs
        {
            get
            {
                return softwareAs;
            }
            set
            {
                softwareAs = value;
            }
        }

        private string destinationStoreName;

        public string DestinationStoreName
        {
            get
            {
                return destinationStoreName;
            }
            set
            {
                destinationStoreName = value;
            }
        }

        private string sourceFolderPath;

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

        private List<clsFolderList> folderList;

        public List<clsFolderList> FolderList
        {
            get
            {
                return folderList;
            }
            set
            {
                folderList = value;
            }
        }

        private string tempFolderPath;

        public string tempPath
        {
            get
            {
                return tempFolderPath;
            }
            set
            {
                tempFolderPath = value;
            }
        }

        public ExportMboxData()
        {
            Utilities.StaticInitializer.Initialize();
            // Default format set before the controls exist; OnFormLoad overwrites it when the form
            // loads.
            exportFormat = StringLookup.Strings.Get(0);
            mboxFileName = "";
            messages = new List<Mime>();
            messageHeaders = new List<clsMessageHeader>();
            InitializeComponent();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // Replaces the constructor's default, so this entry is the format in effect until the
            // start click chooses one from the combo box.
            exportFormat = StringLookup.Strings.Get(10);
        }

        private void OnStartClick(object sender, EventArgs e)
        {
            try
            {
                // Reset on each click so a count from an earlier run does not carry over.
                savedCount = 0;
                // Work starts only when a format is set and the button caption equals entry 20.
                // Any other caption, or an empty format, goes to the else branch and closes the
                // form.
                if (exportFormat != "" && StartButton.Text == StringLookup.Strings.Get(20))
                {
                    // A SoftwareAs value other than entry 46 only shows a modal notice. After the
                    // notice is dismissed, the format mapping and worker start still run.
                    if (SoftwareAs != StringLookup.Strings.Get(46))
                    {
                        MessageBox.Show(StringLookup.Strings.Get(58), ProductDetails.pd_title);
                    }
                    try
                    {
                        // Maps the combo box text to a format key, for example text equal to entry
                        // 192 yields entry 10. Text that matches none of the four entries falls
                        // back to entry 0, the same key the constructor uses as its default.
                        if (formatComboBox.Text == StringLookup.Strings.Get(166))
                        {
                            exportFormat = StringLookup.Strings.Get(0);
                        }
                        else if (formatComboBox.Text == StringLookup.Strings.Get(192))
                        {
                            exportFormat = StringLookup.Strings.Get(10);
                        }
                        else if (formatComboBox.Text == StringLookup.Strings.Get(218))
                        {
                            exportFormat = StringLookup.Strings.Get(244);
                        }
                        else if (formatComboBox.Text == StringLookup.Strings.Get(254))
                        {
                            exportFormat = StringLookup.Strings.Get(282);
                        }
                        else
                        {
                            exportFormat = StringLookup.Strings.Get(0);
                        }
                        // Runs LoadData on a thread-pool thread so the form stays responsive. No
                        // completion or progress handlers are attached, so this method neither
                        // waits for nor reacts to the result.
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += new DoWorkEventHandler(LoadData);
                        worker.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Shows errors raised in the outer block, using the product title as the caption.
                MessageBox.Show(ex.Message, ProductDetails.pd_title);
            }
        }
    }
}
