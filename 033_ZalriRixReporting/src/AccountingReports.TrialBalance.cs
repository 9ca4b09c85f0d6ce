/*
 * Produces two ledger trial-balance reports from every lgract account, read in order of account
 * type and then account number. Accounts of the same type form a group, and a type heading is
 * printed before the first account of that type that gets printed. Each account gets a beginning
 * and an ending balance. For types 11 and up these are accumulated over the selected period range.
 * For lower types they are taken from the period balances, and a prior-year sum of income and
 * expense accounts is added to the account held in GlobalValues.LgrDed[9]. Each printed account
 * goes to a debit or a credit line with a drill-down into 02040021.RPF, and the report ends with
 * totals. The static mDrillDownController and mDrillReportRPF are set at the start of each report
 * and read by the drill-down calls, and PrintingStopLight.IsRed is polled throughout so that a
 * cancel ends the report early.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using DrillDown = ZalriRix.DrillDown;
namespace ZalriRix.Reporting;

public partial class AccountingReports
{
	/// <summary>
	/// Writes a single-column trial balance that shows each account's ending balance. It ends with
	/// the net debit minus credit total and, for Excel output, a formula that rebuilds that total
	/// from the individual account cells.
	/// </summary>
	public static void Rpt02010031(string[] RptLns, DrillDown.Controller drillDownController)
	{
		try
		{
			using Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection();
			string fieldList = string.Empty;
			string whereFields = string.Empty;
			string calcFields = string.Empty;
			int beginPeriod = 0;
			int endPeriod = 0;
			string reportText = string.Empty;
			string header = string.Empty;
			string headerToken = string.Empty;
			int lineWidth = 0;
			string selectFields = string.Empty;
			int accountType = 0;
			string query = string.Empty;
			decimal beginBalance = default(decimal);
			decimal endBalance = default(decimal);
			decimal accountNumber = default(decimal);
			string typeName = string.Empty;
			string lastTypeName = string.Empty;
			int nextAccountType = 0;
			string noteText = string.Empty;
			decimal debitTotal = default(decimal);
			decimal creditTotal = default(decimal);
			List<string> debitGuids = new List<string>();
			List<string> creditGuids = new List<string>();
			string bottomRows = string.Empty;
			int bottomRowCount = 0;
			string drillFilter = string.Empty;
			// Each report overwrites these shared static fields, and every
			// CodedReportMiracleWorker call below reads them.
			mDrillDownController = drillDownController;
			mDrillReportRPF = "02040021.RPF";
			fieldList = GlobalValues.AllFld;
			fieldList = fieldList + ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.begbal,lgract.endbal";
			calcFields = StandardReports.Rpt_Fld_Clc();
			whereFields = StandardReports.Rpt_Whr_Fld();
			fieldList += calcFields + whereFields;
			// Rpt_Chk_Scr may rewrite fieldList through ref, and a result of -1 stops the run by
			// turning the stop light red before any output is produced.
			if (StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
			{
				PrintingStopLight.IsRed = true;
				return;
			}
			// A nonzero period-verification result ends the report silently, without setting the
			// stop light.
			if (StandardReports.Rpt_Vfy_Prd(0) != 0)
			{
				return;
			}
			// Both arrays are used from index 1 and slot 0 stays empty. values[1] and values[2]
			// hold the name and amount columns, and typeValues[1] holds the group heading.
			string[] values = new string[11];
			string[] typeValues = new string[2];
			ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out beginPeriod, out var beginYear);
			ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out endPeriod, out var endYear);
			int currentFiscalYear = ReportUtilities.GetCurrentFiscalYear();
			int firstAvailablePostingYear = GetFirstAvailablePostingYear(connection);
			// For example, periods 1 through 12 of one year that equals the current fiscal year
			// are labelled "Year to Date".
			if (beginPeriod == 1 && endPeriod == 12 && beginYear == endYear && currentFiscalYear == beginYear)
			{
				GlobalValues.RepSel = "Year to Date";
			}
			// A begin period of 0 means no starting period was chosen, so both years become the
			// current fiscal year. If an end period was given, the begin period becomes 1, so an
			// end period of 6 yields periods 1 to 6. Either way the stored selections are reset to
			// periods 1 and 12, and those are what the drill filter uses.
			if (beginPeriod == 0)
			{
				beginYear = currentFiscalYear;
				endYear = currentFiscalYear;
				if (endPeriod > 0)
				{
					beginPeriod = 1;
				}
				else
				{
					GlobalValues.RepSel = "Year to Date";
				}
				ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
				ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
			}
			reportText = GlobalValues.RptHdr;
			header = GlobalValues.RptHdr;
			// The loop ends only because both Str_Nxt_Str calls shorten header through ref. Each
			// pass adds the numeric field returned with index 3 and a tab delimiter to lineWidth,
			// then advances to the next CrtLnf-delimited line.
			while (header.Length > 0)
			{
				lineWidth = (int)(lineWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref header, "\t")));
				headerToken = MBString.Str_Nxt_Str(2, ref header, GlobalValues.CrtLnf);
			}
			// This sum is computed once before the account loop. It returns zero if the run is
			// cancelled partway, so the stop light is checked straight afterwards to avoid
			// printing with a partial value.
			decimal priorYearRetainedEarnings = GetPriorYearRetainedEarnings(connection, firstAvailablePostingYear, beginYear);
			if (PrintingStopLight.IsRed)
			{
				return;
			}
			selectFields = "lgract.recnum,lgract.acttyp,lgract.lngnme,lgract.begbal,lgract.endbal,lgract.ntetxt,lgract.inactv";
			// Ordering by acttyp is required because the grouping loop below treats a change of
			// type as the end of a group. The converted rows are read from index 1 in select
			// order: recnum, acttyp, lngnme, begbal, endbal, ntetxt, inactv.
			query = "Select " + selectFields + " From lgract Order By lgract.acttyp,lgract.recnum";
			string[] row = new string[8];
			RowData rowData = connection.ReadData(query);
			List<string> fieldData = rowData.GetFieldData();
			if (fieldData.Count > 0)
			{
				int index = 0;
				while (index < fieldData.Count)
				{
					row = MBString.ConvertToStringArray(fieldData[index]);
					accountType = (int)MBString.Str_Num_Val(row[2]);
					// A type code outside 1 to 17 leaves typeName holding the previous group's
					// heading.
					switch (accountType)
					{
					case 1:
						typeName = "Cash Accounts";
						break;
					case 2:
						typeName = "Current Assets";
						break;
					case 3:
						typeName = "WIP Assets";
						break;
					case 4:
						typeName = "Other Assets";
						break;
					case 5:
						typeName = "Fixed Assets";
						break;
					case 6:
						typeName = "Accumulated Depreciation";
						break;
					case 7:
						typeName = "Current Liabilities";
						break;
					case 8:
						typeName = "Long Term Liabilities";
						break;
					case 9:
						typeName = "Equity";
						break;
					case 10:
						typeName = "Owner's Drawing";
						break;
					case 11:
						typeName = "Operating Income";
						break;
					case 12:
						typeName = "Other Income";
						break;
					case 13:
						typeName = "Direct Expense";
						break;
					case 14:
						typeName = "Equip/Shop Expense";
						break;
					case 15:
						typeName = "Overhead Expense";
						break;
					case 16:
						typeName = "Administrative Expense";
						break;
					case 17:
						typeName = "After Tax Inc/Expense";
						break;
					}
					typeValues[1] = typeName;
					nextAccountType = accountType;
					// The inner loop consumes consecutive rows that share this type. At the end of
					// each pass it pre-reads the next row's type, or sets -1 once the data is
					// exhausted, which ends both loops.
					while (accountType == nextAccountType)
					{
						accountNumber = MBString.Str_Num_Val(row[1]);
						// DoEvents keeps the UI responsive and lets a cancel set the stop light
						// that is checked next.
						Application.DoEvents();
						if (PrintingStopLight.IsRed)
						{
							return;
						}
						noteText = row[6];
						values[1] = row[1] + "   " + row[3];
						beginBalance = default(decimal);
						endBalance = default(decimal);
						// Types 11 and up are accumulated rather than read as period balances. The
						// ending balance is the beginning balance plus the activity from the begin
						// period to the end period, so a beginning balance of 100 plus 40 of
						// activity gives 140.
						if (accountType >= 11)
						{
							beginBalance = 0.0m;
							endBalance = 0.0m;
							beginBalance = AccumulateAccountBeginningBalance(connection, accountNumber, beginPeriod, beginYear);
							endBalance = beginBalance + AccumulateAccountEndingBalance(connection, accountNumber, beginPeriod, endPeriod, beginYear, endYear);
						}
						else
						{
							// For types below 11, the beginning balance is the balance at the
							// close of the preceding period. When the begin period is 1, that is
							// period 12 of the previous year, and when it is 4 of year Y, that is
							// period 3 of year Y.
							if (beginPeriod == 1)
							{
								// For the LgrDed[9] account, when the previous year is the
								// period-zero year, the stored begbal column is used instead of a
								// period balance.
								if (accountNumber == GlobalValues.LgrDed[9] && beginYear - 1 == ReportUtilities.GetPeriodZeroYear(connection))
								{
									beginBalance = MBString.Str_Num_Val(row[4]);
								}
								else
								{
									beginBalance = GetAccountPeriodBalance(connection, accountNumber, 12, beginYear - 1);
								}
							}
							else
							{
								beginBalance = GetAccountPeriodBalance(connection, accountNumber, beginPeriod - 1, beginYear);
							}
							endBalance = GetAccountPeriodBalance(connection, accountNumber, endPeriod, endYear);
							// The prior-year sum is added to both balances of this one account, so
							// it carries the accumulated results of earlier years.
							if (accountNumber == GlobalValues.LgrDed[9])
							{
								beginBalance += priorYearRetainedEarnings;
								endBalance += priorYearRetainedEarnings;
							}
						}
						bool inactive = MBString.Str_Num_Val(row[7]) == 1.0m;
						// An account prints if either balance is nonzero, or if RptCk1 is 0 and
						// the account is active. A nonzero RptCk1 therefore hides zero-balance
						// accounts, and an inactive zero-balance account never prints.
						if (Math.Abs(beginBalance) > 0.0m || Math.Abs(endBalance) > 0.0m || (GlobalValues.RptCk1 == 0 && !inactive))
						{
							// The heading is written only for the first printed account of a type,
							// so a type whose accounts are all suppressed gets no heading.
							if (typeValues[1] != lastTypeName)
							{
								ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", RptLns[1], typeValues, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], typeValues, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								lastTypeName = typeValues[1];
							}
							values[2] = MBString.Str_Fmt_Cur(endBalance);
							// The drill filter limits transactions to the stored period/year
							// selection range and to this account's record number.
							drillFilter = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum =  " + row[1].Trim();
							// These types print on the debit line and add to the debit total.
							// Every other code, including any code outside 1 to 17, falls to the
							// credit line.
							switch (accountType)
							{
							case 1:
							case 2:
							case 3:
							case 4:
							case 5:
							case 10:
							case 13:
							case 14:
							case 15:
							case 16:
							case 17:
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*endbal", RptLns[3], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, "lgract*endbal");
								// The GUID of the amount row just written is kept so the Excel
								// total formula can refer to this cell.
								debitGuids.Add(ReportUtilities.GetLastReportGUID());
								// The drill-down is attached to the detail rows found at the
								// bottom of reportText for the line that was just written.
								bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, reportText, ref bottomRowCount);
								ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomRows, mDrillDownController, ref bottomRowCount, "", "lgract*actnme", mDrillReportRPF, drillFilter, false);
								// Totals add the signed ending balance, so a negative debit-type
								// balance reduces the debit total.
								debitTotal += endBalance;
								break;
							default:
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*endbal", RptLns[4], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, "lgract*endbal");
								creditGuids.Add(ReportUtilities.GetLastReportGUID());
								bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, reportText, ref bottomRowCount);
								ReportUtilities.CodedReportMiracleWorker(RptLns[4], bottomRows, mDrillDownController, ref bottomRowCount, "", "lgract*actnme", mDrillReportRPF, drillFilter, false);
								creditTotal += endBalance;
								break;
							}
							// When RptCk2 is 1, a nonblank note prints under the account. It
							// overwrites values[1], which the next account resets.
							if (GlobalValues.RptCk2 == 1 && noteText != "")
							{
								values[1] = noteText;
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*ntetxt", RptLns[5], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
							}
						}
						index++;
						if (index < fieldData.Count)
						{
							row = MBString.ConvertToStringArray(fieldData[index]);
							nextAccountType = (int)MBString.Str_Num_Val(row[2]);
						}
						else
						{
							nextAccountType = -1;
						}
					}
					// The group footer is written after every type group, even one that printed no
					// accounts.
					ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
				}
			}
			ReportUtilities.Rpt_Wid_Orp(connection, "7,8", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
			// Balanced books give a net of zero, for example 5000.00 debit minus 5000.00 credit.
			values[1] = MBString.Str_Fmt_Cur(debitTotal - creditTotal);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
			string totalFormula = string.Empty;
			string debitFormula = string.Empty;
			string creditFormula = string.Empty;
			// Each stored GUID is wrapped in CHR167 and the wrapped GUIDs are joined with plus
			// signs. Debit GUIDs A and B and credit GUID C give lgract*endbal, then CHR164, then
			// (A+B)-(C).
			if (GlobalValues.IsExcelOutput)
			{
				string separator = string.Empty;
				foreach (string item in debitGuids)
				{
					debitFormula = debitFormula + separator + GlobalValues.CHR167 + item + GlobalValues.CHR167;
					separator = "+";
				}
				separator = string.Empty;
				foreach (string item2 in creditGuids)
				{
					creditFormula = creditFormula + separator + GlobalValues.CHR167 + item2 + GlobalValues.CHR167;
					separator = "+";
				}
				// If either side has no rows, totalFormula stays empty and the total prints as the
				// plain computed value.
				if (debitFormula.Length > 0 && creditFormula.Length > 0)
				{
					totalFormula = "lgract*endbal" + GlobalValues.CHR164 + "(" + debitFormula + ")-(" + creditFormula + ")";
				}
			}
			ReportUtilities.Rpt_Usg_Str(connection, "lgract*endbal", RptLns[8], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, "lgract*endbal", totalFormula);
			// Rpt_End_Rpt receives the accumulated reportText and completes the report.
			ReportUtilities.Rpt_End_Rpt(connection, ref reportText);
		}
		catch (CustomErrorException ex)
		{
			// Custom and no-records exceptions are logged and rethrown unchanged. Any other
			// exception is logged and rewrapped as a CustomErrorException that carries the method
			// name and the original message.
			Log.Exception(ex);
			throw ex;
		}
		catch (NoRecordsFoundException ex2)
		{
			Log.Exception(ex2);
			throw ex2;
		}
		catch (Exception e)
		{
			Log.Exception(e);
			throw new CustomErrorException("Error in Rpt02010031. " + e.Message);
		}
	}

	/// <summary>
	/// Forwards to the two-argument overload with no drill-down controller.
	/// </summary>
	public static void Rpt02010021(string[] RptLns)
	{
		Rpt02010021(RptLns, null);
	}

	/// <summary>
	/// Writes a two-column trial balance with beginning and ending balances. Debit and credit
	/// totals are kept separately for each column and printed as separate lines, with no net line.
	/// </summary>
	public static void Rpt02010021(string[] RptLns, DrillDown.Controller drillDownController)
	{
		try
		{
			using Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection();
			string[] values = new string[11];
			string[] typeValues = new string[2];
			string fieldList = string.Empty;
			string whereFields = string.Empty;
			string calcFields = string.Empty;
			int beginPeriod = 0;
			int endPeriod = 0;
			int beginYear = 0;
			int endYear = 0;
			string reportText = string.Empty;
			string header = string.Empty;
			string headerToken = string.Empty;
			int lineWidth = 0;
			string selectFields = string.Empty;
			int accountType = 0;
			string query = string.Empty;
			decimal endBalance = default(decimal);
			decimal creditEndTotal = default(decimal);
			string typeName = string.Empty;
			int nextAccountType = 0;
			string lastTypeName = string.Empty;
			decimal creditBeginTotal = default(decimal);
			string noteText = string.Empty;
			decimal accountNumber = default(decimal);
			decimal beginBalance = default(decimal);
			decimal debitBeginTotal = default(decimal);
			decimal debitEndTotal = default(decimal);
			string bottomRows = string.Empty;
			int bottomRowCount = 0;
			string drillFilter = string.Empty;
			mDrillDownController = drillDownController;
			mDrillReportRPF = "02040021.RPF";
			// Unlike Rpt02010031, the period check runs before the field screen check, so an
			// invalid period returns without calling Rpt_Chk_Scr.
			if (StandardReports.Rpt_Vfy_Prd(0) != 0)
			{
				return;
			}
			ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out beginPeriod, out beginYear);
			ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out endPeriod, out endYear);
			int currentFiscalYear = ReportUtilities.GetCurrentFiscalYear();
			int firstAvailablePostingYear = GetFirstAvailablePostingYear(connection);
			if (beginPeriod == 1 && endPeriod == 12 && beginYear == endYear && currentFiscalYear == beginYear)
			{
				GlobalValues.RepSel = "Year to Date";
			}
			if (beginPeriod == 0)
			{
				beginYear = currentFiscalYear;
				endYear = currentFiscalYear;
				if (endPeriod > 0)
				{
					beginPeriod = 1;
				}
				else
				{
					GlobalValues.RepSel = "Year to Date";
				}
				ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
				ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
			}
			fieldList = GlobalValues.AllFld;
			fieldList = fieldList + ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.begbal,lgract.endbal";
			calcFields = StandardReports.Rpt_Fld_Clc();
			whereFields = StandardReports.Rpt_Whr_Fld();
			fieldList += calcFields + whereFields;
			// The same stop-light handling as in Rpt02010031 applies: a result of -1 turns the
			// stop light red and returns before any output.
			if (StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
			{
				PrintingStopLight.IsRed = true;
				return;
			}
			reportText = GlobalValues.RptHdr;
			header = GlobalValues.RptHdr;
			while (header.Length > 0)
			{
				lineWidth = (int)(lineWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref header, "\t")));
				headerToken = MBString.Str_Nxt_Str(2, ref header, GlobalValues.CrtLnf);
			}
			decimal priorYearRetainedEarnings = GetPriorYearRetainedEarnings(connection, firstAvailablePostingYear, beginYear);
			if (PrintingStopLight.IsRed)
			{
				return;
			}
			selectFields = "lgract.recnum,lgract.acttyp,lgract.lngnme,lgract.begbal,lgract.endbal,lgract.ntetxt,lgract.inactv";
			query = "Select " + selectFields + " From lgract Order By lgract.acttyp,lgract.recnum";
			string[] row = new string[8];
			RowData rowData = connection.ReadData(query);
			List<string> fieldData = rowData.GetFieldData();
			if (fieldData.Count > 0)
			{
				int index = 0;
				while (index < fieldData.Count)
				{
					row = MBString.ConvertToStringArray(fieldData[index]);
					accountType = (int)MBString.Str_Num_Val(row[2]);
					switch (accountType)
					{
					case 1:
						typeName = "Cash Accounts";
						break;
					case 2:
						typeName = "Current Assets";
						break;
					case 3:
						typeName = "WIP Assets";
						break;
					case 4:
						typeName = "Other Assets";
						break;
					case 5:
						typeName = "Fixed Assets";
						break;
					case 6:
						typeName = "Accumulated Depreciation";
						break;
					case 7:
						typeName = "Current Liabilities";
						break;
					case 8:
						typeName = "Long Term Liabilities";
						break;
					case 9:
						typeName = "Equity";
						break;
					case 10:
						typeName = "Owner's Drawing";
						break;
					case 11:
						typeName = "Operating Income";
						break;
					case 12:
						typeName = "Other Income";
						break;
					case 13:
						typeName = "Direct Expense";
						break;
					case 14:
						typeName = "Equip/Shop Expense";
						break;
					case 15:
						typeName = "Overhead Expense";
						break;
					case 16:
						typeName = "Administrative Expense";
						break;
					case 17:
						typeName = "After Tax Inc/Expense";
						break;
					}
					typeValues[1] = typeName;
					nextAccountType = accountType;
					while (accountType == nextAccountType)
					{
						accountNumber = MBString.Str_Num_Val(row[1]);
						Application.DoEvents();
						noteText = row[6];
						if (PrintingStopLight.IsRed)
						{
							return;
						}
						values[1] = row[1] + "   " + row[3];
						beginBalance = default(decimal);
						endBalance = default(decimal);
						// The balance rules match Rpt02010031: types 11 and up are accumulated
						// over the range, and lower types come from period-end balances.
						if (accountType >= 11)
						{
							beginBalance = AccumulateAccountBeginningBalance(connection, accountNumber, beginPeriod, beginYear);
							endBalance = beginBalance + AccumulateAccountEndingBalance(connection, accountNumber, beginPeriod, endPeriod, beginYear, endYear);
						}
						else
						{
							if (beginPeriod == 1)
							{
								if (accountNumber == GlobalValues.LgrDed[9] && beginYear - 1 == ReportUtilities.GetPeriodZeroYear(connection))
								{
									beginBalance = MBString.Str_Num_Val(row[4]);
								}
								else
								{
									beginBalance = GetAccountPeriodBalance(connection, accountNumber, 12, beginYear - 1);
								}
							}
							else
							{
								beginBalance = GetAccountPeriodBalance(connection, accountNumber, beginPeriod - 1, beginYear);
							}
							endBalance = GetAccountPeriodBalance(connection, accountNumber, endPeriod, endYear);
							// Only the LgrDed[9] account receives the prior-year income and
							// expense sum, added to both columns.
							if (accountNumber == GlobalValues.LgrDed[9])
							{
								beginBalance += priorYearRetainedEarnings;
								endBalance += priorYearRetainedEarnings;
							}
						}
						bool inactive = MBString.Str_Num_Val(row[7]) == 1.0m;
						// The same suppression rule applies: a nonzero balance always prints, and
						// zero-balance accounts print only when RptCk1 is 0 and the account is
						// active.
						if (Math.Abs(beginBalance) > 0.0m || Math.Abs(endBalance) > 0.0m || (GlobalValues.RptCk1 == 0 && !inactive))
						{
							if (typeValues[1] != lastTypeName)
							{
								ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", RptLns[1], typeValues, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], typeValues, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								lastTypeName = typeValues[1];
							}
							// values[2] holds the beginning column and values[3] the ending
							// column. Both are formatted before the debit or credit line is
							// chosen.
							values[2] = MBString.Str_Fmt_Cur(beginBalance);
							values[3] = MBString.Str_Fmt_Cur(endBalance);
							drillFilter = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + row[1].Trim();
							// Unlike Rpt02010031, credit types are listed explicitly. A type
							// outside 1 to 17 still triggers a heading but prints no account line
							// and adds to neither total.
							switch (accountType)
							{
							case 1:
							case 2:
							case 3:
							case 4:
							case 5:
							case 10:
							case 13:
							case 14:
							case 15:
							case 16:
							case 17:
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*begdbt,lgract*enddbt", RptLns[3], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, reportText, ref bottomRowCount);
								ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomRows, mDrillDownController, ref bottomRowCount, "", "lgract*actnme", mDrillReportRPF, drillFilter, false);
								// The beginning and ending totals accumulate independently, so
								// each column can be balanced on its own.
								debitBeginTotal += beginBalance;
								debitEndTotal += endBalance;
								break;
							case 6:
							case 7:
							case 8:
							case 9:
							case 11:
							case 12:
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*begcrd,lgract*endcrd", RptLns[4], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
								bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, reportText, ref bottomRowCount);
								ReportUtilities.CodedReportMiracleWorker(RptLns[4], bottomRows, mDrillDownController, ref bottomRowCount, "", "lgract*actnme", mDrillReportRPF, drillFilter, false);
								creditBeginTotal += beginBalance;
								creditEndTotal += endBalance;
								break;
							}
							// When RptCk2 is 1, a nonblank note prints under the account,
							// overwriting values[1] until the next account resets it.
							if (GlobalValues.RptCk2 == 1 && noteText != "")
							{
								values[1] = noteText;
								ReportUtilities.Rpt_Usg_Str(connection, "lgract*ntetxt", RptLns[5], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
							}
						}
						index++;
						if (index < fieldData.Count)
						{
							row = MBString.ConvertToStringArray(fieldData[index]);
							nextAccountType = (int)MBString.Str_Num_Val(row[2]);
						}
						else
						{
							nextAccountType = -1;
						}
					}
					// The group footer is written after each type group, whether or not any of its
					// accounts printed.
					ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
				}
			}
			ReportUtilities.Rpt_Wid_Orp(connection, "7,8,9", RptLns, GlobalValues.RptHdr, ref reportText, ref lineWidth);
			values[1] = MBString.Str_Fmt_Cur(debitBeginTotal);
			values[2] = MBString.Str_Fmt_Cur(debitEndTotal);
			ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr);
			// The rptRGAmt row type marks these rows as amount rows, unlike the plain label row
			// written just before them.
			ReportUtilities.Rpt_Usg_Str(connection, "lgract*begdbt,lgract*enddbt", RptLns[8], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, PageObject.eRowType.rptRGAmt);
			values[1] = MBString.Str_Fmt_Cur(creditBeginTotal);
			values[2] = MBString.Str_Fmt_Cur(creditEndTotal);
			ReportUtilities.Rpt_Usg_Str(connection, "lgract*begcrd,lgract*endcrd", RptLns[9], values, ref reportText, ref lineWidth, ref GlobalValues.RptHdr, PageObject.eRowType.rptRGAmt);
			ReportUtilities.Rpt_End_Rpt(connection, ref reportText);
		}
		catch (CustomErrorException ex)
		{
			Log.Exception(ex);
			throw ex;
		}
		catch (NoRecordsFoundException ex2)
		{
			Log.Exception(ex2);
			throw ex2;
		}
		catch (Exception e)
		{
			Log.Exception(e);
			throw new CustomErrorException("Error in Rpt02010021. " + e.Message);
		}
	}

	/// <summary>
	/// Forwards to the two-argument overload with no drill-down controller.
	/// </summary>
	public static void Rpt02060021(string[] RptLns)
	{
		Rpt02060021(RptLns, null);
	}

	/// <summary>
	/// Sums income and expense accounts (types 11 and up) from firstAvailableYear through the year
	/// before postingYear1. Types 11 and 12 are added and types 13 and up are subtracted, so 900 of
	/// type-11 income and 300 of type-15 expense give 600. It returns zero at once if the stop
	/// light turns red.
	/// </summary>
	private static decimal GetPriorYearRetainedEarnings(Connection connection, int firstAvailableYear, int postingYear1)
	{
		decimal retainedEarnings = default(decimal);
		string fields = "lgract.recnum,lgract.acttyp";
		// The query is filtered to acttyp of 11 and up, so only accounts of those types enter the
		// sum.
		string query = "Select " + fields + " From lgract Where lgract.acttyp >= 11 Order By lgract.acttyp";
		string[] row = new string[3];
		RowData rowData = connection.ReadData(query);
		foreach (string item in rowData.GetFieldData())
		{
			row = MBString.ConvertToStringArray(item);
			int accountType = (int)MBString.Str_Num_Val(row[2]);
			decimal accountNumber = MBString.Str_Num_Val(row[1]);
			// DoEvents lets a cancel be noticed between accounts while this summing runs.
			Application.DoEvents();
			if (PrintingStopLight.IsRed)
			{
				return decimal.Zero;
			}
			if (accountType < 13)
			{
				retainedEarnings += AccumulatePriorYearAccountBeginningBalance(connection, accountNumber, firstAvailableYear, postingYear1 - 1);
			}
			else
			{
				retainedEarnings -= AccumulatePriorYearAccountBeginningBalance(connection, accountNumber, firstAvailableYear, postingYear1 - 1);
			}
		}
		return retainedEarnings;
	}
}
