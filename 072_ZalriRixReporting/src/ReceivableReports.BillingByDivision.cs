/*
 * Builds a billing-by-division receivable report: for each job selected by the user's record
 * filter, it lists every cost code with its budget, approved changes, billed amount, percent
 * billed and remaining balance. Cost codes are read once and kept in parallel arrays ordered by
 * division, and each job record is then walked through those codes with three queries per code.
 * Rows are grouped under division headers with division trailers, and the job ends with a grand
 * total row. The shared report globals and the swapped report data fields must be restored
 * afterwards, which the finally block handles.
 */
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using System;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{

    public partial class ReceivableReports
	{

        /// <summary>
        /// Prints one report section per selected job, using the row layouts in RptLns: index 1 is
        /// the division header, 2 the cost-code detail, 3 to 5 the division trailer and 6 to 7 the
        /// job totals. Cancelling through PrintingStopLight stops the loops early.
        /// CustomErrorException and NoRecordsFoundException are rethrown as they are, and any other
        /// exception is wrapped in a CustomErrorException that names this method.
        /// </summary>
        public static void Rpt03100826(string[] RptLns)
        {
            // Job grand totals: 1 budget, 2 approved changes, 3 billed, 4 balance. Index 0 and 5
            // are never written.
            decimal[] dTotZz = new decimal[6];
            // Per cost code budget amounts, indexed by prplin column 1 to 9, with their sum kept
            // in index 0.
            decimal[] dTotJob = new decimal[10];
            // Per cost code billed amounts, indexed by jobcst.csttyp, with their sum in index 0; a
            // csttyp outside 0 to 9 raises an index error that surfaces as CustomErrorException.
            decimal[] dTotCde = new decimal[10];
            // Per cost code approved change amounts, indexed by pmcgln.csttyp the same way, with
            // their sum in index 0.
            decimal[] dTotCdeChg = new decimal[10];
            // Division subtotals in the same slots as dTotZz. Index 5 is tested in the trailer
            // checks but never added to, so it stays zero.
            decimal[] dTotDiv = new decimal[6];
            string[] RptLn = new string[11];
            // Parallel 1-based arrays of cost code number, name and division, grown one slot per
            // row read; slot 0 is unused.
            decimal[] dDvs = new decimal[0];
            decimal[] dCst = new decimal[0];
            string[] sCst = new string[0];
            string sRecSel = string.Empty;
            string sSqlCut = string.Empty;
            string cSelStr = string.Empty;
            string cSelFld = string.Empty;
            string cSelWhr = string.Empty;
            string cDate = string.Empty;
            string CrtLivOld = string.Empty;
            string sFilLin = string.Empty;
            int nRecLen = 0;
            int nFilChn = 0;
            string sPstTxt = string.Empty;
            string sBalExp = string.Empty;
            int n = 0;
            decimal dJobJob = 0;
            int nOldRecLen = 0;
            string sRecFlds = string.Empty;
            string sRecWhr = string.Empty;
            decimal dCut = 0;
            decimal dDvsCod = 0;
            string cChrJobSrt = string.Empty;
            string cChrJobSte = string.Empty;
            int lJobFnd = 0;
            string cCstCut = string.Empty;
            int nNum = 0;
            int nOldArr = 0;
            int nXlplin = 0;
            int iRow = 0;
            int iCde = 0;
            string cCstPct = string.Empty;
            decimal dDvsGrd = 0;
            int nTck = 0;
            decimal nTrfQty = 0;
            int iDvs = 0;
            string cTmp = string.Empty;
            bool bFldSwp = false;

            try
            {
                // Loads every cost code ordered by division and then code, so divisions come out
                // grouped and ascending; the division break below relies on this order.
                cChrJobSrt = "cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                cCstCut = "Select " + cChrJobSrt + " From cstcde order by cstcde.divnum,cstcde.recnum";
                int[] nLen = new int[11];
                string[] FldVal = new string[4];
                string[] sFldLst = new string[11];
                nNum = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), cCstCut, FldVal, ref cChrJobSrt, ref lJobFnd, ref nLen, ref sFldLst, ref nXlplin);
                while (nNum != 0)
                {
                    nTck += 1;
                    // Each resize leaves the arrays with nTck + 1 slots, so the code just read
                    // sits at index nTck and the counter ends as the number of cost codes.
                    Array.Resize(ref dCst, nTck + 1);
                    Array.Resize(ref sCst, nTck + 1);
                    Array.Resize(ref dDvs, nTck + 1);
                    dCst[nTck] = MBString.Str_Num_Val(FldVal[1]);
                    sCst[nTck] = FldVal[2].Trim();
                    dDvs[nTck] = MBString.Str_Num_Val(FldVal[3]);
                    nNum = CBFunctions.Dbs_Nxt_Qry(0, FldVal, cChrJobSrt, lJobFnd, nLen, sFldLst);
                }

                nNum = CBFunctions.Dbs_Cls_Qry(ref lJobFnd, sFldLst);
                // The upper bound equals nTck, so iDvs is 0 only when no cost codes exist; in that
                // case each job prints nothing but its end marker.
                iDvs = dCst.GetUpperBound(0);

                sFilLin = GlobalValues.RptHdr;
                sPstTxt = GlobalValues.RptHdr;
                // Sums a numeric value taken from each tab-delimited line of the report header
                // into nRecLen. nOldRecLen keeps the final sum so every job can restart from the
                // same starting length.
                while (sPstTxt.Length > 0)
                {
                    nRecLen = (int) (nRecLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sPstTxt, "\t")));
                    nOldRecLen = nRecLen;
                    MBString.Str_Nxt_Str(2, ref sPstTxt, GlobalValues.CrtLnf);
                }

                // set up the sql statement

                GlobalValues.RptSql = "Select timmat.recnum From timmat";
                // The first data fields are pointed at timmat.recnum so that Rpt_Whr_Rpt builds
                // its filter on the job record number. bFldSwp marks that the old values, saved in
                // CrtLivOld and cDate, must be put back in the finally block.
                CrtLivOld = ReportObjects.DataField1[1];
                cDate = ReportObjects.DataField2[1];
                ReportObjects.DataField1[1] = "timmat.recnum";
                ReportObjects.DataField2[1] = "timmat.recnum";
                bFldSwp = true;
                ReportUtilities.Rpt_Whr_Rpt("timmat.recnum", ref sRecWhr);
                if (sRecWhr != "")
                {
                    GlobalValues.RptSql += " Where " + sRecWhr + " Order By timmat.recnum";
                }
                else
                {
                    GlobalValues.RptSql += " Order By timmat.recnum";
                }

                // This field list is used only for Rpt_Chk_Scr's availability check; the per-code
                // queries below build their own SELECT lists. With RptCk2 equal to 1, the timmat
                // user cost columns are checked as well.
                cSelStr = "timmat.recnum,cstcde.recnum,cstcde.cdenme,cstcde.divnum,actrec.jobnme";

                if (GlobalValues.RptCk2 == 1)
                {
                    cSelStr += ",timmat.otrhdn,timmat.otrshw,timmat.otrovh,timmat.otrpft,timmat.cs6hdn,timmat.cs6shw,timmat.cs6ovh,timmat.cs6pft,timmat.cs7hdn,timmat.cs7shw,timmat.cs7ovh,timmat.cs7pft,timmat.cs8hdn,timmat.cs8shw,timmat.cs8ovh,timmat.cs8pft,timmat.cs9hdn,timmat.cs9shw,timmat.cs9ovh,timmat.cs9pft";
                }

                cSelStr += ",pmcgln.csttyp,pmcgln.aprprc,prmchg.status,prmchg.jobnum,pmcgln.cstcde";
                cSelStr += ",prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.cstcde";
                cSelStr += ",jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.status,jobcst.jobnum,jobcst.cstcde";
                cSelFld = StandardReports.Rpt_Fld_Clc();
                cSelWhr = StandardReports.Rpt_Whr_Fld();
                cSelStr = cSelStr + cSelFld + cSelWhr;
                // A result of -1 sets the stop light and skips the whole report body, so nothing
                // is printed.
                if (StandardReports.Rpt_Chk_Scr(ref cSelStr) == -1) ///checks for fields to they are available in database
                {

                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // Expression string handed to the report writer for the percent column,
                    // meaning 100 times billed over budget plus change. It is passed only when
                    // that percent was actually computed, so the renderer does not recompute a
                    // division by zero.
                    cCstPct = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";

                    // Runs the job selection query into a temporary record file named by sRecSel;
                    // sRecLst is sized from the number of comma-separated fields returned.
                    nNum = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref sSqlCut, ref GlobalValues.RptSql, ref sRecFlds, ref sRecSel);
                    nRecLen = MBString.Str_Ins_Cnt(sRecFlds, ",") + 1;
                    string[] sRecLst = new string[nRecLen + 1];

                    // With no matching jobs, the temp file is deleted and the stop light set
                    // before NoRecordsFoundException is thrown, and the catch below rethrows it
                    // unchanged.
                    if (nNum == 0)
                    {
                        MBFile.Fil_Kil_Fle(sRecSel);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    nOldArr = DataFunctions.Dbs_Fst_Fil(sRecSel, out nFilChn, sRecLst);
                    while (nOldArr != 0)
                    {
                        // Lets the UI process events, such as a cancel that turns the stop light
                        // red, between jobs.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            break;
                        }

                        // Resets the output line and its length for each job, so each job section
                        // starts from the header state.
                        sFilLin = GlobalValues.RptHdr;
                        nRecLen = nOldRecLen;
                        dJobJob = MBString.Str_Num_Val(sRecLst[1]);
                        GlobalValues.RepSel = "Job# " + dJobJob.ToString() + " " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", dJobJob.ToString(), "recnum");
                        // dCut holds the division whose header was printed last. Resetting it to 0
                        // forces a header before the first printed code of every job, assuming
                        // division numbers are positive.
                        dCut = 0;
                        dTotDiv = new decimal[6];
                        if (iDvs > 0)
                        {
                            dTotZz = new decimal[6];

                            // Walks every cost code for this job; one code costs three database
                            // round trips.
                            for (iCde = 1; iCde <= nTck; iCde++)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                {
                                    break;
                                }
                                dDvsCod = dCst[iCde];
                                dDvsGrd = dDvs[iCde];
                                // Totals are recreated for each code, so amounts from one code
                                // never carry into the next.
                                dTotCdeChg = new decimal[10];
                                dTotJob = new decimal[10];
                                dTotCde = new decimal[10];

                                // adding this data is slow.  but there is no way to speed it up the way sql works.
                                cChrJobSrt = "pmcgln.csttyp,pmcgln.aprprc";
                                // Sums approved (status 1) change order line prices for this job
                                // and cost code by cost type into dTotCdeChg.
                                cCstCut = "Select " + cChrJobSrt + " From pmcgln,prmchg,pmcgln Inner Join prmchg On pmcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.jobnum = " + dJobJob.ToString() + " And pmcgln.cstcde = " + dDvsCod.ToString();

                                FldVal = new string[4];
                                nLen = new int[11];
                                sFldLst = new string[11];


                                nNum = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), cCstCut, FldVal, ref cChrJobSrt, ref lJobFnd, ref nLen, ref sFldLst, ref nXlplin);
                                while (nNum != 0)
                                {
                                    // FldVal[1] is the cost type used as the index and FldVal[2]
                                    // the approved price; index 0 gathers the all-types total.
                                    n = (int) MBString.Str_Num_Val(FldVal[1]);
                                    dTotCdeChg[n] = dTotCdeChg[n] + MBString.Str_Num_Val(FldVal[2]);
                                    dTotCdeChg[0] = dTotCdeChg[0] + MBString.Str_Num_Val(FldVal[2]);
                                    nNum = CBFunctions.Dbs_Nxt_Qry(0, FldVal, cChrJobSrt, lJobFnd, nLen, sFldLst);
                                }
                                nNum = CBFunctions.Dbs_Cls_Qry(ref lJobFnd, sFldLst);

                                cChrJobSrt = "prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9";
                                // Reads the nine budget columns of the prplin row matching this
                                // job and cost code; every column is added both to its own slot
                                // and to the total in slot 0.
                                cCstCut = "Select " + cChrJobSrt + " From prplin Where recnum = " + dJobJob.ToString() + " And cstcde = " + dDvsCod.ToString();

                                FldVal = new string[10];
                                nLen = new int[11];
                                sFldLst = new string[11];


                                nNum = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), cCstCut, FldVal, ref cChrJobSrt, ref lJobFnd, ref nLen, ref sFldLst, ref nXlplin);
                                while (nNum != 0)
                                {
                                    for (n = 1; n <= 9; n++)
                                    {
                                        dTotJob[n] = dTotJob[n] + MBString.Str_Num_Val(FldVal[n]);
                                        dTotJob[0] = dTotJob[0] + MBString.Str_Num_Val(FldVal[n]);
                                    }
                                    nNum = CBFunctions.Dbs_Nxt_Qry(0, FldVal, cChrJobSrt, lJobFnd, nLen, sFldLst);
                                }
                                nNum = CBFunctions.Dbs_Cls_Qry(ref lJobFnd, sFldLst);


                                cChrJobSte = "jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.shwamt";
                                // Reads active (status 1) job cost rows for this job and cost
                                // code. FldVal[1] is the bill status, FldVal[2] the billed amount,
                                // FldVal[3] the cost type and FldVal[4] the shown amount.
                                cCstCut = "Select " + cChrJobSte + " From jobcst Where status = 1 and jobnum = " + dJobJob.ToString() + " And cstcde = " + dDvsCod.ToString();

                                FldVal = new string[5];
                                nLen = new int[11];
                                sFldLst = new string[11];


                                nNum = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), cCstCut, FldVal, ref cChrJobSrt, ref lJobFnd, ref nLen, ref sFldLst, ref nXlplin);
                                while (nNum != 0)
                                {
                                    n = (int) MBString.Str_Num_Val(FldVal[3]);
                                    iRow = (int) MBString.Str_Num_Val(FldVal[1]);
                                    // Only bill status 1 and 3 count. Status 3 always counts,
                                    // status 1 only when RptCk1 is 1, and every other status is
                                    // ignored.
                                    switch (iRow)
                                    {
                                        case 1:
                                            if (GlobalValues.RptCk1 != 1)
                                            {
                                                break;
                                            }

                                            //adding shown to bill

                                            nTrfQty = MBString.Str_Num_Val(FldVal[2]) + MBString.Str_Num_Val(FldVal[4]);
                                            // Billed plus shown amount, added to its cost type
                                            // slot and to the total; for example blgamt 250 and
                                            // shwamt 50 add 300.
                                            dTotCde[n] = dTotCde[n] + nTrfQty;
                                            dTotCde[0] = dTotCde[0] + nTrfQty;
                                            break;
                                        case 3:
                                            //adding shown to bill
                                            nTrfQty = MBString.Str_Num_Val(FldVal[2]) + MBString.Str_Num_Val(FldVal[4]);
                                            dTotCde[n] = dTotCde[n] + nTrfQty;
                                            dTotCde[0] = dTotCde[0] + nTrfQty;
                                            break;
                                    }
                                    nNum = CBFunctions.Dbs_Nxt_Qry(0, FldVal, cChrJobSte, lJobFnd, nLen, sFldLst);
                                }
                                nNum = CBFunctions.Dbs_Cls_Qry(ref lJobFnd, sFldLst);


                                // A code with no budget, change or billed amount is skipped
                                // entirely, so it prints no row, starts no division and adds
                                // nothing to the totals.
                                if (Math.Abs(dTotCde[0]) > 0 || Math.Abs(dTotJob[0]) > 0 || Math.Abs(dTotCdeChg[0]) > 0)
                                {
                                    // Because codes are ordered by division, a higher division
                                    // number means a new group: the previous division's trailer is
                                    // printed if it had amounts, then the new header.
                                    if (dDvsGrd > dCut)
                                    {
                                        // This trailer closes the previous division; on the first
                                        // printed code of a job dTotDiv is still zero, so no
                                        // trailer appears.
                                        if (Math.Abs(dTotDiv[1]) > 0 || Math.Abs(dTotDiv[2]) > 0 || Math.Abs(dTotDiv[3]) > 0 || Math.Abs(dTotDiv[4]) > 0 || Math.Abs(dTotDiv[5]) > 0)
                                        {
                                            //print subgroup trailer
                                            RptLn[1] = MBString.Str_Fmt_Cur(dTotDiv[1]);
                                            // Slots follow the acrinv field order budget, change,
                                            // billamt, percnt, balnce: RptLn[4] takes the percent
                                            // and RptLn[5] the balance.
                                            RptLn[2] = MBString.Str_Fmt_Cur(dTotDiv[2]);
                                            RptLn[3] = MBString.Str_Fmt_Cur(dTotDiv[3]);
                                            RptLn[5] = MBString.Str_Fmt_Cur(dTotDiv[4]);

                                            cTmp = string.Empty;
                                            // The percent is printed only when budget plus change
                                            // is positive; for example budget 1000, change 200 and
                                            // billed 300 give 100 * 300 / 1200 = 25.
                                            if (dTotDiv[1] + dTotDiv[2] > 0)
                                            {
                                                RptLn[4] = MBString.Str_Fmt_Cur((1 * 100 * dTotDiv[3]) / (dTotDiv[1] + dTotDiv[2]));
                                                cTmp = cCstPct;
                                            }
                                            else
                                            {
                                                RptLn[4] = "";
                                            }
                                            // Passed the trailer layout indexes 3 and 4 before the
                                            // three trailer rows are written.
                                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref sFilLin, ref nRecLen);
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", cTmp, PageObject.eRowType.SubRowType);
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr);
                                        }
                                        //print group header
                                        ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref sFilLin, ref nRecLen);
                                        // The header shows the division number and its name,
                                        // looked up in cstdiv by record number.
                                        RptLn[1] = dDvsGrd.ToString();
                                        RptLn[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstdiv", "divnme", dDvsGrd.ToString(), "recnum");

                                        ReportUtilities.Rpt_Usg_Str("acrinv*divnum,acrinv*divnme", RptLns[1], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr, PageObject.eRowType.GroupRowType);
                                        // Clears the subtotals and records the division now open,
                                        // so later codes of the same division do not trigger
                                        // another header.
                                        dTotDiv = new decimal[6];
                                        dCut = dDvsGrd;
                                    }
                                    // Detail row: code number with three decimals, name, budget,
                                    // change, billed, percent and balance.
                                    RptLn[1] = dDvsCod.ToString("########0.000");
                                    RptLn[2] = sCst[iCde];
                                    RptLn[3] = MBString.Str_Fmt_Num(dTotJob[0]);
                                    RptLn[4] = MBString.Str_Fmt_Num(dTotCdeChg[0]);
                                    RptLn[5] = MBString.Str_Fmt_Num(dTotCde[0]);
                                    sBalExp = "";
                                    // For budget 1000, change 200 and billed 300 the percent is 25
                                    // and the balance 1000 + 200 - 300 = 900; without a positive
                                    // base, the percent cell is blank and its expression omitted.
                                    if (dTotJob[0] + dTotCdeChg[0] > 0)
                                    {
                                        RptLn[6] = MBString.Str_Fmt_Num((1 * 100 * dTotCde[0]) / (dTotJob[0] + dTotCdeChg[0]));
                                        sBalExp = cCstPct;
                                    }
                                    else
                                    {
                                        RptLn[6] = "";
                                    }
                                    RptLn[7] = MBString.Str_Fmt_Num(dTotJob[0] + dTotCdeChg[0] - dTotCde[0]);
                                    // Joins the optional percent expression and the balance
                                    // expression (budget plus change minus billed) with the CHR177
                                    // separator for the report writer.
                                    string cBalExp = sBalExp + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + "(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167;

                                    ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*cdenme,acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[2], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", cBalExp);

                                    // The same code amounts go to both the job total and the
                                    // division subtotal, and the balance slot adds budget plus
                                    // change minus billed.
                                    dTotZz[1] = dTotZz[1] + dTotJob[0];
                                    dTotZz[2] = dTotZz[2] + dTotCdeChg[0];
                                    dTotZz[3] = dTotZz[3] + dTotCde[0];
                                    dTotZz[4] = dTotZz[4] + dTotJob[0] + dTotCdeChg[0] - dTotCde[0];

                                    dTotDiv[1] = dTotDiv[1] + dTotJob[0];
                                    dTotDiv[2] = dTotDiv[2] + dTotCdeChg[0];
                                    dTotDiv[3] = dTotDiv[3] + dTotCde[0];
                                    dTotDiv[4] = dTotDiv[4] + dTotJob[0] + dTotCdeChg[0] - dTotCde[0];
                                }
                            }
                            // A cancel during the code loop ends the job loop too, skipping this
                            // job's trailer, totals and end marker.
                            if (PrintingStopLight.IsRed)
                            {
                                break;
                            }
                            // Closes the last open division of the job, which the in-loop break
                            // check never reaches.
                            if (Math.Abs(dTotDiv[1]) > 0 || Math.Abs(dTotDiv[2]) > 0 || Math.Abs(dTotDiv[3]) > 0 || Math.Abs(dTotDiv[4]) > 0 || Math.Abs(dTotDiv[5]) > 0)
                            {
                                //print group trailer
                                RptLn[1] = MBString.Str_Fmt_Cur(dTotDiv[1]);
                                RptLn[2] = MBString.Str_Fmt_Cur(dTotDiv[2]);
                                RptLn[3] = MBString.Str_Fmt_Cur(dTotDiv[3]);
                                RptLn[5] = MBString.Str_Fmt_Cur(dTotDiv[4]);
                                cTmp = string.Empty;
                                if (dTotDiv[1] + dTotDiv[2] > 0)
                                {
                                    RptLn[4] = MBString.Str_Fmt_Cur((1 * 100 * dTotDiv[3]) / (dTotDiv[1] + dTotDiv[2]));
                                    cTmp = cCstPct;
                                }
                                else
                                {
                                    RptLn[4] = "";
                                }
                                ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref sFilLin, ref nRecLen);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[3], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", cTmp, PageObject.eRowType.SubRowType);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[5], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr);
                            }

                            // totals
                            RptLn[1] = MBString.Str_Fmt_Cur(dTotZz[1]);
                            RptLn[2] = MBString.Str_Fmt_Cur(dTotZz[2]);
                            RptLn[3] = MBString.Str_Fmt_Cur(dTotZz[3]);
                            RptLn[5] = MBString.Str_Fmt_Cur(dTotZz[4]);
                            cTmp = string.Empty;
                            if (dTotZz[1] + dTotZz[2] > 0)
                            {
                                RptLn[4] = MBString.Str_Fmt_Cur((1 * 100 * dTotZz[3]) / (dTotZz[1] + dTotZz[2]));
                                cTmp = cCstPct;
                            }
                            else
                            {
                                RptLn[4] = "";
                            }
                            ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref sFilLin, ref nRecLen);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[6], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[7], RptLn, ref sFilLin, ref nRecLen, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", cTmp, PageObject.eRowType.GrandRowType);
                        }

                        // Ends this job's section, even when it printed no rows.
                        ReportUtilities.Rpt_End_Rpt(ref sFilLin);
                        // The record buffer is replaced with a fresh array of the same length
                        // before the next job record is read.
                        sRecLst = new string[sRecLst.GetUpperBound(0) + 1];
                        // Reads the next job from the temp file; a return of 0 ends the loop.
                        nOldArr = DataFunctions.Dbs_Nxt_Fil(sRecSel, nFilChn, ref sRecLst);
                    }
                }
            }
            catch (CustomErrorException b1)
            {
                // Already wrapped or expected errors pass through unchanged; only other exceptions
                // are wrapped below.
                throw b1;
            }
            catch (NoRecordsFoundException b2)
            {
                throw b2;
            }
            catch (Exception bug)
            {
                // Adds the method name to unexpected errors, which include index errors from
                // out-of-range cost types.
                throw new CustomErrorException("Error in Rpt03100826. " + bug.Message);
            }
            finally
            {
                //'reset the reportobjects
                if (bFldSwp)
                {
                    // Restores the data fields saved before the swap. The flag keeps a failure
                    // raised before the swap from overwriting them with empty strings.
                    ReportObjects.DataField1[1] = CrtLivOld;
                    ReportObjects.DataField2[1] = cDate;
                }
            }
        }

	}
}
