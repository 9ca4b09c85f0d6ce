/*
 * Builds report sections that support drill-down. It has three budget-change sub-reports, each
 * totalling a cost code's budget and its change-order amounts into one budget/change/total line.
 * It also has cash-flow helpers that total ledger account balances over a period range. The budget
 * methods take their filters from the text of GlobalValues.RepWhr and run queries through the
 * CBFunctions open/next/close cycle, checking PrintingStopLight between rows. They then lay out
 * the line with Rpt_Usg_Str and attach drill-down targets with CodedReportMiracleWorker. Each
 * budget method stores its controller argument in the shared mDrillDownController field; the
 * cash-flow helpers read that field but never set it, so they link rows through whichever
 * controller was stored last.
 */
using System;
using System.Resources;
using System.Drawing;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using System.Windows.Forms;
using Color = System.Drawing.Color;

namespace ZalriRix.Reporting
{
	public partial class DrillDownReports
	{

		/// <summary>
		/// Sums bdglin.ttlbdg for one cost code and sbcgln.bdgprc for status-1 change orders on
		/// that cost code, then prints one line with the budget, the change and their sum. Each of
		/// the two figures is linked to its own detail report. If PrintingStopLight turns red
		/// during either query, the method closes that query and returns before anything is laid
		/// out.
		/// </summary>
		public static void Budget_Changes_Current_Cost_Summary_Sub_Report(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
		{
			// Slot 0 is never filled; the report columns use indexes 1 to 3.
			string[] asLineParts = new string[4];
			string strRow = string.Empty;
			int intLinkRow = 0;
			string strRepWhr = string.Empty;
			int cstcdeIndex = 0;
			string strPhaseWhere = string.Empty;
			int phsIndex = 0;
			string strPhzBtm = string.Empty;
			decimal dblCstcde = System.Convert.ToDecimal(0);
			string strQry = string.Empty;
			string strDbFm = string.Empty;
			int hndlDBF = 0;
			int recCnt = 0;
			int fCnt = 0;
			decimal dblTmpTot = 0;
			decimal dblTmpTotChng = 0;
			string strDtlTxt = string.Empty;
			string strWkDtlTxt = string.Empty;
			int lngHdrHgt = 0;

			// Stored in the shared static field so that CodedReportMiracleWorker calls here and in
			// the cash-flow helpers use this controller.
			mDrillDownController = drillDownController;

			strDtlTxt = GlobalValues.RptHdr;
			strWkDtlTxt = GlobalValues.RptHdr;
			//Get the total header height
			while (strWkDtlTxt.Length > 0)
			{
				// The loop ends only because Str_Nxt_Str takes strWkDtlTxt by ref and shortens it
				// on each pass; the accumulated height is later handed to Rpt_Usg_Str.
				lngHdrHgt = (int) (lngHdrHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref strWkDtlTxt, "\t")));
				ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref strWkDtlTxt, GlobalValues.CrtLnf);
			}

