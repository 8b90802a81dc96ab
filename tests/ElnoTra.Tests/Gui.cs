/*
 * Helpers that drive the program's windows from the test thread and build the input mailboxes. A
 * WinForms timer fires only while this thread pumps messages, so Dialogs answers windows during
 * WaitFor and during modal loops. Load and SelectNode each end in a wait, so the program has
 * caught up before they return. Field, SetField and Call reach private members by reflection,
 * while CopySample and WriteBulkMbox create the mailbox files on disk. Test parallelization is
 * switched off for the assembly, since Dialogs looks at every open form of the process and would
 * answer another test's windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElnoTra.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would, on the test's own thread.
    /// </summary>
    internal static class Gui
    {
        /// <summary>
        /// Pumps the messages of this thread until the condition holds.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("The program did not get there in time.");
                }
                // DoEvents runs queued messages, timer ticks and BeginInvoke calls, which lets the
                // program and Dialogs move on; the sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            // GetField on a derived type does not return a base class's private fields, so the
            // search climbs the base types. A name that no type declares leaves type null and ends
            // in a NullReferenceException.
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            // Unlike Field, this looks only at the runtime type, so a private field of a base
            // class is not found.
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        public static void Call(object owner, string method, params object[] arguments)
        {
            // An exception thrown by the method arrives wrapped in a TargetInvocationException.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, arguments);
        }

        /// <summary>
        /// A fresh copy of the sample mailbox folder: Inbox.mbox (three messages), Archive/Old.mbox
        /// and Saved/ with two .eml files.
        /// </summary>
        public static string CopySample()
        {
            string source = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample");
            // Each call gets a new GUID-named folder under the temp folder, so tests do not share
            // files.
            string target = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ElnoTraTests", Guid.NewGuid().ToString("N"));
            foreach (string file in System.IO.Directory.GetFiles(source, "*", System.IO.SearchOption.AllDirectories))
            {
                // The part after the source keeps its leading separator: for source ...\Sample and
                // file ...\Sample\Archive\Old.mbox, the copy is target\Archive\Old.mbox.
                string copy = target + file.Substring(source.Length);
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(copy));
                System.IO.File.Copy(file, copy);
            }
            return target;
        }

        /// <summary>
        /// Writes an mbox file of that many messages, "Bulk 1" to "Bulk n".
        /// </summary>
        public static void WriteBulkMbox(string fileName, int messages)
        {
            System.Text.StringBuilder mbox = new System.Text.StringBuilder();
            for (int i = 1; i <= messages; i++)
            {
                // Each message opens with the mbox "From " separator line; a blank line ends the
                // headers and another follows the body. For i = 2 the subject is "Bulk 2" and the
                // body is "Body 2".
                mbox.Append("From - Fri Jan 10 10:00:00 2025\r\nFrom: Bulk <bulk@example.com>\r\nSubject: Bulk " + i + "\r\n\r\nBody " + i + "\r\n\r\n");
            }
            System.IO.File.WriteAllText(fileName, mbox.ToString());
        }

        /// <summary>
        /// Opens the main window and loads the folder.
        /// </summary>
        public static ElnoTra OpenMailbox(string folder)
        {
            ElnoTra window = OpenMainWindow();
            Load(window, folder);
            return window;
        }

        /// <summary>
        /// Loads the folder into the window through toolbar Browse and its dialog.
        /// </summary>
        public static void Load(ElnoTra window, string folder)
        {
            // The handler fills the browse dialog's folder box and clicks its load button;
            // Controls[name] finds only the form's direct children.
            using (Dialogs dialogs = new Dialogs(form =>
            {
                form.Controls["folderTextBox"].Text = folder;
                ((Button)form.Controls["loadButton"]).PerformClick();
            }))
            {
                ToolStrip toolStrip = Field<ToolStrip>(window, "mainToolStrip");
                toolStrip.Items["browseButton"].PerformClick();
                // This returns once that confirmation text has been recorded, waiting up to 60
                // seconds.
                dialogs.WaitForText("MBOX Files Successfully Loaded!!!!");
            }
        }

        /// <summary>
        /// Selects the tree node with that path below the root and waits for its messages.
        /// </summary>
        public static BrightIdeasSoftware.FastObjectListView SelectNode(ElnoTra window, string relativePath, int messages)
        {
            TreeView tree = Field<TreeView>(window, "mailBoxTreeView");
            BrightIdeasSoftware.FastObjectListView list = Field<BrightIdeasSoftware.FastObjectListView>(window, "messageListView");
            tree.SelectedNode = FindNode(tree.Nodes[0], relativePath);
            // The tree being enabled again and the row count matching mean that the node's
            // messages have been listed.
            WaitFor(() => tree.Enabled && list.GetItemCount() == messages);
            return list;
        }

        public static TreeNode FindNode(TreeNode root, string relativePath)
        {
            TreeNode node = root;
            // Names are split on backslashes with empty parts dropped, so "" gives the root;
            // Single throws when no child, or more than one, has the name.
            foreach (string name in relativePath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = node.Nodes.Cast<TreeNode>().Single(child => child.Text == name);
            }
            return node;
        }

        public static ElnoTra OpenMainWindow()
        {
            ElnoTra window = new ElnoTra();
            window.Show();
            WaitFor(() => window.Text.Contains("Version"));
            return window;
        }
    }

    /// <summary>
    /// Answers every window that opens while it lives: a message box is closed with Answer and
    /// its text kept; any other window goes to the handler.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// Ticks run on the thread that created the timer and only while that thread pumps
        /// messages.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Forms already answered or handed to the handler, so that each one is dealt with once.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();
        public Action<Form> Handler;
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public Action<string> AfterMessage = text => { };

        public Dialogs(Action<Form> handler = null)
        {
            Handler = handler;
            // Windows that are already open, such as the main window, are marked seen, so only
            // windows opened later are answered.
            seen.UnionWith(Application.OpenForms.Cast<Form>());
            timer.Tick += (sender, e) => AnswerOpenWindows();
            timer.Start();
        }

        private void AnswerOpenWindows()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // A form that is not yet visible is skipped before it is added, so a later tick
                // takes it up; seen.Add is false for a form already dealt with.
                if (!form.Visible || !seen.Add(form))
                {
                    continue;
                }
                // A form with a non-public instance field named msgbox_text is treated as a
                // message box, and its text is read from that field.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    lock (Texts)
                    {
                        Texts.Add((string)text.GetValue(form));
                    }
                    // Answer is copied now because the queued call runs later, after AfterMessage
                    // may already have changed it, as CancelAsksBeforeClosing does.
                    DialogResult answer = Answer;
                    // Setting DialogResult on a modal form closes it.
                    form.BeginInvoke((MethodInvoker)(() => form.DialogResult = answer));
                    // This is called before the queued DialogResult is applied, so anything it
                    // queues runs after the box has been answered.
                    AfterMessage((string)text.GetValue(form));
                }
                else if (Handler != null)
                {
                    // The handler is copied for the same reason, since Handler may be replaced
                    // before the queued call runs.
                    Action<Form> handler = Handler;
                    form.BeginInvoke((MethodInvoker)(() => handler(form)));
                }
            }
        }

        public void WaitForText(string text, int seconds = 60)
        {
            // A recorded text only needs to contain the given text.
            Gui.WaitFor(() => { lock (Texts) return Texts.Any(t => t.Contains(text)); }, seconds);
        }

        public void Dispose()
        {
            // This only stops the answering; windows still open are left as they are.
            timer.Dispose();
        }
    }
}
