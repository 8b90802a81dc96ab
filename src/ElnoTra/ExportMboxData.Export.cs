/*
 * Exports the checked source folders of a mailbox tree to one of four targets chosen by
 * exportFormat: a PST store ("0"), .eml files ("1"), EML-formatted files with a .mbx extension
 * ("2") or .html files ("3"). For each checked node in FolderList, the node's FullPath is read in
 * one of two ways. If it is a directory, each of its .mbx files is parsed as one message.
 * Otherwise it is read as a single text file, split into messages at lines starting with "From -",
 * and each message is written to a temp folder before parsing. Each parsed Mime becomes an Aspose
 * MapiMessage, filled with headers from GetMessageHeader, attachments and a body where these can
 * be read, and is then added to currentFolder or saved to a file under mboxFileName. Progress is
 * kept in one savingLogProgress row per folder, shown in MessageList, and UI changes go through
 * Invoke whenever the method runs off the UI thread.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Security.AccessControl;

using System.Reflection;

using Microsoft.Win32;
using System.IO.Compression;
using System.Text;

using Microsoft.Exchange.WebServices.Data;


using System.ComponentModel;







using Aspose.Email;
using ElnoTra;

namespace ElnoTra
{
	public partial class ExportMboxData : Form
	{
		
		/// <summary>
		/// The signature matches a BackgroundWorker DoWork handler, and neither argument is read.
		/// The whole run sits in one try. Exceptions inside a message are swallowed by the inner
		/// catches, exceptions inside a folder's reading end only that folder, and anything else,
		/// such as PST creation or destination directory creation, ends the run in the final catch.
		/// Unless SoftwareAs equals "DH", each folder is cut off after 31 messages.
		/// </summary>
		public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
		{
			try
			{
				// Reset at the start of every run, before any folder is processed.
				saveProgressList = new List<savingLogProgress>();
				// Start is disabled for the whole run. It is enabled again either after the
				// completion message or in the final catch, so the button stays off while the
				// export is active.
				if (StartButton.InvokeRequired)
				{
					StartButton.Invoke(new MethodInvoker(delegate { StartButton.Enabled = false; }));
				}
				else
				{
					StartButton.Enabled = false;
				}
				
				// Each exportFormat value selects one of four separate if blocks. The literals
				// differ, so at most one block runs; any other value exports nothing but still
				// reaches the completion message and ReleaseStore.
				if (exportFormat == "0")
				{

					// The PST is created once, before the folder loop, at the path getPSTPath
					// builds from mboxFileName and with DestinationStoreName. If this throws, the
					// run goes straight to the final catch and no folder is processed.
					CreatePST(getPSTPath(mboxFileName), DestinationStoreName);
					// FolderList is walked in its own order. A node is exported only if its own
					// TreeNode.Checked is true; nothing here looks at parents or children.
					foreach (clsFolderList clsFolderList in FolderList)
					{
						if (clsFolderList.TreeNode.Checked == true)
						{
							#region "Live Logs"
							// One log row per checked folder. It is shared through the
							// CurrentLogEntry field with every progress update below, and both
							// counts start at zero.
							CurrentLogEntry = new savingLogProgress();
							CurrentLogEntry.mailbox_name = DestinationStoreName;
							CurrentLogEntry.folder_path = clsFolderList.TreeNode.FullPath;
							CurrentLogEntry.loaded_message_count = 0;
							CurrentLogEntry.saved_message_count = 0;

							// Invoke is synchronous, so the row is in MessageList before any
							// message of this folder is handled. The invoked path only adds the
							// row, while the direct path also refreshes it and scrolls it into
							// view.
							if (this.ProgressBar.InvokeRequired)
							{
								this.ProgressBar.Invoke(new MethodInvoker(delegate { MessageList.AddObject(CurrentLogEntry); }));
							}
							else
							{
								if (CurrentLogEntry != null)
								{
									this.MessageList.AddObject(CurrentLogEntry);
									this.MessageList.RefreshObject(CurrentLogEntry);
									// GetItemCount() - 1 is the last index, so the list scrolls to
									// its end, where the new row sits.
									this.MessageList.EnsureVisible(this.MessageList.GetItemCount() - 1);
								}
							}
							#endregion


							messages = new List<Mime>();
							#region "for mbox"
							// Strips SourceFolderPath from the node path to get the path relative
							// to the source root. Replace removes every occurrence, not only a
							// leading one. For example, C:\Src\Inbox with SourceFolderPath C:\Src
							// gives \Inbox.
							string desfolderpath = clsFolderList.TreeNode.FullPath.Replace(SourceFolderPath, "");
							#endregion
							// Nodes whose relative path contains .mbx, in any letter case, are
							// skipped entirely, though their log row was already added above. For
							// example, \Inbox\a.MBX exports nothing here.
							if (!desfolderpath.ToLower().Contains(".mbx"))
							{
								// AddFolder and initFolder receive the relative path, not a full
								// disk path. Both run before any message of this node reaches
								// currentFolder.AddMessage below.
								AddFolder(desfolderpath, "Mailbox");
								initFolder(desfolderpath);

								try
								{
									string path = clsFolderList.TreeNode.FullPath;
									// A node path that is an existing directory is read as a
									// folder of .mbx files, one message per file. Any other path,
									// whether a file or nothing at all, goes to the else branch,
									// which reads it as one mbox text file.
									if (Directory.Exists(path) == true)
									{


										#region "Lable"
										// Switches the bar back to Blocks and names the folder
										// being loaded, on the UI thread when called from the
										// worker.
										if (statusLabel.InvokeRequired)
										{
											statusLabel.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "..."; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
											statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "...";
										}
										#endregion


										// GetFiles() lists only the files directly in this
										// directory, so files in subdirectories are reached only
										// through their own checked nodes.
										var dirInfo = new DirectoryInfo(clsFolderList.TreeNode.FullPath);
										if (dirInfo.GetFiles().Count() > 0)
										{

											#region "For MBOX"
											int fileCount = dirInfo.GetFiles().Count();
											if (fileCount > 0)
											{
												// count1 counts the files of this folder whose
												// Mime.Parse succeeded. It restarts at zero for
												// every folder, so the 31-message limit is per
												// folder.
												int count1 = 0;
												// Files come in the order GetFiles returns them. The
												// extension test below is case-sensitive, so a.mbx
												// is read while a.MBX is passed over.
												foreach (FileInfo fileItem in dirInfo.GetFiles())
												{
													string extension = fileItem.Extension;
													if (extension == ".mbx")
													{
														// Unless SoftwareAs equals "DH", the loop stops once
														// count1 passes 30. Indexes 0 to 30 are processed,
														// 31 files in all, and the break leaves the rest of
														// this folder unread.
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														else
														{
															try
															{
																// If Parse throws, the outer catch skips this file
																// without touching count1.
																var maildata = Mime.Parse(fileItem.FullName);
																try
																{


																	// When MimeEntities is null, headers, attachments
																	// and body are all skipped, yet the empty
																	// MapiMessage is still added to the folder below.
																	MimeEntity[] entities = maildata.MimeEntities;
																	var message = new Aspose.Email.Mapi.MapiMessage();
																	string displayName = "";
																	if (entities != null)
																	{
																		try
																		{
																			// The three steps share one try. If GetMessageHeader
																			// throws, the subject is not shown in the status and
																			// the read flag is not set, but the message is still
																			// kept.
																			GetMessageHeader(maildata, message);
																			displayName = maildata.MainEntity.Subject;
																			message.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																		}
																		catch
																		{ }

																		// Only attachments with a content-disposition file
																		// name are copied. Data is tried first, and
																		// DataEncoded only if that Add throws. An attachment
																		// that fails both ways is dropped without notice,
																		// and the loop moves on to the next one.
																		int length = maildata.Attachments.Length;

																		for (int i = 0; i < length; i++)
																		{
																			if (maildata.Attachments[i].ContentDisposition_FileName != null)
																			{

																				try
																				{
																					message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																				}
																				catch
																				{
																					try
																					{
																						message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																					}
																					catch
																					{ }
																				}
																			}
																		}


																		try
																		{
																			// The body is chosen in this order: BodyHtml as
																			// HTML, else BodyText, else raw entity data. A
																			// message with both an HTML and a text part keeps
																			// only the HTML one.
																			if (maildata.BodyHtml != null)
																			{
																				message.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else if (maildata.BodyText != null)
																			{
																				// Text that contains an HTML doctype is stored with
																				// the Html body type rather than PlainText.
																				if (maildata.BodyText.Contains("<!DOCTYPE html"))
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																				}
																				else
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																				}
																			}
																			else
																			{
																				// With no HTML or text body, each entity that has
																				// Data is decoded and set as RTF. Every
																				// SetBodyContent replaces the previous body, so with
																				// entities a, b and c where b has no Data, the body
																				// ends up taken from c.
																				int entityCount = maildata.MimeEntities.Length;
																				if (entityCount > 0)
																				{
																					for (int seq = 0; seq < entityCount; seq++)
																					{
																						MimeEntity entity = maildata.MimeEntities[seq];
																						if (entity.Data != null)
																						{
																							byte[] messageBytes = entity.Data;


																							message.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																						}
																					}
																				}
																			}
																		}
																		catch
																		{ }

																	}
																	// If AddMessage throws, the catch below skips the
																	// progress updates for this file, but count1 still
																	// advances after it.
																	currentFolder.AddMessage(message);

																	// count1 has not been incremented yet, so count1 + 1
																	// is the number saved so far, as
																	// loaded_message_count is after count1++ below.
																	CurrentLogEntry.saved_message_count = count1 + 1;

																	#region

																	// RefreshObject redraws the row so the new counts
																	// show. On the Invoke path it runs on the UI thread,
																	// and the worker waits for it.
																	if (this.ProgressBar.InvokeRequired)
																	{
																		this.ProgressBar.Invoke(new MethodInvoker(delegate {
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}));
																	}
																	else
																	{
																		if (CurrentLogEntry != null)
																		{
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}
																	}
																	// count1 has not been incremented yet, so the first
																	// message reads "Mails Processed : 0".
																	if (statusLabel.InvokeRequired)
																	{
																		statusLabel.Invoke(new MethodInvoker(delegate
																		{
																			statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																			ProgressBar.Style = ProgressBarStyle.Blocks;
																		}));
																	}
																	else
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}

																	#endregion
																}
																catch
																{ }
																// Incremented outside the inner try. A file whose
																// conversion or AddMessage failed after a good parse
																// still counts toward the 31-file limit and toward
																// loaded_message_count.
																count1++;

																// loaded_message_count is the number of files parsed
																// so far in this folder, for example 3 after the
																// third.
																CurrentLogEntry.loaded_message_count = count1;

																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																		// The label names the file just handled, not the
																		// next one.
																		statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																	}));
																}
																else
																{
																	this.MessageList.RefreshObject(CurrentLogEntry);
																	statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																}
																maildata = null;
															}
															catch
															{ }
														}
													}
												}
											}
											#endregion

										}
									}
									else
									{
										// The path is not a directory, so it is read as one mbox
										// text file. An exception during the split ends this
										// folder only. The progress bar is reset to Blocks
										// afterwards in every case, because that reset sits
										// outside this try.
										try
										{
											#region For TXT

											#region "Lable"
											if (ProgressBar.InvokeRequired)
											{
												// Marquee style is kept for the whole split; it is
												// switched back after the split's try below.
												ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Marquee; }));
											}
											else
											{
												ProgressBar.Style = ProgressBarStyle.Marquee;
											}
											#endregion

											string mboxFilePath = clsFolderList.TreeNode.FullPath;
											bool firstLine = true;
											// One shared folder under the system temp path holds
											// the split messages. Before each source file is
											// split, it is passed to DeleteDirectoryContents if it
											// exists and then created.
											string tempFolder = Path.GetTempPath() + @"VSPLMBOXTEMP\";
											if (Directory.Exists(tempFolder))
											{
												DeleteDirectoryContents(tempFolder);
											}
											Directory.CreateDirectory(tempFolder);
											// Collects the lines of the message being read until
											// the next separator flushes it.
											StringBuilder message = new StringBuilder();

											// Here count1 counts flushed messages, whether or not
											// they parsed. It also names each temp file.
											int count1 = 0;
											// ReadLines is enumerated lazily in the foreach below,
											// so read errors surface inside the inner try and end
											// the file's processing at that point. A closing
											// separator flushes the last message.
											IEnumerable<string> lines = ReadLines(mboxFilePath).Concat(new[] { "From -" });
											try
											{
												foreach (var line in lines)
												{

													// A line starting with "From -" starts a
													// new message and flushes the one collected so far.
													// firstLine is false from the second line on, so a
													// separator on the first line is ignored. The test
													// is case-sensitive, and the separator line itself
													// is never appended to any message.
													if (line.StartsWith("From -") && firstLine == false)
													{
														// The limit is tested before the flush, so the
														// message collected when count1 reaches 31 is
														// neither written nor parsed. At most 31 messages,
														// indexes 0 to 30, are handled.
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														else
														{
															// The collected text is written to a temp file so
															// Mime.Parse can read it by path. For a file that
															// begins with a separator line, that line is the
															// first line of the first message's text, because
															// the first line always goes to the else branch.
															string sendMsg = message.ToString();
															// The custom format "10" puts a literal 1 before the
															// digits, so index 0 writes 10.mbx and index 12
															// writes 112.mbx. Distinct indexes give distinct
															// names.
															string dirFile = tempFolder + count1.ToString("10") + ".mbx";
															// WriteAllText sits outside the parse try. A failed
															// write therefore goes to the outer catch and ends
															// this file's split.
															System.IO.File.WriteAllText(dirFile, sendMsg);
															try
															{
																// A message that fails to parse or convert is
																// skipped by the catch below, yet the buffer is
																// still cleared and count1 still advances.
																var maildata = Mime.Parse(dirFile);

																MimeEntity[] entities = maildata.MimeEntities;
																var mapiMessage = new Aspose.Email.Mapi.MapiMessage();
																string displayName = "";
																// Same conversion as the directory branch: headers
																// first, then attachments with a disposition file
																// name, then the first available of HTML, text or
																// entity data.
																if (entities != null)
																{
																	try
																	{
																		GetMessageHeader(maildata, mapiMessage);
																		displayName = maildata.MainEntity.Subject;
																		mapiMessage.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																	}
																	catch
																	{ }

																	int length = maildata.Attachments.Length;

																	for (int i = 0; i < length; i++)
																	{
																		if (maildata.Attachments[i].ContentDisposition_FileName != null)
																		{

																			try
																			{
																				mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																			}
																			catch
																			{
																				try
																				{
																					mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																				}
																				catch
																				{ }
																			}
																		}
																	}


																	try
																	{
																		if (maildata.BodyHtml != null)
																		{
																			mapiMessage.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																		}
																		else if (maildata.BodyText != null)
																		{
																			if (maildata.BodyText.Contains("<!DOCTYPE html"))
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																			}
																		}
																		else
																		{
																			int entityCount = maildata.MimeEntities.Length;
																			if (entityCount > 0)
																			{
																				for (int seq = 0; seq < entityCount; seq++)
																				{
																					MimeEntity entity = maildata.MimeEntities[seq];
																					if (entity.Data != null)
																					{
																						byte[] messageBytes = entity.Data;


																						mapiMessage.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																					}
																				}
																			}
																		}
																	}
																	catch
																	{ }

																}
																// Each split message goes to the same currentFolder
																// that was set up for this node.
																currentFolder.AddMessage(mapiMessage);
																#region

																// Both counts are set to the zero-based index before
																// the increment. After the first message the row
																// reads 0 and 0; after the fifth, 4 and 4.
																CurrentLogEntry.loaded_message_count = count1;
																CurrentLogEntry.saved_message_count = count1;
																if (this.ProgressBar.InvokeRequired)
																{
																	this.ProgressBar.Invoke(new MethodInvoker(delegate {
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}));
																}
																else
																{
																	if (CurrentLogEntry != null)
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}
																}
																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}));
																}
																else
																{
																	statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																}

																#endregion
																maildata = null;
															}
															catch
															{ }

															// Clears the buffer in place so the next message
															// starts empty. The separator line that triggered
															// the flush is not added to it.
															message.Remove(0, message.Length);


															// Advanced only when a message is flushed, never for
															// ordinary lines.
															count1++;
														}
													}
													else
													{
														// Ordinary lines, and the very first line whatever
														// it holds, are appended with a line ending. An
														// empty file therefore produces no messages: its
														// only line is the added "From -", which lands here
														// and is never flushed.
														message.AppendLine(line);
													}
													// Set after the first pass, so only the first line
													// can bypass the separator test.
													firstLine = false;
												}
											}
											catch (Exception exp)
											{

											}
											#endregion
										}
										catch (Exception exp)
										{

										}
										#region "Lable"
										// Back to Blocks after the split, whether it finished, hit
										// the limit or threw.
										if (ProgressBar.InvokeRequired)
										{
											ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
										}
										#endregion
									}
								}
								catch (Exception exp)
								{

								}
							}
						}
					}
				}
				// EML export. It uses the same two source readers as the PST branch, but no PST is
				// created, and each MapiMessage is saved as its own file in a directory under
				// mboxFileName instead of being added to a store.
				if (exportFormat == "1")
				{

					foreach (clsFolderList clsFolderList in FolderList)
					{
						if (clsFolderList.TreeNode.Checked == true)
						{
							#region "Live Logs"
							// A new log row for this folder, filled and shown just as in the PST
							// branch.
							CurrentLogEntry = new savingLogProgress();
							CurrentLogEntry.mailbox_name = DestinationStoreName;
							CurrentLogEntry.folder_path = clsFolderList.TreeNode.FullPath;
							CurrentLogEntry.loaded_message_count = 0;
							CurrentLogEntry.saved_message_count = 0;

							if (this.ProgressBar.InvokeRequired)
							{
								this.ProgressBar.Invoke(new MethodInvoker(delegate { MessageList.AddObject(CurrentLogEntry); }));
							}
							else
							{
								if (CurrentLogEntry != null)
								{
									this.MessageList.AddObject(CurrentLogEntry);
									this.MessageList.RefreshObject(CurrentLogEntry);
									this.MessageList.EnsureVisible(this.MessageList.GetItemCount() - 1);
								}
							}
							#endregion




							messages = new List<Mime>();
							#region "for Eml"
							// Same relative path as in the PST branch. Below it is joined onto
							// mboxFileName, so D:\Out plus \Inbox gives D:\Out\\Inbox.
							string desfolderpath = clsFolderList.TreeNode.FullPath.Replace(SourceFolderPath, "");
							#endregion
							if (!desfolderpath.ToLower().Contains(".mbx"))
							{
								// The relative path already starts with "\", so the join gives a
								// doubled separator, which Windows path handling accepts.
								desfolderpath = mboxFileName + @"\" + desfolderpath;
								// CreateDirectory makes any missing parent directories and does
								// nothing if the directory already exists. It is outside the
								// folder's try, so a failure here ends the whole run.
								System.IO.Directory.CreateDirectory(desfolderpath);
								try
								{
									string path = clsFolderList.TreeNode.FullPath;
									// As before, a directory is read file by file, and any other
									// path is split as one mbox text file.
									if (Directory.Exists(path) == true)
									{


										#region "Lable"
										if (statusLabel.InvokeRequired)
										{
											statusLabel.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "..."; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
											statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "...";
										}
										#endregion


										// Only the top-level files of this directory are read.
										var dirInfo = new DirectoryInfo(clsFolderList.TreeNode.FullPath);
										if (dirInfo.GetFiles().Count() > 0)
										{

											#region "For eml"
											int fileCount = dirInfo.GetFiles().Count();
											if (fileCount > 0)
											{
												// Per-folder count of parsed files. It drives the
												// limit and the number added to each output file
												// name.
												int count1 = 0;
												foreach (FileInfo fileItem in dirInfo.GetFiles())
												{
													string extension = fileItem.Extension;
													if (extension == ".mbx")
													{
														#region
														// Same per-folder cut-off as the PST branch: indexes
														// 0 to 30, then the loop breaks.
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														#endregion

														else
														{
															try
															{
																var maildata = Mime.Parse(fileItem.FullName);
																try
																{
																	// Conversion from here to the file-name step matches
																	// the PST branch: headers, attachments, then body.
																	MimeEntity[] entities = maildata.MimeEntities;
																	var message = new Aspose.Email.Mapi.MapiMessage();
																	string displayName = "";
																	if (entities != null)
																	{
																		try
																		{
																			GetMessageHeader(maildata, message);
																			displayName = maildata.MainEntity.Subject;
																			message.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																		}
																		catch
																		{ }

																		int length = maildata.Attachments.Length;

																		for (int i = 0; i < length; i++)
																		{
																			if (maildata.Attachments[i].ContentDisposition_FileName != null)
																			{

																				try
																				{
																					message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																				}
																				catch
																				{
																					try
																					{
																						message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																					}
																					catch
																					{ }
																				}
																			}
																		}


																		try
																		{
																			if (maildata.BodyHtml != null)
																			{
																				message.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else if (maildata.BodyText != null)
																			{
																				if (maildata.BodyText.Contains("<!DOCTYPE html"))
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																				}
																				else
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																				}
																			}
																			else
																			{
																				int entityCount = maildata.MimeEntities.Length;
																				if (entityCount > 0)
																				{
																					for (int seq = 0; seq < entityCount; seq++)
																					{
																						MimeEntity entity = maildata.MimeEntities[seq];
																						if (entity.Data != null)
																						{
																							byte[] messageBytes = entity.Data;


																							message.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																						}
																					}
																				}
																			}
																		}
																		catch
																		{ }
																	}
																	// Builds the file name from the subject plus the
																	// zero-based index, so two messages with the same
																	// subject still get different names. For example
																	// subject "Re: A/B" at index 4 gives "Re_ A_B4" once
																	// ':' is also replaced below. A missing subject
																	// leaves the index alone.
																	string fileName = (message.Subject ?? "")
																		.Replace("-", "_")
																		.Replace("\\", "_")
																		.Replace("/", "_")
																		.Replace("<", "_")

																		+ count1;
																	fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
																	// DefaultEml writes the MapiMessage as EML.
																	message.Save(desfolderpath + "\\" + fileName + ".eml", Aspose.Email.SaveOptions.DefaultEml);
																	// saved_message_count is raised only after Save
																	// returns. A file that fails to save keeps the
																	// previous count, while loaded_message_count still
																	// advances below.
																	CurrentLogEntry.saved_message_count = count1 + 1;
																	#region

																	if (this.ProgressBar.InvokeRequired)
																	{
																		this.ProgressBar.Invoke(new MethodInvoker(delegate {
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}));
																	}
																	else
																	{
																		if (CurrentLogEntry != null)
																		{
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}
																	}
																	if (statusLabel.InvokeRequired)
																	{
																		statusLabel.Invoke(new MethodInvoker(delegate
																		{
																			// Shows the zero-based index of the message just
																			// saved, together with its subject if one was read.
																			statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																			ProgressBar.Style = ProgressBarStyle.Blocks;
																		}));
																	}
																	else
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}

																	#endregion
																}
																catch
																{ }
																count1++;

																// Number of parsed files so far, including any whose
																// save failed.
																CurrentLogEntry.loaded_message_count = count1;

																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																		statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																	}));
																}
																else
																{
																	this.MessageList.RefreshObject(CurrentLogEntry);
																	statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																}
																maildata = null;
															}
															catch
															{ }
														}
													}
												}
											}
											#endregion

										}
									}
									else
									{
										// Text-file split for EML. The flow is the same as in the
										// PST branch, except that each message is saved as an .eml
										// file in desfolderpath.
										try
										{
											#region For TXT

											#region "Lable"
											if (ProgressBar.InvokeRequired)
											{
												ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Marquee; }));
											}
											else
											{
												ProgressBar.Style = ProgressBarStyle.Marquee;
											}
											#endregion

											string mboxFilePath = clsFolderList.TreeNode.FullPath;
											bool firstLine = true;
											// The temp split folder is the same for every format
											// and is cleared again before this file is split.
											string tempFolder = Path.GetTempPath() + @"VSPLMBOXTEMP\";
											if (Directory.Exists(tempFolder))
											{
												DeleteDirectoryContents(tempFolder);
											}
											Directory.CreateDirectory(tempFolder);
											StringBuilder message = new StringBuilder();

											int count1 = 0;
											// The added "From -" line makes the loop flush the
											// last message of the file as well.
											IEnumerable<string> lines = ReadLines(mboxFilePath).Concat(new[] { "From -" });
											try
											{
												foreach (var line in lines)
												{
													// On the very first line this test fails whatever
													// the line holds, so that line is appended. From
													// then on, separator lines only flush and are never
													// appended.
													if (line.StartsWith("From -") && firstLine == false)
													{
														// Limit check before the flush; the pending message
														// is dropped when it trips.
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														else
														{
															string sendMsg = message.ToString();
															// Temp files use the same names as in the PST
															// branch: 10.mbx, 11.mbx and so on.
															string dirFile = tempFolder + count1.ToString("10") + ".mbx";
															System.IO.File.WriteAllText(dirFile, sendMsg);
															try
															{
																var maildata = Mime.Parse(dirFile);

																MimeEntity[] entities = maildata.MimeEntities;
																var mapiMessage = new Aspose.Email.Mapi.MapiMessage();
																string displayName = "";
																if (entities != null)
																{
																	try
																	{
																		GetMessageHeader(maildata, mapiMessage);
																		displayName = maildata.MainEntity.Subject;
																		mapiMessage.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																	}
																	catch
																	{ }

																	int length = maildata.Attachments.Length;

																	for (int i = 0; i < length; i++)
																	{
																		if (maildata.Attachments[i].ContentDisposition_FileName != null)
																		{

																			try
																			{
																				mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																			}
																			catch
																			{
																				try
																				{
																					mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																				}
																				catch
																				{ }
																			}
																		}
																	}


																	try
																	{
																		if (maildata.BodyHtml != null)
																		{
																			mapiMessage.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																		}
																		else if (maildata.BodyText != null)
																		{
																			if (maildata.BodyText.Contains("<!DOCTYPE html"))
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																			}
																		}
																		else
																		{
																			int entityCount = maildata.MimeEntities.Length;
																			if (entityCount > 0)
																			{
																				for (int seq = 0; seq < entityCount; seq++)
																				{
																					MimeEntity entity = maildata.MimeEntities[seq];
																					if (entity.Data != null)
																					{
																						byte[] messageBytes = entity.Data;


																						mapiMessage.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																					}
																				}
																			}
																		}
																	}
																	catch
																	{ }

																}
																// Same naming rule as the directory branch.
																string fileName = (mapiMessage.Subject ?? "")
																	.Replace("-", "_")
																	.Replace("\\", "_")
																	.Replace("/", "_")
																	.Replace("<", "_")

																	+ count1;
																fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
																// If Save throws, the catch skips the progress
																// update, but the buffer clear and the count1
																// increment below still run.
																mapiMessage.Save(desfolderpath + "\\" + fileName + ".eml", Aspose.Email.SaveOptions.DefaultEml);
																#region

																CurrentLogEntry.loaded_message_count = count1;
																// Both counts show the zero-based index of the
																// message just saved.
																CurrentLogEntry.saved_message_count = count1;
																if (this.ProgressBar.InvokeRequired)
																{
																	this.ProgressBar.Invoke(new MethodInvoker(delegate {
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}));
																}
																else
																{
																	if (CurrentLogEntry != null)
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}
																}
																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}));
																}
																else
																{
																	statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																}

																#endregion
																maildata = null;
															}
															catch
															{ }

															// Empties the buffer whether or not this message was
															// saved.
															message.Remove(0, message.Length);


															count1++;
														}
													}
													else
													{
														// The first line and every non-separator line are
														// kept in the buffer.
														message.AppendLine(line);
													}
													firstLine = false;
												}
											}
											catch (Exception exp)
											{

											}
											#endregion
										}
										catch (Exception exp)
										{

										}
										#region "Lable"
										if (ProgressBar.InvokeRequired)
										{
											ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
										}
										#endregion
									}
								}
								catch (Exception exp)
								{

								}
							}
						}
					}
				}
				// Writes each message with Aspose's DefaultEml save options but names it with a
				// .mbx extension, into the same directory layout under mboxFileName as the EML
				// branch.
				if (exportFormat == "2")
				{

					foreach (clsFolderList clsFolderList in FolderList)
					{
						if (clsFolderList.TreeNode.Checked == true)
						{
							#region "Live Logs"
							CurrentLogEntry = new savingLogProgress();
							CurrentLogEntry.mailbox_name = DestinationStoreName;
							CurrentLogEntry.folder_path = clsFolderList.TreeNode.FullPath;
							CurrentLogEntry.loaded_message_count = 0;
							CurrentLogEntry.saved_message_count = 0;

							if (this.ProgressBar.InvokeRequired)
							{
								this.ProgressBar.Invoke(new MethodInvoker(delegate { MessageList.AddObject(CurrentLogEntry); }));
							}
							else
							{
								if (CurrentLogEntry != null)
								{
									this.MessageList.AddObject(CurrentLogEntry);
									this.MessageList.RefreshObject(CurrentLogEntry);
									this.MessageList.EnsureVisible(this.MessageList.GetItemCount() - 1);
								}
							}
							#endregion




							messages = new List<Mime>();
							#region "for Msg"
							// Relative path again, with SourceFolderPath removed wherever it
							// occurs.
							string desfolderpath = clsFolderList.TreeNode.FullPath.Replace(SourceFolderPath, "");
							#endregion
							if (!desfolderpath.ToLower().Contains(".mbx"))
							{
								desfolderpath = mboxFileName + @"\" + desfolderpath;
								// Created before reading and outside the folder try, so a failure
								// here reaches the final catch.
								System.IO.Directory.CreateDirectory(desfolderpath);
								try
								{
									string path = clsFolderList.TreeNode.FullPath;
									// Directory of .mbx files, or otherwise a single mbox text
									// file.
									if (Directory.Exists(path) == true)
									{


										#region "Lable"
										if (statusLabel.InvokeRequired)
										{
											statusLabel.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "..."; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
											statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "...";
										}
										#endregion


										var dirInfo = new DirectoryInfo(clsFolderList.TreeNode.FullPath);
										if (dirInfo.GetFiles().Count() > 0)
										{

											#region "For Msg"
											int fileCount = dirInfo.GetFiles().Count();
											if (fileCount > 0)
											{
												// Per-folder count of parsed files, used for the
												// limit and the file-name index.
												int count1 = 0;
												foreach (FileInfo fileItem in dirInfo.GetFiles())
												{
													string extension = fileItem.Extension;
													if (extension == ".mbx")
													{
														#region
														// Stops after indexes 0 to 30 unless SoftwareAs
														// equals "DH".
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														#endregion

														else
														{
															try
															{
																var maildata = Mime.Parse(fileItem.FullName);
																try
																{
																	// Same conversion steps as the other branches.
																	MimeEntity[] entities = maildata.MimeEntities;
																	var message = new Aspose.Email.Mapi.MapiMessage();
																	string displayName = "";
																	if (entities != null)
																	{
																		try
																		{
																			GetMessageHeader(maildata, message);
																			displayName = maildata.MainEntity.Subject;
																			message.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																		}
																		catch
																		{ }

																		int length = maildata.Attachments.Length;

																		for (int i = 0; i < length; i++)
																		{
																			if (maildata.Attachments[i].ContentDisposition_FileName != null)
																			{

																				try
																				{
																					message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																				}
																				catch
																				{
																					try
																					{
																						message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																					}
																					catch
																					{ }
																				}
																			}
																		}


																		try
																		{
																			if (maildata.BodyHtml != null)
																			{
																				message.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else if (maildata.BodyText != null)
																			{
																				if (maildata.BodyText.Contains("<!DOCTYPE html"))
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																				}
																				else
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																				}
																			}
																			else
																			{
																				int entityCount = maildata.MimeEntities.Length;
																				if (entityCount > 0)
																				{
																					for (int seq = 0; seq < entityCount; seq++)
																					{
																						MimeEntity entity = maildata.MimeEntities[seq];
																						if (entity.Data != null)
																						{
																							byte[] messageBytes = entity.Data;


																							message.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																						}
																					}
																				}
																			}
																		}
																		catch
																		{ }
																	}
																	// Same file-name rule as the EML branch; only the
																	// extension differs.
																	string fileName = (message.Subject ?? "")
																		.Replace("-", "_")
																		.Replace("\\", "_")
																		.Replace("/", "_")
																		.Replace("<", "_")

																		+ count1;
																	fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
																	// Each save writes a single message in EML form
																	// under a .mbx name. For subject Hello at index 2,
																	// the file is Hello2.mbx.
																	message.Save(desfolderpath + "\\" + fileName + ".mbx", Aspose.Email.SaveOptions.DefaultEml);
																	// Counts saved files so far; it is not raised when
																	// Save throws.
																	CurrentLogEntry.saved_message_count = count1 + 1;
																	#region

																	if (this.ProgressBar.InvokeRequired)
																	{
																		this.ProgressBar.Invoke(new MethodInvoker(delegate {
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}));
																	}
																	else
																	{
																		if (CurrentLogEntry != null)
																		{
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}
																	}
																	if (statusLabel.InvokeRequired)
																	{
																		statusLabel.Invoke(new MethodInvoker(delegate
																		{
																			statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																			ProgressBar.Style = ProgressBarStyle.Blocks;
																		}));
																	}
																	else
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}

																	#endregion
																}
																catch
																{ }
																count1++;

																// Counts every parsed file, saved or not.
																CurrentLogEntry.loaded_message_count = count1;

																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																		statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																	}));
																}
																else
																{
																	this.MessageList.RefreshObject(CurrentLogEntry);
																	statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																}
																maildata = null;
															}
															catch
															{ }
														}
													}
												}
											}
											#endregion

										}
									}
									else
									{
										// Text-file split for this format. Each split message is
										// saved with a .mbx extension in desfolderpath.
										try
										{
											#region For TXT

											#region "Lable"
											if (ProgressBar.InvokeRequired)
											{
												ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Marquee; }));
											}
											else
											{
												ProgressBar.Style = ProgressBarStyle.Marquee;
											}
											#endregion

											string mboxFilePath = clsFolderList.TreeNode.FullPath;
											bool firstLine = true;
											// The temp split files also end in .mbx, but they live
											// under the system temp path, apart from the output
											// directory.
											string tempFolder = Path.GetTempPath() + @"VSPLMBOXTEMP\";
											if (Directory.Exists(tempFolder))
											{
												DeleteDirectoryContents(tempFolder);
											}
											Directory.CreateDirectory(tempFolder);
											StringBuilder message = new StringBuilder();

											int count1 = 0;
											// The added separator flushes the final message of the
											// file.
											IEnumerable<string> lines = ReadLines(mboxFilePath).Concat(new[] { "From -" });
											try
											{
												foreach (var line in lines)
												{

													// The first line never flushes; later lines starting
													// with "From -" do.
													if (line.StartsWith("From -") && firstLine == false)
													{
														#region
														// Limit test before the flush, as in the other
														// branches.
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														#endregion

														else
														{
															string sendMsg = message.ToString();
															// Temp name is a literal 1 followed by the index,
															// for example 13.mbx for index 3.
															string dirFile = tempFolder + count1.ToString("10") + ".mbx";
															System.IO.File.WriteAllText(dirFile, sendMsg);
															try
															{
																var maildata = Mime.Parse(dirFile);

																MimeEntity[] entities = maildata.MimeEntities;
																var mapiMessage = new Aspose.Email.Mapi.MapiMessage();
																string displayName = "";
																if (entities != null)
																{
																	try
																	{
																		GetMessageHeader(maildata, mapiMessage);
																		displayName = maildata.MainEntity.Subject;
																		mapiMessage.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																	}
																	catch
																	{ }

																	int length = maildata.Attachments.Length;

																	for (int i = 0; i < length; i++)
																	{
																		if (maildata.Attachments[i].ContentDisposition_FileName != null)
																		{

																			try
																			{
																				mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																			}
																			catch
																			{
																				try
																				{
																					mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																				}
																				catch
																				{ }
																			}
																		}
																	}


																	try
																	{
																		if (maildata.BodyHtml != null)
																		{
																			mapiMessage.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																		}
																		else if (maildata.BodyText != null)
																		{
																			if (maildata.BodyText.Contains("<!DOCTYPE html"))
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																			}
																		}
																		else
																		{
																			int entityCount = maildata.MimeEntities.Length;
																			if (entityCount > 0)
																			{
																				for (int seq = 0; seq < entityCount; seq++)
																				{
																					MimeEntity entity = maildata.MimeEntities[seq];
																					if (entity.Data != null)
																					{
																						byte[] messageBytes = entity.Data;


																						mapiMessage.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																					}
																				}
																			}
																		}
																	}
																	catch
																	{ }
																}
																string fileName = (mapiMessage.Subject ?? "")
																	.Replace("-", "_")
																	.Replace("\\", "_")
																	.Replace("/", "_")
																	.Replace("<", "_")

																	+ count1;
																fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
																// Same save as the directory branch: EML content
																// with a .mbx extension.
																mapiMessage.Save(desfolderpath + "\\" + fileName + ".mbx", Aspose.Email.SaveOptions.DefaultEml);
																#region

																// Row shows the zero-based index for both counts.
																CurrentLogEntry.loaded_message_count = count1;
																CurrentLogEntry.saved_message_count = count1;
																if (this.ProgressBar.InvokeRequired)
																{
																	this.ProgressBar.Invoke(new MethodInvoker(delegate {
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}));
																}
																else
																{
																	if (CurrentLogEntry != null)
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}
																}
																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}));
																}
																else
																{
																	statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																}

																#endregion
																maildata = null;
															}
															catch
															{ }

															// Buffer is emptied for the next message even after
															// a failed parse or save.
															message.Remove(0, message.Length);


															count1++;
														}
													}
													else
													{
														message.AppendLine(line);
													}
													firstLine = false;
												}
											}
											catch (Exception exp)
											{

											}
											#endregion
										}
										catch (Exception exp)
										{

										}
										#region "Lable"
										if (ProgressBar.InvokeRequired)
										{
											ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
										}
										#endregion
									}
								}
								catch (Exception exp)
								{

								}
							}
						}
					}
				}
				// HTML export. Each message is rendered with DefaultHtml save options to an .html
				// file. Reading, conversion, the limit and progress follow the other branches.
				if (exportFormat == "3")
				{
					foreach (clsFolderList clsFolderList in FolderList)
					{
						if (clsFolderList.TreeNode.Checked == true)
						{
							#region "Live Logs"
							CurrentLogEntry = new savingLogProgress();
							CurrentLogEntry.mailbox_name = DestinationStoreName;
							CurrentLogEntry.folder_path = clsFolderList.TreeNode.FullPath;
							CurrentLogEntry.loaded_message_count = 0;
							CurrentLogEntry.saved_message_count = 0;

							if (this.ProgressBar.InvokeRequired)
							{
								this.ProgressBar.Invoke(new MethodInvoker(delegate { MessageList.AddObject(CurrentLogEntry); }));
							}
							else
							{
								if (CurrentLogEntry != null)
								{
									this.MessageList.AddObject(CurrentLogEntry);
									this.MessageList.RefreshObject(CurrentLogEntry);
									this.MessageList.EnsureVisible(this.MessageList.GetItemCount() - 1);
								}
							}
							#endregion




							messages = new List<Mime>();
							#region "for Html"
							// Relative path of the node, later joined onto mboxFileName.
							string desfolderpath = clsFolderList.TreeNode.FullPath.Replace(SourceFolderPath, "");
							#endregion
							if (!desfolderpath.ToLower().Contains(".mbx"))
							{
								desfolderpath = mboxFileName + @"\" + desfolderpath;
								// Destination directory for this node's .html files; a failure
								// here ends the run.
								System.IO.Directory.CreateDirectory(desfolderpath);
								try
								{
									string path = clsFolderList.TreeNode.FullPath;
									// Directory of .mbx files, or otherwise one mbox text file.
									if (Directory.Exists(path) == true)
									{


										#region "Lable"
										if (statusLabel.InvokeRequired)
										{
											statusLabel.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "..."; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
											statusLabel.Text = "Loading Messages : " + clsFolderList.TreeNode.FullPath + "...";
										}
										#endregion


										var dirInfo = new DirectoryInfo(clsFolderList.TreeNode.FullPath);
										if (dirInfo.GetFiles().Count() > 0)
										{

											#region "For Html"
											int fileCount = dirInfo.GetFiles().Count();
											if (fileCount > 0)
											{
												// Per-folder count of parsed files, used for the
												// limit and the file-name index.
												int count1 = 0;
												foreach (FileInfo fileItem in dirInfo.GetFiles())
												{
													string extension = fileItem.Extension;
													if (extension == ".mbx")
													{
														#region
														// Same per-folder cut-off: 31 files at most unless
														// SoftwareAs equals "DH".
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														#endregion

														else
														{
															try
															{
																var maildata = Mime.Parse(fileItem.FullName);
																try
																{
																	// Conversion steps as in the other branches.
																	MimeEntity[] entities = maildata.MimeEntities;
																	var message = new Aspose.Email.Mapi.MapiMessage();
																	string displayName = "";
																	if (entities != null)
																	{
																		try
																		{
																			GetMessageHeader(maildata, message);
																			displayName = maildata.MainEntity.Subject;
																			message.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																		}
																		catch
																		{ }

																		int length = maildata.Attachments.Length;

																		for (int i = 0; i < length; i++)
																		{
																			if (maildata.Attachments[i].ContentDisposition_FileName != null)
																			{

																				try
																				{
																					message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																				}
																				catch
																				{
																					try
																					{
																						message.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																					}
																					catch
																					{ }
																				}
																			}
																		}


																		try
																		{
																			if (maildata.BodyHtml != null)
																			{
																				message.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else if (maildata.BodyText != null)
																			{
																				if (maildata.BodyText.Contains("<!DOCTYPE html"))
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																				}
																				else
																				{
																					message.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																				}
																			}
																			else
																			{
																				int entityCount = maildata.MimeEntities.Length;
																				if (entityCount > 0)
																				{
																					for (int seq = 0; seq < entityCount; seq++)
																					{
																						MimeEntity entity = maildata.MimeEntities[seq];
																						if (entity.Data != null)
																						{
																							byte[] messageBytes = entity.Data;


																							message.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																						}
																					}
																				}
																			}
																		}
																		catch
																		{ }
																	}
																	string fileName = (message.Subject ?? "")
																		.Replace("-", "_")
																		.Replace("\\", "_")
																		.Replace("/", "_")
																		.Replace("<", "_")

																		+ count1;
																	fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
																	// For subject Report at index 0, the file is
																	// Report0.html in the node's destination directory.
																	message.Save(desfolderpath + "\\" + fileName + ".html", Aspose.Email.SaveOptions.DefaultHtml);
																	// Raised only after a successful save.
																	CurrentLogEntry.saved_message_count = count1 + 1;
																	#region

																	if (this.ProgressBar.InvokeRequired)
																	{
																		this.ProgressBar.Invoke(new MethodInvoker(delegate {
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}));
																	}
																	else
																	{
																		if (CurrentLogEntry != null)
																		{
																			this.MessageList.RefreshObject(CurrentLogEntry);
																		}
																	}
																	if (statusLabel.InvokeRequired)
																	{
																		statusLabel.Invoke(new MethodInvoker(delegate
																		{
																			statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																			ProgressBar.Style = ProgressBarStyle.Blocks;
																		}));
																	}
																	else
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}

																	#endregion
																}
																catch
																{ }
																count1++;

																// Counts parsed files whether or not the HTML save
																// succeeded.
																CurrentLogEntry.loaded_message_count = count1;

																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																		statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																	}));
																}
																else
																{
																	this.MessageList.RefreshObject(CurrentLogEntry);
																	statusLabel.Text = "Loading Messages : " + fileItem.FullName + "...";
																}
																maildata = null;
															}
															catch
															{ }
														}
													}
												}
											}
											#endregion

										}
									}
									else
									{
										// Text-file split for HTML. Each split message is saved as
										// an .html file in desfolderpath.
										try
										{
											#region For TXT

											#region "Lable"
											if (ProgressBar.InvokeRequired)
											{
												ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Marquee; }));
											}
											else
											{
												ProgressBar.Style = ProgressBarStyle.Marquee;
											}
											#endregion

											string mboxFilePath = clsFolderList.TreeNode.FullPath;
											bool firstLine = true;
											// Shared temp split folder, cleared before each source
											// file.
											string tempFolder = Path.GetTempPath() + @"VSPLMBOXTEMP\";
											if (Directory.Exists(tempFolder))
											{
												DeleteDirectoryContents(tempFolder);
											}
											Directory.CreateDirectory(tempFolder);
											StringBuilder message = new StringBuilder();

											int count1 = 0;
											// The added separator flushes the last message.
											IEnumerable<string> lines = ReadLines(mboxFilePath).Concat(new[] { "From -" });
											try
											{
												foreach (var line in lines)
												{

													// The first line is never treated as a separator.
													if (line.StartsWith("From -") && firstLine == false)
													{
														#region
														// Pending message is dropped when the limit trips.
														if (SoftwareAs != "DH" && count1 > 30)
														{
															break;
														}
														#endregion

														else
														{
															string sendMsg = message.ToString();
															// Temp file named 1 followed by the index.
															string dirFile = tempFolder + count1.ToString("10") + ".mbx";
															System.IO.File.WriteAllText(dirFile, sendMsg);
															try
															{
																var maildata = Mime.Parse(dirFile);

																MimeEntity[] entities = maildata.MimeEntities;
																var mapiMessage = new Aspose.Email.Mapi.MapiMessage();
																string displayName = "";
																if (entities != null)
																{
																	try
																	{
																		GetMessageHeader(maildata, mapiMessage);
																		displayName = maildata.MainEntity.Subject;
																		mapiMessage.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
																	}
																	catch
																	{ }

																	int length = maildata.Attachments.Length;

																	for (int i = 0; i < length; i++)
																	{
																		if (maildata.Attachments[i].ContentDisposition_FileName != null)
																		{

																			try
																			{
																				mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].Data);
																			}
																			catch
																			{
																				try
																				{
																					mapiMessage.Attachments.Add(maildata.Attachments[i].ContentDisposition_FileName, maildata.Attachments[i].DataEncoded);
																				}
																				catch
																				{ }
																			}
																		}
																	}


																	try
																	{
																		if (maildata.BodyHtml != null)
																		{
																			mapiMessage.SetBodyContent(maildata.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
																		}
																		else if (maildata.BodyText != null)
																		{
																			if (maildata.BodyText.Contains("<!DOCTYPE html"))
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.Html);
																			}
																			else
																			{
																				mapiMessage.SetBodyContent(maildata.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
																			}
																		}
																		else
																		{
																			int entityCount = maildata.MimeEntities.Length;
																			if (entityCount > 0)
																			{
																				for (int seq = 0; seq < entityCount; seq++)
																				{
																					MimeEntity entity = maildata.MimeEntities[seq];
																					if (entity.Data != null)
																					{
																						byte[] messageBytes = entity.Data;


																						mapiMessage.SetBodyContent(DecodeBytesToText(messageBytes), Aspose.Email.Mapi.BodyContentType.Rtf);
																					}
																				}
																			}
																		}
																	}
																	catch
																	{ }
																}
																string fileName = (mapiMessage.Subject ?? "")
																	.Replace("-", "_")
																	.Replace("\\", "_")
																	.Replace("/", "_")
																	.Replace("<", "_")

																	+ count1;
																fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
																// Same naming and same failure handling as the
																// directory branch. A throw here skips the progress
																// update but not the buffer clear or the increment.
																mapiMessage.Save(desfolderpath + "\\" + fileName + ".html", Aspose.Email.SaveOptions.DefaultHtml);

																#region

																// Both counts show the zero-based index of the saved
																// message.
																CurrentLogEntry.loaded_message_count = count1;
																CurrentLogEntry.saved_message_count = count1;
																if (this.ProgressBar.InvokeRequired)
																{
																	this.ProgressBar.Invoke(new MethodInvoker(delegate {
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}));
																}
																else
																{
																	if (CurrentLogEntry != null)
																	{
																		this.MessageList.RefreshObject(CurrentLogEntry);
																	}
																}
																if (statusLabel.InvokeRequired)
																{
																	statusLabel.Invoke(new MethodInvoker(delegate
																	{
																		statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																	}));
																}
																else
																{
																	statusLabel.Text = "Mails Processed : " + count1 + " || Message Subject : " + displayName + "...";
																}

																#endregion
																maildata = null;
															}
															catch
															{ }

															// Buffer is emptied after each flush.
															message.Remove(0, message.Length);


															count1++;
														}
													}
													else
													{
														message.AppendLine(line);
													}
													firstLine = false;
												}
											}
											catch (Exception exp)
											{

											}
											#endregion
										}
										catch (Exception exp)
										{

										}
										#region "Lable"
										// Restores Blocks style after the split, even if it threw.
										if (ProgressBar.InvokeRequired)
										{
											ProgressBar.Invoke(new MethodInvoker(delegate { ProgressBar.Style = ProgressBarStyle.Blocks; }));
										}
										else
										{
											ProgressBar.Style = ProgressBarStyle.Blocks;
										}
										#endregion
									}
								}
								catch (Exception exp)
								{

								}
							}
						}
					}
				}

				// Reached after whichever branch ran, including when no node was checked or
				// exportFormat matched none.
				if (StartButton.InvokeRequired)
				{
					// The message box is shown inside the invoked delegate, so Invoke blocks the
					// worker until the user closes it, and only then does ReleaseStore run.
					StartButton.Invoke(new MethodInvoker(delegate
					{
						StartButton.Enabled = true;
						statusLabel.Text = "Completed!";
						// Start is enabled again but keeps the Completed caption after the run.
						StartButton.Text = "Completed";
						MessageBox.Show("Data export completed!", ProductDetails.pd_title);
					}));
				}
				else
				{
					StartButton.Enabled = true;
					statusLabel.Text = "Completed!";
					StartButton.Text = "Completed";

					System.Windows.Forms.MessageBox.Show("Data export completed!", ProductDetails.pd_title);
				}
				// Called after the completion message has been closed.
				ReleaseStore();
			}
			catch (Exception ex)
			{
				// A step that throws outside the inner catches, such as creating the store or a
				// destination folder, ends the run: the error is shown, Start is enabled again and
				// the store is released.
				if (StartButton.InvokeRequired)
				{
					// Start is enabled again and the exception text is shown. The button caption
					// and status label are left as they were.
					StartButton.Invoke(new MethodInvoker(delegate
					{
						StartButton.Enabled = true;
						MessageBox.Show(ex.Message, ProductDetails.pd_title);
					}));
				}
				else
				{
					StartButton.Enabled = true;
					MessageBox.Show(ex.Message, ProductDetails.pd_title);
				}
				// Runs after the error box is closed, as on the success path.
				ReleaseStore();
			}
		}
	}
}
