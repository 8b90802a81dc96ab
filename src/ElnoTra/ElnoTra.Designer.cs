namespace ElnoTra
{
    using System.Windows.Forms;

    partial class ElnoTra
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElnoTra));
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browseFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpDocumentationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoTutorialsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.feedbackMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.browseButton = new System.Windows.Forms.ToolStripButton();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.uploadButton = new System.Windows.Forms.ToolStripButton();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.supportButton = new System.Windows.Forms.ToolStripButton();
            this.separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.contactButton = new System.Windows.Forms.ToolStripButton();
            this.separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mailBoxTreeView = new System.Windows.Forms.TreeView();
            this.treeImageList = new System.Windows.Forms.ImageList(this.components);
            this.messageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.messageListView = new BrightIdeasSoftware.FastObjectListView();
            this.checkColumn = new BrightIdeasSoftware.OLVColumn();
            this.attachmentColumn = new BrightIdeasSoftware.OLVColumn();
            this.iconColumn = new BrightIdeasSoftware.OLVColumn();
            this.numberColumn = new BrightIdeasSoftware.OLVColumn();
            this.subjectColumn = new BrightIdeasSoftware.OLVColumn();
            this.fromColumn = new BrightIdeasSoftware.OLVColumn();
            this.messageImageList = new System.Windows.Forms.ImageList(this.components);
            this.previewTabControl = new System.Windows.Forms.TabControl();
            this.bodyTabPage = new System.Windows.Forms.TabPage();
            this.bodyBrowser = new System.Windows.Forms.WebBrowser();
            this.attachmentsTabPage = new System.Windows.Forms.TabPage();
            this.attachmentsListView = new System.Windows.Forms.ListView();
            this.separatorPanel = new System.Windows.Forms.Panel();
            this.sentTextBox = new System.Windows.Forms.TextBox();
            this.ccTextBox = new System.Windows.Forms.TextBox();
            this.toTextBox = new System.Windows.Forms.TextBox();
            this.subjectTextBox = new System.Windows.Forms.TextBox();
            this.fromTextBox = new System.Windows.Forms.TextBox();
            this.sentLabel = new System.Windows.Forms.Label();
            this.ccLabel = new System.Windows.Forms.Label();
            this.toLabel = new System.Windows.Forms.Label();
            this.subjectLabel = new System.Windows.Forms.Label();
            this.fromLabel = new System.Windows.Forms.Label();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.mainMenuStrip.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.messageSplitContainer.Panel1.SuspendLayout();
            this.messageSplitContainer.Panel2.SuspendLayout();
            this.messageSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.messageListView)).BeginInit();
            this.previewTabControl.SuspendLayout();
            this.bodyTabPage.SuspendLayout();
            this.attachmentsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.helpMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(921, 24);
            this.mainMenuStrip.TabIndex = 0;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.browseFilesMenuItem,
            this.exportMenuItem,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileMenuItem.Text = "&File";
            // 
            // browseFilesMenuItem
            // 
            this.browseFilesMenuItem.Name = "browseFilesMenuItem";
            this.browseFilesMenuItem.Size = new System.Drawing.Size(154, 22);
            this.browseFilesMenuItem.Text = "Browse Files";
            this.browseFilesMenuItem.Click += new System.EventHandler(this.BrowseFiles_Click);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Size = new System.Drawing.Size(154, 22);
            this.exportMenuItem.Text = "Export In Single Click";
            this.exportMenuItem.Click += new System.EventHandler(this.ExportMenuItem_Click);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(154, 22);
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpDocumentationMenuItem,
            this.videoTutorialsMenuItem,
            this.feedbackMenuItem,
            this.activationMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpMenuItem.Text = "&Help";
            // 
            // helpDocumentationMenuItem
            // 
            this.helpDocumentationMenuItem.Name = "helpDocumentationMenuItem";
            this.helpDocumentationMenuItem.Size = new System.Drawing.Size(166, 22);
            this.helpDocumentationMenuItem.Text = "Help Documentation";
            this.helpDocumentationMenuItem.Click += new System.EventHandler(this.HelpDocumentation_Click);
            // 
            // videoTutorialsMenuItem
            // 
            this.videoTutorialsMenuItem.Name = "videoTutorialsMenuItem";
            this.videoTutorialsMenuItem.Size = new System.Drawing.Size(166, 22);
            this.videoTutorialsMenuItem.Text = "Online Video Tutorials";
            this.videoTutorialsMenuItem.Click += new System.EventHandler(this.VideoTutorials_Click);
            // 
            // feedbackMenuItem
            // 
            this.feedbackMenuItem.Name = "feedbackMenuItem";
            this.feedbackMenuItem.Size = new System.Drawing.Size(166, 22);
            this.feedbackMenuItem.Text = "Feedback and Support";
            this.feedbackMenuItem.Click += new System.EventHandler(this.Feedback_Click);
            // 
            // activationMenuItem
            // 
            this.activationMenuItem.Name = "activationMenuItem";
            this.activationMenuItem.Size = new System.Drawing.Size(166, 22);
            this.activationMenuItem.Text = "Software Activation";
            this.activationMenuItem.Click += new System.EventHandler(this.SoftwareActivation_Click);
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.AutoSize = false;
            this.mainToolStrip.BackColor = System.Drawing.Color.Gainsboro;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.browseButton,
            this.separator1,
            this.uploadButton,
            this.separator2,
            this.supportButton,
            this.separator3,
            this.contactButton,
            this.separator4,
            this.exitButton});
            this.mainToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mainToolStrip.Location = new System.Drawing.Point(0, 24);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mainToolStrip.Size = new System.Drawing.Size(921, 62);
            this.mainToolStrip.TabIndex = 1;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // browseButton
            // 
            this.browseButton.Image = ((System.Drawing.Image)(resources.GetObject("browseButton.Image")));
            this.browseButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.browseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(88, 59);
            this.browseButton.Text = "Browse";
            this.browseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.browseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(6, 62);
            // 
            // uploadButton
            // 
            this.uploadButton.Image = ((System.Drawing.Image)(resources.GetObject("uploadButton.Image")));
            this.uploadButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.uploadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uploadButton.Name = "uploadButton";
            this.uploadButton.Size = new System.Drawing.Size(112, 59);
            this.uploadButton.Text = "Upload O365";
            this.uploadButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.uploadButton.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(6, 62);
            // 
            // supportButton
            // 
            this.supportButton.Image = ((System.Drawing.Image)(resources.GetObject("supportButton.Image")));
            this.supportButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.supportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.supportButton.Name = "supportButton";
            this.supportButton.Size = new System.Drawing.Size(101, 59);
            this.supportButton.Text = "Support";
            this.supportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.supportButton.Click += new System.EventHandler(this.SupportButton_Click);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            this.separator3.Size = new System.Drawing.Size(6, 62);
            // 
            // contactButton
            // 
            this.contactButton.Image = ((System.Drawing.Image)(resources.GetObject("contactButton.Image")));
            this.contactButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.contactButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.contactButton.Name = "contactButton";
            this.contactButton.Size = new System.Drawing.Size(108, 59);
            this.contactButton.Text = "Contact Us";
            this.contactButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.contactButton.Click += new System.EventHandler(this.ContactButton_Click);
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            this.separator4.Size = new System.Drawing.Size(6, 62);
            // 
            // exitButton
            // 
            this.exitButton.Image = ((System.Drawing.Image)(resources.GetObject("exitButton.Image")));
            this.exitButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(78, 59);
            this.exitButton.Text = "Exit";
            this.exitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.exitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 677);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(921, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(400, 16);
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainSplitContainer.Location = new System.Drawing.Point(6, 89);
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.mailBoxTreeView);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.messageSplitContainer);
            this.mainSplitContainer.Size = new System.Drawing.Size(909, 585);
            this.mainSplitContainer.SplitterDistance = 259;
            this.mainSplitContainer.TabIndex = 3;
            // 
            // mailBoxTreeView
            // 
            this.mailBoxTreeView.BackColor = System.Drawing.Color.White;
            this.mailBoxTreeView.CheckBoxes = true;
            this.mailBoxTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mailBoxTreeView.ImageIndex = 0;
            this.mailBoxTreeView.ImageList = this.treeImageList;
            this.mailBoxTreeView.Location = new System.Drawing.Point(0, 0);
            this.mailBoxTreeView.Name = "mailBoxTreeView";
            this.mailBoxTreeView.SelectedImageIndex = 0;
            this.mailBoxTreeView.Size = new System.Drawing.Size(259, 585);
            this.mailBoxTreeView.TabIndex = 0;
            this.mailBoxTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MailBoxTreeView_AfterCheck);
            this.mailBoxTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MailBoxTreeView_AfterSelect);
            // 
            // treeImageList
            // 
            this.treeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImageList.ImageStream")));
            this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImageList.Images.SetKeyName(0, "folder.png");
            this.treeImageList.Images.SetKeyName(1, "MOSTBE.ico");
            this.treeImageList.Images.SetKeyName(2, "inbox.ico");
            this.treeImageList.Images.SetKeyName(3, "Trash.ico");
            this.treeImageList.Images.SetKeyName(4, "sentitems.ico");
            this.treeImageList.Images.SetKeyName(5, "NF-INBOX.ICO");
            this.treeImageList.Images.SetKeyName(6, "Trash.ico");
            this.treeImageList.Images.SetKeyName(7, "Trash.ico");
            this.treeImageList.Images.SetKeyName(8, "sentitems.ico");
            this.treeImageList.Images.SetKeyName(9, "sentitems.ico");
            this.treeImageList.Images.SetKeyName(10, "Trash.ico");
            this.treeImageList.Images.SetKeyName(11, "Exchange15.ico");
            this.treeImageList.Images.SetKeyName(12, "Exchange16.ico");
            this.treeImageList.Images.SetKeyName(13, "Exchange16.ico");
            this.treeImageList.Images.SetKeyName(14, "sentitems.ico");
            // 
            // messageSplitContainer
            // 
            this.messageSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.messageSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.messageSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.messageSplitContainer.Name = "messageSplitContainer";
            this.messageSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // messageSplitContainer.Panel1
            // 
            this.messageSplitContainer.Panel1.Controls.Add(this.messageListView);
            // 
            // messageSplitContainer.Panel2
            // 
            this.messageSplitContainer.Panel2.BackColor = System.Drawing.Color.White;
            this.messageSplitContainer.Panel2.Controls.Add(this.previewTabControl);
            this.messageSplitContainer.Panel2.Controls.Add(this.separatorPanel);
            this.messageSplitContainer.Panel2.Controls.Add(this.sentTextBox);
            this.messageSplitContainer.Panel2.Controls.Add(this.ccTextBox);
            this.messageSplitContainer.Panel2.Controls.Add(this.toTextBox);
            this.messageSplitContainer.Panel2.Controls.Add(this.subjectTextBox);
            this.messageSplitContainer.Panel2.Controls.Add(this.fromTextBox);
            this.messageSplitContainer.Panel2.Controls.Add(this.sentLabel);
            this.messageSplitContainer.Panel2.Controls.Add(this.ccLabel);
            this.messageSplitContainer.Panel2.Controls.Add(this.toLabel);
            this.messageSplitContainer.Panel2.Controls.Add(this.subjectLabel);
            this.messageSplitContainer.Panel2.Controls.Add(this.fromLabel);
            this.messageSplitContainer.Size = new System.Drawing.Size(646, 585);
            this.messageSplitContainer.SplitterDistance = 253;
            this.messageSplitContainer.TabIndex = 0;
            // 
            // messageListView
            // 
            this.messageListView.AllColumns.Add(this.checkColumn);
            this.messageListView.AllColumns.Add(this.attachmentColumn);
            this.messageListView.AllColumns.Add(this.iconColumn);
            this.messageListView.AllColumns.Add(this.numberColumn);
            this.messageListView.AllColumns.Add(this.subjectColumn);
            this.messageListView.AllColumns.Add(this.fromColumn);
            this.messageListView.AllowColumnReorder = true;
            this.messageListView.AllowDrop = true;
            this.messageListView.AlternateRowBackColor = System.Drawing.Color.MintCream;
            this.messageListView.BackColor = System.Drawing.Color.White;
            this.messageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.messageListView.CellEditTabChangesRows = true;
            this.messageListView.CellEditUseWholeCell = false;
            this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.checkColumn,
            this.attachmentColumn,
            this.iconColumn,
            this.numberColumn,
            this.subjectColumn,
            this.fromColumn});
            this.messageListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.messageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageListView.FullRowSelect = true;
            this.messageListView.GridLines = true;
            this.messageListView.HeaderUsesThemes = true;
            this.messageListView.HeaderWordWrap = true;
            this.messageListView.HideSelection = false;
            this.messageListView.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.messageListView.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.messageListView.IncludeColumnHeadersInCopy = true;
            this.messageListView.LargeImageList = this.messageImageList;
            this.messageListView.Location = new System.Drawing.Point(0, 0);
            this.messageListView.Name = "messageListView";
            this.messageListView.RowHeight = 20;
            this.messageListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.messageListView.ShowGroups = false;
            this.messageListView.ShowImagesOnSubItems = true;
            this.messageListView.Size = new System.Drawing.Size(644, 251);
            this.messageListView.SmallImageList = this.messageImageList;
            this.messageListView.StateImageList = this.messageImageList;
            this.messageListView.TabIndex = 0;
            this.messageListView.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.messageListView.UnfocusedSelectedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.messageListView.UseCompatibleStateImageBehavior = false;
            this.messageListView.UseSubItemCheckBoxes = true;
            this.messageListView.View = System.Windows.Forms.View.Details;
            this.messageListView.VirtualMode = true;
            this.messageListView.SelectedIndexChanged += new System.EventHandler(this.MessageListView_SelectedIndexChanged);
            // 
            // checkColumn
            // 
            this.checkColumn.AspectName = "";
            this.checkColumn.HeaderCheckBox = true;
            this.checkColumn.HeaderCheckBoxUpdatesRowCheckBoxes = false;
            this.checkColumn.MaximumWidth = 1;
            this.checkColumn.Text = "";
            this.checkColumn.Width = 1;
            // 
            // attachmentColumn
            // 
            this.attachmentColumn.AspectName = "";
            this.attachmentColumn.ButtonMaxWidth = 80;
            this.attachmentColumn.HeaderImageKey = "1";
            this.attachmentColumn.ImageAspectName = "";
            this.attachmentColumn.MaximumWidth = 80;
            this.attachmentColumn.Text = "";
            this.attachmentColumn.ToolTipText = "1";
            this.attachmentColumn.Width = 16;
            // 
            // iconColumn
            // 
            this.iconColumn.AspectName = "";
            this.iconColumn.ButtonMaxWidth = 90;
            this.iconColumn.HeaderImageKey = "6";
            this.iconColumn.MaximumWidth = 90;
            this.iconColumn.Text = "";
            this.iconColumn.Width = 11;
            // 
            // numberColumn
            // 
            this.numberColumn.AspectName = "no";
            this.numberColumn.Text = "NN";
            this.numberColumn.Width = 209;
            // 
            // subjectColumn
            // 
            this.subjectColumn.AspectName = "szSubject";
            this.subjectColumn.FillsFreeSpace = true;
            this.subjectColumn.Text = "Subject";
            this.subjectColumn.Width = 277;
            // 
            // fromColumn
            // 
            this.fromColumn.AspectName = "szFrom";
            this.fromColumn.Text = "From";
            this.fromColumn.Width = 200;
            // 
            // messageImageList
            // 
            this.messageImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("messageImageList.ImageStream")));
            this.messageImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.messageImageList.Images.SetKeyName(0, "mailing_delivery_status_12.png");
            this.messageImageList.Images.SetKeyName(1, "mailread.png");
            this.messageImageList.Images.SetKeyName(2, "1");
            this.messageImageList.Images.SetKeyName(3, "folder.png");
            this.messageImageList.Images.SetKeyName(4, "sentmail.png");
            this.messageImageList.Images.SetKeyName(5, "clip.png");
            this.messageImageList.Images.SetKeyName(6, "6");
            this.messageImageList.Images.SetKeyName(7, "Trash.ico");
            // 
            // previewTabControl
            // 
            this.previewTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewTabControl.Controls.Add(this.bodyTabPage);
            this.previewTabControl.Controls.Add(this.attachmentsTabPage);
            this.previewTabControl.Location = new System.Drawing.Point(-1, 77);
            this.previewTabControl.Name = "previewTabControl";
            this.previewTabControl.Padding = new System.Drawing.Point(12, 9);
            this.previewTabControl.SelectedIndex = 0;
            this.previewTabControl.Size = new System.Drawing.Size(645, 250);
            this.previewTabControl.TabIndex = 17;
            // 
            // bodyTabPage
            // 
            this.bodyTabPage.Controls.Add(this.bodyBrowser);
            this.bodyTabPage.Location = new System.Drawing.Point(4, 34);
            this.bodyTabPage.Name = "bodyTabPage";
            this.bodyTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.bodyTabPage.Size = new System.Drawing.Size(637, 212);
            this.bodyTabPage.TabIndex = 0;
            this.bodyTabPage.Text = "Email Body";
            this.bodyTabPage.UseVisualStyleBackColor = true;
            // 
            // bodyBrowser
            // 
            this.bodyBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyBrowser.Location = new System.Drawing.Point(2, 2);
            this.bodyBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.bodyBrowser.Name = "bodyBrowser";
            this.bodyBrowser.Size = new System.Drawing.Size(633, 208);
            this.bodyBrowser.TabIndex = 2;
            // 
            // attachmentsTabPage
            // 
            this.attachmentsTabPage.Controls.Add(this.attachmentsListView);
            this.attachmentsTabPage.Location = new System.Drawing.Point(4, 34);
            this.attachmentsTabPage.Name = "attachmentsTabPage";
            this.attachmentsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.attachmentsTabPage.Size = new System.Drawing.Size(637, 212);
            this.attachmentsTabPage.TabIndex = 1;
            this.attachmentsTabPage.Text = "Attachments";
            this.attachmentsTabPage.UseVisualStyleBackColor = true;
            // 
            // attachmentsListView
            // 
            this.attachmentsListView.BackColor = System.Drawing.Color.White;
            this.attachmentsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.attachmentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentsListView.Location = new System.Drawing.Point(3, 3);
            this.attachmentsListView.Name = "attachmentsListView";
            this.attachmentsListView.Size = new System.Drawing.Size(631, 206);
            this.attachmentsListView.TabIndex = 9;
            this.attachmentsListView.UseCompatibleStateImageBehavior = false;
            // 
            // separatorPanel
            // 
            this.separatorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.separatorPanel.Location = new System.Drawing.Point(0, 75);
            this.separatorPanel.Name = "separatorPanel";
            this.separatorPanel.Size = new System.Drawing.Size(644, 1);
            this.separatorPanel.TabIndex = 16;
            // 
            // sentTextBox
            // 
            this.sentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sentTextBox.BackColor = System.Drawing.Color.White;
            this.sentTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sentTextBox.Enabled = false;
            this.sentTextBox.Location = new System.Drawing.Point(512, 4);
            this.sentTextBox.Name = "sentTextBox";
            this.sentTextBox.Size = new System.Drawing.Size(130, 13);
            this.sentTextBox.TabIndex = 14;
            // 
            // ccTextBox
            // 
            this.ccTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccTextBox.BackColor = System.Drawing.Color.White;
            this.ccTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ccTextBox.Enabled = false;
            this.ccTextBox.Location = new System.Drawing.Point(49, 57);
            this.ccTextBox.Name = "ccTextBox";
            this.ccTextBox.Size = new System.Drawing.Size(592, 13);
            this.ccTextBox.TabIndex = 13;
            // 
            // toTextBox
            // 
            this.toTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toTextBox.BackColor = System.Drawing.Color.White;
            this.toTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toTextBox.Enabled = false;
            this.toTextBox.Location = new System.Drawing.Point(49, 38);
            this.toTextBox.Name = "toTextBox";
            this.toTextBox.Size = new System.Drawing.Size(592, 13);
            this.toTextBox.TabIndex = 12;
            // 
            // subjectTextBox
            // 
            this.subjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectTextBox.BackColor = System.Drawing.Color.White;
            this.subjectTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.subjectTextBox.Enabled = false;
            this.subjectTextBox.Location = new System.Drawing.Point(50, 21);
            this.subjectTextBox.Name = "subjectTextBox";
            this.subjectTextBox.Size = new System.Drawing.Size(591, 13);
            this.subjectTextBox.TabIndex = 11;
            // 
            // fromTextBox
            // 
            this.fromTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fromTextBox.BackColor = System.Drawing.Color.White;
            this.fromTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fromTextBox.Enabled = false;
            this.fromTextBox.Location = new System.Drawing.Point(50, 4);
            this.fromTextBox.Name = "fromTextBox";
            this.fromTextBox.Size = new System.Drawing.Size(421, 13);
            this.fromTextBox.TabIndex = 10;
            // 
            // sentLabel
            // 
            this.sentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sentLabel.AutoSize = true;
            this.sentLabel.Location = new System.Drawing.Point(475, 3);
            this.sentLabel.Name = "sentLabel";
            this.sentLabel.Size = new System.Drawing.Size(39, 13);
            this.sentLabel.TabIndex = 8;
            this.sentLabel.Text = "Sent : ";
            // 
            // ccLabel
            // 
            this.ccLabel.AutoSize = true;
            this.ccLabel.Location = new System.Drawing.Point(4, 56);
            this.ccLabel.Name = "ccLabel";
            this.ccLabel.Size = new System.Drawing.Size(29, 13);
            this.ccLabel.TabIndex = 7;
            this.ccLabel.Text = "CC : ";
            // 
            // toLabel
            // 
            this.toLabel.AutoSize = true;
            this.toLabel.Location = new System.Drawing.Point(3, 38);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(29, 13);
            this.toLabel.TabIndex = 6;
            this.toLabel.Text = "To : ";
            // 
            // subjectLabel
            // 
            this.subjectLabel.AutoSize = true;
            this.subjectLabel.Location = new System.Drawing.Point(2, 19);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.Size = new System.Drawing.Size(52, 13);
            this.subjectLabel.TabIndex = 5;
            this.subjectLabel.Text = "Subject : ";
            // 
            // fromLabel
            // 
            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new System.Drawing.Point(3, 3);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(39, 13);
            this.fromLabel.TabIndex = 4;
            this.fromLabel.Text = "From : ";
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.logoPictureBox.BackColor = System.Drawing.Color.Gainsboro;
            this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("logoPictureBox.Image")));
            this.logoPictureBox.Location = new System.Drawing.Point(545, 32);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(374, 47);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoPictureBox.TabIndex = 4;
            this.logoPictureBox.TabStop = false;
            // 
            // ElnoTra
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(921, 699);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "ElnoTra";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mbox to Office365 Converter";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.ResumeLayout(false);
            this.messageSplitContainer.Panel1.ResumeLayout(false);
            this.messageSplitContainer.Panel2.ResumeLayout(false);
            this.messageSplitContainer.Panel2.PerformLayout();
            this.messageSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.messageListView)).EndInit();
            this.previewTabControl.ResumeLayout(false);
            this.bodyTabPage.ResumeLayout(false);
            this.attachmentsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private MenuStrip mainMenuStrip;
        private ToolStrip mainToolStrip;
        private StatusStrip statusStrip;
        private SplitContainer mainSplitContainer;
        private SplitContainer messageSplitContainer;

        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem browseFilesMenuItem;
        private TreeView mailBoxTreeView;
        private BrightIdeasSoftware.FastObjectListView messageListView;
        private BrightIdeasSoftware.OLVColumn attachmentColumn;
        private BrightIdeasSoftware.OLVColumn iconColumn;
        private BrightIdeasSoftware.OLVColumn numberColumn;
        private BrightIdeasSoftware.OLVColumn subjectColumn;
        private BrightIdeasSoftware.OLVColumn fromColumn;
        private WebBrowser bodyBrowser;
        private BrightIdeasSoftware.OLVColumn checkColumn;
        private ListView attachmentsListView;
        private Label sentLabel;
        private Label ccLabel;
        private Label toLabel;
        private Label subjectLabel;
        private Label fromLabel;
        private TextBox ccTextBox;
        private TextBox toTextBox;
        private TextBox subjectTextBox;
        private TextBox fromTextBox;
        private TextBox sentTextBox;
        private Panel separatorPanel;
        private ToolStripButton browseButton;
        private ToolStripSeparator separator1;
        private ToolStripButton supportButton;
        private ToolStripSeparator separator3;
        private ToolStripButton contactButton;
        private ToolStripSeparator separator4;
        private ToolStripButton exitButton;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem helpDocumentationMenuItem;
        private ToolStripMenuItem videoTutorialsMenuItem;
        private ToolStripMenuItem feedbackMenuItem;
        private ToolStripStatusLabel statusLabel;
        private ImageList treeImageList;
        private ImageList messageImageList;
        private ToolStripProgressBar progressBar;
        private TabControl previewTabControl;
        private TabPage bodyTabPage;
        private TabPage attachmentsTabPage;
        private ToolStripMenuItem activationMenuItem;
        private ToolStripButton uploadButton;
        private ToolStripSeparator separator2;
        private PictureBox logoPictureBox;
    }
}
