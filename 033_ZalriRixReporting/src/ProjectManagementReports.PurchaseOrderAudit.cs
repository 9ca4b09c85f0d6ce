/*
 * Produces purchase order audit reports in a short form (Rpt06060321) and a longer form
 * (Rpt06060331), plus a helper that sums a budget column and a price formatter. Each report
 * validates its field list, adds up a number from the report header, reads rows from
 * GlobalValues.RptSql in an order chosen by GlobalValues.RptOpt, and hands each row to a per-order
 * print routine. That routine moves a shared row index forward by reference. Under option 2 rows
 * are grouped by job and under option 3 by vendor, with a subtotal after each group and report
 * totals at the end. The shared static drill-down controller and the global RptHdr are passed by
 * reference to every print routine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEREN = NorveTor;
using S100CSQL = NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.DataAccess;

using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        #region Global Variables

        /// <summary>
        /// Shared by every report in this class: each two-argument report entry point overwrites it
        /// with its argument (null when reached through a one-argument overload) and passes it by
        /// reference to POAudit_PrtPchOrd.
        /// </summary>
        public static ZalriRix.DrillDown.Controller mDrillDownController;

        #endregion Global Variables

        #region Private Results Functions

        /// <summary>
        /// Returns the sum of bdglin.ttlbdg over every bdglin row whose recnum equals Job, read
        /// through the given open connection; it returns zero when no row matches.
        /// </summary>
        private static decimal Red_Jbg(RENBEREN.SQL.Connection connection, decimal Job)
        {
            #region Error Handling
            try
            {
                #endregion

                decimal Job_Red_Jbg;
                Job_Red_Jbg = Decimal.Zero;

                string JobFld = String.Empty;
                string SqlCmd = String.Empty;
                Job_Red_Jbg = Decimal.Zero;
                JobFld = "bdglin.ttlbdg";

                // Job is embedded in the SQL text through decimal.ToString, so a value such as 105
                // yields "Where recnum = 105".
                SqlCmd = "Select " + JobFld +
                        " From bdglin Where recnum = " + Job.ToString();

                string[] read1 = new string[2];
                ZalriRix.DataAccess.RowData read = connection.ReadData(SqlCmd);
                List<string> rowArray = read.GetFieldData();
                foreach (string row in rowArray)
                {
                    read1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(row); 
                    // The converted row is read at index 1 (written as 2 - 1), where this code
                    // expects the single selected column; Str_Num_Val turns it into a decimal that
                    // is added to the running sum.
                    Job_Red_Jbg += ZalriRix.StringUtilities.MBString.Str_Num_Val(read1[2 - 1]);
                }
                return Job_Red_Jbg;
                #region Error Handling
            }
            catch (ZalriRix.ReportManager.CustomErrorException e)
            {
                // The two report exception types are logged and rethrown unchanged, so callers can
                // still tell a no-records case from other failures.
                Log.Exception(e, String.Empty, String.Empty);
                throw e;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                Log.Exception(ex, String.Empty, String.Empty);
                throw ex;
            }
            catch (Exception caughtEx)
            {
                Log.Exception(caughtEx, String.Empty, String.Empty);
                // Any other exception is logged and then wrapped in a CustomErrorException whose
                // message starts with the method name, so callers only ever see the two report
                // exception types.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Red_Jbg. " + caughtEx.Message);
            }
            #endregion

        }
        #endregion

        /// <summary>
        /// Runs the report with no drill-down controller, which clears mDrillDownController for
        /// this run.
        /// </summary>
        public static void Rpt06060321(string[] RptLns)
        {
            Rpt06060321(RptLns, null);
        }
        /// <summary>
        /// Builds and prints the short purchase order audit into RptLns. Failures surface as
        /// NoRecordsFoundException or CustomErrorException. A false result from Rpt_Chk_Scr or a
        /// stop request returns quietly with PrintingStopLight.IsRed set.
        /// </summary>
        public static void Rpt06060321(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] Blank_Ary = new string[0];
            string[] Data_Ary = new string[0]; string[] Ary = new string[11];
            string[] Ttl_Ary = new string[2 + 1];

            string AllFld = String.Empty;
            string CalcFld = String.Empty;
            string WhrFld = String.Empty;

            string SqlCmd = String.Empty;
            string totalHeader = String.Empty;
            string headerLines = String.Empty;
            int poundSign = 0;
            string Lth = String.Empty;

            string TmpLine = String.Empty;

            int Cnt = 0; int j = 0;
            string Tag1 = String.Empty;
            string Tag2 = String.Empty;

            string Tag3 = String.Empty;
            string Tag4 = String.Empty;

            decimal Job_Num; decimal Old_Job;
            decimal Ven_Num; decimal Old_Ven;
            string Ven_Nme = String.Empty;
            string Ord_Nme = String.Empty;

            decimal PchTtl = 0;
            decimal JbgTtl = 0;

            string Fmt_Str = String.Empty;
            string Num_Str = String.Empty;
            string Str = String.Empty;

            decimal PchSubTot = 0;
            decimal BdgSubTot = 0;

            bool AnyMatches = false;

            string[] ColWid = null;
            decimal[] RunTtl = new Decimal[0];
            decimal[] PerRun = new Decimal[0];
            decimal[] VndTot = new Decimal[0];
            decimal[] JobTot = new Decimal[0];

            string RptHdr = String.Empty;
            int RptWid = 0;

            // The controller is stored before the try block so that even an early return leaves
            // the static field matching this run.
            mDrillDownController = drillDownController;

            #region Error Handling
            try
            {
                #endregion

                //*** Check Options For What Fields Are Included ***

                //*** Report Setup ***

                ZalriRix.DataAccess.DatabaseConnection db = ZalriRix.DataAccess.DatabaseConnection.singleton;
                // The using block disposes the connection on every exit path, including the early
                // returns on a stop request and the thrown exceptions.
                using(NorveTor.SQL.Connection connection = db.Database.CreateConnection())
                {

                    AllFld = ZalriRix.ReportManager.GlobalValues.AllFld;

                    // The purchase line columns are always appended. The job name or vendor name
                    // column is added only for the grouping that prints it in group titles.
                    AllFld = AllFld + ",apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";

                    if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)
                    {
                        AllFld += ",actrec.jobnme";
                    }
                    if (ZalriRix.ReportManager.GlobalValues.RptOpt == 3)
                    {
                        AllFld += ",actpay.vndnme";
                    }

                    // The calculated-field and where-field fragments are appended after the base
                    // list, so the check below sees every column the report will use.
                    CalcFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    WhrFld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

                    AllFld = AllFld + CalcFld + WhrFld;


                    // Rpt_Chk_Scr takes AllFld by reference. A result of -1 sets the stop light
                    // and ends the report before any query runs or any line is printed.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // totalHeader starts as the full header text. headerLines is a working copy
                    // that the loop below consumes.
                    totalHeader = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    headerLines = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // Each pass relies on the second Str_Nxt_Str call shortening headerLines by
                    // reference; without that the loop would never end.
                    while (headerLines.Length > 0)
                    {
                        // The value taken with a tab delimiter on each header line is converted to
                        // a number and added to poundSign, which every print routine then receives
                        // by reference.
                        poundSign = poundSign + (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref headerLines, "\t"));
                        Lth = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref headerLines, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // Each option appends its own Order By to the stored query. The grouping loops
                    // depend on rows of one job or one vendor being adjacent.
                    string SqlCmd1 = ZalriRix.ReportManager.GlobalValues.RptSql;



                    //*** Report Body ***
                    switch (ZalriRix.ReportManager.GlobalValues.RptOpt)
                    {
                        case 1:
                            
                            // Option 1 sorts only by purchase order record number and prints no
                            // subtotals.
                            SqlCmd1 += " Order By pchord.recnum";

                            // TmpLine receives a comma-separated text from the read; its comma
                            // count is used below to size the row arrays.
                            ZalriRix.DataAccess.RowData read1 = connection.ReadData(SqlCmd1, false, out TmpLine, false, false);

                            List<string> fieldData1 = read1.GetFieldData();

                            Cnt = fieldData1.Count;

                            // The field count is commas plus one. For "a,b,c" that gives 2 + 1 =
                            // 3, and the arrays are created with length 4, so indices 1 through 3
                            // are valid.
                            j = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(TmpLine, ",") + 1;
                            Blank_Ary = new string[j + 1];
                            Data_Ary = new string[j + 1];
                            // An empty result sets the stop light and throws
                            // NoRecordsFoundException, which the catch below logs and rethrows.
                            if (Cnt == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }

                            // The loop has no increment: POAudit_PrtPchOrd advances ndx by
                            // reference, and the loop ends only when that routine moves ndx to or
                            // past the row count.
                            for (int ndx = 0; ndx < fieldData1.Count; )
                            {
                                Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData1[ndx]);
                                // Lets the window process pending events between orders. A stop
                                // request that sets PrintingStopLight.IsRed is then seen at once,
                                // and the report returns without totals or Rpt_End_Rpt.
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // Prints the order starting at row ndx and updates the grand
                                // totals (PchTtl, JbgTtl), the group subtotals (PchSubTot,
                                // BdgSubTot), AnyMatches and the report header state, all by
                                // reference.
                                POAudit_PrtPchOrd(connection, ColWid, RunTtl, PerRun, VndTot, JobTot, ref Data_Ary, Ary, ZalriRix.ReportManager.GlobalValues.RptOpt, Ttl_Ary, ref AnyMatches, fieldData1, ref ndx, ref PchTtl, ref JbgTtl, ref PchSubTot, ref BdgSubTot, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign, ref mDrillDownController, ref RptHdr, ref RptWid);


                            }
                            break;
                        case 2:
                            // Option 2 sorts by job and then by purchase order, so each job's
                            // orders arrive as one run.
                            SqlCmd1 += " Order By pchord.jobnum, pchord.recnum";

                            ZalriRix.DataAccess.RowData read2 = connection.ReadData(SqlCmd1, false, out TmpLine, false, false);

                            List<string> fieldData2 = read2.GetFieldData();

                            Cnt = fieldData2.Count;

                            j = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(TmpLine, ",") + 1;
                            Blank_Ary = new string[j + 1];
                            Data_Ary = new string[j + 1];
                            if (Cnt == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }

                            for (int ndx = 0; ndx < fieldData2.Count; )
                            {
                                Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData2[ndx]);
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // In this report the job number is at Data_Ary[9] and the vendor
                                // number at Data_Ary[10]. The group's job is captured once and
                                // compared with each following row.
                                Old_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[9]); Job_Num = Old_Job;
                                // The group title is the job number, two spaces and the job name
                                // looked up from actrec by recnum.
                                Ttl_Ary[1] = Old_Job.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", Old_Job.ToString(), "recnum");
                                // Inner loop: one pass per purchase order within the current job.
                                // It ends when the next row's job differs or the rows run out.
                                while (Job_Num == Old_Job)
                                {
                                    Old_Ven = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[10]); Ven_Num = Old_Ven;
                                    // Orders with a vendor number of zero or less get an empty
                                    // second title line rather than a vendor lookup.
                                    if (Old_Ven > Decimal.Zero)
                                    {
                                        Ttl_Ary[2] = Old_Ven.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", Old_Ven.ToString(), "recnum");
                                    }
                                    else
                                    {
                                        Ttl_Ary[2] = String.Empty;
                                    }
                                    POAudit_PrtPchOrd(connection, ColWid, RunTtl, PerRun, VndTot, JobTot, ref Data_Ary, Ary, ZalriRix.ReportManager.GlobalValues.RptOpt, Ttl_Ary, ref AnyMatches, fieldData2, ref ndx, ref PchTtl, ref JbgTtl, ref PchSubTot, ref BdgSubTot , RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr , ref totalHeader , ref poundSign, ref mDrillDownController, ref RptHdr, ref RptWid);
                                    // After the print routine has moved ndx, the next row is read
                                    // ahead only to get its job number. The outer loop converts
                                    // that row again on its next pass.
                                    if (ndx < fieldData2.Count)
                                    {
                                        Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData2[ndx]);
                                        Job_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[9]);
                                    }
                                    else
                                    {
                                        // Past the last row, -1 is stored so the comparison with
                                        // Old_Job fails and the final job's group closes.
                                        Job_Num = -1;
                                    }
                                }
                                // Printed once per job after all its orders; the subtotal
                                // accumulators are passed by reference.
                                POAudit_PrtSubTTl(connection, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader , ref poundSign, Ttl_Ary, ref PchSubTot, ref BdgSubTot, Ary);

                            }
                            break;
                        case 3:
                            // Option 3 mirrors option 2 with the roles swapped: vendor is the
                            // outer group and the job fills the second title line.
                            SqlCmd1 += " Order By pchord.vndnum, pchord.recnum";

                            ZalriRix.DataAccess.RowData read3 = connection.ReadData(SqlCmd1, false, out TmpLine, false, false);

                            List<string> fieldData3 = read3.GetFieldData();
                            Cnt = fieldData3.Count;

                            j = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(TmpLine, ",") + 1;
                            Blank_Ary = new string[j + 1];
                            Data_Ary = new string[j + 1];
                            if (Cnt == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }

                            for (int ndx = 0; ndx < fieldData3.Count; )
                            {
                                Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData3[ndx]);
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // The vendor number comes from Data_Ary[10], the same index option
                                // 2 uses for its vendor lookup.
                                Old_Ven = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[10]); Ven_Num = Old_Ven;
                                Ttl_Ary[1] = Old_Ven.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", Old_Ven.ToString(), "recnum");
                                while (Ven_Num == Old_Ven)
                                {
                                    // A job number of zero or less leaves the second title line
                                    // empty.
                                    Old_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[9]); Job_Num = Old_Job;
                                    if (Old_Job > Decimal.Zero)
                                    {
                                        Ttl_Ary[2] = Old_Job.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", Old_Job.ToString(), "recnum");
                                    }
                                    else
                                    {
                                        Ttl_Ary[2] = "";
                                    }
                                    POAudit_PrtPchOrd(connection, ColWid, RunTtl, PerRun, VndTot, JobTot, ref Data_Ary, Ary, ZalriRix.ReportManager.GlobalValues.RptOpt, Ttl_Ary, ref AnyMatches, fieldData3, ref ndx, ref PchTtl, ref JbgTtl, ref PchSubTot, ref BdgSubTot , RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign, ref mDrillDownController, ref RptHdr, ref RptWid);
                                    if (ndx < fieldData3.Count)
                                    {
                                        Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData3[ndx]); 
                                        Ven_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[10]);
                                    }
                                    else
                                    {
                                        // Setting -1 after the last row ends the inner loop for
                                        // the final vendor.
                                        Ven_Num = -1;
                                    }
                                }
                                // One vendor subtotal block per vendor group.
                                POAudit_PrtSubTTl(connection, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign, Ttl_Ary, ref PchSubTot, ref BdgSubTot, Ary);

                            }
                            break;
                    }

                    //*** Report Ending ***

                    POAudit_PrtRptTtl(connection, Ary, PchTtl, JbgTtl, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr , ref totalHeader , ref poundSign, Ttl_Ary, AnyMatches);
                    // Called only after the report totals have printed. It is skipped by any early
                    // return or exception above.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref totalHeader);
                }
                #region Error Handling
            }
            catch (ZalriRix.ReportManager.CustomErrorException e)
            {
                // Known report exceptions keep their type; anything else becomes a
                // CustomErrorException naming this report.
                Log.Exception(e, String.Empty, String.Empty);
                throw e;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                Log.Exception(ex, String.Empty, String.Empty);
                throw ex;
            }
            catch (Exception caughtEx)
            {
                Log.Exception(caughtEx, String.Empty, String.Empty);
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06060321. " + caughtEx.Message);
            }
            #endregion
        }
        /// <summary>
        /// Formats a number with six decimals and group separators, or returns an empty string when
        /// its size is 0.005 or less. For example, 1234.5 gives "1,234.500000", -0.01 gives
        /// "-0.010000", and both 0.005 and 0.004 give "".
        /// </summary>
        private static string Rpt_Fmt_Prc(decimal Nbr)
        {

            string Fmt_Str = string.Empty;
            #region Error Handling
            try
            {
                #endregion

                Fmt_Str = String.Empty;
                // The comparison is strict, so a value of exactly 0.005 also prints as blank.
                if (Math.Abs(Nbr) > ((decimal)0.005))
                {
                    Fmt_Str = Nbr.ToString("###,###,###,##0.000000");
                }

                return Fmt_Str;
                #region Error Handling
            }
            catch (Exception caughtEx)
            {
                Log.Exception(caughtEx, String.Empty, String.Empty);
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt_Fmt_Prc. " + caughtEx.Message);
            }
            #endregion

        }

        /// <summary>
        /// Runs the long-form audit with no drill-down controller.
        /// </summary>
        public static void Rpt06060331(string[] RptLns)
        {
            Rpt06060331(RptLns, null);
        }
        /// <summary>
        /// Long-form purchase order audit. Its flow matches Rpt06060321, but the job and vendor
        /// numbers sit one column later, and the POAuditLng routines also carry the PchRpt and
        /// BdgRpt accumulators.
        /// </summary>
        public static void Rpt06060331(string[] RptLns , ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] Blank_Ary = new string[0];
            string[] Data_Ary = new string[0]; string[] Ary = new string[11];
            string[] Ttl_Ary = new string[2 + 1];

            string AllFld = String.Empty;
            string CalcFld = String.Empty;
            string WhrFld = String.Empty;

            string SqlCmd = String.Empty;
            string totalHeader = String.Empty;
            string headerLines = String.Empty;
            int poundSign = 0;
            string Lth = String.Empty;

            string TmpLine = string.Empty;

            int Cnt = 0; int j = 0;
            string Tag1 = String.Empty;
            string Tag2 = String.Empty;

            string Tag3 = String.Empty;
            string Tag4 = String.Empty;

            decimal Job_Num; decimal Old_Job;
            decimal Ven_Num; decimal Old_Ven;
            string Ven_Nme = String.Empty;
            string Ord_Nme = String.Empty;

            decimal PchTtl = 0;
            decimal JbgTtl = 0;

            string Fmt_Str = String.Empty;
            string Num_Str = String.Empty;
            string Str = String.Empty;

            decimal PchSubTot = 0;
            decimal BdgSubTot = 0;

            decimal PchRpt = 0;
            decimal BdgRpt = 0;

            bool AnyMatches = false;

            string[] ColWid = null;
            decimal[] RunTtl = new Decimal[0];
            decimal[] PerRun = new Decimal[0];
            decimal[] VndTot = new Decimal[0];
            decimal[] JobTot = new Decimal[0];

            string RptHdr = String.Empty;
            int RptWid = 0;

            // As in the short form, the static controller is set before anything else, even if the
            // report then stops early.
            mDrillDownController = drillDownController;

            #region Error Handling
            try
            {
                #endregion

                //*** Check Options For What Fields Are Included ***
                ZalriRix.DataAccess.DatabaseConnection db = ZalriRix.DataAccess.DatabaseConnection.singleton;
                
                using(NorveTor.SQL.Connection connection = db.Database.CreateConnection())
                {

                    AllFld = ZalriRix.ReportManager.GlobalValues.AllFld;

                    // The same field list is built as in the short form, so the Rpt_Chk_Scr check
                    // covers the same columns plus this report's calculated and where fields.
                    AllFld = AllFld + ",apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";

                    if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)
                    {
                        AllFld += ",actrec.jobnme";
                    }
                    if (ZalriRix.ReportManager.GlobalValues.RptOpt == 3)
                    {
                        AllFld += ",actpay.vndnme";
                    }

                    CalcFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    WhrFld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

                    AllFld = AllFld + CalcFld + WhrFld;


                    // A result of -1 from the field check sets the stop light and leaves before
                    // the query runs.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    totalHeader = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    headerLines = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // This loop accumulates poundSign from the header and depends on Str_Nxt_Str
                    // consuming headerLines.
                    while (headerLines.Length > 0)
                    {
                        poundSign = poundSign + (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref headerLines, "\t"));
                        Lth = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref headerLines, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // The base query comes from GlobalValues.RptSql. Only the Order By differs
                    // between the options.
                    string SqlCmd1 = ZalriRix.ReportManager.GlobalValues.RptSql;



                    //*** Report Body ***
                    switch (ZalriRix.ReportManager.GlobalValues.RptOpt)
                    {
                        case 1:
                            SqlCmd1 += " Order By pchord.recnum";

                            ZalriRix.DataAccess.RowData read1 = connection.ReadData(SqlCmd1, false, out TmpLine, false, false);

                            List<string> fieldData1 = read1.GetFieldData();
                            Cnt = fieldData1.Count;

                            // The field count taken from TmpLine sizes the arrays one slot larger,
                            // so indices 1 through the field count are valid.
                            j = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(TmpLine, ",") + 1;
                            Blank_Ary = new string[j + 1];
                            Data_Ary = new string[j + 1];
                            if (Cnt == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }

                            // ndx is advanced only inside POAuditLng_PrtPchOrd, which must consume
                            // at least one row per call for this loop to end.
                            for (int ndx = 0; ndx < fieldData1.Count; )
                            {
                                Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData1[ndx]);
                                // Each pass yields to the UI, so a cancel that sets the stop light
                                // is seen between orders.
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // The long-form print routine takes RptHdr and RptWid before the
                                // totals and also updates PchRpt and BdgRpt by reference.
                                POAuditLng_PrtPchOrd(connection, ColWid, RunTtl, PerRun, VndTot, JobTot, ref Data_Ary, Ary, ZalriRix.ReportManager.GlobalValues.RptOpt, Ttl_Ary, ref RptHdr, ref RptWid, ref AnyMatches, fieldData1, ref ndx, ref PchTtl, ref JbgTtl, ref PchSubTot, ref BdgSubTot, ref PchRpt, ref BdgRpt, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign);


                            }
                            break;
                        case 2:
                            SqlCmd1 += " Order By pchord.jobnum, pchord.recnum";

                            ZalriRix.DataAccess.RowData read2 = connection.ReadData(SqlCmd1, false, out TmpLine, false, false);

                            List<string> fieldData2 = read2.GetFieldData();
                            Cnt = fieldData2.Count;

                            j = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(TmpLine, ",") + 1;
                            Blank_Ary = new string[j + 1];
                            Data_Ary = new string[j + 1];
                            if (Cnt == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }

                            for (int ndx = 0; ndx < fieldData2.Count; )
                            {
                                Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData2[ndx]);
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // In this report the job number is at index 10 and the vendor
                                // number at index 11, one later than in the short form.
                                Old_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[10]); Job_Num = Old_Job;
                                Ttl_Ary[1] = Old_Job.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", Old_Job.ToString(), "recnum");
                                while (Job_Num == Old_Job)
                                {

                                    // Each order's vendor becomes the second title line. It is
                                    // left empty when the vendor number is zero or less.
                                    Old_Ven = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[11]); Ven_Num = Old_Ven;
                                    if (Old_Ven > Decimal.Zero)
                                    {
                                        Ttl_Ary[2] = Old_Ven.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", Old_Ven.ToString(), "recnum");
                                    }
                                    else
                                    {
                                        Ttl_Ary[2] = String.Empty;
                                    }
                                    // Prints one order and moves ndx past the rows it consumed.
                                    POAuditLng_PrtPchOrd(connection, ColWid, RunTtl, PerRun, VndTot, JobTot, ref Data_Ary, Ary, ZalriRix.ReportManager.GlobalValues.RptOpt, Ttl_Ary, ref RptHdr, ref RptWid, ref AnyMatches, fieldData2, ref ndx, ref PchTtl, ref JbgTtl, ref PchSubTot, ref BdgSubTot, ref PchRpt, ref BdgRpt, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader , ref poundSign);
                                    if (ndx < fieldData2.Count)
                                    {
                                        Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData2[ndx]);
                                        Job_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[10]);
                                    }
                                    else
                                    {
                                        // -1 after the last row ends the job group so its subtotal
                                        // prints.
                                        Job_Num = -1;
                                    }
                                }
                                // The long-form subtotal also receives PchRpt by reference,
                                // alongside the purchase and budget subtotals.
                                POAuditLng_PrtSubTTl(connection, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign, Ttl_Ary, ref PchSubTot, ref BdgSubTot, ref PchRpt, Ary);
                            
                            }
                            break;
                        case 3:
                            SqlCmd1 += " Order By pchord.vndnum, pchord.recnum";

                            ZalriRix.DataAccess.RowData read3 = connection.ReadData(SqlCmd1, false, out TmpLine, false, false);

                            List<string> fieldData3 = read3.GetFieldData();

                            Cnt = fieldData3.Count;

                            j = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(TmpLine, ",") + 1;
                            Blank_Ary = new string[j + 1];
                            Data_Ary = new string[j + 1];
                            if (Cnt == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }

                            for (int ndx = 0; ndx < fieldData3.Count; )
                            {
                                Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData3[ndx]);
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // Vendor grouping reads the vendor number from index 11 and uses
                                // the vendor name from actpay as the group title.
                                Old_Ven = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[11]); Ven_Num = Old_Ven;
                                Ttl_Ary[1] = Old_Ven.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", Old_Ven.ToString(), "recnum");
                                while (Ven_Num == Old_Ven)
                                {

                                    // The job number at index 10 fills the second title line for
                                    // each order within the vendor group.
                                    Old_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[10]); Job_Num = Old_Job;
                                    if (Old_Job > Decimal.Zero)
                                    {
                                        Ttl_Ary[2] = Old_Job.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", Old_Job.ToString(), "recnum");
                                    }
                                    else
                                    {
                                        Ttl_Ary[2] = "";
                                    }
                                    // The same per-order call as the job grouping, fed rows sorted
                                    // by vendor.
                                    POAuditLng_PrtPchOrd(connection, ColWid, RunTtl, PerRun, VndTot, JobTot, ref Data_Ary, Ary, ZalriRix.ReportManager.GlobalValues.RptOpt, Ttl_Ary, ref RptHdr, ref RptWid, ref AnyMatches, fieldData3, ref ndx, ref PchTtl, ref JbgTtl, ref PchSubTot, ref BdgSubTot, ref PchRpt, ref BdgRpt, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign);
                                    if (ndx < fieldData3.Count)
                                    {
                                        Data_Ary = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData3[ndx]);
                                        Ven_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Data_Ary[11]);
                                    }
                                    else
                                    {
                                        // Ending the last vendor group this way makes sure its
                                        // subtotal is still printed.
                                        Ven_Num = -1;
                                    }
                                }
                                // Prints the vendor subtotal once every order for that vendor has
                                // been handled.
                                POAuditLng_PrtSubTTl(connection, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign, Ttl_Ary, ref PchSubTot, ref BdgSubTot, ref PchRpt, Ary);
                            
                            }
                            break;
                    }

                    //*** Report Ending ***

                    POAuditLng_PrtRptTtl(connection, Ary, PchTtl, JbgTtl, BdgRpt, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref totalHeader, ref poundSign, Ttl_Ary, AnyMatches);
                    // Finishes the report using the header state the print routines have updated.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref totalHeader);
                }
                #region Error Handling
            }
            catch (ZalriRix.ReportManager.CustomErrorException e)
            {
                Log.Exception(e, String.Empty, String.Empty);
                throw e;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                Log.Exception(ex, String.Empty, String.Empty);
                throw ex;
            }
            catch (Exception caughtEx)
            {
                Log.Exception(caughtEx, String.Empty, String.Empty);
                // Unexpected failures are reported with this report's name as the message prefix.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06060331. " + caughtEx.Message);
            }
            #endregion
        }

        /// <summary>
        /// Forwards to the two-argument overload with a null drill-down controller.
        /// </summary>
        public static void Rpt06060341(string[] RptLns)
        {
            Rpt06060341(RptLns, null);
        }
    }
}
