/*
 * Loads the messages behind one mailbox tree node and records a summary header for each, either
 * from a directory of separate message files or from one mailbox file that is split into messages
 * at separator lines. Each message is parsed with Mime.Parse and added to the form's shared
 * messages list. Its sender, subject, date and attachment flag go into a clsMessageHeader added to
 * messageHeaders. Both lists are then assigned to the node's dir object. Status text and the log
 * entry row are refreshed after each message, through Invoke when the caller is off the UI thread.
 * DeleteDirectoryContents empties the temporary folder used for splitting, and ParseMessageDate
 * supplies a fallback date.
 */
namespace ElnoTra {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Drawing.Drawing2D;
    using System.Reflection;
    using System.Windows.Forms;
    using Aspose.Email.Mapi;
    using Microsoft.Exchange.WebServices.Data;
    using Aspose.Email;
    public partial class ExportMboxData : Form {
        /// <summary>
        /// The path comes from dir.TreeNode.FullPath. Any exception not caught further in is
        /// swallowed by the outer catch, so a failure shows up only as missing messages. Nothing
        /// here clears messages or messageHeaders, so whatever they already hold is kept and handed
        /// to dir along with the new entries.
        /// </summary>
        private void ImportFolder(clsFolderList dir) {
            try {
                // Directory.Exists is false for a file path as well as for a path that does not
                // exist, so both go to the single-file branch below.
                if (Directory.Exists(dir.TreeNode.FullPath)) {
                    // A worker thread cannot touch the label directly, so the update is sent to
                    // the UI thread through Invoke, which waits for it to run. On the UI thread
                    // the label is set in place.
                    if (statusLabel.InvokeRequired) {
                        statusLabel.Invoke((MethodInvoker) delegate { statusLabel.Text = StringLookup.Strings.Get(322) + dir.TreeNode.FullPath + StringLookup.Strings.Get(364); });
                    } else {
                        statusLabel.Text = StringLookup.Strings.Get(322) + dir.TreeNode.FullPath + StringLookup.Strings.Get(364);
                    }
                    var directoryInfo = new DirectoryInfo(dir.TreeNode.FullPath);
                    // When the directory has no files, this block is skipped and dir's two lists
                    // are not assigned at all.
                    if (directoryInfo.GetFiles().Count() > 0) {
                        int ListSize = directoryInfo.GetFiles().Count();
                        if (ListSize > 0) {
                            if (ListSize > 0) {
                                // Counts only messages that parsed and got a header. Files with
                                // another extension, or files that throw, do not advance it, so
                                // hdr.no runs 0, 1, 2 over the loaded messages only.
                                var counter = 0;
                                foreach (var item in directoryInfo.GetFiles()) {
                                    var FileExt = item.Extension;
                                    // The == comparison is ordinal and case-sensitive, and
                                    // FileInfo.Extension includes the leading dot, so the
                                    // looked-up string must match that exact form.
                                    if (FileExt == StringLookup.Strings.Get(294)) {
                                        try {
                                            Mime apimsg = Mime.Parse(item.FullName);
                                            // The message is added before its header is built. If
                                            // a later step throws, it stays in messages with no
                                            // matching header, so the two lists can end up with
                                            // different lengths.
                                            messages.Add(apimsg);
                                            clsMessageHeader hdr = new clsMessageHeader();
                                            string from = "";
                                            string cc = "";
                                            string bcc = "";
                                            string subject = string.Empty;
                                            string to = "";
                                            string sentDate = "";
                                            MimeEntity[] props = apimsg.MimeEntities;
                                            if (props != null) {
                                                int n;
                                                // Walks every MIME entity of the message. Addresses
                                                // from all entities are appended in order, each
                                                // followed by the looked-up separator. Two From
                                                // addresses a and b give a, separator, b, separator,
                                                // with a trailing separator.
                                                for (n = 0, props = apimsg.MimeEntities; n < props.Length; n++) {
                                                    if (props[n].From != null) {
                                                        try {
                                                            AddressList fromaddrlist = props[n].From;
                                                            for (int i = 0; i < fromaddrlist.Count; i++) {
                                                                if (fromaddrlist[i] != null) {
                                                                    try {
                                                                        MailboxAddress addr = fromaddrlist[i];
                                                                        if (addr != null) {
                                                                            from = from + addr.MailboxString + StringLookup.Strings.Get(1218);
                                                                        }
                                                                    } catch (Exception) { }
                                                                }
                                                            }
                                                        } catch (Exception) { }
                                                    }
                                                    // The Cc, Bcc and To strings are collected the same
                                                    // way as From, but only from, subject and date are
                                                    // copied into hdr.
                                                    if (props[n].Cc != null) {
                                                        try {
                                                            AddressList cclist = props[n].Cc;
                                                            for (int i = 0; i < cclist.Count; i++) {
                                                                if (cclist[i] != null) {
                                                                    try {
                                                                        MailboxAddress addr = cclist[i];
                                                                        if (addr != null) {
                                                                            cc = cc + addr.MailboxString + StringLookup.Strings.Get(1218);
                                                                        }
                                                                    } catch (Exception) { }
                                                                }
                                                            }
                                                        } catch (Exception) { }
                                                    }
                                                    if (props[n].Bcc != null) {
                                                        try {
                                                            AddressList bcclist = props[n].Bcc;
                                                            for (int i = 0; i < bcclist.Count; i++) {
                                                                if (bcclist[i] != null) {
                                                                    try {
                                                                        MailboxAddress addr = bcclist[i];
                                                                        if (addr != null) {
                                                                            bcc = bcc + addr.MailboxString + StringLookup.Strings.Get(1218);
                                                                        }
                                                                    } catch (Exception) { }
                                                                }
                                                            }
                                                        } catch (Exception) { }
                                                    }
                                                    if (props[n].To != null) {
                                                        try {
                                                            AddressList addrlist = props[n].To;
                                                            for (int i = 0; i < addrlist.Count; i++) {
                                                                if (addrlist[i] != null) {
                                                                    try {
                                                                        MailboxAddress addr = addrlist[i];
                                                                        if (addr != null) {
                                                                            to = to + addr.MailboxString + StringLookup.Strings.Get(1218);
                                                                        }
                                                                    } catch (Exception) { }
                                                                }
                                                            }
                                                        } catch (Exception) { }
                                                    }
                                                    // A later entity with a subject overwrites an
                                                    // earlier one. If entity 0 has subject A and entity
                                                    // 1 has subject B, the header shows B.
                                                    if (props[n].Subject != null) {
                                                        subject = props[n].Subject;
                                                    }
                                                }
                                                // Set only when the entity array is non-null.
                                                // Otherwise the date stays an empty string.
                                                sentDate = apimsg.MainEntity.Date.ToString();
                                            }
                                            // Starts with the no-attachment value and switches to
                                            // the other value as soon as any attachment carries a
                                            // Content-Disposition file name. It never switches
                                            // back.
                                            hdr.szATTSTAT = StringLookup.Strings.Get(2674);
                                            for (int n = 0; n < apimsg.Attachments.Length; n++) {
                                                if (apimsg.Attachments[n].ContentDisposition_FileName != null) {
                                                    hdr.szATTSTAT = StringLookup.Strings.Get(2688);
                                                }
                                            }
                                            // The header number is taken before the increment, so
                                            // the first loaded file is 0. The log count is set
                                            // after it, so it equals the number of files loaded so
                                            // far.
                                            hdr.no = counter;
                                            hdr.szDate = sentDate;
                                            hdr.szFrom = from;
                                            hdr.szSubject = subject;
                                            messageHeaders.Add(hdr);
                                            counter++;
                                            CurrentLogEntry.loaded_message_count = counter;
                                            if (statusLabel.InvokeRequired) {
                                                // The row refresh and the status text run together
                                                // in a single UI-thread call. The delegate captures
                                                // this message's subject.
                                                statusLabel.Invoke((MethodInvoker) delegate {
                                                    MessageList.RefreshObject(CurrentLogEntry);
                                                    statusLabel.Text = StringLookup.Strings.Get(434) + subject + StringLookup.Strings.Get(364);
                                                });
                                            } else {
                                                MessageList.RefreshObject(CurrentLogEntry);
                                                statusLabel.Text = StringLookup.Strings.Get(434) + subject + StringLookup.Strings.Get(364);
                                            }
                                        } catch {
                                            //Do Nothing
                                        }
                                    }
                                }
                            }
                            // Reached only when the directory has at least one file, even if none
                            // of the files parsed.
                            dir.MBOXMessageList = messages;
                            dir.MBOXMessageHeaderList = messageHeaders;
                        }
                    }
                } else {
                    try {
                        // Here the path is read as one mailbox file holding many messages.
                        string file = dir.TreeNode.FullPath;
                        bool start = true;
                        if (statusLabel.InvokeRequired) {
                            statusLabel.Invoke((MethodInvoker) delegate { statusLabel.Text = StringLookup.Strings.Get(322) + dir.TreeNode.FullPath + StringLookup.Strings.Get(364); });
                        } else {
                            statusLabel.Text = StringLookup.Strings.Get(322) + dir.TreeNode.FullPath + StringLookup.Strings.Get(364);
                        }
                        // Each message is written to this temporary subfolder before parsing. The
                        // folder is emptied at the start of each single-file import, but files
                        // written in this run are left in place when the method ends.
                        string sTempPath = System.IO.Path.GetTempPath() + StringLookup.Strings.Get(478);
                        if (Directory.Exists(sTempPath)) {
                            this.DeleteDirectoryContents(sTempPath);
                        }
                        // CreateDirectory does nothing when the folder already exists, so this is
                        // also right after the folder has only been emptied.
                        Directory.CreateDirectory(sTempPath);
                        StringBuilder email = new StringBuilder();
                        // i numbers the chunks split off the mailbox. It names each temporary file
                        // and becomes hdr.no.
                        int i = 0;
                        clsMessageHeader hdr = null;
                        // An exception while reading the file leaves this loop, so the rest of
                        // the file is not scanned. Messages parsed before that point are still
                        // handed to dir just below.
                        try {
                            // Each line that starts with the separator closes the message
                            // collected so far; the separator line itself goes into neither
                            // message, since only the else branch appends. The start flag keeps
                            // the very first line from flushing an empty buffer, so that line is
                            // appended as ordinary content instead. A closing separator flushes
                            // the last message.
                            foreach (string line in ReadLines(file).Concat(new[] { StringLookup.Strings.Get(494) })) {
                                if (line.StartsWith(StringLookup.Strings.Get(494)) && !start) {
                                    // A message that fails to write or parse is skipped; the
                                    // buffer is still cleared and the next message read.
                                    try {
                                    string eml = email.ToString();
                                    // The file name is i in the looked-up number format plus the
                                    // message extension. It is unique for each chunk within this
                                    // run.
                                    string emlPath = sTempPath + i.ToString(StringLookup.Strings.Get(508)) + StringLookup.Strings.Get(294);
                                    File.WriteAllText(emlPath, eml);
                                    string from = "";
                                    string cc = "";
                                    string bcc = "";
                                    string subject = string.Empty;
                                    string to = "";
                                    string sentDate = "";
                                    // The message is parsed from the file just written rather than
                                    // from the string held in memory.
                                    Mime apimsg = Mime.Parse(emlPath);
                                    messages.Add(apimsg);
                                    hdr = new clsMessageHeader();
                                    MimeEntity[] props = apimsg.MimeEntities;
                                    if (props != null) {
                                        int j;
                                        // Same entity walk as in the folder branch, except for how
                                        // To is built.
                                        for (j = 0, props = apimsg.MimeEntities; j < props.Length; j++) {
                                            if (props[j].From != null) {
                                                try {
                                                    AddressList fromaddrlist = props[j].From;
                                                    for (int n = 0; n < fromaddrlist.Count; n++) {
                                                        if (fromaddrlist[n] != null) {
                                                            try {
                                                                MailboxAddress addr = fromaddrlist[n];
                                                                if (addr != null) {
                                                                    from = from + addr.MailboxString + StringLookup.Strings.Get(1218);
                                                                }
                                                            } catch (Exception) { }
                                                        }
                                                    }
                                                } catch (Exception) { }
                                            }
                                            if (props[j].Cc != null) {
                                                try {
                                                    AddressList cclist = props[j].Cc;
                                                    for (int n = 0; n < cclist.Count; n++) {
                                                        if (cclist[n] != null) {
                                                            try {
                                                                MailboxAddress addr = cclist[n];
                                                                if (addr != null) {
                                                                    cc = cc + addr.MailboxString + StringLookup.Strings.Get(1218);
                                                                }
                                                            } catch (Exception) { }
                                                        }
                                                    }
                                                } catch (Exception) { }
                                            }
                                            if (props[j].Bcc != null) {
                                                try {
                                                    AddressList bcclist = props[j].Bcc;
                                                    for (int n = 0; n < bcclist.Count; n++) {
                                                        if (bcclist[n] != null) {
                                                            try {
                                                                MailboxAddress addr = bcclist[n];
                                                                if (addr != null) {
                                                                    bcc = bcc + addr.MailboxString + StringLookup.Strings.Get(1218);
                                                                }
                                                            } catch (Exception) { }
                                                        }
                                                    }
                                                } catch (Exception) { }
                                            }
                                            if (props[j].To != null) {
                                                try {
                                                    AddressList addrlist = props[j].To;
                                                    for (int n = 0; n < addrlist.Count; n++) {
                                                        if (addrlist[n] != null) {
                                                            try {
                                                                MailboxAddress addr = addrlist[n];
                                                                if (addr != null) {
                                                                    string recipient = addr.MailboxString;
                                                                    // A looked-up substring is removed from each To
                                                                    // mailbox string. A To list with a single entry
                                                                    // replaces the whole string with that recipient and
                                                                    // no separator. So if entity 0 has To a and entity 1
                                                                    // has To b, the result is just b. A longer list
                                                                    // appends each entry with a separator.
                                                                    recipient = recipient.Replace(StringLookup.Strings.Get(2700), "");
                                                                    if (addrlist.Count == 1) {
                                                                        to = recipient;
                                                                    } else {
                                                                        to = to + recipient + StringLookup.Strings.Get(1218);
                                                                    }
                                                                }
                                                            } catch (Exception) { }
                                                        }
                                                    }
                                                } catch (Exception) { }
                                            }
                                            if (props[j].Subject != null) {
                                                subject = props[j].Subject;
                                            }
                                        }
                                        // The check compares formatted strings in the current
                                        // culture. A date equal to DateTime.MinValue is taken to
                                        // mean no usable Date, and the raw text is searched
                                        // instead.
                                        sentDate = apimsg.MainEntity.Date.ToString();
                                        if (sentDate == DateTime.MinValue.ToString())
                                            sentDate = ParseMessageDate(eml).ToString();
                                    }
                                    hdr.szATTSTAT = StringLookup.Strings.Get(2674);
                                    for (int j = 0; j < apimsg.Attachments.Length; j++) {
                                        // Unlike the folder branch, a Content-Type name also marks
                                        // the message as having an attachment.
                                        if (apimsg.Attachments[j].ContentDisposition_FileName != null || apimsg.Attachments[j].ContentType_Name != null) {
                                            hdr.szATTSTAT = StringLookup.Strings.Get(2688);
                                        }
                                    }
                                    // i is used rather than a success counter, so a chunk that
                                    // failed to parse leaves a gap in the numbering.
                                    hdr.no = i;
                                    hdr.szDate = sentDate;
                                    hdr.szFrom = from;
                                    hdr.szSubject = subject;
                                    messageHeaders.Add(hdr);
                                    // The number of messages loaded so far, as in the folder
                                    // branch.
                                    CurrentLogEntry.loaded_message_count = i + 1;
                                    // Same UI-thread refresh as in the folder branch.
                                    if (statusLabel.InvokeRequired) {
                                        statusLabel.Invoke((MethodInvoker) delegate {
                                            MessageList.RefreshObject(CurrentLogEntry);
                                            statusLabel.Text = StringLookup.Strings.Get(434) + subject + StringLookup.Strings.Get(364);
                                        });
                                    } else {
                                        MessageList.RefreshObject(CurrentLogEntry);
                                        statusLabel.Text = StringLookup.Strings.Get(434) + subject + StringLookup.Strings.Get(364);
                                    }
                                    } catch (Exception) { }
                                    // Runs after every flush, whether the parse succeeded or not,
                                    // so no lines carry over into the next message.
                                    email.Remove(0, email.Length);
                                    // Advances for every flushed chunk, including failed ones, so
                                    // later file names and numbers follow the chunk's position in
                                    // the mailbox.
                                    i++;
                                } else {
                                    email.AppendLine(line);
                                }
                                // After the first line, every line that starts with the separator
                                // flushes a message.
                                start = false;
                            }
                        } catch (Exception) { }
                        // Also reached after an exception while reading, so dir gets whatever was
                        // parsed up to that point.
                        dir.MBOXMessageList = messages;
                        dir.MBOXMessageHeaderList = messageHeaders;
                    } catch (Exception) { }
                }
            } catch (Exception) { }
        }
        /// <summary>
        /// Deletes the files in targetDir, then empties and removes each subdirectory recursively,
        /// keeping targetDir itself. Any exception, such as a locked file, stops the remaining
        /// deletions without being reported, so some files can be left behind.
        /// </summary>
        private void DeleteDirectoryContents(string targetDir) {
            try {
                DirectoryInfo DirInfo = new DirectoryInfo(targetDir);
                foreach (FileInfo file in DirInfo.GetFiles()) {
                    file.Delete();
                }
                foreach (DirectoryInfo dir in DirInfo.GetDirectories()) {
                    DeleteDirectoryContents(dir.FullName);
                    dir.Delete();
                }
            } catch (Exception) { }
        }
        /// <summary>
        /// Takes the first case-insensitive match of the looked-up pattern in the raw message text
        /// and parses it with DateTime.TryParse under the current culture. If nothing matches or
        /// the match does not parse, it returns DateTime.Now, so the header shows the import time
        /// instead of the send time.
        /// </summary>
        private DateTime ParseMessageDate(string data) {
            string reMatch = StringLookup.Strings.Get(2708);
            Match m = Regex.Match(data, reMatch, RegexOptions.IgnoreCase);
            if (m.Success) {
                String trimData = m.Value;
                DateTime convertedDate;
                if (DateTime.TryParse(trimData, out convertedDate)) {
                    return convertedDate;
                } else {
                    return DateTime.Now;
                }
            } else {
                return DateTime.Now;
            }
        }
        /// <summary>
        /// FindStringExact returns -1 when no item matches the looked-up text, and setting
        /// SelectedIndex to -1 leaves nothing selected. The footer gets SoftwareAs and two
        /// looked-up strings appended to its existing text, so a second load would append them
        /// again.
        /// </summary>
        private void ExportMboxData_Load(object sender, EventArgs e) {
            formatComboBox.SelectedIndex = formatComboBox.FindStringExact(StringLookup.Strings.Get(166));
            FooterLabel.Text = FooterLabel.Text + StringLookup.Strings.Get(536) + SoftwareAs + StringLookup.Strings.Get(2810);
        }
        /// <summary>
        /// components is disposed only on an explicit Dispose call, not from finalization. The base
        /// Form is disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
