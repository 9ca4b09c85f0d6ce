/*
 * Builds drill-down sub-reports that show a budget (or proposal) total, a change-order total and
 * their sum for a job, optionally narrowed to a cost code or phase. Each sub-report reads the
 * header text and filter clause from GlobalValues and pulls the job, cost code and other keys out
 * of GlobalValues.RepWhr by text search. It then sums amounts from two queries, writes a
 * three-value totals line through ReportUtilities.Rpt_Usg_Str, adds two drill-down detail sections
 * with CodedReportMiracleWorker, and closes with Rpt_End_Rpt. The static mDrillDownController
 * field is set near the start of every sub-report because the detail calls read it from there.
 * Rpt70000001 and Rpt70000002 pick a sub-report from the drill-down RPF number, and the row loops
 * check PrintingStopLight so a run can be stopped midway.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Totals the prplin.ttlprp lines and the change-order lines with status below 5 for one
        /// job and cost code, then prints both with their sum. It uses its own connection, which
        /// the using block disposes even when a stop request returns early.
        /// </summary>
        public static void Rpt70000006(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (Connection innerConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Only slots 1 to 3 are filled (proposal, change, sum); slot 0 is never set.
                string[] RptTtls = new string[4];
                string NewLines = String.Empty;
                int NewLinesCount = 0;
                int OtherStrPos = 0;
                decimal jobNumber = 0;
                int otherItemPos = 0;
                decimal costCode = 0;
                decimal prpTotal = 0;
                decimal pmcTotal = 0;

                string sSQL = String.Empty;
                string sFields = String.Empty;

                String lHdrStr = String.Empty;
                string hdrStr = String.Empty;
                int hdrBufferTTL = 0;
                String lHdrBufferLine;
                int cmCheckBoxWdt = 0;
                decimal cmStatusVal = 0;

                // This must happen before the CodedReportMiracleWorker calls below, which read the
                // static field rather than the parameter.
                mDrillDownController = drillDownController;

                // hdrStr keeps the full header for Rpt_Usg_Str, while lHdrStr is a working copy
                // that the loop consumes.
                hdrStr = GlobalValues.RptHdr;
                lHdrStr = GlobalValues.RptHdr;
                // Each pass adds the numeric value of what Str_Nxt_Str returns for 3 and a tab to
                // hdrBufferTTL, then calls Str_Nxt_Str with 2 and the line break. The loop relies
                // on these ref calls shortening lHdrStr and stops once it is empty, so an empty
                // header leaves the total at 0.
                while (lHdrStr.Length > 0)
                {
                    hdrBufferTTL = (int)(hdrBufferTTL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lHdrStr, "\t")));
                    lHdrBufferLine = MBString.Str_Nxt_Str(2, ref lHdrStr, GlobalValues.CrtLnf);
                }

                // A value of 1 from report check box 1 lets status-2 change orders into the change
                // total below.
                cmCheckBoxWdt = DDManager.GetReportCheckBox1();

                // IndexOf is zero-based, so adding 1 gives a one-based position, and adding 14
                // more lands just past the 15-character key. Example: for "prplin.recnum = 812 And
                // prplin.cstcde = 30", IndexOf is 0, otherItemPos is 1, and Substring(15) hands "
                // 812 And ..." to Str_Num_Val. If the key is missing, IndexOf gives -1, the
                // position becomes 0, and the substring starts at offset 14 of the whole clause.
                otherItemPos = (GlobalValues.RepWhr.IndexOf("prplin.recnum =") + 1);
                jobNumber = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(otherItemPos + 14));
                // The same arithmetic applies to the 15-character cost-code key, and the text
                // after it is read as costCode.
                OtherStrPos = (GlobalValues.RepWhr.IndexOf("prplin.cstcde =") + 1);
                costCode = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherStrPos + 14));

                // Every matching proposal line is summed; with no rows, prpTotal stays 0.
                sFields = "prplin.ttlprp";
                sSQL = "Select " + sFields + " From prplin Where prplin.recnum = " + jobNumber.ToString() + " And prplin.cstcde = " + costCode.ToString();

                String[] RptTtls2 = new string[2];

                RowData sRecordSet = innerConnection.ReadData(sSQL);
                List<string> result = sRecordSet.GetFieldData();
                foreach (string sRecord in result)
                {
                    // Each row is split into an array whose index 1 holds the first selected
                    // column. Every loop in this file reads its columns from index 1 upward.
                    RptTtls2 = MBString.ConvertToStringArray(sRecord);
                    // DoEvents processes pending window messages, so a stop request is seen
                    // between rows. When the light is red the method returns at once, printing no
                    // totals or detail sections and skipping Rpt_End_Rpt.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed == true)
                    {   // Check if printing has been stopped.
                        return;
                    }
                    prpTotal += MBString.Str_Num_Val(RptTtls2[1]);
                }

                // prmchg.status, pmcgln.aprprc and pmcgln.reqprc land at indexes 1, 2 and 3 of
                // each row array.
                sFields = "prmchg.status,pmcgln.aprprc,pmcgln.reqprc";
                sSQL = "Select " + sFields + " From pmcgln,prmchg,pmcgln Inner Join prmchg On prmchg.recnum = pmcgln.recnum Where prmchg.jobnum = " + jobNumber.ToString() + " And prmchg.status < 5 And pmcgln.cstcde = " + costCode.ToString();
                RptTtls2 = new String[4];
                RowData sRecordSet2 = innerConnection.ReadData(sSQL);
                List<string> results = sRecordSet2.GetFieldData();
                foreach (string sRecord in results)
                {
                    RptTtls2 = MBString.ConvertToStringArray(sRecord);
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed == true)
                    {   // Check if printing has been stopped.
                        return;
                    }
                    // Status-2 rows are skipped unless check box 1 is 1; status 1 adds aprprc and
                    // any other included status adds reqprc. The else binds to the inner if, so a
                    // skipped row adds nothing. Example: with the box at 0, rows with status 1
                    // (aprprc 500), 2 (reqprc 300) and 3 (reqprc 200) give a pmcTotal of 700; with
                    // the box at 1 it becomes 1000.
                    cmStatusVal = (int)MBString.Str_Num_Val(RptTtls2[1]);
                    if (cmStatusVal != 2 || cmCheckBoxWdt == 1)
                        if (cmStatusVal == 1)
                        {
                            pmcTotal += MBString.Str_Num_Val(RptTtls2[2]);
                        }
                        else
                        {
                            pmcTotal += MBString.Str_Num_Val(RptTtls2[3]);
                        }
                }

                // The third slot is the sum of the two totals, e.g. a proposal of 10000 and
                // changes of 700 give 10700.
                RptTtls[1] = MBString.Str_Fmt_Num(prpTotal);
                RptTtls[2] = MBString.Str_Fmt_Num(pmcTotal);
                RptTtls[3] = MBString.Str_Fmt_Num(prpTotal + pmcTotal);

                // Writes the totals line for RptLns[1] with the three label codes in the same
                // order as slots 1 to 3, and updates hdrStr, hdrBufferTTL and GlobalValues.RptHdr
                // through ref. It must run before GetBottomDetailRows, which reads the updated
                // hdrStr.
                ReportUtilities.Rpt_Usg_Str(innerConnection, "prplin*ttlprp,prmchg*change,actrec*total_", RptLns[1], RptTtls, ref hdrStr, ref hdrBufferTTL, ref GlobalValues.RptHdr);

                // NewLines and NewLinesCount are shared by both detail sections below. The count
                // is passed by ref, so the second section sees any change the first one makes.
                NewLines = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, hdrStr, ref NewLinesCount);
                // The detail filter repeats the job and cost-code filter of the proposal query,
                // and its code "prplin*ttlprp" matches the first label given to Rpt_Usg_Str.
                sFields = "prplin.recnum = " + jobNumber.ToString() + " And prplin.cstcde = " + costCode.ToString();
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "prplin*ttlprp", "06011121.RPF", sFields, true);

                // This clause repeats the job, status and cost-code conditions of the change-order
                // query and is paired with the "prmchg*change" label.
                sFields = "prmchg.jobnum = " + jobNumber.ToString() + " And prmchg.status < 5 And pmcgln.cstcde = " + costCode.ToString() + "";
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "prmchg*change", "06040422.RPF", sFields, true);

                // Closes the report using the header as updated by Rpt_Usg_Str.
                ReportUtilities.Rpt_End_Rpt(innerConnection, ref hdrStr);
            }
        }


        /// <summary>
        /// Sums every bdglin.ttlbdg line of the job across all cost codes, plus sbcgln.bdgprc of
        /// status-1 change orders up to a period taken from the filter clause. It works on the
        /// caller's connection and leaves disposal to the caller.
        /// </summary>
        public static void Budget_Changes_Over_Under_Billing_Sub_Report(Connection connection, string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] RptTtls = new string[4];
            string NewLines = String.Empty;
            int NewLinesCount = 0;
            int OtherStrPos = 0;
            decimal jobNumber = 0;
            int OtherItemPos = 0;
            string Period = String.Empty;
            decimal BdgTotal = 0;
            decimal SbcTotal = 0;

            string sSQL = String.Empty;
            string sFields = String.Empty;

            String lHdrStr = String.Empty;
            string HdrStr = String.Empty;
            int HdrBufferTTL = 0;
            String LHdrBufferLine;

            mDrillDownController = drillDownController;

            HdrStr = GlobalValues.RptHdr;
            lHdrStr = GlobalValues.RptHdr;
            while (lHdrStr.Length > 0)
            {
                HdrBufferTTL = (int)(HdrBufferTTL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lHdrStr, "\t")));
                LHdrBufferLine = MBString.Str_Nxt_Str(2, ref lHdrStr, GlobalValues.CrtLnf);
            }

            // "bdglin.recnum =" is 15 characters, so the same +1 and +14 arithmetic lands just
            // past the equals sign.
            OtherItemPos = (GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1);
            jobNumber = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherItemPos + 14));
            // "prmchg.actper <=" is 16 characters, so IndexOf + 1 + 15 starts just past "<=".
            // Period keeps everything after that point, not just a number.
            OtherStrPos = (GlobalValues.RepWhr.IndexOf("prmchg.actper <=") + 1);
            Period = GlobalValues.RepWhr.Substring(OtherStrPos + 15);
            // The result is appended after "And" in both the query and the detail filter, so it
            // has to be a complete condition on prmchg.actper.
            Period = ReportUtilities.GetPeriodYearCriteria("prmchg.actper", " <= ", Period);

            sFields = "bdglin.ttlbdg";
            // The filter is on recnum only, so budget lines of every cost code in the job are
            // summed.
            sSQL = "Select " + sFields + " From bdglin Where recnum = " + jobNumber.ToString();
            String[] RptTtls2 = new string[2];
            RowData sRecordSet = connection.ReadData(sSQL);
            List<string> result = sRecordSet.GetFieldData();
            foreach (string sRecord in result)
            {
                RptTtls2 = MBString.ConvertToStringArray(sRecord);
                // The stop check runs only between rows; a query that returns nothing never
                // reaches it.
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed == true)
                {   // Check if printing has been stopped.
                    return;
                }
                BdgTotal += MBString.Str_Num_Val(RptTtls2[1]);
            }

            sFields = "sbcgln.bdgprc";
            sSQL = "Select " + sFields + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + jobNumber.ToString() + " And prmchg.status = 1 And " + Period;
            RptTtls2 = new String[2];

            RowData sRecordSet2 = connection.ReadData(sSQL);
            List<string> results = sRecordSet2.GetFieldData();
            foreach (string sRecord in results)
            {
                RptTtls2 = MBString.ConvertToStringArray(sRecord);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed == true)
                {   // Check if printing has been stopped.
                    return;
                }
                SbcTotal += MBString.Str_Num_Val(RptTtls2[1]);
            }

            // Slots 1 to 3 hold the budget, the change and their sum.
            RptTtls[1] = MBString.Str_Fmt_Num(BdgTotal);
            RptTtls[2] = MBString.Str_Fmt_Num(SbcTotal);
            RptTtls[3] = MBString.Str_Fmt_Num(BdgTotal + SbcTotal);

            // These three bdgchg label codes are shared by every budget sub-report in this file.
            ReportUtilities.Rpt_Usg_Str(connection, "bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], RptTtls, ref HdrStr, ref HdrBufferTTL, ref GlobalValues.RptHdr);

            NewLines = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrStr, ref NewLinesCount);
            sFields = "bdglin.recnum = " + jobNumber.ToString();
            // "06010921.RPF" for budget lines and "06040521.RPF" for change orders are the detail
            // definitions every budget sub-report here uses.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*budget", "06010921.RPF", sFields, true);

            sFields = "prmchg.jobnum = " + jobNumber.ToString() + " And prmchg.status = 1 And " + Period;
            // The detail filter repeats the job, status-1 and period conditions of the change
            // query, so the drill-down lists the rows behind the change total.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*change", "06040521.RPF", sFields, true);

            ReportUtilities.Rpt_End_Rpt(connection, ref HdrStr);
        }


        /// <summary>
        /// Totals budget and status-1 change-order amounts for one job and cost code, narrowed
        /// further when the filter clause contains a bdglin.phsnum condition.
        /// </summary>
        public static void Budget_Changes_Job_Summary_Sub_Report(Connection connection, string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] RptTtls = new string[4];
            string NewLines = String.Empty;
            int NewLinesCount = 0;
            int OtherStrPos = 0;
            decimal jobNumber = 0;
            int OtherItemPos = 0;
            decimal costCode = 0;
            int phsStrPos = 0;
            string phsStr = String.Empty;
            decimal BdgTotal = 0;
            decimal SbcTotal = 0;

            string sSQL = String.Empty;
            string sFields = String.Empty;
            string phsSQL = String.Empty;

            String lHdrStr = String.Empty;
            string HdrStr = String.Empty;
            int HdrBufferTTL = 0;
            String LHdrBufferLine;

            mDrillDownController = drillDownController;

            HdrStr = GlobalValues.RptHdr;
            lHdrStr = GlobalValues.RptHdr;
            while (lHdrStr.Length > 0)
            {
                HdrBufferTTL = (int)(HdrBufferTTL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lHdrStr, "\t")));
                LHdrBufferLine = MBString.Str_Nxt_Str(2, ref lHdrStr, GlobalValues.CrtLnf);
            }

            OtherItemPos = (GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1);
            jobNumber = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherItemPos + 14));
            OtherStrPos = (GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1);
            costCode = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherStrPos + 14));
            // The one-based position is 0 only when "bdglin.phsnum" is absent, which the check
            // below relies on.
            phsStrPos = (GlobalValues.RepWhr.IndexOf("bdglin.phsnum") + 1);

            if (phsStrPos > 0)
            {
                // phsStrPos - 1 is the zero-based index, so phsStr is the rest of the clause from
                // the key to the end, including anything after the phase condition. Example: for
                // "bdglin.recnum = 5 And bdglin.cstcde = 20 And bdglin.phsnum = 3", phsStr becomes
                // "bdglin.phsnum = 3".
                phsStr = GlobalValues.RepWhr.Substring(phsStrPos - 1);
            }

            sFields = "bdglin.ttlbdg";
            sSQL = "Select " + sFields + " From bdglin Where recnum = " + jobNumber.ToString() + " And cstcde = " + costCode.ToString();

            if (phsStr.Length > 0)
            {
                sSQL += " And " + phsStr;
                // The change-order query filters on prmchg, so its copy renames every
                // bdglin.phsnum to prmchg.phsnum; "bdglin.phsnum = 3" becomes "prmchg.phsnum = 3".
                phsSQL = phsStr.Replace("bdglin.phsnum", "prmchg.phsnum");
            }

            String[] RptTtls2 = new string[2];
            RowData sRecordSet = connection.ReadData(sSQL);
            List<string> result = sRecordSet.GetFieldData();
            foreach (string sRecord in result)
            {
                RptTtls2 = MBString.ConvertToStringArray(sRecord);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed == true)
                {   // Check if printing has been stopped.
                    return;
                }
                BdgTotal += MBString.Str_Num_Val(RptTtls2[1]);
            }

            sFields = "sbcgln.bdgprc";
            // Without a phase clause, all status-1 change-order lines of the job on this cost code
            // are summed.
            sSQL = "Select " + sFields + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + jobNumber.ToString() + " And sbcgln.cstcde = " + costCode.ToString() + " And prmchg.status = 1";

            if (phsSQL.Length > 0)
            {
                sSQL += " And " + phsSQL;
            }

            RptTtls2 = new String[2];
            RowData sRecordSet2 = connection.ReadData(sSQL);
            List<string> results = sRecordSet2.GetFieldData();
            foreach (string sRecord in results)
            {
                RptTtls2 = MBString.ConvertToStringArray(sRecord);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed == true)
                {   // Check if printing has been stopped.
                    return;
                }
                SbcTotal += MBString.Str_Num_Val(RptTtls2[1]);
            }

            RptTtls[1] = MBString.Str_Fmt_Num(BdgTotal);
            RptTtls[2] = MBString.Str_Fmt_Num(SbcTotal);
            RptTtls[3] = MBString.Str_Fmt_Num(BdgTotal + SbcTotal);

            ReportUtilities.Rpt_Usg_Str(connection, "bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], RptTtls, ref HdrStr, ref HdrBufferTTL, ref GlobalValues.RptHdr);
            NewLines = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrStr, ref NewLinesCount);

            // The detail filters take the same optional clauses as the totals queries: phsStr for
            // budget lines and phsSQL for change orders.
            sFields = "bdglin.recnum = " + jobNumber.ToString() + " And bdglin.cstcde = " + costCode.ToString();

            if (phsStr.Length > 0)
            {
                sFields += " And " + phsStr.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*budget", "06010921.RPF", sFields, true);

            sFields = "prmchg.jobnum = " + jobNumber.ToString() + " And sbcgln.cstcde = " + costCode.ToString() + " And prmchg.status = 1";

            if (phsSQL.Length > 0)
            {
                sFields += " And " + phsSQL;
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*change", "06040521.RPF", sFields, true);

            ReportUtilities.Rpt_End_Rpt(connection, ref HdrStr);
        }


        /// <summary>
        /// Totals one job and cost code, taking the change amount from
        /// Read_Change_Order_Amount_For_CostCode rather than from a query here. It opens its own
        /// connection, disposed by the using block.
        /// </summary>
        public static void Budget_Changes_Job_Settlement_Sub_Report(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (Connection innerConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] RptTtls = new string[4];
                string NewLines = String.Empty;
                int NewLinesCount = 0;
                int OtherStrPos = 0;
                decimal jobNumber = 0;
                int OtherItemPos = 0;
                decimal costCode = 0;
                decimal BdgTotal = 0;
                decimal SbcTotal = 0;

                string sSQL = String.Empty;
                string sFields = String.Empty;
                String lHdrStr = String.Empty;
                string HdrStr = String.Empty;
                int HdrBufferTTL = 0;
                String LHdrBufferLine;

                mDrillDownController = drillDownController;

                HdrStr = GlobalValues.RptHdr;
                lHdrStr = GlobalValues.RptHdr;
                while (lHdrStr.Length > 0)
                {
                    HdrBufferTTL = (int)(HdrBufferTTL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lHdrStr, "\t")));
                    LHdrBufferLine = MBString.Str_Nxt_Str(2, ref lHdrStr, GlobalValues.CrtLnf);
                }

                OtherItemPos = (GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1);
                jobNumber = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherItemPos + 14));
                OtherStrPos = (GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1);
                costCode = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherStrPos + 14));

                sFields = "bdglin.ttlbdg";
                sSQL = "Select " + sFields + " From bdglin Where recnum = " + jobNumber.ToString() + " And cstcde = " + costCode.ToString();

                String[] RptTtls2 = new string[2];
                RowData sRecordSet = innerConnection.ReadData(sSQL);
                List<string> result = sRecordSet.GetFieldData();
                foreach (string sRecord in result)
                {
                    RptTtls2 = MBString.ConvertToStringArray(sRecord);
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed == true)
                    {   // Check if printing has been stopped.
                        return;
                    }
                    BdgTotal += MBString.Str_Num_Val(RptTtls2[1]);
                }

                // One more stop check runs before the change-order read, because the loop above
                // checks only between rows and does not run at all when there are none.
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed == true)
                {   // Check if printing has been stopped.
                    return;
                }

                // Passes 0 for the check-box argument, the phase flag and the phase number, and
                // true as the last flag. SbcTotal is filled through ref.
                Read_Change_Order_Amount_For_CostCode(innerConnection, jobNumber, costCode, 0, ref SbcTotal, 0, 0, true);

                RptTtls[1] = MBString.Str_Fmt_Num(BdgTotal);
                RptTtls[2] = MBString.Str_Fmt_Num(SbcTotal);
                RptTtls[3] = MBString.Str_Fmt_Num(BdgTotal + SbcTotal);

                ReportUtilities.Rpt_Usg_Str(innerConnection, "bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], RptTtls, ref HdrStr, ref HdrBufferTTL, ref GlobalValues.RptHdr);
                NewLines = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrStr, ref NewLinesCount);

                sFields = "bdglin.recnum = " + jobNumber.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*budget", "06010921.RPF", sFields, true);

                // The settlement detail adds prmchg.upgrde = 0 to the status-1 filter.
                sFields = "prmchg.jobnum = " + jobNumber.ToString() + " And sbcgln.cstcde = " + costCode.ToString() + " And prmchg.status = 1 And prmchg.upgrde = 0";

                ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*change", "06040521.RPF", sFields, true);

                ReportUtilities.Rpt_End_Rpt(innerConnection, ref HdrStr);
            }
        }


        /// <summary>
        /// Totals budget and change-order amounts for one job and cost code, with an optional phase
        /// filter controlled by report check box 4.
        /// </summary>
        public static void Budget_Changes_Sub_Report(Connection connection, string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] RptTtls = new string[4];
            string NewLines = String.Empty;
            int NewLinesCount = 0;
            int OtherStrPos = 0;
            decimal jobNumber = 0;
            int OtherItemPos = 0;
            decimal costCode = 0;
            int phsStrPos = 0;
            decimal phaseNumber = 0;
            decimal BdgTotal = 0;
            decimal SbcTotal = 0;
            int cmCheckBoxWdt = 0;
            int phsCheckBoxWdt = 0;

            string sSQL = String.Empty;
            string sFields = String.Empty;

            String lHdrStr = String.Empty;
            string HdrStr = String.Empty;
            int HdrBufferTTL = 0;
            String LHdrBufferLine;

            // Both check boxes are read first. Box 4 set to 1 turns on phase filtering in every
            // query and detail clause below, while box 1 is only passed on to
            // Read_Change_Order_Amount_For_CostCode.
            cmCheckBoxWdt = DDManager.GetReportCheckBox1();
            phsCheckBoxWdt = DDManager.GetReportCheckBox4();

            mDrillDownController = drillDownController;

            HdrStr = GlobalValues.RptHdr;
            lHdrStr = GlobalValues.RptHdr;
            while (lHdrStr.Length > 0)
            {
                HdrBufferTTL = (int)(HdrBufferTTL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lHdrStr, "\t")));
                LHdrBufferLine = MBString.Str_Nxt_Str(2, ref lHdrStr, GlobalValues.CrtLnf);
            }

            OtherItemPos = (GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1);
            jobNumber = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherItemPos + 14));
            OtherStrPos = (GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1);
            costCode = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(OtherStrPos + 14));

            // phaseNumber stays 0 unless box 4 is 1, and then no phase condition is added
            // anywhere. "bdglin.phsnum =" is also 15 characters.
            if (phsCheckBoxWdt == 1)
            {
                phsStrPos = (GlobalValues.RepWhr.IndexOf("bdglin.phsnum =") + 1);
                phaseNumber = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(phsStrPos + 14));
            }

            sFields = "bdglin.ttlbdg";
            sSQL = "Select " + sFields + " From bdglin Where recnum = " + jobNumber.ToString() + " And cstcde = " + costCode.ToString();

            if (phsCheckBoxWdt == 1)
            {
                // The bare phsnum refers to bdglin, the only table in this query.
                sSQL = sSQL + " And phsnum = " + phaseNumber.ToString();
            }

            String[] RptTtls2 = new string[2];
            RowData sRecordSet = connection.ReadData(sSQL);
            List<string> result = sRecordSet.GetFieldData();
            foreach (string sRecord in result)
            {
                RptTtls2 = MBString.ConvertToStringArray(sRecord);
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed == true)
                {   // Check if printing has been stopped.
                    return;
                }
                BdgTotal += MBString.Str_Num_Val(RptTtls2[1]);
            }

            // The change read runs after the budget loop, so a stop request made during it is seen
            // only by the check that follows.
            Read_Change_Order_Amount_For_CostCode(connection, jobNumber, costCode, cmCheckBoxWdt, ref SbcTotal, phsCheckBoxWdt, phaseNumber, false);

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed == true)
            {   // Check if printing has been stopped.
                return;
            }

            RptTtls[1] = MBString.Str_Fmt_Num(BdgTotal);
            RptTtls[2] = MBString.Str_Fmt_Num(SbcTotal);
            RptTtls[3] = MBString.Str_Fmt_Num(BdgTotal + SbcTotal);
            ReportUtilities.Rpt_Usg_Str(connection, "bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], RptTtls, ref HdrStr, ref HdrBufferTTL, ref GlobalValues.RptHdr);
            NewLines = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrStr, ref NewLinesCount);

            sFields = "bdglin.recnum = " + jobNumber.ToString() + " And bdglin.cstcde = " + costCode.ToString();

            if (phsCheckBoxWdt == 1)
            {
                sFields = sFields + " And bdglin.phsnum = " + phaseNumber.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*budget", "06010921.RPF", sFields, true);

            // This change-order detail uses status below 5, while the summary, billing and
            // settlement variants use status = 1.
            sFields = "prmchg.jobnum = " + jobNumber.ToString() + " And sbcgln.cstcde = " + costCode.ToString() + " And prmchg.status < 5";
            if (phsCheckBoxWdt == 1)
            {
                sFields = sFields + " And prmchg.phsnum = " + phaseNumber.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], NewLines, DrillDownReports.mDrillDownController, ref NewLinesCount, "", "bdgchg*change", "06040521.RPF", sFields, true);

            ReportUtilities.Rpt_End_Rpt(connection, ref HdrStr);
        }


        /// <summary>
        /// Routes a committed-cost drill-down by RPF number to one of two sub-reports on a
        /// connection opened here and disposed on return; any other number does nothing.
        /// drillDownController is a ref parameter but is only read here.
        /// </summary>
        public static void Rpt70000002(string[] RptLns, ref ZalriRix.DrillDown.Controller drillDownController)
        {
            using (Connection innerConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                String rptNumber = DDManager.GetDrillDownReportRpfNumber();

                // 06011231 and 06011221 also appear in Rpt70000001, so the same RPF number leads
                // to a committed-cost or a budget-change sub-report depending on which entry point
                // is called.
                switch (rptNumber)
                {
                    case "06011231":
                    case "06011221":
                    case "06011251":
                    case "06011261":
                        Committed_Cost_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                    case "06011341":
                        Job_Settlement_Committed_Cost_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                }
            }
        }

        /// <summary>
        /// Routes a budget-change drill-down by RPF number to the matching sub-report, sharing one
        /// connection that is disposed on return; unlisted numbers do nothing.
        /// </summary>
        public static void Rpt70000001(string[] RptLns, ref ZalriRix.DrillDown.Controller drillDownController)
        {
            using (Connection innerConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                String rptNumber = DDManager.GetDrillDownReportRpfNumber();

                switch (rptNumber)
                {
                    case "06011231":
                    case "06011221":
                    case "06011321":
                    case "06011326":
                        Budget_Changes_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                    case "06010431":
                        Budget_Changes_For_CostType_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                    case "06010131":
                        Budget_Changes_For_All_CostType_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                    case "06010451":
                        Budget_Changes_Job_Summary_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                    case "06010521":
                        Budget_Changes_Current_Cost_Summary_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                    case "06010721":
                    case "06010731":
                    case "06010821":
                        Budget_Changes_Over_Under_Billing_Sub_Report(innerConnection, RptLns, drillDownController);
                        break;
                    // The settlement sub-report takes no connection and opens its own, so a second
                    // connection is open alongside innerConnection while it runs.
                    case "06011341":
                        Budget_Changes_Job_Settlement_Sub_Report(RptLns, drillDownController);
                        break;
                }
            }
        }
    }
}
