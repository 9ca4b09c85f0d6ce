/*
 * Runs the accounts-payable direct-deposit receipt report and the payroll direct-deposit stub
 * report, each split into an e-mail pass and a print pass. With printer output, the vendors or
 * employees set up for e-mail are fetched, and once the user agrees the PDF export printer is
 * selected and the report runs once per recipient with _isEmailOrFax set. After that pass the
 * report file is reset, GlobalValues.RptSql is restored, the temporary PDF files are deleted and
 * their path list is cleared. A final run with number 0 then prints, receiving whatever recipient
 * list remains. PrintingStopLight.IsRed is shared state: it is set on cancel, breaks the
 * per-recipient loops and skips printing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.IIntegration;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Interfaces;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.MasterBuilder.Reporting.Formatters;
using ZalriRix.MasterBuilder.SysMgr;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.REASMgr;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using System.Resources;
using System.Linq;

namespace ZalriRix.MasterBuilder.Reporting
{
	public partial class ReportInitializer : IDisposable
	{
		/// <summary>
		/// Produces AP direct-deposit receipts for the payment batch in
		/// ReportObjects.Selection1[1], choosing the new-receipt (04030721) or reprint (04030821)
		/// report and the Canada or USA variant by edition.
		/// </summary>
		private void RunAPDirectDepositReport(Connection connection, string[] ReportLines, bool isReprint)
		{
			// A batch number that parses to 0 stops the run before anything is printed, with a
			// message that says EFT for the Canada edition and ACH otherwise.
			decimal num = MBString.Str_Num_Val(ReportObjects.Selection1[1].Trim());
			if (num == 0m)
			{
				string text = "ACH";
				if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					text = "EFT";
				}
				MBMessageBox.mbMsgBox("You need to enter an " + text + " Payment Batch#.");
				return;
			}
			if (GlobalValues.IsPrinterOutput)
			{
				// The export type is read before any printer is changed here, because it later
				// decides which printer the final print run uses.
				string exportType = ReportInitializer.GetExportType(null);
				List<decimal> vendorNumbersForDirectDepositEmail = PayableReports.GetVendorNumbersForDirectDepositEmail(connection, isReprint);
				string text3 = "vendors are";
				string text4 = "these vendors";
				// Only the wording changes with the count: one vendor gives "vendor is" and "this
				// vendor", any other count the plural forms.
				if (vendorNumbersForDirectDepositEmail.Count == 1)
				{
					text3 = "vendor is";
					text4 = "this vendor";
				}
				string text5 = string.Concat(new string[]
				{
					"The following ",
					text3,
					" set up to receive ACH payment receipts by email:",
					GlobalConstants.CrtLnf,
					GlobalConstants.CrtLnf
				});
				using (List<decimal>.Enumerator enumerator = vendorNumbersForDirectDepositEmail.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						decimal vendorNumber = enumerator.Current;
						// The two fields come back tab-separated, name first and e-mail second,
						// and Str_Nxt_Stx takes them off the front of field in that order.
						string text6 = "vndnme,acheml";
						if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
						{
							text6 = "vndnme,efteml";
						}
						string field = DataAccess.MiddleMan.GetField(connection, "actpay", text6, vendorNumber.ToString(), "recnum");
						string text7 = MBString.Str_Nxt_Stx(ref field, "\t");
						string text8 = MBString.Str_Nxt_Stx(ref field, "\t");
						text5 = string.Concat(new string[]
						{
							text5,
							text7.Trim(),
							"  (",
							text8,
							")",
							GlobalConstants.CrtLnf
						});
					}
				}
				// RptSql is saved here and put back after the e-mail loop, so the print run starts
				// from the value it had before the per-vendor runs.
				string rptSql = GlobalValues.RptSql;
				if (vendorNumbersForDirectDepositEmail.Count > 0)
				{
					text5 = string.Concat(new string[]
					{
						text5,
						GlobalConstants.CrtLnf,
						Application.ProductName,
						" first emails ACH payment receipts to ",
						text4,
						", and then prints receipts for other vendors."
					});
					text5 += " You can also choose to print ACH payment receipts for vendors who receive their receipt by email.";
					if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						// Only "ACH " with a trailing space is replaced, which covers every use of
						// the word in the text built above.
						text5 = text5.Replace("ACH ", "EFT ");
					}
					DialogResult dialogResult;
					using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
					{
						scrollableMessage.SetHelpSystem = new HelpSystem?(HelpSystem.RalviZo);
						scrollableMessage.SetHelpEdition = (HelpEdition)GateKeeper.GetProductEdition();
						// Yes sends the e-mails, No clears the list so no e-mail run happens, and
						// Cancel aborts the whole report.
						dialogResult = scrollableMessage.Show(text5 + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to send the email(s)?", ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNoCancel, ScrollableMessage.MsgBoxDefaultButton.Button1, true, 18031);
					}
					// Cancel turns the stop light red and returns, so neither e-mails nor printed
					// receipts are produced.
					if (dialogResult == DialogResult.Cancel)
					{
						vendorNumbersForDirectDepositEmail.Clear();
						PrintingStopLight.IsRed = true;
						return;
					}
					if (dialogResult != DialogResult.Yes)
					{
						vendorNumbersForDirectDepositEmail.Clear();
					}
					else
					{
						// On a reprint the user confirms again, and No clears the list so only the
						// print run happens.
						if (isReprint && MBMessageBox.mbMsgBox("An email receipt might have already been sent to the vendor(s).\n\nDo you want to send the email(s)?", 4, "") == MBMessageBox.mbNo)
						{
							vendorNumbersForDirectDepositEmail.Clear();
						}
						else
						{
							// If the PDF printer is missing the method returns without turning the
							// stop light red and without printing.
							if (PrinterSetup.IsPDFPrinterAvailable())
							{
								PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
								this._isEmailOrFax = true;
							}
							else
							{
								MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
								return;
							}
							using (List<decimal>.Enumerator enumerator = vendorNumbersForDirectDepositEmail.GetEnumerator())
							{
								while (enumerator.MoveNext())
								{
									decimal vendorNumber = enumerator.Current;
									// The report file is reset before each vendor, so each
									// vendor's run writes its own output.
									ReportUtilities.ResetReportFile();
									if (isReprint)
									{
										if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
										{
											PayableReports.Rpt04030821CAN(ReportLines, vendorNumber, vendorNumbersForDirectDepositEmail);
										}
										else
										{
											PayableReports.Rpt04030821USA(ReportLines, vendorNumber, vendorNumbersForDirectDepositEmail);
										}
									}
									else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
									{
										PayableReports.Rpt04030721CAN(ReportLines, vendorNumber, vendorNumbersForDirectDepositEmail);
									}
									else
									{
										PayableReports.Rpt04030721USA(ReportLines, vendorNumber, vendorNumbersForDirectDepositEmail);
									}
									// A red stop light raised inside a vendor's run ends the loop,
									// and the print run below is then skipped too.
									if (PrintingStopLight.IsRed)
									{
										break;
									}
								}
							}
							ReportUtilities.ResetReportFile();
							GlobalValues.RptSql = rptSql;
							this._isEmailOrFax = false;
							// The PDF receipts made for e-mail are temporary and are deleted once
							// every e-mail run is done.
							foreach (string text9 in PayableReports._directDepositEmailReceiptFilePaths)
							{
								FileIO.Fil_Kil_Fle(text9);
							}
							PayableReports._directDepositEmailReceiptFilePaths.Clear();
							// Answering Yes clears the list, so the print run gets an empty list
							// instead of the e-mailed vendors.
							if (!PrintingStopLight.IsRed && MBMessageBox.mbMsgBox("Do you also want to print the emailed payments receipts?", 36, "") == MBMessageBox.mbYes)
							{
								vendorNumbersForDirectDepositEmail.Clear();
							}
						}
					}
				}
				if (!PrintingStopLight.IsRed)
				{
					string text10 = exportType;
					// For PDF export the current printer is kept, which is the PDF printer if
					// e-mails were sent; RTF uses the RTF export printer; any other type goes back
					// to the printer chosen on the report form.
					if (!(text10 == "PDF") && !(text10 == "RTF"))
					{
						PrinterSetup.SetPrinter(ReportPrinting.DefInstance.PrinterList.Text);
					}
					else if (text10 == "RTF")
					{
						PrinterSetup.SetPrinter("Sage 100 Contractor RTF Export");
					}
					if (isReprint)
					{
						if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
						{
							PayableReports.Rpt04030821CAN(ReportLines, 0m, vendorNumbersForDirectDepositEmail);
						}
						else
						{
							PayableReports.Rpt04030821USA(ReportLines, 0m, vendorNumbersForDirectDepositEmail);
						}
					}
					else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						PayableReports.Rpt04030721CAN(ReportLines, 0m, vendorNumbersForDirectDepositEmail);
					}
					else
					{
						PayableReports.Rpt04030721USA(ReportLines, 0m, vendorNumbersForDirectDepositEmail);
					}
				}
				else
				{
					// When stopped, only the user's printer is restored so later reports do not
					// stay on the PDF printer.
					PrinterSetup.SetPrinter(ReportPrinting.DefInstance.PrinterList.Text);
				}
				PayableReports._directDepositEmailReceiptFilePaths.Clear();
				return;
			}
			// Non-printer output skips the e-mail pass and runs the report once with vendor 0 and
			// an empty list.
			if (isReprint)
			{
				if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					PayableReports.Rpt04030821CAN(ReportLines, 0m, new List<decimal>());
					return;
				}
				PayableReports.Rpt04030821USA(ReportLines, 0m, new List<decimal>());
				return;
			}
			else
			{
				if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					PayableReports.Rpt04030721CAN(ReportLines, 0m, new List<decimal>());
					return;
				}
				PayableReports.Rpt04030721USA(ReportLines, 0m, new List<decimal>());
				return;
			}
		}

		/// <summary>
		/// Runs a payroll direct-deposit stub report, the payroll counterpart of
		/// RunAPDirectDepositReport. With printer output and new stubs (not void copies), the
		/// starting number and date are asked once, employees set up for e-mailed stubs can first get
		/// theirs by e-mail (each run renders that employee's stub to PDF and sends it), the rest are
		/// printed, and the numbers are then offered for assignment. Other output leaves the stub
		/// report to ask its own variables.
		/// </summary>
		private void RunDirectDepositReport(Connection connection, string[] ReportLines, PayrollReports.DirectDepositStubReport stubReport)
		{
			// RptCk1 equal to 1 marks a void-stub run, which, like non-printer output, gets no
			// e-mail pass and no number assignment.
			bool isVoid = GlobalValues.RptCk1 == 1;
			List<decimal> employeesToEmail = new List<decimal>();
			if (!GlobalValues.IsPrinterOutput || isVoid)
			{
				RunDirectDepositStub(stubReport, ReportLines, 0m, string.Empty, string.Empty, employeesToEmail, string.Empty);
				return;
			}

			string checkText = GateKeeper.GetProductEdition() == ProductEdition.Canada ? "cheque" : "check";
			// The check-variables form fills these 14 slots: [1] holds the starting number or
			// "Cancel", [2] the date and [9] the formatted date, so they are blanked first to drop
			// values from an earlier run.
			GlobalValues.VarDta = new string[14];
			for (int varIndex = 0; varIndex < GlobalValues.VarDta.Length; varIndex++)
				GlobalValues.VarDta[varIndex] = string.Empty;
			GlobalConstants.ShwPayAct = 0;
			CheckPrintingVariables.DefInstance.IsDirectDepsit = true;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);
			if (GlobalValues.VarDta[1] == "Cancel")
			{
				GlobalValues.VarDta[1] = string.Empty;
				PrintingStopLight.IsRed = true;
				return;
			}
			// Both the starting number and the date must be filled; if either is blank the run
			// stops with the stop light red.
			if (GlobalValues.VarDta[1] == string.Empty || GlobalValues.VarDta[2] == string.Empty)
			{
				MBMessageBox.mbMsgBox("Starting " + checkText + " number and " + checkText + " date are required!");
				PrintingStopLight.IsRed = true;
				return;
			}
			string checkNumber = GlobalValues.VarDta[1];
			string checkDate = GlobalValues.VarDta[2];
			string formattedCheckDate = GlobalValues.VarDta[9];

			// Cleared so that AssignDirectDepositCheckNumbers below receives only the checks
			// gathered during this run.
			PayrollReports._directDepositChecks.Clear();
			employeesToEmail = PayrollReports.GetEmployeeNumbersForDirectDepositEmail(connection, false);
			string rptSql = GlobalValues.RptSql;
			if (employeesToEmail.Count > 0)
			{
				// For example a count of 3 gives "3 employees are set up…", and a count of 1 gives
				// "One employee is".
				string message = (employeesToEmail.Count == 1 ? "One employee is" : employeesToEmail.Count.ToString() + " employees are")
					+ " set up to receive direct deposit stubs by email." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf
					+ "Do you want to send the email(s)? Stubs for other employees are printed afterwards.";
				// The button code 3 + 32 asks Yes/No/Cancel; the numeric result is cast to
				// DialogResult and compared with Cancel and Yes.
				DialogResult dialogResult = (DialogResult)(int)MBMessageBox.mbMsgBox(message, 3 + 32, string.Empty);
				if (dialogResult == DialogResult.Cancel)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				if (dialogResult != DialogResult.Yes)
				{
					employeesToEmail.Clear();
				}
				else if (!PrinterSetup.IsPDFPrinterAvailable())
				{
					MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
					return;
				}
				else
				{
					PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
					this._isEmailOrFax = true;
					foreach (decimal employeeNumber in employeesToEmail)
					{
						ReportUtilities.ResetReportFile();
						// Each e-mail run gets the same starting number, date and formatted date,
						// plus the full list of employees being e-mailed.
						RunDirectDepositStub(stubReport, ReportLines, employeeNumber, checkNumber, checkDate, employeesToEmail, formattedCheckDate);
						if (PrintingStopLight.IsRed)
							break;
					}
					ReportUtilities.ResetReportFile();
					GlobalValues.RptSql = rptSql;
					this._isEmailOrFax = false;
					foreach (string stubFile in PayrollReports._directDepositEmailStubFilePaths)
						FileIO.Fil_Kil_Fle(stubFile);
					PayrollReports._directDepositEmailStubFilePaths.Clear();
					// The user's printer is restored right after the e-mail pass, so the print run
					// below always uses it.
					PrinterSetup.SetPrinter(ReportPrinting.DefInstance.PrinterList.Text);
				}
			}
			if (!PrintingStopLight.IsRed)
			{
				// The print run uses employee 0 and the remaining list, and the checks it collects
				// are then sent for number assignment.
				RunDirectDepositStub(stubReport, ReportLines, 0m, checkNumber, checkDate, employeesToEmail, formattedCheckDate);
				PayrollReports.AssignDirectDepositCheckNumbers(PayrollReports._directDepositChecks);
			}
		}

		/// <summary>
		/// Dispatches to one of the four stub reports by enum value; any other value runs nothing.
		/// </summary>
		private static void RunDirectDepositStub(PayrollReports.DirectDepositStubReport stubReport, string[] ReportLines, decimal employeeNumberToEmail, string checkNumber, string checkDate, List<decimal> employeesExcludePrint, string formattedCheckDate)
		{
			switch (stubReport)
			{
				case PayrollReports.DirectDepositStubReport.Report22:
					PayrollReports.Rpt05020422(ReportLines, employeeNumberToEmail, checkNumber, checkDate, employeesExcludePrint, formattedCheckDate);
					break;
				case PayrollReports.DirectDepositStubReport.Report32:
					PayrollReports.Rpt05020432(ReportLines, employeeNumberToEmail, checkNumber, checkDate, employeesExcludePrint, formattedCheckDate);
					break;
				case PayrollReports.DirectDepositStubReport.Report37:
					PayrollReports.Rpt05020437(ReportLines, employeeNumberToEmail, checkNumber, checkDate, employeesExcludePrint, formattedCheckDate);
					break;
				case PayrollReports.DirectDepositStubReport.Report43:
					PayrollReports.Rpt05020443(ReportLines, employeeNumberToEmail, checkNumber, checkDate, employeesExcludePrint, formattedCheckDate);
					break;
			}
		}
	}
}
