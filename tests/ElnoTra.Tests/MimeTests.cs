/*
 * Tests the Mime parser on messages written to temporary files, and the export's EML builder by
 * parsing back the file it writes. ParseText turns each "\n" into CRLF before writing, so test
 * strings can use bare newlines while the parser sees CRLF line ends. The checks cover headers
 * after an mbox separator line, address lists, missing headers, multipart attachments with base64
 * data, and HTML-to-text conversion. The last test covers ListOfFolder.Delete on a list with one
 * item.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ElnoTra.Tests
{
    public class MimeTests
    {
        private static Mime ParseText(string text)
        {
            string file = Path.GetTempFileName();
            // Only bare "\n" is expected in the input. A "\r\n" already present would become
            // "\r\r\n".
            File.WriteAllText(file, text.Replace("\n", "\r\n"));
            return Mime.Parse(file);
        }

        [Fact]
        public void HeadersAfterALeadingMboxFromLineAreRead()
        {
            // The first line is an mbox separator, "From - ...", with no colon. The parser has to
            // pass over it to reach the real From: header.
            Mime message = ParseText("From - Mon Jan 06 10:00:00 2025\nFrom: Alice <alice@example.com>\nSubject: Split out\nDate: Mon, 06 Jan 2025 10:00:00 +0000\n\nBody\n");
            Assert.Equal("Split out", message.MainEntity.Subject);
            Assert.Equal("alice@example.com", message.MainEntity.From.Single().EmailAddress);
            // A +0000 date comes back as a local DateTime, so the expected value is converted with
            // LocalDateTime.
            Assert.Equal(new DateTimeOffset(2025, 1, 6, 10, 0, 0, TimeSpan.Zero).LocalDateTime, message.MainEntity.Date);
            Assert.Equal("Body", message.BodyText.Trim());
        }

        [Fact]
        public void AddressListsKeepEachMailboxAndMissingHeadersAreNull()
        {
            // The comma inside the quoted display name must not split the From list.
            Mime message = ParseText("From: \"Smith, Alice\" <alice@example.com>\nTo: bob@example.com, Carol <carol@example.com>\n\nBody\n");
            Assert.Equal("\"Smith, Alice\" <alice@example.com>", message.MainEntity.From[0].MailboxString);
            // A bare address keeps no display name, while a named one is rebuilt with quotes
            // around the name.
            Assert.Equal(new[] { "bob@example.com", "\"Carol\" <carol@example.com>" }, message.MainEntity.To.Select(address => address.MailboxString));
            Assert.Equal("", message.MainEntity.To[0].DisplayName);
            // A missing Cc header gives null rather than an empty list, and a missing Date gives
            // DateTime.MinValue.
            Assert.Null(message.MainEntity.Cc);
            Assert.Equal(DateTime.MinValue, message.MainEntity.Date);
            // Every entity after the first has no From.
            Assert.All(message.MimeEntities.Skip(1), entity => Assert.Null(entity.From));
        }

        [Fact]
        public void AttachmentsGiveTheirNamesAndDecodedAndEncodedBytes()
        {
            // The boundary is b, and the message has three parts: body text, a base64 part named
            // through Content-Type, and a text part named through Content-Disposition.
            Mime message = ParseText("Subject: Files\nContent-Type: multipart/mixed; boundary=b\n\n--b\nContent-Type: text/plain\n\nSee files.\n--b\n"
                + "Content-Type: application/octet-stream; name=\"named.bin\"\nContent-Transfer-Encoding: base64\n\nAAEC\n--b\n"
                + "Content-Type: text/plain\nContent-Disposition: attachment; filename=\"notes.txt\"\n\nnotes\n--b--\n");
            // The first plain text part becomes the body, not an attachment, which leaves two
            // attachments.
            Assert.Equal(2, message.Attachments.Length);
            // The first attachment has no Content-Disposition, so it has no file name from that
            // header.
            Assert.Null(message.Attachments[0].ContentDisposition_FileName);
            Assert.Equal("named.bin", message.Attachments[0].ContentType_Name);
            // The base64 text "AAEC" decodes to the three bytes 0, 1 and 2.
            Assert.Equal(new byte[] { 0, 1, 2 }, message.Attachments[0].Data);
            // DataEncoded keeps the transfer-encoded text as it appeared in the message. Trim
            // removes the line end.
            Assert.Equal("AAEC", Encoding.ASCII.GetString(message.Attachments[0].DataEncoded).Trim());
            Assert.Equal("notes.txt", message.Attachments[1].ContentDisposition_FileName);
            Assert.Equal(ContentDisposition_enum.Attachment, message.Attachments[1].ContentDisposition);
            Assert.Equal("See files.", message.BodyText.Trim());
            // With no HTML part in the message, BodyHtml is null.
            Assert.Null(message.BodyHtml);
        }

        [Fact]
        public void AMessageBuiltByTheExportIsWrittenAndParsedBack()
        {
            string folder = Gui.CopySample();
            string attachment = Path.Combine(folder, "Inbox.mbox");
            string file = Path.Combine(folder, "built.eml");
            using (ExportMboxData export = new ExportMboxData())
            {
                // Call reaches CreateEmlFile by name. Judging by the parsed result, the arguments
                // carry the HTML body, a ";"-ended attachment list, From, To, Cc, an empty Bcc,
                // the date and the subject.
                Gui.Call(export, "CreateEmlFile", file, "", "<p>Hi <b>there</b></p>", ".html", attachment + ";", "Alice<alice@example.com>",
                    "Bob<bob@example.com>,carol@example.com", "Dave<dave@example.com>", "", "2025-01-06 10:00:00", "Built");
            }
            Mime message = Mime.Parse(file);
            Assert.Equal("Built", message.MainEntity.Subject);
            // "Name<address>" without a space is written back with the name quoted.
            Assert.Equal(new[] { "\"Alice\" <alice@example.com>" }, message.MainEntity.From.Select(address => address.MailboxString));
            // A comma-separated To list keeps both addresses, and the bare one stays bare.
            Assert.Equal(new[] { "\"Bob\" <bob@example.com>", "carol@example.com" }, message.MainEntity.To.Select(address => address.MailboxString));
            Assert.Equal("dave@example.com", message.MainEntity.Cc.Single().EmailAddress);
            Assert.Null(message.MainEntity.Bcc);
            // The date string is read back with no time zone shift.
            Assert.Equal(new DateTime(2025, 1, 6, 10, 0, 0), message.MainEntity.Date);
            Assert.Equal("<p>Hi <b>there</b></p>", message.BodyHtml);
            Assert.Equal("Inbox.mbox", message.Attachments.Single().ContentDisposition_FileName);
            // The attachment is the sample mailbox file itself, compared byte for byte.
            Assert.Equal(File.ReadAllBytes(attachment), message.Attachments.Single().Data);
        }

        [Fact]
        public void HtmlToTextKeepsWordsApart()
        {
            // A newline with indentation collapses to a single space, and &nbsp; becomes a space.
            Assert.Equal("one two three", ExportMboxData.ConvertHtmlToText("<p>one\n    two&nbsp;three</p>"));
        }

        [Fact]
        public void DeletingFromAOneFolderListGivesFalse()
        {
            ListOfFolder list = new ListOfFolder();
            list.Add(new clsFolderList());
            // Delete on a one-item list returns false and leaves the item in place.
            Assert.False(list.Delete());
            Assert.Equal(1, list.Count);
        }
    }
}
