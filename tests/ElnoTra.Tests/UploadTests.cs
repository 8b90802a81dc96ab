/*
 * Drives the upload dialog against a local directory tree that serves as the mail account.
 * NewAccount creates one account folder and points ELNOTRA_O365_ROOT at the tree. Upload opens the
 * dialog from the toolbar, types the credentials and clicks Connect. When the completion,
 * connection or validation message appears, it reads the log list and clicks Back. The tests then
 * check the log counts and the folders, .eml and .props files that the upload wrote under the
 * account.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElnoTra.Tests
{
    public class UploadTests
    {
        /// <summary>
        /// A store with the one account alice@example.com, for the Office 365 stand-in.
        /// </summary>
        internal static string NewAccount()
        {
            // The tree sits beside the sample copy. Only one account directory is created in it,
            // so any other address has no directory.
            string store = Gui.CopySample() + "-o365";
            Directory.CreateDirectory(Path.Combine(store, "alice@example.com"));
            // The variable is set for the whole process, so it stays in force until another test
            // sets it again.
            Environment.SetEnvironmentVariable("ELNOTRA_O365_ROOT", store);
            return Path.Combine(store, "alice@example.com");
        }

        /// <summary>
        /// Toolbar Upload O365, the e-mail and password typed and Connect clicked; the dialog is
        /// closed through Back once the upload has completed or the connection failed. Gives the
        /// log rows as "path=count".
        /// </summary>
        internal static List<string> Upload(ElnoTra window, Dialogs dialogs, string email, string password)
        {
            ExportOffice365 upload = null;
            List<string> rows = new List<string>();
            // Yes is given as the answer to any question box the upload shows.
            dialogs.Answer = DialogResult.Yes;
            dialogs.AfterMessage = text =>
            {
                // Only completion, connection failure and "Please ..." validation messages end the
                // dialog. Other messages leave it open.
                if (text == "Exporting Operation has been Completed!" || text.StartsWith("Can Not Connect") || text.StartsWith("Please"))
                {
                    ListView list = Gui.Field<ListView>(upload, "fastObjectListView1");
                    // Each log row joins columns 1 and 2, for example "<folder>\Inbox.mbox=3".
                    rows.AddRange(Enumerable.Range(0, list.VirtualListSize).Select(row => list.Items[row].SubItems[1].Text + "=" + list.Items[row].SubItems[2].Text));
                    // BeginInvoke delays the Back click until the message box has returned.
                    upload.BeginInvoke((MethodInvoker)(() => Gui.Field<Button>(upload, "btnBack").PerformClick()));
                }
            };
            dialogs.Handler = form =>
            {
                // The form is kept so that AfterMessage can reach its log list.
                upload = (ExportOffice365)form;
                Gui.Field<TextBox>(upload, "txtEmailId").Text = email;
                Gui.Field<TextBox>(upload, "txtPassword").Text = password;
                Gui.Field<Button>(upload, "btnConnect").PerformClick();
            };
            Gui.Field<ToolStrip>(window, "mainToolStrip").Items["uploadButton"].PerformClick();
            return rows;
        }

        [Fact]
        public void UploadCreatesEveryTickedNodesMessagesAsReadItems()
        {
            string folder = Gui.CopySample();
            Gui.WriteBulkMbox(Path.Combine(folder, "Big.mbox"), 35);
            string account = NewAccount();
            using (ElnoTra window = Gui.OpenMailbox(folder))
            using (Dialogs dialogs = new Dialogs())
            {
                // Unticking Archive leaves its whole subtree out of the upload.
                Gui.FindNode(Gui.Field<TreeView>(window, "mailBoxTreeView").Nodes[0], "Archive").Checked = false;
                List<string> rows = Upload(window, dialogs, "alice@example.com", "secret");

                // Log paths join the mailbox folder and the node path with a backslash.
                Assert.Contains(folder + "\\Inbox.mbox=3", rows);
                // The log count and the number of .eml files written for Big.mbox must both be 31.
                Assert.Contains(folder + "\\Big.mbox=31", rows);
                Assert.DoesNotContain(rows, row => row.Contains("Archive"));
                // Each ticked mailbox or folder becomes one directory named after its node, placed
                // directly under the account.
                Assert.Equal(new[] { "Big.mbox", "Inbox.mbox", "Saved" }, Directory.GetDirectories(account).Select(Path.GetFileName).OrderBy(name => name));
                Assert.Equal("IPF.Note", File.ReadAllText(Path.Combine(account, "Inbox.mbox", ".folderclass")));
                string[] inbox = Directory.GetFiles(Path.Combine(account, "Inbox.mbox"), "*.eml").OrderBy(name => name).ToArray();
                // Item files sorted by name follow the mailbox order.
                Assert.Equal(new[] { "Plain hello", "Report attached", "Newsletter" }, inbox.Select(item => Mime.Parse(item).MainEntity.Subject));
                Assert.StartsWith("From: Alice Smith", File.ReadAllText(inbox[0]));
                Assert.Equal("report.csv", Mime.Parse(inbox[1]).Attachments.Single().ContentDisposition_FileName);
                // Each item has a .props file beside it. The first item's file holds exactly the
                // line "3591:Integer=1".
                Assert.Equal(new[] { "3591:Integer=1" }, File.ReadAllLines(Path.ChangeExtension(inbox[0], ".props")));
                Assert.Equal(31, Directory.GetFiles(Path.Combine(account, "Big.mbox"), "*.eml").Length);
                Assert.Equal(new[] { "Saved one", "Saved two" }, Directory.GetFiles(Path.Combine(account, "Saved"), "*.eml").Select(item => Mime.Parse(item).MainEntity.Subject).OrderBy(s => s));
                Assert.Single(Directory.GetFiles(Path.Combine(account, "Saved", "first.eml"), "*.eml"));

                dialogs.Texts.Clear();
                // A second upload to the same account reuses the three directories and adds new
                // items, so Inbox.mbox goes from 3 files to 6.
                Upload(window, dialogs, "alice@example.com", "secret");
                Assert.Contains("Exporting Operation has been Completed!", dialogs.Texts);
                Assert.Equal(new[] { "Big.mbox", "Inbox.mbox", "Saved" }, Directory.GetDirectories(account).Select(Path.GetFileName).OrderBy(name => name));
                Assert.Equal(6, Directory.GetFiles(Path.Combine(account, "Inbox.mbox"), "*.eml").Length);
            }
        }

        [Fact]
        public void AMessageTheServerRefusesIsNotCountedAsSaved()
        {
            string folder = Gui.CopySample();
            string account = NewAccount();
            // The place of the folder's first item is taken, so the server refuses every save.
            Directory.CreateDirectory(Path.Combine(account, "Inbox.mbox", "000001.eml"));
            using (ElnoTra window = Gui.OpenMailbox(folder))
            using (Dialogs dialogs = new Dialogs())
            {
                List<string> rows = Upload(window, dialogs, "alice@example.com", "secret");
                // The refused folder logs 0 while the other folders carry on, so Old.mbox still
                // logs 1.
                Assert.Contains(folder + "\\Inbox.mbox=0", rows);
                Assert.Contains(folder + "\\Archive\\Old.mbox=1", rows);
            }
        }

        [Fact]
        public void AnAccountThatIsNotThereCannotConnect()
        {
            string account = NewAccount();
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            using (Dialogs dialogs = new Dialogs())
            {
                // An address with no directory under the tree cannot connect.
                Upload(window, dialogs, "nobody@example.com", "secret");
                Assert.Contains(dialogs.Texts, text => text.StartsWith("Can Not Connect Office 365 Account"));
                // The existing account directory is left empty.
                Assert.Empty(Directory.GetFileSystemEntries(account));
            }
        }

        [Theory]
        [InlineData("", "secret", "Please enter Email Address")]
        [InlineData("alice@example.com", "", "Please enter Password")]
        [InlineData("alice.example.com", "secret", "Please Enter Valid Email Address")]
        public void ConnectChecksTheEmailAndPasswordFirst(string email, string password, string message)
        {
            // Each case breaks one input, such as a missing "@", so Connect stops before writing
            // anything.
            string account = NewAccount();
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            using (Dialogs dialogs = new Dialogs())
            {
                Upload(window, dialogs, email, password);
                // The validation message must be the first message shown.
                Assert.Equal(message, dialogs.Texts.First());
                Assert.Empty(Directory.GetFileSystemEntries(account));
            }
        }
    }
}
