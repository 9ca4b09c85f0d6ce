/*
 * Builds a workers' compensation report from posted payroll checks, either listing each check with
 * its hours and wages per compensation code or, when RptCk1 is 1, printing only the summary. Check
 * rows are queried into a temporary file, and every row of wkrcmp is loaded into 1-based arrays of
 * code numbers. Red_Cmp_Dta then splits each check across those codes. The per-code results add
 * into running totals, which feed a closing summary with employee and employer hourly charges and
 * a percentage premium per code. The report writes through the shared GlobalValues.RptHdr and the
 * static mController, so it runs one report at a time.
 */
namespace ZalriRix.Reporting
{
    using ZalriRix.DB;
    using ZalriRix.DrillDown;
    using ZalriRix.FileUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using System;
    using System.Windows.Forms;

    public partial class PayrollReports
    {
        /// <summary>
        /// Detail rows are written only when GlobalValues.RptCk1 is 0; the summary section is
        /// written in both modes, and every failure that is not already one of the two report
        /// exceptions is wrapped with the method name.
        /// </summary>
        public static void Rpt05010586(string[] RptLns, Controller Controller)
        {
            // Holds output column values 1-based, so at most ten columns (1 to 10) can be filled
            // per line; the summary line uses seven.
            string[] colVal = new string[11];
            string rptStr = string.Empty;
            string rptHdr = string.Empty;
            int rptWid = 0;
            string fldLst = string.Empty;
            string clcFld = string.Empty;
            string whrFld = string.Empty;
            int qryIdx = 0;
            string qryTbl = string.Empty;
            string selFlds = string.Empty;
            string tmpFil = string.Empty;
            int recCnt = 0;
            int colCnt = 0;
            int filHdl = 0;
            int filSts = 0;
            string whrStr = string.Empty;
            string cmpFld = string.Empty;
            string cmpSql = string.Empty;
            int qryHdl = 0;
            int qryCnt = 0;
            int qrySts = 0;
            string empNam = string.Empty;
            string fstNam = string.Empty;
            string midIni = string.Empty;
            string lstNam = string.Empty;
            string rptSel = string.Empty;
            decimal selLow = 0M;
            decimal selHgh = 0M;
            string selSte = string.Empty;
            int cmpCnt = 0;
            decimal empNum = 0M;
            decimal recNum = 0M;
            string chkSte = string.Empty;
            decimal salary = 0M;
            decimal grsPay = 0M;
            string taxSte = string.Empty;
            int cmpFnd = 0;
            string cdeNam = string.Empty;
            string lnLst = string.Empty;
            decimal expMod = 0M;
            decimal ttlHrs = 0M;
            decimal ttlWge = 0M;
            decimal ttlAmt = 0M;
            string dsrStr = string.Empty;
            int rowIdx = 0;
            int cdeIdx;
            decimal pctRte;
            string clcStr;
            string fltStr;
            mController = Controller;
            try
            {
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                rptStr = GlobalValues.RptHdr;
                rptHdr = GlobalValues.RptHdr;
                // Adds up the third tab-separated value of each header line to get the total
                // report width; the second call drops the rest of that line up to CrtLnf so the
                // loop moves to the next line and ends when the header is used up.
                while (rptHdr.Length > 0)
                {
                    rptWid = (int) (rptWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref rptHdr, GlobalValues.CrtLnf);
                }
                selFlds = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                // RepSel is saved before Rpt_Whr_Rpt and put back afterwards, so building the
                // user's filter cannot leave the selection text changed for later steps.
                rptSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref whrStr);
                GlobalValues.RepSel = rptSel;
                // Only checks with status 2 or 3 and pay type other than 5 are read; any user
                // filter is added after these with And.
                if (whrStr == "")
                {
                    GlobalValues.RptSql = "Select " + selFlds + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                }
                else
                {
                    GlobalValues.RptSql = "Select " + selFlds + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + whrStr;
                }
                // Summary-only mode sorts by employee and then record number, and detail mode
                // sorts by record number alone.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.recnum";
                }
                // The full field list, plus calculated and filter fields, is only checked by
                // Rpt_Chk_Scr; the query itself uses selFlds, and a result of -1 stops the report
                // without output.
                fldLst = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                fldLst = fldLst + ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs,wkrcmp.pctrte";
                fldLst = fldLst + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                fldLst = fldLst + ",employ.fstnme,employ.midini,employ.lstnme";
                clcFld = StandardReports.Rpt_Fld_Clc();
                whrFld = StandardReports.Rpt_Whr_Fld();
                fldLst = (fldLst + clcFld) + whrFld;
                if (StandardReports.Rpt_Chk_Scr(ref fldLst) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    selLow = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                    selHgh = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                    // A lone low bound becomes a single-value range, e.g. low 3 and high 0 become
                    // 3 to 3.
                    if ((selLow > 0M) && (selHgh == 0M))
                    {
                        selHgh = selLow;
                    }
                    selSte = ReportObjects.Selection1[4].ToUpper();
                    recCnt = CBFunctions.Dbs_Qry_Fil("T", qryIdx, DataFunctions.GetDataPath(), ref qryTbl, ref GlobalValues.RptSql, ref selFlds, ref tmpFil);
                    // selFlds is passed by reference to the query, and the column count is then
                    // taken from its commas; for the seven fields listed, recFlds gets eight slots
                    // and is read at indexes 1 to 7 (empnum, recnum, chknum, payprd, taxste,
                    // salary, grspay).
                    colCnt = MBString.Str_Ins_Cnt(selFlds, ",") + 1;
                    string[] recFlds = new string[colCnt + 1];
                    // With no matching checks the temporary file is deleted before the
                    // NoRecordsFoundException, which the catch below rethrows unchanged.
                    if (recCnt == 0)
                    {
                        MBFile.Fil_Kil_Fle(tmpFil);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    cmpFld = "wkrcmp.recnum";
                    cmpSql = "Select " + cmpFld + " from wkrcmp";
                    int[] pSel = new int[11];
                    string[] objStr = new string[2];
                    string[] tmpTyp = new string[11];
                    qrySts = CBFunctions.Dbs_Opn_Qry(qryIdx, DataFunctions.GetDataPath(), cmpSql, objStr, ref cmpFld, ref qryHdl, ref pSel, ref tmpTyp, ref qryCnt);
                    // The first pass over wkrcmp only counts rows so the per-code arrays can be
                    // sized to cmpCnt + 1.
                    while (qrySts != 0)
                    {
                        cmpCnt++;
                        qrySts = CBFunctions.Dbs_Nxt_Qry(qryIdx, objStr, cmpFld, qryHdl, pSel, tmpTyp);
                    }
                    qrySts = CBFunctions.Dbs_Cls_Qry(ref qryHdl, tmpTyp);
                    // Index 0 of hrsTtl and wgeTtl holds the grand totals across all codes;
                    // indexes 1 to cmpCnt line up with cdeNums.
                    decimal[] hrsTtl = new decimal[cmpCnt + 1];
                    decimal[] wgeTtl = new decimal[cmpCnt + 1];
                    int[] cdeNums = new int[cmpCnt + 1];
                    decimal[] cmpAmt = new decimal[cmpCnt + 1];
                    decimal[] cmpWge = new decimal[cmpCnt + 1];
                    decimal[] cmpHrs = new decimal[cmpCnt + 1];
                    decimal[] cmpOth = new decimal[cmpCnt + 1];
                    // The second pass reopens the same query with fresh buffers and stores each
                    // code number in query order; it relies on wkrcmp returning the same rows as
                    // the counting pass.
                    cmpCnt = 0;
                    objStr = new string[2];
                    pSel = new int[11];
                    tmpTyp = new string[11];
                    qrySts = CBFunctions.Dbs_Opn_Qry(qryIdx, DataFunctions.GetDataPath(), cmpSql, objStr, ref cmpFld, ref qryHdl, ref pSel, ref tmpTyp, ref qryCnt);
                    while (qrySts != 0)
                    {
                        cmpCnt++;
                        cdeNums[cmpCnt] = (int) MBString.Str_Num_Val(objStr[1]);
                        qrySts = CBFunctions.Dbs_Nxt_Qry(qryIdx, objStr, cmpFld, qryHdl, pSel, tmpTyp);
                    }
                    qrySts = CBFunctions.Dbs_Cls_Qry(ref qryHdl, tmpTyp);
                    filSts = DataFunctions.Dbs_Fst_Fil(tmpFil, out filHdl, recFlds);
                    while (filSts != 0)
                    {
                        // DoEvents keeps the form responsive, and a cancel that sets the stop
                        // light ends the method at once, without the report end or the summary.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        empNum = MBString.Str_Num_Val(recFlds[1]);
                        recNum = MBString.Str_Num_Val(recFlds[2]);
                        // Every check is tested against the same uppercased state from the
                        // selection, while taxSte is the check's own state.
                        chkSte = selSte;
                        salary = MBString.Str_Num_Val(recFlds[6]);
                        grsPay = MBString.Str_Num_Val(recFlds[7]);
                        taxSte = recFlds[5].Trim().ToUpper();
                        // Of Red_Cmp_Dta's outputs, this loop reads only cmpFnd, cmpHrs and
                        // cmpWge; a cmpFnd of 0 skips the check entirely, so it adds nothing to
                        // the totals.
                        Red_Cmp_Dta(cmpCnt, empNum, recNum, chkSte, salary, ref grsPay, ref cdeNums, ref cmpAmt, ref cmpHrs, ref cmpWge, ref cmpOth, ref cmpFnd, taxSte, selLow, selHgh, false);
                        if (cmpFnd != 0)
                        {
                            if (GlobalValues.RptCk1 == 0)
                            {
                                colVal[1] = recFlds[2];
                                colVal[2] = recFlds[3];
                                colVal[3] = recFlds[4];
                                empNam = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", empNum.ToString(), "recnum");
                                fstNam = MBString.Str_Nxt_Str(1, ref empNam, "\t");
                                midIni = MBString.Str_Nxt_Str(1, ref empNam, "\t");
                                lstNam = MBString.Str_Nxt_Str(1, ref empNam, "\t");
                                // The middle initial and its space are left out when empty, e.g.
                                // "Ann Lee" rather than "Ann  Lee".
                                if (midIni == "")
                                {
                                    empNam = fstNam + " " + lstNam;
                                }
                                else
                                {
                                    empNam = fstNam + " " + midIni + " " + lstNam;
                                }
                                colVal[4] = empNam;
                                ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref rptStr, ref rptWid);
                                ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], colVal, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                                dsrStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, rptStr, ref rowIdx);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], dsrStr, mController, ref rowIdx);
                            }
                            // Only codes with wages or hours on this check are printed and
                            // totalled; each code's amounts add both to its own slot and to slot
                            // 0.
                            for (cdeIdx = 1; cdeIdx <= cmpCnt; cdeIdx++)
                            {
                                if ((cmpWge[cdeIdx] != 0M) || (cmpHrs[cdeIdx] != 0M))
                                {
                                    cdeNam = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", cdeNums[cdeIdx].ToString(), "recnum");
                                    cdeNam = cdeNums[cdeIdx].ToString().Trim() + "   " + cdeNam;
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        colVal[1] = cdeNam;
                                        colVal[2] = MBString.Str_Fmt_Cur(cmpHrs[cdeIdx]);
                                        colVal[3] = MBString.Str_Fmt_Cur(cmpWge[cdeIdx]);
                                        ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*cmphrs,payrec*cmpwge", RptLns[2], colVal, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                                        dsrStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, rptStr, ref rowIdx);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], dsrStr, mController, ref rowIdx, "wkrcmp.recnum", "payrec*cmpnme");
                                    }
                                    wgeTtl[cdeIdx] += cmpWge[cdeIdx];
                                    wgeTtl[0] += cmpWge[cdeIdx];
                                    hrsTtl[cdeIdx] += cmpHrs[cdeIdx];
                                    hrsTtl[0] += cmpHrs[cdeIdx];
                                }
                            }
                            if (GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[3], recFlds, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                            }
                        }
                        // A new, empty array of the same size replaces recFlds before each read,
                        // so no value from the previous row can remain.
                        recFlds = new string[recFlds.GetUpperBound(0) + 1];
                        filSts = DataFunctions.Dbs_Nxt_Fil(tmpFil, filHdl, ref recFlds);
                    }
                    // The detail-mode grand total row shows the slot 0 totals; the summary below
                    // is printed in both modes.
                    if (GlobalValues.RptCk1 == 0)
                    {
                        colVal[1] = MBString.Str_Fmt_Cur(hrsTtl[0]);
                        colVal[2] = MBString.Str_Fmt_Cur(wgeTtl[0]);
                        ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref rptStr, ref rptWid);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[4], recFlds, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("payrec*cmphrs,payrec*cmpwge", RptLns[5], colVal, ref rptStr, ref rptWid, ref GlobalValues.RptHdr, PageObject.eRowType.Regular);
                    }
                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], recFlds, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                    // Builds the list of layout lines for the summary: one ",9" is added per code
                    // with totals, e.g. two such codes give "6,7,8,9,9,10,11".
                    lnLst = "6,7,8";
                    for (cdeIdx = 1; cdeIdx <= cmpCnt; cdeIdx++)
                    {
                        if ((wgeTtl[cdeIdx] != 0M) || (hrsTtl[cdeIdx] != 0M))
                        {
                            lnLst = lnLst + ",9";
                        }
                    }
                    lnLst += ",10,11";
                    ReportUtilities.Rpt_Wid_Orp(lnLst, RptLns, GlobalValues.RptHdr, ref rptStr, ref rptWid);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[6], recFlds, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[7], recFlds, ref rptStr, ref rptWid, ref GlobalValues.RptHdr, PageObject.eRowType.RegularTop);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[8], recFlds, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                    for (cdeIdx = 1; cdeIdx <= cmpCnt; cdeIdx++)
                    {
                        if ((wgeTtl[cdeIdx] != 0M) || (hrsTtl[cdeIdx] != 0M))
                        {
                            cdeNam = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", cdeNums[cdeIdx].ToString(), "recnum");
                            cdeNam = cdeNums[cdeIdx].ToString().Trim() + "   " + cdeNam;
                            colVal[1] = cdeNam;
                            colVal[2] = MBString.Str_Fmt_Cur(hrsTtl[cdeIdx]);
                            colVal[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emehrs", cdeNums[cdeIdx].ToString(), "recnum");
                            colVal[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emrhrs", cdeNums[cdeIdx].ToString(), "recnum");
                            colVal[5] = MBString.Str_Fmt_Cur(wgeTtl[cdeIdx]);
                            expMod = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", cdeNums[cdeIdx].ToString(), "recnum"));
                            pctRte = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", cdeNums[cdeIdx].ToString(), "recnum"));
                            // The percentage rate is multiplied by the experience modifier only
                            // when that modifier is positive, e.g. 2.5 with modifier 1.2 becomes
                            // 3.000; zero or negative leaves the rate as stored.
                            if (expMod > 0M)
                            {
                                pctRte *= expMod;
                            }
                            // The rate is stored as text with three decimals and parsed back
                            // below, so the amount is figured with the rounded rate.
                            colVal[6] = pctRte.ToString("##0.000");
                            // Amount is hours times the sum of the employee and employer hourly
                            // charges, plus wages times rate over 100, rounded to cents: 40 hours
                            // at 0.05 + 0.10 and 1000 wages at 3.000 give 6.00 + 30.00 = 36.00.
                            colVal[7] = MBString.Str_Fmt_Cur(MBNumber.Rnd_Num(hrsTtl[cdeIdx] * (MBString.Str_Num_Val(colVal[3]) + MBString.Str_Num_Val(colVal[4])) + wgeTtl[cdeIdx] * MBString.Str_Num_Val(colVal[6]) / 100M, 2));
                            ttlHrs += hrsTtl[cdeIdx];
                            ttlWge += wgeTtl[cdeIdx];
                            // The grand amount adds the formatted, rounded per-code amounts parsed
                            // back, so it matches the printed lines.
                            ttlAmt += MBString.Str_Num_Val(colVal[7]);
                            // The same amount formula is written as an expression over the
                            // report's column names, each name enclosed in CHR167, and joined to
                            // its target column by CHR164.
                            clcStr = "ROUND(" + GlobalValues.CHR167 + "payrec*cmphrs" + GlobalValues.CHR167 + "*(" + GlobalValues.CHR167 + "payrec*empcmp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*emplyr" + GlobalValues.CHR167 + ")+" + GlobalValues.CHR167 + "payrec*cmpwge" + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + "/100, 2)";
                            fltStr = "payrec*cmpamt" + GlobalValues.CHR164 + clcStr;
                            // Rpt_Usg_Str gets, besides the seven output columns, the six numeric
                            // columns and the cmpamt expression.
                            ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpwge,payrec*cmprte,payrec*cmpamt", RptLns[9], colVal, ref rptStr, ref rptWid, ref GlobalValues.RptHdr, "payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpwge,payrec*cmprte,payrec*cmpamt", fltStr);
                        }
                    }
                    ReportUtilities.Rpt_Usg_Str("", RptLns[10], recFlds, ref rptStr, ref rptWid, ref GlobalValues.RptHdr);
                    colVal[1] = MBString.Str_Fmt_Cur(ttlHrs);
                    colVal[2] = MBString.Str_Fmt_Cur(ttlWge);
                    colVal[3] = MBString.Str_Fmt_Cur(ttlAmt);
                    // The final line shows hours, wages and amount summed across every printed
                    // code, then Rpt_End_Rpt ends the report.
                    ReportUtilities.Rpt_Usg_Str("payrec*cmphrs,payrec*cmpwge,payrec*ttlcmp", RptLns[11], colVal, ref rptStr, ref rptWid, ref GlobalValues.RptHdr, PageObject.eRowType.RegularTopBottom);
                    ReportUtilities.Rpt_End_Rpt(ref rptStr);
                }
            }
            catch (CustomErrorException exception)
            {
                throw exception;
            }
            catch (NoRecordsFoundException exception2)
            {
                throw exception2;
            }
            catch (Exception exception3)
            {
                throw new CustomErrorException("Error in Rpt05010586. " + exception3.Message);
            }
        }

        /// <summary>
        /// Forwards to the overload taking a controller, passing null for it.
        /// </summary>
        public static void Rpt05010596(string[] RptLns)
        {
            Rpt05010596(RptLns, null);
        }
    }
}