			// IndexOf is 0-based and the +1 makes the result 1-based, so a missing key gives 0.
			// "bdglin.cstcde =" is 15 characters, so Substring(index + 14) starts just after the
			// '='. For example, "bdglin.cstcde = 120" gives index 1, and Substring(15) is " 120",
			// which Str_Num_Val reads. If the key is missing, parsing starts at character 14 of
			// whatever text is there.
			cstcdeIndex = GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1;
			dblCstcde = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(cstcdeIndex + 14));

			// When found, the filter copied into strPhaseWhere is everything from "bdglin.recnum"
			// to the end of RepWhr, so any clauses after it are carried along as well.
			phsIndex = GlobalValues.RepWhr.IndexOf("bdglin.recnum") + 1;
			if (phsIndex > 0)
			{
				strPhaseWhere = GlobalValues.RepWhr.Substring(phsIndex - 1);
			}

			strDbFm = "bdglin.ttlbdg";

			// The cost code is concatenated as a number, so the filter carries no quotes; the
			// budget side uses only the ttlbdg column.
			strQry = "Select " + strDbFm + " From bdglin Where cstcde = " + dblCstcde;
			if (strPhaseWhere.Length > 0)
			{
				strQry = strQry + " And " + strPhaseWhere;
				// The change-order query has no bdglin table, so the same record filter is
				// retargeted at prmchg.jobnum and kept separately for that query and its
				// drill-down.
				strPhzBtm = strPhaseWhere.Replace("bdglin.recnum", "prmchg.jobnum");
			}

			string[] pasFlds = new string[2];
			string[] pasCde = new string[2];
			int[] paiHndl = new int[2];
			// Field values arrive in pasFlds by position starting at 1, so pasFlds[1] is ttlbdg. A
			// zero return means no row, and in that case the loop body is skipped and the budget
			// total stays 0.
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strQry, pasFlds, ref strDbFm, ref hndlDBF, ref paiHndl, ref pasCde, ref fCnt);
			while (recCnt != 0)
			{
				// Pumps the message loop so a stop request can reach PrintingStopLight while rows
				// are read.
				Application.DoEvents();

				if (PrintingStopLight.IsRed)
				{
					// The query is closed before leaving so the handle in hndlDBF is not left
					// open; the sub-report then produces no line at all.
					recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);
					return;
				}

				dblTmpTot = dblTmpTot + ZalriRix.StringUtilities.MBString.Str_Num_Val(pasFlds[1]);

				recCnt = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, pasFlds, strDbFm, hndlDBF, paiHndl, pasCde);
			}
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);


			strDbFm = "sbcgln.bdgprc" ;
			// Only change orders with prmchg.status = 1 count toward the change amount; the
			// drill-down filter below repeats this condition so the detail matches the total.
			strQry = "Select " + strDbFm + " from sbcgln,prmchg," + "sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum" + " Where sbcgln.cstcde = " + dblCstcde + " And prmchg.status = 1";

			if (strPhzBtm.Length > 0)
			{
				strQry = strQry + " And " + strPhzBtm;
			}

			// The arrays are created again before the query is reopened, so no values from the
			// first query carry over into this read.
			pasFlds = new string[2];
			pasCde = new string[3];
			paiHndl = new int[3];
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strQry, pasFlds, ref strDbFm, ref hndlDBF, ref paiHndl, ref pasCde, ref fCnt);
			while (recCnt != 0)
			{
				Application.DoEvents();

				if (PrintingStopLight.IsRed)
				{
					recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);
					return;
				}

				dblTmpTotChng = dblTmpTotChng + ZalriRix.StringUtilities.MBString.Str_Num_Val(pasFlds[1]);
				recCnt = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, pasFlds, strDbFm, hndlDBF, paiHndl, pasCde);
			}
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);

			// Budget, change and total go in columns 1 to 3; for example, a budget of 1000 and a
			// change of 250 print 1000, 250 and 1250.
			asLineParts[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot);
			asLineParts[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTotChng);
			asLineParts[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot + dblTmpTotChng);

			// The field keys name the three columns in order and must stay aligned with
			// asLineParts[1..3]. The new line is appended to strDtlTxt, and the running height is
			// updated through its ref parameter.
			ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], asLineParts, ref strDtlTxt, ref lngHdrHgt, ref GlobalValues.RptHdr);

			// Picks out the rows just appended and sets intLinkRow; both are needed by the
			// CodedReportMiracleWorker calls that follow, which share the same intLinkRow.
			strRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strDtlTxt, ref intLinkRow);

			// Rebuilt with a qualified column name so the budget drill-down into 06010921.RPF
			// selects the same rows that were summed above.
			strRepWhr = "bdglin.cstcde = " + dblCstcde;
			if (strPhaseWhere.Length > 0)
			{
				strRepWhr = strRepWhr + " And " + strPhaseWhere;
			}
			ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strRow, mDrillDownController, ref intLinkRow, "", "bdgchg*budget", "06010921.RPF", strRepWhr, true);

			// Mirrors the change-order query filter, including the status and the retargeted
			// record filter, for the drill-down into 06040521.RPF.
			strRepWhr = "sbcgln.cstcde = " + dblCstcde + " And prmchg.status = 1";
			if (strPhzBtm.Length > 0)
			{
				strRepWhr = strRepWhr + " And " + strPhzBtm;
			}
			ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strRow, mDrillDownController, ref intLinkRow, "", "bdgchg*change", "06040521.RPF", strRepWhr, true);

			ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref strDtlTxt);
		}
		/// <summary>
		/// Totals one cost type's budget for a single job record and cost code, and gets the
		/// matching change-order amount from Read_Change_Order_Amount_For_CostCode_CostType. It
		/// prints one budget/change/total line. The job number, cost code, cost type and optional
		/// phase filter are all parsed out of GlobalValues.RepWhr. If PrintingStopLight turns red
		/// while budget rows are read, it closes the query and returns before anything is laid out.
		/// </summary>
		public static void Budget_Changes_For_CostType_Sub_Report(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
		{
			string[] asLineParts = new string[4];
			string strRow = string.Empty;
			int intLinkRow = 0;
			string strRepWhr = string.Empty;
			int recnumIndex = 0;
			decimal dblJobNum = System.Convert.ToDecimal(0);
			int cstcdeIndex = 0;
			decimal dblCstcde = System.Convert.ToDecimal(0);
			string strPhaseWhere = string.Empty;
			int phsIndex = 0;
			string strCostCodeField = string.Empty;
			string strQry = string.Empty;
			int hndlDBF = 0;
			int recCnt = 0;
			int fCnt = 0;
			int i = 0;
			string strCstType = string.Empty;
			int cstTypeIndex = 0;
			decimal dblTmpTot = 0;
			decimal dblTmpTotChng = 0;
			string strDtlTxt = string.Empty;
			string strWkDtlTxt = string.Empty;
			int lngHdrHgt = 0;

			mDrillDownController = drillDownController;


			strDtlTxt = GlobalValues.RptHdr;
			strWkDtlTxt = GlobalValues.RptHdr;
			//Get the total header height
			while (strWkDtlTxt.Length > 0)
			{
				lngHdrHgt = (int) (lngHdrHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref strWkDtlTxt, "\t")));
				ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref strWkDtlTxt, GlobalValues.CrtLnf);
			}

			// Like the cost-code key, "bdglin.recnum =" and "sbcgln.csttyp =" are 15 characters
			// each, so index + 14 lands just past each '='.
			recnumIndex = GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1;
			dblJobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(recnumIndex + 14));

			cstcdeIndex = GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1;
			dblCstcde = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(cstcdeIndex + 14));

			cstTypeIndex = GlobalValues.RepWhr.IndexOf("sbcgln.csttyp =") + 1;
			decimal tmpStr2 = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(cstTypeIndex + 14));
            // The cost type is kept as text but later used with int.Parse both as a column index
            // into pasFlds and inside filter strings, so it must parse to a whole number.
            strCstType = tmpStr2.ToString();

			phsIndex = GlobalValues.RepWhr.IndexOf("bdglin.phsnum") + 1;
			if (phsIndex > 0)
			{
				// Everything from "bdglin.phsnum" to the end of RepWhr becomes the phase filter.
				strPhaseWhere = GlobalValues.RepWhr.Substring(phsIndex - 1);
			}

			// The order of these nine columns sets the cost-type mapping: pasFlds[1] is matbdg
			// through pasFlds[5] othbdg, and pasFlds[6..9] are the usrcs columns.
			strCostCodeField = "bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9";
			strQry = "Select " + strCostCodeField + " From bdglin Where recnum = " + dblJobNum + " And cstcde = " + dblCstcde;

			if (strPhaseWhere.Length > 0)
			{
				strQry = strQry + " And " + strPhaseWhere;
				// The replacement happens after the filter is appended to the budget query, so
				// every later use (the change-order read and its drill-down) sees prmchg.phsnum.
				strPhaseWhere = strPhaseWhere.Replace("bdglin.phsnum", "prmchg.phsnum");
			}


			// Sized 10 so indexes 1 to 9 can hold the nine selected columns.
			string[] pasFlds = new string[10];
			string[] pasCde = new string[2];
			int[] paiHndl = new int[2];
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strQry, pasFlds, ref strCostCodeField, ref hndlDBF, ref paiHndl, ref pasCde, ref fCnt);
			while (recCnt != 0)
			{
				Application.DoEvents();

				if (PrintingStopLight.IsRed)
				{
					recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);
					return;
				}

				// The cost type selects the budget column directly; for example, cost type 2 reads
				// pasFlds[2], which is labbdg.
				dblTmpTot = dblTmpTot + ZalriRix.StringUtilities.MBString.Str_Num_Val(pasFlds[int.Parse(strCstType)]);

				// Cost type 5 also absorbs the four usrcs columns. For example, with othbdg 100
				// and usrcs6..9 of 10, 20, 0 and 5, one row adds 135.
				if ((double) System.Convert.ToDouble(strCstType) == 5.0)
				{
					for (i = 6; i <= 9; i++)
					{
						dblTmpTot = dblTmpTot + ZalriRix.StringUtilities.MBString.Str_Num_Val(pasFlds[i]);
					}
				}

				recCnt = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, pasFlds, strCostCodeField, hndlDBF, paiHndl, pasCde);
			}
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);

			// The change total is returned through the ref argument, and the prmchg-based phase
			// filter is passed along with it.
			Read_Change_Order_Amount_For_CostCode_CostType(dblJobNum, dblCstcde, int.Parse(strCstType), ref dblTmpTotChng, strPhaseWhere);

			asLineParts[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot);
			asLineParts[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTotChng);
			asLineParts[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot + dblTmpTotChng);

			ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], asLineParts, ref strDtlTxt, ref lngHdrHgt, ref GlobalValues.RptHdr);

			strRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strDtlTxt, ref intLinkRow);

			//Master Drill down targets the prime key of the budget table--recnum is the prime key do to the fact that
			//visible cost codes are actually different phases.  The cost code amounts are aggregated.
			ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strRow, mDrillDownController, ref intLinkRow, "budget.recnum", "bdgchg*budget", "", "", true, dblJobNum.ToString());

			// Change drill-down filter: same job, cost code and cost type, status 1 only, plus the
			// phase filter when one was found.
			strRepWhr = "prmchg.jobnum = " + dblJobNum + " And sbcgln.cstcde = " + dblCstcde + " And prmchg.status = 1" + " And sbcgln.csttyp = " + strCstType;
			if (strPhaseWhere.Length > 0)
			{
				strRepWhr = strRepWhr + " And " + strPhaseWhere;
			}
			// Unlike the budget link above, which targets the budget record key with dblJobNum,
			// this link opens 06040521.RPF with the filter string.
			ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strRow, mDrillDownController, ref intLinkRow, "", "bdgchg*change", "06040521.RPF", strRepWhr, true);

			ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref strDtlTxt);
		}
		/// <summary>
		/// Works like the cost-type sub-report, but with no phase filter and without adding the
		/// usrcs columns for cost type 5. It decides which change orders count from whether RepWhr
		/// asks for status 1. If PrintingStopLight turns red while budget rows are read, it closes
		/// the query and returns before anything is laid out.
		/// </summary>
		public static void Budget_Changes_For_All_CostType_Sub_Report(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
		{
			string[] asLineParts = new string[4];
			string strRow = string.Empty;
			int intLinkRow = 0;
			string strPhaseWhere = string.Empty;
			int recnumIndex = 0;
			decimal dblJobNum = System.Convert.ToDecimal(0);
			int cstcdeIndex = 0;
			decimal dblCstcde = System.Convert.ToDecimal(0);
			string strCostCodeField = string.Empty;
			string strQry = string.Empty;
			int hndlDBF = 0;
			int recCnt = 0;
			int fCnt = 0;
			string strCstType = string.Empty;
			int cstTypeIndex = 0;
			decimal dblTmpTot = 0;
			decimal dblTmpTotChng = 0;
			string strDtlTxt = string.Empty;
			string strWkDtlTxt = string.Empty;
			int lngHdrHgt = 0;

			mDrillDownController = drillDownController;

			strDtlTxt = GlobalValues.RptHdr;
			strWkDtlTxt = GlobalValues.RptHdr;
			//Get the total header height
			while (strWkDtlTxt.Length > 0)
			{
				lngHdrHgt = (int) (lngHdrHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref strWkDtlTxt, "\t")));
				ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref strWkDtlTxt, GlobalValues.CrtLnf);
			}

			recnumIndex = GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1;
			dblJobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(recnumIndex + 14));

			cstcdeIndex = GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1;
			dblCstcde = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(cstcdeIndex + 14));

			cstTypeIndex = GlobalValues.RepWhr.IndexOf("sbcgln.csttyp =") + 1;
			decimal str1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(cstTypeIndex + 14));
			strCstType = str1.ToString();

			strCostCodeField = "bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9";
			strQry = "Select " + strCostCodeField + " From bdglin Where recnum = " + dblJobNum + " And cstcde = " + dblCstcde;


			string[] pasFlds = new string[10];
			string[] pasCde = new string[2];
			int[] paiHndl = new int[2];
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strQry, pasFlds, ref strCostCodeField, ref hndlDBF, ref paiHndl, ref pasCde, ref fCnt);
			while (recCnt != 0)
			{
				Application.DoEvents();


				if (PrintingStopLight.IsRed)
				{
					recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);
					return;
				}

				// Only the single column picked by the cost type is summed here, so for cost type
				// 5 only othbdg counts.
				dblTmpTot = dblTmpTot + ZalriRix.StringUtilities.MBString.Str_Num_Val(pasFlds[int.Parse(strCstType)]);

				recCnt = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, pasFlds, strCostCodeField, hndlDBF, paiHndl, pasCde);
			}
			recCnt = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hndlDBF, pasCde);

			bool bCostStatusIsPending583HSNS_N108038 = false;
			// The lowercase comparison needs the exact spacing "prmchg.status = 1". If it is
			// absent, the change total and its drill-down both fall back to every status below 5.
			if (GlobalValues.RepWhr.ToLower().Contains("prmchg.status = 1"))
			{
				bCostStatusIsPending583HSNS_N108038 = true;
			}
			// The change total comes back as the return value and uses the same status choice that
			// the drill-down filter below is built with.
			dblTmpTotChng = Read_Change_Order_Amount_For_CostCode_CostType_StatusPassed(dblJobNum, dblCstcde, int.Parse(strCstType), bCostStatusIsPending583HSNS_N108038);

			asLineParts[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot);
			asLineParts[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTotChng);
			asLineParts[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot + dblTmpTotChng);

            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], asLineParts, ref strDtlTxt, ref lngHdrHgt, ref GlobalValues.RptHdr);

            strRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strDtlTxt, ref intLinkRow);

			//Master Drill down targets the prime key of the budget table--recnum is the prime key do to the fact that
			//visible cost codes are actually different phases.  The cost code amounts are aggregated.
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strRow, mDrillDownController, ref intLinkRow, "budget.recnum", "bdgchg*budget", "", "", true, dblJobNum.ToString());

			// This variable carries the full change drill-down filter here, not a phase clause.
			strPhaseWhere = "prmchg.jobnum = " + dblJobNum + " And sbcgln.cstcde = " + dblCstcde + " And sbcgln.csttyp = " + strCstType;
			if (bCostStatusIsPending583HSNS_N108038)
			{
				strPhaseWhere = strPhaseWhere + " And prmchg.status = 1";
			}
			else
			{
				strPhaseWhere = strPhaseWhere + " And prmchg.status < 5";
			}
			ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strRow, mDrillDownController, ref intLinkRow, "", "bdgchg*change", "06040521.RPF", strPhaseWhere, true);

			ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref strDtlTxt);
		}

		/// <summary>
		/// Reports the balance change of one chosen ledger account over a period range and returns
		/// it. Nothing is read, printed or added when strPick does not evaluate above 0, and the
		/// result is then 0. With blnPrintDetail set, each account row and a total are appended to
		/// strDtlTxt, and each row links by lgract.recnum through mDrillDownController.
		/// </summary>
		private static decimal CashFlow_SelectedAccount(string strPick, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt, string RptHdr)
		{
			string strFldSrt = "recnum,lngnme";
			string strSQLStr = string.Empty;
			int fileNbr = 0;
			int nbrFlds = 0;
			int isQryOpen = 0;
			decimal dblCashFlow = System.Convert.ToDecimal(0);  //cash flow totals
			decimal dblBalance = System.Convert.ToDecimal(0);  //amount which represents the amount on an individual report line
			decimal dblEndBalance = System.Convert.ToDecimal(0);  //balance for ending account
			decimal dblBeginBalance = System.Convert.ToDecimal(0);  //balance for beginning account
			string[] strDtlArr = new string[5];
			string strWrkLin = string.Empty;
			int intLinkRow = 0;

			// The return value of this call is not kept.
			ZalriRix.DB.CBFunctions.Dbs_Fld_Cnt(ZalriRix.DB.DataFunctions.GetDataPath(), "LgrAct");

			decimal tempVar = ZalriRix.StringUtilities.MBString.Str_Num_Val(strPick);
			if (tempVar > 0)
			{
				//a specific account was selected
				strSQLStr = "Select " + strFldSrt + "  From LgrAct";
				string strWhereStr = " Where ";
				// Str_Sql_Adl is what adds the lgract.recnum condition built from strPick to the
				// query text, using the " Where " joiner passed by ref.
				ZalriRix.StringUtilities.MBString.Str_Sql_Adl(0, ref strSQLStr, "lgract.recnum", ref strWhereStr, ref strPick, System.Convert.ToDecimal(0), System.Convert.ToDecimal(0));

				string[] pasCde = new string[3];
				int[] paiHndl = new int[2];
				string[] pasFlds = new string[2];
				// In this method the row values come back in pasCde (pasCde[1] is recnum,
				// pasCde[2] is lngnme), and pasFlds takes the slot that the budget methods fill
				// with pasCde.
				isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strSQLStr, pasCde, ref strFldSrt, ref fileNbr, ref paiHndl, ref pasFlds, ref nbrFlds);

				while (isQryOpen != 0)
				{

					dblBalance = 0;
					dblEndBalance = 0;
					dblBeginBalance = 0;
					strDtlArr = new string[5];

					// The ending balance is the account balance at highPeriod of postingYear2.
					dblEndBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(pasCde[1]), highPeriod, postingYear2);
					// The beginning balance is the balance just before lowPeriod. For lowPeriod 1
					// it is period 12 of the previous posting year; for lowPeriod 4 it is period 3
					// of postingYear1.
					if (lowPeriod == 1)
					{
						dblBeginBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(pasCde[1]), 12, postingYear1 - 1);
					}
					else
					{
						dblBeginBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(pasCde[1]), lowPeriod - 1, postingYear1);
					}
					// The row amount is the change over the range; for example, an end of 5000 and
					// a beginning of 3200 give 1800, which is added to the cash flow.
					dblBalance = (dblEndBalance - dblBeginBalance);
					dblCashFlow = dblCashFlow + dblBalance;

					if (blnPrintDetail)
					{
						strDtlArr[1] = pasCde[1] + "  " + pasCde[2];
						strDtlArr[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblEndBalance);
						strDtlArr[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblBeginBalance);
						strDtlArr[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblBalance);

						// RptHdr is a value parameter, so any update Rpt_Usg_Str makes through its
						// ref argument stays inside this call.
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*endbal,lgract*begbal,lgract*actamt", RptLns[1], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);

						strWrkLin = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strDtlTxt, ref intLinkRow);

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strWrkLin, mDrillDownController, ref intLinkRow, "lgract.recnum", "lgract*actnme", "", "", false);
					}

					isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, pasCde, strFldSrt, fileNbr, paiHndl, pasFlds);
				}

				isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref fileNbr, pasFlds);

				if (blnPrintDetail)
				{
					// Slot 1 is overwritten with the total; RptLns[2] is printed with no field
					// keys, and RptLns[3] then prints the total.
					strDtlArr[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblCashFlow);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[2], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actamt", RptLns[3], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
				}
			}

			return dblCashFlow;
		}
		private static decimal CashFlow_SelectedAccount(string strPick, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt)
		{
			// Passes an empty report header and keeps the caller's text and height.
			return CashFlow_SelectedAccount(strPick, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
		}
		private static decimal CashFlow_SelectedAccount(string strPick, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt)
		{
			// The height starts at 0 and is not returned to the caller.
			int lngTxtHgt = 0;
			return CashFlow_SelectedAccount(strPick, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
		}
		private static decimal CashFlow_SelectedAccount(string strPick, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns)
		{
			// Starts from empty text, so any detail lines built during the call are not returned;
			// only the numeric total is.
			string strDtlTxt = "";
			int lngTxtHgt = 0;
			return CashFlow_SelectedAccount(strPick, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
		}

		/// <summary>
		/// Adds up, for every ledger account with acttyp 1, the balance just before lowPeriod, and
		/// returns that sum. With blnPrintDetail set, each account is listed with that balance and
		/// a drill-down link, followed by a total line.
		/// </summary>
		private static decimal CashFlow_CashAccount_Range(int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt, string RptHdr)
		{
			string strFldSrt = "recnum,lngnme";
			int fileNbr = 0;
			int nbrFlds = 0;

			decimal dblTmpTot = System.Convert.ToDecimal(0);  //cash flow totals by account
			decimal dblBeginBalance = System.Convert.ToDecimal(0);  //balance for beginning account

			string[] strDtlArr = new string[3];
			string strWrkLin = string.Empty;
			int intLinkRow = 0;

			string strSQLStr = "Select " + strFldSrt + " From LgrAct Where lgract.acttyp = 1";

			string[] pasCde = new string[3];
			int[] paiHndl = new int[2];
			string[] pasFlds = new string[2];

			int isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strSQLStr, pasCde, ref strFldSrt, ref fileNbr, ref paiHndl, ref pasFlds, ref nbrFlds);

			while (isQryOpen != 0)
			{
				// Same previous-period rule as in CashFlow_SelectedAccount: lowPeriod 1 reads
				// period 12 of postingYear1 - 1.
				if (lowPeriod == 1)
				{
					dblBeginBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(pasCde[1]), 12, postingYear1 - 1);
				}
				else
				{
					dblBeginBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(pasCde[1]), lowPeriod - 1, postingYear1);
				}


				dblTmpTot = dblTmpTot + dblBeginBalance;


				if (blnPrintDetail)
				{
					strDtlArr[1] = pasCde[1] + "  " + pasCde[2];
					strDtlArr[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblBeginBalance);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*actamt", RptLns[1], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
					strWrkLin = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strDtlTxt, ref intLinkRow);
					ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strWrkLin, mDrillDownController, ref intLinkRow, "lgract.recnum", "lgract*actnme", "", "", false);

				}

				isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, pasCde, strFldSrt, fileNbr, paiHndl, pasFlds);
			}

			isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref fileNbr, pasFlds);

			if (blnPrintDetail)
			{
				// The total goes in slot 1 for RptLns[3], after RptLns[2] is printed with no field
				// keys.
				strDtlArr[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[2], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actamt", RptLns[3], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);

			}

			return dblTmpTot;
		}
		private static decimal CashFlow_CashAccount_Range(int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt)
		{
			return CashFlow_CashAccount_Range(lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
		}
		private static decimal CashFlow_CashAccount_Range(int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt)
		{
			int lngTxtHgt = 0;
			return CashFlow_CashAccount_Range(lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
		}
		private static decimal CashFlow_CashAccount_Range(int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns)
		{
			string strDtlTxt = "";
			int lngTxtHgt = 0;
			return CashFlow_CashAccount_Range(lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
		}

		/// <summary>
		/// Totals either the one account named by dedicatedAccount or every account whose acttyp is
		/// between lowRange and highRange inclusive, and returns the sum. Accounts of type below 11
		/// contribute their ending balance minus their beginning balance. Other accounts contribute
		/// the accumulated ending balance from AccumulateAccountEndingBalance, and each kind prints
		/// its own column layout.
		/// </summary>
		private static decimal CashFlow_Account_Range(decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt, string RptHdr)
		{
			string strFldSrt = "recnum,acttyp,lngnme";
			string strSQLStr = string.Empty;
			int nbrFlds = 0;
			int fileNbr = 0;

			decimal dblTmpTot = System.Convert.ToDecimal(0);  //cash flow totals by account
			decimal dblBalance = System.Convert.ToDecimal(0);  //balance for the account over the period range
			decimal dblBeginBalance = System.Convert.ToDecimal(0);  //balance for beginning account
			decimal dblEndBalance = System.Convert.ToDecimal(0);  //balance for ending account


			string[] strDtlArr = new string[5];
			string strWrkLin = string.Empty;
			int intLinkRow = 0;

			int acttyp = 0;
			string lngnme = string.Empty;

			// Any positive dedicatedAccount overrides the range, and lowRange and highRange are
			// then ignored.
			if (dedicatedAccount > 0)
			{
				strSQLStr = "Select " + strFldSrt + " From LgrAct Where lgract.recnum = " + dedicatedAccount;
			}
			else
			{
				strSQLStr = "Select " + strFldSrt + " From LgrAct Where lgract.acttyp Between " + lowRange + " And " + highRange;
			}


			// Sized 4 so indexes 1 to 3 hold recnum, acttyp and lngnme in the order of strFldSrt.
			string[] strArray1 = new string[4];
			int[] fieldNumsArray = new int[2];
			string[] fieldNamesArray = new string[2];

			int isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), strSQLStr, strArray1, ref strFldSrt, ref fileNbr, ref fieldNumsArray, ref fieldNamesArray, ref nbrFlds);


			while (isQryOpen != 0)
			{

				acttyp = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(strArray1[2]);
				lngnme = strArray1[3];

				// All three amounts and the detail array are reset per row so values from the
				// previous account cannot leak into this line.
				dblBeginBalance = 0;
				dblEndBalance = 0;
				dblBalance = 0;
				strDtlArr = new string[5];


				// The type cut-off at 11 decides both how the amount is computed and which layout
				// is printed below; both checks must stay in step.
				if (acttyp < 11)
				{
					//cash accounts: change between the beginning and ending balances
					dblEndBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(strArray1[1]), highPeriod, postingYear2);
					if (lowPeriod == 1)
					{
						dblBeginBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(strArray1[1]), 12, postingYear1 - 1);
					}
					else
					{
						dblBeginBalance = AccountingReports.GetAccountPeriodBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(strArray1[1]), lowPeriod - 1, postingYear1);
					}
					dblBalance = (dblEndBalance - dblBeginBalance);
				}
				else
				{
					//other accounts: accumulated ending balance over the period range
					dblBalance = AccountingReports.AccumulateAccountEndingBalance(ZalriRix.StringUtilities.MBString.Str_Num_Val(strArray1[1]), lowPeriod, highPeriod, postingYear1, postingYear2);

				}

				dblTmpTot = dblTmpTot + dblBalance;

				if (blnPrintDetail)
				{
					strDtlArr[1] = strArray1[1] + "  " + lngnme;
					// Type-below-11 rows print four columns (name, end, beginning, change), while
					// other rows print only the name and the accumulated amount.
					if (acttyp < 11)
					{
						strDtlArr[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblEndBalance);
						strDtlArr[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblBeginBalance);
						strDtlArr[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblBalance);

						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*endbal,lgract*begbal,lgract*actamt", RptLns[1], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
					}
					else
					{
						strDtlArr[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblBalance);
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*actamt", RptLns[1], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);


					}

					strWrkLin = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strDtlTxt, ref intLinkRow);
					// The link uses the shared mDrillDownController, which is set only by the
					// budget sub-reports in this class.
					ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strWrkLin, mDrillDownController, ref intLinkRow, "lgract.recnum", "lgract*actnme", "", "", false);

				}

				isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, strArray1, strFldSrt, fileNbr, fieldNumsArray, fieldNamesArray);
			}

			isQryOpen = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref fileNbr, fieldNamesArray);

			if (blnPrintDetail)
			{
				// Same two-line total as the other cash-flow helpers, with the sum placed in slot
				// 1.
				strDtlArr[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dblTmpTot);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[2], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actamt", RptLns[3], strDtlArr, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);


			}

			return dblTmpTot;
		}
		private static decimal CashFlow_Account_Range(decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt)
		{
			// Passes an empty report header; detail text and height still flow back to the caller
			// through ref.
			return CashFlow_Account_Range(dedicatedAccount, lowRange, highRange, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
		}
	}
}
