/*
 * Helpers for a form that moves mailbox data into a PST store. They read byte buffers and files as
 * text, copy sender, recipient, subject and date headers from a parsed Mime into a MapiMessage,
 * and find or create nested folders under the root of the pstStorage field. They also build an EML
 * file from comma-separated address strings and a ';'-separated attachment list, and write byte
 * arrays to disk. The folder methods read pstStorage.RootFolder, so that field must be assigned
 * before they are called. initFolder also records the folder it reaches in the currentFolder
 * field, while AddFolder leaves that field as it was.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email;

namespace ElnoTra
{
    /// <summary>
    /// Class to export Mbox data to PST
    /// </summary>
    public partial class ExportMboxData : Form
    {
        /// <summary>
        /// Get the attached file bytes in text format
        /// </summary>
        /// <param name="bytes">File Bytes</param>
        /// <returns>File bytes in string format</returns>
        static string DecodeBytesToText(byte[] bytes)
        {
            // The reader uses its default settings, which decode UTF-8 unless a byte order mark
            // names another encoding, so an empty array gives an empty string. Disposing the
            // reader also closes the memory stream.
            using (MemoryStream s = new MemoryStream(bytes))
            {
                using (StreamReader reader = new StreamReader(s))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Gets the message header.
        /// </summary>
        /// <param name="tempmime">The temporary mime.</param>
        /// <param name="msg">The MSG.</param>
        public void GetMessageHeader(Mime tempmime, MapiMessage msg)
        {
            // Each top-level entity is visited in turn. Recipients from every entity are appended
            // to msg, while the sender and subject are overwritten, so the last entity that
            // carries them wins. If the same address appears in two entities, it is added twice.
            MimeEntity[] entities = tempmime.MimeEntities;
            if (entities != null)
            {
                foreach (MimeEntity entity in entities)
                {
                    // Each address list has its own outer try and each entry its own inner try. A
                    // failing entry is skipped without stopping the rest of that list or the lists
                    // that follow.
                    if (entity.From != null)
                    {
                        try
                        {
                            AddressList from = entity.From;
                            for (int j = 0; j < from.Count; j++)
                            {

                                if (from[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress sender = from[j];
                                        if (sender != null)
                                        {
                                            if (sender.DisplayName != "")
                                            {
                                                msg.SenderName = sender.DisplayName;

                                            }
                                            else
                                            {
                                                msg.SenderName = sender.EmailAddress;
                                            }
                                            msg.SenderEmailAddress = sender.EmailAddress;
                                        }
                                    }
                                    catch (Exception ex) { }
                                }

                            }
                        }
                        catch (Exception ex) { }

                    }
                    if (entity.Cc != null)
                    {
                        try
                        {
                            AddressList cc = entity.Cc;
                            for (int j = 0; j < cc.Count; j++)
                            {

                                if (cc[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress item = cc[j];
                                        if (item != null)
                                        {
                                            // Recipients are appended per entity in the order Cc,
                                            // Bcc, To. The resulting recipient list follows that
                                            // order rather than the order of the headers.
                                            msg.Recipients.Add(item.EmailAddress, item.DisplayName, MapiRecipientType.MAPI_CC);
                                        }
                                    }
                                    catch (Exception ex) { }
                                }

                            }
                        }
                        catch (Exception ex) { }

                    }
                    if (entity.Bcc != null)
                    {
                        try
                        {
                            AddressList Bcc = entity.Bcc;
                            for (int j = 0; j < Bcc.Count; j++)
                            {
                                if (Bcc[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress item = Bcc[j];
                                        if (item != null)
                                        {
                                            msg.Recipients.Add(item.EmailAddress, item.DisplayName, MapiRecipientType.MAPI_BCC);
                                        }
                                    }
                                    catch (Exception ex) { }
                                }

                            }
                        }
                        catch (Exception ex) { }

                    }
                    if (entity.To != null)
                    {
                        try
                        {
                            AddressList to = entity.To;
                            for (int j = 0; j < to.Count; j++)
                            {

                                if (to[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress item = to[j];
                                        if (item != null)
                                        {
                                            msg.Recipients.Add(item.EmailAddress, item.DisplayName, MapiRecipientType.MAPI_TO);
                                        }
                                    }
                                    catch (Exception ex) { }
                                }
                            }
                        }
                        catch (Exception ex) { }

                    }
                    // Only a non-null subject replaces the one already on msg, so an entity
                    // without a subject keeps the value set by an earlier entity.
                    if (entity.Subject != null)
                    {
                        msg.Subject = entity.Subject;
                    }
                }

                // Both times come from the main entity alone and are set once after the loop, only
                // when MimeEntities is non-null. These lines sit outside any try, so an exception
                // here reaches the caller.
                msg.DeliveryTime = tempmime.MainEntity.Date;
                msg.ClientSubmitTime = tempmime.MainEntity.Date;
            }
        }

        /// <summary>
        /// Removes bcc keyword from address
        /// </summary>
        /// <param name="address"></param>
        /// <returns>address</returns>
        string StripUnwantedText(string address)
        {
            address = address.Replace("Bcc: ", "");
            return address.Replace("BCC: ", string.Empty);
        }

        /// <summary>
        /// Converts byte array to file
        /// </summary>
        /// <param name="_FileName">Name of the _ file.</param>
        /// <param name="_ByteArray">The _ byte array.</param>
        /// <returns></returns>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            // FileMode.Create replaces the contents of an existing file. Any exception, including
            // one for a null array, is written to the console and turned into a false result.
            try
            {
                // Open file for writing
                System.IO.FileStream _FileStream =
                   new System.IO.FileStream(_FileName, System.IO.FileMode.Create,
                                            System.IO.FileAccess.Write);

                // Writes a block of bytes to this stream using data from
                // a byte array.
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);

                // close file stream
                _FileStream.Close();

                // True is returned only after the write and the close have both finished without
                // throwing.
                return true;
            }
            catch (Exception _Exception)
            {
                // Error
                Console.WriteLine("Exception caught in process: {0}",
                                  _Exception.ToString());
            }

            // error occured, return false
            return false;
        }

        /// <summary>
        /// Initializes the folder.
        /// </summary>
        /// <param name="FolderPath">The folder path.</param>
        /// <returns>Folder path</returns>
        public string initFolder(string FolderPath)
        {
            try
            {
                // The path is split on the tree's separator, '\'. A leading or doubled separator
                // yields an empty segment, which is looked up and created like any other name.
                string[] FolderPathArr = FolderPath.Split('\\');
                // The walk starts at the root and moves one level down per segment. For example,
                // "Inbox\\Work" ends at root/Inbox/Work and creates whichever of the two is
                // missing.
                FolderInfo filterFolder = pstStorage.RootFolder;

                foreach (string path in FolderPathArr)
                {
                    if (pstStorage != null)
                    {
                        // If a segment fails, it is skipped and the walk continues from the folder
                        // reached so far, so the later segments end up nested one level higher
                        // than the path says.
                        try
                        {
                            // Each segment is matched by exact, case-sensitive display name. The
                            // inner loop does not stop at the first match, so if several children
                            // share a name, the last one enumerated is taken.
                            var ChildFolders = filterFolder.EnumerateFolders();
                            bool isFolderExists = false;

                            foreach (var cfolder in ChildFolders)
                            {
                                if (cfolder.DisplayName == path)
                                {
                                    isFolderExists = true;
                                    filterFolder = cfolder;
                                }
                            }

                            if (!isFolderExists)
                            {
                                // Folders created here get no folder class, unlike those made by
                                // AddFolder.
                                filterFolder = filterFolder.AddSubFolder(path);
                            }
                        }
                        catch
                        { }
                    }
                }

                // currentFolder is updated only when the outer try completes, for example not when
                // FolderPath is null.
                currentFolder = filterFolder;
            }
            catch { }
            // The full path of currentFolder is returned. If the outer try failed, this is
            // whatever folder it held before the call.
            return currentFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Adds the folder.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="FolderType">Type of the folder.</param>
        /// <returns>Folder Path</returns>
        public string AddFolder(string folderPath, string FolderType)
        {
            // The path is split on the same '\' separator that initFolder uses, and each segment
            // is matched and created the same way.
            string[] FolderPathArr = folderPath.Split('\\');

            // Upper-case and mixed spellings of each type are mapped to one form, so "IPF.NOTE"
            // and "IPF.Notes" become the mail class "IPF.Note", and "IPF.Junk" becomes
            // "IPF.JunkEmail". Values that are not listed pass through unchanged, and an empty
            // value is left for the name-based choice below.
            if (FolderType == "IPF.Junk" || FolderType == "IPF.JunkEmail")
            {
                FolderType = "IPF.JunkEmail";
            }else if (FolderType == "IPF.NOTE" || FolderType == "IPF.Notes")
            {
                FolderType = "IPF.Note";
            }else if (FolderType == "IPF.APPOINTMENT" || FolderType == "IPF.Appointment")
            {
                FolderType = "IPF.Appointment";
            }else if (FolderType == "IPF.CONTACT" || FolderType == "IPF.Contact")
            {
                FolderType = "IPF.Contact";
            }else if (FolderType == "IPF.TASK" || FolderType == "IPF.Task")
            {
                FolderType = "IPF.Task";
            }

            // Segments are matched by exact display name, and when several children share a name
            // the last one enumerated is used, as in initFolder.
            FolderInfo filterFolder = pstStorage.RootFolder;

            foreach (string path in FolderPathArr)
            {
                if (pstStorage != null)
                {
                    try
                    {
                        var ChildFolders = filterFolder.EnumerateFolders();
                        bool isFolderExists = false;

                        foreach (var cfolder in ChildFolders)
                        {
                            if (cfolder.DisplayName == path)
                            {
                                isFolderExists = true;
                                filterFolder = cfolder;
                            }
                        }

                        if (!isFolderExists)
                        {
                            // The name-based choice happens only for the first segment that must
                            // be created while FolderType is empty. After that FolderType is no
                            // longer empty, so every folder created later in the same path reuses
                            // that class. For example, "Contacts\\Family" with "" creates both
                            // folders as "IPF.Contact".
                            if ((FolderType) == "")
                            {
                                if (path == "Sent Items")
                                {
                                    FolderType = "IPF.Note";
                                }
                                else if (path == "Tasks")
                                {
                                    FolderType = "IPF.Task";
                                }
                                else if (path == "Junk E-Mail")
                                {
                                    FolderType = "IPF.JunkEmail";
                                }
                                else if (path == "Drafts")
                                {
                                    FolderType = "IPF.Note";
                                }
                                else if (path == "Contacts")
                                {
                                    FolderType = "IPF.Contact";
                                }
                                else if (path == "Journal")
                                {
                                    // A folder named "Journal" is given the appointment class.
                                    FolderType = "IPF.Appointment";
                                }
                                else
                                {
                                    // Any name not listed above, such as "Inbox", gets the mail
                                    // class "IPF.Note".
                                    FolderType = "IPF.Note";
                                }
                            }

                            // Existing folders are reused as they are, so a FolderType passed for
                            // a path that already exists is not applied to it.
                            filterFolder = filterFolder.AddSubFolder(path, FolderType);
                        }
                    }
                    catch
                    { }
                }
            }

            // Unlike initFolder, this returns the full path of the root, not of the folder it
            // reached. It also leaves currentFolder unchanged.
            return pstStorage.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// MBOX to EML
        /// </summary>
        /// <param name="filePath">The file to write.</param>
        /// <param name="D">The d.</param>
        /// <param name="body">The body text.</param>
        /// <param name="bodyType">".txt" or ".html".</param>
        /// <param name="attachments">Attachment file paths, each followed by ';'.</param>
        /// <param name="from">The senders.</param>
        /// <param name="to">The recipients.</param>
        /// <param name="cc">The Cc.</param>
        /// <param name="bcc">The Bcc recipients.</param>
        /// <param name="date">The date.</param>
        /// <param name="Subject">The subject.</param>
        /// <returns>File path</returns>
        private string CreateEmlFile(string filePath, string D, string body, string bodyType, string attachments,
            string from, string to, string cc, string bcc, string date, string Subject)
        {
            // filename holds the name of the last attachment added, but the method returns
            // filePath.
            string filename = "";
            try
            {
                Mime mailMessage = new Mime();
                MimeEntity me = mailMessage.MainEntity;
                // To always gets a list, even an empty one, whereas From, Cc and Bcc are assigned
                // only when their strings are not empty.
                me.To = new AddressList();
                to.Trim();
                if (to != "")
                {
                    try
                    {
                        string[] toArray_eml = Regex.Split(to, ",");
                        foreach (string itemtoken in toArray_eml)
                        {

                            if (itemtoken != "")
                            {
                                string[] toemlid = Regex.Split(itemtoken, "<");
                                int ind = 0;
                                string username = "";
                                string emailid_ = "";
                                ind = toemlid.Length;
                                // Regex.Split always returns at least one piece, so a length of 1
                                // means the token has no '<' and the whole token is passed to the
                                // one-argument constructor.
                                if (ind == 1)
                                {
                                    me.To.Add(new MailboxAddress(itemtoken)); //itemtoken = emailid
                                }

                                else
                                {
                                    // In this branch the length is at least 2. Only the first two
                                    // pieces are used, so text after a second '<' is dropped.
                                    if (ind > 1)
                                    {
                                        username = toemlid[0];
                                        emailid_ = toemlid[1];
                                        emailid_ = emailid_.Replace(">", "");
                                    }
                                    if (username == emailid_)
                                    {
                                        me.To.Add(new MailboxAddress(username));
                                    }
                                    else
                                    {
                                        me.To.Add(new MailboxAddress(username, emailid_));
                                    }
                                }
                            }

                        }
                    }
                    catch { }
                }
                #region from
                // From is parsed the same way as To. Each address section has its own try, so an
                // error in one section does not stop the sections after it.
                if (from != "")
                {
                    try
                    {
                        me.From = new AddressList();
                        from.Trim();
                        string[] fromArray_eml = Regex.Split(from, ",");
                        foreach (string itemtoken in fromArray_eml)
                        {
                            if (itemtoken != "")
                            {
                                string[] frmemlid = Regex.Split(itemtoken, "<");
                                int ind = frmemlid.Length;
                                if (ind == 1)
                                {
                                    me.From.Add(new MailboxAddress(itemtoken)); //itemtoken = emailid
                                }
                                else
                                {
                                    string username = "";
                                    string emailid_ = "";
                                    if (ind > 1)
                                    {
                                        username = frmemlid[0];
                                        emailid_ = frmemlid[1];
                                        emailid_ = emailid_.Replace(">", "");

                                    }
                                    if (username == emailid_)
                                    {
                                        me.From.Add(new MailboxAddress(username));
                                    }
                                    else
                                    {
                                        me.From.Add(new MailboxAddress(username, emailid_));
                                    }
                                }
                            }

                        }
                    }
                    catch
                    { }
                }
                #endregion from
                #region cc
                // Cc entries follow the same comma and '<' parsing, and each goes into the Cc
                // list.
                if (cc != "")
                {
                    try
                    {
                        me.Cc = new AddressList();
                        cc.Trim();
                        string[] cArray_eml = Regex.Split(cc, ",");
                        foreach (string itemtoken in cArray_eml)
                        {
                            if (itemtoken != "")
                            {
                                string[] Ccemlid = Regex.Split(itemtoken, "<");
                                int ind = Ccemlid.Length;
                                if (ind == 1)
                                {
                                    me.Cc.Add(new MailboxAddress(itemtoken)); //itemtoken = emailid
                                }
                                else
                                {
                                    string username = "";
                                    string emailid_ = "";
                                    if (ind > 1)
                                    {
                                        username = Ccemlid[0];
                                        emailid_ = Ccemlid[1];
                                        emailid_ = emailid_.Replace(">", "");
                                    }
                                    if (username == emailid_)
                                    {
                                        me.Cc.Add(new MailboxAddress(username));
                                    }
                                    else
                                    {
                                        me.Cc.Add(new MailboxAddress(username, emailid_));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
                #endregion cc
                #region bcc
                // Bcc entries follow the same parsing as the other sections and go into the Bcc
                // list.
                if (bcc != "")
                {
                    try
                    {
                        me.Bcc = new AddressList();
                        bcc.Trim();
                        string[] bcArray_eml = Regex.Split(bcc, ",");
                        foreach (string itemtoken in bcArray_eml)
                        {
                            if (itemtoken != "")
                            {
                                string[] Ccemlid = Regex.Split(itemtoken, "<");
                                int ind = Ccemlid.Length;
                                if (ind == 1)
                                {
                                    me.Bcc.Add(new MailboxAddress(itemtoken)); //itemtoken = emailid
                                }
                                else
                                {
                                    string username = "";
                                    string emailid_ = "";
                                    if (ind > 1)
                                    {
                                        username = Ccemlid[0];
                                        emailid_ = Ccemlid[1];
                                        emailid_ = emailid_.Replace(">", "");
                                    }
                                    if (username == emailid_)
                                    {
                                        me.Bcc.Add(new MailboxAddress(username));
                                    }
                                    else
                                    {
                                        me.Bcc.Add(new MailboxAddress(username, emailid_));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
                #endregion bcc


                if (date != null && date != "")
                {
                    try
                    {
                        // DateTime.Parse follows the current culture's formats. If the text cannot
                        // be parsed, the date is left unset and the file is still written.
                        me.Date = DateTime.Parse(date);
                    }
                    catch
                    { }
                }
                if (Subject != null)
                {
                    me.Subject = Subject;
                }
                #region ContentType
                #region attachment
                try
                {
                    // The main entity is always multipart/mixed, even with no attachments, because
                    // the body is added as a child part below.
                    me.ContentType = MediaType_enum.Multipart_mixed;
                    if (attachments != "")
                    {
                        // A trailing ';' yields an empty last token, which is skipped. For
                        // example, "C:\\a.pdf;C:\\b.txt;" adds two parts named a.pdf and b.txt.
                        string[] attachment_arr = Regex.Split(attachments, ";");
                        foreach (string itemtoken in attachment_arr)
                        {
                            if (itemtoken != "")
                            {
                                filename = System.IO.Path.GetFileName(itemtoken);
                                // A single try wraps the whole loop, so if one file cannot be
                                // read, the attachments after it are not added. The body part is
                                // still added, because it has its own try.
                                MimeEntity eattachment = me.ChildEntities.Add();
                                eattachment.ContentType = MediaType_enum.Application_octet_stream;
                                eattachment.ContentDisposition = ContentDisposition_enum.Attachment;
                                eattachment.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                eattachment.ContentDisposition_FileName = filename;
                                // Each attachment is read from disk, sent as base64 with an
                                // octet-stream type, and named by the file name alone, without its
                                // folder.
                                eattachment.DataFromFile(itemtoken);
                            }
                        }
                    }
                }
                catch { }
                #endregion

                #region body
                try
                {
                    // The body part is added after the attachments, so it is always the last
                    // child. If bodyType is neither ".txt" nor ".html", an empty part is still
                    // added.
                    MimeEntity ee_body = me.ChildEntities.Add();
                    if (bodyType == ".txt")
                    {
                        ee_body.ContentType = MediaType_enum.Text_plain;
                        ee_body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        ee_body.ContentDisposition = ContentDisposition_enum.Inline;
                        ee_body.DataText = body;
                    }
                    else if (bodyType == ".html")
                    {
                        ee_body.ContentType = MediaType_enum.Text_html;
                        ee_body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        ee_body.ContentDisposition = ContentDisposition_enum.Inline;
                        ee_body.DataText = body;
                    }
                }
                catch
                { }
                #endregion
                // Writing happens only if nothing before it threw past the inner catches. Any
                // error from the write is swallowed by the outer catch.
                mailMessage.ToFile(filePath);
                #endregion
            }
            catch { }
            // filePath is returned whether or not writing succeeded, so callers cannot tell from
            // this value whether the file exists.
            return filePath;
        }

        /// <summary>
        /// Reads the text of a file, skipping null characters.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        /// <returns>Text from each file</returns>
        static string ReadTextSkippingNulls(string filepath)
        {
            StreamReader oStreamReader;
            string bytestring = "";
            char bytetostring;
            int indexstr = 0;
            // The file is decoded as UTF-8 unless a byte order mark names another encoding.
            oStreamReader = new StreamReader(filepath, System.Text.Encoding.UTF8, true);
            while (!oStreamReader.EndOfStream)
            {
                // Characters are read one at a time, so the code can inspect each one before it is
                // kept.
                bytetostring = (char)oStreamReader.Read();
                // Only U+0000 characters are dropped, and every other character is kept in order.
                // For example, "a\0b" gives "ab".
                if (Convert.ToInt32(bytetostring) != 0)
                {
                    bytestring += bytetostring;
                }
                indexstr++;
            }
            // The reader is closed and disposed before the collected text is returned.
            oStreamReader.Close();
            oStreamReader.Dispose();
            return bytestring;
        }
    }
}
