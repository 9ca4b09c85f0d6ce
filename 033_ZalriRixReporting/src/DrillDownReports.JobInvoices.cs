/*
 * Builds three drill-down reports for one job: receivable invoices, payable invoices, and a budget
 * summary that adds approved change orders and a cost-to-complete adjustment. Each report method
 * opens its own connection, sums column widths from GlobalValues.RptHdr, and reads the job number
 * out of the where text in GlobalValues.RepWhr. It then queries the rows and writes each one
 * through ReportUtilities.Rpt_Usg_Str. CodedReportMiracleWorker attaches drill links to the lines
 * just written, and Rpt_End_Rpt closes the report. All three methods store the given controller in
 * the shared mDrillDownController and update GlobalValues.RptHdr by reference, so the calls are
 * not independent of each other.
 */
using ZalriRix.ReportManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;
using ZalriRix.DataAccess;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Static state shared across the DrillDownReports partial class; each starts as an empty
        /// string so reads before assignment never see null.
        /// </summary>
        public static string mDrillReportRPF = string.Empty;
        public static string mDrillSelectionCriteria = string.Empty;
        public static string mCashFlowSubTitle = string.Empty;
        private static string _underBilledJobs = string.Empty;
        private static string _allTopExpenses = string.Empty;
        private static string _allJobHoursOverBudget = string.Empty;

        #region Setup_Rpt_For_70-000-158
        /// <summary>
        /// Lists the job's receivable invoices with status below 5, each with a tax-based cost
        /// share and the remaining profit, followed by a line of grand totals. RptLns[1] is the
        /// detail line layout, RptLns[2] a line written after the details with no field list, and
        /// RptLns[3] the totals line.
        /// </summary>
        public static void Rpt70000158(string[] RptLns, Controller drillDownController)
        {
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] RptWrkLns = new string[10];

                int Pos = 0;
                decimal Job = 0;
                string Rpt = string.Empty;
                string OvrLng = string.Empty;
                int Length = 0;
                string CurCol = string.Empty;
                // Stored in the shared field so CodedReportMiracleWorker below is handed the
                // controller for this run.
                mDrillDownController = drillDownController;

                Rpt = GlobalValues.RptHdr;
                OvrLng = GlobalValues.RptHdr;
                // Str_Nxt_Str shortens OvrLng through its ref argument. Each pass adds the numeric
                // value of a tab-separated piece to Length and then takes the next piece up to
                // CrtLnf, until the header text is used up. Length is the total width later passed
                // to Rpt_Usg_Str.
                while (OvrLng.Length > 0)
                {
                    Length = (int)(Length + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref OvrLng, "\t")));
                    CurCol = MBString.Str_Nxt_Str(2, ref OvrLng, GlobalValues.CrtLnf);
                }

                // Pos is one past the start of the marker, so the substring starts 17 characters
                // after the marker begins. If the marker is absent, IndexOf gives -1, Pos is 0 and
                // the read starts at character 16.
                Pos = GlobalValues.RepWhr.ToLower().IndexOf("actrec.recnum =") + 1;

                Job = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Pos + 16).Trim());

                // Lets the UI process pending messages so a stop request can turn
                // PrintingStopLight red; returning here still disposes the connection through the
                // using block.
                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                    return;

                // Job is a decimal printed with ToString, so the query text holds its numeric
                // form.
                string SQLCmd = "SELECT ttlpad,invamt,gstamt,hstamt,pstamt,recnum,invnum,invdte,status,invttl FROM acrinv WHERE jobnum = " + Job.ToString() + " AND status < 5";

                string[] db_data = new string[11];

                RowData rows = MiddleMan_Extensions.ReadData(db, SQLCmd);

                List<string> results = rows.GetFieldData();
                decimal Clmn;
                decimal Cost_Amt;
                decimal TotEro = 0;
                decimal TotCst = 0;
                decimal TotPrf = 0;
                int Counter = 0;

                // Index 1 holds the first selected column, as the single-column reads in
                // Rpt70000163 show. So [1] is ttlpad, [3] and [4] are gstamt and hstamt, [6]..[8]
                // are recnum, invnum and invdte, and [10] is invttl.
                foreach (string Row in results)
                {
                    db_data = MBString.ConvertToStringArray(Row);

                    Clmn = MBString.Str_Num_Val(db_data[2]);

                    decimal Tax_Amt = MBString.Str_Num_Val(db_data[3]) + MBString.Str_Num_Val(db_data[4]);
                    Cost_Amt = 0;
                    // Tax is split in proportion to ttlpad over invttl. Example: ttlpad 500,
                    // invttl 1000, gstamt 30, hstamt 20 gives 50 × 0.5 = 25 cost. When invttl is 0
                    // the cost stays 0 and the whole ttlpad counts as profit.
                    if (MBString.Str_Num_Val(db_data[10]) != 0)
                        Cost_Amt = (Tax_Amt * (MBString.Str_Num_Val(db_data[1]) / MBString.Str_Num_Val(db_data[10])));
                    TotCst += Cost_Amt;

                    // Clmn is reassigned here to ttlpad, which is the amount shown, totalled and
                    // used for profit (500 − 25 = 475 in the example).
                    Clmn = MBString.Str_Num_Val(db_data[1]);
                    TotEro += Clmn;

                    decimal Profit = Clmn - Cost_Amt;
                    TotPrf += Profit;

                    RptWrkLns[1] = db_data[6];
                    RptWrkLns[2] = db_data[7];
                    RptWrkLns[3] = db_data[8];
                    RptWrkLns[4] = MBString.Str_Fmt_Num(Clmn);
                    RptWrkLns[6] = MBString.Str_Fmt_Num(Cost_Amt);
                    RptWrkLns[7] = MBString.Str_Fmt_Num(Profit);

                    // Writes one detail line from the work slots; slot 5 is never filled in this
                    // loop.
                    ReportUtilities.Rpt_Usg_Str(db, "acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.ttlpad,acrinv*taxprc,acrinv*gsthst,acrinv*cshcol", RptLns[1], RptWrkLns, ref Rpt, ref Length, ref GlobalValues.RptHdr);
                    // Counter is carried by reference across both calls, so each new row's drill
                    // link is tied to the lines added since the previous row.
                    OvrLng = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt, ref Counter);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], OvrLng, mDrillDownController, ref Counter, "acrinv.recnum", "acrinv.recnum", "", "", false);


                }
                // Written once after all rows with an empty field list. The work slots still hold
                // the last row's values at this point.
                ReportUtilities.Rpt_Usg_Str(db, "", RptLns[2], RptWrkLns, ref Rpt, ref Length, ref GlobalValues.RptHdr);
                RptWrkLns[1] = MBString.Str_Fmt_Num(TotEro);
                RptWrkLns[2] = MBString.Str_Fmt_Num(TotCst);
                RptWrkLns[3] = MBString.Str_Fmt_Num(TotPrf);

                // Slots 1 to 3 are replaced with the grand totals of ttlpad, cost share and profit
                // before the totals line is written.
                ReportUtilities.Rpt_Usg_Str(db, "acrinv.ttlpad,acrinv*gsthst,acrinv*cshcol", RptLns[3], RptWrkLns, ref Rpt, ref Length, ref GlobalValues.RptHdr);

                // Closes the report text accumulated in Rpt.
                ReportUtilities.Rpt_End_Rpt(db, ref Rpt);
            }
        }

        #endregion

        #region Setup_Rpt_For_70-000-159

        /// <summary>
        /// Same flow as Rpt70000158, but it reads payable invoices from acpinv and builds the
        /// amounts from invbal instead of ttlpad.
        /// </summary>
        public static void Rpt70000159(string[] RptLns, Controller drillDownController)
        {
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] RptWrkLns = new string[10];

                int Pos = 0;
                decimal Job = 0;
                string Rpt = string.Empty;
                string OvrLng = string.Empty;
                int Length = 0;
                string CurCol = string.Empty;
                mDrillDownController = drillDownController;
                Rpt = GlobalValues.RptHdr;
                OvrLng = GlobalValues.RptHdr;
                while (OvrLng.Length > 0)
                {
                    Length = (int)(Length + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref OvrLng, "\t")));
                    CurCol = MBString.Str_Nxt_Str(2, ref OvrLng, GlobalValues.CrtLnf);
                }

                // The job number is parsed the same way as in Rpt70000158, including the
                // 17-character offset from where the marker begins.
                Pos = GlobalValues.RepWhr.ToLower().IndexOf("actrec.recnum =") + 1;

                Job = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Pos + 16).Trim());

                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                    return;

                // Nine columns are selected, so here invttl is at index 9 and invbal at index 1.
                string SQLCmd = "SELECT invbal,invamt,gstamt,hstamt,pstamt,recnum,invnum,invdte,invttl FROM acpinv WHERE jobnum = " + Job.ToString() + " And status < 5";

                string[] db_data = new string[10];

                RowData rows = MiddleMan_Extensions.ReadData(db, SQLCmd);

                List<string> results = rows.GetFieldData();

                decimal TotCst = 0;
                decimal Cost_Amt;
                decimal TotInv = 0;
                decimal TotBal = 0;
                int Counter = 0;

                foreach (string Row in results)
                {
                    db_data = MBString.ConvertToStringArray(Row);


                    decimal Tax_Amt = MBString.Str_Num_Val(db_data[3]) + MBString.Str_Num_Val(db_data[4]);
                    Cost_Amt = 0;
                    // Cost share = (gstamt + hstamt) × invbal / invttl. For example, invbal 300,
                    // invttl 600 and tax 60 give 30. A zero invttl leaves the cost share at 0.
                    if (MBString.Str_Num_Val(db_data[9]) != 0)
                        Cost_Amt = (Tax_Amt * (MBString.Str_Num_Val(db_data[1]) / MBString.Str_Num_Val(db_data[9])));
                    TotCst += Cost_Amt;

                    decimal Clmn = MBString.Str_Num_Val(db_data[1]);
                    TotInv += Clmn;

                    // The balance after the tax share (300 − 30 = 270 in the example) is shown per
                    // row and summed into TotBal.
                    decimal TotBill = Clmn - Cost_Amt;
                    TotBal += TotBill;

                    RptWrkLns[1] = db_data[6];
                    RptWrkLns[2] = db_data[7];
                    RptWrkLns[3] = db_data[8];
                    RptWrkLns[4] = MBString.Str_Fmt_Num(Clmn);
                    RptWrkLns[6] = MBString.Str_Fmt_Num(Cost_Amt);
                    RptWrkLns[7] = MBString.Str_Fmt_Num(TotBill);

                    ReportUtilities.Rpt_Usg_Str(db, "acpinv*recnum,acpinv*invnum,acpinv*invdte,acpinv*invbal,acrinv*taxprc,acpinv*taxbal,acpinv*endbal", RptLns[1], RptWrkLns, ref Rpt, ref Length, ref GlobalValues.RptHdr);

                    OvrLng = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt, ref Counter);
                    // Links the new detail lines to the payable invoice record by its recnum.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], OvrLng, mDrillDownController, ref Counter, "acpinv.recnum", "acpinv*recnum", "", "", false);


                }
                ReportUtilities.Rpt_Usg_Str(db, "", RptLns[2], RptWrkLns, ref Rpt, ref Length, ref GlobalValues.RptHdr);
                RptWrkLns[1] = MBString.Str_Fmt_Num(TotInv);
                RptWrkLns[2] = MBString.Str_Fmt_Num(TotCst);
                RptWrkLns[3] = MBString.Str_Fmt_Num(TotBal);

                ReportUtilities.Rpt_Usg_Str(db, "acpinv*invbal,acpinv*taxbal,acpinv*endbal", RptLns[3], RptWrkLns, ref Rpt, ref Length, ref GlobalValues.RptHdr);

                ReportUtilities.Rpt_End_Rpt(db, ref Rpt);
            }
        }
        #endregion

        #region Setup_Rpt_For_70-000-163

        /// <summary>
        /// Writes a single summary line for one budget: original budget, approved change orders up
        /// to a period, cost-to-complete over/under, and their sum. Each of the first three figures
        /// gets its own drill-down report.
        /// </summary>
        public static void Rpt70000163(string[] RptLns, Controller drillDownController)
        {
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] RptWrkLns = new string[5];

                string BUG_Prm = string.Empty;
                int Pos1 = 0;
                decimal Job = 0;
                int Pos2 = 0;
                string Rpt = string.Empty;
                string OvrLng = string.Empty;
                int Length = 0;
                string CurCol = string.Empty;
                string FldNme = string.Empty;
                decimal OrgBdg = 0;
                decimal OrgChg = 0;
                string SQLCmd = string.Empty;
                decimal AdjBdg = 0;
                int Counter = 0;
                mDrillDownController = drillDownController;
                Rpt = GlobalValues.RptHdr;
                OvrLng = GlobalValues.RptHdr;
                while (OvrLng.Length > 0)
                {
                    Length = (int)(Length + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref OvrLng, "\t")));
                    CurCol = MBString.Str_Nxt_Str(2, ref OvrLng, GlobalValues.CrtLnf);
                }

                // This search, unlike the two above, is case-sensitive. Pos1 + 14 lands just past
                // the 15-character marker.
                Pos1 = GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1;

                Job = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Pos1 + 14));

                // Pos2 + 15 lands just past the 16-character marker, so periodYear becomes
                // everything after "<=" to the end of the where text.
                Pos2 = GlobalValues.RepWhr.IndexOf("prmchg.actper <=") + 1;

                string periodYear = GlobalValues.RepWhr.Substring(Pos2 + 15);
                // Turns the raw period text into a condition on prmchg.actper that is appended to
                // both the change-order query and its drill criteria.
                periodYear = ReportUtilities.GetPeriodYearCriteria("prmchg.actper", " <= ", periodYear);

                // Original budget
                FldNme = "bdglin.ttlbdg";
                SQLCmd = "Select " + FldNme + " From bdglin Where recnum = " + Job.ToString();

                string[] db_data = new string[2];

                RowData rows = MiddleMan_Extensions.ReadData(db, SQLCmd);

                List<string> results = rows.GetFieldData();

                // Unlike the invoice reports, these loops check for a stop request on every row.
                foreach (string Row in results)
                {
                    db_data = MBString.ConvertToStringArray(Row);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    OrgBdg = OrgBdg + MBString.Str_Num_Val(db_data[1]);
                }

                // Approved change order activity
                FldNme = "sbcgln.bdgprc";
                // Only change orders with status 1 whose period meets periodYear are summed.
                SQLCmd = "Select " + FldNme + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status = 1 And " + periodYear;

                db_data = new string[2];

                rows = MiddleMan_Extensions.ReadData(db, SQLCmd);

                results = rows.GetFieldData();

                foreach (string Row in results)
                {
                    db_data = MBString.ConvertToStringArray(Row);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    OrgChg = OrgChg + MBString.Str_Num_Val(db_data[1]);
                }

                // The adjustment comes from the project management reports for this job number.
                AdjBdg = ProjectManagementReports.GetCostToCompleteOverUnder(db, Job);

                RptWrkLns[1] = MBString.Str_Fmt_Num(OrgBdg);
                RptWrkLns[2] = MBString.Str_Fmt_Num(OrgChg);
                RptWrkLns[3] = MBString.Str_Fmt_Num(AdjBdg);
                // Example: budget 100000, changes 5000 and adjustment −2000 give a total of
                // 103000.
                RptWrkLns[4] = MBString.Str_Fmt_Num(OrgBdg + OrgChg + AdjBdg);

                ReportUtilities.Rpt_Usg_Str(db, "bdgchg*budget,bdgchg*change,cstcmp*ovrund,bdgchg*total_", RptLns[1], RptWrkLns, ref Rpt, ref Length, ref GlobalValues.RptHdr);

                OvrLng = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rpt, ref Counter);

                // Dynamic criteria string with the user selection
                BUG_Prm = "bdglin.recnum = " + Job.ToString();
                // Each call links one column of the summary line to a separate RPF report. The
                // criteria string passed with it selects this job, and for the change column also
                // the same status and period filter.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], OvrLng, mDrillDownController, ref Counter, "", "bdgchg*budget", "06010921.RPF", BUG_Prm, true);

                BUG_Prm = "prmchg.jobnum = " + Job.ToString() + " And prmchg.status = 1 And " + periodYear;
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], OvrLng, mDrillDownController, ref Counter, "", "bdgchg*change", "06040521.RPF", BUG_Prm, true);

                BUG_Prm = "cscpln.recnum = " + Job.ToString();
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], OvrLng, mDrillDownController, ref Counter, "", "cstcmp*ovrund", "06080121.RPF", BUG_Prm, true);

                // Closes the report; unlike the invoice reports, no totals line is written here.
                ReportUtilities.Rpt_End_Rpt(db, ref Rpt);
            }
        }

        #endregion
    }
}
