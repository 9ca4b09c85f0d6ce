using System;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting
	{
		/// <summary>
		/// Runs one report of the menu set in GlobalConstants.RptMn1-3 to a PDF without the user
		/// choosing it: the report is picked from the run list by its title, checked against its
		/// file name, and sent through the PDF export printer as Send to PDF does. A silent run
		/// (isSilentPDF) needs no form design.
		/// </summary>
		internal void RunSilentPDFGeneration(string reportFileName, string reportTitle, bool isSilentPDF)
		{
			ReportPrinting_Load(this, EventArgs.Empty);

			int index = lstReportRun.Items.IndexOf(reportTitle);
			if (index >= 0)
			{
				lstReportRun.SelectedIndex = index;
			}
			if (index < 0 || !string.Equals(GlobalConstants.RptFnm, reportFileName, StringComparison.OrdinalIgnoreCase))
			{
				MBMessageBox.mbMsgBox("The PDF report file cannot be created: the report '" + reportTitle + "' (" + reportFileName + ") was not found.");
				return;
			}

			_isSilentPDF = isSilentPDF;
			try
			{
				mnu_SendToAdobe_Click(this, EventArgs.Empty);
			}
			finally
			{
				_isSilentPDF = false;
			}
		}
	}
}
