/*
 * Builds a report that compares up to four completed jobs cost code by cost code, grouped by cost
 * division, with each job's cost and cost per square foot side by side plus row averages. The job
 * list is read from the selection, each job is checked, and the cost codes are loaded in division
 * order. Red_Jst_Jbs is handed one array per job, and the code walk reads those arrays back to
 * build tab-separated detail lines, which Completed_Jobs_SqFt_Compare_PrtDiv prints at each
 * division break. Total cost, selling price and profit rows close the report, carrying spreadsheet
 * formulas that refer to earlier cells by their GUIDs. GlobalValues.RptHdr is rewritten in place
 * while the report runs and is restored from a saved copy on every normal exit.
 */
using System;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Produces the job comparison report into the shared report buffers. RptLns holds the line
        /// layouts; the code uses entries 1, 4, 5 and 6. drillDownController is kept so that
        /// division headings can drill down. Up to four job slots are carried in separate parallel
        /// variables (job number, square feet, selling price and cost array), and a slot whose job
        /// number is 0 is treated as absent throughout. Errors come out as CustomErrorException or
        /// NoRecordsFoundException.
        /// </summary>
        public static void Rpt06011331(string[] RptLns, Controller drillDownController)
        {
            // Reusable row buffer. It is indexed from 1, so slot 0 is never written and 15 slots
            // cover the twelve detail columns.
            string[] PrintLine = new string[15];
            // Cost code numbers and their division numbers are parallel arrays, both indexed from
            // 1 after loading, so entry i in one matches entry i in the other.
            decimal[] CstCdeNums = new decimal[] { };
            decimal[] DivNums = new decimal[] { };
            string sFlds = string.Empty;
            string sFldClc = string.Empty;
            string sWhrFld = string.Empty;
            string sRpt = string.Empty;
            string sHdr = string.Empty;
            int iRptLen = 0;
            string sDtlFld = string.Empty;
            string sQryFld = string.Empty;
            string sQry = string.Empty;
            int iQryMx = 0;
            int iQryCols = 0;
            int iRows = 0;
            string sData = string.Empty;
            string sDat = string.Empty;
            string sFld = string.Empty;
            int iJobs = 0;
            int iStatus = 0;
            decimal dJobNum1 = 0;
            decimal dJobNum2 = 0;
            decimal dJobNum3 = 0;
            decimal dJobNum4 = 0;
            int iCodes = 0;
            string sSavHdr = string.Empty;
            string sJobDat = string.Empty;
            string sJobNme = string.Empty;
            decimal dSqrFt1 = 0;
            decimal dSldPrc1 = 0;
            decimal dSqrFt2 = 0;
            decimal dSldPrc2 = 0;
            decimal dSqrFt3 = 0;
            decimal dSldPrc3 = 0;
            decimal dSqrFt4 = 0;
            decimal dSldPrc4 = 0;
            decimal dCosCodNum = 0;
            decimal dLastDiv = 0;
            int iDivCol = 0;
            decimal dCurDiv = 0;
            string sLastDivNme = string.Empty;
            int iProCnt2 = 0;
            decimal dProCst2 = 0;
            int iProCnt = 0;
            decimal dProCst = 0;
            decimal dProCst3 = 0;
            decimal dProCst4 = 0;
            string sPrt = string.Empty;
            decimal dTotCst1 = 0;
            decimal dTotCst2 = 0;
            decimal dTotCst3 = 0;
            decimal dTotCst4 = 0;
            decimal dTotCst5 = 0;
            decimal dTotCst6 = 0;
            decimal dTotCst7 = 0;
            decimal dTotCst8 = 0;
            decimal dDivTot1 = 0;
            decimal dDivTot2 = 0;
            decimal dDivTot3 = 0;
            decimal dDivTot4 = 0;
            decimal dDivTot5 = 0;
            decimal dDivTot6 = 0;
            decimal dDivTot7 = 0;
            decimal dDivTot8 = 0;
            decimal dDivTot9 = 0;
            decimal dDivTot10 = 0;
            decimal dDivTot11 = 0;
            decimal dDivTot12 = 0;
            string sPrintData = string.Empty;
            int iDetailLn = 0;

            // Stores the controller in the shared field that is later passed to
            // CodedReportMiracleWorker for the division heading rows. The drill report file name
            // is set alongside it.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06010221.RPF";

            try
            {
                // With an empty job selection there is nothing to compare. The stop light goes red
                // before the throw so printing does not go on.
                if (ReportObjects.Selection1[1].Trim().Length == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Unable to continue: Job selection criteria must be enetered.");
                }

                //  Collect Job Numbers
                sData = ReportObjects.Selection1[1].Trim();
                // sDat is consumed field by field, and each pass removes one comma-separated
                // entry. For example, "101,205" gives two passes and iJobs ends at 2. A non-empty
                // selection always yields at least one pass, so iJobs is at least 1 by the time it
                // is used as a divisor further down.
                sDat = sData;
                while (sDat.Length > 0)
                {
                    sFld = MBString.Str_Nxt_Str(1, ref sDat, ",");
                    iJobs += 1;
                    // Reads the status field of the job's actrec record, keyed by recnum. Any
                    // value other than 5 stops the report.
                    iStatus = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "status", MBString.Str_Num_Val(sFld).ToString(), "recnum"));
                    if (iStatus != 5)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to continue: Job# " + sFld + " in the job selection criteria does not have a completed status. All jobs in the 'In List' job selection criteria must have a completed status.");
                    }
                    // The count is tested after the status lookup, so a fifth entry is still
                    // looked up before the limit rejects it.
                    if (iJobs > 4)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to continue: Job selection criteria is limited to 4 jobs for this report.");
                    }
                    // Fills the job slots in the order given. Slots with no job stay 0, and every
                    // later `> 0` test on these numbers relies on that.
                    switch (iJobs)
                    {
                        case 1:
                            dJobNum1 = MBString.Str_Num_Val(sFld);
                            break;
                        case 2:
                            dJobNum2 = MBString.Str_Num_Val(sFld);
                            break;
                        case 3:
                            dJobNum3 = MBString.Str_Num_Val(sFld);
                            break;
                        case 4:
                            dJobNum4 = MBString.Str_Num_Val(sFld);
                            break;
                    }
                }

                // Sorting by division and then by code number makes all codes of one division
                // consecutive. The walk below depends on this to find division breaks.
                sQryFld = "cstcde.recnum,cstcde.divnum";
                sQry = "Select " + sQryFld + " From cstcde order by cstcde.divnum,cstcde.recnum";
                int[] iQryTyp = new int[11];
                string[] sQryDat = new string[3];
                string[] sQryNms = new string[11];
                // sQryDat receives one row per fetch. Index 1 holds recnum and index 2 holds
                // divnum, matching the field order in sQryFld, and index 0 is unused. The loop
                // runs until the row count returns 0, and the query is closed after the loop.
                iRows = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sQry, sQryDat, ref sQryFld, ref iQryMx, ref iQryTyp, ref sQryNms, ref iQryCols);
                while (iRows != 0)
                {
                    iCodes += 1;
                    // Both arrays grow by one per row so that index iCodes stays valid. This keeps
                    // them 1-based and the same length.
                    Array.Resize(ref CstCdeNums, iCodes + 1);
                    CstCdeNums[iCodes] = MBString.Str_Num_Val(sQryDat[1]);
                    Array.Resize(ref DivNums, iCodes + 1);
                    DivNums[iCodes] = MBString.Str_Num_Val(sQryDat[2]);
                    iRows = CBFunctions.Dbs_Nxt_Qry(0, sQryDat, sQryFld, iQryMx, iQryTyp, sQryNms);
                }
                iRows = CBFunctions.Dbs_Cls_Qry(ref iQryMx, sQryNms);

                // One cost array per job, sized like CstCdeNums. Entry i is read below as that
                // job's amount for cost code i. Arrays for absent jobs are still allocated and
                // passed, with job number 0.
                decimal[] JobCst1 = new decimal[iCodes + 1];
                decimal[] JobCst2 = new decimal[iCodes + 1];
                decimal[] JobCst3 = new decimal[iCodes + 1];
                decimal[] JobCst4 = new decimal[iCodes + 1];
                Red_Jst_Jbs(CstCdeNums, dJobNum1, JobCst1, dJobNum2, JobCst2, dJobNum3, JobCst3, dJobNum4, JobCst4);

                #region Basic Selection
                // The field list names every column the report touches. The calculated and where
                // fields from StandardReports are appended so that Rpt_Chk_Scr checks the full
                // set.
                sFlds = "cstcde.recnum,cstcde.divnum,actrec.recnum,actrec.jobnme,actrec.actprc,actrec.sqarft,jobcst.cstcde,jobcst.cstamt";
                sFldClc = StandardReports.Rpt_Fld_Clc();
                sWhrFld = StandardReports.Rpt_Whr_Fld();
                sFlds = sFlds + sFldClc + sWhrFld;
                #endregion

                // A result of -1 stops the report. The stop light goes red, nothing is printed,
                // and the header copy taken here is restored further down.
                if (StandardReports.Rpt_Chk_Scr(ref sFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    sSavHdr = GlobalValues.RptHdr;
                }
                else
                {
                    GlobalValues.RepSel = "Comparing Job(s) " + ReportObjects.Selection1[1];
                    ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
                    // RptHdr is a shared template whose placeholders are overwritten by Replace
                    // calls below. The untouched copy is kept so it can be restored when the
                    // report ends or stops.
                    sSavHdr = GlobalValues.RptHdr;

                    //  Pull Needed Data
                    sJobDat = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,sqarft,actprc", dJobNum1.ToString(), "recnum");
                    // Dbs_Get_Fld returns the three requested fields separated by tabs. They are
                    // peeled off in the same order as requested: name, square feet, selling price.
                    sJobNme = MBString.Str_Nxt_Str(1, ref sJobDat, "\t");
                    dSqrFt1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                    dSldPrc1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm1", dJobNum1 + " - " + sJobNme);
                    // For spreadsheet output, a formula GUID is inserted at the square-foot
                    // placeholder before it is replaced. The GUID read right after that names the
                    // header cell that holds job 1's square footage. It later serves as the
                    // divisor in the per-foot formulas of the selling price and profit rows.
                    if (GlobalValues.IsExcelOutput)
                    {
                        ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqftg1", "", ref GlobalValues.RptHdr);
                    }
                    string sSqFtGuid1 = ReportUtilities.GetLastReportGUID();
                    // Square feet are shown as whole numbers with group separators. For example,
                    // 12345.6 is shown as "12,346".
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg1", dSqrFt1.ToString("#,###,###,##0"));
                    string sSqFtGuid2 = string.Empty;
                    string sSqFtGuid3 = string.Empty;
                    string sSqFtGuid4 = string.Empty;
                    // Dollar rounding is switched on before any amounts are formatted.
                    ReportUtilities.SetDollarRounding(true);

                    // Job 1 always exists, so only slots 2 to 4 need this branch. When a slot is
                    // empty, its name, square-foot and Sqft label placeholders are blanked, and
                    // its GUID stays empty. That empty GUID later keeps its per-foot formula out
                    // of the selling price row.
                    if (dJobNum2 > 0)
                    {
                        sJobDat = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,sqarft,actprc", dJobNum2.ToString(), "recnum");
                        sJobNme = MBString.Str_Nxt_Str(1, ref sJobDat, "\t");
                        dSqrFt2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                        dSldPrc2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm2", dJobNum2 + " - " + sJobNme);
                        if (GlobalValues.IsExcelOutput)
                        {
                            ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqftg2", "", ref GlobalValues.RptHdr);
                        }
                        sSqFtGuid2 = ReportUtilities.GetLastReportGUID();
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg2", dSqrFt2.ToString("#,###,###,##0"));
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft2", "Sqft");
                    }
                    else
                    {
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm2", "");
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg2", "");
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft2", "");
                    }
                    if (dJobNum3 > 0)
                    {
                        sJobDat = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,sqarft,actprc", dJobNum3.ToString(), "recnum");
                        sJobNme = MBString.Str_Nxt_Str(1, ref sJobDat, "\t");
                        dSqrFt3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                        dSldPrc3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm3", dJobNum3 + " - " + sJobNme);
                        if (GlobalValues.IsExcelOutput)
                        {
                            ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqftg3", "", ref GlobalValues.RptHdr);
                        }
                        sSqFtGuid3 = ReportUtilities.GetLastReportGUID();
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg3", dSqrFt3.ToString("#,###,###,##0"));
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft3", "Sqft");
                    }
                    else
                    {
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm3", "");
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg3", "");
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft3", "");
                    }
                    // Slot 4 uses "sbcgln*sqft4" as its square-foot placeholder, both for the GUID
                    // insertion and for the replacement.
                    if (dJobNum4 > 0)
                    {
                        sJobDat = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,sqarft,actprc", dJobNum4.ToString(), "recnum");
                        sJobNme = MBString.Str_Nxt_Str(1, ref sJobDat, "\t");
                        dSqrFt4 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                        dSldPrc4 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sJobDat, "\t"));
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm4", dJobNum4 + " - " + sJobNme);
                        if (GlobalValues.IsExcelOutput)
                        {
                            ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqft4", "", ref GlobalValues.RptHdr);
                        }
                        sSqFtGuid4 = ReportUtilities.GetLastReportGUID();
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqft4", dSqrFt4.ToString("#,###,###,##0"));
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft4", "Sqft");
                    }
                    else
                    {
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm4", "");
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqft4", "");
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft4", "");
                    }

                    // sRpt starts as the finished header, and the report body is appended to it.
                    sRpt = GlobalValues.RptHdr;
                    sHdr = GlobalValues.RptHdr;
                    // Walks the header one line at a time up to each CrtLnf and adds the number
                    // taken from each line's tab-separated fields into iRptLen. The running length
                    // is then passed by ref to every print call.
                    while (sHdr.Length > 0)
                    {
                        iRptLen = (int)(iRptLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sHdr, "\t")));
                        MBString.Str_Nxt_Str(2, ref sHdr, GlobalValues.CrtLnf);
                    }

                    bool bStopped = false;
                    // Walks every cost code in division order. Detail text collects in sPrt, and
                    // division totals collect in dDivTot3 to dDivTot12, until
                    // Completed_Jobs_SqFt_Compare_PrtDiv prints them at the next break.
                    for (int i = 1; i <= iCodes; i++)
                    {
                        // Checked once per code, so a stop request takes effect between lines. The
                        // report is then left unfinished, and the header is restored after the
                        // loop.
                        if (PrintingStopLight.IsRed)
                        {
                            bStopped = true;
                            break;
                        }
                        dCosCodNum = CstCdeNums[i];

                        // dLastDiv only changes when a line is actually printed. If a division's
                        // first codes are all zero, this test stays true for each of them: the
                        // name is read again and no flush happens, because iDivCol is still 0. The
                        // first codes can belong to division 0, which equals the starting
                        // dLastDiv; in that case this block is skipped and no heading is printed
                        // for them.
                        if (DivNums[i] != dLastDiv)
                        {
                            // Flushes the previous division only if it printed at least one line.
                            // Empty divisions therefore produce no total block.
                            if (iDivCol > 0)
                            {
                                Completed_Jobs_SqFt_Compare_PrtDiv(ref sPrt, RptLns, PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr, ref sPrintData, ref iDetailLn, dJobNum1, dJobNum2, dJobNum3, dJobNum4, ref dDivTot1, ref dDivTot2, ref dDivTot3, ref dDivTot4, ref dDivTot5, ref dDivTot6, ref dDivTot7, ref dDivTot8, ref dDivTot9, ref dDivTot10, ref dDivTot11, ref dDivTot12, ref dTotCst1, ref dTotCst2, ref dTotCst3, ref dTotCst4, ref dTotCst5, ref dTotCst6, ref dTotCst7, ref dTotCst8, sSqFtGuid1, sSqFtGuid2, sSqFtGuid3, sSqFtGuid4);
                            }
                            dCurDiv = DivNums[i];
                            sLastDivNme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstdiv", "divnme", dCurDiv.ToString(), "recnum");
                            // iDivCol counts printed lines in the current division and decides
                            // whether a flush is needed.
                            iDivCol = 0;
                        }
                        // A code is printed only if at least one job has a non-zero amount on it.
                        // For example, amounts 0, 0, 0, 0 skip the code entirely, and it adds
                        // nothing to any total.
                        if (Math.Abs(JobCst1[i]) > 0 || Math.Abs(JobCst2[i]) > 0 || Math.Abs(JobCst3[i]) > 0 || Math.Abs(JobCst4[i]) > 0)
                        {

                            #region Print Div Break
                            // The division heading is printed lazily, just before the division's
                            // first printed code. dCurDiv is then set to 0, so the heading appears
                            // once per division. Division 0 never gets a heading.
                            if (dCurDiv > 0)
                            {
                                PrintLine[1] = dCurDiv.ToString().Trim();
                                PrintLine[2] = sLastDivNme;

                                ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref sRpt, ref iRptLen);
                                // Fills the division number and name fields as an info-detail row.
                                // The rows just added are then taken from the bottom of sRpt, and
                                // CodedReportMiracleWorker makes them drill down on cstdiv.recnum
                                // through the divnum field.
                                ReportUtilities.Rpt_Usg_Str("sbcgln*divnum,sbcgln*divnme", RptLns[1], PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.infDetail);

                                sPrintData = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sRpt, ref iDetailLn);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], sPrintData, mDrillDownController, ref iDetailLn, "cstdiv.recnum", "sbcgln*divnum", "", "", false);
                                dCurDiv = 0;
                            }
                            #endregion

                            // A fresh array keeps columns from the previous line (for example job
                            // 3's amounts) from leaking into a line where that job's branch does
                            // not run. Columns that are not set stay null.
                            PrintLine = new string[15];

                            #region Cost Codes
                            if (dCosCodNum > 0)
                            {
                                // Cost code numbers are shown with three decimals. For example,
                                // 3.1 is shown as "3.100".
                                PrintLine[1] = dCosCodNum.ToString("##############0.000");
                                PrintLine[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", dCosCodNum.ToString(), "recnum");
                            }
                            #endregion
                            PrintLine[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst1[i]);
                            dDivTot3 += JobCst1[i];

                            #region Data for Print
                            // iProCnt2 and dProCst2 collect the per-square-foot figures of this
                            // line, so column 12 can average them.
                            iProCnt2 = 0;
                            dProCst2 = 0;
                            if (dSqrFt1 > 0)
                            {
                                // Each per-foot value is formatted and then parsed back, so
                                // division totals and averages add up the rounded figures that are
                                // shown rather than the exact quotients. Jobs with zero square
                                // footage get no per-foot cell and are left out of the average.
                                PrintLine[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst1[i] / dSqrFt1);
                                dDivTot4 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[4]);
                                // Only non-zero per-foot values take part in the average. For
                                // example, 2.00, 0 and 4.00 average to 3.00, not 2.00.
                                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[4]) != 0)
                                {
                                    iProCnt2 = iProCnt2 + 1;
                                    dProCst2 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[4]);
                                }
                            }
                            if (dJobNum2 > 0)
                            {
                                PrintLine[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst2[i]);
                                dDivTot5 += JobCst2[i];
                                if (dSqrFt2 > 0)
                                {
                                    PrintLine[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst2[i] / dSqrFt2);
                                    dDivTot6 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[6]);
                                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[6]) != 0)
                                    {
                                        iProCnt2 = iProCnt2 + 1;
                                        dProCst2 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[6]);
                                    }
                                }
                            }
                            if (dJobNum3 > 0)
                            {
                                PrintLine[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst3[i]);
                                dDivTot7 += JobCst3[i];
                                if (dSqrFt3 > 0)
                                {
                                    PrintLine[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst3[i] / dSqrFt3);
                                    dDivTot8 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[8]);
                                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[8]) != 0)
                                    {
                                        iProCnt2 = iProCnt2 + 1;
                                        dProCst2 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[8]);
                                    }
                                }
                            }
                            if (dJobNum4 > 0)
                            {
                                PrintLine[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst4[i]);
                                dDivTot9 += JobCst4[i];
                                if (dSqrFt4 > 0)
                                {
                                    PrintLine[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst4[i] / dSqrFt4);
                                    dDivTot10 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[10]);
                                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[10]) != 0)
                                    {
                                        iProCnt2 = iProCnt2 + 1;
                                        dProCst2 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[10]);
                                    }
                                }
                            }
                            // Column 11 averages the raw cost over jobs whose cost on this code is
                            // greater than zero. For example, 100, 0 and 300 give 200. Negative
                            // amounts are left out of this count.
                            iProCnt = 0;
                            dProCst = 0;
                            if (JobCst1[i] > 0)
                            {
                                iProCnt = iProCnt + 1;
                                dProCst = JobCst1[i];
                            }
                            if (JobCst2[i] > 0)
                            {
                                iProCnt = iProCnt + 1;
                                dProCst = dProCst + JobCst2[i];
                            }
                            if (JobCst3[i] > 0)
                            {
                                iProCnt = iProCnt + 1;
                                dProCst = dProCst + JobCst3[i];
                            }
                            if (JobCst4[i] > 0)
                            {
                                iProCnt = iProCnt + 1;
                                dProCst = dProCst + JobCst4[i];
                            }
                            if (iProCnt > 0)
                            {
                                // The rounded average is added both to the division total and to
                                // dProCst3. dProCst3 is the report-wide sum printed in the Total
                                // Cost row. dProCst4 does the same for the per-foot average.
                                PrintLine[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(dProCst / iProCnt);
                                dDivTot11 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[11]);
                                dProCst3 = dProCst3 + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[11]);
                            }
                            else
                            {
                                PrintLine[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(0);
                            }
                            if (iProCnt2 > 0)
                            {
                                PrintLine[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(dProCst2 / iProCnt2);
                                dDivTot12 += ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[12]);
                                dProCst4 = dProCst4 + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[12]);
                            }
                            else
                            {
                                PrintLine[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(0);
                            }
                            #endregion

                            // Recording the division only here means the break test above compares
                            // against the last division that actually printed.
                            dLastDiv = DivNums[i];
                            iDivCol = iDivCol + 1;
                            #region Print Detail
                            // Each line is stored as twelve tab-separated columns ending in "\r".
                            // Null columns concatenate as empty text. The lines wait in sPrt until
                            // the division is flushed.
                            sPrt = sPrt + PrintLine[1] + "\t" + PrintLine[2] + "\t" + PrintLine[3] + "\t" + PrintLine[4] + "\t" + PrintLine[5] + "\t" + PrintLine[6] + "\t"
                                + PrintLine[7] + "\t" + PrintLine[8] + "\t" + PrintLine[9] + "\t" + PrintLine[10] + "\t" + PrintLine[11] + "\t" + PrintLine[12] + "\r";
                            #endregion
                        }
                    }
                    // After a stop, the shared header is put back and the method returns without
                    // the closing rows or Rpt_End_Rpt.
                    if (bStopped)
                    {
                        GlobalValues.RptHdr = sSavHdr;
                        return;
                    }
                    // The loop only flushes on a division change, so the last division that
                    // printed lines is flushed here.
                    if (iDivCol > 0)
                    {
                        Completed_Jobs_SqFt_Compare_PrtDiv(ref sPrt, RptLns, PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr, ref sPrintData, ref iDetailLn, dJobNum1, dJobNum2, dJobNum3, dJobNum4, ref dDivTot1, ref dDivTot2, ref dDivTot3, ref dDivTot4, ref dDivTot5, ref dDivTot6, ref dDivTot7, ref dDivTot8, ref dDivTot9, ref dDivTot10, ref dDivTot11, ref dDivTot12, ref dTotCst1, ref dTotCst2, ref dTotCst3, ref dTotCst4, ref dTotCst5, ref dTotCst6, ref dTotCst7, ref dTotCst8, sSqFtGuid1, sSqFtGuid2, sSqFtGuid3, sSqFtGuid4);
                    }

                    ReportUtilities.Rpt_Wid_Orp("6,3,4,3", RptLns, GlobalValues.RptHdr, ref sRpt, ref iRptLen);
                    ReportUtilities.Rpt_Usg_Str(sDtlFld, RptLns[6], PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr);

                    // Total Cost row. dTotCst1 to dTotCst8 are never summed in this method; they
                    // get their values only through the by-ref calls to
                    // Completed_Jobs_SqFt_Compare_PrtDiv. They are shown in pairs per job (cost,
                    // then per foot), and the pairs for absent jobs stay blank.
                    PrintLine = new string[15];
                    PrintLine[1] = "Total Cost";
                    PrintLine[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst1);
                    PrintLine[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst2);
                    if (dJobNum2 > 0)
                    {
                        PrintLine[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst3);
                        PrintLine[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst4);
                    }
                    if (dJobNum3 > 0)
                    {
                        PrintLine[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst5);
                        PrintLine[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst6);
                    }
                    if (dJobNum4 > 0)
                    {
                        PrintLine[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst7);
                        PrintLine[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dTotCst8);
                    }
                    PrintLine[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dProCst3);
                    PrintLine[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dProCst4);
                    // The extra field list names the four job cost columns of this row. Their cell
                    // GUIDs are read back right after the call.
                    ReportUtilities.Rpt_Usg_Str("sbcgln*dtllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[5], PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr, "sbcgln*bdgjb1,sbcgln*bdgjb2,sbcgln*bdgjb3,sbcgln*bdgjb4", ZalriRix.PrintingUtilities.PageObject.eRowType.infTotal);

                    // These four GUIDs point to the jobs' total cost cells. They become the amount
                    // subtracted in the profit formulas below.
                    string sGuids = ReportUtilities.GetLastReportGUIDs(4);
                    string sJbS1 = string.Empty;
                    string sJbS2 = string.Empty;
                    string sJbS3 = string.Empty;
                    string sJbS4 = string.Empty;

                    if (sGuids.Length > 0)
                    {
                        sJbS1 = MBString.Str_Nxt_Stx(ref sGuids, ",");
                        sJbS2 = MBString.Str_Nxt_Stx(ref sGuids, ",");
                        sJbS3 = MBString.Str_Nxt_Stx(ref sGuids, ",");
                        sJbS4 = MBString.Str_Nxt_Stx(ref sGuids, ",");
                    }

                    #region Print Blank And Selling Price
                    // Prints the blank separator line laid out by RptLns[4].
                    ReportUtilities.Rpt_Usg_Str("", RptLns[4], PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr);

                    PrintLine = new string[15];
                    // Selling price columns are filled for all four slots, so an absent job shows
                    // its price of 0. The averages divide by iJobs, which counts only selected
                    // jobs. For example, with two jobs priced 100000 and 150000, column 10 is
                    // 125000.
                    PrintLine[1] = "Actual Selling Price";
                    PrintLine[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc1);
                    if (dSqrFt1 > 0) PrintLine[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc1 / dSqrFt1);
                    PrintLine[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc2);
                    if (dSqrFt2 > 0) PrintLine[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc2 / dSqrFt2);
                    PrintLine[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc3);
                    if (dSqrFt3 > 0) PrintLine[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc3 / dSqrFt3);
                    PrintLine[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc4);
                    if (dSqrFt4 > 0) PrintLine[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc4 / dSqrFt4);
                    PrintLine[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((dSldPrc1 + dSldPrc2 + dSldPrc3 + dSldPrc4) / iJobs);
                    // The per-foot average uses the formatted per-foot cells. A job with zero
                    // square footage leaves its cell unset but is still counted in iJobs.
                    PrintLine[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[3]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[5]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[7]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[9])) / iJobs);

                    // Cell references in the formula text are wrapped in CHR167. They are either
                    // field names of the row being printed or GUIDs of earlier cells.
                    string sBdgJb1 = GlobalValues.CHR167 + "sbcgln*bdgjb1" + GlobalValues.CHR167;
                    string sBdgJb2 = GlobalValues.CHR167 + "sbcgln*bdgjb2" + GlobalValues.CHR167;
                    string sBdgJb3 = GlobalValues.CHR167 + "sbcgln*bdgjb3" + GlobalValues.CHR167;
                    string sBdgJb4 = GlobalValues.CHR167 + "sbcgln*bdgjb4" + GlobalValues.CHR167;
                    string sJbSF1 = GlobalValues.CHR167 + "jb*SF1" + GlobalValues.CHR167;
                    string sJbSF2 = GlobalValues.CHR167 + "jb*SF2" + GlobalValues.CHR167;
                    string sJbSF3 = GlobalValues.CHR167 + "jb*SF3" + GlobalValues.CHR167;
                    string sJbSF4 = GlobalValues.CHR167 + "jb*SF4" + GlobalValues.CHR167;
                    string sSqFtEx = string.Empty;
                    // Builds the spreadsheet formulas as entries separated by CHR177. Each entry
                    // is a field name, then CHR164, then an expression. For example, job 1's
                    // per-foot cell becomes its price cell divided by the header cell named by
                    // sSqFtGuid1. Slots with no square-foot GUID get no per-foot formula.
                    if (sSqFtGuid1.Length > 0) sSqFtEx = "jb*SF1" + GlobalValues.CHR164 + sBdgJb1 + "/" + GlobalValues.CHR167 + sSqFtGuid1 + GlobalValues.CHR167;
                    if (sSqFtGuid2.Length > 0) sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "jb*SF2" + GlobalValues.CHR164 + sBdgJb2 + "/" + GlobalValues.CHR167 + sSqFtGuid2 + GlobalValues.CHR167;
                    if (sSqFtGuid3.Length > 0) sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "jb*SF3" + GlobalValues.CHR164 + sBdgJb3 + "/" + GlobalValues.CHR167 + sSqFtGuid3 + GlobalValues.CHR167;
                    if (sSqFtGuid4.Length > 0) sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "jb*SF4" + GlobalValues.CHR164 + sBdgJb4 + "/" + GlobalValues.CHR167 + sSqFtGuid4 + GlobalValues.CHR167;
                    // The average formulas always add all four price or per-foot fields and divide
                    // by iJobs, matching the computed values in columns 10 and 11.
                    sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "sbcgln*avgcst" + GlobalValues.CHR164 + "SUM(" + sBdgJb1 + "+" + sBdgJb2 + "+" + sBdgJb3 + "+" + sBdgJb4 + ")/" + iJobs.ToString();
                    sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "*avgsf" + GlobalValues.CHR164 + "SUM(" + sJbSF1 + "+" + sJbSF2 + "+" + sJbSF3 + "+" + sJbSF4 + ")/" + iJobs.ToString();
                    ReportUtilities.Rpt_Usg_Str("sbcgln*dtllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[5], PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr, "sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", sSqFtEx);
                    // Reads back the ten GUIDs of the selling price row in column order. Every
                    // second one is skipped, so sPrcS1 to sPrcS4 hold the four price cells and not
                    // the per-foot cells.
                    string sRpt2 = ReportUtilities.GetLastReportGUIDs(10);
                    string sPrcS1 = string.Empty;
                    string sPrcS2 = string.Empty;
                    string sPrcS3 = string.Empty;
                    string sPrcS4 = string.Empty;
                    if (sRpt2.Length > 0)
                    {
                        sPrcS1 = MBString.Str_Nxt_Stx(ref sRpt2, ","); MBString.Str_Nxt_Stx(ref sRpt2, ",");
                        sPrcS2 = MBString.Str_Nxt_Stx(ref sRpt2, ","); MBString.Str_Nxt_Stx(ref sRpt2, ",");
                        sPrcS3 = MBString.Str_Nxt_Stx(ref sRpt2, ","); MBString.Str_Nxt_Stx(ref sRpt2, ",");
                        sPrcS4 = MBString.Str_Nxt_Stx(ref sRpt2, ",");
                    }
                    #endregion

                    #region Profit
                    // Profit is selling price minus total cost per job. Job 2 uses dTotCst3, job 3
                    // uses dTotCst5 and job 4 uses dTotCst7, because the totals run in cost and
                    // per-foot pairs. For example, a price of 500000 against a cost of 420000
                    // shows 80000.
                    PrintLine = new string[15];
                    PrintLine[1] = "Profit";
                    // Job 1's profit formula subtracts its total cost cell (sJbS1) from its
                    // selling price cell (sPrcS1). These are the GUIDs captured from the two
                    // earlier rows.
                    sSqFtEx = "sbcgln*bdgjb1" + GlobalValues.CHR164 + GlobalValues.CHR167 + sPrcS1 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + sJbS1 + GlobalValues.CHR167;
                    PrintLine[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc1 - dTotCst1);
                    if (dSqrFt1 > 0)
                    {
                        // The per-foot profit formula divides the profit field of this same row by
                        // the job's header square-foot cell. It is added only when that job has a
                        // square footage.
                        sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "jb*SF1" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb1" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + sSqFtGuid1 + GlobalValues.CHR167;
                        PrintLine[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((dSldPrc1 - dTotCst1) / dSqrFt1);
                    }
                    PrintLine[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc2 - dTotCst3);
                    // Profit formulas for jobs 2 to 4 are added only when that many jobs were
                    // selected. Their computed values are still filled for every slot, so absent
                    // jobs show 0.
                    if (iJobs > 1) sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "sbcgln*bdgjb2" + GlobalValues.CHR164 + GlobalValues.CHR167 + sPrcS2 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + sJbS2 + GlobalValues.CHR167;
                    if (dSqrFt2 > 0)
                    {
                        sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "jb*SF2" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb2" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + sSqFtGuid2 + GlobalValues.CHR167;
                        PrintLine[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((dSldPrc2 - dTotCst3) / dSqrFt2);
                    }
                    PrintLine[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc3 - dTotCst5);
                    if (iJobs > 2) sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "sbcgln*bdgjb3" + GlobalValues.CHR164 + GlobalValues.CHR167 + sPrcS3 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + sJbS3 + GlobalValues.CHR167;
                    if (dSqrFt3 > 0)
                    {
                        sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "jb*SF3" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb3" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + sSqFtGuid3 + GlobalValues.CHR167;
                        PrintLine[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((dSldPrc3 - dTotCst5) / dSqrFt3);
                    }
                    PrintLine[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dSldPrc4 - dTotCst7);
                    if (iJobs > 3) sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "sbcgln*bdgjb4" + GlobalValues.CHR164 + GlobalValues.CHR167 + sPrcS4 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + sJbS4 + GlobalValues.CHR167;
                    if (dSqrFt4 > 0)
                    {
                        sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "jb*SF4" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb4" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + sSqFtGuid4 + GlobalValues.CHR167;
                        PrintLine[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((dSldPrc4 - dTotCst7) / dSqrFt4);
                    }
                    // Profit averages are computed from the formatted profit cells and divided by
                    // iJobs, the same way as the selling price averages.
                    PrintLine[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[2]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[4]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[6]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[8])) / iJobs);
                    PrintLine[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[3]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[5]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[7]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(PrintLine[9])) / iJobs);
                    // The closing average formulas are the same as in the selling price row, now
                    // summing this row's profit fields.
                    sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "sbcgln*avgcst" + GlobalValues.CHR164 + "SUM(" + sBdgJb1 + "+" + sBdgJb2 + "+" + sBdgJb3 + "+" + sBdgJb4 + ")/" + iJobs.ToString();
                    sSqFtEx = sSqFtEx + GlobalValues.CHR177 + "*avgsf" + GlobalValues.CHR164 + "SUM(" + sJbSF1 + "+" + sJbSF2 + "+" + sJbSF3 + "+" + sJbSF4 + ")/" + iJobs.ToString();
                    ReportUtilities.Rpt_Usg_Str("sbcgln*dtllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[5], PrintLine, ref sRpt, ref iRptLen, ref GlobalValues.RptHdr, "sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", sSqFtEx);
                    #endregion

                    // Closes the report buffer once all rows have been added.
                    ReportUtilities.Rpt_End_Rpt(ref sRpt);

                    // Clears the grand totals after the report has been completed.
                    dTotCst1 = dTotCst2 = dTotCst3 = dTotCst4 = dTotCst5 = dTotCst6 = dTotCst7 = dTotCst8 = 0;
                }

                // Puts the placeholder header back. This runs both after a finished report and
                // when Rpt_Chk_Scr rejected the field list.
                GlobalValues.RptHdr = sSavHdr;
            }
            catch (CustomErrorException ex) { throw ex; }
            catch (NoRecordsFoundException recEx) { throw recEx; }
            catch (Exception e) { throw new CustomErrorException("Error in Rpt06011331. " + e.Message); }
        }
    }
}
