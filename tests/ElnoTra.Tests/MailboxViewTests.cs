/*
 * Exercises the mailbox tree and the message list of the main window against a fresh copy of the
 * sample folder. Each test opens a copy made by Gui.CopySample, reads private controls by name
 * through Gui.Field, and waits with Gui.WaitFor where a control is filled only after a selection.
 * Selecting a node fills the FastObjectListView. Selecting a row fills the header boxes and the
 * attachment list, and writes the body and the attachments into the window's EDBTempPath.
 * Descendants and Cells flatten the tree and trim list rows to the columns being compared.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElnoTra.Tests
{
    public class MailboxViewTests
    {
        [Fact]
        public void BrowseLoadsTheFolderTreeAllTicked()
        {
            string folder = Gui.CopySample();
            using (ElnoTra window = Gui.OpenMailbox(folder))
            {
                TreeView tree = Gui.Field<TreeView>(window, "mailBoxTreeView");
                TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal(folder, root.Text);
                // False sorts before true, so the folders Archive and Saved come first and then
                // everything is ordered by name. The test therefore does not depend on the order
                // the tree uses.
                Assert.Equal(new[] { "Archive", "Saved", "Inbox.mbox" }, root.Nodes.Cast<TreeNode>().Select(node => node.Text).OrderBy(text => text != "Archive" && text != "Saved").ThenBy(text => text));
                // The Archive folder holds exactly one mailbox, Old.mbox.
                Assert.Equal("Old.mbox", Gui.FindNode(root, "Archive").Nodes.Cast<TreeNode>().Single().Text);
                // Descendants leaves out the root itself, so this checks that every node below the
                // root is ticked.
                Assert.True(Descendants(root).All(node => node.Checked));
            }
        }

        [Fact]
        public void CancellingTheBrowseDialogLoadsNothing()
        {
            using (ElnoTra window = Gui.OpenMainWindow())
            using (Dialogs dialogs = new Dialogs(form => ((Button)form.Controls["cancelButton"]).PerformClick()))
            {
                Gui.Field<ToolStripMenuItem>(window, "browseFilesMenuItem").PerformClick();
                // DoEvents runs any messages queued by the menu click before the tree is
                // inspected.
                Application.DoEvents();
                Assert.Empty(Gui.Field<TreeView>(window, "mailBoxTreeView").Nodes);
                // Cancelling also shows no message box.
                Assert.Empty(dialogs.Texts);
            }
        }

        [Fact]
        public void SelectingAMailboxOrAFolderListsItsMessages()
        {
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            {
                BrightIdeasSoftware.FastObjectListView list = Gui.SelectNode(window, "Inbox.mbox", 3);
                // Cells drops the first three subitems, so each row reads index, subject and
                // sender. The sender is formatted as "\"Name\" <address>;", with a closing
                // semicolon.
                Assert.Equal(new[] { "0", "Plain hello", "\"Alice Smith\" <alice@example.com>;" }, Cells(list, 0));
                Assert.Equal(new[] { "2", "Newsletter", "\"Carol\" <carol@example.com>;" }, Cells(list, 2));
                // Rows 0 and 2 use image key "6", while row 1, the message with report.csv
                // attached, uses "1".
                Assert.Equal(new[] { "6", "1", "6" }, Enumerable.Range(0, 3).Select(row => list.Items[row].ImageKey));

                list = Gui.SelectNode(window, "Saved", 2);
                // Subjects are sorted because the order of the Saved folder's messages is not
                // checked.
                Assert.Equal(new[] { "Saved one", "Saved two" }, Enumerable.Range(0, 2).Select(row => Cells(list, row)[1]).OrderBy(s => s));
            }
        }

        [Fact]
        public void SelectingAMessageShowsItsHeadersAttachmentsAndBody()
        {
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            {
                BrightIdeasSoftware.FastObjectListView list = Gui.SelectNode(window, "Inbox.mbox", 3);
                // The path is read once, because every selected message writes its body and
                // attachments into this folder.
                string temp = window.EDBTempPath;
                list.Items[1].Selected = true;
                // The viewer fills after the selection, so the subject is polled before the other
                // boxes are read.
                Gui.WaitFor(() => Gui.Field<TextBox>(window, "subjectTextBox").Text == "Report attached");
                Assert.Equal("\"Bob Jones\" <bob@example.com>;", Gui.Field<TextBox>(window, "fromTextBox").Text);
                // The To box shows the header as written, without added quotes, unlike the From
                // box.
                Assert.Equal("Alice Smith <alice@example.com>", Gui.Field<TextBox>(window, "toTextBox").Text);
                ListView attachments = Gui.Field<ListView>(window, "attachmentsListView");
                Assert.Equal("report.csv", attachments.Items.Cast<ListViewItem>().Single().Text);
                // A negative ImageIndex would mean the attachment has no icon.
                Assert.True(attachments.Items[0].ImageIndex >= 0);
                // The attachment is saved decoded, with its line feeds kept as they are.
                Assert.Equal("region,total\nnorth,42\n", File.ReadAllText(Path.Combine(temp, "report.csv")));
                Assert.Contains("The report is attached.", File.ReadAllText(Path.Combine(temp, "email_body.txt")));

                // Row 1 is deselected first so that only row 0 is selected when the viewer
                // updates.
                list.Items[1].Selected = false;
                list.Items[0].Selected = true;
                Gui.WaitFor(() => Gui.Field<TextBox>(window, "subjectTextBox").Text == "Plain hello");
                // Several recipients are joined with ";", and a bare address is kept without angle
                // brackets.
                Assert.Equal("Bob Jones <bob@example.com>;carol@example.com;", Gui.Field<TextBox>(window, "toTextBox").Text);
                Assert.Equal("\"Dave\" <dave@example.com>;", Gui.Field<TextBox>(window, "ccTextBox").Text);
                // Showing a message without attachments empties the list that the previous message
                // filled.
                Assert.Empty(attachments.Items);

                list.Items[0].Selected = false;
                list.Items[2].Selected = true;
                Gui.WaitFor(() => Gui.Field<TextBox>(window, "subjectTextBox").Text == "Newsletter");
                // An HTML body is saved with its tags left in place.
                Assert.Contains("News in <b>HTML</b>.", File.ReadAllText(Path.Combine(temp, "email_body.txt")));
            }
        }

        [Fact]
        public void TheLastMessagePreviewsTheFilesLastLine()
        {
            string folder = Gui.CopySample();
            // The message is the only one in the file, and its body ends without a line break at
            // the end of the file.
            File.WriteAllText(Path.Combine(folder, "Notes.mbox"), "From - Fri Jan 10 10:00:00 2025\r\nFrom: Bob <bob@example.com>\r\nSubject: Reminder\r\n\r\nDo not forget the meeting at three.");
            using (ElnoTra window = Gui.OpenMailbox(folder))
            {
                Gui.SelectNode(window, "Notes.mbox", 1).Items[0].Selected = true;
                Gui.WaitFor(() => Gui.Field<TextBox>(window, "subjectTextBox").Text == "Reminder");
                // The unterminated last line must still reach the saved body.
                Assert.Contains("Do not forget the meeting at three.", File.ReadAllText(Path.Combine(window.EDBTempPath, "email_body.txt")));
            }
        }

        [Fact]
        public void TickingANodeTicksItsChildren()
        {
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            {
                TreeNode root = Gui.Field<TreeView>(window, "mailBoxTreeView").Nodes[0];
                // Unticking the root unticks its whole subtree.
                root.Checked = false;
                Assert.True(Descendants(root).All(node => !node.Checked));
                // Ticking Saved again ticks only the nodes under Saved.
                Gui.FindNode(root, "Saved").Checked = true;
                Assert.True(Descendants(Gui.FindNode(root, "Saved")).All(node => node.Checked));
                // FindNode takes a backslash path here to reach a node below Archive, which stays
                // unticked.
                Assert.False(Gui.FindNode(root, "Archive\\Old.mbox").Checked);
            }
        }

        private static TreeNode[] Descendants(TreeNode node)
        {
            // Pre-order and depth first: each child comes before its own subtree, and the starting
            // node is left out.
            return node.Nodes.Cast<TreeNode>().SelectMany(child => new[] { child }.Concat(Descendants(child))).ToArray();
        }

        private static string[] Cells(ListView list, int row)
        {
            // Skip(3) drops the first three subitems, including the item's own text, so the result
            // starts at the fourth column.
            return list.Items[row].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(3).Select(cell => cell.Text).ToArray();
        }
    }
}
