/*
 * Builds drill-down report bodies from a report header and filter held in GlobalValues: job costs
 * split by cost type, change-order and subcontract lines for one cost code, and tax totals for one
 * employee. Each method first totals a count from GlobalValues.RptHdr. It then reads rows either
 * by querying the database or by splitting a tab- and line-delimited string returned by a helper,
 * formats them into a 1-based string array and writes them with Rpt_Usg_Str under RptLns[1]. In
 * the first three reports, detail rows pass through GetBottomDetailRows and
 * CodedReportMiracleWorker to attach drill-down targets, and RptLns[3] carries the totals.
 * PrintingStopLight.IsRed is polled between rows so that a stop request returns early.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;


namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Lists every selected job with its posted costs summed into five cost-type columns and a
        /// job total, then writes grand totals per column. Jobs come from actrec, and costs come
        /// from jobcst rows with status 1, using one query per job nested inside the job query.
        /// </summary>
        public static void Rpt70000148(string[] RptLns, Controller drillDownController)
        {
            // The controller is stored in the shared static field before any rows are written, and
            // the drill-down calls below pass that field.
            mDrillDownController = drillDownController;

            int RepPrdCnt, CrtRpgNew = 0, repOracleCount, WrkNum = 0;
            string WrkStg = "", PrdAry, Prcdes, CrtRpgWrk, cmpJobStr;

            // vals holds one job's amounts and RepVal the running grand totals; both are indexed
            // by cost type, and only indexes 1 to 5 reach the output.
            decimal[] vals = new decimal[7];
            decimal[] RepVal = new decimal[7];
            // mathValues is 1-based: index 0 is never filled, and the comma-separated field list
            // given to Rpt_Usg_Str maps in order onto indexes 1 upward.
            string[] mathValues = new string[9];

            int recordCount = 0;

            RepPrdCnt = 0;

            PrdAry = GlobalValues.RptHdr;
            CrtRpgWrk = GlobalValues.RptHdr;

            // Adds one numeric piece per pass to RepPrdCnt, consuming CrtRpgWrk through its ref
            // argument until it is empty; the total is passed by ref to every Rpt_Usg_Str call.
            while (!string.IsNullOrEmpty(CrtRpgWrk))
            {
                RepPrdCnt = (int)(RepPrdCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref CrtRpgWrk, "\t")));
                MBString.Str_Nxt_Str(2, ref CrtRpgWrk, GlobalValues.CrtLnf);
            }

            /*
	         * set up the jobnumber string
	         */
            string[] strAryNam = new string[3];
            string[] jobRecNumbers = new string[2];
            int[] jobInt = new int[2];
            string jobSql = "";
            // With no filter, every actrec record with recnum above 0 is reported and the
            // selection text reads All Jobs.
            if (string.IsNullOrEmpty(GlobalValues.RepWhr))
            {
                GlobalValues.RepSel = "All Jobs";
                jobSql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
            }
            else
            {
                // A filter on jobcst.jobnum is rewritten so it applies to actrec, e.g.
                // "jobcst.jobnum = 12" becomes "actrec.recnum = 12", and the display text names it
                // Jobs. The rewrite is stored back into GlobalValues.RepWhr, so it stays after
                // this report.
                if (GlobalValues.RepWhr.Contains("jobcst.jobnum"))
                {
                    GlobalValues.RepSel = GlobalValues.RepWhr.Replace("jobcst.jobnum", "Jobs");
                    GlobalValues.RepWhr = GlobalValues.RepWhr.Replace("jobcst.jobnum", "actrec.recnum");
                }
                jobSql = "Select recnum,jobnme from actrec Where " + GlobalValues.RepWhr + " order by actrec.recnum";
            }

            // strAryNam[1] and strAryNam[2] receive recnum and jobnme of the current job row; a
            // zero return ends the loop below.
            repOracleCount = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), jobSql, strAryNam, ref WrkStg, ref WrkNum, ref jobInt, ref jobRecNumbers, ref recordCount);

            decimal CrtJobTot = 0;

            while (repOracleCount != 0)
            {
                Application.DoEvents();
                // Stopping closes the outer job query before returning; the cost query is already
                // closed here because each pass opens and closes its own.
                if (PrintingStopLight.IsRed)
                {
                    repOracleCount = CBFunctions.Dbs_Cls_Qry(ref WrkNum, jobRecNumbers);
                    return;
                }

                decimal jobnum;

                jobnum = MBString.Str_Num_Val(strAryNam[1]);

                string CrtFldLst = "jobcst.csttyp,jobcst.cstamt";

                Prcdes = "Select " + CrtFldLst + " From jobcst Where jobcst.status = 1 And jobcst.jobnum = " + jobnum.ToString();
                string[] WrkAry = new string[3];
                int[] CrtSrt = new int[2];
                string[] RepRcn = new string[2];
                int QryNum = 0, SrtCnt = 0;

                int ResQry = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Prcdes, WrkAry, ref CrtFldLst, ref QryNum, ref CrtSrt, ref RepRcn, ref SrtCnt);

                // vals is recreated for each job so amounts never carry from one job to the next.
                vals = new decimal[7];
                decimal JobCstTot = 0;
                while (ResQry != 0)
                {
                    int cstTyp = (int)MBString.Str_Num_Val(WrkAry[1]);
                    // Cost types above 5 share the last column: a type 7 amount of 50 adds to
                    // vals[5]. A type of 0 lands in vals[0], which counts in the totals but is
                    // printed in no column.
                    if (cstTyp > 5)
                    {
                        cstTyp = 5;
                    }
                    decimal cstAmt = MBString.Str_Num_Val(WrkAry[2]);
                    vals[cstTyp] += cstAmt;
                    // JobCstTot is the job's total over all cost types. It is kept separately from
                    // the buckets so it always equals the sum of every posted amount read.
                    JobCstTot += cstAmt;
                    ResQry = CBFunctions.Dbs_Nxt_Qry(0, WrkAry, CrtFldLst, QryNum, CrtSrt, RepRcn);
                }

                // CrtJobTot is also added for jobs skipped below, but those add zero.
                CrtJobTot += JobCstTot;   //keep track

                ResQry = CBFunctions.Dbs_Cls_Qry(ref QryNum, RepRcn);

                // Jobs whose posted amounts sum to zero, including jobs with no rows or with
                // amounts that cancel such as 100 and -100, get no line, no drill links and no
                // addition to RepVal.
                if (JobCstTot != 0)
                {
                    int cnt;
                    for (cnt = 0; cnt < vals.Length; cnt++)
                    {
                        RepVal[cnt] += vals[cnt];  //running total of all job cost amounts, per code
                    }

                    // Example: a job with a type 1 amount of 100 and a type 7 amount of 50 prints
                    // 100 under matcst, 50 under othcst and 150 as its total.
                    mathValues[1] = strAryNam[1];
                    mathValues[2] = strAryNam[2];
                    mathValues[3] = MBString.Str_Fmt_Num(vals[1]);
                    mathValues[4] = MBString.Str_Fmt_Num(vals[2]);
                    mathValues[5] = MBString.Str_Fmt_Num(vals[3]);
                    mathValues[6] = MBString.Str_Fmt_Num(vals[4]);
                    mathValues[7] = MBString.Str_Fmt_Num(vals[5]);
                    mathValues[8] = MBString.Str_Fmt_Num(JobCstTot);
                    ReportUtilities.Rpt_Usg_Str("jobcst.jobnum,actrec.jobnme,jobcst*matcst,jobcst*labcst,jobcst*eqpcst,jobcst*subcst,jobcst*othcst,jobcst.cstamt", RptLns[1], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);

                    // GetBottomDetailRows returns the rows just added so the calls below can
                    // attach drill targets to them; CrtRpgNew is shared by ref across these calls.
                    var stillNeedsProcessing = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, PrdAry, ref CrtRpgNew);

                    // cmpJobStr limits each drill-down to this job's status 1 cost rows; each
                    // column call adds the cost type filter for its column, with the other-cost
                    // column opening types 5 through 9.
                    cmpJobStr = "jobcst.jobnum = " + jobnum + " And jobcst.status = 1";

                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], stillNeedsProcessing, mDrillDownController, ref CrtRpgNew, "jobcst.jobnumt", "jobcst.jobnum", "", "", true);

                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], stillNeedsProcessing, mDrillDownController, ref CrtRpgNew, "jobcst*matcst", "jobcst*matcst", "06010221.Rpf", cmpJobStr + " And jobcst.csttyp = 1", true);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], stillNeedsProcessing, mDrillDownController, ref CrtRpgNew, "jobcst*labcst", "jobcst*labcst", "06010221.Rpf", cmpJobStr + " And jobcst.csttyp = 2", true);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], stillNeedsProcessing, mDrillDownController, ref CrtRpgNew, "jobcst*eqpcst", "jobcst*eqpcst", "06010221.Rpf", cmpJobStr + " And jobcst.csttyp = 3", true);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], stillNeedsProcessing, mDrillDownController, ref CrtRpgNew, "jobcst*subcst", "jobcst*subcst", "06010221.Rpf", cmpJobStr + " And jobcst.csttyp = 4", true);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], stillNeedsProcessing, mDrillDownController, ref CrtRpgNew, "jobcst*othcst", "jobcst*othcst", "06010221.Rpf", cmpJobStr + " And jobcst.csttyp Between 5 and 9", true);
                }

                // Moves to the next job row; strAryNam is refilled and a zero return ends the
                // loop.
                repOracleCount = CBFunctions.Dbs_Nxt_Qry(0, strAryNam, WrkStg, WrkNum, jobInt, jobRecNumbers);
            }

            repOracleCount = CBFunctions.Dbs_Cls_Qry(ref WrkNum, jobRecNumbers);

            // RptLns[2] is written with an empty field list before the grand totals are loaded
            // into mathValues.
            ReportUtilities.Rpt_Usg_Str("", RptLns[2], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);

            // Grand totals reuse mathValues from index 1; indexes 7 and 8 still hold the last
            // job's values, but the six-name field list below does not refer to them.
            mathValues[1] = MBString.Str_Fmt_Num(RepVal[1]);
            mathValues[2] = MBString.Str_Fmt_Num(RepVal[2]);
            mathValues[3] = MBString.Str_Fmt_Num(RepVal[3]);
            mathValues[4] = MBString.Str_Fmt_Num(RepVal[4]);
            mathValues[5] = MBString.Str_Fmt_Num(RepVal[5]);
            mathValues[6] = MBString.Str_Fmt_Num(CrtJobTot);
            
            ReportUtilities.Rpt_Usg_Str("jobcst*matcst,jobcst*labcst,jobcst*eqpcst,jobcst*subcst,jobcst*othcst,jobcst.cstamt", RptLns[3], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);

            ReportUtilities.Rpt_End_Rpt(ref PrdAry);

        }


        /// <summary>
        /// Lists change-order lines for one job and cost code taken from the report filter, then
        /// writes a line with budget less posted and the posted amount. Rows come back from
        /// Read_Change_Order_Amount_For_CostCode as one string that is consumed line by line.
        /// </summary>
        public static void Rpt70000149(string[] RptLns, Controller drillDownController)
        {
            string errorMessageErrors = "";

            string[] mathValues = new string[10];
            string _outStr = "";

            int CrtRpgNew = 0;

            decimal PstCls = 0;
            decimal Cstcde = 0;
            int jobNumberWherePos = 0;

            int orderWherePos = 0;
            decimal ordernum = 0;

            int phsnum;
            decimal phsnumPos = 0;
            int returnTemp;

            string PrdAry = string.Empty;
            string CrtRpgWrk = string.Empty;

            int RepPrdCnt = 0;
            decimal BdgAmt = 0;
            decimal PstAmt = 0;

            // A value of 1 from check box 4 asks for a phase filter; it is cleared below when the
            // filter holds no phase marker.
            returnTemp = DDManager.GetReportCheckBox4();

            mDrillDownController = drillDownController;

            PrdAry = GlobalValues.RptHdr;
            CrtRpgWrk = GlobalValues.RptHdr;

            while (CrtRpgWrk.Length > 0)
            {
                RepPrdCnt = (int)(RepPrdCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref CrtRpgWrk, "\t")));
                MBString.Str_Nxt_Str(2, ref CrtRpgWrk, GlobalValues.CrtLnf);
            }
            // IndexOf plus 1 gives a 1-based position, so Substring(pos + 14) starts right after
            // the 15-character marker: with the marker at index 10, pos is 11 and reading starts
            // at index 25. If the marker is absent, pos is 0 and reading starts at index 14 of the
            // whole filter.
            jobNumberWherePos = GlobalValues.RepWhr.ToLower().IndexOf("prmchg.jobnum =") + 1;
            Cstcde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jobNumberWherePos + 14));

            // Cstcde holds the number after prmchg.jobnum and ordernum the number after
            // sbcgln.cstcde; they go to the reader in that order.
            orderWherePos = GlobalValues.RepWhr.ToLower().IndexOf("sbcgln.cstcde =") + 1;
            ordernum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(orderWherePos + 14));


            if (returnTemp == 1)
            {
                // This search is case-sensitive, unlike the two above, which lowercase the filter
                // first.
                phsnum = GlobalValues.RepWhr.IndexOf("prmchg.phsnum =") + 1;
                if (phsnum > 0)
                {
                    phsnumPos = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(phsnum + 14));
                }
                else
                {
                    // With no phase marker the phase flag is turned off, leaving phsnumPos at 0.
                    returnTemp = 0;
                }
            }

            Application.DoEvents();

            // A stop here returns before any line is written or Rpt_End_Rpt is called.
            if (PrintingStopLight.IsRed)
            {
                return;
            }

            // Fills BdgAmt and PstAmt by ref and returns the detail rows in errorMessageErrors,
            // which are parsed below as seven tab-separated fields per line.
            Read_Change_Order_Amount_For_CostCode(Cstcde, ordernum, DDManager.GetReportCheckBox1(), ref PstCls, returnTemp, phsnumPos, false, ref BdgAmt, ref PstAmt, ref errorMessageErrors);

            while (errorMessageErrors.Length > 0)
            {
                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return;
                }
                // Each pass takes one line off errorMessageErrors, so the loop ends when the
                // string is used up; fields 1 to 5 are copied as text, and fields 6 and 7 are
                // reformatted as numbers.
                string errorSplit = MBString.Str_Nxt_Str(1, ref errorMessageErrors, GlobalValues.CrtLnf);
                mathValues[1] = MBString.Str_Nxt_Str(1, ref errorSplit, "\t");
                mathValues[2] = MBString.Str_Nxt_Str(1, ref errorSplit, "\t");
                mathValues[3] = MBString.Str_Nxt_Str(1, ref errorSplit, "\t");
                mathValues[4] = MBString.Str_Nxt_Str(1, ref errorSplit, "\t");
                mathValues[5] = MBString.Str_Nxt_Str(1, ref errorSplit, "\t");
                mathValues[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref errorSplit, "\t")));
                mathValues[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref errorSplit, "\t")));

                ReportUtilities.Rpt_Usg_Str("cmtcst*subcon,cmtcst*chgnum,cmtcst*chgdte,cmtcst*chgdsc,cmtcst*status,cmtcst*bdgamt,cmtcst*pstamt",
                                            RptLns[1], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);

                _outStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, PrdAry, ref CrtRpgNew);

                // Each row links through prmchg.recnum on the cmtcst*subcon column.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], _outStr, mDrillDownController, ref CrtRpgNew,
                    "prmchg.recnum", "cmtcst*subcon", "", "", false);
            }

            ReportUtilities.Rpt_Usg_Str("", RptLns[2], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);
            // Example: BdgAmt 1000 and PstAmt 400 print 600 and 400.
            mathValues[1] = MBString.Str_Fmt_Num(BdgAmt - PstAmt);
            mathValues[2] = MBString.Str_Fmt_Num(PstAmt);


            ReportUtilities.Rpt_Usg_Str("cmtcst*bdgamt,cmtcst*pstamt", RptLns[3], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_End_Rpt(ref PrdAry);

        }

        /// <summary>
        /// Follows the same layout as Rpt70000149 for subcontract lines: job and cost code are read
        /// from the subcon.jobnum and sbcnln.cstcde markers in the filter,
        /// Read_Subcontract_Amount_For_CostCode supplies totals and rows, and each row links
        /// through subcon.recnum.
        /// </summary>
        public static void Rpt70000150(string[] RptLns, Controller drillDownController)
        {
            string[] mathValues = new string[10];
            string _outStr = "";
            string RptAry = string.Empty;
            string PrdAry = string.Empty;
            string CrtRpgWrk = string.Empty;

            int CrtRpgNew = 0;

            int jobNumberWherePos;
            decimal jobnum = 0;

            int orderWherePos;
            decimal order = 0;

            int phsnum;
            decimal phsnumPos = 0;
            int returnTemp;
            int RepPrdCnt = 0;

            decimal BdgAmt = 0;
            decimal PstAmt = 0;

            returnTemp = DDManager.GetReportCheckBox4();

            mDrillDownController = drillDownController;

            PrdAry = GlobalValues.RptHdr;
            CrtRpgWrk = GlobalValues.RptHdr;

            DDManager.GetReportCheckBox1();

            while (CrtRpgWrk.Length > 0)
            {
                RepPrdCnt = (int)(RepPrdCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref CrtRpgWrk, "\t")));
                MBString.Str_Nxt_Str(2, ref CrtRpgWrk, GlobalValues.CrtLnf);
            }
            // Uses the same 1-based position arithmetic as Rpt70000149, so the number is read from
            // just after the 15-character marker.
            jobNumberWherePos = GlobalValues.RepWhr.ToLower().IndexOf("subcon.jobnum =") + 1;
            jobnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jobNumberWherePos + 14));

            orderWherePos = GlobalValues.RepWhr.ToLower().IndexOf("sbcnln.cstcde =") + 1;
            order = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(orderWherePos + 14));


            if (returnTemp == 1)
            {
                // As in Rpt70000149, the phase marker search does not lowercase the filter.
                phsnum = GlobalValues.RepWhr.IndexOf("subcon.phsnum =") + 1;
                if (phsnum > 0)
                {
                    phsnumPos = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(phsnum + 14));
                }
                else
                {
                    returnTemp = 0;
                }
            }

            Application.DoEvents();

            if (PrintingStopLight.IsRed)
            {
                return;
            }

            // Rows come back in _outStr and are parsed below as five tab-separated fields, the
            // last two of which are amounts.
            Read_Subcontract_Amount_For_CostCode(jobnum, order, ref BdgAmt, returnTemp, phsnumPos, ref PstAmt, ref _outStr);


            while (_outStr.Length > 0)
            {
                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return;
                }
                // CrtRpgWrk is empty after the header loop and is reused here to hold one row at a
                // time.
                CrtRpgWrk = MBString.Str_Nxt_Str(1, ref _outStr, GlobalValues.CrtLnf);
                mathValues[1] = MBString.Str_Nxt_Str(1, ref CrtRpgWrk, "\t");
                mathValues[2] = MBString.Str_Nxt_Str(1, ref CrtRpgWrk, "\t");
                mathValues[3] = MBString.Str_Nxt_Str(1, ref CrtRpgWrk, "\t");
                mathValues[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref CrtRpgWrk, "\t")));
                mathValues[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref CrtRpgWrk, "\t")));

                ReportUtilities.Rpt_Usg_Str("cmtcst*subcon,cmtcst*subnum,cmtcst*subtyp,cmtcst*orgsub,cmtcst*pstamt", RptLns[1], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);

                RptAry = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, PrdAry, ref CrtRpgNew);

                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptAry, mDrillDownController, ref CrtRpgNew,
                                                       "subcon.recnum", "cmtcst*subcon", "", "", false);
            }

            ReportUtilities.Rpt_Usg_Str("", RptLns[2], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);
            // Example: BdgAmt 5000 and PstAmt 3200 print 1800 and 3200.
            mathValues[1] = MBString.Str_Fmt_Num(BdgAmt - PstAmt);
            mathValues[2] = MBString.Str_Fmt_Num(PstAmt);

            ReportUtilities.Rpt_Usg_Str("cmtcst*orgsub,cmtcst*pstamt", RptLns[3], mathValues, ref PrdAry, ref RepPrdCnt, ref GlobalValues.RptHdr);

            ReportUtilities.Rpt_End_Rpt(ref PrdAry);

        }

        /// <summary>
        /// Writes one line of tax totals for a single employee: federal tax from deductions with
        /// tax type 5, a second tax from tax type 7, and their sum. The two totals come from two
        /// separate passes over the employee's pay records.
        /// </summary>
        public static void Rpt70000151(string[] RptLns, Controller drillDownController, bool isQuebec)
        {
            string rptAry = string.Empty;
            string recFlds = string.Empty;
            string CrtRpgWrk = string.Empty;
            string outStr = string.Empty;

            int curLne = 0;

            decimal fedTax = 0;

            int empNumberLocation;

            rptAry = GlobalValues.RptHdr;
            recFlds = GlobalValues.RptHdr;
            CrtRpgWrk = string.Empty;
            // Without an employee filter the method returns without writing any line or ending the
            // report.
            empNumberLocation = GlobalValues.RepWhr.IndexOf("payrec.empnum =");
            if (empNumberLocation == -1)
            {
                return;
            }
            outStr = GlobalValues.RepWhr.Substring(empNumberLocation + 15);
            MBString.Str_Num_Val(outStr);
            // Only pay records with status 2 or 3 and a pay type other than 5 are counted. The
            // conditions are appended to GlobalValues.RepWhr itself, so they stay there after
            // return and are also used by the second query below.
            GlobalValues.RepWhr = GlobalValues.RepWhr + " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";

            string prcDes = "Select payrec.recnum From payrec Where " + GlobalValues.RepWhr;

            GlobalValues.RepSel = GlobalValues.RepSel.Replace("Ucase$(payrec.taxste)", "Province");

            while (recFlds.Length > 0)
            {
                curLne = (int)(curLne + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref recFlds, "\t")));
                MBString.Str_Nxt_Str(2, ref recFlds, GlobalValues.CrtLnf);
            }

            mDrillDownController = drillDownController;

            string ddsFields = "";
            string ddpAry = "";
            string calDdp = "";
            int calFld = 0;
            // A zero result sets the shared stop light and returns, so no report line is written.
            decimal calVal = (decimal)CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref ddsFields, ref prcDes, ref ddpAry, ref calDdp);

            string[] CalAry = new string[2];
            if (calVal == 0)
            {
                PrintingStopLight.IsRed = true;
                return;
            }
            // Walks the result rows one at a time, with CalAry[1] holding each pay record's
            // recnum.
            int CalCnt = DataFunctions.Dbs_Fst_Fil(calDdp, out calFld, CalAry);

            while (CalCnt != 0)
            {
                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return;
                }

                decimal calRcn;

                calRcn = MBString.Str_Num_Val(CalAry[1]);

                string CalSrt = "tmcddd.clcnum,tmcddd.amount";
                string[] CmpAry = new string[3];
                int[] CmpCmp = new int[2];
                string[] CmpSrt = new string[2];

                int srtCnt = 0;
                int cmpLen = 0;

                string calFld1 = "Select " + CalSrt + " from tmcddd Where recnum = " + calRcn.ToString();
                int CalVal = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), calFld1, CmpAry, ref CalSrt, ref srtCnt, ref CmpCmp, ref CmpSrt, ref cmpLen);

                while (CalVal != 0)
                {
                    decimal clcNum;
                    string taxTyp1;
                    int taxTyp;

                    clcNum = MBString.Str_Num_Val(CmpAry[1]);

                    // Each deduction's tax type is looked up in payded by its calculation number,
                    // and only type 5 adds to fedTax.
                    taxTyp1 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "taxtyp", clcNum.ToString(), "recnum");

                    taxTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxTyp1, "\t"));

                    if (taxTyp == 5)
                    {
                        fedTax += MBString.Str_Num_Val(CmpAry[2]);
                    }

                    CalVal = CBFunctions.Dbs_Nxt_Qry(0, CmpAry, CalSrt, srtCnt, CmpCmp, CmpSrt);
                }
                CalVal = CBFunctions.Dbs_Cls_Qry(ref srtCnt, CmpSrt);

                // CalAry is replaced with a fresh array of the same length before each fetch, so
                // no field from the previous row remains.
                CalAry = new string[CalAry.GetUpperBound(0) + 1];

                CalCnt = DataFunctions.Dbs_Nxt_Fil(calDdp, calFld, ref CalAry);
            }

            decimal canTax = 0;
            string fldLst="payrec.recnum,tmcddd.clcnum,tmcddd.amount";
            // The second pass joins pay records to their deduction lines; crtAry[1] is the pay
            // record, crtAry[2] the deduction number and crtAry[3] the amount.
            string prcDes1="Select " + fldLst + " From payrec Left Join tmcddd On payrec.recnum = tmcddd.recnum Where " + GlobalValues.RepWhr;
            string[] crtAry=new string[4];
            int[] crtSrt=new int[3];
            string [] CrtRcn=new string [3];
            int QryNum=0,SrtCnt=0;
            
            int resQry=CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), prcDes1, crtAry, ref fldLst, ref QryNum, ref crtSrt, ref CrtRcn, ref SrtCnt);
            while (resQry!=0)
            {
                decimal paynum1,paynum2;
                paynum1 = MBString.Str_Num_Val(crtAry[1]);
                paynum2 = paynum1;
                // Rows are walked in runs sharing one payrec.recnum, e.g. recnums 5, 5, 8 give a
                // run of two rows, then one. paynum2 becomes -1 when the query is exhausted, which
                // ends the run, and the outer loop then stops because resQry is 0.
                while (paynum2==paynum1)
                {
                    int taxtyp;
                    decimal dedrec;
                    string taxtyp1;
                    dedrec = MBString.Str_Num_Val(crtAry[2]);
                    // Rows whose deduction number has no payded record are skipped.
                    if (CBFunctions.Dbs_Rcd_Ext(DataFunctions.GetDataPath(), "payded", dedrec.ToString(), "recnum") != 0)
                    {
                        taxtyp1 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "taxtyp", dedrec.ToString(), "recnum");
                        taxtyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref taxtyp1, "\t"));
                        // Only tax type 7 adds to canTax; other types are ignored.
                        switch(taxtyp)
                        {
                            case 7:
                                canTax += MBString.Str_Num_Val(crtAry[3]);
                            break;
                            default:
                                break;
                        }
                    }
                    resQry=CBFunctions.Dbs_Nxt_Qry(0, crtAry, fldLst, QryNum, crtSrt, CrtRcn);
                    paynum2 = (resQry!=0) ? MBString.Str_Num_Val(crtAry[1]) : -1;
                }
            }
            
            resQry=CBFunctions.Dbs_Cls_Qry(ref QryNum, CrtRcn);
            
            string [] CrvVal=new string[4];

            // Example: fedTax 120 and canTax 80 print 120, 80 and 200.
            CrvVal[1] = MBString.Str_Fmt_Num(fedTax); 
            CrvVal[2] = MBString.Str_Fmt_Num(canTax);
            CrvVal[3] = MBString.Str_Fmt_Num(fedTax + canTax);
            
            ReportUtilities.Rpt_Usg_Str("payrec*fedtax,payrec*stetax,payrec*ttltax", RptLns[1], CrvVal, ref rptAry, ref curLne, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_End_Rpt(ref rptAry);
        }
    }
}
