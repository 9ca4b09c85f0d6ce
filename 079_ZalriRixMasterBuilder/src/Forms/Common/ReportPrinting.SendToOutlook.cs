/*
 * Runs the report screen's output commands and list, criteria and toolbar events. The
 * send-to-Outlook, distribution and Word handlers set shared flags (_isEmailOrFax,
 * _isSendToOutlook, _isSendToWord, _isDistributingDocument and ReportManager.GlobalValues
 * switches) before calling Mnu_Print_Click or RunReport, then clear them and restore the printer
 * picked in PrinterList. Hover handlers show a painted label over report titles too wide for their
 * list. Settings such as the basic Outlook toggle and the hidden system report list are written to
 * a table keyed by a name padded to 150 characters.
 */
using Microsoft.Office.Interop.Outlook;
using Sage.ExtensionMethods;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.PathUtilities.Extensions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FIO;
using ZalriRix.FileUtilities.Extensions;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Charthouse;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.IndividualForms;
using ZalriRix.MasterBuilder.Forms.MBui.Wizards;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting.EmployeeActivityOrOtherReports;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.Statics;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.ReportManager;
using ZalriRix.VELNENIXReportingApiInterface;
using ZalriRix.Messaging;
using ZalriRix.MiscUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.Platform.License;
using ZalriRix.PrintingUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Core;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting
		: VbxForm
	{
		/// <summary>
		/// Chooses between three paths once Outlook is ready: statement email recipients go through
		/// a print run with email output on; a single matching form record is mailed through
		/// SendFormByEmail; anything else is printed to the PDF export printer and attached to a
		/// new Outlook message.
		/// </summary>
		private void mnu_SendToOutlook_Click(Object sender, System.EventArgs e)
		{
			if (!IsFormDesignSelected())
			{
				return;
			}

			string outlookInstallStateWhenAppDoesNotExist;
			// When Outlook cannot be used, the out string holds the message shown to the user and
			// nothing is printed.
			bool outlookIsReadyForEmails = ZalriRix.ReportManager.Outlook.IsReadyForEmails(out outlookInstallStateWhenAppDoesNotExist);

			if (!outlookIsReadyForEmails)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox(outlookInstallStateWhenAppDoesNotExist);
				return;
			}

			string recptName = string.Empty;
			decimal ttlAmt = 0;

			// With recipients, the print run itself sends the output, so the flags and printer are
			// only reset afterwards.
			bool hasEmailRecipients = HasStatementEmailRecipients();
			if (hasEmailRecipients)
			{
				ZalriRix.ReportManager.GlobalValues.IsEmailOutput = true;
				Mnu_Print_Click(Mnu_Print, new System.EventArgs());
				_isEmailOrFax = false;
				_isSendToOutlook = false;
				ZalriRix.PrintingUtilities.PrinterSetup.SetPrinter(PrinterList.Text);
			}

			if (!hasEmailRecipients)
			{
				// The per-record path is taken only when basic integration is off and the criteria
				// match exactly one form record; that record's recipient name and total are passed
				// on, and the connection is disposed once the send returns.
				if (!(Mnu_UseBasicOutlookIntegration.Checked) && this.SelectionCriteriaMatchesOneFormRecord(out recptName, out ttlAmt))
				{
					using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						SendFormByEmail(connection, true, recptName, ttlAmt);
					}
				}
				else
				{
					mblnPublishReport = true;

					// TFS 518128: We assume that we should be able to force the PDF printer to
					//             exist before trying to send.
					if (ZalriRix.PrintingUtilities.PrinterSetup.IsPDFPrinterAvailable())
					{
						// From here _isEmailOrFax and _isSendToOutlook are set, so every later
						// exit must reset them and restore the PrinterList printer, as the
						// dialog-cancel branch and the end of this block do.
						SetUpReportPrinter("SAGE 100 CONTRACTOR PDF EXPORT");
						ZalriRix.PrintingUtilities.PrinterSetup.SetPrinter("Sage 100 Contractor");
						_isEmailOrFax = true;
						_isSendToOutlook = true;
					}
					else
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox(
							"Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the " 
							+ AppInit.GateKeeper.FullProdName 
							+ " program and try again.");

						return;
					}
					// The attachment name is cleared first so a name left from an earlier send
					// cannot be reused when the dialog path sets a new one.
					DistributionListManager.SetReportAttachmentFileName(string.Empty);

					// Basic integration with a report file name takes the email title as the
					// attachment name without asking; otherwise the user confirms it, and
					// cancelling undoes the printer and flag changes before returning without
					// printing.
					if (Mnu_UseBasicOutlookIntegration.Checked && GlobalConstants.RptFnm.Length > 0)
					{
						DistributionListManager.SetReportAttachmentFileName(EmailReportTitle);
					}
					else
					{						
						using (var dialog = new AttachedReportFileName())
						{
							dialog.DefaultReportTitle = EmailReportTitle;
							dialog.ShowDialog();
							if (dialog.DialogResult != System.Windows.Forms.DialogResult.OK)
							{
								_isEmailOrFax = false;
								_isSendToOutlook = false;
								ZalriRix.PrintingUtilities.PrinterSetup.SetPrinter(PrinterList.Text);
								return;
							}
						}
					}

					// After printing, a non-empty mstrKillFile is taken as the exported file to
					// attach; an empty value skips Outlook entirely.
					Mnu_Print_Click(Mnu_Print, new System.EventArgs());
					if (mstrKillFile != "")
					{
						this.WithWaitCursor(delegate()
							{
								string errorString;
								Microsoft.Office.Interop.Outlook.Application outlookApp;
								if (ZalriRix.ReportManager.Outlook.TryCreateApplicationObject(out errorString, out outlookApp))
								{
									Microsoft.Office.Interop.Outlook.MailItem objMsg = null;
									try
									{
										objMsg = (Microsoft.Office.Interop.Outlook.MailItem)outlookApp.CreateItem(OlItemType.olMailItem);
										// olByValue attaches a copy of the file, and the display
										// name is the file name without its directory, so the file
										// on disk can be deleted once the message is shown.
										objMsg.Attachments.Add(mstrKillFile, OlAttachmentType.olByValue, 1, Path.GetFileName(mstrKillFile));
										// Display(false) opens the message without blocking, so
										// control returns here while the user edits it.
										objMsg.Display(false);
										ZalriRix.ReportManager.Outlook.BringUntitledEmailToFront();
									}
									finally
									{
										// The finally block drops the local references to the
										// message and application whether or not creating or
										// attaching failed.
										objMsg = null;
										outlookApp = null;
									}
								}
								else
								{
									// The cursor is reset before the error box so the message is
									// not shown under the wait cursor.
									this.UseDefaultCursor();
									ZalriRix.Messaging.MBMessageBox.mbMsgBox(errorString);
								}
							});

						// The exported file is deleted after the wait-cursor block, whether or not
						// Outlook could be started.
						ZalriRix.MasterBuilder.IO.FileIO.Fil_Kil_Fle(mstrKillFile);
					}

					_isEmailOrFax = false;
					_isSendToOutlook = false;
					ZalriRix.PrintingUtilities.PrinterSetup.SetPrinter(PrinterList.Text);
				}
			}
			// Only the recipient path set this switch, so clearing it here leaves email output off
			// after any path that reaches the end.
			ZalriRix.ReportManager.GlobalValues.IsEmailOutput = false;
		}

		/// <summary>
		/// Exports the report as RTF by selecting the RTF export printer, marking the list as an
		/// export and setting _isSendToWord for the duration of RunReport; the export flags and the
		/// button marker are cleared after the run returns.
		/// </summary>
		private void mnu_SendToWord_Click(System.Object sender, System.EventArgs e)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (!IsFormDesignSelected())
				{
					return;
				}

				_sentToWordOrPDFButton = "SAGE 100 CONTRACTOR RTF EXPORT";
				PrinterList.IsExport = true;
				ZalriRix.PrintingUtilities.PrinterSetup.ShowExportFile = true;
				mblnPublishReport = false;
				ZalriRix.ReportManager.GlobalValues.IsPrinterOutput = true;
				_isSendToWord = true;
				SetUpReportPrinter("SAGE 100 CONTRACTOR RTF EXPORT");
				Sage.ApplicationTelemetry.AppTel.RecordUsage("RTF", "");
				RunReport(connection);
				_isSendToWord = false;
				ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = false;
				PrinterList.IsExport = false;
				_sentToWordOrPDFButton = string.Empty;
			}

		}
		private void lstReportRun_MouseMove(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{

			// Integer division maps the mouse Y to a row: with ItemHeight 16, Y 40 and TopIndex 5,
			// 40 / 16 = 2, so row 7.
			int row = eventArgs.Y / lstReportRun.ItemHeight + lstReportRun.TopIndex;
			// lastRow keeps the label from being rebuilt on every move inside the same row; a row
			// past the list hides it.
			if (row != lastRow && row < lstReportRun.Items.Count)
			{
				lastRow = row;
				if (IsTextTooLong(lstReportRun.Items[row].ToString(), false))
				{
					lblReportTitle.Text = lstReportRun.Items[row].ToString();
					// The label covers the hovered row: for row 7 with TopIndex 5 and ItemHeight
					// 16 it sits 32 pixels below the list's top.
					lblReportTitle.Top = (row - lstReportRun.TopIndex) * lstReportRun.ItemHeight + lstReportRun.Top;
					lblReportTitle.Left = lstReportRun.Left;
					lblReportTitle.Enabled = false;
					lblReportTitle.Visible = true;
				}
				else
				{
					lblReportTitle.Visible = false;
				}
			}
			else if (row > lstReportRun.Items.Count)
			{
				lblReportTitle.Visible = false;
			}
		}
					
		/// <summary>
		/// Measures the title with the form font on a Graphics created once and cached in gfx, and
		/// reports it too long when it is wider than the chosen list's client width plus 4 pixels;
		/// with a 200-pixel client, 204 fits and 205 does not.
		/// </summary>
		private bool IsTextTooLong(string titleText, bool isSampleTab)
		{
			if (gfx == null)
			{
				gfx = this.CreateGraphics();
			}
			
			if (isSampleTab)
			{
				if (gfx.MeasureString(titleText, Font).Width > lstReportSample.ClientRectangle.Width + 4)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (gfx.MeasureString(titleText, Font).Width > lstReportRun.ClientRectangle.Width + 4)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private void lblReportTitle_Paint(Object eventSender, PaintEventArgs eventArgs)
		{				
			// Both hover labels are painted by hand as black text on the Info colour, offset one
			// pixel from the left edge.
			eventArgs.Graphics.Clear(Color.FromKnownColor(KnownColor.Info));
			using (SolidBrush myBrush = new SolidBrush(System.Drawing.Color.Black))
			{
				eventArgs.Graphics.DrawString(lblReportTitle.Text, Font, myBrush, 1, 0);
			}
		}

		private void lblSample_Paint(Object eventSender, PaintEventArgs eventArgs)
		{
			eventArgs.Graphics.Clear(Color.FromKnownColor(KnownColor.Info));
			using (SolidBrush myBrush = new SolidBrush(System.Drawing.Color.Black))
			{
				eventArgs.Graphics.DrawString(lblSample.Text, Font, myBrush, 1, 0);
			}
		}

		private void lstReportRun_MouseLeave(Object eventSender, System.EventArgs eventArgs)
		{
			lblReportTitle.Visible = false;
			// Resetting lastRow to -1 lets the label appear again when the mouse returns to the
			// row it left; both lists share this field.
			lastRow = -1;
		}

		private void lstReportSample_MouseLeave(Object eventSender, System.EventArgs eventArgs)
		{			
			lblSample.Visible = false;
			lastRow = -1;
		}

		/// <summary>
		/// Draws either a sample image of the form or holder text if no sample exists
		/// </summary>
		private void pic_Hold_Paint(Object eventSender, PaintEventArgs eventArgs)
		{			
			// With no report note, an existing sample file is loaded into pic_Sample; without one,
			// placeholder text is drawn at the top left. When a note exists, only the white
			// background is painted here.
			int lngTopPos = 3;
			using (SolidBrush myBrush = new SolidBrush(System.Drawing.Color.Black))
			{
				eventArgs.Graphics.Clear(Color.FromKnownColor(KnownColor.White));

				if (string.IsNullOrEmpty(reportNote))
				{
					if (this.SampleFile != string.Empty && FileIO.Exist(this.SampleFile))
					{
						pic_Sample.Image = System.Drawing.Image.FromFile(SampleFile);
						pic_Sample.Visible = true;
					}
					else
					{
						eventArgs.Graphics.DrawString("No sample or note was found for this report.", Font, myBrush, 3, lngTopPos);
					}
				}
			}			
		}		

		/// <summary>
		/// Checks the first rows criteria controls for a text box bound to vndnum; a comma in its
		/// text, as in 100,205, locks that criterion to In List, and otherwise to between.
		/// </summary>
		private void LockVendorPaymentSelectionCriteria(int rows)
		{
			for (int contrlIndex = 0; contrlIndex < rows; contrlIndex++)
			{
				var formFieldControl = FirstCriteria[contrlIndex];

				//Restrict the vendor records if multiple vndnum are entered in the.
				//vndnum field, this is done for the vendor payment report only as per the bug 305780
				if (formFieldControl is VbxTextBox && GetDatafieldFieldName((( VbxTextBox )formFieldControl ).DataField).
				    Equals("vndnum",StringComparison.OrdinalIgnoreCase))
				{
					if (FirstCriteria[contrlIndex].Text.Contains(","))
						LockSelectionCriteria("vndnum", "In List", rows);
					else
						LockSelectionCriteria("vndnum", "between", rows);
				}

			}
		}

		private void mnuDirectDepositEmailSettings_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (DirectDepositsEmailSettings form = new DirectDepositsEmailSettings())
			{
				// The menu caption picks the mode: ACH or EFT, matched case-sensitively, marks
				// vendor ACH; otherwise STATEMENT in any case marks statements; any other caption
				// sets neither flag.
				if (mnuDirectDepositEmailSettings.Text.Contains("ACH") || mnuDirectDepositEmailSettings.Text.Contains("EFT"))
				{
					form.IsVendorACH = true;
				}
				else if (mnuDirectDepositEmailSettings.Text.ToUpper().Contains("STATEMENT"))
				{
					form.IsStatement = true;
				}
				form.ShowDialog(this);
			}
		}

		private void ToolBarButtonProxy_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Each proxy button is tied to the tool strip item with the same Name; entering checks
			// that item only when its command is enabled, leaving always unchecks it, and clicking
			// runs the item's click.
			if (mbToolBar1.GetCommandButtonEnablement(((Button)eventSender).Name))
			{
				((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items[((Button)eventSender).Name]).Checked = true;
			}
		}

		private void ToolBarButtonProxy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            mbToolBar1.toolStrip_CommandButtons.Items[((Button)eventSender).Name].PerformClick();
		}

		private void ToolBarButtonProxy_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items[((Button)eventSender).Name]).Checked = false;
		}

		private void PeriodCombo1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int keyAscii = eventArgs.KeyChar;
			PeriodCombo combo = (PeriodCombo) eventSender;

			// The combo's Tag holds its row index in the criteria lists, so it must be set to an
			// integer string.
			int index = Convert.ToInt32(combo.Tag.ToString());

			// Return is turned into 0 so it is marked handled and not processed further, and focus
			// moves to the row's second criterion when visible, otherwise to the next criterion.
			if (keyAscii == (int) Keys.Return)
			{
				keyAscii = 0;


				if (SecondCriteria[index].Visible)
				{
					FormManager.Frm_Set_Fcs(SecondCriteria[index]);
				}
				else
				{
					SetFocusToNextFromCriteria(combo);
				}
			}
			else
			{
				// Other keys go to PeriodComboKeyDown, which may change keyAscii by ref; a result
				// of 0 suppresses the key the same way.
				FormManager.PeriodComboKeyDown(combo, ref keyAscii);
			}


			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}

		private void PeriodCombo2_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			PeriodCombo combo = (PeriodCombo) eventSender;
			int keyAscii = eventArgs.KeyChar;

			if (keyAscii == (int) Keys.Return)
			{
				keyAscii = 0;

				// The second criterion has no further field in its row, so Return always moves to
				// the next criterion.
				SetFocusToNextFromCriteria(combo);
			}
			else
			{
				FormManager.PeriodComboKeyDown(combo, ref keyAscii);
			}


			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}

		private void Picture2_SizeChanged(Object sender, EventArgs e)
		{
			ResizeCriteriaFields();
		}

		private void PeriodCombo1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			UpdatePrompt((PeriodCombo) eventSender);
		}

		private void PeriodCombo2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			PeriodCombo pct = (PeriodCombo) eventSender;
			int index = Convert.ToInt32(pct.Tag.ToString());
			// For a Between row whose second box is empty, the first value is copied in and fully
			// selected so the user can accept it or type over it.
			if (Combo5[index].Text == "Between" && pct.Text.Length == 0 && FormManager.Frm_Txt_Lfc(pct) == - 1)
			{
				pct.Text = FirstCriteria[index].Text;
				pct.SelectionStart = 0;
				pct.SelectionLength = pct.Text.Length;
			}
			UpdatePrompt(pct);
		}

		private void txtSample_Click(Object eventSender, System.EventArgs eventArgs)
		{
			lstReportSample.Focus();
		}

		private void Mnu_UseBasicOutlook_Click(object sender, EventArgs e)
		{
			// The menu check is flipped first and then saved under UseBasicOutlook plus the
			// current user, padded to 150 characters, as True or False; if the SQL update fails
			// the error is logged and shown, but the check stays flipped.
			this.Mnu_UseBasicOutlookIntegration.Checked = !this.Mnu_UseBasicOutlookIntegration.Checked;
			var trimmedString = MBString.Str_Pad_Wrd("UseBasicOutlook" + GlobalConstants.CurUsr, 150, false);

			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscDta", "dtalin", this.Mnu_UseBasicOutlookIntegration.Checked.ToString(), trimmedString, "dtanme");
						transaction.Commit();
					}
				}
				catch (SQLException theException)
				{
					Log.Exception(theException, "", "");
					MessageStrings.ShowSQLErrorMessage(theException.Message);
				}
			}
		}

		/// <summary>
		/// Certain reports cannot be properly tested if a period is selected from the list of selection criteria
		/// so certain controls are left to be the default of blank.
		/// This declares those cases where no defaults should be stored
		/// </summary>
		private bool SkipPeriodDefault(bool isPeriodRequired)
		{
			// Defaults are skipped whenever record criteria were passed in, and also for reports
			// whose file name starts with 06 and is exactly 12 characters long when no period is
			// required.
			bool skipDefault = _recordCriteriaWasPassed;
			//Per TFS 83968, to resolve an issue with 06 reports
			if (!skipDefault && !isPeriodRequired && GlobalConstants.RptFnm.StartsWith("06") && GlobalConstants.RptFnm.Length == 12)
			{
				skipDefault = true;
			}
			return skipDefault;
		}

		/// <summary>
		/// Maps a form table and its line tables to the header table, ignoring case, so PCORLN
		/// gives pchord; lonfrm and lonlin map to untbll. Any other table returns false with an
		/// empty header name.
		/// </summary>
		private bool IsEmailFormAllowedForTable(string tableName, out string headerTableName)
		{
			bool isEmailFormAllowed = true;
			headerTableName = tableName;
			switch (tableName.ToLower())
			{
				case "acrinv":
				case "arivln":
					headerTableName = "acrinv";
					break;
				case "aiafrm":
				case "aialin":
					headerTableName = "aiafrm";
					break;
				case "lonfrm":
				case "lonlin":
					headerTableName = "untbll";
					break;
				case "untbll":
				case "untlin":
					headerTableName = "untbll";
					break;
				case "prmchg":
				case "pmcgln":
				case "sbcgln":
					headerTableName = "prmchg";
					break;
				case "pchord":
				case "pcorln":
					headerTableName = "pchord";
					break;
				case "subcon":
				case "sbcnln":
					headerTableName = "subcon";
					break;
				case "propsl":
				case "prplin":
					headerTableName = "propsl";
					break;
				case "untprp":
				case "unprln":
					headerTableName = "untprp";
					break;
				case "reqprp":
				case "rqprln":
					headerTableName = "reqprp";
					break;
				case "reqinf":
					headerTableName = "reqinf";
					break;
				case "trnmtl":
				case "tnmtln":
					headerTableName = "trnmtl";
					break;
				case "submtl":
				case "sbmtln":
					headerTableName = "submtl";
					break;
				case "plnrcd":
				case "pnrcln":
					headerTableName = "plnrcd";
					break;
				case "fldrpr":
				case "fdrpln":
				case "fdrpsb":
				case "fdrpeq":
				case "fdrpun":
					headerTableName = "fldrpr";
					break;
				case "pchlst":
				case "pclsln":
					headerTableName = "pchlst";
					break;
				case "coresp":
					headerTableName = "coresp";
					break;
				case "srvinv":
				case "srvsch":
				case "srvlin":
					headerTableName = "srvinv";
					break;
				default:
					isEmailFormAllowed = false;
					headerTableName = string.Empty;
					break;
			}

			return isEmailFormAllowed;
		}
		
		/// <summary>
		/// Fields fill Picture2 less a 20-pixel margin scaled by dpiFactor, halved minus 2 when any
		/// second criterion is visible: width 600, first left 100 and factor 1 give 480, or 238
		/// with the second field at 342. Both lists are indexed up to Combo5.Count, so they need at
		/// least that many entries.
		/// </summary>
		private void ResizeCriteriaFields()
		{
			int fieldWidth = 0;
			bool secondCriteriaLockedIn = false;

			//For when the screen is turned off before any scale instructions are run.
			if (FirstCriteria.Count == 0)
				return;

			if (SecondCriteria.Count > 0)
			{
				for (int i = 0; i < Combo5.Count; i++)
				{
					if (SecondCriteria[i].Visible)
					{
						secondCriteriaLockedIn = true;
						break;
					}
				}
			}

			fieldWidth = Picture2.Width - FirstCriteria[0].Left - ((int) (20 * GlobalConstants.dpiFactor));

			if (secondCriteriaLockedIn)
			{
				fieldWidth = fieldWidth / 2 - 2;
			}

			for (int i = 0; i < Combo5.Count; i++)
			{
				FirstCriteria[i].Width = fieldWidth;
				if (SecondCriteria.Count > i)
				{
					SecondCriteria[i].Left = FirstCriteria[i].Right + ((int) (4 * GlobalConstants.dpiFactor));
					SecondCriteria[i].Width = fieldWidth;
				}
			}
		}

		/// <summary>
		/// Checked items in the selector are added to HiddenSystemReports and unchecked ones
		/// removed; the list is then joined with | (A and B give A|B) and saved under
		/// HiddenSystemReports in one transaction, and the report list is reloaded with the first
		/// report selected.
		/// </summary>
		private void cmdShowHideReports_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			var showTheseReports = new List<string>();
			var hideTheseReports = new List<string>();
			using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				using (var form = CreateReportSelector(connection))
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						foreach (var item in form.List1.Items.Cast<ListViewItem>())
						{
							if (item.Checked)
							{
								showTheseReports.Add(item.SubItems[1].Text);
							}
							else
							{
								hideTheseReports.Add(item.SubItems[1].Text);
							}
						}

						foreach (var report in showTheseReports)
						{
							if (!GlobalConstants.HiddenSystemReports.Contains(report))
							{
								GlobalConstants.HiddenSystemReports.Add(report);
							}
						}

						foreach (var report in hideTheseReports)
						{
							if (GlobalConstants.HiddenSystemReports.Contains(report))
							{
								GlobalConstants.HiddenSystemReports.Remove(report);
							}
						}

						var temporaryString = string.Empty;
						var separator = string.Empty;
						foreach (var report in GlobalConstants.HiddenSystemReports)
						{
							temporaryString += separator + report;
							separator = "|";
						}

						try
						{
							using (var transaction = connection.BeginTransaction())
							{
								string where = MBString.Str_Pad_Wrd("HiddenSystemReports", 150, false);
								MiddleMan.IsUpdatedRecord(transaction, "mscdta", "dtalin", temporaryString, where, "dtanme");
								transaction.Commit();

								// Any messages gathered by the transaction are shown together in a
								// scrollable box after the commit.
								if (transaction.HasMessages())
								{
									using (var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
									{
										scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1, true);
									}
								}

								LoadReportsList(string.Empty);
								
								FormManager.Frm_Set_Fcs(lstReportRun);

								_previousReport = null;
								if (lstReportRun.Items.Count > 0)
								{
									lstReportRun.SelectedIndex = 0;
								}

								pnl_ThereAreHiddenReports.Width = lstReportRun.Width;
								pnl_ShowHideReports.Width = pic_Slider.Left;
								cmdShowHideReports.Width = lstReportRun.Width + 2;

								// The sharing notice is shown unless the current user's warning
								// entry, keyed by the upper-case user name, reads true.
								var hideMessageWarning = MBString.Str_Pad_Wrd("HiddenReportsWarning-" + ZalriRix.MasterBuilder.GlobalConstants.CurUsr.ToUpper(), 150);
								if (MiddleMan.GetField(connection, "msctbl", "dtalin", hideMessageWarning, "dtanme").ToLower() != "true")
								{
									string message = "Shown and hidden reports are applied to other users when they log in.";
									using (ScrollableMessage messageBox = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
									{
                                        messageBox.Show(message, false, 0, true, hideMessageWarning);
									}
								}
							}
						}
						catch (SQLException sqlEx)
						{
							MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
						}
					}
				}
			}

			// The default cursor is restored only if the handler reaches its end; an SQL error is
			// caught above, so it still gets here.
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Builds a checkbox list with the report's display name in column 0 and its file name in
		/// column 1; items already in HiddenSystemReports start checked, and the caller reads the
		/// file name back from SubItems[1].
		/// </summary>
		private ListViewForm CreateReportSelector(NorveTor.SQL.Connection connection)
		{
			var returnValue = new ListViewForm();
			returnValue.Text = "Select System Reports to Hide";
			returnValue.List1.CheckBoxes = true;
			returnValue.List1.FullRowSelect = true;
			returnValue.List1.MultiSelect = true;
			returnValue.List1.IsDoubleBuffered = true;
			returnValue.List1.HeaderStyle = ColumnHeaderStyle.None;

			returnValue.List1.Columns.Add("System Reports", 100, HorizontalAlignment.Left);
			returnValue.List1.Columns.Add("RpfFimeName", 50, HorizontalAlignment.Right);
			foreach (var row in fullSystemReportList)
			{
				var item = new ListViewItem(row.Key);
				item.SubItems.Add(row.Value);
				item.Checked = GlobalConstants.HiddenSystemReports.Contains(row.Value);
				returnValue.List1.Items.Add(item);
			}

			returnValue.List1.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			returnValue.List1.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);

			// hide the second column from the user
			if (!ZalriRix.MasterBuilder.GlobalConstants.gblnQAShowHiddenColumns)
			{
				// A zero width hides the file name column unless the QA setting shows hidden
				// columns.
				returnValue.List1.Columns[1].Width = 0;
			}

			return returnValue;
		}

		private void Mnu_DistributeDocument_Click(object sender, EventArgs e)
		{
			if (!IsFormDesignSelected())
			{
				return;
			}

			// The current availability flag is saved and forced on for the print run, then
			// restored with the other switches afterwards, so the caller sees it unchanged.
			bool originalIsDocAvailableForDistributionFlag = IsDocumentAvailableForDistribution;
			IsDocumentAvailableForDistribution = true;
			_isDistributingDocument = true;
			ZalriRix.ReportManager.GlobalValues.IsEmailOutput = true;
			// Statement distribution is switched on only when RptMn1 is 3 and RptMn2 is 4, and is
			// turned off again after printing.
			ZalriRix.ReportManager.GlobalValues.IsStatementDocumentDistribution = GlobalConstants.RptMn1 == 3 && GlobalConstants.RptMn2 == 4;
			Mnu_Print_Click(Mnu_Print, new EventArgs());
			_isEmailOrFax = false;
			_isSendToOutlook = false;
			ZalriRix.ReportManager.GlobalValues.IsStatementDocumentDistribution = false;
			ZalriRix.ReportManager.GlobalValues.IsEmailOutput = false;
			IsDocumentAvailableForDistribution = originalIsDocAvailableForDistributionFlag;
			_isDistributingDocument = false;
			ZalriRix.PrintingUtilities.PrinterSetup.SetPrinter(PrinterList.Text);
		}

		private void mnu_ReportFileManager_Click(object sender, EventArgs e)
		{
			FormManager.Frm_Shw_Frm(new Frm13_9(), 1);
		}
	}
}
