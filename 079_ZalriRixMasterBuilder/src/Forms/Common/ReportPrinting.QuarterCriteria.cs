using System;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class ReportPrinting
	{
		/// <summary>
		/// The payroll quarter-to-date reports (the ones whose qtrnum row is locked to "Equal"
		/// when the criteria are built) need a quarter in that row. Returns true, after telling
		/// the user, when the row is empty, so the print stops.
		/// </summary>
		private bool HasPayrollQuarterCriteria()
		{
			switch (GlobalConstants.RptFnm.ToUpper())
			{
				case "05010461.RPF":
				case "05010463.RPF":
				case "05010466.RPF":
					break;
				default:
					return false;
			}
			for (int row = 0; row < FirstCriteria.Count; row++)
			{
				string dataField = FirstCriteria[row] is VbxTextBox ? ((VbxTextBox)FirstCriteria[row]).DataField
					: FirstCriteria[row] is PeriodCombo ? ((PeriodCombo)FirstCriteria[row]).DataField : string.Empty;
				if (GetDatafieldFieldName(dataField).Equals("qtrnum", StringComparison.OrdinalIgnoreCase)
					&& FirstCriteria[row].Text.Trim().Length == 0)
				{
					MBMessageBox.mbMsgBox("Unable to continue. You need to enter the last quarter processed (line " + (row + 1).ToString() + ") for this report.");
					FirstCriteria[row].Focus();
					return true;
				}
			}
			return false;
		}
	}
}
