using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting
	{
		// The installed PDF export printer, as found when the window loads.
		private string _pdfPrinterName = string.Empty;

		// Set for 13-3: the preview of the last run is closed before the next one is shown.
		private bool RemoveOldPreview = false;

		// Menu entries that this window's menu does not hold; the load code sets their state.
		private ToolStripMenuItem mnuFormulaBuilder = new ToolStripMenuItem();
		private ToolStripMenuItem mnu_FilterFile = new ToolStripMenuItem();

		private static void CloseOpenPreviews()
		{
			System.Collections.Generic.List<Form> previews = new System.Collections.Generic.List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				if (form is ReportPreviewer) previews.Add(form);
			}
			foreach (Form form in previews)
			{
				form.Close();
			}
		}

		/// <summary>
		/// The report menu numbers (GlobalConstants.RptMn1 to 3) as the two-digit strings that
		/// begin the report file names of that menu ("06", "11", "01").
		/// </summary>
		private void GetMenuSelectionVariablesStrings(out string menu1, out string menu2, out string menu3)
		{
			menu1 = GlobalConstants.RptMn1.ToString("00");
			menu2 = GlobalConstants.RptMn2.ToString("00");
			menu3 = GlobalConstants.RptMn3.ToString("00");
		}

		/// <summary>
		/// The window caption begins with the menu number that opened it (13-1-1, 6-12 ...), which
		/// the load reads back to choose the print mode; grid prints (0-1-0) begin with "Grid" and
		/// the dashboard print (7-0-1) is "Dashboard".
		/// </summary>
		private string CreateCaption()
		{
			int menu1 = GlobalConstants.RptMn1;
			int menu2 = GlobalConstants.RptMn2;
			int menu3 = GlobalConstants.RptMn3;

			if (menu1 == 0 && menu2 == 1 && menu3 == 0)
			{
				return GlobalConstants.DlgTtl.Length > 0 ? "Grid Printing - " + GlobalConstants.DlgTtl : "Grid Printing";
			}
			if (menu1 == 7 && menu2 == 0 && menu3 == 1)
			{
				return "Dashboard";
			}

			string menuNumber = menu1.ToString() + "-" + menu2.ToString();
			if (menu3 > 0)
			{
				menuNumber = menuNumber + "-" + menu3.ToString();
			}
			if (menu1 == 13 && menu2 == 5)
			{
				return menuNumber + " Form Printing";
			}
			return menuNumber + " Report Printing";
		}

		/// <summary>
		/// New (Ctrl+N): empties the values typed into the selection criteria, so the report can
		/// be run again with other values.
		/// </summary>
		private void Mnu_Clear_Click(object eventSender, EventArgs eventArgs)
		{
			foreach (Control criteria in FirstCriteria)
			{
				if (criteria is TextBoxBase) criteria.Text = string.Empty;
			}
			foreach (Control criteria in SecondCriteria)
			{
				if (criteria is TextBoxBase) criteria.Text = string.Empty;
			}
			if (FirstCriteria.Count > 0 && FirstCriteria[0].CanFocus)
			{
				FirstCriteria[0].Focus();
			}
		}

		/// <summary>
		/// Sends the report to a PDF file through the PDF export printer, as Send to Word does
		/// through the RTF one.
		/// </summary>
		private void mnu_SendToAdobe_Click(object sender, EventArgs e)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (!IsFormDesignSelected() || _pdfPrinterName.Length == 0)
				{
					return;
				}

				_sentToWordOrPDFButton = _pdfPrinterName;
				PrinterList.IsExport = true;
				ZalriRix.PrintingUtilities.PrinterSetup.ShowExportFile = true;
				mblnPublishReport = false;
				ZalriRix.ReportManager.GlobalValues.IsPrinterOutput = true;
				_isCreatePDF = true;
				SetUpReportPrinter(_pdfPrinterName);
				Sage.ApplicationTelemetry.AppTel.RecordUsage("PDF", "");
				RunReport(connection);
				_isCreatePDF = false;
				ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = false;
				PrinterList.IsExport = false;
				_sentToWordOrPDFButton = string.Empty;
			}
		}

		/// <summary>
		/// The choice of report options is read when the report runs; a change shows its prompt in
		/// the status bar.
		/// </summary>
		private void Option1_Checkchanged(object sender, EventArgs e)
		{
			RadioButton option = sender as RadioButton;
			if (option != null && option.Checked && StatusBar1.Items.Count > 0)
			{
				StatusBar1.Items[0].Text = option.Text;
			}
		}

		/// <summary>
		/// Entering the page range shows its prompt, as the criteria boxes do.
		/// </summary>
		private void OnTextEnter(object sender, EventArgs e)
		{
			VbxTextBox textX = sender as VbxTextBox;
			if (textX != null)
			{
				UpdatePrompt(textX);
			}
		}

		private void txtFromPage_KeyPress(object sender, KeyPressEventArgs e)
		{
			PageNumberKeyPress(e);
		}

		private void txtToPage_KeyPress(object sender, KeyPressEventArgs e)
		{
			PageNumberKeyPress(e);
		}

		// A page number takes digits only.
		private static void PageNumberKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Enter moves to the next box and Escape leaves the window, as on the other screens.
		/// </summary>
		private void ReportPrinting_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Return && !(ActiveControl is Button))
			{
				SelectNextControl(ActiveControl, true, true, true, true);
				e.Handled = true;
			}
			else if (e.KeyChar == (char)Keys.Escape)
			{
				Close();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Sends the report to a distribution list ("E" e-mail, "F" fax): the list dialog picks the
		/// recipients, the report is printed to a PDF file through the PDF export printer, and the
		/// file goes out as SendFormByEmail sends a single form.
		/// </summary>
		private void Distribute_Report(NorveTor.SQL.Connection connection, string caption, string listType)
		{
			DistributionListManager.ClearAllReportDistributionValues();
			DistributionListManager.SetDistributionListType(listType);
			DistributionList.DefInstance.Text = caption;
			FormManager.Frm_Shw_Frm(DistributionList.DefInstance, 1);

			if (!DistributionListManager.IsDistributionCancel())
			{
				if (!PrinterSetup.IsPDFPrinterAvailable() || _pdfPrinterName.Length == 0)
				{
					MBMessageBox.mbMsgBox("Unable to continue. The PDF export printer does not exist. Please reinstall the " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " program and try again.");
					DistributionList.DefInstance.Close();
					DistributionListManager.ClearAllReportDistributionValues();
					return;
				}

				mblnPublishReport = true;
				PrinterSetup.SetPrinter(_pdfPrinterName);
				_isEmailOrFax = true;
				Mnu_Print_Click(Mnu_Print, new EventArgs());
				_isEmailOrFax = false;

				if (PrintingStopLight.IsRed == false && mstrKillFile.Length > 0)
				{
					if (listType == "E")
					{
						EmailDistributionProgress.DefInstance.BackgroundLoad(mstrKillFile, DistributionListManager.GetAttachmentList());
						FormManager.Frm_Shw_Frm(EmailDistributionProgress.DefInstance, 1);
					}
					else
					{
						SendReportFaxes(mstrKillFile);
					}
				}
				PrinterSetup.SetPrinter(PrinterList.Text);
			}

			mblnPublishReport = false;
			GlobalConstants.DlgCnl = 0;
			DistributionList.DefInstance.Close();
			DistributionListManager.ClearAllReportDistributionValues();
			DistributionList.DefInstance.Dispose();
			FileIO.Fil_Kil_Fle(mstrKillFile);
		}

		/// <summary>
		/// Faxes the file to every number of the fax list (name, number pairs), through the fax
		/// service with the dial-out prefix and sender the list dialog holds.
		/// </summary>
		private void SendReportFaxes(string faxFile)
		{
			ZalriRix.FaxServer.CFaxServer faxServer = new ZalriRix.FaxServer.CFaxServer();
			if (faxServer.Init() != 0)
			{
				MBMessageBox.mbMsgBox("Unable to send the fax. " + faxServer.ErrorMsg);
				return;
			}
			faxServer.DialAccessNumber = DistributionList.DefInstance.txt_FaxDialOut.Text;
			faxServer.SenderName = DistributionList.DefInstance.txtFaxSentBy.Text;
			faxServer.JobName = this.Text;

			string faxList = DistributionListManager.GetFaxList();
			while (faxList.Length > 0)
			{
				string recipient = MBString.Str_Nxt_Stx(ref faxList, "\t");
				string faxNumber = MBString.Str_Nxt_Stx(ref faxList, "\t");
				if (faxNumber.Length == 0) continue;
				faxServer.CoverRecipient = recipient;
				if (faxServer.SendFax(ref faxFile, faxNumber) != 0)
				{
					MBMessageBox.mbMsgBox("Unable to send the fax to " + recipient + " (" + faxNumber + "). " + faxServer.ErrorMsg);
				}
			}
		}

		/// <summary>
		/// A form design just saved in 13-5 joins the list of designs, unless it is there already.
		/// </summary>
		public void AddFormDesignFile(string fileName)
		{
			string name = fileName.Substring(fileName.LastIndexOf("\\") + 1);
			foreach (object item in cmbFormDesign.Items)
			{
				if (string.Equals(ZalriRix.ReportManager.ReportUtilities.RemoveFormDesignScope(item.ToString()), name, StringComparison.OrdinalIgnoreCase))
				{
					return;
				}
			}
			cmbFormDesign.Items.Add(name);
		}

		/// <summary>
		/// The data fields of the report's selection criteria rows, comma separated, as the
		/// report names them (ReportObjects.DataField1), for a scheduled run.
		/// </summary>
		private string Get_Selection_Datafields()
		{
			System.Collections.Generic.List<string> fields = new System.Collections.Generic.List<string>();
			if (ZalriRix.ReportManager.ReportObjects.DataField1 != null)
			{
				for (int index = 1; index < ZalriRix.ReportManager.ReportObjects.DataField1.Length && index <= FirstCriteria.Count; index++)
				{
					fields.Add(ZalriRix.ReportManager.ReportObjects.DataField1[index] ?? string.Empty);
				}
			}
			return string.Join(",", fields);
		}

		/// <summary>
		/// The values typed into the selection criteria, as a run or the saved defaults take them.
		/// </summary>
		private string Get_Selection_Criteria_Text()
		{
			return Get_Selection_Criteria();
		}
	}
}
