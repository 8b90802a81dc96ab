/*
 * Asks for a folder of mailbox files. When that folder exists, it records the folder, creates a
 * temporary working folder and closes. Callers set pd first, since the error message uses its
 * title, and read CancelProcess, MBOXFolderPath and EDBTempPath after the dialog closes. Enter
 * presses Load and Escape presses Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ElnoTra
{
    /// <summary>
    /// Asks for the folder of mailbox files to load. CancelProcess stays true unless the user
    /// loads a folder that exists.
    /// </summary>
    public class BrowseLoadDialog : Form
    {
        public Product pd;
        public bool CancelProcess = true;
        public string MBOXFolderPath = "";
        public string EDBTempPath = "";

        private Label folderLabel;
        private TextBox folderTextBox;
        private Button browseButton;
        private Button loadButton;
        private Button cancelButton;

        public BrowseLoadDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.folderLabel = new Label();
            this.folderTextBox = new TextBox();
            this.browseButton = new Button();
            this.loadButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // folderLabel
            // 
            this.folderLabel.AutoSize = true;
            this.folderLabel.Location = new System.Drawing.Point(12, 15);
            this.folderLabel.Name = "folderLabel";
            this.folderLabel.Text = "Folder of MBOX files:";
            // 
            // folderTextBox
            // 
            this.folderTextBox.Location = new System.Drawing.Point(12, 35);
            this.folderTextBox.Name = "folderTextBox";
            this.folderTextBox.Size = new System.Drawing.Size(380, 20);
            this.folderTextBox.TabIndex = 0;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(400, 33);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "Browse";
            this.browseButton.Click += new EventHandler(this.BrowseButton_Click);
            // 
            // loadButton
            // 
            this.loadButton.Location = new System.Drawing.Point(319, 70);
            this.loadButton.Name = "loadButton";
            this.loadButton.Size = new System.Drawing.Size(75, 23);
            this.loadButton.TabIndex = 2;
            this.loadButton.Text = "Load";
            this.loadButton.Click += new EventHandler(this.LoadButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(400, 70);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // BrowseLoadDialog
            // 
            this.AcceptButton = this.loadButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(487, 105);
            this.Controls.Add(this.folderLabel);
            this.Controls.Add(this.folderTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.loadButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowseLoadDialog";
            this.Text = "Browse MBOX Files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                folderTextBox.Text = fbd.SelectedPath;
            }
        }

        private void LoadButton_Click(object sender, EventArgs e)
        {
            // An empty or missing path fails this check and keeps the dialog open with
            // CancelProcess still true.
            if (!Directory.Exists(folderTextBox.Text))
            {
                MessageBox.Show("Please select a folder of MBOX files.", pd.pd_title);
                return;
            }
            MBOXFolderPath = folderTextBox.Text;
            // Callers append file names straight onto EDBTempPath, so it ends with a separator.
            EDBTempPath = Path.Combine(Path.GetTempPath(), "ElnoTra") + Path.DirectorySeparatorChar;
            // Creating a folder that already exists does nothing, so repeated loads reuse the same
            // one.
            Directory.CreateDirectory(EDBTempPath);
            CancelProcess = false;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
