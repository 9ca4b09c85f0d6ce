/*
 * Builds the Ledger Account Inquiry report. It first fixes a start and end period with their
 * years, taken either from the report screen or, under drill-down, from the lgrtrn.actprd
 * condition in GlobalValues.RepWhr. It then reads the accounts to list and, for each one, computes
 * an opening balance and queries that account's journal lines in the range. Lines blocked by job
 * security are skipped and counted. The header, detail and total rows are written through
 * ReportUtilities.Rpt_Usg_Str, which shares lHdrStr, lExpPos and GlobalValues.RptHdr by reference
 * across every call. Each row also carries formulas that point at the anchor GUIDs of earlier
 * rows, so running balances, account totals and grand totals can be recomputed from cells.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using ZalriRix.DrillDown;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{

    // Extension - 02040021 - Ledger Account Inquiry
    public partial class AccountingReports
    {
        public static void Rpt02040021(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Every query and lookup below runs on this one connection, and the using block
            // disposes it when the report returns or throws.
            using (NorveTor.SQL.Connection lConn = DatabaseConnection.singleton.Database.CreateConnection())
            {

            string localSQL = string.Empty;
            // These arrays are used from index 1 and leave index 0 unused. lDRecDat receives one
            // detail row. lDRecBal sums the current account's debits in [1] and credits in [2],
            // and is reset after each printed account.
            decimal[] lDRecBal = new decimal[3];
            string[] lDRecDat = new string[9];
            string[] lGrpRec = new string[4];
            // lRecBal holds the grand totals across printed accounts: debits in [1], credits in
            // [2], and in [3] the sum of each account's closing balance.
            decimal[] lRecBal = new decimal[4];
            string lHdrStr = string.Empty;
            string hold = string.Empty;
            string line = string.Empty;
            int lRptPos = 0;
            string lScrFld = string.Empty;
            int lExpPos = 0;
            string lNewQFie = string.Empty;
            string lFldLst = string.Empty;
            string lFldCal = string.Empty;
            string lWhrFld = string.Empty;
            string lRptHrd = string.Empty;
            int lXFlCHdl = 0;
            int lXXXX = 0;
            decimal lLedBal;
            int lPerYer = 0;
            int lChkLed = 0;
            int lChkScr = 0;
            decimal lActPer;
            string lExcQry = string.Empty;
            string lLedBalDta = string.Empty;
            decimal lBegBal;
            int lActTyp = 0;
            int lAccYer = 0;
            int lBotRowCnt = 0;
            string lStrPrdTxt = string.Empty;
            string lEndPrdTxt = string.Empty;

            // Stored in the class field so the CodedReportMiracleWorker calls below receive the
            // same controller.
            mDrillDownController = drillDownController;

            try
            {
                int lBegPer = 0;
                int lEndPer = 0;

                // Outside drill-down the range comes from the screen. A non-zero result from
                // Rpt_Vfy_Prd ends the report with no output.
                if (!DDManager.IsDrillDownInEffect())
                {
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }

                    // Despite the names, lEndPer receives the start period and lBegPer its year,
                    // and lPerYer and lAccYer receive the end period and its year. The later code
                    // relies on this, for example the lEndPer == 1 test and the fallback that sets
                    // lBegPer to the fiscal year.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out lEndPer, out lBegPer);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out lPerYer, out lAccYer);

                    lStrPrdTxt = ReportObjects.PeriodYearSelection1;
                    lEndPrdTxt = ReportObjects.PeriodYearSelection2;
                }
                else
                {
                    // See if LGRTRN.ACTPRD is used and Year Based Periods.
                    lExcQry = GlobalValues.RepWhr;

                    // Adding 1 turns IndexOf into a 1-based position, so 0 means the column is not
                    // in the drill-down filter.
                    lXFlCHdl = lExcQry.ToLower().IndexOf("lgrtrn.actprd") + 1;
                    if (lXFlCHdl > 0)
                    {
                        // Because lXFlCHdl is one past the 0-based index, this skips the
                        // 13-character column name plus one more character.
                        lScrFld = lExcQry.Substring(lXFlCHdl + 13);
                        // BETWEEN form: for "BETWEEN s AND e AND ...", the start text is s
                        // (everything up to the first AND) and the end text is e (cut off at the
                        // next AND if there is one). The values go back into PeriodYearSelection1
                        // so later screen logic sees them.
                        if (lExcQry.ToUpper().IndexOf("BETWEEN") > -1)
                        {
                            lStrPrdTxt = lScrFld.Substring(lScrFld.ToUpper().IndexOf("BETWEEN") + 7).TrimStart();
                            lStrPrdTxt = lStrPrdTxt.Substring(0, lStrPrdTxt.ToUpper().IndexOf("AND"));
                            ReportUtilities.GetPeriodAndYearFromCriteria(lStrPrdTxt, out lEndPer, out lBegPer);
                            ReportObjects.PeriodYearSelection1 = lStrPrdTxt;

                            lEndPrdTxt = lScrFld.Substring(lScrFld.ToUpper().IndexOf("AND") + 3);
                            if (lEndPrdTxt.ToUpper().Contains("AND"))
                            {
                                lEndPrdTxt = lEndPrdTxt.Substring(0, lEndPrdTxt.ToUpper().IndexOf("AND"));
                            }
                            ReportUtilities.GetPeriodAndYearFromCriteria(lEndPrdTxt, out lPerYer, out lAccYer); 
                            lEndPrdTxt = lEndPrdTxt.Trim();
                        }
                        else
                        {
                            // Single-value form: the text is cut just after the first ")" if
                            // present, and that one period serves as both start and end. This is
                            // why lPerYer and lAccYer are copied from the start values.
                            lStrPrdTxt = lScrFld.Substring(lXFlCHdl + 1);
                            if (lStrPrdTxt.IndexOf(")") > -1)
                            {
                                lStrPrdTxt = lStrPrdTxt.Substring(0, lStrPrdTxt.IndexOf(")") + 1);
                            }
                            lEndPrdTxt = lStrPrdTxt.Trim();

                            ReportUtilities.GetPeriodAndYearFromCriteria(lStrPrdTxt, out lEndPer, out  lBegPer);
                            lPerYer = lEndPer;
                            lAccYer = lBegPer;
                        }
                    }

                    // Reset some select characteristics in Report Screen
                    ReportUtilities.Reset_Report_CheckBoxes_Option();
                }

                // If no start period was found, the report covers periods 1 through 12 of the
                // current fiscal year, and matching selection texts are built for the period query
                // below.
                if (lEndPer == 0)
                {
                    lBegPer = ReportUtilities.GetCurrentFiscalYear();
                    lAccYer = lBegPer;
                    lEndPer = 1;
                    lPerYer = 12;

                    lStrPrdTxt = ReportUtilities.SetPeriodYearSelection(1);
                    lEndPrdTxt = ReportUtilities.SetPeriodYearSelection(12);
                }
                // *** Begin Header Routine Start Here ***
                lHdrStr = GlobalValues.RptHdr;

                // Str_Nxt_Str takes hold by ref, so each pass must shorten it for the loop to end.
                // Each extracted tab field is added to lExpPos, which then carries the header's
                // accumulated position into every later write.
                hold = GlobalValues.RptHdr;
                while (hold.Length > 0)
                {
                    lExpPos = (int)(lExpPos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref hold, "\t")));
                    line = MBString.Str_Nxt_Str(2, ref hold, GlobalValues.CrtLnf);
                }

                // Substitute ALL for non-Drill Down
                lXXXX = GlobalValues.RptSql.ToUpper().IndexOf("LGRTRN.ACTPRD") + 1;
                // Applies only when the report SQL filters on lgrtrn.actprd. Periods are applied
                // per account in the detail query, so the account query drops that condition.
                if (lXXXX > 0)
                {
                    if (!DDManager.IsDrillDownInEffect())
                    {
                        string lSubWhr = string.Empty;
                        ReportUtilities.Rpt_Whr_Rpt(lConn, "lgract.recnum", ref lSubWhr, true);
                        lXFlCHdl = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
                        // Keeps the SQL text before WHERE and attaches a new account-number filter
                        // built by Rpt_Whr_Rpt, ordered by account.
                        localSQL = ReportUtilities.BuildNewQuery(GlobalValues.RptSql.Substring(0, lXFlCHdl - 1), lSubWhr, " order by lgract.recnum");
                    }
                    else
                    {
                        // The search starts at the period condition. If an account condition
                        // follows it, the SQL keeps everything before the period condition plus
                        // the text after "AND". For example, "... where lgrtrn.actprd = x AND
                        // lgract.recnum = 5" becomes "... where  lgract.recnum = 5".
                        lRptPos = GlobalValues.RptSql.ToUpper().IndexOf("AND LGRACT.RECNUM", lXXXX);
                        if (lRptPos == -1)
                        {
                            lRptPos = GlobalValues.RptSql.ToUpper().IndexOf("AND (LGRACT.RECNUM", lXXXX);
                        }

                        if (lRptPos > 0)
                        {
                            lNewQFie = GlobalValues.RptSql.Substring(lRptPos + 3);
                            localSQL = GlobalValues.RptSql.Substring(0, lXXXX - 1) + lNewQFie;
                        }
                        else
                        {
                            // With no account condition after the period, the whole WHERE clause
                            // is dropped and every account is read in account order.
                            lXFlCHdl = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
                            localSQL = GlobalValues.RptSql.Substring(0, lXFlCHdl - 1) + " order by lgract.recnum";
                        }
                    }
                }

                // The field list passed to the screen check is AllFld plus this report's own
                // columns. RptCk2 equal to 1 picks the line description from lgtnln, and any other
                // value picks the transaction description from lgrtrn, matching the detail query
                // below.
                lFldLst = GlobalValues.AllFld;
                lFldLst = lFldLst + ",lgract.begbal";
                if (GlobalValues.RptCk2 == 1)
                {
                    lFldLst = lFldLst + ",lgtnln.dscrpt";
                }
                else
                {
                    lFldLst = lFldLst + ",lgrtrn.dscrpt";
                }
                lFldLst = lFldLst + ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt";
                lFldCal = StandardReports.Rpt_Fld_Clc();
                lWhrFld = StandardReports.Rpt_Whr_Fld();

                lFldLst = lFldLst + lFldCal + lWhrFld;
                // A -1 from Rpt_Chk_Scr sets the stop light and returns without reading data.
                if (StandardReports.Rpt_Chk_Scr(ref lFldLst) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // localSQL is still empty when the report SQL had no lgrtrn.actprd condition, so
                // that SQL is used as it stands.
                if (string.IsNullOrEmpty(localSQL))
                {
                    localSQL = GlobalValues.RptSql;
                }

                // *** Continue Building General Report Section ***
                RowData rows = lConn.ReadData(localSQL, false, out lRptHrd, false, false);
                // Each entry is one account row, and lRptHrd receives the column header list. The
                // column count is the comma count plus 1, and the array gets one extra slot for
                // 1-based use.
                List<string> rowcontents = rows.GetFieldData();

                lChkLed = rowcontents.Count;
                lXFlCHdl = MBString.Str_Ins_Cnt(lRptHrd, ",") + 1;

                string[] lLedBlk = new string[lXFlCHdl + 1];

                // No accounts: the stop light is set and NoRecordsFoundException is thrown, which
                // the catch below logs and rethrows.
                if (lChkLed == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw (new NoRecordsFoundException());
                }
                else
                {
                    string[] lActRec = new string[3];
                    string[] lLnRec = new string[8];
                    string[] lTotRec = new string[4];
                    bool lFirstTime = false;
                    // Each printed account adds "+" and one totals-row anchor to these lists, so a
                    // list such as "+a+b" later becomes a grand-total formula.
                    string lTotalBalanceFormulaList = string.Empty;
                    string lTotalDebitsFormulaList = string.Empty;
                    string lTotalCreditsFormulaList = string.Empty;
                    int lNotincludedDueToJobSecurityCounter = 0;

                    // Reassigning rowcontents inside this loop for the detail query does not
                    // affect this foreach, which keeps iterating the account list it started with.
                    foreach (string currentLine in rowcontents)
                    {
                        lLedBlk = MBString.ConvertToStringArray(currentLine);
                        // DoEvents keeps the window responsive. If PrintingStopLight.IsRed is set,
                        // the report returns without grand totals or Rpt_End_Rpt.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Column 1 is the account record number. Column 3 equal to 1 gives sign
                        // +1, so debits raise the balance. Any other value gives -1, so a line
                        // with debit 100 and credit 30 lowers the balance by 70.
                        lActPer = MBString.Str_Num_Val(lLedBlk[1]);
                        if (MBString.Str_Num_Val(lLedBlk[3]) == 1)
                            lChkScr = 1;
                        else
                            lChkScr = -1;

                        lLedBal = 0;
                        // The lookup returns begbal and acttyp tab-separated. Str_Nxt_Str takes
                        // them off lLedBalDta in that order.
                        lLedBalDta = MiddleMan.GetField(lConn, "lgract", "begbal,acttyp", lActPer.ToString(), "recnum");
                        lBegBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lLedBalDta, "\t"));
                        lActTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lLedBalDta, "\t"));

                        // For account types below 11, the opening balance is the balance at the
                        // end of the period before the start. If the start is period 1, that is
                        // either the stored begbal (when the account equals LgrDed[9] and the
                        // prior year is the period-zero year) or period 12 of the prior year.
                        // Otherwise it is the prior period of the same year, so a start of period
                        // 4 in year Y reads period 3 of Y.
                        if (lActTyp < 11)
                        {
                            if (lEndPer == 1)
                            {
                                if (lActPer == GlobalValues.LgrDed[9] && lBegPer - 1 == ReportUtilities.GetPeriodZeroYear(lConn))
                                {
                                    lLedBal = lBegBal;
                                }
                                else
                                {
                                    lLedBal = GetAccountPeriodBalance(lConn, lActPer, 12, lBegPer - 1);
                                }
                            }
                            else
                            {
                                lLedBal = GetAccountPeriodBalance(lConn, lActPer, lEndPer - 1, lBegPer);
                            }
                        }
                        else
                        {
                            // Account types 11 and above get their opening balance from
                            // AccumulateAccountBeginningBalance over the start period and year.
                            lLedBal = AccumulateAccountBeginningBalance(lConn, lActPer, lEndPer, lBegPer);
                        }

                        // The caption joins columns 1 and 2. The "(Continued)" variant is kept so
                        // that RptLns[8] can repeat it partway through a long account.
                        lActRec[1] = lLedBlk[1].Trim() + " " + lLedBlk[2].Trim();
                        string section2Description = lActRec[1] + " (Continued)";
                        lActRec[2] = MBString.Str_Fmt_Cur(lLedBal);

                        // The column order matters below: lDRecDat[1..6] fill the printed detail,
                        // and [7] subact and [8] lgrrec feed the job-security check.
                        if (GlobalValues.RptCk2 == 1)
                        {
                            hold = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.subact,lgrtrn.lgrrec";
                        }
                        else
                        {
                            hold = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.subact,lgrtrn.lgrrec";
                        }

                        // This where clause is to limit JE's for just this Account as well as selecting the Period Range.
                        string periodYearMultilineWhereOnly = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", lStrPrdTxt, lEndPrdTxt);

                        // lChkLed is reused here to hold RptOpt: 2 orders lines by transaction
                        // date, and any other value orders them by transaction record number.
                        lChkLed = GlobalValues.RptOpt;
                        // Only lines for this account with lgrtrn.status below 3 within the period
                        // range are selected.
                        localSQL = "Select " + hold + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + lActPer.ToString() +
                            " And lgrtrn.status < 3 And " + periodYearMultilineWhereOnly;

                        if (lChkLed == 2)
                        {
                            localSQL += " order by lgrtrn.trndte";
                        }
                        else
                        {
                            localSQL += " order by lgrtrn.recnum";
                        }

                        bool includeExtraJobSecurityFields = true;

                        rows = lConn.ReadData(localSQL, includeExtraJobSecurityFields, false);
                        rowcontents = rows.GetFieldData();

                        // An account is printed when it has lines, or when RptCk1 is 0 even with
                        // no activity. Otherwise it is skipped entirely and adds nothing to the
                        // totals.
                        if (rowcontents.Count > 0 || GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Wid_Orp(lConn, "1,2,3", RptLns, GlobalValues.RptHdr, ref lHdrStr, ref lExpPos);
                            // The balance-forward row shows the opening balance. Its GUID, read
                            // next, is the first cell the running-balance formulas chain from.
                            ReportUtilities.Rpt_Usg_Str(lConn, "lgtnln*lgract,lgtnln*balfwd", RptLns[1], lActRec, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr, "lgtnln*balfwd");

                            // Grab the last report guid for use when building a formula in a later group.
                            string colRowGuid = ReportUtilities.GetLastReportGUID();
                            lFirstTime = true;

                            // find any "diamond pointers" at the bottom of the group and work on them.
                            string bottomGroupDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, lHdrStr, ref lBotRowCnt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomGroupDetailRows, mDrillDownController, ref lBotRowCnt, "lgract.recnum", "lgtnln*lgract", "", "", false);

                            ReportUtilities.Rpt_Usg_Str(lConn, lRptHrd, RptLns[2], lLedBlk, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr);

                            string firstDebitAnchor = string.Empty;
                            string lastDebitAnchor = string.Empty;
                            string firstCreditAnchor = string.Empty;
                            string lastCreditAnchor = string.Empty;
                            string horizontalFormula = string.Empty;

                            int actSubKy = (int)MBString.Str_Num_Val(MiddleMan.GetField(lConn, "lgract", "jobsub", lActPer.ToString(), "recnum"));

                            foreach (string lineByLine in rowcontents)
                            {
                                lDRecDat = MBString.ConvertToStringArray(lineByLine);
                                bool securityViolation = false;
                                // For restricted users, a line is blocked if the job has no
                                // cost-record access or if LedgerRecordViolatesJobSecurity flags
                                // the account, sub-account and job.
                                if (GlobalValues.UserSubjectToJobLevelSecurity)
                                {
                                    decimal jobKy = MBString.Str_Num_Val(lDRecDat[8]);
                                    decimal subActKy = MBString.Str_Num_Val(lDRecDat[7]);

                                    if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(lConn, jobKy, true))
                                    {
                                        securityViolation = true;
                                    }
                                    else
                                    {
                                        securityViolation = LedgerRecordViolatesJobSecurity(lConn, lActPer, subActKy, jobKy);
                                    }
                                }

                                // Blocked lines are only counted. They are not printed and do not
                                // change the running balance or the totals.
                                if (securityViolation)
                                {
                                    ++lNotincludedDueToJobSecurityCounter;
                                }
                                else
                                {

                                    lLnRec[1] = lDRecDat[1];
                                    lLnRec[2] = lDRecDat[2];
                                    lLnRec[3] = lDRecDat[3];
                                    lLnRec[4] = lDRecDat[4];
                                    lLnRec[5] = lDRecDat[5];
                                    // Running balance = (debit − credit) × sign + previous
                                    // balance. For example, 500 with credit 200 and sign +1 gives
                                    // 300.
                                    lLedBal = ((MBString.Str_Num_Val(lDRecDat[5]) - MBString.Str_Num_Val(lDRecDat[6])) * lChkScr) + lLedBal;
                                    lLnRec[6] = lDRecDat[6];

                                    lDRecBal[1] = lDRecBal[1] + MBString.Str_Num_Val(lDRecDat[5]);
                                    lDRecBal[2] = lDRecBal[2] + MBString.Str_Num_Val(lDRecDat[6]);
                                    lLnRec[7] = MBString.Str_Fmt_Cur(lLedBal);

                                    // a little something to put in right before the "balamt"
                                    string balamtColumnFormula = "lgtnln*balamt" + GlobalValues.CHR164 + "((" + GlobalValues.CHR167 + "lgtnln*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln*crdamt" + GlobalValues.CHR167 + ")*" + lChkScr.ToString() + ")+" + GlobalValues.CHR167 + colRowGuid + GlobalValues.CHR167;

                                    if (!GlobalValues.IsExcelOutput && ReportUtilities.Rpt_Test_Lines("3", RptLns, lExpPos))
                                    {
                                        lActRec[1] = section2Description;
                                        ReportUtilities.Rpt_Usg_Str(lConn, "lgtnln*lgract", RptLns[8], lActRec, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr);
                                    }

                                    ReportUtilities.Rpt_Usg_Str(lConn, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[3], lLnRec, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", balamtColumnFormula);

                                    // Grab the last horizontal formula for use when building the group totals.
                                    horizontalFormula = ReportUtilities.GetLastHorizontalFormula();

                                    // Since we doing both horizontal and vertical formulas, we don't want this section being seen
                                    // as the first time through.  This also prevents us from having multiple anchors with the same
                                    // id value.
                                    if (lFirstTime)
                                    {
                                        lFirstTime = false;

                                        var anchorIds = ReportUtilities.GetLastReportGUIDs(3);  // first row starts and ends both ranges
                                        firstDebitAnchor = MBString.Str_Nxt_Stx(ref anchorIds, ",");
                                        lastDebitAnchor = firstDebitAnchor;
                                        firstCreditAnchor = MBString.Str_Nxt_Stx(ref anchorIds, ",");
                                        lastCreditAnchor = firstCreditAnchor;
                                        colRowGuid = MBString.Str_Nxt_Stx(ref anchorIds, ",");
                                    }
                                    else
                                    {
                                        var anchorId2 = ReportUtilities.GetLastReportGUIDs(3);  // later rows move the end of both ranges
                                        lastDebitAnchor = MBString.Str_Nxt_Stx(ref anchorId2, ",");
                                        lastCreditAnchor = MBString.Str_Nxt_Stx(ref anchorId2, ",");
                                        colRowGuid = MBString.Str_Nxt_Stx(ref anchorId2, ",");
                                    }

                                    // find any "diamond pointers" at the bottom of the group and work on them.
                                    bottomGroupDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, lHdrStr, ref lBotRowCnt);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomGroupDetailRows, mDrillDownController, ref lBotRowCnt, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                } // JOB Security Violation
                            }

                            // Grand totals gain this account's debits and credits, and its closing
                            // balance rather than the net change.
                            lRecBal[1] = lRecBal[1] + lDRecBal[1];
                            lRecBal[2] = lRecBal[2] + lDRecBal[2];
                            lRecBal[3] = lRecBal[3] + lLedBal;

                            // *** Bottom of Body Here ***
                            ReportUtilities.Rpt_Wid_Orp(lConn, "4,5", RptLns, GlobalValues.RptHdr, ref lHdrStr, ref lExpPos);

                            lTotRec[1] = MBString.Str_Fmt_Cur(lDRecBal[1]);
                            lTotRec[2] = MBString.Str_Fmt_Cur(lDRecBal[2]);
                            lTotRec[3] = MBString.Str_Fmt_Cur(lLedBal);

                            ReportUtilities.Rpt_Usg_Str(lConn, lRptHrd, RptLns[4], lLedBlk, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr);

                            string tmpList = string.Empty;
                            // The anchors stay empty when every line was blocked or there were
                            // none, so no Sum formula is added. A range reads Sum(first..last)
                            // with each anchor wrapped in CHR167.
                            if (firstDebitAnchor.Length > 0)
                            {
                                string debitFormulaScript = "Sum(" +
                                        GlobalValues.CHR167 +
                                        firstDebitAnchor +
                                        GlobalValues.CHR167 +
                                        ".." +
                                        GlobalValues.CHR167 +
                                        lastDebitAnchor +
                                        GlobalValues.CHR167 +
                                        ")";
                                tmpList = "lgtnln*dbtamt" + GlobalValues.CHR164 + debitFormulaScript;
                            }

                            if (firstCreditAnchor.Length > 0)
                            {
                                string creditFormulaScript = "Sum(" +
                                        GlobalValues.CHR167 +
                                        firstCreditAnchor +
                                        GlobalValues.CHR167 +
                                        ".." +
                                        GlobalValues.CHR167 +
                                        lastCreditAnchor +
                                        GlobalValues.CHR167 +
                                        ")";
                                tmpList = tmpList + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + creditFormulaScript;
                            }

                            // The balance total reuses the last detail row's formula. With no
                            // detail rows it points at colRowGuid, which is then the
                            // balance-forward cell.
                            if (horizontalFormula.Length > 0)
                            {
                                tmpList += GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + horizontalFormula;
                            }
                            else
                            {
                                tmpList += GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + colRowGuid + GlobalValues.CHR167;
                            }

                            ReportUtilities.Rpt_Usg_Str(lConn, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[5], lTotRec, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", tmpList);


                            // The totals row's three GUIDs (debit, credit, balance) are appended
                            // to the grand-total lists.
                            string lastAnchors = ReportUtilities.GetLastReportGUIDs(3);
                            string debitTotalAnchor = MBString.Str_Nxt_Stx(ref lastAnchors, ",");
                            string creditTotalAnchor = MBString.Str_Nxt_Stx(ref lastAnchors, ",");
                            string balanceTotalAnchor = MBString.Str_Nxt_Stx(ref lastAnchors, ",");

                            lTotalDebitsFormulaList = lTotalDebitsFormulaList + "+" + GlobalValues.CHR167 + debitTotalAnchor + GlobalValues.CHR167;
                            lTotalCreditsFormulaList = lTotalCreditsFormulaList + "+" + GlobalValues.CHR167 + creditTotalAnchor + GlobalValues.CHR167;
                            lTotalBalanceFormulaList = lTotalBalanceFormulaList + "+" + GlobalValues.CHR167 + balanceTotalAnchor + GlobalValues.CHR167;

                            ReportUtilities.Rpt_Usg_Str(lConn, lRptHrd, RptLns[2], lLedBlk, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr);
                            lDRecBal = new decimal[3];
                        }

                        lLedBlk = new string[lLedBlk.GetUpperBound(0) + 1];

                    }   // Loop Through Sub-Sections

                    // *** Grand Total Lines Here ***
                    ReportUtilities.Rpt_Wid_Orp(lConn, "6,7", RptLns, GlobalValues.RptHdr, ref lHdrStr, ref lExpPos);
                    ReportUtilities.Rpt_Usg_Str(lConn, "", RptLns[6], lGrpRec, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr);

                    lGrpRec[1] = MBString.Str_Fmt_Cur(lRecBal[1]);
                    lGrpRec[2] = MBString.Str_Fmt_Cur(lRecBal[2]);
                    lGrpRec[3] = MBString.Str_Fmt_Cur(lRecBal[3]);

                    string grandTotalList = string.Empty;
                    // Each list starts with "+", for example "+t1+t2", where each term is one
                    // account's totals-row cell. Columns are joined with CHR177.
                    if (lTotalDebitsFormulaList.Length > 0)
                    { 
                        grandTotalList = "lgtnln*dbtamt" + GlobalValues.CHR164 + lTotalDebitsFormulaList;
                    }

                    if (lTotalCreditsFormulaList.Length > 0)
                    {
                        grandTotalList = grandTotalList + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + lTotalCreditsFormulaList; 
                    }

                    if (lTotalBalanceFormulaList.Length > 0)
                    {
                        grandTotalList = grandTotalList + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + lTotalBalanceFormulaList;
                    }

                    ReportUtilities.Rpt_Usg_Str(lConn, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[7], lGrpRec, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", grandTotalList);

                    // Tell the user how many ledger records were hidden because of job security.
                    if (lNotincludedDueToJobSecurityCounter > 0)
                    {
                        string grammarLed = string.Empty;

                        if (lNotincludedDueToJobSecurityCounter > 1)
                        {
                            grammarLed = " ledger records were ";
                        }
                        else
                        {
                            grammarLed = " ledger record was ";
                        }

                        lGrpRec[1] = "* " + lNotincludedDueToJobSecurityCounter.ToString() + grammarLed + "blocked due to job security access.";

                        ReportUtilities.Rpt_Usg_Str(lConn, "jobscr*blkmsg", RptLns[9], lGrpRec, ref lHdrStr, ref lExpPos, ref GlobalValues.RptHdr);
                    }

                   // Call the Ending Report routine.
                    ReportUtilities.Rpt_End_Rpt(lConn, ref lHdrStr);

                } // Check for No Records

                return;
            }
            catch (CustomErrorException ex)
            {
                // CustomErrorException and NoRecordsFoundException are logged and rethrown as the
                // same type, so callers can still tell them apart.
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex1)
            {
                Log.Exception(ex1, "", "");
                throw ex1;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                // Any other exception is logged and replaced by a CustomErrorException that keeps
                // only its message, prefixed with the report name.
                throw new CustomErrorException("Error in Rpt02040021. " + ex.Message);
            }
        }
    }
}
}
