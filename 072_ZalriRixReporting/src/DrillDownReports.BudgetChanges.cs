/*
 * Builds the budget-change drill-down reports and the purchase-order and change-order totals they
 * rely on. Each Budget_Changes handler reads the job record number from GlobalValues.RepWhr, and
 * where needed the cost code and phase. It sums bdglin.ttlbdg as the budget and gets a change
 * amount, either from its own sbcgln/prmchg query or from Read_Change_Order_Amount_For_CostCode.
 * It then writes budget, change and total into the header and runs two coded sub-reports: one for
 * budget lines and one for change lines. Rpt70000001 and Rpt70000002 pick a handler from the
 * drill-down RPF number. Every query loop pumps Windows messages and closes its query and returns
 * early when PrintingStopLight turns red.
 */
using System;
using System.Windows.Forms;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// This is a custom built class for specific drill downs.
	/// This class has several methods each corresponding to a drill down report included in the installation as a custom program
	/// </summary>
	public partial class DrillDownReports 
	{
		#region Custom Drill down Reports based on Changes Reports
		/// <summary>
		/// This drill down for the over under billing by cost code.
		/// </summary>
		public static void Budget_Changes_Over_Under_Billing_Sub_Report (string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) 
		{
			// Only slots 1 to 3 are filled (budget, change, and their sum), matching the three
			// tokens later passed to Rpt_Usg_Str; slot 0 stays null.
			string[] newLncmp = new string[4];
			string print = "";				
			int pages = 0;			
			string where = "";			
			int pos = 0;
			decimal recnum =0;
			int jpos = 0;	

			int statRet = 1;
			string COLPRMCHG = "";
			int act1 = 0;
			
			string orgRpt = "";
			int tableRow = 0;

			// Kept in the class's static field so the later CodedReportMiracleWorker calls, which
			// receive mDrillDownController, use this caller's controller.
			mDrillDownController = drillDownController;
			orgRpt = GlobalValues.RptHdr;
			string tempOrgRpt;
            tempOrgRpt = orgRpt;

			// On each pass, the value from Str_Nxt_Str(3, ..., "\t") is added to tableRow and the
			// rest of that header line up to CrtLnf is consumed. The loop ends only once
			// tempOrgRpt is empty, leaving orgRpt itself untouched for Rpt_Usg_Str.
			while (tempOrgRpt.Length > 0) 
			{
				tableRow = (int) (tableRow + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tempOrgRpt, "\t")));
				MBString.Str_Nxt_Str(2, ref tempOrgRpt, GlobalValues.CrtLnf);
			}

			// IndexOf is 0-based, so adding 1 and then 14 skips the 15 characters of
			// "bdglin.recnum =". For "bdglin.recnum = 42", jpos is 1, Substring(15) gives " 42"
			// and recnum becomes 42. If the text is absent, jpos is 0 and the number is read from
			// offset 14 of the clause.
			jpos = GlobalValues.RepWhr.IndexOf("bdglin.recnum =") +1;			
			recnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jpos  +14));

			// "prmchg.actper <=" is 16 characters, so pos + 15 lands just past the operator.
			// Everything after it is handed to GetPeriodYearCriteria to rebuild the period
			// condition.
			pos = GlobalValues.RepWhr.IndexOf("prmchg.actper <=") +1;
			string tempWhereClause =  (GlobalValues.RepWhr.Substring(pos + 15));
			tempWhereClause = ReportUtilities.GetPeriodYearCriteria("prmchg.actper", " <= ", tempWhereClause);

			int tempNumErrors_ = 0;
			decimal totalbudget = new decimal(0);
			string column = "bdglin.ttlbdg";
			// The budget query filters only on the job record number, so every budget line of the
			// job is summed.
			string COLFROM = "bdglin", condition = " Where recnum = " + recnum;
			where = "Select " + column + " From " + COLFROM + condition;
			// Query fields come back 1-based, so the single selected column lands in qDat[1].
			string [] qDat = new string[2];
			string [] returnFields = new string[2];
			int [] returnSizes = new int[2];
			// A non-zero return means a row is loaded into qDat; the loop keeps reading until
			// Dbs_Nxt_Qry returns 0.
			statRet = CBFunctions.Dbs_Opn_Qry(0,
				DataFunctions.GetDataPath(),
				where,
				qDat, 
				ref column,
				ref tempNumErrors_,
				ref returnSizes,
				ref returnFields,
				ref act1);
			
			while (statRet != 0) 
			{
				// Letting the message loop run here is what allows a stop request to flip
				// PrintingStopLight while the rows are read.
				Application.DoEvents();
				if (PrintingStopLight.IsRed) 
				{
					// The query is closed before leaving so the cursor opened above is released;
					// nothing is written to the report on a stop.
					statRet = CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_,returnFields);
					return;
				}
				totalbudget = totalbudget + MBString.Str_Num_Val(qDat[1]);
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0,qDat, column,tempNumErrors_,returnSizes, returnFields);
			}
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);

			decimal totalchange = new decimal(0);
			int TOTSELECTKEYCUM = 0;
						
			COLPRMCHG = "sbcgln.bdgprc";
			// The change amounts come from change lines joined to their change-order header by
			// recnum.
			COLFROM = "sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum";
			// Only headers with status 1 and inside the period condition from RepWhr are summed.
			// The second sub-report reuses this same condition, so its rows match this total.
			condition = " Where prmchg.jobnum = " + recnum
				+ " And prmchg.status = 1 And " + tempWhereClause;

			where = "Select " + COLPRMCHG + " from " + COLFROM + condition;
			// Fresh arrays are allocated for the second query rather than reusing the ones from
			// the closed budget query.
			qDat = new string[2];
			returnFields = new string[3];
			returnSizes = new int[3];
			statRet = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0,
				DataFunctions.GetDataPath(),
				where, qDat,ref COLPRMCHG,
				ref TOTSELECTKEYCUM,
				ref returnSizes,
				ref returnFields,
				ref act1);
			
			while (statRet != 0) 
			{
				Application.DoEvents();
				if (PrintingStopLight.IsRed) 
				{
					statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref TOTSELECTKEYCUM, returnFields);
					return;
				}
				totalchange = totalchange + MBString.Str_Num_Val(qDat[1]);
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, qDat, COLPRMCHG,TOTSELECTKEYCUM,returnSizes,returnFields);
			}
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref TOTSELECTKEYCUM, returnFields);


			// For a budget of 1000 and changes of 250, the three slots read 1000, 250 and 1250,
			// each formatted by Str_Fmt_Num.
			newLncmp[1] =MBString.Str_Fmt_Num(totalbudget);
			newLncmp[2] =MBString.Str_Fmt_Num(totalchange);
			newLncmp[3] =MBString.Str_Fmt_Num(totalbudget+totalchange);

			// The three comma-separated tokens pair with newLncmp[1..3]. orgRpt, tableRow and
			// GlobalValues.RptHdr are all passed by ref and may be updated.
			ReportUtilities.Rpt_Usg_Str("bdgchg*budget,bdgchg*change,bdgchg*total_",
				RptLns[1],newLncmp, ref orgRpt, ref tableRow,
				ref GlobalValues.RptHdr);
			
			// pages is passed by ref here and then threaded through both sub-report calls so their
			// page counting carries on from this point.
			print = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, orgRpt, ref pages);

			where = "bdglin.recnum = " + recnum;
			// Runs the budget-line sub-report with a bare condition; the where text carries no
			// "Where" keyword, unlike the query strings above.
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*budget","06010921.RPF",where, true);
			where = "prmchg.jobnum = " + recnum
				+ " And prmchg.status = 1 And " + tempWhereClause;
			// The second sub-report lists the change lines using the same job, status and period
			// filters as the totalchange query.
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*change","06040521.RPF",where, true);
			// Closes the report built on orgRpt after both sub-reports have run.
			ReportUtilities.Rpt_End_Rpt(ref orgRpt);
		}


		/// <summary>
		/// This drill down for the Changes job summary report located below the Job Changes Group
		/// </summary>
		public static void Budget_Changes_Job_Summary_Sub_Report (string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) 
		{
			// Slots 1 to 3 receive budget, change and total, as in the other handlers.
			string[] newLncmp = new string[4];
			string print = "";				
			int pages = 0;			
			string where = "";			
			decimal recnum =0;
			int jpos = 0, spos = 0, phspos = 0;	
			decimal cscode = new decimal(0);

			int statRet = 1;
			string COLPRMCHG = "";
			int act1 = 0;
			string orgRpt = "";
			int tableRow = 0;
			string andPhase = "", costWhere = "";

			mDrillDownController = drillDownController;
			orgRpt = GlobalValues.RptHdr;
			string tempOrgRpt = orgRpt;

			while (tempOrgRpt.Length > 0) 
			{
				tableRow = (int) (tableRow + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tempOrgRpt, "\t")));
				MBString.Str_Nxt_Str(2, ref tempOrgRpt, GlobalValues.CrtLnf);
			}
			// Same offset rule as the other handlers: +1 then +14 skips "bdglin.recnum =". The
			// cost-code parse below uses the same rule for "bdglin.cstcde =", which is also 15
			// characters.
			jpos = GlobalValues.RepWhr.IndexOf("bdglin.recnum =") +1;
			recnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jpos  +14));
			spos = GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") +1;
			cscode = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(spos  +14));
			// phspos is 0 when no phase is in RepWhr. Otherwise andPhase takes everything from
			// "bdglin.phsnum" to the end of the clause. For "... And bdglin.phsnum = 3", andPhase
			// is "bdglin.phsnum = 3".
			phspos= GlobalValues.RepWhr.IndexOf("bdglin.phsnum") +1;
			if (phspos > 0) 
			{
				andPhase = GlobalValues.RepWhr.Substring(phspos -1);
			}

			int tempNumErrors_ = 0;
			decimal totalbudget = new decimal(0);
			string column = "bdglin.ttlbdg";
			// Unlike the over/under handler, the budget is limited to one cost code of the job.
			string COLFROM = "bdglin", condition = " Where recnum = " + recnum + " And cstcde = " + cscode;
			if(andPhase.Length > 0) 
			{
                condition = condition + " And " + andPhase;
				// The same phase text is renamed to the prmchg column so it can filter the change
				// query. Replace rewrites every occurrence, not only the first.
				costWhere = andPhase.Replace("bdglin.phsnum", "prmchg.phsnum");
			}
			where = "Select " + column + " From " + COLFROM + condition;
			string [] qDat = new string[2];
			string [] returnFields = new string[2];
			int [] returnSizes = new int[2];
			// Opens the budget query. The loop below sums ttlbdg from qDat[1] until no rows
			// remain.
			statRet = CBFunctions.Dbs_Opn_Qry(0,
				DataFunctions.GetDataPath(),
				where,
				qDat, 
				ref column,
				ref tempNumErrors_ ,
				ref returnSizes,
				ref returnFields,
				ref act1);
			
			while (statRet != 0) 
			{
				Application.DoEvents();
				// Cancelling here returns before any header or sub-report output.
				if (PrintingStopLight.IsRed) 
				{
					statRet = CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
					return;
				}
				totalbudget = totalbudget + MBString.Str_Num_Val(qDat[1]);
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0,qDat, column,tempNumErrors_,returnSizes, returnFields);
			}
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);

			decimal totalchange = new decimal(0);
			int TOTSELECTKEYCUM = 0;
						
			COLPRMCHG = "sbcgln.bdgprc";
			// The change total is limited to lines of the same cost code on status-1 change
			// orders, with no period filter in this handler.
			COLFROM = "sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum";
			
			condition = " Where prmchg.jobnum = " + recnum
				+ " And sbcgln.cstcde = " + cscode
				+ " And prmchg.status = 1";
			where = "Select " + COLPRMCHG + " from " + COLFROM + condition;
			// The phase condition is appended after the select text is built, so it ends up after
			// "prmchg.status = 1".
			if (costWhere.Length > 0) 
			{
				where += " And " + costWhere;
			}

			qDat = new string[2];
			returnFields = new string[3];
			returnSizes = new int[3];
			// Sums sbcgln.bdgprc into totalchange, with the same stop check as the budget loop.
			statRet = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0,
				DataFunctions.GetDataPath(),
				where, qDat,ref COLPRMCHG,
				ref TOTSELECTKEYCUM,
				ref returnSizes,
				ref returnFields,
				ref act1);
			
			while (statRet != 0) 
			{
				Application.DoEvents();
				if (PrintingStopLight.IsRed) 
				{
					statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref TOTSELECTKEYCUM, returnFields);
					return;
				}
				totalchange = totalchange + MBString.Str_Num_Val(qDat[1]);
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, qDat, COLPRMCHG,TOTSELECTKEYCUM,returnSizes,returnFields);
			}
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref TOTSELECTKEYCUM, returnFields);

			// Example: a budget of 500 and changes of -75 give a total of 425.
			newLncmp[1] =MBString.Str_Fmt_Num(totalbudget);
			newLncmp[2] =MBString.Str_Fmt_Num(totalchange);
			newLncmp[3] =MBString.Str_Fmt_Num(totalbudget+totalchange);
			
			// Header placeholders are filled the same way as in the other handlers.
			ReportUtilities.Rpt_Usg_Str("bdgchg*budget,bdgchg*change,bdgchg*total_",
				RptLns[1],newLncmp, ref orgRpt, ref tableRow,
				ref GlobalValues.RptHdr);
			
			print = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, orgRpt, ref pages);

			where = "bdglin.recnum = " + recnum + " And bdglin.cstcde = " + cscode;
			if (andPhase.Length > 0) 
			{
				where += " And " + andPhase;
			}
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*budget","06010921.RPF",where, true);
			where = "prmchg.jobnum = " + recnum
				+ " And sbcgln.cstcde = " + cscode 
				+ " And prmchg.status = 1";
			if (costWhere.Length > 0) 
			{
				where += " And " + costWhere;
			}
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*change","06040521.RPF",where, true);
			
			// Finalises the report after both sub-reports.
			ReportUtilities.Rpt_End_Rpt(ref orgRpt);
		}


		/// <summary>
		/// This drill down for the budget changes of the job settlement comparison report
		/// </summary>
		public static void Budget_Changes_Job_Settlement_Sub_Report (string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) 
		{
			// Slots 1 to 3 hold budget, change and total.
			string[] newLncmp = new string[4];
			string print = "";				
			int pages = 0;			
			string where = "";			
			decimal recnum =0;
			int jpos = 0, spos = 0;	
            // Both totals start at zero; totalchange is filled only by the by-ref call further
            // down.
            decimal totalbudget = 0.0M, totalchange = 0.0M;

			int statRet = 1;
			int act1 = 0;
			string orgRpt = "";
			int tableRow = 0;

			mDrillDownController = drillDownController;
			orgRpt = GlobalValues.RptHdr;
			string tempOrgRpt;
			tempOrgRpt = orgRpt;

			while (tempOrgRpt.Length > 0) 
			{
				tableRow = (int) (tableRow + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tempOrgRpt, "\t")));
				MBString.Str_Nxt_Str(2, ref tempOrgRpt, GlobalValues.CrtLnf);
			}
			// Job and cost code are parsed with the same +1 then +14 offset; no phase is read in
			// this handler.
			jpos = GlobalValues.RepWhr.IndexOf("bdglin.recnum =") +1;
			recnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jpos  +14));
			spos = GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") +1;
			decimal cscode = new decimal(0);
			cscode = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(spos  +14));

			int tempNumErrors_ = 0;
			string column = "bdglin.ttlbdg";
			// Budget for one cost code of the job, without a phase filter.
			string COLFROM = "bdglin", condition = " Where recnum = " + recnum + " And cstcde = " + cscode;

			where = "Select " + column + " From " + COLFROM + condition;
			string [] qDat = new string[2];
			string [] returnFields = new string[2];
			int [] returnSizes = new int[2];
			// Opens the budget query for summing ttlbdg.
			statRet = CBFunctions.Dbs_Opn_Qry(0,
				DataFunctions.GetDataPath(),
				where,
				qDat, 
				ref column,
				ref tempNumErrors_ ,
				ref returnSizes,
				ref returnFields,
				ref act1);
			
			// Reads each budget row into qDat[1] and adds it to totalbudget.
			while (statRet != 0) 
			{
				Application.DoEvents();
				if (PrintingStopLight.IsRed)
				{
					statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
					return;
				}
				totalbudget += MBString.Str_Num_Val(qDat[1]);
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0,qDat, column,tempNumErrors_,returnSizes, returnFields);
			}
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
			// A second stop check runs after the budget query closes, so a stop made during the
			// last rows is seen before the change-order read starts.
			Application.DoEvents();
			if (PrintingStopLight.IsRed) 
			{ 
				statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
				return;
			}
			//Change order amount
			Read_Change_Order_Amount_For_CostCode(recnum, cscode, 0, ref totalchange, 0, new decimal(0), true);

			// Formats the three header values the same way as the other handlers.
			newLncmp[1] =MBString.Str_Fmt_Num(totalbudget);
			newLncmp[2] =MBString.Str_Fmt_Num(totalchange);
			newLncmp[3] =MBString.Str_Fmt_Num(totalbudget+totalchange);
			
			// Writes the formatted values into the header placeholders.
			ReportUtilities.Rpt_Usg_Str("bdgchg*budget,bdgchg*change,bdgchg*total_",
				RptLns[1],newLncmp, ref orgRpt, ref tableRow,
				ref GlobalValues.RptHdr);
			
			// Prepares the bottom detail rows shared by both sub-reports.
			print = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, orgRpt, ref pages);

			where = "bdglin.recnum = " + recnum + " And bdglin.cstcde = " + cscode;
			// The budget sub-report uses the same job and cost code as the totalbudget query.
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*budget","06010921.RPF",where, true);
			where = "prmchg.jobnum = " + recnum
				+ " And sbcgln.cstcde = " + cscode 
				+ " And prmchg.status = 1 And prmchg.upgrde = 0";
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*change","06040521.RPF",where, true);
			// Closes the report after both sub-reports.
			ReportUtilities.Rpt_End_Rpt(ref orgRpt);
		}

		/// <summary>
		/// This drill down for the Budget changes job totals report
		/// </summary>
		public static void Budget_Changes_Sub_Report (string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) 
		{
            // Slots 1 to 3 hold budget, change and total.
            string[] newLncmp = new string[4];
            string print = "";
            int pages = 0;
            string where = "";
            decimal recnum = 0;
            int jpos = 0, spos = 0, phspos = 0;
            decimal cscode = new decimal(0);
            decimal phsnum = new decimal(0);

            int statRet = 1;
            int act1 = 0;
            string orgRpt = "";
            int tableRow = 0;

            int tempNumErrors_ = 0;
            decimal totalbudget = new decimal(0);
            string column = "bdglin.ttlbdg";
            string COLFROM = "bdglin";
            string condition = "";
            decimal totalchange = new decimal(0);
            // Report check box 1 is forwarded as the cost-type argument of the change-order read.
            // Check box 4 equal to 1 turns on phase filtering throughout this handler.
            int totalCsttyp = DDManager.GetReportCheckBox1();
            int byPhase = DDManager.GetReportCheckBox4();

			mDrillDownController = drillDownController;
			orgRpt = GlobalValues.RptHdr;
			string tempOrgRpt;
			tempOrgRpt = orgRpt;

			// Sums the per-line header values into tableRow, as in the other handlers.
			while (tempOrgRpt.Length > 0) 
			{
				tableRow = (int) (tableRow + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tempOrgRpt, "\t")));
				MBString.Str_Nxt_Str(2, ref tempOrgRpt, GlobalValues.CrtLnf);
			}

			// Job and cost code use the same +1 then +14 offset as the other handlers.
			jpos= GlobalValues.RepWhr.IndexOf("bdglin.recnum =") +1;			
			recnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jpos  +14));

			spos= GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") +1;			
			cscode = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(spos  +14));

			// "bdglin.phsnum =" is also 15 characters, so the same offset reads the phase number.
			// phsnum stays 0 when phase filtering is off.
			if (byPhase == 1) 
			{
				phspos= GlobalValues.RepWhr.IndexOf("bdglin.phsnum =") +1;			
				phsnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(phspos  +14));
			}
			column = "bdglin.ttlbdg";
			COLFROM = "bdglin";
			// With phase filtering on, this becomes, for example, " Where recnum = 42 And cstcde =
			// 100 And phsnum = 3".
			condition = " Where recnum = " + recnum + " And cstcde = " + cscode;
			if (byPhase == 1) 
			{
				condition = condition + " And phsnum = " + phsnum;
			}
			where = "Select " + column + " From " + COLFROM + condition;
			string [] qDat = new string[2];
			string [] returnFields = new string[2];
			int [] returnSizes = new int[2];
            // Opens the budget query and sums ttlbdg until no rows remain.
            statRet = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0,
                DataFunctions.GetDataPath(),
                where,
                qDat,
                ref column,
                ref tempNumErrors_,
                ref returnSizes,
                ref returnFields,
                ref act1);

            while (statRet != 0) 
			{
				Application.DoEvents();
				// A stop during the budget read leaves before the change-order read and any
				// output.
				if (PrintingStopLight.IsRed) 
				{
					statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
					return;
				}
				totalbudget = totalbudget + MBString.Str_Num_Val(qDat[1]);
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0,qDat, column,tempNumErrors_,returnSizes, returnFields);
			}
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
			//Change order amount
			Read_Change_Order_Amount_For_CostCode(recnum, cscode, totalCsttyp, ref totalchange, byPhase, phsnum, false);
			// The stop flag is checked again after the change-order read, before anything is
			// written.
			Application.DoEvents();
			if (PrintingStopLight.IsRed) 
			{
				statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
				return;
			}

			// Formats budget, change and their sum for the header.
			newLncmp[1] =MBString.Str_Fmt_Num(totalbudget);
			newLncmp[2] =MBString.Str_Fmt_Num(totalchange);
			newLncmp[3] =MBString.Str_Fmt_Num(totalbudget + totalchange);
			
			// Fills the header placeholders from slots 1 to 3.
			ReportUtilities.Rpt_Usg_Str("bdgchg*budget,bdgchg*change,bdgchg*total_",
				RptLns[1], newLncmp, ref orgRpt, ref tableRow,
				ref GlobalValues.RptHdr);
			
			// Prepares the bottom detail rows for the two sub-reports.
			print = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, orgRpt, ref pages);

			where = "bdglin.recnum = " + recnum + " And bdglin.cstcde = " + cscode;
			// Adds the phase to the budget listing only when check box 4 is 1, matching the budget
			// query.
			if (byPhase == 1) 
			{
				where += " And bdglin.phsnum = " + phsnum;
			}
            // Runs the budget-line sub-report.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*budget","06010921.RPF",where, true);

			where = "prmchg.jobnum = " + recnum
                + " And sbcgln.cstcde = " + cscode 
				+ " And prmchg.status < 5";
			// With phase filtering on, the phase is matched on the change-order header column.
			if (byPhase == 1) 
			{
				where += " And prmchg.phsnum = " + phsnum;
			}
			// Runs the change-line sub-report.
			ReportUtilities.CodedReportMiracleWorker(RptLns[1], print, (mDrillDownController), 
				ref pages, "","bdgchg*change","06040521.RPF",where, true);
			// Closes the report.
			ReportUtilities.Rpt_End_Rpt(ref orgRpt);
		}

		#endregion //Custom Drill down Reports based on Changes Reports

		#region Custom Drill down Reports based on Cost Watchlist Reports

		/// <summary>
		/// Dispatches on the drill-down RPF number. Numbers not listed fall out of the switch and
		/// nothing runs.
		/// </summary>
		public static void Rpt70000002 (string[] RptLns, ref ZalriRix.DrillDown.Controller drillDownController)
		{
			string repNum = DDManager.GetDrillDownReportRpfNumber();
			switch (repNum) 
			{
				case "06011221":
				case "06011231":
				case "06011251":
				case "06011261":
				{
					// Four report numbers share the committed-cost handler.
					Committed_Cost_Sub_Report(RptLns, drillDownController);
					break;
				}
				case "06011341":
				{
					Job_Settlement_Committed_Cost_Sub_Report(RptLns, drillDownController);
					break;
				}
			}
		}

		/// <summary>
		/// Dispatches budget-change drill-downs by RPF number. The default branch returns, so
		/// unknown numbers produce no report.
		/// </summary>
		public static void Rpt70000001 (string[] RptLns, ref ZalriRix.DrillDown.Controller drillDownController)
		{
			string repNum = DDManager.GetDrillDownReportRpfNumber();
			switch (repNum) 
			{
                default:
                {
                    return;
                }
                // 06011221 and 06011231 are also listed in Rpt70000002, where they go to the
                // committed-cost handler instead.
                case "06011221":
				case "06011231":
                case "06011321":
                case "06011326":
				{
					Budget_Changes_Sub_Report(RptLns, drillDownController);
					break;
				}
				case "06010431":
				{
					Budget_Changes_For_CostType_Sub_Report(RptLns, drillDownController);
					break;
				}
				case "06010131":
				{
					Budget_Changes_For_All_CostType_Sub_Report(RptLns, drillDownController);
					break;
				}
				case "06010451":
				{
					Budget_Changes_Job_Summary_Sub_Report(RptLns, drillDownController);
					break;
				}
				case "06010521":
				{
					Budget_Changes_Current_Cost_Summary_Sub_Report(RptLns, drillDownController);
					break;
				}
				case "06010721":
				case "06010731":
				case "06010821":
				{
					// Three report numbers share the over/under billing handler.
					Budget_Changes_Over_Under_Billing_Sub_Report(RptLns, drillDownController);
					break;
				}
				case "06011341":
				{
					Budget_Changes_Job_Settlement_Sub_Report(RptLns, drillDownController);
					break;
				}
			}
		}

		/// <summary>
		/// Reads the open purchase order amounts for a cost code
		/// </summary>
		private static void Read_PO_Amounts_For_CostCode(decimal CurJob, decimal curCstCde, ref decimal curPOAmount, int intInclSales, ref decimal curPOSalesTax, int intByPhase, decimal curPhase, ref String strPOLines, bool blnReduceQuantityByCancelledOnly, ref decimal poPSTAMount) 
		{
			// curPOAmount, curPOSalesTax and poPSTAMount are only added to, never reset, so they
			// keep whatever values the caller passed in. strPOLines is cleared first.
			int tempNumErrors_ = 0;
			int returnSize = 0;
			decimal remain = new decimal(0);
			decimal Taxable = new decimal(0);
            decimal PSTtaxable = new decimal(0);
            decimal PSTmultipliedAmount = new decimal(0);
			strPOLines = "";
			// The nine keys come back 1-based in queryData[1..9]: quantity, rcvdte, cancel, price,
			// order recnum, taxdst, GST flag, PST flag, vendor. This is why the array has 10
			// slots.
			var selectKeys = "pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum";
			string selectStatement = 
				  "Select " + selectKeys 
				+ " from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum"
				+ " Where pchord.jobnum = " + CurJob 
				+ " And pcorln.cstcde = " + curCstCde 
				+ " And pchord.status < 5";
			// Adds a phase filter on the order header when intByPhase is 1.
			if (intByPhase == 1) 
			{
				selectStatement = selectStatement + " And pchord.phsnum = " + curPhase;
			}
			// Ordering by order recnum keeps the tab lines for one purchase order together.
			selectStatement = selectStatement + " Order by pchord.recnum";
			string [] queryData = new string[10];
			string [] returnFields = new string[3];
			int [] returnSizes = new int[3];
			int statRet = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0,
				DataFunctions.GetDataPath(),
				selectStatement,
				queryData,
				ref selectKeys,
				ref tempNumErrors_ ,
				ref returnSizes,
				ref returnFields,
				ref returnSize);
			
			while (statRet != 0) 
			{
				// With the flag set, only cancelled quantity is subtracted. Otherwise the value in
				// queryData[2] is subtracted as well: with 10 ordered, 4 in [2] and 1 cancelled,
				// remain is 5 (or 9 with the flag).
				if (blnReduceQuantityByCancelledOnly) 
				{
					remain = MBString.Str_Num_Val(queryData[1]) - MBString.Str_Num_Val(queryData[3]);
				}
				else 
				{
					remain = MBString.Str_Num_Val(queryData[1]) - MBString.Str_Num_Val(queryData[2]) - MBString.Str_Num_Val(queryData[3]);
				}

				// Lines with nothing left, or with a negative remainder, add no amount and no line
				// text.
				if (remain > 0) 
				{
					// Example: a remainder of 5 at a price of 20 adds 100 to curPOAmount and is
					// the base for any tax.
					Taxable = remain * MBString.Str_Num_Val(queryData[4]);
					curPOAmount = curPOAmount + Taxable;
					if (blnReduceQuantityByCancelledOnly) 
					{
						// Line layout is order recnum, quantity, cancelled, price; the other
						// branch also includes queryData[2]. All fields are tab-separated.
						strPOLines = strPOLines + queryData[5] + "\t" + queryData[1]  
							+ "\t" + queryData[3]   
							+ "\t" + queryData[4];
					}
					else 
					{
						strPOLines = strPOLines + queryData[5] + "\t" + queryData[1] 
							+ "\t" + queryData[2] 
							+ "\t" + queryData[3] 
							+ "\t" + queryData[4];
					}

                    // PST is worked out only when the line's PST flag is Y. The amount is appended
                    // to the line and added to poPSTAMount, not to curPOAmount.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        var isGstTaxable = queryData[7].ToUpper() == "Y";
                        var isPstTaxable = queryData[8].ToUpper() == "Y";
                        if (isPstTaxable)
                        {
                            var vendorNumber = MBString.Str_Num_Val(queryData[9]);
                            var pstAmount = ProjectManagementReports.GetPST(vendorNumber, Taxable, isGstTaxable, isPstTaxable);
                            strPOLines = strPOLines + "\t" + (pstAmount).ToString();
                            poPSTAMount = poPSTAMount + pstAmount;
                        }
                    }

                    // Outside the Canada build, sales tax applies only when asked for and the
                    // order's taxdst value is above 0.
                    if (intInclSales == 1 && !GlobalValues.IsCanadaVersion) 
					{
						PSTtaxable = MBString.Str_Num_Val(queryData[6]);
                        if (PSTtaxable > 0)
                        {
                            PSTmultipliedAmount = GetPOSalesTax(Taxable, CurJob, PSTtaxable);
                            strPOLines = strPOLines + "\t" + PSTmultipliedAmount.ToString();
                            curPOSalesTax = curPOSalesTax + PSTmultipliedAmount;
                        }
					}
                    // Each kept line is closed with CrtLnf, so strPOLines holds one row per open
                    // PO line.
                    strPOLines = strPOLines + ZalriRix.ReportManager.GlobalValues.CrtLnf;
				}
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, queryData, selectKeys, tempNumErrors_, returnSizes, returnFields);
			}
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
		}

		/// <summary>
		/// Figures the amount for a cost code from the amounts detail for PO's
		/// </summary>
		private static void Read_PO_Amounts_For_CostCode(decimal CurJob, decimal curCstCde, ref decimal curPOAmount, int intInclSales, ref decimal curPOSalesTax, int intByPhase, decimal curPhase) 
		{
			// Wraps the full read, discarding the line text and taking the cancelled-and-other
			// quantities path (false).
			string noDrillDownReport = "";
			decimal dummydecimal = new decimal(0);
			Read_PO_Amounts_For_CostCode(CurJob, curCstCde, ref curPOAmount, intInclSales, ref curPOSalesTax, intByPhase, curPhase, ref noDrillDownReport, false, ref dummydecimal);
			// dummydecimal starts at 0, so only the PST from this call is folded into curPOAmount.
			curPOAmount = curPOAmount + dummydecimal;
		}

		/// <summary>
		/// This drill gets the sales tax for a Purchase Order
		/// </summary>
		private static decimal GetPOSalesTax(decimal curTaxable, decimal CurJob, decimal curTaxDs) 
		{
            // The result comes from JobWarnings.CalculateSalesTax with the tax district and
            // taxable amount.
            return JobWarnings.CalculateSalesTax(curTaxDs, curTaxable);
        }

		/// <summary>
		/// This drill down for the change orders for cost codes.
		/// Note that the phase was added as a parameter for the drill down shortcut so that phases could be filtered.
		/// </summary>
		private static void Read_Change_Order_Amount_For_CostCode_CostType(decimal rptJob, decimal rptCstCde, int rptCstTyp, ref decimal curChangeAmount, string rptPhase) 
		{
			// curChangeAmount is reset to 0 here, unlike the PO reader, which adds to the caller's
			// value.
			int tempNumErrors_ = 0;
			int returnSize = 0;
			curChangeAmount = new decimal(0);
			int iType = 0;
						
			// Cost type is fetched alongside the price so rows can be filtered in the loop rather
			// than in SQL.
			var selectKeys = "sbcgln.bdgprc,sbcgln.csttyp";
			string selectStatement = "Select " + selectKeys 
				+ " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum"
				+ " Where prmchg.jobnum = " + rptJob
				+ " And sbcgln.cstcde = " + rptCstCde 
				+ " And prmchg.status = 1";
			// rptPhase is a ready-made condition appended verbatim; an empty string means no phase
			// filter.
			if (rptPhase.Length > 0)
			{
				selectStatement = selectStatement + " And " + rptPhase;
			}

			// Two keys come back in queryData[1] (price) and queryData[2] (cost type).
			string [] queryData = new string[3];
			string [] returnFields = new string[3];
			int [] returnSizes = new int[3];
			int statRet = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0,
				DataFunctions.GetDataPath(),
				selectStatement,
				queryData,
				ref selectKeys,
				ref tempNumErrors_,
				ref returnSizes,
				ref returnFields,
				ref returnSize);
			
			while (statRet != 0) 
			{
				iType = (int)MBString.Str_Num_Val(queryData[2]);
				// A requested type of 5 also collects every type above 5. With rptCstTyp 5, a row
				// of type 7 is added; with rptCstTyp 3, it is skipped.
				if (iType == rptCstTyp || (rptCstTyp == 5 && iType > 5)) 
				{
					curChangeAmount = curChangeAmount + MBString.Str_Num_Val(queryData[1]);
				}
				statRet = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0,queryData, selectKeys,tempNumErrors_,returnSizes, returnFields);
			}
			// Closes the query after the last row; the sum is returned through curChangeAmount.
			statRet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref tempNumErrors_, returnFields);
		}


		#endregion //Custom Drill down Reports based on Cost Watchlist Reports
    }
}
