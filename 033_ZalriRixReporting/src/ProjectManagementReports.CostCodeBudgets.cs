/*
 * Builds a per-job cost code budget report for jobs read from actrec, one printed section per job.
 * Each job gets five result sets sorted by cost code: budget lines (bdglin), approved change lines
 * (sbcgln joined to prmchg), job cost rows (jobcst), timecard lines (tmcdln) and daily payroll
 * lines (dlypyr). A merge loop walks them together, one cost code per pass. It prints a detail row
 * of budget, changes, new budget, cost and over or under amounts, followed by a job total row
 * whose sheet formulas sum the detail cells. The run shares state through GlobalValues (RepSel,
 * RptHdr, RptCk1), ReportObjects.DataField1/DataField2, the drill-down controller field, and
 * PrintingStopLight, which cancels the run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Runs the report without a drill-down controller by forwarding null to the two-argument
        /// overload.
        /// </summary>
        public static void Rpt06010481(string[] RptLns)
        {
            Rpt06010481(RptLns, null);
        }

        /// <summary>
        /// Runs the report, with RptLns as layout lines: [1] is the detail row, [2] is printed
        /// before the totals and [3] is the job total row. The controller given here is stored in a
        /// class-level field, which the drill-down links attached to each detail row then use.
        /// </summary>
        public static void Rpt06010481(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Each array holds the current row of one stream after MBString.ConvertToStringArray.
            // The code reads these arrays from index 1, in the order of each SELECT's field list:
            // jobcsts [2] cost code, [3] hours; jobbdgs1 [1] amount, [2] cost code; jobsubs1,
            // jobprms1 and dlypyrs1 [1] cost code, [2] amount.
            string[] jobrecs1, jobcsts, jobbdgs1, jobsubs1, jobprms1, dlypyrs1;
            // Detail row cells: [1] is the code and name, [2] to [4] are budget, changes and new
            // budget as currency, [5] is total cost, [6] is over budget and [7] is under budget.
            // The total row reuses slots 1 to 6 for its sums.
            string[] Cosfld = new string[11];
            string DtaFld1 = string.Empty;
            string OrRpSel = string.Empty;
            string Rp_Fld_Clc = string.Empty;
            string Rp_Whr_Fld = string.Empty;
            string DBTymTma = string.Empty;
            int RpLnPge = 0;
            string NowCstRan = string.Empty;
            string DtaSrc2 = string.Empty;
            string DtaFld2 = string.Empty;
            int LstCstCde2 = 0;
            string RepCstSel = string.Empty;
            string chkcmp = string.Empty;
            string tmpstr = string.Empty;
            string whrfld = string.Empty;
            string tmpfld1 = string.Empty;
            int CstHldSel = 0;
            string tmprpt = string.Empty;
            string tmprpt2 = string.Empty;
            string tmprp = string.Empty;
            string holdjobsel = string.Empty;
            // For each stream, Cnt is its row count and Flg is -1 while a current row is still
            // unread and 0 once the stream is used up. The merge loop ends only when all five
            // flags are 0, so every job starts with all flags at 0.
            int JcsCnt = 0;
            int JcsFlg = 0;
            int BdgCnt = 0;
            int BdgFlg = 0;
            int SbcCnt = 0;
            int SbcFlg = 0;
            int TmcCnt = 0;
            int TmcFlg = 0;
            int DlyCnt = 0;
            int DlyFlg = 0;
            decimal JobNum = 0;
            decimal prmcde;
            decimal prmpmt = 0;
            string RepTypFld = string.Empty;
            decimal BudAmt;
            decimal PrmChgAmt;
            decimal NewBudAmt;
            decimal CstAmt = 0;
            // Running totals for one job, added to during the merge and set back to zero after the
            // job's total row.
            decimal BudSum = 0;
            decimal PrmChgSum = 0;
            decimal NewBudSum = 0;
            decimal CstSum = 0;
            // Holds the cost code of the current budget or change row while that stream is
            // consumed. It is set to -1 when the stream ends so the inner loop stops.
            decimal hold4 = 0;
            int BtmLnPge = 0;

            // Stored for CodedReportMiracleWorker, which receives it for every detail row below.
            mDrillDownController = drillDownController;

            // The caller's RepSel is saved because each job overwrites it with a "Job# n - name"
            // caption. The saved value is put back after the last job.
            string holdrepsel = GlobalValues.RepSel;

            try
            {
                using (NorveTor.SQL.Connection acccpy2 = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Lists every table.field the report touches. It is only passed to the
                    // Rpt_Chk_Scr check below and is not used as a query.
                    DtaFld1 = "actrec.recnum,actrec.jobnme,actrec.status";

                    DtaFld1 += ",jobcst.recnum,jobcst.trndte,jobcst.cstcde,jobcst.csttyp,jobcst.csthrs,jobcst.jobnum,jobcst.status";
                    DtaFld1 += ",bdglin.hrsbdg,bdglin.cstcde";
                    DtaFld1 += ",sbcgln.cstcde,sbcgln.chghrs,prmchg.jobnum,prmchg.status";
                    DtaFld1 += ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.recnum";
                    DtaFld1 += ",tmcdln.cstcde,tmcdln.hrswrk,tmcdln.recnum,tmcdln.jobnum";
                    DtaFld1 += ",dlypyr.cstcde,dlypyr.payhrs,dlypyr.paytyp,dlypyr.jobnum";

                    Rp_Fld_Clc = StandardReports.Rpt_Fld_Clc();
                    Rp_Whr_Fld = StandardReports.Rpt_Whr_Fld();
                    // The calculated fields and where fields from StandardReports are appended so
                    // that the check sees them too.
                    DtaFld1 = DtaFld1 + Rp_Fld_Clc + Rp_Whr_Fld;

                    // A -1 result stops the report before any query runs, and the stop light is
                    // turned red so the print path halts as well.
                    if (StandardReports.Rpt_Chk_Scr(ref DtaFld1) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // DBTymTma carries the header text into every Rpt_Usg_Str call and is reset to
                    // this value after each job.
                    DBTymTma = GlobalValues.RptHdr;
                    OrRpSel = GlobalValues.RptHdr;
                    // Consumes the header text one line at a time. Each pass takes the text up to
                    // the next tab, adds its numeric value to RpLnPge, then skips the rest of the
                    // line up to CrtLnf.
                    while (OrRpSel.Length > 0)
                    {
                        RpLnPge = (int)(RpLnPge + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref OrRpSel, "\t")));
                        NowCstRan = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref OrRpSel, GlobalValues.CrtLnf);
                    }

                    // Saves the page line count that the header produced, so RpLnPge can be reset
                    // to it after each job ends.
                    CstHldSel = RpLnPge;

                    DtaSrc2 = "actrec.recnum,actrec.jobnme";

                    DtaSrc2 = "Select " + DtaSrc2 + " From actrec";

                    string JosRun = string.Empty;

                    // A normal run filters jobs with the user's selections. A drill-down run
                    // filters only on the job number carried in GlobalValues.RepWhr.
                    if (!DDManager.IsDrillDownInEffect())
                    {
                        // Slots 1 to 3 of DataField1/DataField2 name the columns that Rpt_Whr_Rpt
                        // uses to build the job filter, matching its field list argument.
                        ReportObjects.DataField1[1] = "actrec.recnum";
                        ReportObjects.DataField2[1] = "actrec.recnum";
                        ReportObjects.DataField1[2] = "actrec.sprvsr";
                        ReportObjects.DataField2[2] = "actrec.sprvsr";
                        ReportObjects.DataField1[3] = "actrec.status";
                        ReportObjects.DataField2[3] = "actrec.status";
                        ReportUtilities.Rpt_Whr_Rpt(acccpy2, "actrec.recnum,actrec.sprvsr,actrec.status", ref RepCstSel);

                        // With an empty selection, every actrec row is read in job number order.
                        if (RepCstSel == "")
                            DtaSrc2 = DtaSrc2 + Convert.ToString(" Order By RecNum");
                        else
                            DtaSrc2 = DtaSrc2 + Convert.ToString(" Where " + RepCstSel + " Order By RecNum");
                    }
                    else
                    {
                        // In drill-down mode the RptCk1 option comes from the controller instead
                        // of the report screen. Below, RptCk1 == 1 keeps cost codes that have no
                        // budget.
                        GlobalValues.RptCk1 = DDManager.GetReportCheckBox1();

                        string tmppos = GlobalValues.RepWhr;
                        // The job number is read from the text after the first 15 characters,
                        // which is the length of "jobcst.jobnum =". Str_Num_Val converts what
                        // follows. If the text is not found, every actrec row is read, with no
                        // ordering.
                        if (tmppos.ToUpper().IndexOf("JOBCST.JOBNUM =") >= 0)
                        {
                            string tmpstr1 = tmppos.Substring(15);
                            JosRun = Convert.ToString(ZalriRix.StringUtilities.MBString.Str_Num_Val(tmpstr1));
                            DtaSrc2 = DtaSrc2 + " Where actrec.recnum = " + JosRun;
                        }
                    }

                    // These three strings are sheet references to the curbud, ttlchg and ttlcst
                    // cells of the same row, each wrapped in CHR167 marks.
                    chkcmp = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167;

                    tmpstr = GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;
                    whrfld = GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167;
                    // Builds the row formulas, with CHR164 between a cell name and its formula and
                    // CHR177 between entries. newbud is curbud+ttlchg. balnce is ttlcst minus that
                    // sum when cost is higher, else 0. For example, curbud 100, ttlchg 20 and
                    // ttlcst 150 give newbud 120 and balnce 30.
                    tmpfld1 = "acrinv*newbud" + GlobalValues.CHR164 + chkcmp + "+" + tmpstr;
                    RepTypFld = tmpfld1 + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 +
                        "IF(" + whrfld + " > " + chkcmp + "+" + tmpstr +
                        "," + whrfld + "- (" + chkcmp + "+" + tmpstr + "), 0)";

                    // undbdg mirrors balnce. With the same numbers, 100+20 is not greater than
                    // 150, so undbdg is 0. With ttlcst 90 it would be 120-90 = 30.
                    RepTypFld = RepTypFld + GlobalValues.CHR177 + "acrinv*undbdg" + GlobalValues.CHR164 +
                        "IF(" + chkcmp + "+" + tmpstr + " > " + whrfld +
                        "," + chkcmp + "+" + tmpstr + "-" + whrfld + ", 0)";

                    jobrecs1 = new string[3];

                    // Each row of the job list starts one report section. An empty list turns the
                    // stop light red and throws NoRecordsFoundException.
                    RowData qryResult = acccpy2.ReadData(DtaSrc2);
                    System.Collections.Generic.List<string> shortData = qryResult.GetFieldData();
                    LstCstCde2 = shortData.Count;

                    if (LstCstCde2 > 0)
                    {
                        for (int i = 0; i < shortData.Count; i++)
                        {
                            // Field [1] is actrec.recnum, used as the job number in every later
                            // query, and [2] is the job name.
                            jobrecs1 = (MBString.ConvertToStringArray(shortData[i]));

                            // dupchk records whether this job has printed a detail row yet. The
                            // fst/lst pairs keep the first and last cell ids of the budget, change
                            // and cost columns for the total formulas.
                            bool dupchk = false;
                            string fstbudrec = string.Empty;
                            string lstbudrec = string.Empty;
                            string fstchgrec = string.Empty;
                            string lstchgrec = string.Empty;
                            string fstcstrec = string.Empty;
                            string lstcstrec = string.Empty;

                            // Lets the UI process messages so a cancel can turn the stop light
                            // red. The run then returns at once, here and in the merge loop.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                return;

                            JobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(jobrecs1[1]);
                            // The caption is set before the Rpt_Whr_Rpt calls. After each call it
                            // is restored from holdjobsel, whatever that call leaves in RepSel.
                            GlobalValues.RepSel = "Job# " + JobNum.ToString() + " - " + jobrecs1[2];

                            holdjobsel = GlobalValues.RepSel;
                            DtaFld2 = "jobcst.recnum,jobcst.cstcde,jobcst.csthrs,jobcst.jobnum";
                            // Job cost rows with status 1 and csttyp 2. The cost code order is
                            // required by the merge loop. The recnum order only fixes the order
                            // within a code.
                            JosRun = "Select " + DtaFld2 + " From JobCst Where status = 1 and csttyp = 2 And jobnum = " + JobNum.ToString() + "";

                            // Slot 4 is repointed to each table's cstcde before each Rpt_Whr_Rpt
                            // call, so the same cost code selection becomes a clause on that
                            // table.
                            ReportObjects.DataField1[4] = "jobcst.cstcde";
                            ReportObjects.DataField2[4] = "jobcst.cstcde";
                            ReportUtilities.Rpt_Whr_Rpt(acccpy2, "jobcst.cstcde", ref RepCstSel);
                            GlobalValues.RepSel = holdjobsel;

                            if (RepCstSel != "")
                                JosRun = JosRun + " And " + RepCstSel;

                            jobcsts = new string[8];

                            JosRun = JosRun + " Order By jobcst.cstcde, jobcst.recnum";

                            RowData qryResult1 = acccpy2.ReadData(JosRun);
                            System.Collections.Generic.List<string> jobcstsData = qryResult1.GetFieldData();
                            JcsCnt = jobcstsData.Count;

                            // Primes the stream with its first row. Later rows are loaded by index
                            // as the merge consumes them.
                            if (JcsCnt > 0)
                            {
                                jobcsts = (MBString.ConvertToStringArray(jobcstsData[0]));
                                JcsFlg = -1;
                            }

                            JosRun = "bdglin.hrsbdg,bdglin.cstcde";
                            // Budget lines are tied to the job through bdglin.recnum, and only
                            // cost codes above 0 are read.
                            tmpstr = "Select " + JosRun + " From bdglin Where recnum = " + JobNum.ToString() + " And CstCde > 0";

                            ReportObjects.DataField1[4] = "bdglin.cstcde";
                            ReportObjects.DataField2[4] = "bdglin.cstcde";
                            ReportUtilities.Rpt_Whr_Rpt(acccpy2, "bdglin.cstcde", ref RepCstSel);
                            GlobalValues.RepSel = holdjobsel;

                            if (RepCstSel != "")
                                tmpstr = tmpstr + " And " + RepCstSel;

                            jobbdgs1 = new string[3];

                            tmpstr = tmpstr + " Order By bdglin.cstcde";

                            RowData qryResult2 = acccpy2.ReadData(tmpstr);
                            System.Collections.Generic.List<string> jobbdgs1Data = qryResult2.GetFieldData();
                            BdgCnt = jobbdgs1Data.Count;

                            if (BdgCnt > 0)
                            {
                                jobbdgs1 = (MBString.ConvertToStringArray(jobbdgs1Data[0]));
                                BdgFlg = -1;
                            }

                            tmpfld1 = "sbcgln.cstcde,sbcgln.chghrs";
                            // Change lines come from sbcgln, joined to prmchg records for this job
                            // that have status 1.
                            whrfld = "Select " + tmpfld1 + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + JobNum.ToString() + " And prmchg.status = 1";

                            ReportObjects.DataField1[4] = "sbcgln.cstcde";
                            ReportObjects.DataField2[4] = "sbcgln.cstcde";
                            ReportUtilities.Rpt_Whr_Rpt(acccpy2, "sbcgln.cstcde", ref RepCstSel);
                            GlobalValues.RepSel = holdjobsel;

                            if (RepCstSel != "")
                                whrfld = whrfld + " And " + RepCstSel;

                            jobsubs1 = new string[3];
                            whrfld = whrfld + " Order By sbcgln.cstcde";

                            RowData qryResult3 = acccpy2.ReadData(whrfld);
                            System.Collections.Generic.List<string> jobsubsData = qryResult3.GetFieldData();
                            SbcCnt = jobsubsData.Count;

                            if (SbcCnt > 0)
                            {
                                jobsubs1 = (MBString.ConvertToStringArray(jobsubsData[0]));
                                SbcFlg = -1;
                            }

                            tmpfld1 = "tmcdln.cstcde,tmcdln.hrswrk,tmcdln.recnum";
                            // Timecard hours are taken only where the pay record has status 1 and
                            // the pay type's systyp is 7 or less.
                            tmprpt = "Select " + tmpfld1 + " From tmcdln,payrec,paytyp,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where PayRec.Status = 1 And paytyp.systyp <= 7 And TmCdLn.JobNum = " + JobNum.ToString();

                            ReportObjects.DataField1[4] = "tmcdln.cstcde";
                            ReportObjects.DataField2[4] = "tmcdln.cstcde";
                            ReportUtilities.Rpt_Whr_Rpt(acccpy2, "tmcdln.cstcde", ref RepCstSel);
                            GlobalValues.RepSel = holdjobsel;

                            if (RepCstSel != "")
                                tmprpt = tmprpt + " And " + RepCstSel;

                            tmprpt = tmprpt + " Order By TmCdLn.CstCde";
                            jobprms1 = new string[7];

                            RowData qryResult4 = acccpy2.ReadData(tmprpt);
                            System.Collections.Generic.List<string> jobprms1Data = qryResult4.GetFieldData();
                            TmcCnt = jobprms1Data.Count;

                            if (TmcCnt > 0)
                            {
                                jobprms1 = (MBString.ConvertToStringArray(jobprms1Data[0]));
                                TmcFlg = -1;
                            }

                            tmpfld1 = "dlypyr.cstcde,dlypyr.payhrs";
                            // Daily payroll hours use the same pay type limit of systyp 7 or less,
                            // without a status test.
                            tmprp = "Select " + tmpfld1 + " From DlyPyr,paytyp,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum  Where paytyp.systyp <= 7 And dlypyr.JobNum = " + JobNum.ToString();

                            ReportObjects.DataField1[4] = "dlypyr.cstcde";
                            ReportObjects.DataField2[4] = "dlypyr.cstcde";
                            ReportUtilities.Rpt_Whr_Rpt(acccpy2, "dlypyr.cstcde", ref RepCstSel);
                            GlobalValues.RepSel = holdjobsel;

                            if (RepCstSel != "")
                                tmprp = tmprp + " And " + RepCstSel;

                            tmprp = tmprp + " Order By dlypyr.cstcde";
                            dlypyrs1 = new string[6];

                            RowData qryResult5 = acccpy2.ReadData(tmprp);
                            System.Collections.Generic.List<string> dlypyrsData = qryResult5.GetFieldData();
                            DlyCnt = dlypyrsData.Count;

                            if (DlyCnt > 0)
                            {
                                dlypyrs1 = (MBString.ConvertToStringArray(dlypyrsData[0]));
                                DlyFlg = -1;
                            }

                            // Index of the current row in each stream: 1 jobcst, 2 budget, 3
                            // changes, 4 timecard, 5 daily payroll. Reaching a stream's Count
                            // clears its flag.
                            int iRow1 = 0;
                            int iRow2 = 0;
                            int iRow3 = 0;
                            int iRow4 = 0;
                            int iRow5 = 0;

                            if (JcsCnt > 0 || BdgCnt > 0 || SbcCnt > 0 || TmcCnt > 0 || DlyCnt > 0)
                            {
                                // Each pass picks the lowest cost code still pending, consumes
                                // every row with that code from every stream, and may print one
                                // detail row for it.
                                while ((BdgFlg | JcsFlg | SbcFlg | TmcFlg | DlyFlg) != 0)
                                {
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                        return;

                                    // prmcde becomes the smallest current code among active
                                    // streams, with 0 meaning none chosen yet. For example, budget
                                    // at 120, timecard at 100 and jobcst at 150 give 100.
                                    prmcde = 0;

                                    if (BdgFlg != 0)
                                    {
                                        prmcde = ZalriRix.StringUtilities.MBString.Str_Num_Val(jobbdgs1[2]);
                                    }

                                    if (TmcFlg != 0)
                                    {
                                        if (prmcde == 0 || prmcde > ZalriRix.StringUtilities.MBString.Str_Num_Val(jobprms1[1]))
                                        {
                                            prmcde = ZalriRix.StringUtilities.MBString.Str_Num_Val(jobprms1[1]);
                                        }
                                    }

                                    if (DlyFlg != 0)
                                    {
                                        if (prmcde == 0 || prmcde > ZalriRix.StringUtilities.MBString.Str_Num_Val(dlypyrs1[1]))
                                        {
                                            prmcde = ZalriRix.StringUtilities.MBString.Str_Num_Val(dlypyrs1[1]);
                                        }
                                    }

                                    if (JcsFlg != 0)
                                    {
                                        if (prmcde == 0 || prmcde > MBString.Str_Num_Val(jobcsts[2]))
                                        {
                                            prmcde = MBString.Str_Num_Val(jobcsts[2]);
                                        }
                                    }

                                    if (SbcFlg != 0)
                                    {
                                        if (prmcde == 0 || prmcde > MBString.Str_Num_Val(jobsubs1[1]))
                                        {
                                            prmcde = MBString.Str_Num_Val(jobsubs1[1]);
                                        }
                                    }

                                    PrmChgAmt = 0;
                                    NewBudAmt = 0;

                                    // Adds every budget row for prmcde. The amount goes into the
                                    // row value and into both the job's original and new budget
                                    // sums.
                                    if (BdgFlg != 0)
                                    {
                                        hold4 = MBString.Str_Num_Val(jobbdgs1[2]);

                                        while (hold4 == prmcde)
                                        {
                                            NewBudAmt = NewBudAmt + MBString.Str_Num_Val(jobbdgs1[1]);
                                            NewBudSum = NewBudSum + MBString.Str_Num_Val(jobbdgs1[1]);
                                            BudSum = BudSum + MBString.Str_Num_Val(jobbdgs1[1]);

                                            iRow2 = iRow2 + 1;

                                            // At the last row the flag is cleared and hold4 is set
                                            // to -1, which cannot match a code, so the loop exits
                                            // without reading past the list.
                                            if (iRow2 == jobbdgs1Data.Count)
                                            {
                                                BdgFlg = 0;
                                                hold4 = -1;
                                            }
                                            else
                                            {
                                                BdgFlg = -1;
                                                jobbdgs1 = MBString.ConvertToStringArray(jobbdgs1Data[iRow2]);
                                                hold4 = MBString.Str_Num_Val(jobbdgs1[2]);
                                            }
                                        }
                                    }

                                    // BudAmt keeps the budget before changes. The change lines
                                    // below are added only to NewBudAmt.
                                    BudAmt = NewBudAmt;

                                    // Change amounts for the same code raise PrmChgAmt and
                                    // NewBudAmt. For example, budget 40 plus changes 10 gives new
                                    // budget 50.
                                    if (SbcFlg != 0)
                                    {
                                        hold4 = MBString.Str_Num_Val(jobsubs1[1]);

                                        while (hold4 == prmcde)
                                        {
                                            PrmChgAmt = PrmChgAmt + MBString.Str_Num_Val(jobsubs1[2]);
                                            NewBudAmt = NewBudAmt + MBString.Str_Num_Val(jobsubs1[2]);
                                            PrmChgSum = PrmChgSum + MBString.Str_Num_Val(jobsubs1[2]);
                                            NewBudSum = NewBudSum + MBString.Str_Num_Val(jobsubs1[2]);

                                            iRow3 = iRow3 + 1;

                                            if (iRow3 == jobsubsData.Count)
                                            {
                                                SbcFlg = 0;
                                                hold4 = -1;
                                            }
                                            else
                                            {
                                                SbcFlg = -1;
                                                jobsubs1 = MBString.ConvertToStringArray(jobsubsData[iRow3]);
                                                hold4 = MBString.Str_Num_Val(jobsubs1[1]);
                                            }
                                        }
                                    }

                                    // CstAmt equals prmcde when any cost stream is positioned on
                                    // this code. It is only a match marker here and is reused as a
                                    // code holder below.
                                    if (JcsFlg != 0 && MBString.Str_Num_Val(jobcsts[2]) == prmcde)
                                    {
                                        CstAmt = prmcde;
                                    }

                                    if (TmcFlg != 0 && MBString.Str_Num_Val(jobprms1[1]) == prmcde)
                                    {
                                        CstAmt = prmcde;
                                    }

                                    if (DlyFlg != 0 && MBString.Str_Num_Val(dlypyrs1[1]) == prmcde)
                                    {
                                        CstAmt = prmcde;
                                    }

                                    // With no active cost stream left, CstAmt is set to 0 so a
                                    // value from an earlier pass cannot count as a match.
                                    if (JcsFlg == 0 && TmcFlg == 0 && DlyFlg == 0)
                                    {
                                        CstAmt = 0;
                                    }

                                    // A cost code is processed if it has cost rows, a nonzero new
                                    // budget, or RptCk1 set. When nothing is processed, no cost
                                    // stream sits on this code, so skipping its cost loops still
                                    // lets the merge advance.
                                    if (CstAmt == prmcde || Math.Abs(NewBudAmt) > 0 || GlobalValues.RptCk1 == 1)
                                    {
                                        Cosfld = new string[11];
                                        // The row label is the code plus cdenme, looked up from
                                        // the cstcde row whose recnum equals the code.
                                        Cosfld[1] = prmcde.ToString() + " - " + MiddleMan.GetField(acccpy2, "cstcde", "cdenme", prmcde.ToString(), "recnum");
                                        Cosfld[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(BudAmt);
                                        Cosfld[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(PrmChgAmt);
                                        Cosfld[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(NewBudAmt);
                                        prmpmt = 0;

                                        // Cost rows at this code are always consumed to keep the
                                        // streams in step. Their hours count toward prmpmt and
                                        // CstSum only when the new budget is nonzero or RptCk1 is
                                        // 1.
                                        if (JcsFlg != 0)
                                        {
                                            CstAmt = MBString.Str_Num_Val(jobcsts[2]);

                                            while (CstAmt == prmcde)
                                            {
                                                if (Math.Abs(NewBudAmt) > 0 || GlobalValues.RptCk1 == 1)
                                                {
                                                    prmpmt = prmpmt + MBString.Str_Num_Val(jobcsts[3]);
                                                    CstSum = CstSum + MBString.Str_Num_Val(jobcsts[3]);
                                                }

                                                iRow1 = iRow1 + 1;

                                                if (iRow1 == jobcstsData.Count)
                                                {
                                                    JcsFlg = 0;
                                                    CstAmt = -1;
                                                }
                                                else
                                                {
                                                    JcsFlg = -1;
                                                    jobcsts = MBString.ConvertToStringArray(jobcstsData[iRow1]);
                                                    CstAmt = MBString.Str_Num_Val(jobcsts[2]);
                                                }
                                            }
                                        }

                                        // Timecard hours are merged into the same cost total as
                                        // job cost hours, using the same consume-and-advance
                                        // pattern.
                                        if (TmcFlg != 0)
                                        {
                                            CstAmt = MBString.Str_Num_Val(jobprms1[1]);

                                            while (CstAmt == prmcde)
                                            {
                                                if (Math.Abs(NewBudAmt) > 0 || GlobalValues.RptCk1 == 1)
                                                {
                                                    prmpmt = prmpmt + MBString.Str_Num_Val(jobprms1[2]);
                                                    CstSum = CstSum + MBString.Str_Num_Val(jobprms1[2]);
                                                }

                                                iRow4 = iRow4 + 1;

                                                if (iRow4 == jobprms1Data.Count)
                                                {
                                                    TmcFlg = 0;
                                                    CstAmt = -1;
                                                }
                                                else
                                                {
                                                    jobprms1 = MBString.ConvertToStringArray(jobprms1Data[iRow4]);
                                                    TmcFlg = -1;
                                                    CstAmt = MBString.Str_Num_Val(jobprms1[1]);
                                                }
                                            }
                                        }

                                        // Daily payroll hours are the third cost source added into
                                        // prmpmt for this code.
                                        if (DlyFlg != 0)
                                        {
                                            CstAmt = MBString.Str_Num_Val(dlypyrs1[1]);

                                            while (CstAmt == prmcde)
                                            {
                                                if (Math.Abs(NewBudAmt) > 0 || GlobalValues.RptCk1 == 1)
                                                {
                                                    prmpmt = prmpmt + MBString.Str_Num_Val(dlypyrs1[2]);
                                                    CstSum = CstSum + MBString.Str_Num_Val(dlypyrs1[2]);
                                                }

                                                iRow5 = iRow5 + 1;

                                                if (iRow5 == dlypyrsData.Count)
                                                {
                                                    DlyFlg = 0;
                                                    CstAmt = -1;
                                                }
                                                else
                                                {
                                                    DlyFlg = -1;
                                                    dlypyrs1 = MBString.ConvertToStringArray(dlypyrsData[iRow5]);
                                                    CstAmt = MBString.Str_Num_Val(dlypyrs1[1]);
                                                }
                                            }
                                        }

                                        // Column 5 is total cost. Columns 6 and 7 show only the
                                        // positive gap. For example, new budget 50 and cost 62
                                        // give 12 over and leave under empty.
                                        Cosfld[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(prmpmt);

                                        if (prmpmt > NewBudAmt)
                                        {
                                            Cosfld[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((prmpmt - NewBudAmt));
                                        }
                                        else
                                        {
                                            Cosfld[6] = string.Empty;
                                        }

                                        if (prmpmt < NewBudAmt)
                                        {
                                            Cosfld[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((NewBudAmt - prmpmt));
                                        }
                                        else
                                        {
                                            Cosfld[7] = string.Empty;
                                        }

                                        // A row is printed when the new budget is nonzero, or when
                                        // RptCk1 is 1 and some cost was counted. A processed code
                                        // that meets neither condition prints nothing.
                                        if (Math.Abs(NewBudAmt) > 0 || (prmpmt != 0 && GlobalValues.RptCk1 == 1))
                                        {
                                            // Prints the detail row. The first list names the
                                            // cells, the second list marks the formula cells, and
                                            // RepTypFld supplies newbud, balnce and undbdg.
                                            ReportUtilities.Rpt_Usg_Str(acccpy2, "acrinv*cstcde,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", RptLns[1], Cosfld, ref DBTymTma, ref RpLnPge, ref GlobalValues.RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", RepTypFld, PageObject.eRowType.InsideClientData);

                                            // Ids of the cells just written, separated by commas.
                                            // Of the first four, the 1st is budget, the 2nd
                                            // changes, the 3rd new budget (skipped) and the 4th
                                            // cost.
                                            string lastGUIDs = ReportUtilities.GetLastReportGUIDs(6);
                                            if (lastGUIDs.Length > 0)
                                            {
                                                // The first printed row of a job sets both ends of
                                                // each range. Later rows move only the last end, so
                                                // the ranges span all detail rows of the job.
                                                if (!dupchk)
                                                {
                                                    dupchk = true;
                                                    fstbudrec = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                    lstbudrec = fstbudrec;
                                                    fstchgrec = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                    lstchgrec = fstchgrec;
                                                    MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                    fstcstrec = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                    lstcstrec = fstcstrec;
                                                }
                                                else
                                                {
                                                    lstbudrec = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                    lstchgrec = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                    MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                    lstcstrec = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                                                }
                                            }

                                            // Collects the rows of this layout that lie under the
                                            // detail row, starting from the text held in DBTymTma.
                                            string bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DBTymTma, ref BtmLnPge);

                                            // Drill-down filter for this row's job and cost code,
                                            // passed with report 06010341.RPF and the stored
                                            // controller to link the cost code cell.
                                            string mgDD = "jobcst.jobnum = " + JobNum.ToString() + " And jobcst.cstcde = " + prmcde.ToString();
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref BtmLnPge, "acrinv*cstcde", "acrinv*cstcde", "06010341.RPF", mgDD, false);
                                        }
                                    }
                                }
                            }

                            // && binds tighter than ||, so totals print when NewBudSum is nonzero,
                            // or when CstSum is nonzero and RptCk1 is 1.
                            if (NewBudSum != 0 || CstSum != 0 && GlobalValues.RptCk1 == 1)
                            {
                                // Prints the RptLns[2] line before the totals. Cosfld still holds
                                // the values of the last detail row at this point.
                                ReportUtilities.Rpt_Usg_Str(acccpy2, "", RptLns[2], Cosfld, ref DBTymTma, ref RpLnPge, ref GlobalValues.RptHdr);
                                // Total row cells: budget, changes, new budget and cost sums,
                                // followed by the over and under gap computed as on the detail
                                // rows.
                                Cosfld[1] = MBString.Str_Fmt_Num(BudSum);
                                Cosfld[2] = MBString.Str_Fmt_Num(PrmChgSum);
                                Cosfld[3] = MBString.Str_Fmt_Num(NewBudSum);
                                Cosfld[4] = MBString.Str_Fmt_Num(CstSum);

                                if (CstSum > NewBudSum)
                                {
                                    Cosfld[5] = MBString.Str_Fmt_Num(CstSum - NewBudSum);
                                }
                                else
                                {
                                    Cosfld[5] = string.Empty;
                                }

                                if (CstSum < NewBudSum)
                                {
                                    Cosfld[6] = MBString.Str_Fmt_Num(NewBudSum - CstSum);
                                }
                                else
                                {
                                    Cosfld[6] = string.Empty;
                                }

                                tmprpt2 = string.Empty;

                                // Only when a detail row's cell ids were captured do the totals
                                // become SUM formulas over the first..last ranges. Otherwise
                                // tmprpt2 stays empty and the static sums are printed.
                                if (fstcstrec.Length > 0)
                                {
                                    tmprpt2 = RepTypFld;
                                    tmprpt2 = tmprpt2 + GlobalValues.CHR177 + "acrinv*curbud" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fstbudrec + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lstbudrec + GlobalValues.CHR167 + ")";
                                    tmprpt2 = tmprpt2 + GlobalValues.CHR177 + "acrinv*ttlchg" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fstchgrec + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lstchgrec + GlobalValues.CHR167 + ")";
                                    tmprpt2 = tmprpt2 + GlobalValues.CHR177 + "acrinv*ttlcst" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fstcstrec + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lstcstrec + GlobalValues.CHR167 + ")";
                                }  /*end if*/

                                // Prints the job total row as a ClientTotal row using the formula
                                // text built above.
                                ReportUtilities.Rpt_Usg_Str(acccpy2, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", RptLns[3], Cosfld, ref DBTymTma, ref RpLnPge, ref GlobalValues.RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", tmprpt2, PageObject.eRowType.ClientTotal);
                                // Closes the job's section. RpLnPge and DBTymTma are then reset to
                                // the header state so the next job starts the same way.
                                ReportUtilities.Rpt_End_Rpt(acccpy2, ref DBTymTma);
                                RpLnPge = CstHldSel;
                                DBTymTma = GlobalValues.RptHdr;
                                dupchk = false;
                            } /*end if*/

                            // The sums live outside the job loop, so they are cleared here.
                            // Otherwise the next job's totals would include this job's amounts.
                            NewBudSum = 0;
                            CstSum = 0;
                            PrmChgSum = 0;
                            BudSum = 0;
                            fstbudrec = string.Empty;
                            lstbudrec = string.Empty;
                            fstchgrec = string.Empty;
                            lstchgrec = string.Empty;
                            fstcstrec = string.Empty;
                            lstcstrec = string.Empty;
                        }

                        // Puts back the caller's RepSel after every job has been reported.
                        GlobalValues.RepSel = holdrepsel;
                    }
                    else
                    {
                        // An empty job list stops printing and is reported as
                        // NoRecordsFoundException, which the handler below rethrows as it is.
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                }
            }
            catch (CustomErrorException CERex)
            {
                // Custom errors are logged and rethrown unchanged.
                Sage.Diagnostics.Log.Exception(CERex, "", "");
                throw CERex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and replaced by a CustomErrorException whose
                // message starts with the report name.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt06010481. " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards to the two-argument overload with no drill-down controller.
        /// </summary>
        public static void Rpt06010482(string[] RptLns)
        {
            Rpt06010482(RptLns, null);
        }

    }
}
