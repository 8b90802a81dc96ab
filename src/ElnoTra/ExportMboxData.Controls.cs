/*
 * Builds the export dialog's controls and provides the small methods that update its status label,
 * progress bar and message list. InitializeComponent creates and places the controls and attaches
 * the Browse, Start, Cancel, Load and FormClosing handlers. It wraps this work in
 * SuspendLayout/ResumeLayout and BeginInit/EndInit so layout runs once at the end. The
 * parameterless helpers act on CurrentLogEntry or ProgressBar, so the caller sets CurrentLogEntry
 * before using the list helpers. The nested classes carry the folder, file, percentage or count
 * that a status update needs, and reach the form through a FolderScanState's Owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElnoTra
{
    public partial class ExportMboxData : Form
    {
        /// <summary>
        /// The helpers below dereference MessageList, ProgressBar, statusLabel and StartButton,
        /// which are assigned only here, so this must run before any of them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportMboxData));
            this.SourcePathBox = new TextBox();
            this.SourceGroup = new GroupBox();
            this.BrowseButton = new Button();
            this.HelpLink = new LinkLabel();
            this.StartButton = new Button();
            this.CancelButton = new Button();
            this.ProgressBar = new ProgressBar();
            this.statusLabel = new Label();
            this.FolderBrowser = new FolderBrowserDialog();
            this.FormatLabel = new Label();
            this.formatComboBox = new ComboBox();
            this.StatusTitleLabel = new Label();
            this.ListLabel = new Label();
            this.MessageList = new BrightIdeasSoftware.FastObjectListView();
            this.PrimaryColumn = new BrightIdeasSoftware.OLVColumn();
            this.SecondaryColumn = new BrightIdeasSoftware.OLVColumn();
            this.TertiaryColumn = new BrightIdeasSoftware.OLVColumn();
            this.FooterLabel = new Label();
            this.SourceGroup.SuspendLayout();
            ((ISupportInitialize)(this.MessageList)).BeginInit();
            this.SuspendLayout();
            // 
            // SourcePathBox
            // 
            this.SourcePathBox.Enabled = false;
            this.SourcePathBox.Location = new Point(11, 16);
            this.SourcePathBox.Multiline = true;
            this.SourcePathBox.Name = StringLookup.Strings.Get(2830);
            this.SourcePathBox.Size = new Size(501, 29);
            this.SourcePathBox.TabIndex = 5;
            // 
            // SourceGroup
            // 
            this.SourceGroup.BackColor = Color.Transparent;
            this.SourceGroup.Controls.Add(this.BrowseButton);
            this.SourceGroup.Controls.Add(this.SourcePathBox);
            this.SourceGroup.Location = new Point(9, 33);
            this.SourceGroup.Name = StringLookup.Strings.Get(2850);
            this.SourceGroup.Size = new Size(605, 56);
            this.SourceGroup.TabIndex = 12;
            this.SourceGroup.TabStop = false;
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new Point(520, 15);
            this.BrowseButton.Name = StringLookup.Strings.Get(2872);
            this.BrowseButton.Size = new Size(75, 29);
            this.BrowseButton.TabIndex = 6;
            this.BrowseButton.Text = StringLookup.Strings.Get(2890);
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new EventHandler(this.BrowseFolder);
            // 
            // HelpLink
            // 
            this.HelpLink.AutoSize = true;
            this.HelpLink.BackColor = Color.Transparent;
            this.HelpLink.Font = new Font(StringLookup.Strings.Get(2906), 12.25F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.HelpLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this.HelpLink.Location = new Point(6, 11);
            this.HelpLink.Name = StringLookup.Strings.Get(2950);
            this.HelpLink.Size = new Size(111, 16);
            this.HelpLink.TabIndex = 13;
            this.HelpLink.TabStop = true;
            this.HelpLink.Text = StringLookup.Strings.Get(2974);
            // 
            // StartButton
            // 
            this.StartButton.FlatStyle = FlatStyle.Flat;
            this.StartButton.Image = ((Image)(resources.GetObject(StringLookup.Strings.Get(3014))));
            this.StartButton.Location = new Point(211, 507);
            this.StartButton.Name = StringLookup.Strings.Get(3044);
            this.StartButton.Size = new Size(129, 35);
            this.StartButton.TabIndex = 14;
            this.StartButton.Text = StringLookup.Strings.Get(20);
            this.StartButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new EventHandler(this.OnStartClick);
            // 
            // CancelButton
            // 
            this.CancelButton.FlatStyle = FlatStyle.Flat;
            this.CancelButton.Location = new Point(346, 507);
            this.CancelButton.Name = StringLookup.Strings.Get(3062);
            this.CancelButton.Size = new Size(85, 36);
            this.CancelButton.TabIndex = 15;
            this.CancelButton.Text = StringLookup.Strings.Get(3080);
            this.CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new EventHandler(this.ConfirmExit);
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new Point(8, 480);
            this.ProgressBar.Name = StringLookup.Strings.Get(3096);
            this.ProgressBar.Size = new Size(605, 18);
            this.ProgressBar.TabIndex = 17;
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = Color.Transparent;
            this.statusLabel.Font = new Font(StringLookup.Strings.Get(3124), 12.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.statusLabel.Location = new Point(166, 459);
            this.statusLabel.Name = StringLookup.Strings.Get(3136);
            this.statusLabel.Size = new Size(448, 13);
            this.statusLabel.TabIndex = 18;
            // 
            // FormatLabel
            // 
            this.FormatLabel.AutoSize = true;
            this.FormatLabel.BackColor = Color.Transparent;
            this.FormatLabel.Font = new Font(StringLookup.Strings.Get(2906), 12.25F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.FormatLabel.Location = new Point(6, 99);
            this.FormatLabel.Name = StringLookup.Strings.Get(3152);
            this.FormatLabel.Size = new Size(100, 16);
            this.FormatLabel.TabIndex = 20;
            this.FormatLabel.Text = StringLookup.Strings.Get(3168);
            // 
            // formatComboBox
            // 
            this.formatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.formatComboBox.FormattingEnabled = true;
            this.formatComboBox.Items.AddRange(new object[] {
            StringLookup.Strings.Get(166),
            StringLookup.Strings.Get(192),
            StringLookup.Strings.Get(218),
            StringLookup.Strings.Get(254)});
            this.formatComboBox.Location = new Point(9, 123);
            this.formatComboBox.Name = StringLookup.Strings.Get(3204);
            this.formatComboBox.Size = new Size(605, 21);
            this.formatComboBox.TabIndex = 21;
            // 
            // StatusTitleLabel
            // 
            this.StatusTitleLabel.AutoSize = true;
            this.StatusTitleLabel.BackColor = Color.Transparent;
            this.StatusTitleLabel.Font = new Font(StringLookup.Strings.Get(3226), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.StatusTitleLabel.Location = new Point(5, 459);
            this.StatusTitleLabel.Name = StringLookup.Strings.Get(3244);
            this.StatusTitleLabel.Size = new Size(160, 13);
            this.StatusTitleLabel.TabIndex = 22;
            this.StatusTitleLabel.Text = StringLookup.Strings.Get(3260);
            // 
            // ListLabel
            // 
            this.ListLabel.AutoSize = true;
            this.ListLabel.BackColor = Color.Transparent;
            this.ListLabel.Font = new Font(StringLookup.Strings.Get(3226), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ListLabel.Location = new Point(9, 150);
            this.ListLabel.Name = StringLookup.Strings.Get(3314);
            this.ListLabel.Size = new Size(37, 14);
            this.ListLabel.TabIndex = 24;
            this.ListLabel.Text = StringLookup.Strings.Get(3330);
            // 
            // MessageList
            // 
            this.MessageList.AllColumns.Add(this.PrimaryColumn);
            this.MessageList.AllColumns.Add(this.SecondaryColumn);
            this.MessageList.AllColumns.Add(this.TertiaryColumn);
            this.MessageList.AllowColumnReorder = true;
            this.MessageList.AllowDrop = true;
            this.MessageList.BorderStyle = BorderStyle.FixedSingle;
            this.MessageList.CellEditUseWholeCell = false;
            this.MessageList.Columns.AddRange(new ColumnHeader[] {
            this.PrimaryColumn,
            this.SecondaryColumn,
            this.TertiaryColumn});
            this.MessageList.Cursor = Cursors.Default;
            this.MessageList.FullRowSelect = true;
            this.MessageList.GridLines = true;
            this.MessageList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.MessageList.HeaderUsesThemes = true;
            this.MessageList.HeaderWordWrap = true;
            this.MessageList.HideSelection = false;
            this.MessageList.HighlightBackgroundColor = Color.Empty;
            this.MessageList.HighlightForegroundColor = Color.Empty;
            this.MessageList.IncludeColumnHeadersInCopy = true;
            this.MessageList.Location = new Point(9, 170);
            this.MessageList.Name = StringLookup.Strings.Get(3342);
            this.MessageList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.MessageList.ShowGroups = false;
            this.MessageList.ShowImagesOnSubItems = true;
            this.MessageList.Size = new Size(606, 279);
            this.MessageList.TabIndex = 23;
            this.MessageList.UseCompatibleStateImageBehavior = false;
            this.MessageList.UseExplorerTheme = true;
            this.MessageList.UseFiltering = true;
            this.MessageList.View = View.Details;
            this.MessageList.VirtualMode = true;
            // 
            // PrimaryColumn
            // 
            this.PrimaryColumn.AspectName = StringLookup.Strings.Get(3384);
            this.PrimaryColumn.FillsFreeSpace = true;
            this.PrimaryColumn.Text = StringLookup.Strings.Get(3410);
            this.PrimaryColumn.Width = 181;
            // 
            // SecondaryColumn
            // 
            this.SecondaryColumn.AspectName = StringLookup.Strings.Get(3436);
            this.SecondaryColumn.Text = StringLookup.Strings.Get(3480);
            this.SecondaryColumn.Width = 150;
            // 
            // TertiaryColumn
            // 
            this.TertiaryColumn.AspectName = StringLookup.Strings.Get(3510);
            this.TertiaryColumn.Text = StringLookup.Strings.Get(3552);
            this.TertiaryColumn.Width = 100;
            // 
            // FooterLabel
            // 
            this.FooterLabel.AutoSize = true;
            this.FooterLabel.BackColor = Color.Transparent;
            this.FooterLabel.Font = new Font(StringLookup.Strings.Get(2906), 10.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FooterLabel.ForeColor = Color.Teal;
            this.FooterLabel.Location = new Point(12, 518);
            this.FooterLabel.Name = StringLookup.Strings.Get(3588);
            this.FooterLabel.Size = new Size(97, 17);
            this.FooterLabel.TabIndex = 30;
            this.FooterLabel.Text = StringLookup.Strings.Get(3614);
            // 
            // ExportMboxData
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(626, 554);
            this.Controls.Add(this.FooterLabel);
            this.Controls.Add(this.ListLabel);
            this.Controls.Add(this.MessageList);
            this.Controls.Add(this.StatusTitleLabel);
            this.Controls.Add(this.formatComboBox);
            this.Controls.Add(this.FormatLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.HelpLink);
            this.Controls.Add(this.SourceGroup);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject(StringLookup.Strings.Get(3644))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringLookup.Strings.Get(3668);
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringLookup.Strings.Get(3700);
            this.Load += new EventHandler(this.ExportMboxData_Load);
            this.FormClosing += new FormClosingEventHandler(this.StopWorkerOnClose);
            this.SourceGroup.ResumeLayout(false);
            this.SourceGroup.PerformLayout();
            ((ISupportInitialize)(this.MessageList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void DisableStartButton()
        {
            StartButton.Enabled = false;
        }

        /// <summary>
        /// Appends CurrentLogEntry as a new row, refreshes it so its column values are read, then
        /// scrolls to it; a null entry does nothing.
        /// </summary>
        private void AddEntryToList()
        {
            if (CurrentLogEntry != null)
            {
                MessageList.AddObject(CurrentLogEntry);
                MessageList.RefreshObject(CurrentLogEntry);
                // EnsureVisible takes a row index, so count minus one is the last row: with 3 rows
                // it scrolls to index 2, the entry just added.
                MessageList.EnsureVisible(MessageList.GetItemCount() - 1);
            }
        }

        /// <summary>
        /// Redraws only the row of CurrentLogEntry so changed fields show in its columns; a null
        /// entry is skipped.
        /// </summary>
        private void RefreshCurrentEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        /// <summary>
        /// Marquee style animates without reading Value, for work of unknown length; the Blocks
        /// helpers switch back so percentages set through Value show.
        /// </summary>
        private void ShowMarqueeProgress()
        {
            ProgressBar.Style = ProgressBarStyle.Marquee;
        }

        private void RedrawCurrentEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        private void ShowBlockProgress()
        {
            ProgressBar.Style = ProgressBarStyle.Blocks;
        }

        /// <summary>
        /// Same steps as AddEntryToList: add, refresh, then scroll to the last row.
        /// </summary>
        private void AddLoggedEntry()
        {
            if (CurrentLogEntry != null)
            {
                MessageList.AddObject(CurrentLogEntry);
                MessageList.RefreshObject(CurrentLogEntry);
                MessageList.EnsureVisible(MessageList.GetItemCount() - 1);
            }
        }

        private void UpdateLoggedEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        private void StartMarqueeAnimation()
        {
            ProgressBar.Style = ProgressBarStyle.Marquee;
        }

        private void RefreshLoggedEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        private void ResetBlockProgress()
        {
            ProgressBar.Style = ProgressBarStyle.Blocks;
        }

        private void AddPendingEntry()
        {
            if (CurrentLogEntry != null)
            {
                MessageList.AddObject(CurrentLogEntry);
                MessageList.RefreshObject(CurrentLogEntry);
                MessageList.EnsureVisible(MessageList.GetItemCount() - 1);
            }
        }

        private void RefreshPendingEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        private void EnableMarqueeStyle()
        {
            ProgressBar.Style = ProgressBarStyle.Marquee;
        }

        private void RedrawPendingEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        private void EnableBlockStyle()
        {
            ProgressBar.Style = ProgressBarStyle.Blocks;
        }

        private void AddQueuedEntry()
        {
            if (CurrentLogEntry != null)
            {
                MessageList.AddObject(CurrentLogEntry);
                MessageList.RefreshObject(CurrentLogEntry);
                MessageList.EnsureVisible(MessageList.GetItemCount() - 1);
            }
        }

        private void RefreshQueuedEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        private void SetMarqueeStyle()
        {
            ProgressBar.Style = ProgressBarStyle.Marquee;
        }

        private void RedrawQueuedEntry()
        {
            if (CurrentLogEntry != null)
                MessageList.RefreshObject(CurrentLogEntry);
        }

        private void SetBlockStyle()
        {
            ProgressBar.Style = ProgressBarStyle.Blocks;
        }

        /// <summary>
        /// Puts the form back in its idle state after an export, re-enabling Start and clearing the
        /// status, then shows a message box titled with the product title.
        /// </summary>
        private void ShowCompletionMessage()
        {
            StartButton.Enabled = true;
            statusLabel.Text = "";
            // The ampersand makes Alt+E the button's access key.
            StartButton.Text = "&Export";
            MessageBox.Show("All Mails Export Successfully", ProductDetails.pd_title);
        }

        /// <summary>
        /// Bundles a folder with the form so ShowFolderStatus can run with no arguments.
        /// </summary>
        private sealed class FolderScanState
        {
            public clsFolderList Folder;
            public ExportMboxData Owner;

            public void ShowFolderStatus()
            {
                Owner.ProgressBar.Style = ProgressBarStyle.Blocks;
                // The status reads as the folder's full tree path between two looked-up strings,
                // so Folder.TreeNode must be set.
                Owner.statusLabel.Text = StringLookup.Strings.Get(322) + Folder.TreeNode.FullPath + StringLookup.Strings.Get(364);
            }
        }

        private sealed class MboxMessageCounter
        {
            /// <summary>
            /// Written straight to ProgressBar.Value, so it must stay within the bar's Minimum and
            /// Maximum, 0 to 100 unless changed, or that assignment throws.
            /// </summary>
            public int Percent;
        }

        private sealed class FileUpdateScope
        {
            public MboxMessageCounter ProgressState;
            public FolderScanState FolderContext;
            public System.IO.FileInfo File;

            public void ShowFileStatus()
            {
                // Redraws the current log entry's row before showing the file's full path in the
                // status label.
                FolderContext.Owner.MessageList.RefreshObject(FolderContext.Owner.CurrentLogEntry);
                FolderContext.Owner.statusLabel.Text = StringLookup.Strings.Get(434) + File.FullName + StringLookup.Strings.Get(364);
            }
        }

        private sealed class MboxMessageBuild
        {
            public FileUpdateScope FileContext;
            public MboxMessageCounter ProgressContext;
            public FolderScanState FolderStatusContext;
            public string StatusText;

            public void ShowProgressStatus()
            {
                FolderStatusContext.Owner.ProgressBar.Value = ProgressContext.Percent;
                // With Percent 40 the text is string 388, then 40, string 422, StatusText and
                // string 364, joined with no separators.
                FolderStatusContext.Owner.statusLabel.Text = string.Concat(new object[] { StringLookup.Strings.Get(388), ProgressContext.Percent, StringLookup.Strings.Get(422), StatusText, StringLookup.Strings.Get(364) });
            }
        }

        private sealed class CountScope
        {
            /// <summary>
            /// Holds a running count shown by ShowCountStatus.
            /// </summary>
            public int Count;
        }

        private sealed class CountUpdateScope
        {
            public CountScope CountContext;
            public FolderScanState CountFolderContext;
            public string CountStatusText;

            public void ShowCountStatus()
            {
                // Builds the same text as ShowProgressStatus but with Count, and leaves the
                // progress bar unchanged.
                CountFolderContext.Owner.statusLabel.Text = string.Concat(new object[] { StringLookup.Strings.Get(388), CountContext.Count, StringLookup.Strings.Get(422), CountStatusText, StringLookup.Strings.Get(364) });
            }
        }

        private sealed partial class FolderScope
        {
            public clsFolderList Folder;
            public ExportMboxData Owner;
        }
    }
}
