/*
 * Helpers for the export form: they turn HTML bodies into plain text, filter and decode strings,
 * handle folder, format and close events, and open or release a PST store. Form state ties them
 * together. BrowseFolder writes mboxFileName, and getPSTPath builds the PST file name inside that
 * folder. The Select*Format handlers set exportFormat to a code from "0" to "4". CreatePST assigns
 * pstStorage, which ReleaseStore later disposes, so CreatePST must run before anything uses the
 * store. ConfirmExit and StopWorkerOnClose set iCancel and suspend workerThread when the form
 * closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32; 

namespace ElnoTra
{
    public partial class ExportMboxData : Form
    {
        /// <summary>
        /// Strips tags and decodes a fixed set of entities by applying successive regex passes to
        /// the whole string; the order of the passes matters.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            //remove line break in text
            string result = source.Replace("\r", " ");
            // Newlines become spaces so that "." in the head pattern below can match across what
            // were separate lines, since Regex does not match "\n" with "." without Singleline.
            result = result.Replace("\n", " ");
            // Tabs are dropped outright rather than turned into spaces.
            result = result.Replace("\t", string.Empty);

            //remove head tag, which containts useless text, evn javascript and css
            result = Regex.Replace(result, @"(<head[^>]*>)(.*)(</head>)", " ", RegexOptions.IgnoreCase);

            //remove javascipt code in html
            result = Regex.Replace(result, @"(<script(.*?)>)(.*?)(</script>)", " ",
           RegexOptions.IgnoreCase);

            //remove html tag
            result = Regex.Replace(result, "(<[^>]*>)", string.Empty,
              RegexOptions.IgnoreCase);

            //remove child tag
            result = Regex.Replace(result, "(<[^>]*/>)", string.Empty,
              RegexOptions.IgnoreCase);

            //remove multi space
            result = Regex.Replace(result, "[ ]{2,}", " ",
              RegexOptions.IgnoreCase);

            //remove html special characters
            result = Regex.Replace(result, "&eacute;", "é", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&egrave;", "è", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&ecirc;", "ê", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&iuml;", "ï", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&nbsp;", " ", RegexOptions.IgnoreCase);

            result = Regex.Replace(result, "&agrave;", "à", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&igrave;", "ì", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&iacute;", "í", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&aacute;", "á", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&ugrave;", "ù", RegexOptions.IgnoreCase);

            result = Regex.Replace(result, "&ocirc;", "ô", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&ograve;", "ò", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&oacute;", "ó", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&uml;", "ö", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&amp;", "&", RegexOptions.IgnoreCase);

            result = Regex.Replace(result, "&#0225;", "á", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#0183;", "·", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#8226;", "/", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&", "&", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "á", "á", RegexOptions.IgnoreCase);

            result = Regex.Replace(result, "&#8216;", "‘", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#8217;", "’", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#8220;", "“", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#8221;", "”", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#8230;", "…", RegexOptions.IgnoreCase);

            result = Regex.Replace(result, "&#061;", "=", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#034;", "\"", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#064;", "@", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "&#036;", "$", RegexOptions.IgnoreCase);

            string breaks = "<br /><br />";
            string tabs = "<t><t>";
            // Each pass collapses the doubled break and tab markers, then lengthens each pattern
            // by one "\r" or "\t". The loop bound is re-read from the shrinking result.
            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(breaks, "<br />");
                result = result.Replace(tabs, "<t>");
                breaks = breaks + "\r";
                tabs = tabs + "\t";
            }

            return result;
        }

        /// <summary>
        /// Every run of characters other than ASCII letters, digits, "_" and "." becomes a single
        /// space; for example "a-b c!" gives "a b c ".
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_.]+", " ", RegexOptions.Compiled);
        }

      

        private string DecodeBase64(string encodedData)
        {
            // FromBase64String throws FormatException on invalid input, and the exception
            // propagates to the caller.
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            return System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);

        }

        /// <summary>
        /// Null yields an empty string; any other value must be an object array with at least one
        /// element, or the cast or index throws.
        /// </summary>
        private static string FirstItemToString(object o)
        {
            if (o == null)
                return "";
            return ((object[])o)[0].ToString();
        }

      

        /// <summary>
        /// If the dialog is cancelled, mboxFileName and the text box keep their previous values.
        /// </summary>
        private void BrowseFolder(object sender, EventArgs e)
        {
            
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                DialogResult result = fbd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    mboxFileName = fbd.SelectedPath;
                    SourcePathBox.Text = mboxFileName;
                   
                }
            
           
        }
        /// <summary>
        /// Depth-first search that returns the first node whose FullPath equals path. FullPath
        /// joins node texts with the TreeView's path separator, so path must use the same
        /// separator.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
           
            
            TreeNode found = null;
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == path)
                    return node;
                else if (node.Nodes.Count > 0)
                    found = GetNodeFromPath(node.Nodes, path);
                // Returning here as soon as a subtree reports a match stops the scan of later
                // siblings.
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// The file lands in the folder held in mboxFileName. If a PST of that name already exists,
        /// the current time with ":", "\", "/" and spaces removed is appended, so an existing file
        /// is not reused.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string pathpst = this.mboxFileName + "\\" + DestinationStoreName + ".pst";
            if (File.Exists(pathpst))
            {
                string dt = DateTime.Now.ToString();
                dt = dt.Replace(":", "");
                dt = dt.Replace("\\", "");
                dt = dt.Replace("/", "");
                dt = dt.Replace(" ", "");
                pathpst = this.mboxFileName + "\\" + DestinationStoreName + dt + ".pst";
            }
            return pathpst;
        }


        private void SelectPstFormat(object sender, EventArgs e)
        {
            // Each format handler only records a code in exportFormat.
            exportFormat = "0";
        }

        private void SelectEmlFormat(object sender, EventArgs e)
        {
            exportFormat = "1";
        }

        private void SelectMbxFormat(object sender, EventArgs e)
        {
            exportFormat = "2";
        }

        private void SelectHtmlFormat(object sender, EventArgs e)
        {
            exportFormat = "3";
        }

        private void SelectUnhandledFormat(object sender, EventArgs e)
        {

            exportFormat = "4";
        }

        private void ConfirmExit(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("Are you sure you want to close window?", "MBOX", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                // The flag is set before the worker is suspended. Any exception, including one
                // when no worker thread exists, is swallowed so that the form still closes.
                iCancel = 1;
               
                try
                {
                    if (workerThread.ThreadState.ToString() == ThreadState.Running.ToString())
                    {
                        if (workerThread != null)
                        {
                            workerThread.Suspend();
                            workerStart = null;
                            
                        }


                    }
                }
                catch { }
                this.Close();
            }
        }

        /// <summary>
        /// Runs on FormClosing, so the same suspension also happens when the window is closed
        /// without the confirmation prompt.
        /// </summary>
        private void StopWorkerOnClose(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (workerThread.ThreadState.ToString() == ThreadState.Running.ToString())
                {
                    if (workerThread != null)
                    {
                        workerThread.Suspend();
                        workerStart = null;
                    }


                }
            }
            catch { }
        }

        /// <summary>
        /// Creates a Unicode-format PST at Path, or opens the existing file there. The result is
        /// held in pstStorage for later calls.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (!File.Exists(Path))
            {
                this.pstStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
            }
            else
            {
                this.pstStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Path, true);
            }
            // With an empty name, the store is neither renamed nor given the standard folders.
            if (PSTStoreName != "")
            {
                pstStorage.Store.ChangeDisplayName(PSTStoreName);
                // All seven folder creations share one try, so the first failure skips the
                // remaining folders and is otherwise ignored.
                try
                {
                    pstStorage.CreatePredefinedFolder("Calendar", Aspose.Email.Storage.Pst.StandardIpmFolder.Appointments);
                    pstStorage.CreatePredefinedFolder("Contacts", Aspose.Email.Storage.Pst.StandardIpmFolder.Contacts);
                    pstStorage.CreatePredefinedFolder("Journal", Aspose.Email.Storage.Pst.StandardIpmFolder.Journal);
                    pstStorage.CreatePredefinedFolder("Drafts", Aspose.Email.Storage.Pst.StandardIpmFolder.Drafts);
                    pstStorage.CreatePredefinedFolder("Outbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Outbox);
                    pstStorage.CreatePredefinedFolder("Sent Items", Aspose.Email.Storage.Pst.StandardIpmFolder.SentItems);
                    pstStorage.CreatePredefinedFolder("Tasks", Aspose.Email.Storage.Pst.StandardIpmFolder.Tasks);

                }
                catch { }
            }
        }

        public void ReleaseStore()
        {
            try
            {
                // Errors on dispose, including a pstStorage that was never created, are swallowed.
                pstStorage.Dispose();
            }
            catch { }

        }
        /// <summary>
        /// Lazy iterator: the file opens when enumeration starts and closes when enumeration
        /// finishes or the enumerator is disposed.
        /// </summary>
        public static IEnumerable<string> ReadLines(string fileName)
        {
            using (var sr = new StreamReader(fileName))
                while (!sr.EndOfStream)
                    yield return sr.ReadLine();
        }

    }
}
