/*
 * Builds a register for one checking account: an opening balance, a section of deposit lines, a
 * section of check lines and a closing balance. The range comes from the selection criteria as
 * periods or as dates, or, under drill-down, from GlobalValues.RepWhr. GlobalValues.RptSql is
 * saved before the deposit filters are appended, then restored and given check filters for the
 * second query, so both sections start from the same base selection. The cell GUIDs of printed
 * rows are tracked so that totals and the ending balance also carry formulas (CountA, Sum, plus
 * and minus) over those cells.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting {
    public partial class AccountingReports {
        public static void Rpt02060031(string[] RptLns, Controller drillDownController) {
            // xDat, xLen and GlbCol are the buffers the Dbs_*_Qry calls fill; xDat is read
            // 1-based, so xDat[1..3] hold the three fields named in xNmeFld.
            int[] xLen = new int[11]; string[] xDat = new string[4]; string[] GlbCol = new string[11];
            try {
                string[] aRpts1 = new string[3]; string[] aRpts2 = new string[8]; string[] aRpts3 = new string[9];
                string xSel = ""; string xNmeFld = ""; string xHld = ""; string xRpt = "";
                int iPrdLw = 0; int iPrdHi = 0; int iYrLw = 0; int iYrHi = 0;
                int iSk1 = 0; int iSce = 0; int iUbh = 0; int iRco = 0; string xCnd = ""; string xSelectAcctPeriodBalance = "";
                int iUc = 0; int iLs = 0; int iPrc = 0; string xStmt = ""; string xQry1 = ""; string xQry2 = ""; string xXL1 = ""; string xXL2 = "";
                decimal xBl1 = 0; decimal xBl2 = 0; decimal xNt1 = 0; decimal xNtS = 0; decimal xPb1 = 0;
                int iCnt = 0; int iCk1 = 0; int xCk1 = 0; int iReco = 0; int iReco1 = 0; int iRow = 0;
                string xPosStr = "", xPosGUID = "", xNegGUID = "", xNegBal = "", xReport = "", xGUID = "", xGUID0 = "";
                string xDepGUID = "", xChkGUID = "", xDte1 = "", xDte2 = "";
                decimal xId1 = 0; decimal xId2 = 0; decimal xChk1 = 0; decimal xBt1 = 0; decimal xAmtTot = 0; decimal xBlt = 0; decimal xNsf = 0; int iStor = 0;
                string[] aChgSel = { "", "", "" }; string aNGUID = "", xGUID1 = "", xGUID2 = "";
                bool xSwi = false;

                // Stored in the class-level field so each CodedReportMiracleWorker call below
                // attaches its rows to the same drill-down controller.
                mDrillDownController = drillDownController;


                string rsWhr = ""; string[] rsAry = { "", "", "" }; int rsCnt = 0;

                // Outside drill-down the range comes from the user's selection criteria; inside
                // it, the two dates are taken from the drill-down where string instead.
                if (DDManager.IsDrillDownInEffect() == false) {
                    // With no start date entered, a nonzero result from Rpt_Vfy_Prd(0) ends the
                    // report without output or error.
                    if (MBString.Str_Num_Val(ReportObjects.Selection1[2]) == 0 && StandardReports.Rpt_Vfy_Prd(0) != 0) return;
                    // A date range and a period range together are rejected, so exactly one of the
                    // two modes drives the opening balance below.
                    if (MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0 || MBString.Str_Num_Val(ReportObjects.Selection2[2]) > 0)
                        if (ReportObjects.PeriodYearSelection1.Length > 0 || ReportObjects.PeriodYearSelection2.Length > 0) {
                            // Setting the stop light before throwing also stops any report loop
                            // that polls PrintingStopLight.IsRed.
                            PrintingStopLight.IsRed = true;
                            xHld = "Reminder: Check register can be run for a period or for a date range, but not both.";
                            if (GlobalValues.IsCanadaVersion == true) {
                                xHld = "Reminder: Cheque register can be run for a period or for a date range, but not both.";
                            }
                            throw new CustomErrorException(xHld);
                        }
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out iPrdLw, out iYrLw);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out iPrdHi, out iYrHi);
                    xDte1 = ReportObjects.Selection1[2].Trim();
                    xDte2 = ReportObjects.Selection2[2].Trim();
                }
                else {
                    rsWhr = GlobalValues.RepWhr;
                    // Takes at most two '#'-separated pieces into rsAry[1] and rsAry[2]; slot 0 is
                    // unused, and anything after the second piece is ignored.
                    while (rsWhr.IndexOf("#") > -1) {
                        rsCnt++;
                        rsAry[rsCnt] = MBString.Str_Nxt_Str(2, ref rsWhr, "#");
                        if (rsCnt == 2) break;
                    }
                    xDte1 = rsAry[1]; xDte2 = rsAry[2];
                    ReportUtilities.Reset_Report_CheckBoxes_Option();
                }

                // IndexOf + 1 turns the 0-based index into a 1-based position (0 when absent), and
                // the Substring then starts past the "lgract =" text, so Str_Num_Val reads the
                // account number that follows it.
                iStor = GlobalValues.RptSql.IndexOf("lgract =") + 1;
                xBt1 = MBString.Str_Num_Val(GlobalValues.RptSql.Substring(iStor + 8));
                // The account type is looked up by record number; only type 1 counts as a checking
                // account, and any other value, including 0 for an unknown account, raises the
                // error.
                iUbh = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", xBt1.ToString(), "recnum"));
                if (iUbh != 1) {
                    PrintingStopLight.IsRed = true;
                    xHld = "A valid checking account must be chosen in the Selection Criteria tab!";
                    if (GlobalValues.IsCanadaVersion == true) {
                        xHld = "A valid chequing account must be chosen in the Selection Criteria tab!";
                    }
                    throw new CustomErrorException(xHld);
                }

                // With neither a start period nor a start date, the report defaults to periods 1
                // to 12 of the current fiscal year and writes them back into the selection
                // objects.
                if (iPrdLw == 0 && xDte1.Length == 0) {
                    iYrLw = ReportUtilities.GetCurrentFiscalYear();
                    iYrHi = iYrLw;
                    iPrdLw = 1;
                    iPrdHi = 12;
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                // Period mode: the opening balance is the account balance at the end of the period
                // before the start period.
                if (xDte1.Length == 0) {
                    // Period 1 has no earlier period in the same year, so it uses period 12 of the
                    // previous year; for example, a start of period 1 of year Y reads period 12 of
                    // Y - 1, and a start of period 5 reads period 4 of Y.
                    if (iPrdLw == 1) { xBl1 = GetAccountPeriodBalance(xBt1, 12, iYrLw - 1); }
                    else { xBl1 = GetAccountPeriodBalance(xBt1, iPrdLw - 1, iYrLw); }
                    aRpts3[2] = MBString.Str_Fmt_Cur(xBl1);
                }
                else {
                    // Date mode: starts from the account's stored beginning balance and rolls
                    // forward every posted line dated before the start date.
                    xBl1 = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "begbal", xBt1.ToString(), "recnum"));
                    xNmeFld = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trndte";
                    xQry2 = "Select " + xNmeFld + " From lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + xBt1.ToString() + " And lgrtrn.status < 3 and lgrtrn.actprd > 0";
                    iCk1 = CBFunctions.Dbs_Opn_Qry(iPrc, DataFunctions.GetDataPath(), xQry2, xDat, ref xNmeFld, ref iCnt, ref xLen, ref GlbCol, ref xCk1);
                    while (iCk1 != 0) {
                        // Only lines dated strictly before xDte1 count; lines on the start date
                        // itself belong to the report body. Debits raise the balance and credits
                        // lower it, so begbal 500, a debit of 200 and a credit of 50 give an
                        // opening 650.
                        if (MBDate.Date2Num(xDat[3]) < MBDate.Date2Num(xDte1)) {
                            xBl2 = MBString.Str_Num_Val(xDat[1]);
                            xPb1 = MBString.Str_Num_Val(xDat[2]);
                            if (xBl2 != 0) { xBl1 = xBl1 + xBl2; }
                            if (xPb1 != 0) { xBl1 = xBl1 - xPb1; }
                        }
                        iCk1 = CBFunctions.Dbs_Nxt_Qry(iPrc, xDat, xNmeFld, iCnt, xLen, GlbCol);
                    }
                    // The query must be closed before the next Dbs_Qry_Fil call reuses the shared
                    // query state.
                    iCk1 = CBFunctions.Dbs_Cls_Qry(ref iCnt, GlbCol);
                    aRpts3[2] = MBString.Str_Fmt_Cur(xBl1);
                }

                // aRpts3[1] and aRpts3[2] feed the account header line: the account's long name
                // and the opening balance.
                aRpts3[1] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "lngnme", xBt1.ToString(), "recnum");
                xRpt = GlobalValues.RptHdr;
                xHld = GlobalValues.RptHdr;
                // Walks the header text one line at a time, adding a number taken from each
                // tab-separated line to iLs, which every later Rpt_Usg_Str call receives and
                // updates.
                while (xHld.Length > 0) {
                    iLs = (int)(iLs + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref xHld, "\t")));
                    MBString.Str_Nxt_Str(2, ref xHld, GlobalValues.CrtLnf);
                }
                // Drops the first six characters (the select keyword) and keeps the text before
                // FROM as the field list in GlobalValues.GlbFld.
                xQry1 = GlobalValues.RptSql.Substring(6).Trim();
                iUc = xQry1.ToUpper().IndexOf("FROM") + 1;
                xHld = xQry1.Substring(0, Math.Min(xQry1.Length, iUc - 1)).Trim();
                GlobalValues.GlbFld = xHld;
                // Saved before the deposit filters are appended, because the check query at the
                // end is rebuilt from this same base.
                xSelectAcctPeriodBalance = GlobalValues.RptSql;
                // Deposits are lines with a nonzero debit amount, restricted to status below 3 and
                // a nonzero accounting period.
                GlobalValues.RptSql += " And lgtnln.dbtamt <> 0";
                GlobalValues.RptSql += " And lgrtrn.status < 3" + " And lgrtrn.actprd <> 0";
                // RptOpt picks the sort: 2 by transaction number, 3 by transaction date, anything
                // else by record number.
                switch (GlobalValues.RptOpt) {
                    case 2:
                        GlobalValues.RptSql += " order by lgrtrn.trnnum";
                        break;
                    case 3:
                        GlobalValues.RptSql += " order by lgrtrn.trndte";
                        break;
                    default:
                        GlobalValues.RptSql += " order by lgrtrn.recnum";
                        break;
                }

                xSel = GlobalValues.AllFld;
                xSel = xSel + ",lgract.begbal,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trndte";
                xXL1 = StandardReports.Rpt_Fld_Clc();
                xXL2 = StandardReports.Rpt_Whr_Fld();
                xSel = xSel + xXL1 + xXL2;

                // A result of -1 from the screen check stops the report silently with the stop
                // light set.
                if (StandardReports.Rpt_Chk_Scr(ref xSel) == -1) {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                xHld = "";
                // Runs the deposit query into a work file; xHld receives the comma-separated field
                // list and xCnd the handle used by Dbs_Fst_Fil/Dbs_Nxt_Fil.
                iRco = CBFunctions.Dbs_Qry_Fil("T", iPrc, DataFunctions.GetDataPath(), ref xStmt, ref GlobalValues.RptSql, ref xHld, ref xCnd);
                // The field count is commas + 1, and the row buffer gets one extra slot for
                // 1-based indexing; 8 fields mean 7 commas, iReco 8 and a 9-element array.
                iReco = MBString.Str_Ins_Cnt(xHld, ",") + 1;
                aChgSel = new string[iReco + 1];
                xNegBal = ""; xNegGUID = ""; xGUID = ""; xPosGUID = ""; xPosStr = ""; xSwi = false; xDepGUID = ""; xChkGUID = "";
                ReportUtilities.Rpt_Usg_Str("lgtnln*lgract,lgrtrn*begbal", RptLns[1], aRpts3, ref xRpt, ref iLs, ref GlobalValues.RptHdr, "lgrtrn*begbal");
                // The GUID of the opening-balance cell is kept as the first term of the
                // ending-balance formula.
                xGUID = ReportUtilities.GetLastReportGUID();
                xReport = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, xRpt, ref iReco1);
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], xReport, mDrillDownController, ref iReco1, "lgract.recnum", "lgtnln*lgract");

                ReportUtilities.Rpt_Usg_Str("", RptLns[2], aChgSel, ref xRpt, ref iLs, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], aChgSel, ref xRpt, ref iLs, ref GlobalValues.RptHdr);

                if (iRco > 0) {
                    iSk1 = DataFunctions.Dbs_Fst_Fil(xCnd, out iSce, aChgSel);
                    while (iSk1 != 0) {
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) return;
                        // Columns 1 to 5 of the current row fill the printed deposit line; column
                        // 6 is the amount summed below.
                        aRpts3[1] = aChgSel[1]; aRpts3[2] = aChgSel[2]; aRpts3[3] = aChgSel[3]; aRpts3[4] = aChgSel[4]; aRpts3[5] = aChgSel[5];
                        xId2 = MBString.Str_Num_Val(aChgSel[1]); xId1 = xId2; xNtS = 0;
                        // Consecutive rows with the same record id (column 1) make one printed
                        // line, with their amounts summed into xNtS and the grand total xAmtTot; a
                        // row with the same id after a different id starts a new line. At end of
                        // data xId1 becomes -1 to leave the loop.
                        while (xId2 == xId1) {
                            xNtS = xNtS + MBString.Str_Num_Val(aChgSel[6]);
                            xAmtTot = xAmtTot + MBString.Str_Num_Val(aChgSel[6]);
                            iSk1 = DataFunctions.Dbs_Nxt_Fil(xCnd, iSce, ref aChgSel);
                            if (iSk1 == 0) xId1 = -1; else xId1 = MBString.Str_Num_Val(aChgSel[1]);
                        }
                        aRpts3[6] = MBString.Str_Fmt_Num(xNtS);
                        iRow++;
                        ReportUtilities.Rpt_Usg_Str(xHld, RptLns[4], aRpts3, ref xRpt, ref iLs, ref GlobalValues.RptHdr, "lgrtrn.recnum,lgtnln.dbtamt");
                        // The two GUIDs are taken as the record-number cell and the amount cell of
                        // the line just printed.
                        aNGUID = ReportUtilities.GetLastReportGUIDs(2);
                        xGUID1 = MBString.Str_Nxt_Stx(ref aNGUID, ",");
                        xGUID2 = MBString.Str_Nxt_Stx(ref aNGUID, ",");

                        // The first printed line fixes the start cells of both ranges; each later
                        // line moves only the end cells, so the ranges span first to last line for
                        // the CountA and Sum formulas.
                        if (!xSwi) {
                            xSwi = true;
                            xPosStr = xGUID2;
                            xPosGUID = xPosStr;
                            xNegGUID = xGUID1;
                            xNegBal = xNegGUID;
                        }
                        else {
                            xPosGUID = xGUID2;
                            xNegBal = xGUID1;
                        }

                        xReport = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, xRpt, ref iReco1);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], xReport, mDrillDownController, ref iReco1, "");
                    }
                    // The number of printed deposit lines (not the number of rows read) and the
                    // deposit total feed the totals line.
                    aRpts1[1] = iRow.ToString("###,###,###");
                    aRpts1[2] = MBString.Str_Fmt_Cur(xAmtTot);
                    ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref xRpt, ref iLs);
                    ReportUtilities.Rpt_Usg_Str(xHld, RptLns[5], aChgSel, ref xRpt, ref iLs, ref GlobalValues.RptHdr);
                    xGUID0 = "";
                    // The formula is built only when at least one deposit line was printed,
                    // because otherwise there are no cells to range over; CHR164 separates a field
                    // name from its formula, CHR167 wraps GUID references and CHR177 separates
                    // field entries.
                    if (xPosStr.Length > 0) {
                        xGUID0 = "lgrtrn*numdep" + GlobalValues.CHR164 + $"CountA({GlobalValues.CHR167}{xNegGUID}{GlobalValues.CHR167}..{GlobalValues.CHR167}{xNegBal}{GlobalValues.CHR167})";
                        xGUID0 = xGUID0 + GlobalValues.CHR177 + "lgrtrn*ttlamt" + GlobalValues.CHR164 + $"Sum({GlobalValues.CHR167}{xPosStr}{GlobalValues.CHR167}..{GlobalValues.CHR167}{xPosGUID}{GlobalValues.CHR167})";
                    }
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*numdep,lgrtrn*ttlamt", RptLns[6], aRpts1, ref xRpt, ref iLs, ref GlobalValues.RptHdr, "lgrtrn*numdep,lgrtrn*ttlamt", xGUID0);
                    // The deposit-total cell becomes the plus term of the ending-balance formula.
                    xDepGUID = ReportUtilities.GetLastReportGUID();
                }

                ReportUtilities.Rpt_Usg_Str(xHld, RptLns[7], aChgSel, ref xRpt, ref iLs, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(xHld, RptLns[8], aChgSel, ref xRpt, ref iLs, ref GlobalValues.RptHdr);
                // A fresh buffer keeps values from the last deposit row out of the check section.
                aChgSel = new string[iReco + 1];

                // Checks are lines with a zero debit amount; no status filter is added, so status
                // 3 rows come through and are printed as voids.
                GlobalValues.RptSql = xSelectAcctPeriodBalance;
                GlobalValues.RptSql += " And lgtnln.dbtamt = 0";
                GlobalValues.RptSql += " And lgrtrn.actprd <> 0";

                switch (GlobalValues.RptOpt) {
                    case 2:
                        GlobalValues.RptSql += " order by lgrtrn.trnnum";
                        break;
                    case 3:
                        GlobalValues.RptSql += " order by lgrtrn.trndte";
                        break;
                    default:
                        GlobalValues.RptSql += " order by lgrtrn.recnum";
                        break;
                }

                iRco = CBFunctions.Dbs_Qry_Fil("T", iPrc, DataFunctions.GetDataPath(), ref xStmt, ref GlobalValues.RptSql, ref xHld, ref xCnd);
                // Resets the range trackers and the check total so nothing from the deposit
                // section leaks into the check totals.
                xSwi = false; xPosStr = ""; xPosGUID = ""; xNegBal = ""; xNegGUID = ""; xBlt = 0;
                if (iRco > 0) {
                    iSk1 = DataFunctions.Dbs_Fst_Fil(xCnd, out iSce, aChgSel);
                    while (iSk1 != 0) {
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) return;
                        aRpts2 = new string[8];
                        // Status 3 marks a void: flagged "V", its number is still recorded as the
                        // previous check, and its amount is left out of the totals.
                        if (MBString.Str_Num_Val(aChgSel[8]) == 3) {
                            aRpts2[1] = aChgSel[1]; aRpts2[2] = aChgSel[2];
                            xChk1 = MBString.Str_Num_Val(aRpts2[2]); aRpts2[3] = "V";
                            aRpts2[4] = aChgSel[3]; aRpts2[5] = aChgSel[4]; aRpts2[6] = aChgSel[5]; aRpts2[7] = "";
                            iStor = -1;
                        }
                        else {
                            aRpts2[1] = aChgSel[1]; aRpts2[2] = aChgSel[2];
                            // A non-void check is flagged "*" when its number is not the previous
                            // check number + 1, but only after an earlier check has set iStor to
                            // -1, so the first check is never flagged. For example, 1005 followed
                            // by 1007 flags 1007.
                            if (MBString.Str_Num_Val(aRpts2[2]) != (xChk1 + 1) && iStor == -1)
                            {
                                aRpts2[3] = "*";
                            }
                            else {
                                aRpts2[3] = "";
                            }
                            aRpts2[4] = aChgSel[3];
                            aRpts2[5] = aChgSel[4];
                            aRpts2[6] = aChgSel[5];
                            xChk1 = MBString.Str_Num_Val(aRpts2[2]);
                            iStor = -1;
                        }

                        xId2 = MBString.Str_Num_Val(aChgSel[1]);
                        xId1 = xId2;
                        xNt1 = 0;
                        // As with deposits, adjacent rows with the same record id form one line;
                        // column 7 is summed into the line amount and the check total xBlt,
                        // skipping void rows, so a void line shows 0.
                        while (xId1 == xId2) {
                            if (MBString.Str_Num_Val(aChgSel[8]) != 3) {
                                xNt1 = xNt1 + MBString.Str_Num_Val(aChgSel[7]);
                                xBlt = xBlt + MBString.Str_Num_Val(aChgSel[7]);
                            }
                            iSk1 = DataFunctions.Dbs_Nxt_Fil(xCnd, iSce, ref aChgSel);
                            if (iSk1 == 0) xId1 = -1; else xId1 = MBString.Str_Num_Val(aChgSel[1]);
                        }
                        aRpts2[7] = MBString.Str_Fmt_Num(xNt1);
                        // xNsf counts every printed check line, voids included.
                        xNsf = xNsf + 1;
                        ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgr*skp,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*payee1,lgrtrn*amount", RptLns[9], aRpts2, ref xRpt, ref iLs, ref GlobalValues.RptHdr, "lgrtrn*recnum,lgrtrn*amount");
                        aNGUID = ReportUtilities.GetLastReportGUIDs(2);
                        xGUID1 = MBString.Str_Nxt_Stx(ref aNGUID, ",");
                        xGUID2 = MBString.Str_Nxt_Stx(ref aNGUID, ",");

                        if (!xSwi) {
                            xSwi = true;
                            xPosStr = xGUID2;
                            xPosGUID = xPosStr;
                            xNegGUID = xGUID1;
                            xNegBal = xNegGUID;
                        }
                        else {
                            xPosGUID = xGUID2;
                            xNegBal = xGUID1;
                        }

                        xReport = ReportUtilities.GetBottomDetailRows(RptLns[9] + GlobalValues.CrtLnf, xRpt, ref iReco1);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[9], xReport, mDrillDownController, ref iReco1, "lgrtrn.recnum", "lgrtrn*recnum");
                    }

                    // Re-created so the check totals line does not show the deposit totals if the
                    // check section has rows.
                    aRpts1 = new string[3];
                    aRpts1[1] = xNsf.ToString("###,###,###");
                    aRpts1[2] = MBString.Str_Fmt_Cur(xBlt);
                    ReportUtilities.Rpt_Wid_Orp("10,11,12", RptLns, GlobalValues.RptHdr, ref xRpt, ref iLs);
                    ReportUtilities.Rpt_Usg_Str(xHld, RptLns[10], aChgSel, ref xRpt, ref iLs, ref GlobalValues.RptHdr);
                    xGUID0 = "";
                    if (xPosStr.Length > 0) {
                        xGUID0 = "lgrtrn*numchk" + GlobalValues.CHR164 + $"CountA({GlobalValues.CHR167}{xNegGUID}{GlobalValues.CHR167}..{GlobalValues.CHR167}{xNegBal}{GlobalValues.CHR167})";
                        xGUID0 = xGUID0 + GlobalValues.CHR177 + "lgrtrn*ttlamt" + GlobalValues.CHR164 + $"Sum({GlobalValues.CHR167}{xPosStr}{GlobalValues.CHR167}..{GlobalValues.CHR167}{xPosGUID}{GlobalValues.CHR167})";
                    }
                    ReportUtilities.Rpt_Usg_Str("lgrtrn*numchk,lgrtrn*ttlamt", RptLns[11], aRpts1, ref xRpt, ref iLs, ref GlobalValues.RptHdr, "lgrtrn*numchk,lgrtrn*ttlamt", xGUID0);
                    // The check-total cell becomes the minus term of the ending-balance formula.
                    xChkGUID = ReportUtilities.GetLastReportGUID();
                }

                // Ending balance = opening + deposits - checks; for example, 1,000.00 + 250.00 -
                // 400.00 = 850.00.
                aRpts3[1] = MBString.Str_Fmt_Cur(xBl1 + xAmtTot - xBlt);
                xGUID0 = "lgrtrn*endbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + xGUID + GlobalValues.CHR167;

                // Each term is appended only if its totals line was written, so a section with no
                // rows drops out of the formula.
                if (xDepGUID.Length > 0) {
                    xGUID0 = xGUID0 + @"+" + GlobalValues.CHR167 + xDepGUID + GlobalValues.CHR167;
                }
                if (xChkGUID.Length > 0) {
                    xGUID0 = xGUID0 + @"-" + GlobalValues.CHR167 + xChkGUID + GlobalValues.CHR167;
                }

                ReportUtilities.Rpt_Usg_Str("lgrtrn*endbal", RptLns[12], aRpts3, ref xRpt, ref iLs, ref GlobalValues.RptHdr, "lgrtrn*endbal", xGUID0);
                ReportUtilities.Rpt_End_Rpt(ref xRpt);
            }
            catch (CustomErrorException xEx) { throw xEx; }
            catch (NoRecordsFoundException xEx) { throw xEx; }
            catch (Exception e) { throw new CustomErrorException("Error in Rpt02060031. " + e.Message); }
        }

        /// <summary>
        /// Forwards to the two-argument overload with a null drill-down controller.
        /// </summary>
        public static void Rpt02060041(string[] RptLns) {
            Rpt02060041(RptLns, null);
        }
    }
}
