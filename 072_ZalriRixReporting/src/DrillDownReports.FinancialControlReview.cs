/*
 * Builds report sections from general-ledger totals. Each RptNNN method follows the same path: it
 * finds the period range inside GlobalValues.RepWhr, totals several account groups with
 * CashFlow_Account_Range, and formats the totals into the 1-based SUsage row. It then writes that
 * row through Rpt_Usg_Str against a working copy of GlobalValues.RptHdr and adds one
 * CodedReportMiracleWorker drill-down per total before closing with Rpt_End_Rpt. The methods share
 * the static mDrillDownController and ReportObjects.PeriodYearSelection1/2, and a stop request
 * polled after each total makes a method return before any output is written. Rpt70000141 instead
 * walks tab- and carriage-return-delimited rows that SetUnderBilledJobsData must have stored
 * beforehand.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class DrillDownReports
	{
		/// <summary>
		/// Totals two ledger accounts picked by GlobalValues.LgrDed[1] and LgrDed[2] plus their
		/// sum, prints them as one row, and links each of the first two cells to the 70000017.Rpf
		/// detail for that account.
		/// </summary>
		public static void Rpt70000015(string[] RptLns, Controller drillDownController)
		{
			string Str_Usg;
			// Ctr starts at zero and is passed by ref through GetBottomDetailRows and every
			// drill-down call, so all of them share one running counter for this report.
			int Ctr = 0;
			//   ╙   Prints the Miscellaneous G/L Accounting section of the   ═
			//   ║   Financial Control Review Report                          ║
			//   ║                                                            ║
			//   ║   Ver 5.02.04                          #70000015           ║
			
			int dstCtr;
			int BeginPeriod = 0;
			int BeginYear = 0;
			int EndPeriod = 0;
			int EndYear = 0;
			decimal CashOut;
			decimal CashIn;
			// Index 0 is left unused; slots 1 to 3 are filled in the same order as the three field
			// names given to Rpt_Usg_Str.
			string[] SUsage = new string[1 + 3];
			string tGrpDs;
			string tDstStr;
			int dstTtlWth;

			decimal TotalAmt;

			mDrillDownController = drillDownController;

            // tGrpDs receives the section text that Rpt_Usg_Str builds; tDstStr is a throwaway
            // copy that the loop below consumes.
            tGrpDs = GlobalValues.RptHdr;
			tDstStr = GlobalValues.RptHdr;
			dstTtlWth = 0;
			// Each pass adds the number that Str_Nxt_Str pulls with selector 3 and a tab
			// delimiter, then drops the rest of that header line up to CrtLnf, until the copy is
			// empty; the sum goes to Rpt_Usg_Str as dstTtlWth.
			while(!(tDstStr.Length == 0))
			{
				dstTtlWth = (int)(dstTtlWth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tDstStr, "\t")));
				MBString.Str_Nxt_Str(2, ref tDstStr, GlobalValues.CrtLnf);
			}
			
			dstCtr = 0;
			// IndexOf plus 1 plus the 20 added on the next line equals the start index plus 21,
			// the length of "lgrtrn.actprd between", so the substring begins just after that
			// phrase; for example, a phrase at index 6 gives dstCtr 7 and a substring from 27.
			dstCtr = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
			var repWhrDate = GlobalValues.RepWhr.Substring(dstCtr + 20);
			var crWhrDate = repWhrDate;
			// The begin period is the text before the first AND. RepWhr must contain an AND after
			// the phrase, because IndexOf returns -1 otherwise and Substring throws.
			crWhrDate = crWhrDate.Substring(0, crWhrDate.ToUpper().IndexOf("AND"));
			ReportUtilities.GetPeriodAndYearFromCriteria(crWhrDate, out BeginPeriod, out BeginYear);
			ReportObjects.PeriodYearSelection1 = crWhrDate;
			var endAndIdx = repWhrDate.ToUpper().IndexOf("AND");
			// Adding 3 skips the three letters of AND, leaving the end period plus any further
			// clauses.
			var dateCrit1 = repWhrDate.Substring(endAndIdx + 3);
			if (dateCrit1.ToUpper().Contains("AND"))
			{
				// Any later clause of the criteria is cut off so that only the end period remains.
				dateCrit1 = dateCrit1.Substring(0, dateCrit1.ToUpper().IndexOf("AND"));
			}
			ReportUtilities.GetPeriodAndYearFromCriteria(dateCrit1, out EndPeriod, out EndYear);
			// Only the end text is trimmed; both selections are stored in ReportObjects and reused
			// verbatim in the drill-down criteria below.
			ReportObjects.PeriodYearSelection2 = dateCrit1.Trim();

			CashOut = CashFlow_Account_Range(GlobalValues.LgrDed[1], 0, 0, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			// Lets the UI process pending messages so that a stop request can set the stop light;
			// returning here skips Rpt_Usg_Str and Rpt_End_Rpt, so nothing is written for this
			// section.
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			CashIn = CashFlow_Account_Range(GlobalValues.LgrDed[2], 0, 0, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			SUsage[1] = MBString.Str_Fmt_Num(CashOut);
			SUsage[2] = MBString.Str_Fmt_Num(CashIn);
			// For example, CashOut 300 and CashIn 450 give 750 in the third cell.
			TotalAmt = CashOut + CashIn;
			SUsage[3] = MBString.Str_Fmt_Num(TotalAmt);

			ReportUtilities.Rpt_Usg_Str("lgract*acrttl,lgract*srvttl,lgract*ttlamt", RptLns[1], SUsage, ref tGrpDs, ref dstTtlWth, ref GlobalValues.RptHdr);

			// Str_Usg holds the detail rows taken from the section built above; the same rows are
			// passed to each drill-down call that follows.
			Str_Usg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tGrpDs, ref Ctr);
			// The drill-down criteria rebuild the period range from the stored selections and
			// limit it to the same LgrDed record that produced the total in that cell.
			var queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[1].ToString();
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*acrttl", "70000017.Rpf", queryCriteria, true);

			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[2].ToString();
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*srvttl", "70000017.Rpf", queryCriteria, true);
			ReportUtilities.Rpt_End_Rpt(ref tGrpDs);
		}
	
		/// <summary>
		/// Totals seven account-type groups, 11 through 17, and a net figure, prints them as one
		/// row, and links each group cell to 70000011.Rpf filtered by the matching acttyp.
		/// </summary>
		public static void Rpt70000016(string[] RptLns, Controller drillDownController)
		{
			//   ╙   Prints the Income Statement section of the Financial   ═
			//   ║   Control Review Report                                    ║
			//   ║                                                            ║
			//   ║   Ver 5.02.04                          #70000016           ║
			string Str_Usg;
			int Ctr = 0;

			int dstCtr;
			int BeginPeriod = 0;
			int BeginYear = 0;
			int EndPeriod = 0;
			int EndYear = 0;
			decimal OpInc;
			decimal OtherInc;
			decimal DirectExp;
			decimal EquipExp;
			decimal OHExp;
			decimal AdminExp;
			decimal TaxesExp;
			// Slots 1 to 8 follow the eight field names passed to Rpt_Usg_Str; slot 8 holds the
			// net.
			string[] SUsage = new string[1 + 8];
			string tGrpDs;
			string tDstStr;
			int dstTtlWth;

			mDrillDownController = drillDownController;

            tGrpDs = GlobalValues.RptHdr;
			tDstStr = GlobalValues.RptHdr;
			dstTtlWth = 0;
			while(!(tDstStr.Length == 0))
			{
				dstTtlWth = (int)(dstTtlWth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tDstStr, "\t")));
				MBString.Str_Nxt_Str(2, ref tDstStr, GlobalValues.CrtLnf);
			}
			
			dstCtr = 0;
			dstCtr = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
			var repWhrDate = GlobalValues.RepWhr.Substring(dstCtr + 20);
			var crWhrDate = repWhrDate;
			crWhrDate = crWhrDate.Substring(0, crWhrDate.ToUpper().IndexOf("AND"));
			ReportUtilities.GetPeriodAndYearFromCriteria(crWhrDate, out BeginPeriod, out BeginYear);
			ReportObjects.PeriodYearSelection1 = crWhrDate;
			var endAndIdx = repWhrDate.ToUpper().IndexOf("AND");
			var dateCrit1 = repWhrDate.Substring(endAndIdx + 3);
			if (dateCrit1.ToUpper().Contains("AND"))
			{
				dateCrit1 = dateCrit1.Substring(0, dateCrit1.ToUpper().IndexOf("AND"));
			}
			ReportUtilities.GetPeriodAndYearFromCriteria(dateCrit1, out EndPeriod, out EndYear);
			ReportObjects.PeriodYearSelection2 = dateCrit1.Trim();

			//Checks for selection criterion passed from FCR
			
			OpInc = CashFlow_Account_Range(0, 11, 11, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			OtherInc = CashFlow_Account_Range(0, 12, 12, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			DirectExp = CashFlow_Account_Range(0, 13, 13, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			EquipExp = CashFlow_Account_Range(0, 14, 14, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			OHExp = CashFlow_Account_Range(0, 15, 15, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			AdminExp = CashFlow_Account_Range(0, 16, 16, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			TaxesExp = CashFlow_Account_Range(0, 17, 17, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			SUsage[1] = MBString.Str_Fmt_Num(OpInc);
			SUsage[2] = MBString.Str_Fmt_Num(OtherInc);
			SUsage[3] = MBString.Str_Fmt_Num(DirectExp);
			SUsage[4] = MBString.Str_Fmt_Num(EquipExp);
			SUsage[5] = MBString.Str_Fmt_Num(OHExp);
			SUsage[6] = MBString.Str_Fmt_Num(AdminExp);
			SUsage[7] = MBString.Str_Fmt_Num(TaxesExp);
			// The net is both incomes minus all five expenses; for example, 1000 + 200 - 300 - 100
			// - 50 - 80 - 20 gives 650.
			SUsage[8] = MBString.Str_Fmt_Num(OpInc + OtherInc - DirectExp - EquipExp - OHExp - AdminExp - TaxesExp);

			ReportUtilities.Rpt_Usg_Str("lgract*incttl,lgract*othttl,lgract*dirttl,lgract*eqpttl,lgract*ovhttl,lgract*admttl,lgract*taxttl,lgract*ttlamt", RptLns[1], SUsage, ref tGrpDs, ref dstTtlWth, ref GlobalValues.RptHdr);
			//   ╙   The first report section, REPORT HEADER, is loaded in the    ═
			//   ║   previous statement, using the Rpt_Usg_Str() method.          ║
			//   ║   At this point tGrpDs is a string representing the report's   ║
			//   ║   Section Formatting Properties and its sections' Area         ║
			//   ║   Format Properties.                                           ║

			Str_Usg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tGrpDs, ref Ctr);
			Str_Usg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tGrpDs, ref Ctr);
			var queryCriteria = string.Empty;
			// Each drill-down differs only in its acttyp value and target field, so a new group
			// needs a total, a SUsage slot, a field name and a call here, all in the same order.
			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 11";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*incttl", "70000011.Rpf", queryCriteria, true);

			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 12";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*othttl", "70000011.Rpf", queryCriteria, true);

			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 13";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*dirttl", "70000011.Rpf", queryCriteria, true);

			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 14";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*eqpttl", "70000011.Rpf", queryCriteria, true);

			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 15";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*ovhttl", "70000011.Rpf", queryCriteria, true);

			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 16";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*admttl", "70000011.Rpf", queryCriteria, true);

			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 17";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*taxttl", "70000011.Rpf", queryCriteria, true);

			ReportUtilities.Rpt_End_Rpt(ref tGrpDs);

			//   ≡   ***** All Details End Here *****                            O
			//   ║                                                                ║
			//   ║                        *  (END OF REPORT) *                    ║
			//   ║                                                                ║
		}
	
		/// <summary>
		/// Totals account type 5 and the LgrDed[4] account, prints both with their difference, and
		/// links each to 70000017.Rpf.
		/// </summary>
		public static void Rpt70000013(string[] RptLns, Controller drillDownController)
		{
			//   ╙   Prints the Balance Sheet section of the Financial         ═
			//   ║   Control Review Report                                     ║
			//   ║                                                             ║
			//   ║   Ver 5.02.04                          #70000013            ║
			string Str_Usg;
			int Ctr = 0;

			int dstCtr;
			int BeginPeriod = 0;
			int BeginYear = 0;
			int EndPeriod = 0;
			int EndYear = 0;
			decimal BankBal;
			decimal OtherAssets;
			string[] SUsage = new string[1 + 3];
			string tGrpDs;
			string tDstStr;
			int dstTtlWth;

			decimal TotalAmt;

			mDrillDownController = drillDownController;

            tGrpDs = GlobalValues.RptHdr;
			tDstStr = GlobalValues.RptHdr;
			dstTtlWth = 0;
			while(!(tDstStr.Length == 0))
			{
				dstTtlWth = (int)(dstTtlWth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tDstStr, "\t")));
				MBString.Str_Nxt_Str(2, ref tDstStr, GlobalValues.CrtLnf);
			}
			
			dstCtr = 0;
			dstCtr = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
			var repWhrDate = GlobalValues.RepWhr.Substring(dstCtr + 20);
			var crWhrDate = repWhrDate;
			crWhrDate = crWhrDate.Substring(0, crWhrDate.ToUpper().IndexOf("AND"));
			ReportUtilities.GetPeriodAndYearFromCriteria(crWhrDate, out BeginPeriod, out BeginYear);
			ReportObjects.PeriodYearSelection1 = crWhrDate;
			var endAndIdx = repWhrDate.ToUpper().IndexOf("AND");
			var dateCrit1 = repWhrDate.Substring(endAndIdx + 3);
			if (dateCrit1.ToUpper().Contains("AND"))
			{
				dateCrit1 = dateCrit1.Substring(0, dateCrit1.ToUpper().IndexOf("AND"));
			}
			ReportUtilities.GetPeriodAndYearFromCriteria(dateCrit1, out EndPeriod, out EndYear);
			ReportObjects.PeriodYearSelection2 = dateCrit1.Trim();

			BankBal = CashFlow_Account_Range(0, 5, 5, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			OtherAssets = CashFlow_Account_Range(GlobalValues.LgrDed[4], 0, 0, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			SUsage[1] = MBString.Str_Fmt_Num(BankBal);
			SUsage[2] = MBString.Str_Fmt_Num(OtherAssets);
			// The third cell is the first total minus the second; for example, 500 and 120 give
			// 380.
			TotalAmt = BankBal - OtherAssets;
			SUsage[3] = MBString.Str_Fmt_Num(TotalAmt);

			ReportUtilities.Rpt_Usg_Str("lgract*assttl,lgract*eqpttl,lgract*ttlamt", RptLns[1], SUsage, ref tGrpDs, ref dstTtlWth, ref GlobalValues.RptHdr);

			Str_Usg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tGrpDs, ref Ctr);
			// The first cell drills down by account type 5, matching the type passed to
			// CashFlow_Account_Range above; the second drills down by the LgrDed[4] record number.
			var queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 5";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*assttl", "70000017.Rpf", queryCriteria, true);
			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[4].ToString();
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*eqpttl", "70000017.Rpf", queryCriteria, true);
			ReportUtilities.Rpt_End_Rpt(ref tGrpDs);
		}
	
		/// <summary>
		/// Totals account type 2, the LgrDed[1] and LgrDed[2] accounts together, LgrDed[3], and an
		/// account optionally named in RepWhr, then prints them with a remainder and links each
		/// cell to its detail.
		/// </summary>
		public static void Rpt70000014(string[] RptLns, Controller drillDownController)
		{
			//   ╙   Prints the Cash Flow section of the Financial Control      ═
			//   ║   Review Report                                              ║
			//   ║                                                              ║
			//   ║   Ver 5.02.04                          #70000014             ║
			string Str_Usg;
			int Ctr = 0;

			int dstCtr;
			int BeginPeriod = 0;
			int BeginYear = 0;
			int EndPeriod = 0;
			int EndYear = 0;
			string Str_Wrk;
			decimal BankBal;
			decimal OtherAssets;
			decimal Inventory;
			// PrepExp starts at zero so that it adds nothing to the remainder when RepWhr names no
			// extra account.
			decimal PrepExp = 0;
			string[] SUsage = new string[1 + 5];
			string tGrpDs;
			string tDstStr;
			int dstTtlWth;

			mDrillDownController = drillDownController;

			tGrpDs = GlobalValues.RptHdr;
			tDstStr = GlobalValues.RptHdr;
			dstTtlWth = 0;
			while(!(tDstStr.Length == 0))
			{
				dstTtlWth = (int)(dstTtlWth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tDstStr, "\t")));
				MBString.Str_Nxt_Str(2, ref tDstStr, GlobalValues.CrtLnf);
			}
			
			dstCtr = 0;
			// Str_Wrk is a separate copy of RepWhr that is cut at And boundaries to look for an
			// account chosen in the criteria.
			Str_Wrk = GlobalValues.RepWhr;
			dstCtr = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
			var repWhrDate = GlobalValues.RepWhr.Substring(dstCtr + 20);
			var crWhrDate = repWhrDate;
			crWhrDate = crWhrDate.Substring(0, crWhrDate.ToUpper().IndexOf("AND"));
			ReportUtilities.GetPeriodAndYearFromCriteria(crWhrDate, out BeginPeriod, out BeginYear);
			ReportObjects.PeriodYearSelection1 = crWhrDate;
			var endAndIdx = repWhrDate.ToUpper().IndexOf("AND");
			var dateCrit1 = repWhrDate.Substring(endAndIdx + 3);
			if (dateCrit1.ToUpper().Contains("AND"))
			{
				dateCrit1 = dateCrit1.Substring(0, dateCrit1.ToUpper().IndexOf("AND"));
			}
			ReportUtilities.GetPeriodAndYearFromCriteria(dateCrit1, out EndPeriod, out EndYear);
			ReportObjects.PeriodYearSelection2 = dateCrit1.Trim();
			string detailCriteria1 = string.Empty;
			// Str_Nxt_Str consumes the start of Str_Wrk up to the And delimiter, and only what
			// remains is searched for a record-number clause.
			MBString.Str_Nxt_Str(1, ref Str_Wrk, "And");
			if (Str_Wrk.IndexOf("lgract.recnum =") >= 0)
			{
				// Adding 15 skips the 13 characters of "lgract.recnum" plus the space and equals
				// sign; a match at index 40 starts the value at 55. Everything after that point is
				// kept.
				detailCriteria1 = Str_Wrk.Substring(Str_Wrk.IndexOf("lgract.recnum") + 15);
				PrepExp = CashFlow_SelectedAccount(detailCriteria1, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			}
			BankBal = CashFlow_Account_Range(0, 2, 2, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			OtherAssets = CashFlow_Account_Range(GlobalValues.LgrDed[1], 0, 0, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			// The second cell combines both LgrDed[1] and LgrDed[2], the same pair that
			// Rpt70000015 reports separately.
			OtherAssets += CashFlow_Account_Range(GlobalValues.LgrDed[2], 0, 0, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			Inventory = CashFlow_Account_Range(GlobalValues.LgrDed[3], 0, 0, BeginPeriod, EndPeriod, BeginYear, EndYear, false, RptLns);
			Application.DoEvents();
			if (PrintingUtilities.PrintingStopLight.IsRed)
			{
				return;
			}
			SUsage[1] = MBString.Str_Fmt_Num(BankBal);
			SUsage[2] = MBString.Str_Fmt_Num(OtherAssets);
			SUsage[3] = MBString.Str_Fmt_Num(Inventory);
			SUsage[4] = MBString.Str_Fmt_Num(PrepExp);
			// For example, 900 - 200 - 150 - 50 leaves 500 in the fifth cell.
			SUsage[5] = MBString.Str_Fmt_Num(BankBal - OtherAssets - Inventory - PrepExp);

			ReportUtilities.Rpt_Usg_Str("lgract*assttl,lgract*recttl,lgract*invttl,lgract*prettl,lgract*ttlamt", RptLns[1], SUsage, ref tGrpDs, ref dstTtlWth, ref GlobalValues.RptHdr);

			Str_Usg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tGrpDs, ref Ctr);
			var queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 2";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*assttl", "70000017.Rpf", queryCriteria, true);
			// The second cell drills into 70000015.Rpf using only the period range, with no
			// account filter.
			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2;
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*recttl", "70000015.Rpf", queryCriteria, true);
			queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[3].ToString();
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*invttl", "70000017.Rpf", queryCriteria, true);
			// The prepaid drill-down is added only when a record number was found above, because
			// otherwise there is no account to filter on.
			if (detailCriteria1.Length > 0)
			{
				queryCriteria = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + detailCriteria1;
				ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "", "lgract*prettl", "70000017.Rpf", queryCriteria, true);
			}
			ReportUtilities.Rpt_End_Rpt(ref tGrpDs);
		}

		/// <summary>
		/// This returns a displayable cash flow sub title based on the passed in account type
		/// </summary>
		/// <param name="accountType">Long value for account type</param>
		private static string GetCashFlowSubTitle(int accountType)
		{
			// Account types outside 1 to 17 fall through the switch and return this empty string.
			string parsedSubTitle = string.Empty;

			switch (accountType)
			{
				case 1:
					parsedSubTitle = "Cash Beginning of Period";
					break;
				case 2:
					parsedSubTitle = "Current Assets";
					break;
				case 3:
					parsedSubTitle = "WIP";
					break;
				case 4:
					parsedSubTitle = "Other Assets";
					break;
				case 5:
					parsedSubTitle = "Fixed Assets";
					break;
				case 6:
					parsedSubTitle = "Accumulated Depreciation";
					break;
				case 7:
					parsedSubTitle = "Current Liabilities";
					break;
				case 8:
					parsedSubTitle = "Long Term Liabilities";
					break;
				case 9:
					parsedSubTitle = "Equity";
					break;
				case 10:
					parsedSubTitle = "Owner's Drawing/Dividend";
					break;
				case 11:
					parsedSubTitle = "Operating Income";
					break;
				case 12:
					parsedSubTitle = "Other Income";
					break;
				case 13:
					parsedSubTitle = "Direct Expense";
					break;
				case 14:
					parsedSubTitle = "Equip/Shop Expense";
					break;
				case 15:
					parsedSubTitle = "Overhead Expense";
					break;
				case 16:
					parsedSubTitle = "Administrative Expense";
					break;
				case 17:
					parsedSubTitle = "After Tax Inc/Expense";
					break;
			}
			return parsedSubTitle;
		}

		/// <summary>
		/// Calls the full overload with no drill-down controller.
		/// </summary>
		public static void Rpt70000141(string[] RptLns)
		{
			Rpt70000141(RptLns, null);
		}
		
		/// <summary>
		/// Prints one row per stored under-billed job, then a total row, with each job number
		/// linking to 06010721.RPF for that record.
		/// </summary>
		public static void Rpt70000141(string[] RptLns, Controller drillDownController)
		{
			// Prints NumQry 06010721 - Mis. Accounting Under Billed Jobs in this
			// reporting engine because the C/S sends 2 setting rows instead of one.
			string Str_Usg;
			int Ctr = 0;
			int dstCtr;
			decimal TotalGrossBilled = 0;
			string whereClause;
			string Str_Wrk;
			string Str_Tmp;
			// Slots 1 to 3 take the job number, amount and third field of each row; index 0 is
			// unused.
			string[] SUsage = new string[4];
			string underBilledJobData;

			mDrillDownController = drillDownController;

			Str_Tmp = GlobalValues.RptHdr;
			string widthStr = GlobalValues.RptHdr;
			// In this method, dstCtr accumulates the header sum that the other methods keep in
			// dstTtlWth.
			dstCtr = 0;
			while(!(widthStr.Length == 0))
			{
				dstCtr = (int)(dstCtr + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref widthStr, "\t")));
				ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref widthStr, GlobalValues.CrtLnf);
			}
			// Reads the static text set by SetUnderBilledJobsData; if nothing was stored, the loop
			// is skipped and only the total rows print.
			underBilledJobData = GetUnderBilledJobData();
			while(!(underBilledJobData.Length == 0))
			{
				// Each row ends at a carriage return, and its fields are tab-separated in the
				// order job number, amount, third value.
				Str_Wrk = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref underBilledJobData, "\r");
				SUsage[1] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Str_Wrk, "\t");
				// Passing the job number through Str_Num_Val puts its numeric value into the
				// drill-down filter instead of the raw field text.
				whereClause = "actrec.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(SUsage[1]).ToString();
				SUsage[2] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Str_Wrk, "\t");
				// The total adds the second field of every row; for example, rows with amounts 250
				// and 100 give 350.
				TotalGrossBilled += ZalriRix.StringUtilities.MBString.Str_Num_Val(SUsage[2]);
				SUsage[3] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Str_Wrk, "\t");

				ReportUtilities.Rpt_Usg_Str("undbil*jobnum,undbil*undamt,undbil*prccnt", RptLns[1], SUsage, ref Str_Tmp, ref dstCtr, ref GlobalValues.RptHdr);
				Str_Usg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Str_Tmp, ref Ctr);
				ReportUtilities.CodedReportMiracleWorker(RptLns[1], Str_Usg, mDrillDownController, ref Ctr, "undbil*jobnum", "undbil*jobnum", "06010721.RPF", whereClause, false);
			}

			// Slot 1 is overwritten with the total; slots 2 and 3 still hold the last row's values
			// when the closing rows are written.
			SUsage[1] = MBString.Str_Fmt_Num(TotalGrossBilled); 
			// Both closing rows use RptLns[2] and RptLns[3], so RptLns must have at least four
			// entries.
			ReportUtilities.Rpt_Usg_Str("", RptLns[2], SUsage, ref Str_Tmp, ref dstCtr, ref GlobalValues.RptHdr);
			ReportUtilities.Rpt_Usg_Str("undbil*undamt", RptLns[3], SUsage, ref Str_Tmp, ref dstCtr, ref GlobalValues.RptHdr);

			ReportUtilities.Rpt_End_Rpt(ref Str_Tmp);
		}

		private static string GetUnderBilledJobData()
		{
			return _underBilledJobs;
		}

		/// <summary>
		/// Must be called before Rpt70000141, which reads this stored text through
		/// GetUnderBilledJobData.
		/// </summary>
		public static void SetUnderBilledJobsData(string underBilledJobData)
		{
			_underBilledJobs = underBilledJobData;
		}

	}
}
