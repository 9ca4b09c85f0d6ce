/*
 * Dialog for choosing who receives a report by email or by fax, either sent now or set up for a
 * schedule. DistributionListManager decides the mode and holds the chosen list and options. On
 * Load it fills a three-level contact tree from client, vendor and employee queries through
 * Add_To_Tree, reads the user's email method, sender address and fax settings in
 * Get_Connection_Info, and lays the form out for the mode in Configure_The_Form. On Shown it
 * re-checks the contacts from the previous list and restores importance, receipt and copy options.
 * OK packs the checked leaves and extra addresses into a tab-separated string, hands it and the
 * options back to DistributionListManager, and hides the form; closing it instead flags the
 * distribution as cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using Sage.ExtensionMethods;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.ReportManager;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using MiddleMan = ZalriRix.DataAccess.MiddleMan;

namespace ZalriRix.MasterBuilder.Forms
{
	namespace Common
	{
		internal class DistributionList : VbxForm
		{

			#region VB6 Form Upgrade Support "DefInstance"

			/// <summary>
			/// Shared form returned by DefInstance; it is rebuilt whenever it is null or has been
			/// disposed.
			/// </summary>
			private static DistributionList m_vb6FormDefInstance;
			/// <summary>
			/// Set only while DefInstance runs the constructor, so that the constructor registers
			/// itself as the shared form.
			/// </summary>
			private static bool m_InitializingDefInstance;

			/// <summary>
			/// Lazily creates the shared form and marks it with mHasDefInstance. The setter lets
			/// callers replace or clear it.
			/// </summary>
			public static DistributionList DefInstance
			{
				get
				{
					// A disposed form can't be shown again, so a closed shared form is replaced
					// rather than reused.
					if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
					{
						m_InitializingDefInstance = true;
						m_vb6FormDefInstance = new DistributionList();
						m_InitializingDefInstance = false;
						m_vb6FormDefInstance.mHasDefInstance = true;
					}
					return m_vb6FormDefInstance;
				}
				set
				{
					m_vb6FormDefInstance = value;
				}
			}

			#endregion

			#region Form Control Events

			/// <summary>
			/// When no shared form exists, this instance becomes the shared one if DefInstance is
			/// building it or if this form's type declares the assembly entry point. EntryPoint is
			/// null for a library assembly; the empty catch swallows the resulting exception, which
			/// leaves the form unregistered.
			/// </summary>
			public DistributionList() : base()
			{
				if (m_vb6FormDefInstance == null)
				{
					if (m_InitializingDefInstance)
					{
						m_vb6FormDefInstance = this;
					}
					else
					{
						try
						{
							if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
							{
								m_vb6FormDefInstance = this;
							}
						}
						catch{}
					}
				}
				InitializeComponent();
				// Must run after InitializeComponent, because the radio buttons it maps into
				// optPriority are created there.
				InitializeoptPriority();
			}

			/// <summary>
			/// Set by a mouse-down or by Space/Enter in the tree. It lets the next AfterSelect or
			/// NodeMouseClick toggle one node's checkmark, and the toggle clears it again.
			/// </summary>
			bool mblnSelectNode;
			/// <summary>
			/// Set before the email or fax settings dialogs are opened. The Shown handler then
			/// clears it and skips restoring the saved list.
			/// </summary>
			bool mblnChanging;
			/// <summary>
			/// The current user's email method for the active source (schedule or workstation). It
			/// is loaded in Get_Connection_Info, changed through the email settings dialog and
			/// saved again on OK.
			/// </summary>
			public ZalriRix.ReportManager.EmailHandler.EmailMethod emailMethod;

			public bool Add_To_Tree (string SqlQry, string FldStr, string strContactType)
			{
				string strType = string.Empty;
				string strSubTxt = string.Empty;
				bool bln_Contact_Added;
				int lngAllChar;
				string strContactID;
				bool oFound = false;
				string[] newArray = new string[6];
				RowData contactResults;

				contactResults = DatabaseConnection.singleton.Database.ReadData(SqlQry);
				System.Collections.Generic.List<string> fieldValues = contactResults.GetFieldData();

				bln_Contact_Added = false;

				// An empty result leaves the tree unchanged and returns false, which makes
				// LoadContacts show its "no records" message.
				if (fieldValues.Count > 0)
				{
					for (int counter = 0; counter < fieldValues.Count; counter++)
					{
						string fieldValue = fieldValues[counter];

						newArray = MBString.ConvertToStringArray(fieldValue);
						
						switch(strContactType.ToLower())
						{
							// For clients in email mode, a row is kept only when slot 4 holds a
							// valid email address. An invalid address is blanked as well. In fax
							// mode every client row is kept, even one with an empty fax number,
							// which then gets a client node but no leaf.
							case "client":
								strType = "C";
								if (DistributionListManager.IsEmailDistribution())
								{
									bln_Contact_Added = false;
									if (newArray[4].Length > 0)
									{
										if (MBString.Str_Valid_Email(newArray[4]))
										{
											bln_Contact_Added = true;
										}
										else
										{
											newArray[4] = "";
										}
									}
								}
								else { bln_Contact_Added = true; }
								break;
							// Vendors need a non-empty slot 4 in both modes. Only email mode also
							// checks that it is a valid address.
							case "vendor":
								strType = "V";
								bln_Contact_Added = false;
								if (newArray[4].Length > 0) 
								{
									if (DistributionListManager.IsEmailDistribution())
									{
										if (MBString.Str_Valid_Email(newArray[4]))
										{ 
											bln_Contact_Added = true;
										}
										else
										{
											newArray[4] = "";
										}
									}
									else { bln_Contact_Added = true; }
								}
								break;
							// Employees keep their address in slot 2 rather than 4. The row is
							// kept when that slot is non-empty and, in email mode, when it holds a
							// valid email address.
							case "employee":
								strType = "E";
								bln_Contact_Added = false;
								lngAllChar = 2;
								if (newArray[lngAllChar].Length > 0) 
								{
									if (DistributionListManager.IsEmailDistribution())
									{
										if (MBString.Str_Valid_Email(newArray[lngAllChar]))
										{
											bln_Contact_Added = true;
										}
									}
									else { bln_Contact_Added = true; }
								}
								break;
						}

						if (bln_Contact_Added)
						{
							oFound = true;
							// The key is the type letter plus the record number. For example,
							// client record 42 becomes "C42". Set_Tree_To_Last later matches saved
							// entries on this first letter.
							strContactID = strType + newArray[1];
							
							switch (strType.ToUpper())
							{
								case "C" : 
									// Several contact rows share one client record, so the client
									// node is created only the first time its key appears anywhere
									// in the tree.
									if (treContacts.Nodes.Find(strContactID, true).GetLength(0) == 0)
									{
										TreeNode enclosingmethodp = treContacts.Nodes.Find("ClientParent", true)[0].Nodes.Add(strContactID, newArray[2], "Closed", "Opened");
									}
									if (newArray[4].Length > 0) 
									{
										// The leaf key is the contact key, then character 165,
										// then the line number from slot 5, which makes each
										// contact line of one client unique. The Tag holds the
										// bare address, which OK later collects.
										strSubTxt = Convert.ToString((char)165) + newArray[5];
										string strContactName = string.Empty;
										if (newArray[3].Length > 0)
										{
											strContactName = " (" + newArray[3] + ")";
										}
										TreeNode enclosingmethodnode = treContacts.Nodes.Find(strContactID, true)[0].Nodes.Add(strContactID + strSubTxt, newArray[4] + strContactName, "blank", "blank");
										enclosingmethodnode.Tag = newArray[4];
									}
									break;
								case "V" : 
									if (treContacts.Nodes.Find(strContactID, true).GetLength(0) == 0)
									{
										TreeNode enclosingmethodp = treContacts.Nodes.Find("VendParent", true)[0].Nodes.Add(strContactID, newArray[2], "Closed", "Opened");
									}
									if (newArray[4].Length > 0) 
									{
										strSubTxt = Convert.ToString((char)165) + newArray[5];
										string strContactName = string.Empty;
										if (newArray[3].Length > 0)
										{
											strContactName = " (" + newArray[3] + ")";
										}
										TreeNode enclosingmethodnode1 = treContacts.Nodes.Find(strContactID, true)[0].Nodes.Add(strContactID + strSubTxt, newArray[4] + strContactName, "blank", "blank");
										enclosingmethodnode1.Tag = newArray[4];
									}
									break;
								case "E" : 
									// Unlike clients and vendors, employees get a new second-level
									// node on every row, with no check for an existing key. The
									// leaf key ends in character 165 without a line number.
									TreeNode enclosingmethodpp = treContacts.Nodes.Find("EmpParent", true)[0].Nodes.Add(strContactID, newArray[3], "Closed", "Opened");
									TreeNode enclosingmethodnode2 = treContacts.Nodes.Find(strContactID, true)[0].Nodes.Add(strContactID + Convert.ToString((char)165), newArray[2], "blank", "blank");
									enclosingmethodnode2.Tag = newArray[2];
									break;
							}
						}
					}
				}
				return oFound;
			}

			/// <summary>
			/// Refreshes the sender-side fields from the database. It picks the email method for
			/// the schedule or workstation source and fills in the sender address for that method.
			/// The fax dial-out comes from the company record unless the user has an override. The
			/// fax sender's name comes from a per-user record.
			/// </summary>
			private void Get_Connection_Info (Connection connection)
			{
				string strCommand, strFromCommand;
				
				if (DistributionListManager.IsBuildForSchedule())
				{
					emailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Schedule);
				}
				else
				{
					emailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.WorkStation);
				}

				txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, emailMethod);

				string strFaxBack = MiddleMan.GetField(connection, "cmpany", "dilout", "", "");

                // Lookup keys are the tag plus the current user, padded by Str_Pad_Wrd to 150
                // characters. The same style of key is used when OK writes the fax sender back.
                strCommand = MBString.Str_Pad_Wrd("OVERRIDE" + GlobalConstants.CurUsr, 150);
				strFromCommand = MiddleMan.GetField(connection, "msctbl", "DtaLin", strCommand, "dtanme");

				// The override applies only when a record exists and its text does not start with
				// "company". Both calls take strFromCommand by ref, so the second reads what the
				// first leaves behind; the dial-out string is whatever the second call returns.
				if ((strFromCommand.Length > 0) && (strFromCommand.ToLower().StartsWith("company") == false))
				{
					string lngPP = MBString.Str_Nxt_Str(3, ref strFromCommand, MBString.CHR165);
					strFaxBack = MBString.Str_Nxt_Str(1, ref strFromCommand, MBString.CHR165);
				}
				txt_FaxDialOut.Text = strFaxBack;

				strCommand = MBString.Str_Pad_Wrd("FAXSENDER" + GlobalConstants.CurUsr, 150);
				txtFaxSentBy.Text = MiddleMan.GetField(connection, "msctbl", "dtalin", strCommand, "dtanme");
			}

			/// <summary>
			/// Opens the email settings dialog, using GlobalConstants.DlgTxt to pass the current
			/// method in and read the chosen one back after the call returns. A new method is
			/// stored only when the text is non-empty and differs from the current one. DlgTxt is
			/// then cleared, and the fields are refreshed from the database.
			/// </summary>
			private void cmd_ChangeEmail_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					mblnChanging = true;
					if (DistributionListManager.IsBuildForSchedule())
					{
						// In schedule mode one set of email settings serves every scheduled
						// report, so the user is warned before the dialog opens.
						MBMessageBox.mbMsgBox("Reminder: All scheduled reports use the same email settings. The settings you select will therefore apply to ALL existing scheduled reports that are distributed by email.");

						if (Sage.Cloud.IsSageCloud())
						{
							EmailSettings.DefInstance.IsSchedulingEmailEventInCloud = true;
						}
					}
					GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(emailMethod);
					FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);
					if ((GlobalConstants.DlgTxt.Length > 0) && (GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(emailMethod)))
					{
						emailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);

						if (DistributionListManager.IsBuildForSchedule())
						{
							EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Schedule, emailMethod);
						}
						else
						{
							EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.WorkStation, emailMethod);
						}
					}
					GlobalConstants.DlgTxt = string.Empty;
					Get_Connection_Info(connection);
					// With no email method, the priority, receipt and copy options have no effect,
					// so their group is disabled.
					fram_Options.Enabled = !(emailMethod == EmailHandler.EmailMethod.None);
				}
			}

			/// <summary>
			/// After the fax override dialog closes, the dial-out and sender fields are reloaded,
			/// so they show what that dialog saved.
			/// </summary>
			private void cmd_ChangeFax_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					mblnChanging = true;
					FormManager.Frm_Shw_Frm(FaxOverride.DefInstance, 1);
					Get_Connection_Info(connection);
				}
            }

			private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
				this.Close();
			}

			/// <summary>
			/// Everything runs inside WithWaitCursor. A return inside the lambda therefore only
			/// skips the rest of the work and leaves the form open, because the final line that
			/// hides the form is never reached.
			/// </summary>
			private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
				this.WithWaitCursor(() =>
				{
					
					// When emailing now, the attachment name and the subject are required.
					if (DistributionListManager.IsEmailDistribution() && !DistributionListManager.IsBuildForSchedule())
					{
						if (txtReportAttachmentName.Text.Trim().Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to email report. Missing required Report Attachment Name.");
							FormManager.Frm_Set_Fcs(txtReportAttachmentName);
							return;
						}
						else if (txtSubject.Text.Trim().Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to email report. Missing required email Subject.");
							FormManager.Frm_Set_Fcs(txtSubject);
							return;
						}
					}

					// Packs each checked leaf as its key, a tab, its Tag and another tab. For
					// example, a checked client leaf gives "C42<sep>3\tjo@host\t". Only the third
					// level of the tree is visited, because only leaves carry addresses.
					var iters = new int[3];
					string[] iBox = new string[3];
					string strResult = string.Empty;
					string strEmail = string.Empty;
					string strMsg = string.Empty;
					string strState = "";
					foreach (TreeNode tnode1 in treContacts.Nodes)
					{
						foreach (TreeNode tnode2 in tnode1.Nodes)
						{
							foreach (TreeNode tnode3 in tnode2.Nodes)
							{
								if (tnode3.Checked)
								{
									if (tnode3.Name.ToUpper().StartsWith("C"))
										strState = strState + Convert.ToString(tnode3.Name) + "\t" + Convert.ToString(tnode3.Tag) + "\t";
									else
										strState = strState + Convert.ToString(tnode3.Name) + "\t" + Convert.ToString(tnode3.Tag) + "\t";
								}
							}
						}
					}

					string errorMessage;
					// Checked before anything is saved, so an Outlook that is not ready aborts OK
					// with no change to the stored list or settings.
					if (emailMethod == ZalriRix.ReportManager.EmailHandler.EmailMethod.Outlook &&
						!Outlook.IsReadyForEmails(out errorMessage))
					{
						MBMessageBox.mbMsgBox(errorMessage);
						return;
					}

					string strProcStatus = string.Empty;
					if (DistributionListManager.IsEmailDistribution())
					{
						using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							if (DistributionListManager.IsBuildForSchedule())
							{
								// The chosen method is stored for the user before it is validated.
								// A failed validation therefore still leaves the new method saved.
								EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Schedule, emailMethod);
							}
							else
							{
								EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.WorkStation, emailMethod);
							}

							string ErrorTitle = string.Empty;

							// Only SettingsForCompanyNotFound stops the send here. In that case
							// the email settings dialog opens through PerformClick so the user can
							// fix the settings.
							EmailHandler.IsValidResult isValid = EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, emailMethod);

							if (isValid == EmailHandler.IsValidResult.SettingsForCompanyNotFound)
							{
								ErrorTitle = "Your email settings are either missing or are not valid.";
							}

							if (ErrorTitle.Length > 0)
							{
								if (DistributionListManager.IsBuildForSchedule())
								{
									MBMessageBox.mbMsgBox("Unable to save Email Distribution. " + ErrorTitle);
								}
								else
								{
									MBMessageBox.mbMsgBox("Unable to send email. " + ErrorTitle);
								}
								this.cmd_ChangeEmail.PerformClick();
								return;
							}

							strResult = txtExtraAddresses.Text;
							while (strResult.Length>0)
							{
								strEmail = MBString.Str_Nxt_Stx(ref strResult, ";").Trim();
								if (!MBString.Str_Valid_Email(strEmail))
								{
									strMsg = "Unable to continue. " + strEmail + " is not a valid email address.";
									if (strEmail.IndexOf(',') >= 0 || strEmail.IndexOf(' ') >= 0)
									{
										strMsg += "\n\nTo send to more than one additional contact use a semicolon to separate the addresses.";
									}
                                    MBMessageBox.mbMsgBox(strMsg);
                                    FormManager.Frm_Set_Fcs(txtExtraAddresses);
									return;
								}
								strState = strState + "X0" + "\t" + strEmail + "\t";
							}
							
							if (this.chk_SendCopy.CheckState == CheckState.Checked)
							{
								DistributionListManager.SetSendCopyToInbox(true);
								// The sender's own address is added as a "Y0" entry, so the copy
								// goes through the same list as the other recipients.
								strState = strState + "Y0" + "\t" + txtEmailAddress.Text + "\t";
							}
							else
							{
								DistributionListManager.SetSendCopyToInbox(false);
							}

							if (this.chk_Receipt.CheckState == CheckState.Checked)
							{
								DistributionListManager.SetRequestReceipt(true);
							}
							else
							{
								DistributionListManager.SetRequestReceipt(false);
							}

							// Slot 1 of optPriority is High, 2 is Normal and 3 is Low. The three
							// buttons share one group box, so at most one of them sets the
							// importance.
							for (int iters1 = 1; iters1 <= 3; iters1++)
							{
								if (optPriority[iters1].Checked)
								{
									switch (iters1)
									{
										case 1: 
											DistributionListManager.SetImportance(MailPriority.High);
											break;
										case 2: 
											DistributionListManager.SetImportance(MailPriority.Normal);
											break;
										default:
											DistributionListManager.SetImportance(MailPriority.Low);
											break;
									}
								}
							}

							DistributionListManager.SetEmailList(strState);
							DistributionListManager.SetReportAttachmentFileName(this.txtReportAttachmentName.Text);
							DistributionListManager.SetEmailUpdated(true);
						}
					}
					else
					{
						// Fax mode stores the same tab-separated list as the fax list and marks it
						// updated before the sender name is written. A failed write therefore
						// still leaves the new list saved.
						DistributionListManager.SetFaxList(strState);
						DistributionListManager.SetFaxUpdated(true);

						// The write key is built with the extra false argument and upper-cased,
						// unlike the lookup key in Get_Connection_Info.
						string strAddressID = MBString.Str_Pad_Wrd("FAXSENDER" + GlobalConstants.CurUsr, 150, false).ToUpper();
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            try
                            {
                                using (var transaction = connection.BeginTransaction())
                                {
                                    MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", txtFaxSentBy.Text, strAddressID, "dtanme");
                                    transaction.Commit();
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException exp)
                            {
                                MessageStrings.ShowSQLErrorMessage(exp.Message);
                                return;
                            }
                        }
                    }
					// The form is hidden rather than closed, so FormClosed does not run and the
					// distribution is not marked cancelled.
					this.Visible = false;
				});
			}

			/// <summary>
			/// Lays out the panels from the client height before any data is loaded. After that it
			/// fills the tree, reads the connection details and the default attachment name, and
			/// only then applies the layout for the mode, which works from the positions set here.
			/// </summary>
			private void DistributionList_Load(System.Object eventSender, System.EventArgs eventArgs)
			{
				string strCommand = string.Empty, strResult = string.Empty;

				this.KeyPreview = true;
				this.formBasicCaption = this.Text;

				FormManager.Frm_Frm_Lod_Lite(this);

				// Gaps scale with GlobalConstants.dpiFactor and are truncated to whole pixels. At
				// a factor of 1.5, the 16-pixel gap becomes 24, and 4 pixels become 6.
				fram_EmailConfig.Top = this.ClientRectangle.Height - (fram_EmailConfig.Height + cmdOK.Height + (int)(16 * GlobalConstants.dpiFactor));
				fram_Addresses.Height = fram_EmailConfig.Top - fram_Addresses.Top;
				lblExtras.Top = txtExtraAddresses.Top - lblExtras.Height - (int)(4 * GlobalConstants.dpiFactor);
				treContacts.Height = lblExtras.Top - treContacts.Top - (int)(16 * GlobalConstants.dpiFactor);

				cmdOK.Left = cmdCancel.Left - cmdOK.Width - (int)(4 * GlobalConstants.dpiFactor);

				int numEmailAddressWidth = cmd_ChangeEmail.Left - (int)(6 * GlobalConstants.dpiFactor);
				txtEmailAddress.Width = numEmailAddressWidth - txtEmailAddress.Left;

				treContacts.ImageList = imgTreePics;

				// The tree is filled here, but earlier selections are re-checked only in the Shown
				// handler, once the nodes exist.
				LoadContacts();
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Get_Connection_Info(connection);
					DisplayDefaulReportAttachmentName(connection);
				}
                Configure_The_Form();

				FormManager.Frm_Frm_Dft(this);
				FormManager.Frm_Set_MinimumFormSize(this);
				this.WindowState = FormManager.GetDefaultWindowState(this);
			}

			private void DistributionList_Closed(System.Object eventSender, System.EventArgs eventArgs)
			{
				FormManager.Frm_Unl_Glb(this);
			}

			/// <summary>
			/// Opens help for HelpContextID, which Configure_The_Form sets for the mode.
			/// </summary>
			public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
				using (var helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
				{
					helpManager.ShowHelp(HelpContextID);
				}
			}

			public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
				this.Close();
			}

			/// <summary>
			/// Checks the subject first and then the message. Each modal spell-check dialog opens
			/// only when its box has at least one spelling error. Inline checking is switched on
			/// just for the check and switched off afterwards.
			/// </summary>
			public void mnu_SpellCheck_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
				txtSubject.InlineChecking = true;
				using (ModalSpellCheck msc = new ModalSpellCheck(txtSubject))
				{
					if (txtSubject.FindSpellingErrors().Count > 0)
					{
						msc.ShowDialog(this);
					}
				}
				txtSubject.InlineChecking = false;

				txtMessage.InlineChecking = true;
				using (ModalSpellCheck msc = new ModalSpellCheck(txtMessage))
				{
					if (txtMessage.FindSpellingErrors().Count > 0)
					{
						msc.ShowDialog(this);
					}
				}
				txtMessage.InlineChecking = false;

			}

			/// <summary>
			/// Only nodes that are expanded or collapsed swap between the "Closed" and "Opened"
			/// images. Leaves use "blank" or "checkmark", which these handlers leave alone.
			/// </summary>
			private void treContacts_AfterCollapse(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
			{
				var nodTree = eventArgs.Node;
				nodTree.ImageKey = "Closed";
			}

			private void treContacts_AfterExpand(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
			{
				var nodTree = eventArgs.Node;
				nodTree.ImageKey = "Opened";
			}

			/// <summary>
			/// Space (32) or Enter (13) expands or collapses the selected node and sets
			/// mblnSelectNode for the click logic. A key value of 0 marks the key as handled;
			/// otherwise it is passed through.
			/// </summary>
			private void treContacts_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
			{
				var KeyAscii = (int)eventArgs.KeyChar;
				mblnSelectNode = (KeyAscii == 32 || KeyAscii == 13);
				if (mblnSelectNode)
				{
					if (treContacts.SelectedNode != null)
					{
						if (treContacts.SelectedNode.IsExpanded)
						{
							treContacts.SelectedNode.Collapse();
						}
						else
						{
							treContacts.SelectedNode.Expand();
						}
					}
				}
				
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}

			private void treContacts_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
			{
				mblnSelectNode = true;
			}

			/// <summary>
			/// Selecting a node with the mouse raises AfterSelect before NodeMouseClick. The
			/// synthetic click here toggles the node and clears the flag, so the real click that
			/// follows does not toggle it back. A click on a node that is already selected raises
			/// no AfterSelect, and the real click does the toggle.
			/// </summary>
			private void treContacts_AfterSelect(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
			{
				if (mblnSelectNode)
				{
					TreeNodeMouseClickEventArgs nodeArgs = new TreeNodeMouseClickEventArgs(treContacts.SelectedNode, MouseButtons.Left, 1, 0, 0);
					treContacts_NodeMouseClick(treContacts, nodeArgs);
				}

			}

			#endregion

			#region Class Helpers

			private string formBasicCaption = String.Empty;
			/// <summary>
			/// Public field for the default attachment name, which
			/// DisplayDefaulReportAttachmentName copies into the form.
			/// </summary>
			public string DefaultReportTitle = String.Empty;
			/// <summary>
			/// Indexed from 1 to 3 to match the priority options; slot 0 stays null.
			/// </summary>
			public RadioButton[] optPriority = new RadioButton[4];



			/// <summary>
			/// Adds the three root nodes that Add_To_Tree looks up by key, then loads clients,
			/// vendors and employees in that order. It queries either the e_mail or the faxnum
			/// columns, depending on the mode. A group with no rows shows its own message, and
			/// loading continues with the next group.
			/// </summary>
			private void LoadContacts()
			{
				string strSql = string.Empty, strCommand = string.Empty;
				string[] strField = new string[4];
				int[] intCol = new int[11];
				string[] strCol = new string[11];
				string strFldStr = string.Empty;

				string strSqlQry = string.Empty;

				object objItmX = treContacts.Nodes.Add("ClientParent", "Clients", "Closed", "Opened");
				objItmX = treContacts.Nodes.Add("VendParent", "Vendors", "Closed", "Opened");
				objItmX = treContacts.Nodes.Add("EmpParent", "Employees", "Closed", "Opened");

				if (DistributionListManager.IsEmailDistribution())
				{
					strFldStr = "clncnt.recnum,reccln.clnnme,clncnt.cntnme,clncnt.e_mail,clncnt.linnum";
					strSqlQry = "SELECT " + strFldStr + " FROM clncnt,reccln,clncnt inner join reccln On clncnt.recnum = reccln.recnum  ORDER BY reccln.clnnme";
					if (!Add_To_Tree(strSqlQry, strFldStr, "client"))
					{
						MBMessageBox.mbMsgBox("No client records were found that contain an email address.");
					}

					strFldStr = "vndcnt.recnum,actpay.vndnme,vndcnt.cntnme,vndcnt.e_mail,vndcnt.linnum";
					strSqlQry = "SELECT " + strFldStr + " FROM vndcnt,actpay,vndcnt inner join actpay On vndcnt.recnum = actpay.recnum ORDER BY actpay.vndnme";
					if (!Add_To_Tree(strSqlQry, strFldStr, "vendor"))
					{
						MBMessageBox.mbMsgBox("No vendor records were found that contain an email address.");
					}

					strFldStr = "recnum,e_mail,fullst";
					strSqlQry = "SELECT " + strFldStr + " FROM employ ORDER BY employ.fullst";
					if (!Add_To_Tree(strSqlQry, strFldStr, "employee"))
					{
						MBMessageBox.mbMsgBox("No employee records were found that contain an email address.");
					}
				}
				else
				{
					strFldStr = "clncnt.recnum,reccln.clnnme,clncnt.cntnme,clncnt.faxnum,clncnt.linnum";
					strSqlQry = "SELECT " + strFldStr + " FROM clncnt,reccln,clncnt inner join reccln On clncnt.recnum = reccln.recnum ORDER BY reccln.clnnme";
					if (!Add_To_Tree(strSqlQry, strFldStr, "client"))
					{
						MBMessageBox.mbMsgBox("No client records were found that contain fax numbers.");
					}
					strFldStr = "vndcnt.recnum,actpay.vndnme,vndcnt.cntnme,vndcnt.faxnum,vndcnt.linnum";
					strSqlQry = "SELECT " + strFldStr + " FROM vndcnt,actpay,vndcnt inner join actpay On vndcnt.recnum = actpay.recnum ORDER BY actpay.vndnme";
					if (!Add_To_Tree(strSqlQry, strFldStr, "vendor"))
					{
						MBMessageBox.mbMsgBox("No vendor records were found that contain fax numbers.");
					}

					strFldStr = "recnum,faxnum,fullst";
					strSqlQry = "SELECT " + strFldStr + " FROM employ ORDER BY employ.fullst";
					if (!Add_To_Tree(strSqlQry, strFldStr, "employee"))
					{
						MBMessageBox.mbMsgBox("No employee records were found that contain fax numbers.");
					}
				}
			}

			/// <summary>
			/// Re-checks the contacts in the saved email or fax list. The list is read as key/name
			/// pairs separated by tabs. Keys starting with "X" go back into the extra-address box
			/// with a ";" after each. Any other pair checks the first leaf whose text contains the
			/// saved address and whose key has the same type letter, and that leaf's branch and
			/// root are expanded. cmdOK is enabled whenever a saved list exists.
			/// </summary>
			private void Set_Tree_To_Last()
			{
				string strContactFle = string.Empty;
				string strFrom = string.Empty, strName = string.Empty;
				int i = 0, a = 0;
				int clientNode = 0, vendorNode = 0, empNode = 0;
				bool oFound;
				int Bob = 0;
				string strList = string.Empty;

				if (DistributionListManager.IsEmailDistribution())
				{
					strList = DistributionListManager.GetEmailList();
				}
				else
				{
					strList = DistributionListManager.GetFaxList();
				}

				if (strList.Length > 0)
				{
					txtExtraAddresses.Text = "";
					cmdOK.Enabled = true;

					strFrom = strList;
					while (strFrom.Length > 0)
					{
						oFound = false;
						strContactFle = MBString.Str_Nxt_Str(1, ref strFrom, "\t");
						strName = MBString.Str_Nxt_Str(1, ref strFrom, "\t");

						if (strContactFle.Substring(0, System.Math.Min(strContactFle.Length, 1)) == "X")
						{
							txtExtraAddresses.Text = txtExtraAddresses.Text + strName + ";";
							continue;
						}

						// The parent indices are 1-based and are recorded while the loop walks the
						// roots. The root for the matched leaf has already been seen when a match
						// is found, so the Expand call below can use its index.
						for (i = 1; i <= treContacts.Nodes.Count; i++)
						{

							string nodeName = treContacts.Nodes[i - 1].Name;
							if (String.Compare(nodeName, "ClientParent", true) == 0) { clientNode = i; }
							else if (String.Compare(nodeName, "VendParent", true) == 0) { vendorNode = i; }
							else if (String.Compare(nodeName, "EmpParent", true) == 0) { empNode = i; }
							// See if there are any items
							if (treContacts.Nodes[i - 1].Nodes.Count > 0)
							{
								for (a = 1; a <= treContacts.Nodes[i - 1].Nodes.Count; a++)
								{
									if (treContacts.Nodes[i - 1].Nodes[a - 1].Nodes.Count > 0)
									{
										for (Bob = 1; Bob <= treContacts.Nodes[i - 1].Nodes[a - 1].Nodes.Count; Bob++)
										{
											// The match uses a substring test on the leaf text,
											// which also includes the contact name. The first leaf
											// of the right type that contains the address wins,
											// and the outer loops stop through oFound.
											if (treContacts.Nodes[i - 1].Nodes[a - 1].Nodes[Bob - 1].Text.IndexOf(strName) >= 0)
											{
                                                string strType = treContacts.Nodes[i - 1].Nodes[a - 1].Nodes[Bob - 1].Name.Substring(0, System.Math.Min(treContacts.Nodes[i - 1].Nodes[a - 1].Nodes[Bob - 1].Name.Length, 1)).ToUpper();
                                                if (strType == strContactFle.Substring(0, System.Math.Min(strContactFle.Length, 1)).ToUpper())
												{
                                                    treContacts.Nodes[i - 1].Nodes[a - 1].Nodes[Bob - 1].ImageKey = "checkmark";
													treContacts.Nodes[i - 1].Nodes[a - 1].Nodes[Bob - 1].Checked = true;
													treContacts.Nodes[i - 1].Nodes[a - 1].Nodes[Bob - 1].Parent.Expand();
                                                    switch (strType)
                                                    {
                                                        case "C": { treContacts.Nodes[clientNode - 1].Expand(); } break;
                                                        case "V": { treContacts.Nodes[vendorNode - 1].Expand(); } break;
                                                        case "E": { treContacts.Nodes[empNode - 1].Expand(); } break;
                                                    }
													oFound = true;
													break;
												}
											}
										}
									}
									if (oFound) { break; }
								}
								if (oFound) { break; }
							}
						}
					}
				}
			}

			/// <summary>
			/// Switches the form between email and fax layouts, and between schedule and send-now
			/// modes. It sets the caption base, the OK text, the list label and the help context,
			/// then moves the address area into the space left by the panels that stay visible.
			/// </summary>
			private void Configure_The_Form()
			{
				string strType = string.Empty;
				if (DistributionListManager.IsEmailDistribution())
				{
					strType = "email";
					fram_EmailConfig.Visible = true;
					fram_FaxConfig.Visible = false;
					Label2.Text = "Email Message:";
				}
				else
				{
					strType = "fax";
					lblExtras.Visible = false;
					txtExtraAddresses.Visible = false;
					treContacts.Height = treContacts.Height + lblExtras.Height + txtExtraAddresses.Height;
					fram_FaxConfig.Visible = true;
					fram_EmailConfig.Visible = false;
					Label2.Text = "Fax Cover Page Message:";
					cmdOK.Width = cmd_ChangeFax.Width;
					cmdCancel.Width = cmd_ChangeFax.Width;
					cmdCancel.Left = fram_FaxConfig.Left + cmd_ChangeFax.Left;
					cmdOK.Left = cmdCancel.Left - cmdOK.Width - (int)(4 * GlobalConstants.dpiFactor);
				}
				// Upper-cases the first letter of strType, so "email" becomes "Email Distribution"
				// and "fax" becomes "Fax Distribution". DistributionList_Shown and
				// DistributionList_Resize use this caption.
				formBasicCaption = strType.Substring(0, System.Math.Min(strType.Length, 1)).ToUpper() + strType.Substring(1) + " Distribution";

				if (DistributionListManager.IsBuildForSchedule())
				{
					fram_Message.Visible = false;
					mnu_Options.Visible = false;
					cmdOK.Text = "OK";
					lblListLabel.Text = "The contacts below have been setup for " + strType + " distribution.";
					if (DistributionListManager.IsEmailDistribution())
					{
						// A schedule has no attachment name to enter, so that panel is hidden and
						// the email frame shrinks by its height before the frame is positioned
						// below.
						pnlReportAttachmentName.Visible = false;
						fram_EmailConfig.Height -= pnlReportAttachmentName.Height;
					}
					if (DistributionListManager.IsEmailDistribution())
					{
						this.HelpContextID = 3532;
					}
					else
					{
						this.HelpContextID = 3531;
					}
				}
				else
				{
					fram_Message.Visible = true;
					mnu_Options.Visible = true;
					cmdOK.Text = "Send Now";
					lblListLabel.Text = "Select contacts for immediate " + strType + " distribution.";
					if(DistributionListManager.IsEmailDistribution())
					{
						this.HelpContextID = 3535;
					}
					else
					{
						this.HelpContextID = 3536;
					}
				}
				if (fram_Message.Visible)
				{
					fram_Addresses.Top = fram_Message.Top + fram_Message.Height;
				}
				else
				{
					fram_Addresses.Top = fram_Message.Top;
				}
				if (fram_EmailConfig.Visible)
				{
					fram_EmailConfig.Top = fram_CommandButtons.Top - fram_EmailConfig.Height;
					fram_Addresses.Height = fram_EmailConfig.Top - fram_Addresses.Top;
					// Repeats the rule from cmd_ChangeEmail_Click. emailMethod was already loaded
					// in Load, so the options group is disabled from the start when no email
					// method is set.
					fram_Options.Enabled = !(emailMethod == EmailHandler.EmailMethod.None);
				}
				else
				{
					fram_FaxConfig.Top = fram_CommandButtons.Top - fram_FaxConfig.Height;
					fram_Addresses.Height = fram_FaxConfig.Top - fram_Addresses.Top - fram_Options.Top;
				}
			}

			private void txt_email_Enter(System.Object eventSender, System.EventArgs eventArgs)
			{
				LocalTextFocus(txtEmailAddress);
			}

			private void txt_email_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
			{
				var KeyAscii = (int)eventArgs.KeyChar;

				LocalTextKeyPress(ref KeyAscii);

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}

			/// <summary>
			/// Typing in the extra-address box always enables OK. Clearing the box falls back to
			/// the check of the tree leaves.
			/// </summary>
			private void txt_ExtraAddresses_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
			{
				if (txtExtraAddresses.Text.Length == 0)
				{
					this.SetOkButtonEnablement();
				}
				else
				{
					cmdOK.Enabled = true;
				}
			}

			private void txt_ExtraAddresses_Enter(System.Object eventSender, System.EventArgs eventArgs)
			{
				LocalTextFocus(this.txtExtraAddresses);
			}

			private void txt_ExtraAddresses_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
			{
				var KeyAscii = (int)eventArgs.KeyChar;

				LocalTextKeyPress(ref KeyAscii);

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}

			private void txtSubject_Enter(System.Object eventSender, System.EventArgs eventArgs)
			{
				LocalTextFocus(txtSubject);
			}

			private void txtSubject_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
			{
				var KeyAscii = (int)eventArgs.KeyChar;

				LocalTextKeyPress(ref KeyAscii);

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}

			private void LocalTextFocus(VbxTextBox TextX)
			{
				TextX.SelectionStart = 0;
				TextX.SelectionLength = TextX.Text.Length;
			}

			/// <summary>
			/// Turns Enter into a Tab keystroke, so Enter moves focus on. Setting the key to 0
			/// makes the caller mark it handled, so the box never receives the Enter itself.
			/// </summary>
			private void LocalTextKeyPress(ref int KeyAscii)
			{
				if (KeyAscii == 13)
				{
					KeyAscii = 0;
					System.Windows.Forms.SendKeys.Send("{TAB}");
				}
			}

			/// <summary>
			/// OK is enabled when any leaf in the tree is checked, or, failing that, when the
			/// extra-address box has text. With nothing checked the form is also redrawn before the
			/// decision.
			/// </summary>
			private void SetOkButtonEnablement()
			{
				int i = 0, intx = 0, intz = 0;

				for (i = 1; i <= treContacts.Nodes.Count; i++)
				{
					if (treContacts.Nodes[i - 1].Nodes.Count > 0)
					{
						for (intx = 1; intx <= treContacts.Nodes[i - 1].Nodes.Count; intx++)
						{
							if (treContacts.Nodes[i - 1].Nodes[intx - 1].Nodes.Count > 0)
							{
								for (intz = 1; intz <= treContacts.Nodes[i - 1].Nodes[intx - 1].Nodes.Count; intz++)
								{
									if (treContacts.Nodes[i - 1].Nodes[intx - 1].Nodes[intz - 1].Checked)
									{
										cmdOK.Enabled = true;
										return;
									}
								}
							}
						}
					}
				}
				treContacts.Show();
				this.ResizeRedraw = true;
				this.Refresh();

				if (txtExtraAddresses.Text.Length == 0)
				{
					cmdOK.Enabled = false;
					return;
				}
				cmdOK.Enabled = true;
			}

			private void InitializeoptPriority()
			{
				optPriority[3] = _optPriority_3;
				optPriority[2] = _optPriority_2;
				optPriority[1] = _optPriority_1;
			}

			#endregion

			/// <summary>
			/// Any close, through Cancel, Exit or the window frame, reports the distribution as
			/// cancelled. OK avoids this by hiding the form instead.
			/// </summary>
			private void DistributionList_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
			{
				DistributionListManager.SetDistributionCancel(true);
			}

			/// <summary>
			/// Toggles a leaf between "blank" and "checkmark" only when mblnSelectNode is set, and
			/// clears the flag. It keeps Checked in step with the image, because OK and
			/// SetOkButtonEnablement read Checked. Nodes that show other images are never toggled.
			/// OK is re-evaluated after every click.
			/// </summary>
			private void treContacts_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs eventArgs)
			{
				TreeNode tnodx = eventArgs.Node;
                
				if (mblnSelectNode)
				{
					mblnSelectNode = false;
					if (Convert.ToString(tnodx.ImageKey) == "blank")
					{
						tnodx.ImageKey = "checkmark";
						tnodx.SelectedImageKey = "checkmark";
						tnodx.Checked = true;
					}
					else if (Convert.ToString(tnodx.ImageKey) == "checkmark")
					{
						tnodx.ImageKey = "blank";
						tnodx.SelectedImageKey = "blank";
						tnodx.Checked = false;
					}
				}
				SetOkButtonEnablement();
			}

			[Conditional("DEBUG")]
			private void SetTestingDefaults()
			{
				if (Environment.UserName.Equals("testuser", StringComparison.OrdinalIgnoreCase))
				{
					var now = DateTime.Now;
					this.txtSubject.Text = string.Format("Subject {0}", now);
					this.txtMessage.Text = "Line 1\r\nLine 2";
					this.txtExtraAddresses.Text = @"first.tester@mail.example; second.tester@mail.example";
				}
			}

			/// <summary>
			/// Sets the caption, then restores the previous selections unless a settings dialog has
			/// just been opened. Importance is mapped back to the radio slots: Low to 3, Normal to
			/// 2 and High to 1. The receipt and copy boxes are only ever set to checked here, never
			/// cleared.
			/// </summary>
			private void DistributionList_Shown(object sender, System.EventArgs eventArgs)
			{
				this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

				MailPriority mPri = MailPriority.Normal;
				if (this.mblnChanging)
				{
					this.mblnChanging = false;
					return;
				}
				Set_Tree_To_Last();


				mPri = DistributionListManager.GetImportance();

				switch (mPri)
				{

					case MailPriority.Low:
						this.optPriority[3].Checked = true;
						break;
					case MailPriority.Normal:
						this.optPriority[2].Checked = true;
						break;
					case MailPriority.High:
						this.optPriority[1].Checked = true;
						break;
				}

				if (DistributionListManager.IsRequestReceipt())
				{
					this.chk_Receipt.CheckState = CheckState.Checked;
				}

				if (DistributionListManager.IsSendCopyToInbox())
				{
					this.chk_SendCopy.CheckState = CheckState.Checked;
				}

			}

			/// <summary>
			/// Recomputes the caption from formBasicCaption at the new width.
			/// </summary>
			private void DistributionList_Resize(object sender, System.EventArgs e)
			{
				this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
			}

			/// <summary>
			/// Fills the attachment name with DefaultReportTitle only when GlobalConstants.RptFnm
			/// is non-empty. Otherwise the box keeps its current text. The connection argument is
			/// not read.
			/// </summary>
			private void DisplayDefaulReportAttachmentName(Connection connection)
			{
				if (GlobalConstants.RptFnm.Length > 0)
				{                   
                    txtReportAttachmentName.Text = DefaultReportTitle;					
				}
			}

			#region Windows Form Designer generated code

			private System.ComponentModel.IContainer components;
			public ToolTip ToolTip1;
			public ToolStripMenuItem Mnu_File;
			public ToolStripMenuItem mnu_SpellCheck;
			public ToolStripMenuItem mnu_Options;
			public ToolStripMenuItem mnu_Context;
			public ToolStripMenuItem mnu_Help;
			public MenuStrip MainMenu1;
			public VbxCheckBox chk_SendCopy;
			public VbxTextBox txtExtraAddresses;
			private RadioButton _optPriority_3;
			private RadioButton _optPriority_2;
			private RadioButton _optPriority_1;
			public VbxCheckBox chk_Receipt;
			public Label lblExtras;
			public Label Label3;
			public GroupBox fram_Options;
			public VbxPanel fram_EmailConfig;
			public TreeView treContacts;
			public Label lblListLabel;
			public VbxPanel fram_Addresses;
			public VbxTextBox txtMessage;
			public VbxTextBox txtSubject;
			public Label Label2;
			public Label Label1;
			public VbxPanel fram_Message;
			public ImageList imgTreePics;
			public Button cmdOK;
			public Button cmdCancel;
			public VbxTextBox txtEmailAddress;
			private Label label4;
			public Button cmd_ChangeEmail;
			public VbxPanel fram_FaxConfig;
			public VbxTextBox txtFaxSentBy;
			public Label lblReturnLabel;
			public Button cmd_ChangeFax;
			public VbxTextBox txt_FaxDialOut;
			public Label label5;
			public Label label6;
			public ToolStripMenuItem mnu_Exit;
			private VbxPanel fram_CommandButtons;
			public VbxTextBox txtReportAttachmentName;
			private Label label7;
			private Panel pnlReportAttachmentName;
			private Panel pnlEmailSettings;

			/// <summary>
			/// Releases the components container, which owns the tooltip and the image list, before
			/// the base form is disposed.
			/// </summary>
			[DebuggerNonUserCode]
			protected override void Dispose(bool Disposing)
			{
				if (Disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(Disposing);
			}

			/// <summary>
			/// Creates and places every control and wires its events. The image list keys "Closed",
			/// "Opened", "checkmark" and "blank" are the names the tree code relies on. OK starts
			/// disabled, and the Normal priority button starts checked.
			/// </summary>
			[DebuggerStepThrough]
			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionList));
				StringFormat emailConfigFormat = new StringFormat();
				StringFormat commandButtonsFormat = new StringFormat();
				StringFormat messageFormat = new StringFormat();
				StringFormat addressesFormat = new StringFormat();
				StringFormat faxConfigFormat = new StringFormat();
				this.ToolTip1 = new ToolTip(this.components);
				this.cmd_ChangeEmail = new Button();
				this.cmd_ChangeFax = new Button();
				this.imgTreePics = new ImageList(this.components);
				this.MainMenu1 = new MenuStrip();
				this.Mnu_File = new ToolStripMenuItem();
				this.mnu_Exit = new ToolStripMenuItem();
				this.mnu_Options = new ToolStripMenuItem();
				this.mnu_SpellCheck = new ToolStripMenuItem();
				this.mnu_Help = new ToolStripMenuItem();
				this.mnu_Context = new ToolStripMenuItem();
				this.cmdCancel = new Button();
				this.fram_EmailConfig = new VbxPanel();
				this.pnlReportAttachmentName = new Panel();
				this.label7 = new Label();
				this.txtReportAttachmentName = new VbxTextBox();
				this.pnlEmailSettings = new Panel();
				this.label4 = new Label();
				this.txtEmailAddress = new VbxTextBox();
				this.fram_Options = new GroupBox();
				this.chk_SendCopy = new VbxCheckBox();
				this._optPriority_3 = new RadioButton();
				this._optPriority_2 = new RadioButton();
				this._optPriority_1 = new RadioButton();
				this.chk_Receipt = new VbxCheckBox();
				this.Label3 = new Label();
				this.fram_CommandButtons = new VbxPanel();
				this.cmdOK = new Button();
				this.fram_Message = new VbxPanel();
				this.txtMessage = new VbxTextBox();
				this.txtSubject = new VbxTextBox();
				this.Label2 = new Label();
				this.Label1 = new Label();
				this.fram_Addresses = new VbxPanel();
				this.txtExtraAddresses = new VbxTextBox();
				this.treContacts = new TreeView();
				this.lblListLabel = new Label();
				this.lblExtras = new Label();
				this.fram_FaxConfig = new VbxPanel();
				this.txtFaxSentBy = new VbxTextBox();
				this.lblReturnLabel = new Label();
				this.txt_FaxDialOut = new VbxTextBox();
				this.label5 = new Label();
				this.label6 = new Label();
				this.MainMenu1.SuspendLayout();
				this.fram_EmailConfig.SuspendLayout();
				this.pnlReportAttachmentName.SuspendLayout();
				this.pnlEmailSettings.SuspendLayout();
				this.fram_Options.SuspendLayout();
				this.fram_CommandButtons.SuspendLayout();
				this.fram_Message.SuspendLayout();
				this.fram_Addresses.SuspendLayout();
				this.fram_FaxConfig.SuspendLayout();
				this.SuspendLayout();
				// 
				// cmd_ChangeEmail
				// 
				this.cmd_ChangeEmail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				this.cmd_ChangeEmail.BackColor = SystemColors.Control;
				this.cmd_ChangeEmail.Cursor = Cursors.Default;
				this.cmd_ChangeEmail.ForeColor = SystemColors.ControlText;
				this.cmd_ChangeEmail.Location = new Point(308, 7);
				this.cmd_ChangeEmail.Name = "cmd_ChangeEmail";
				this.cmd_ChangeEmail.RightToLeft = RightToLeft.No;
				this.cmd_ChangeEmail.Size = new Size(106, 25);
				this.cmd_ChangeEmail.TabIndex = 25;
				this.cmd_ChangeEmail.TabStop = false;
				this.cmd_ChangeEmail.Text = "Email Settings";
				this.ToolTip1.SetToolTip(this.cmd_ChangeEmail, "View or change the email settings used for emailing reports");
				this.cmd_ChangeEmail.UseVisualStyleBackColor = true;
				this.cmd_ChangeEmail.Click += new EventHandler(this.cmd_ChangeEmail_Click);
				// 
				// cmd_ChangeFax
				// 
				this.cmd_ChangeFax.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				this.cmd_ChangeFax.BackColor = SystemColors.Control;
				this.cmd_ChangeFax.Cursor = Cursors.Default;
				this.cmd_ChangeFax.ForeColor = SystemColors.ControlText;
				this.cmd_ChangeFax.Location = new Point(335, 45);
				this.cmd_ChangeFax.Name = "cmd_ChangeFax";
				this.cmd_ChangeFax.RightToLeft = RightToLeft.No;
				this.cmd_ChangeFax.Size = new Size(80, 25);
				this.cmd_ChangeFax.TabIndex = 29;
				this.cmd_ChangeFax.TabStop = false;
				this.cmd_ChangeFax.Text = "Change";
				this.ToolTip1.SetToolTip(this.cmd_ChangeFax, "Change the fax line access number");
				this.cmd_ChangeFax.UseVisualStyleBackColor = true;
				this.cmd_ChangeFax.Click += new EventHandler(this.cmd_ChangeFax_Click);
				// 
				// imgTreePics
				// 
				this.imgTreePics.Images.AddStrip((System.Drawing.Image)resources.GetObject("imgTreePics.ImageStream"));
				this.imgTreePics.TransparentColor = Color.FromArgb(192, 192, 192);
				this.imgTreePics.Images.SetKeyName(0, "Closed");
				this.imgTreePics.Images.SetKeyName(1, "Opened");
				this.imgTreePics.Images.SetKeyName(2, "checkmark");
				this.imgTreePics.Images.SetKeyName(3, "blank");
				// 
				// MainMenu1
				// 
				this.MainMenu1.BackColor = SystemColors.MenuBar;
				this.MainMenu1.Items.AddRange(new ToolStripItem[] { this.Mnu_File, this.mnu_Options, this.mnu_Help });
				this.MainMenu1.Location = new Point(0, 0);
				this.MainMenu1.Name = "MainMenu1";
				this.MainMenu1.Size = new Size(434, 24);
				this.MainMenu1.TabIndex = 29;
				// 
				// Mnu_File
				// 
				this.Mnu_File.BackColor = SystemColors.Control;
				this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] { this.mnu_Exit });
				this.Mnu_File.ForeColor = SystemColors.ControlText;
				this.Mnu_File.Name = "Mnu_File";
				this.Mnu_File.Size = new Size(37, 20);
				this.Mnu_File.Text = "&File";
				// 
				// mnu_Exit
				// 
				this.mnu_Exit.Name = "mnu_Exit";
				this.mnu_Exit.Size = new Size(92, 22);
				this.mnu_Exit.Text = "E&xit";
				this.mnu_Exit.Click += new EventHandler(this.Mnu_Exit_Click);
				// 
				// mnu_Options
				// 
				this.mnu_Options.BackColor = SystemColors.Control;
				this.mnu_Options.DropDownItems.AddRange(new ToolStripItem[] { this.mnu_SpellCheck });
				this.mnu_Options.ForeColor = SystemColors.ControlText;
				this.mnu_Options.Name = "mnu_Options";
				this.mnu_Options.Size = new Size(61, 20);
				this.mnu_Options.Text = "&Options";
				// 
				// mnu_SpellCheck
				// 
				this.mnu_SpellCheck.Name = "mnu_SpellCheck";
				this.mnu_SpellCheck.Size = new Size(135, 22);
				this.mnu_SpellCheck.Text = "&Spell Check";
				this.mnu_SpellCheck.Click += new EventHandler(this.mnu_SpellCheck_Click);
				// 
				// mnu_Help
				// 
				this.mnu_Help.BackColor = SystemColors.Control;
				this.mnu_Help.DropDownItems.AddRange(new ToolStripItem[] { this.mnu_Context });
				this.mnu_Help.ForeColor = SystemColors.ControlText;
				this.mnu_Help.Name = "mnu_Help";
				this.mnu_Help.Size = new Size(44, 20);
				this.mnu_Help.Text = "&Help";
				// 
				// mnu_Context
				// 
				this.mnu_Context.Name = "mnu_Context";
				this.mnu_Context.ShortcutKeys = Keys.F1;
				this.mnu_Context.Size = new Size(195, 22);
				this.mnu_Context.Text = "&About this Window";
				this.mnu_Context.Click += new EventHandler(this.mnu_Context_Click);
				// 
				// cmdCancel
				// 
				this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				this.cmdCancel.DialogResult = DialogResult.Cancel;
				this.cmdCancel.Location = new Point(336, 11);
				this.cmdCancel.Name = "cmdCancel";
				this.cmdCancel.Size = new Size(80, 25);
				this.cmdCancel.TabIndex = 18;
				this.cmdCancel.Text = "Cancel";
				this.cmdCancel.UseVisualStyleBackColor = true;
				this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
				// 
				// fram_EmailConfig
				// 
				this.fram_EmailConfig.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.fram_EmailConfig.BackColor = SystemColors.Control;
				this.fram_EmailConfig.Controls.Add(this.pnlReportAttachmentName);
				this.fram_EmailConfig.Controls.Add(this.pnlEmailSettings);
				this.fram_EmailConfig.Controls.Add(this.fram_Options);
				this.fram_EmailConfig.CurrentX = 0;
				this.fram_EmailConfig.CurrentY = 0;
				this.fram_EmailConfig.Cursor = Cursors.Default;
				this.fram_EmailConfig.DataField = "";
				this.fram_EmailConfig.DrawMode = 0;
				this.fram_EmailConfig.DrawStyle = 0;
				this.fram_EmailConfig.DrawWidth = 1;
				this.fram_EmailConfig.FillColor = SystemColors.ControlText;
				this.fram_EmailConfig.FillStyle = 0;
				this.fram_EmailConfig.ForeColor = SystemColors.ControlText;
				this.fram_EmailConfig.Location = new Point(2, 346);
				this.fram_EmailConfig.MouseIcon = null;
				this.fram_EmailConfig.Name = "fram_EmailConfig";
				this.fram_EmailConfig.PaintBackground = true;
				this.fram_EmailConfig.Redraw = true;
				this.fram_EmailConfig.RightToLeft = RightToLeft.No;
				this.fram_EmailConfig.Size = new Size(430, 208);
				this.fram_EmailConfig.TabIndex = 2;
				this.fram_EmailConfig.Text = "Frame1";
				emailConfigFormat.Alignment = StringAlignment.Near;
				emailConfigFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
				emailConfigFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				emailConfigFormat.LineAlignment = StringAlignment.Near;
				emailConfigFormat.Trimming = StringTrimming.None;
				this.fram_EmailConfig.TextWidthStringFormat = emailConfigFormat;
				// 
				// pnlReportAttachmentName
				// 
				this.pnlReportAttachmentName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.pnlReportAttachmentName.Controls.Add(this.label7);
				this.pnlReportAttachmentName.Controls.Add(this.txtReportAttachmentName);
				this.pnlReportAttachmentName.Location = new Point(0, 128);
				this.pnlReportAttachmentName.Name = "pnlReportAttachmentName";
				this.pnlReportAttachmentName.Size = new Size(430, 40);
				this.pnlReportAttachmentName.TabIndex = 3;
				// 
				// label7
				// 
				this.label7.AutoSize = true;
				this.label7.ForeColor = SystemColors.WindowText;
				this.label7.Location = new Point(17, 11);
				this.label7.Name = "label7";
				this.label7.Size = new Size(147, 15);
				this.label7.TabIndex = 174;
				this.label7.Text = "* Report attachment name";
				// 
				// txtReportAttachmentName
				// 
				this.txtReportAttachmentName.AcceptsReturn = true;
				this.txtReportAttachmentName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.txtReportAttachmentName.BackColor = SystemColors.Window;
				this.txtReportAttachmentName.Cursor = Cursors.IBeam;
				this.txtReportAttachmentName.DataChanged = false;
				this.txtReportAttachmentName.DataField = "";
				this.txtReportAttachmentName.ForeColor = SystemColors.WindowText;
				this.txtReportAttachmentName.HasChangeHistory = false;
				this.txtReportAttachmentName.HideCaret = false;
				this.txtReportAttachmentName.IsGridTextBox = false;
				this.txtReportAttachmentName.KillF7Default = false;
				this.txtReportAttachmentName.Location = new Point(167, 8);
				this.txtReportAttachmentName.MaxLength = 200;
				this.txtReportAttachmentName.Name = "txtReportAttachmentName";
				this.txtReportAttachmentName.RightToLeft = RightToLeft.No;
				this.txtReportAttachmentName.SelectTextOnEnter = true;
				this.txtReportAttachmentName.Size = new Size(246, 23);
				this.txtReportAttachmentName.SuppressMessages = false;
				this.txtReportAttachmentName.SuppressSelectOnFocus = false;
				this.txtReportAttachmentName.TabIndex = 5;
				this.txtReportAttachmentName.UnderlineColor = Color.Red;
				// 
				// pnlEmailSettings
				// 
				this.pnlEmailSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.pnlEmailSettings.Controls.Add(this.label4);
				this.pnlEmailSettings.Controls.Add(this.txtEmailAddress);
				this.pnlEmailSettings.Controls.Add(this.cmd_ChangeEmail);
				this.pnlEmailSettings.Location = new Point(0, 167);
				this.pnlEmailSettings.Name = "pnlEmailSettings";
				this.pnlEmailSettings.Size = new Size(427, 40);
				this.pnlEmailSettings.TabIndex = 4;
				// 
				// label4
				// 
				this.label4.AutoSize = true;
				this.label4.ForeColor = SystemColors.WindowText;
				this.label4.Location = new Point(17, 11);
				this.label4.Name = "label4";
				this.label4.Size = new Size(65, 15);
				this.label4.TabIndex = 26;
				this.label4.Text = "Email from";
				// 
				// txtEmailAddress
				// 
				this.txtEmailAddress.AcceptsReturn = true;
				this.txtEmailAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.txtEmailAddress.BackColor = SystemColors.Window;
				this.txtEmailAddress.Cursor = Cursors.IBeam;
				this.txtEmailAddress.DataChanged = false;
				this.txtEmailAddress.DataField = "";
				this.txtEmailAddress.ForeColor = SystemColors.WindowText;
				this.txtEmailAddress.HasChangeHistory = false;
				this.txtEmailAddress.HideCaret = false;
				this.txtEmailAddress.IsGridTextBox = false;
				this.txtEmailAddress.KillF7Default = false;
				this.txtEmailAddress.Location = new Point(85, 8);
				this.txtEmailAddress.MaxLength = 0;
				this.txtEmailAddress.Name = "txtEmailAddress";
				this.txtEmailAddress.ReadOnly = true;
				this.txtEmailAddress.RightToLeft = RightToLeft.No;
				this.txtEmailAddress.SelectTextOnEnter = true;
				this.txtEmailAddress.Size = new Size(217, 23);
				this.txtEmailAddress.SuppressMessages = false;
				this.txtEmailAddress.SuppressSelectOnFocus = false;
				this.txtEmailAddress.TabIndex = 27;
				this.txtEmailAddress.UnderlineColor = Color.Red;
				// 
				// fram_Options
				// 
				this.fram_Options.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.fram_Options.BackColor = SystemColors.Control;
				this.fram_Options.Controls.Add(this.chk_SendCopy);
				this.fram_Options.Controls.Add(this._optPriority_3);
				this.fram_Options.Controls.Add(this._optPriority_2);
				this.fram_Options.Controls.Add(this._optPriority_1);
				this.fram_Options.Controls.Add(this.chk_Receipt);
				this.fram_Options.Controls.Add(this.Label3);
				this.fram_Options.ForeColor = SystemColors.ControlText;
				this.fram_Options.Location = new Point(18, 13);
				this.fram_Options.Name = "fram_Options";
				this.fram_Options.RightToLeft = RightToLeft.No;
				this.fram_Options.Size = new Size(395, 106);
				this.fram_Options.TabIndex = 0;
				this.fram_Options.TabStop = false;
				this.fram_Options.Text = "Email Options";
				// 
				// chk_SendCopy
				// 
				this.chk_SendCopy.AutoSize = true;
				this.chk_SendCopy.BackColor = SystemColors.Control;
				this.chk_SendCopy.Cursor = Cursors.Default;
				this.chk_SendCopy.DataChanged = false;
				this.chk_SendCopy.DataField = "";
				this.chk_SendCopy.ForeColor = SystemColors.WindowText;
				this.chk_SendCopy.HasChangeHistory = false;
				this.chk_SendCopy.Location = new Point(20, 26);
				this.chk_SendCopy.Name = "chk_SendCopy";
				this.chk_SendCopy.RightToLeft = RightToLeft.No;
				this.chk_SendCopy.Size = new Size(297, 19);
				this.chk_SendCopy.TabIndex = 0;
				this.chk_SendCopy.Tag = "";
				this.chk_SendCopy.Text = "Send a copy to my inbox (includes list of recipients)";
				this.chk_SendCopy.UseVisualStyleBackColor = false;
				// 
				// _optPriority_3
				// 
				this._optPriority_3.AutoSize = true;
				this._optPriority_3.BackColor = SystemColors.Control;
				this._optPriority_3.Cursor = Cursors.Default;
				this._optPriority_3.ForeColor = SystemColors.WindowText;
				this._optPriority_3.Location = new Point(96, 74);
				this._optPriority_3.Name = "_optPriority_3";
				this._optPriority_3.RightToLeft = RightToLeft.No;
				this._optPriority_3.Size = new Size(47, 19);
				this._optPriority_3.TabIndex = 2;
				this._optPriority_3.TabStop = true;
				this._optPriority_3.Text = "Low";
				this._optPriority_3.UseVisualStyleBackColor = false;
				// 
				// _optPriority_2
				// 
				this._optPriority_2.AutoSize = true;
				this._optPriority_2.BackColor = SystemColors.Control;
				this._optPriority_2.Checked = true;
				this._optPriority_2.Cursor = Cursors.Default;
				this._optPriority_2.ForeColor = SystemColors.WindowText;
				this._optPriority_2.Location = new Point(155, 74);
				this._optPriority_2.Name = "_optPriority_2";
				this._optPriority_2.RightToLeft = RightToLeft.No;
				this._optPriority_2.Size = new Size(65, 19);
				this._optPriority_2.TabIndex = 3;
				this._optPriority_2.TabStop = true;
				this._optPriority_2.Text = "Normal";
				this._optPriority_2.UseVisualStyleBackColor = false;
				// 
				// _optPriority_1
				// 
				this._optPriority_1.AutoSize = true;
				this._optPriority_1.BackColor = SystemColors.Control;
				this._optPriority_1.Cursor = Cursors.Default;
				this._optPriority_1.ForeColor = SystemColors.WindowText;
				this._optPriority_1.Location = new Point(232, 74);
				this._optPriority_1.Name = "_optPriority_1";
				this._optPriority_1.RightToLeft = RightToLeft.No;
				this._optPriority_1.Size = new Size(51, 19);
				this._optPriority_1.TabIndex = 4;
				this._optPriority_1.TabStop = true;
				this._optPriority_1.Text = "High";
				this._optPriority_1.UseVisualStyleBackColor = false;
				// 
				// chk_Receipt
				// 
				this.chk_Receipt.AutoSize = true;
				this.chk_Receipt.BackColor = SystemColors.Control;
				this.chk_Receipt.Cursor = Cursors.Default;
				this.chk_Receipt.DataChanged = false;
				this.chk_Receipt.DataField = "";
				this.chk_Receipt.ForeColor = SystemColors.WindowText;
				this.chk_Receipt.HasChangeHistory = false;
				this.chk_Receipt.Location = new Point(20, 50);
				this.chk_Receipt.Name = "chk_Receipt";
				this.chk_Receipt.RightToLeft = RightToLeft.No;
				this.chk_Receipt.Size = new Size(231, 19);
				this.chk_Receipt.TabIndex = 1;
				this.chk_Receipt.Tag = "";
				this.chk_Receipt.Text = "Request a read receipt for this message";
				this.chk_Receipt.UseVisualStyleBackColor = false;
				// 
				// Label3
				// 
				this.Label3.AutoSize = true;
				this.Label3.BackColor = SystemColors.Control;
				this.Label3.Cursor = Cursors.Default;
				this.Label3.ForeColor = SystemColors.WindowText;
				this.Label3.Location = new Point(17, 75);
				this.Label3.Name = "Label3";
				this.Label3.RightToLeft = RightToLeft.No;
				this.Label3.Size = new Size(71, 15);
				this.Label3.TabIndex = 30;
				this.Label3.Text = "Importance:";
				// 
				// fram_CommandButtons
				// 
				this.fram_CommandButtons.Controls.Add(this.cmdOK);
				this.fram_CommandButtons.Controls.Add(this.cmdCancel);
				this.fram_CommandButtons.CurrentX = 0;
				this.fram_CommandButtons.CurrentY = 0;
				this.fram_CommandButtons.DataField = "";
				this.fram_CommandButtons.Dock = DockStyle.Bottom;
				this.fram_CommandButtons.DrawMode = 0;
				this.fram_CommandButtons.DrawStyle = 0;
				this.fram_CommandButtons.DrawWidth = 1;
				this.fram_CommandButtons.FillColor = SystemColors.ControlText;
				this.fram_CommandButtons.FillStyle = 0;
				this.fram_CommandButtons.Location = new Point(0, 553);
				this.fram_CommandButtons.MouseIcon = null;
				this.fram_CommandButtons.Name = "fram_CommandButtons";
				this.fram_CommandButtons.PaintBackground = true;
				this.fram_CommandButtons.Redraw = true;
				this.fram_CommandButtons.Size = new Size(434, 48);
				this.fram_CommandButtons.TabIndex = 33;
				commandButtonsFormat.Alignment = StringAlignment.Near;
				commandButtonsFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
				commandButtonsFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				commandButtonsFormat.LineAlignment = StringAlignment.Near;
				commandButtonsFormat.Trimming = StringTrimming.None;
				this.fram_CommandButtons.TextWidthStringFormat = commandButtonsFormat;
				// 
				// cmdOK
				// 
				this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				this.cmdOK.Enabled = false;
				this.cmdOK.Location = new Point(252, 11);
				this.cmdOK.Name = "cmdOK";
				this.cmdOK.Size = new Size(80, 25);
				this.cmdOK.TabIndex = 17;
				this.cmdOK.Text = "OK";
				this.cmdOK.UseVisualStyleBackColor = true;
				this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
				// 
				// fram_Message
				// 
				this.fram_Message.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.fram_Message.BackColor = SystemColors.Control;
				this.fram_Message.Controls.Add(this.txtMessage);
				this.fram_Message.Controls.Add(this.txtSubject);
				this.fram_Message.Controls.Add(this.Label2);
				this.fram_Message.Controls.Add(this.Label1);
				this.fram_Message.CurrentX = 0;
				this.fram_Message.CurrentY = 0;
				this.fram_Message.Cursor = Cursors.Default;
				this.fram_Message.DataField = "";
				this.fram_Message.DrawMode = 0;
				this.fram_Message.DrawStyle = 0;
				this.fram_Message.DrawWidth = 1;
				this.fram_Message.FillColor = SystemColors.ControlText;
				this.fram_Message.FillStyle = 0;
				this.fram_Message.ForeColor = SystemColors.ControlText;
				this.fram_Message.Location = new Point(2, 29);
				this.fram_Message.MouseIcon = null;
				this.fram_Message.Name = "fram_Message";
				this.fram_Message.PaintBackground = true;
				this.fram_Message.Redraw = true;
				this.fram_Message.RightToLeft = RightToLeft.No;
				this.fram_Message.Size = new Size(430, 136);
				this.fram_Message.TabIndex = 0;
				messageFormat.Alignment = StringAlignment.Near;
				messageFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
				messageFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				messageFormat.LineAlignment = StringAlignment.Near;
				messageFormat.Trimming = StringTrimming.None;
				this.fram_Message.TextWidthStringFormat = messageFormat;
				// 
				// txtMessage
				// 
				this.txtMessage.AcceptsReturn = true;
				this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.txtMessage.BackColor = SystemColors.Window;
				this.txtMessage.Cursor = Cursors.IBeam;
				this.txtMessage.DataChanged = false;
				this.txtMessage.DataField = "";
				this.txtMessage.ForeColor = SystemColors.WindowText;
				this.txtMessage.HasChangeHistory = false;
				this.txtMessage.HideCaret = false;
				this.txtMessage.InlineChecking = false;
				this.txtMessage.IsGridTextBox = false;
				this.txtMessage.KillF7Default = false;
				this.txtMessage.Location = new Point(19, 82);
				this.txtMessage.MaxLength = 0;
				this.txtMessage.ModalCheckOnLeave = false;
				this.txtMessage.Multiline = true;
				this.txtMessage.Name = "txtMessage";
				this.txtMessage.RightToLeft = RightToLeft.No;
				this.txtMessage.ScrollBars = ScrollBars.Vertical;
				this.txtMessage.SelectTextOnEnter = true;
				this.txtMessage.Size = new Size(394, 52);
				this.txtMessage.SuppressMessages = false;
				this.txtMessage.SuppressSelectOnFocus = false;
				this.txtMessage.TabIndex = 1;
				this.txtMessage.UnderlineColor = Color.Red;
				// 
				// txtSubject
				// 
				this.txtSubject.AcceptsReturn = true;
				this.txtSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.txtSubject.BackColor = SystemColors.Window;
				this.txtSubject.Cursor = Cursors.IBeam;
				this.txtSubject.DataChanged = false;
				this.txtSubject.DataField = "";
				this.txtSubject.ForeColor = SystemColors.WindowText;
				this.txtSubject.HasChangeHistory = false;
				this.txtSubject.HideCaret = false;
				this.txtSubject.InlineChecking = false;
				this.txtSubject.IsGridTextBox = false;
				this.txtSubject.KillF7Default = false;
				this.txtSubject.Location = new Point(19, 27);
				this.txtSubject.MaxLength = 0;
				this.txtSubject.ModalCheckOnLeave = false;
				this.txtSubject.Name = "txtSubject";
				this.txtSubject.RightToLeft = RightToLeft.No;
				this.txtSubject.SelectTextOnEnter = true;
				this.txtSubject.Size = new Size(394, 23);
				this.txtSubject.SuppressMessages = false;
				this.txtSubject.SuppressSelectOnFocus = false;
				this.txtSubject.TabIndex = 0;
				this.txtSubject.UnderlineColor = Color.Red;
				this.txtSubject.Enter += new EventHandler(this.txtSubject_Enter);
				this.txtSubject.KeyPress += new KeyPressEventHandler(this.txtSubject_KeyPress);
				// 
				// Label2
				// 
				this.Label2.BackColor = SystemColors.Control;
				this.Label2.Cursor = Cursors.Default;
				this.Label2.ForeColor = SystemColors.WindowText;
				this.Label2.Location = new Point(18, 63);
				this.Label2.Name = "Label2";
				this.Label2.RightToLeft = RightToLeft.No;
				this.Label2.Size = new Size(356, 15);
				this.Label2.TabIndex = 24;
				this.Label2.Text = "Message:";
				// 
				// Label1
				// 
				this.Label1.AutoSize = true;
				this.Label1.BackColor = SystemColors.Control;
				this.Label1.Cursor = Cursors.Default;
				this.Label1.ForeColor = SystemColors.WindowText;
				this.Label1.Location = new Point(18, 7);
				this.Label1.Name = "Label1";
				this.Label1.RightToLeft = RightToLeft.No;
				this.Label1.Size = new Size(57, 15);
				this.Label1.TabIndex = 20;
				this.Label1.Text = "* Subject:";
				// 
				// fram_Addresses
				// 
				this.fram_Addresses.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.fram_Addresses.BackColor = SystemColors.Control;
				this.fram_Addresses.Controls.Add(this.txtExtraAddresses);
				this.fram_Addresses.Controls.Add(this.treContacts);
				this.fram_Addresses.Controls.Add(this.lblListLabel);
				this.fram_Addresses.Controls.Add(this.lblExtras);
				this.fram_Addresses.CurrentX = 0;
				this.fram_Addresses.CurrentY = 0;
				this.fram_Addresses.Cursor = Cursors.Default;
				this.fram_Addresses.DataField = "";
				this.fram_Addresses.DrawMode = 0;
				this.fram_Addresses.DrawStyle = 0;
				this.fram_Addresses.DrawWidth = 1;
				this.fram_Addresses.FillColor = SystemColors.ControlText;
				this.fram_Addresses.FillStyle = 0;
				this.fram_Addresses.ForeColor = SystemColors.ControlText;
				this.fram_Addresses.Location = new Point(2, 163);
				this.fram_Addresses.MouseIcon = null;
				this.fram_Addresses.Name = "fram_Addresses";
				this.fram_Addresses.PaintBackground = true;
				this.fram_Addresses.Redraw = true;
				this.fram_Addresses.RightToLeft = RightToLeft.No;
				this.fram_Addresses.Size = new Size(430, 184);
				this.fram_Addresses.TabIndex = 1;
				addressesFormat.Alignment = StringAlignment.Near;
				addressesFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
				addressesFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				addressesFormat.LineAlignment = StringAlignment.Near;
				addressesFormat.Trimming = StringTrimming.None;
				this.fram_Addresses.TextWidthStringFormat = addressesFormat;
				// 
				// txtExtraAddresses
				// 
				this.txtExtraAddresses.AcceptsReturn = true;
				this.txtExtraAddresses.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.txtExtraAddresses.BackColor = SystemColors.Window;
				this.txtExtraAddresses.Cursor = Cursors.IBeam;
				this.txtExtraAddresses.DataChanged = false;
				this.txtExtraAddresses.DataField = "";
				this.txtExtraAddresses.ForeColor = SystemColors.WindowText;
				this.txtExtraAddresses.HasChangeHistory = false;
				this.txtExtraAddresses.HideCaret = false;
				this.txtExtraAddresses.IsGridTextBox = false;
				this.txtExtraAddresses.KillF7Default = false;
				this.txtExtraAddresses.Location = new Point(19, 140);
				this.txtExtraAddresses.MaxLength = 0;
				this.txtExtraAddresses.Multiline = true;
				this.txtExtraAddresses.Name = "txtExtraAddresses";
				this.txtExtraAddresses.RightToLeft = RightToLeft.No;
				this.txtExtraAddresses.ScrollBars = ScrollBars.Vertical;
				this.txtExtraAddresses.SelectTextOnEnter = true;
				this.txtExtraAddresses.Size = new Size(394, 40);
				this.txtExtraAddresses.SuppressMessages = false;
				this.txtExtraAddresses.SuppressSelectOnFocus = false;
				this.txtExtraAddresses.TabIndex = 1;
				this.txtExtraAddresses.UnderlineColor = Color.Red;
				this.txtExtraAddresses.TextChanged += new EventHandler(this.txt_ExtraAddresses_TextChanged);
				this.txtExtraAddresses.Enter += new EventHandler(this.txt_ExtraAddresses_Enter);
				this.txtExtraAddresses.KeyPress += new KeyPressEventHandler(this.txt_ExtraAddresses_KeyPress);
				// 
				// treContacts
				// 
				this.treContacts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.treContacts.BorderStyle = BorderStyle.FixedSingle;
				this.treContacts.FullRowSelect = true;
				this.treContacts.ImageIndex = 0;
				this.treContacts.ImageList = this.imgTreePics;
				this.treContacts.Indent = 20;
				this.treContacts.Location = new Point(19, 37);
				this.treContacts.Name = "treContacts";
				this.treContacts.SelectedImageIndex = 0;
				this.treContacts.Size = new Size(394, 68);
				this.treContacts.TabIndex = 0;
				this.treContacts.AfterCollapse += new TreeViewEventHandler(this.treContacts_AfterCollapse);
				this.treContacts.AfterExpand += new TreeViewEventHandler(this.treContacts_AfterExpand);
				this.treContacts.AfterSelect += new TreeViewEventHandler(this.treContacts_AfterSelect);
				this.treContacts.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treContacts_NodeMouseClick);
				this.treContacts.KeyPress += new KeyPressEventHandler(this.treContacts_KeyPress);
				this.treContacts.MouseDown += new MouseEventHandler(this.treContacts_MouseDown);
				// 
				// lblListLabel
				// 
				this.lblListLabel.BackColor = SystemColors.Control;
				this.lblListLabel.Cursor = Cursors.Default;
				this.lblListLabel.ForeColor = SystemColors.WindowText;
				this.lblListLabel.Location = new Point(17, 18);
				this.lblListLabel.Name = "lblListLabel";
				this.lblListLabel.RightToLeft = RightToLeft.No;
				this.lblListLabel.Size = new Size(356, 15);
				this.lblListLabel.TabIndex = 23;
				this.lblListLabel.Text = "The contacts below have been setup for web distribution:";
				// 
				// lblExtras
				// 
				this.lblExtras.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				this.lblExtras.AutoSize = true;
				this.lblExtras.BackColor = SystemColors.Control;
				this.lblExtras.Cursor = Cursors.Default;
				this.lblExtras.ForeColor = SystemColors.WindowText;
				this.lblExtras.Location = new Point(18, 120);
				this.lblExtras.Name = "lblExtras";
				this.lblExtras.RightToLeft = RightToLeft.No;
				this.lblExtras.Size = new Size(217, 15);
				this.lblExtras.TabIndex = 36;
				this.lblExtras.Text = "Send email to these additional contacts:";
				// 
				// fram_FaxConfig
				// 
				this.fram_FaxConfig.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.fram_FaxConfig.BackColor = SystemColors.Control;
				this.fram_FaxConfig.Controls.Add(this.txtFaxSentBy);
				this.fram_FaxConfig.Controls.Add(this.lblReturnLabel);
				this.fram_FaxConfig.Controls.Add(this.cmd_ChangeFax);
				this.fram_FaxConfig.Controls.Add(this.txt_FaxDialOut);
				this.fram_FaxConfig.Controls.Add(this.label5);
				this.fram_FaxConfig.Controls.Add(this.label6);
				this.fram_FaxConfig.CurrentX = 0;
				this.fram_FaxConfig.CurrentY = 0;
				this.fram_FaxConfig.Cursor = Cursors.Default;
				this.fram_FaxConfig.DataField = "";
				this.fram_FaxConfig.DrawMode = 0;
				this.fram_FaxConfig.DrawStyle = 0;
				this.fram_FaxConfig.DrawWidth = 1;
				this.fram_FaxConfig.FillColor = SystemColors.ControlText;
				this.fram_FaxConfig.FillStyle = 0;
				this.fram_FaxConfig.ForeColor = SystemColors.ControlText;
				this.fram_FaxConfig.Location = new Point(2, 465);
				this.fram_FaxConfig.MouseIcon = null;
				this.fram_FaxConfig.Name = "fram_FaxConfig";
				this.fram_FaxConfig.PaintBackground = true;
				this.fram_FaxConfig.Redraw = true;
				this.fram_FaxConfig.RightToLeft = RightToLeft.No;
				this.fram_FaxConfig.Size = new Size(430, 80);
				this.fram_FaxConfig.TabIndex = 32;
				this.fram_FaxConfig.Text = "Frame1";
				faxConfigFormat.Alignment = StringAlignment.Near;
				faxConfigFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
				faxConfigFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				faxConfigFormat.LineAlignment = StringAlignment.Near;
				faxConfigFormat.Trimming = StringTrimming.None;
				this.fram_FaxConfig.TextWidthStringFormat = faxConfigFormat;
				// 
				// txtFaxSentBy
				// 
				this.txtFaxSentBy.AcceptsReturn = true;
				this.txtFaxSentBy.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.txtFaxSentBy.BackColor = SystemColors.Window;
				this.txtFaxSentBy.Cursor = Cursors.IBeam;
				this.txtFaxSentBy.DataChanged = false;
				this.txtFaxSentBy.DataField = "";
				this.txtFaxSentBy.ForeColor = SystemColors.WindowText;
				this.txtFaxSentBy.HasChangeHistory = false;
				this.txtFaxSentBy.HideCaret = false;
				this.txtFaxSentBy.IsGridTextBox = false;
				this.txtFaxSentBy.KillF7Default = false;
				this.txtFaxSentBy.Location = new Point(124, 11);
				this.txtFaxSentBy.MaxLength = 0;
				this.txtFaxSentBy.Name = "txtFaxSentBy";
				this.txtFaxSentBy.RightToLeft = RightToLeft.No;
				this.txtFaxSentBy.SelectTextOnEnter = true;
				this.txtFaxSentBy.Size = new Size(291, 23);
				this.txtFaxSentBy.SuppressMessages = false;
				this.txtFaxSentBy.SuppressSelectOnFocus = false;
				this.txtFaxSentBy.TabIndex = 32;
				this.txtFaxSentBy.UnderlineColor = Color.Red;
				// 
				// lblReturnLabel
				// 
				this.lblReturnLabel.AutoSize = true;
				this.lblReturnLabel.BackColor = SystemColors.Control;
				this.lblReturnLabel.Cursor = Cursors.Default;
				this.lblReturnLabel.ForeColor = SystemColors.ControlText;
				this.lblReturnLabel.Location = new Point(18, 14);
				this.lblReturnLabel.Name = "lblReturnLabel";
				this.lblReturnLabel.RightToLeft = RightToLeft.No;
				this.lblReturnLabel.Size = new Size(103, 15);
				this.lblReturnLabel.TabIndex = 33;
				this.lblReturnLabel.Text = "Fax sender's name";
				// 
				// txt_FaxDialOut
				// 
				this.txt_FaxDialOut.AcceptsReturn = true;
				this.txt_FaxDialOut.BackColor = SystemColors.Window;
				this.txt_FaxDialOut.Cursor = Cursors.IBeam;
				this.txt_FaxDialOut.DataChanged = false;
				this.txt_FaxDialOut.DataField = "";
				this.txt_FaxDialOut.ForeColor = SystemColors.WindowText;
				this.txt_FaxDialOut.HasChangeHistory = false;
				this.txt_FaxDialOut.HideCaret = false;
				this.txt_FaxDialOut.IsGridTextBox = false;
				this.txt_FaxDialOut.KillF7Default = false;
				this.txt_FaxDialOut.Location = new Point(47, 48);
				this.txt_FaxDialOut.MaxLength = 0;
				this.txt_FaxDialOut.Name = "txt_FaxDialOut";
				this.txt_FaxDialOut.ReadOnly = true;
				this.txt_FaxDialOut.RightToLeft = RightToLeft.No;
				this.txt_FaxDialOut.SelectTextOnEnter = true;
				this.txt_FaxDialOut.Size = new Size(104, 23);
				this.txt_FaxDialOut.SuppressMessages = false;
				this.txt_FaxDialOut.SuppressSelectOnFocus = false;
				this.txt_FaxDialOut.TabIndex = 28;
				this.txt_FaxDialOut.TabStop = false;
				this.txt_FaxDialOut.UnderlineColor = Color.Red;
				// 
				// label5
				// 
				this.label5.AutoSize = true;
				this.label5.BackColor = SystemColors.Control;
				this.label5.Cursor = Cursors.Default;
				this.label5.ForeColor = SystemColors.ControlText;
				this.label5.Location = new Point(155, 50);
				this.label5.Name = "label5";
				this.label5.RightToLeft = RightToLeft.No;
				this.label5.Size = new Size(175, 15);
				this.label5.TabIndex = 31;
				this.label5.Text = "to access an outside phone line.";
				// 
				// label6
				// 
				this.label6.AutoSize = true;
				this.label6.BackColor = SystemColors.Control;
				this.label6.Cursor = Cursors.Default;
				this.label6.ForeColor = SystemColors.ControlText;
				this.label6.Location = new Point(18, 51);
				this.label6.Name = "label6";
				this.label6.RightToLeft = RightToLeft.No;
				this.label6.Size = new Size(30, 15);
				this.label6.TabIndex = 30;
				this.label6.Text = "Dial ";
				// 
				// DistributionList
				// 
				this.BackColor = SystemColors.Control;
				this.CancelButton = this.cmdCancel;
				this.ClientSize = new Size(434, 601);
				this.Controls.Add(this.fram_EmailConfig);
				this.Controls.Add(this.fram_CommandButtons);
				this.Controls.Add(this.fram_Message);
				this.Controls.Add(this.MainMenu1);
				this.Controls.Add(this.fram_Addresses);
				this.Controls.Add(this.fram_FaxConfig);
				this.Cursor = Cursors.Default;
				this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
				this.HelpContextID = 3532;
				this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
				this.Location = new Point(11, 49);
				this.MinimizeBox = false;
				this.MinimumSize = new Size(450, 600);
				this.Name = "DistributionList";
				this.RightToLeft = RightToLeft.No;
				this.SizeGripStyle = SizeGripStyle.Hide;
				this.Text = "Form1";
				this.Closed += new EventHandler(this.DistributionList_Closed);
				this.FormClosed += new FormClosedEventHandler(this.DistributionList_FormClosed);
				this.Load += new EventHandler(this.DistributionList_Load);
				this.Shown += new EventHandler(this.DistributionList_Shown);
				this.Resize += new EventHandler(this.DistributionList_Resize);
				this.MainMenu1.ResumeLayout(false);
				this.MainMenu1.PerformLayout();
				this.fram_EmailConfig.ResumeLayout(false);
				this.pnlReportAttachmentName.ResumeLayout(false);
				this.pnlReportAttachmentName.PerformLayout();
				this.pnlEmailSettings.ResumeLayout(false);
				this.pnlEmailSettings.PerformLayout();
				this.fram_Options.ResumeLayout(false);
				this.fram_Options.PerformLayout();
				this.fram_CommandButtons.ResumeLayout(false);
				this.fram_Message.ResumeLayout(false);
				this.fram_Message.PerformLayout();
				this.fram_Addresses.ResumeLayout(false);
				this.fram_Addresses.PerformLayout();
				this.fram_FaxConfig.ResumeLayout(false);
				this.fram_FaxConfig.PerformLayout();
				this.ResumeLayout(false);
				this.PerformLayout();
			}

			#endregion
		}
	}
}
