/*
 * Drives the export dialog from the main window's File menu and checks the zip-based store that it
 * writes into the destination folder. StartExport reaches the dialog through the Dialogs handler,
 * puts the destination straight into a private field and clicks Start. Dialogs answers each
 * message box and passes its text to the test's callback. Export also clicks the button again on
 * completion, waits until the .pst archive can be opened and reads it back with
 * StoredMessage.ReadStore. The tests cover which tree nodes are written, the 31-message cap per
 * folder, a second load, a destination that does not exist and the Cancel confirmation.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ElnoTra.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// File → Export In Single Click with the destination that Browse would set, and Start;
        /// each message box's text then goes to afterMessage with the dialog. Returns the dialog
        /// once it has closed.
        /// </summary>
        private static ExportMboxData StartExport(ElnoTra window, string destination, Dialogs dialogs, System.Action<ExportMboxData, string> afterMessage)
        {
            // The handler sets this before the deadline starts, so the Tick and AfterMessage
            // lambdas, which capture the variable, see the dialog.
            ExportMboxData export = null;
            // An export that never completes closes after a minute, so that the test fails.
            using (Timer deadline = new Timer { Interval = 60000 })
            {
                deadline.Tick += (sender, e) => export.Close();
                // Bound here because the callback needs the dialog, which exists only once the
                // handler has run.
                dialogs.AfterMessage = text => afterMessage(export, text);
                dialogs.Handler = form =>
                {
                    export = (ExportMboxData)form;
                    // The destination goes straight into the private field, so the Browse folder
                    // picker never opens.
                    Gui.SetField(export, "mboxFileName", destination);
                    Gui.Field<Button>(export, "StartButton").PerformClick();
                    deadline.Start();
                };
                // The deadline timer is disposed as soon as this click returns, so the deadline
                // covers only what runs inside the click.
                Gui.Field<ToolStripMenuItem>(window, "exportMenuItem").PerformClick();
            }
            return export;
        }

        /// <summary>
        /// StartExport, and the button again once it reads Completed.
        /// </summary>
        private static Dictionary<string, List<StoredMessage>> Export(ElnoTra window, string destination, Dialogs dialogs, out int logRows)
        {
            // This stays -1 when the completion message never arrives, so the row assertions fail
            // instead of passing by default.
            int rows = -1;
            StartExport(window, destination, dialogs, (export, text) =>
            {
                if (text == "Data export completed!")
                {
                    // The rows are counted when the completion text is seen, before the dialog is
                    // clicked again or closed.
                    rows = Gui.Field<BrightIdeasSoftware.FastObjectListView>(export, "MessageList").GetItemCount();
                    // Dialogs queues the box's DialogResult before it calls this, so the queued
                    // click runs after the box has been answered and not inside its handling.
                    export.BeginInvoke((MethodInvoker)(() => Gui.Field<Button>(export, "StartButton").PerformClick()));
                }
            });
            // Single throws unless exactly one .pst file was written, so a missing or extra store
            // fails here.
            string store = Directory.GetFiles(destination, "*.pst").Single();
            // Any exception while opening counts as not ready yet, so this waits until the
            // finished archive can be read; WaitFor gives up after its default 30 seconds.
            Gui.WaitFor(() => { try { ZipFile.OpenRead(store).Dispose(); return true; } catch { return false; } });
            logRows = rows;
            return StoredMessage.ReadStore(store);
        }

        [Fact]
        public void ExportWritesEveryTickedNodeIntoThePstStore()
        {
            string folder = Gui.CopySample();
            // The export writes into a sibling folder that is created beforehand; a destination
            // that does not exist is the failure case tested further down.
            string destination = folder + "-out";
            Directory.CreateDirectory(destination);
            using (ElnoTra window = Gui.OpenMailbox(folder))
            using (Dialogs dialogs = new Dialogs())
            {
                // Unticking Archive keeps it out of the store, so no Archive key appears in the
                // expected folder list below.
                Gui.FindNode(Gui.Field<TreeView>(window, "mailBoxTreeView").Nodes[0], "Archive").Checked = false;
                int logRows;
                Dictionary<string, List<StoredMessage>> store = Export(window, destination, dialogs, out logRows);

                // Two message boxes come up, in this order; the first one's text is compared as it
                // stands.
                Assert.Equal(new[] { "58", "Data export completed!" }, dialogs.Texts);
                Assert.Equal(5, logRows);
                // Ordinal order puts keys starting with '/' (0x2F) before letters. The folders
                // written from the mailbox therefore come first, followed by the predefined
                // folders, whose keys lack the leading '/'.
                Assert.Equal(new[] { "/", "/Inbox.mbox/", "/Saved/", "/Saved/first.eml/", "/Saved/second.eml/", "Calendar/", "Contacts/", "Drafts/", "Journal/", "Outbox/", "Sent Items/", "Tasks/" },
                    store.Keys.OrderBy(name => name, System.StringComparer.Ordinal));
                List<StoredMessage> inbox = store["/Inbox.mbox/"];
                Assert.Equal(new[] { "Plain hello", "Report attached", "Newsletter" }, inbox.Select(message => message.Subject));
                Assert.Equal("alice@example.com", inbox[0].SenderEmail);
                Assert.Equal(new[] { "bob@example.com", "carol@example.com", "dave@example.com" }, inbox[0].RecipientEmails.OrderBy(email => email));
                Assert.Contains("Dave", inbox[0].DisplayCc);
                Assert.Contains("Hello Bob, this is plain text.", inbox[0].Body);
                Assert.Equal("region,total\nnorth,42\n", Encoding.ASCII.GetString(inbox[1].Attachments["report.csv"]));
                Assert.Contains("News in <b>HTML</b>.", inbox[2].Html);
                Assert.Equal("Saved one", store["/Saved/first.eml/"].Single().Subject);
                // Each .eml file under Saved becomes a folder of its own holding one message, so
                // Saved itself holds none.
                Assert.Empty(store["/Saved/"]);
            }
        }

        [Fact]
        public void TheLimitedVersionExportsAtMost31MessagesAFolder()
        {
            string folder = Gui.CopySample();
            // The mbox gets 35 messages, four more than the limited version exports.
            Gui.WriteBulkMbox(Path.Combine(folder, "Big.mbox"), 35);
            string destination = folder + "-out";
            Directory.CreateDirectory(destination);
            using (ElnoTra window = Gui.OpenMailbox(folder))
            using (Dialogs dialogs = new Dialogs())
            {
                int logRows;
                List<StoredMessage> bulk = Export(window, destination, dialogs, out logRows)["/Big.mbox/"];
                // Only Bulk 1 to Bulk 31 come through, in the order of the file.
                Assert.Equal(Enumerable.Range(1, 31).Select(i => "Bulk " + i), bulk.Select(message => message.Subject));
            }
        }

        [Fact]
        public void ASecondLoadExportsAndUploadsOnlyTheSecondFolder()
        {
            // A folder of its own holding only Big.mbox, with two messages, is loaded after a
            // fresh sample copy.
            string second = Gui.CopySample() + "-second";
            Directory.CreateDirectory(second);
            Gui.WriteBulkMbox(Path.Combine(second, "Big.mbox"), 2);
            Directory.CreateDirectory(second + "-out");
            string account = UploadTests.NewAccount();
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            using (Dialogs dialogs = new Dialogs())
            {
                Gui.Load(window, second);
                int logRows;
                Dictionary<string, List<StoredMessage>> store = Export(window, second + "-out", dialogs, out logRows);
                Assert.Equal(new[] { "Bulk 1", "Bulk 2" }, store["/Big.mbox/"].Select(message => message.Subject));
                // Two messages in all shows that the sample loaded first was not exported again.
                Assert.Equal(2, store.Values.Sum(messages => messages.Count));

                UploadTests.Upload(window, dialogs, "alice@example.com", "secret");
                // Only Big.mbox is created in the account's folder, so the upload also skipped the
                // first load.
                Assert.Equal(new[] { "Big.mbox" }, Directory.GetDirectories(account).Select(Path.GetFileName));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(account, "Big.mbox"), "*.eml").Length);
            }
        }

        [Fact]
        public void AStoreThatCannotBeCreatedIsReportedAndStartWorksAgain()
        {
            // This folder is never created, so the export cannot create its store there.
            string missing = Gui.CopySample() + "-missing";
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            using (Dialogs dialogs = new Dialogs())
            {
                ExportMboxData export = StartExport(window, missing, dialogs, (form, text) =>
                {
                    // Any message but the first closes the dialog; the close is queued so that the
                    // box is answered first.
                    if (text != "58")
                    {
                        form.BeginInvoke((MethodInvoker)(() => form.Close()));
                    }
                });
                // Only the first message and the failure report appear, and the report names the
                // missing path.
                Assert.Equal(2, dialogs.Texts.Count);
                Assert.Contains(missing, dialogs.Texts[1]);
                // Start can be clicked again after the failure.
                Assert.True(Gui.Field<Button>(export, "StartButton").Enabled);
            }
        }

        [Fact]
        public void CancelAsksBeforeClosing()
        {
            using (ElnoTra window = Gui.OpenMailbox(Gui.CopySample()))
            using (Dialogs dialogs = new Dialogs())
            {
                ExportMboxData export = null;
                // The first confirmation is answered No.
                dialogs.Answer = DialogResult.No;
                dialogs.AfterMessage = text =>
                {
                    // Answered No: the dialog stays, and Cancel is clicked again to answer Yes.
                    dialogs.Answer = DialogResult.Yes;
                    // Cancel is clicked a second time only after the first confirmation; Answer is
                    // Yes by then, so the second confirmation closes the dialog.
                    if (dialogs.Texts.Count == 1)
                    {
                        export.BeginInvoke((MethodInvoker)(() => Gui.Field<Button>(export, "CancelButton").PerformClick()));
                    }
                };
                dialogs.Handler = form =>
                {
                    export = (ExportMboxData)form;
                    Gui.Field<Button>(export, "CancelButton").PerformClick();
                };
                Gui.Field<ToolStripMenuItem>(window, "exportMenuItem").PerformClick();
                // The confirmation is asked twice, once for each click of Cancel.
                Assert.Equal(2, dialogs.Texts.Count(text => text == "Are you sure you want to close window?"));
                Assert.False(export.Visible);
            }
        }
    }
}
