/*
 * Builds a ledger subaccount report. Each subaccount that matches the user's criteria or a
 * drilldown filter gets a heading with its beginning balance, then its ledger transactions for the
 * chosen period range with a running balance, then a subaccount total. Subaccounts are grouped
 * under ledger account headings with account totals, and the report closes with a report total.
 * Period bounds come either from the saved period/year selections or from the lgrtrn.actprd
 * BETWEEN text of the drilldown where clause, and beginning and ending balances come from one
 * subaccount balance list loaded up front. Each printed amount line also carries formula text that
 * refers to the guids of earlier report cells, so balances and totals are chained cell by cell.
 * Shared ReportObjects and GlobalValues settings are changed along the way and put back in the
 * finally block however the report ends.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic.Interfaces;
using ZalriRix.ReportEngines;
using System;
using System.Collections.Generic;
using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.BusinessObjects.Base;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager.SubReports;
using System.Linq;
using static ZalriRix.ReportManager.ReportUtilities;
using static ZalriRix.DateUtilities.MBDate;
namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Prints by appending lines built from the RptLns templates. The indexes used below are: 1
        /// account heading, 2 spacer or marker line, 3 subaccount heading, 4 transaction detail, 5
        /// total line, 6 total formula line, 7 report total, 8 report total formula line, 9
        /// blocked-record message.
        /// </summary>
        public static void Rpt02040051(string[] RptLns, Controller drillDownController)
        {
            // One connection serves every query and print call of the report, and the using block
            // disposes it however the method leaves, including the early return after a failed
            // period check.
            using (Connection oSQLConnection01 = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Holds one transaction row. The indexes used below follow the transaction column
                // list starting at 1: dbtamt 1, crdamt 2, status 3, trnnum 4, trndte 5, recnum 6,
                // dscrpt 7, lgrrec 8, srcnum 9.
                string[] SrcLns = new string[10];  // SQL Data lines (temp fields)
                // Values handed to Rpt_Usg_Str for the line being printed; what each slot from 1
                // to 7 means depends on the template used for that line.
                string[] Fields = new string[8];  // New Data line containing client data.
                string sFieldList = string.Empty;
                string sWhrFld = string.Empty;
                string sClcFld = string.Empty;
                string sDataLn = string.Empty;
                string sSQL = string.Empty;
                // Comma-separated guids returned by GetLastReportGUIDs, read in debit, credit,
                // balance order.
                string sLinkGuids = string.Empty;  // Last report link guids.
                int nBegPrd = 0;
                int nBegYr = 0;
                string sOrigBegPeriodYear = string.Empty;
                int nEndPrd = 0;
                int nEndYr = 0;
                string sOrigEndPeriodYear = string.Empty;
                string sEntryNbr = string.Empty;
                string sSqlLederTrans = string.Empty;
                string sReadError = string.Empty;
                string sLederSQL = string.Empty;
                string sAcctLn = string.Empty;
                // Line counter passed by ref to every print call; it starts from numbers summed
                // out of the saved report header.
                int nLedNums = 0;
                int nStatus = 0;
                string sLgrsubRecCol = string.Empty,
                sLgrtrnRecCol = string.Empty;
                // Computed ending balance of the current subaccount. It is used only by the RptCk2
                // zero-balance filter; the printed ending figure is the running dCheckSum.
                decimal dSubAcctTotBalance = 0;
                decimal dSubAcctBegBal = 0;
                // Sums of debits and credits on printed status 1 or 2 lines of the current
                // subaccount, cleared after each subaccount total.
                decimal dSubAcctDbtAmt = 0;
                decimal dSubAcctCrdAmt = 0;
                // Running balance of the current subaccount, starting at its beginning balance;
                // its last value is the subaccount's ending figure.
                decimal dCheckSum = 0;
                // Ledger account number whose heading was printed last, compared with dLgrAct to
                // detect a change of account.
                decimal dCurSubAcct = 0;
                // Report-wide sums of subaccount debits, credits and ending running balances.
                decimal dTrlBal = 0;
                decimal dTrlChg = 0;
                decimal dTrlEnd = 0;
                // Same three sums for the current ledger account, printed as the Account Total
                // line and then reset.
                decimal dAcctTotBal = 0;
                decimal dAcctTotChg = 0;
                decimal dAcctTotEnd = 0;
                string sBlockPtr = string.Empty;
                int nBottomRow = 0;
                string sCopyField1 = string.Empty;
                string sCopyField2 = string.Empty;
                // Count of subaccount headings and transaction lines withheld by job-level
                // security, reported in a closing message.
                int nBlockedRecs = 0;
                // Set once any subaccount block has been printed, so an account total is printed
                // only when a previous account actually has content.
                bool gLastLine = false;
                // Set when the user stops printing mid-loop, which skips every closing total and
                // the footer.
                bool bPrintStopped = false;

                decimal dLgrAct = 0;
                decimal dSubAcct = 0;
                int nSubActType = 0;
                int nLgrDatasIdx = 0;

                // The class-level field keeps this controller, and it is passed to every
                // CodedReportMiracleWorker call below.
                mDrillDownController = drillDownController;

                // Saved before any branch so the finally block can restore RepSel on every path,
                // including drilldown and exceptions.
                string sSaveRepSel = ZalriRix.ReportManager.GlobalValues.RepSel;
                // Becomes true only after both DataField entries have been saved on the
                // non-drilldown path; the finally block restores them only in that case.
                bool bFieldsSaved = false;
                try
                {

                    // Decides where the period range and the subaccount where clause come from:
                    // the user's saved selections, or the where text of the report being drilled
                    // from.
                    bool drillDown = DDManager.IsDrillDownInEffect();

                    if (!drillDown)
                    {

                        // A non-zero result ends the report before anything is printed.
                        // bFieldsSaved is still false here, so the finally block restores only
                        // RepSel.
                        if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)
                        {
                            return;
                        }

                        // Parse the Beg/End Fiscal Year and Period.
                        ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out nBegPrd, out nBegYr);
                        ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out nEndPrd, out nEndYr);

                        // We want to keep around the original start/end period year selection for determining
                        // the debit and credit amounts within the beginning and ending balance range for each account.
                        sOrigBegPeriodYear = ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1;
                        // The original selection strings are later turned into the lgrtrn.actprd
                        // range of each subaccount's transaction query.
                        sOrigEndPeriodYear = ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2;


                        // Save the RepSel
                        sSqlLederTrans = ZalriRix.ReportManager.GlobalValues.RepSel;

                        // Save Ledger Subaccount DataFields
                        sLgrsubRecCol = ZalriRix.ReportManager.ReportObjects.DataField2[2];
                        // Index 2 of both DataField arrays is overwritten just below; the old
                        // values are kept here for the finally block.
                        sLgrtrnRecCol = ZalriRix.ReportManager.ReportObjects.DataField1[2];
                        bFieldsSaved = true;

                        // setup ledger subaccount (lgrsub) criteria
                        ZalriRix.ReportManager.ReportObjects.DataField2[2] = "lgrsub.ctract";
                        // Both entries point at lgrsub.ctract while the where clause is built, so
                        // the user's criteria apply to the subaccount's ledger account column.
                        ZalriRix.ReportManager.ReportObjects.DataField1[2] = "lgrsub.ctract";

                        // Builds the where clause into sSQL. That clause then feeds both the
                        // lgrsub query and PopulateSubBalList, and the RepSel value saved just
                        // above is written back right after the call.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(oSQLConnection01, "lgrsub.ctract,lgrsub.recnum", ref sSQL);

                        // Restore the RepSel
                        ZalriRix.ReportManager.GlobalValues.RepSel = sSqlLederTrans;
                    }
                    else // Report Drilldown from report where we show transactions.
                    {
                        // Take the beginning and ending period/year from the drilldown criteria.
                        string sGlobalRepWhr = ZalriRix.ReportManager.GlobalValues.RepWhr;
                        // IndexOf gives -1 when the column is absent, so adding 1 makes 0 mean not
                        // found. In that case the periods stay 0 and later fall back to the whole
                        // current fiscal year.
                        int nJjLocalIndex = sGlobalRepWhr.ToLower().IndexOf("lgrtrn.actprd") + 1;
                        if (nJjLocalIndex > 0)
                        {
                            // Starts 14 characters past the match, skipping the 13-character
                            // column name and one more character. For where text "lgrtrn.actprd
                            // BETWEEN A AND B" this leaves "BETWEEN A AND B". The next statement
                            // skips the 7 letters of BETWEEN and trims leading spaces, leaving "A
                            // AND B".
                            string sReportGuid = sGlobalRepWhr.Substring(nJjLocalIndex + 13);
                            // The beginning period/year follows the BETWEEN of the remaining text.
                            sOrigBegPeriodYear = sReportGuid.Substring(sReportGuid.ToUpper().IndexOf("BETWEEN") + 7).TrimStart();
                            // Cuts at the first AND, so "A AND B" keeps "A " with its trailing
                            // space; a start value that itself contained AND would be cut short.
                            sOrigBegPeriodYear = sOrigBegPeriodYear.Substring(0, sOrigBegPeriodYear.ToUpper().IndexOf("AND"));
                            // Parse the Beg/End Fiscal Year and Period.
                            ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(sOrigBegPeriodYear, out nBegPrd, out nBegYr);

                            // See if we need to reset the global PeriodYear
                            // selection.
                            ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = sOrigBegPeriodYear;
                            // Takes everything after the first AND of the remaining text, " B" in
                            // the example. If more criteria follow with another AND, the check
                            // below cuts them off at that AND.
                            sOrigEndPeriodYear = sReportGuid.Substring(sReportGuid.ToUpper().IndexOf("AND") + 3);
                            if (sOrigEndPeriodYear.ToUpper().Contains("AND"))
                            {
                                sOrigEndPeriodYear = sOrigEndPeriodYear.Substring(0, sOrigEndPeriodYear.ToUpper().IndexOf("AND"));
                            }


                            // Parse the Beg/End Fiscal Year and Period.
                            ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(sOrigEndPeriodYear, out nEndPrd, out nEndYr);

                            // The trim happens only after parsing, so GetPeriodAndYearFromCriteria
                            // receives the untrimmed end text, while the trimmed form is used
                            // later for the transaction period range.
                            sOrigEndPeriodYear = sOrigEndPeriodYear.Trim();
                        }
                        if (ZalriRix.ReportManager.GlobalValues.RepWhr != "")
                        {
                            // The period clause is stripped from the drilldown where text because
                            // each subaccount's transaction query adds its own period range; what
                            // remains filters the subaccounts.
                            ZalriRix.ReportManager.GlobalValues.RepWhr = ZalriRix.ReportManager.ReportUtilities.StripDrillDownPeriod(ZalriRix.ReportManager.GlobalValues.RepWhr, "lgrtrn.actprd");
                            sSQL = ZalriRix.ReportManager.GlobalValues.RepWhr;
                        }

                        // No need to show any document numbers on the report while it is in drilldown.
                        ZalriRix.ReportManager.ReportUtilities.Reset_Report_CheckBoxes_Option();
                    }

                    // Subaccount rows with recnum, lngnme, ctract, begbal and endbal, ordered by
                    // ledger account and then record number. This ordering keeps all subaccounts
                    // of one account together, so the account-change test below fires once per
                    // account.
                    string sSQL2 = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery("Select " + "recnum,lngnme,ctract,begbal,endbal" + " From lgrsub", sSQL, " Order By lgrsub.ctract, lgrsub.recnum");

                    // No parsed beginning period, for example drilldown where text without
                    // lgrtrn.actprd, means the whole current fiscal year, periods 1 through 12.
                    if (nBegPrd == 0)
                    {
                        nBegYr = ZalriRix.ReportManager.ReportUtilities.GetCurrentFiscalYear();
                        nEndYr = nBegYr;
                        nBegPrd = 1;
                        nEndPrd = 12;
                        sOrigBegPeriodYear = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
                        sOrigEndPeriodYear = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Determine the original body height of the report.
                    sDataLn = ZalriRix.ReportManager.GlobalValues.RptHdr;  // Save the original report header
                    // sDataLn keeps the untouched header, while this copy is consumed by the loop
                    // below.
                    sEntryNbr = ZalriRix.ReportManager.GlobalValues.RptHdr; // Save the original report header
                    // On each pass, the value read by Str_Nxt_Str(3, ...) with a tab delimiter is
                    // taken as a number and added to nLedNums, and Str_Nxt_Str(2, ...) with CrtLnf
                    // advances the copy; the loop ends once the copy is empty.
                    while (sEntryNbr.Length > 0)
                    {
                        nLedNums = (int)(nLedNums + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sEntryNbr, "\t")));
                        string sTemp = MBString.Str_Nxt_Str(2, ref sEntryNbr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // Set up the report fields: masterfile additional fields and ledger subaccount fields.
                    sFieldList = ZalriRix.ReportManager.GlobalValues.AllFld;  // Get the masterfile additional fields.
                    // Columns checked by Rpt_Chk_Scr. The description column comes from lgtnln
                    // when RptCk3 is 1 and from lgrtrn otherwise, matching the column chosen later
                    // for each transaction query.
                    sFieldList = sFieldList + ",lgrsub.ctract,lgract.acttyp,lgract.lngnme,lgract.dbtcrd,lgrsub.begbal";
                    if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
                    {
                        sFieldList = sFieldList + ",lgtnln.dscrpt";
                    }
                    else
                    {
                        sFieldList = sFieldList + ",lgrtrn.dscrpt";
                    }
                    sFieldList = sFieldList + ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum";

                    sClcFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    sWhrFld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

                    // The calculated fields and where fields of the report setup are appended so
                    // they are checked together with the fixed columns.
                    sFieldList = sFieldList + sClcFld + sWhrFld;

                    // Rpt_Chk_Scr receives the list by ref. A result of -1 turns the stop light
                    // red and nothing is printed, not even the footer.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref sFieldList) == -1)  // Recordset empty
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Loads subaccount balances once for the whole report, starting a year
                        // before nBegYr, so a beginning balance for period 1 can be read from
                        // period 12 of the prior year.
                        List<LedgerSubaccountBalance> subAccts = PopulateSubBalList(oSQLConnection01, sSQL, nBegYr - 1, nEndYr, false);

                        // If the stop light is red after loading balances, nothing more is
                        // printed.
                        if (!PrintingStopLight.IsRed)  // If the print button has not been pressed
                        {
                            RowData lgrSubData = oSQLConnection01.ReadData(sSQL2, false, out sReadError, false, false);
                            var lgrSubValues = lgrSubData.GetFieldData();
                            // Number of subaccount rows. With none, the stop light turns red and
                            // NoRecordsFoundException is thrown; the catch below logs and rethrows
                            // it.
                            nLgrDatasIdx = lgrSubValues.Count;
                            string[] srcLnLgrSubs = new string[6];

                            if (nLgrDatasIdx == 0)
                            {
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }

                            // Set at each subaccount heading and cleared by the first printed
                            // detail line, whose guids then become the fixed starts of the Sum
                            // ranges.
                            bool gIntHeadGuid = false;
                            // Report-level formula pieces, built from "+" and one wrapped guid per
                            // account total line, and account-level pieces, built the same way
                            // from one guid per subaccount total line.
                            string sTrlDbl = string.Empty,
                            sTrlCrd = string.Empty,
                            sTrlEnd = string.Empty,
                            sAccTotDbl = string.Empty,
                            sAccTotCrd = string.Empty,
                            sAccTotEnd = string.Empty;
                            // sSubDbtAmt holds the formula text of the subaccount total line; the
                            // three guid strings hold that line's debit, credit and balance cells.
                            string sSubDbtAmt = string.Empty,
                            sSubDbtGuids = string.Empty,
                            sSubCrdGuids = string.Empty,
                            sSubEndGuids = string.Empty;


                            // Read the "lgrsub" rows: "recnum,lngnme,ctract,begbal,endbal" elements in srcLnLgrSubs.
                            foreach (var srcLine in lgrSubValues)
                            {
                                // Indexes follow the selected columns starting at 1: recnum 1,
                                // lngnme 2, ctract 3.
                                srcLnLgrSubs = MBString.ConvertToStringArray(srcLine);
                                // DoEvents lets the form process input during the long loop, which
                                // is how a stop request can turn the stop light red before the
                                // check below.
                                System.Windows.Forms.Application.DoEvents();

                                if (PrintingStopLight.IsRed)
                                {
                                    bPrintStopped = true;
                                    break;
                                }
                                // ctract holds the ledger account number that drives the account
                                // lookup, the grouping and the transaction filter.
                                dLgrAct = MBString.Str_Num_Val(srcLnLgrSubs[3]);

                                string lngnme;
                                int dbtcrd;
                                // Returns the account's lngnme, acttyp, dbtcrd and jobsub
                                // separated by tabs. The three Str_Nxt_Str calls below take them
                                // in that order; jobsub is not read.
                                sAcctLn = MiddleMan.GetField(oSQLConnection01, "lgract", "lngnme,acttyp,dbtcrd,jobsub", dLgrAct.ToString(), "recnum");
                                lngnme = MBString.Str_Nxt_Str(1, ref sAcctLn, "\t");
                                nSubActType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sAcctLn, "\t"));
                                // dbtcrd of 1 makes the running balance rise with debits and fall
                                // with credits; any other value reverses that.
                                dbtcrd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sAcctLn, "\t"));

                                // The subaccount recnum is the value matched against lgtnln.SubAct
                                // in the transaction query.
                                dSubAcct = MBString.Str_Num_Val(srcLnLgrSubs[1]);
                                dSubAcctBegBal = 0;
                                dSubAcctTotBalance = 0;

                                // Account types 11 and above accumulate balances over the whole
                                // period range. Lower types read single period balances: the
                                // beginning balance is the balance of the period before nBegPrd,
                                // and the ending balance is that of nEndPrd in nEndYr.
                                if (nSubActType >= 11)
                                {
                                    dSubAcctBegBal = AccumulateSubAccountBeginningBalance(subAccts, dLgrAct, dSubAcct, nBegPrd, nBegYr);
                                    dSubAcctTotBalance = AccumulateSubAccountEndingBalance(subAccts, dLgrAct, dSubAcct, nBegPrd, nEndPrd, nBegYr, nEndYr);
                                }
                                else
                                {
                                    if (nBegPrd == 1)
                                    {
                                        // Period 1 wraps to period 12 of the previous year; for
                                        // example, nBegPrd 1 of year Y reads period 12 of Y-1,
                                        // while nBegPrd 4 reads period 3 of Y.
                                        dSubAcctBegBal = GetSubAccountPeriodBalance(subAccts, dLgrAct, dSubAcct, 12, nBegYr - 1);
                                    }
                                    else
                                    {
                                        dSubAcctBegBal = GetSubAccountPeriodBalance(subAccts, dLgrAct, dSubAcct, nBegPrd - 1, nBegYr);
                                    }
                                    dSubAcctTotBalance = GetSubAccountPeriodBalance(subAccts, dLgrAct, dSubAcct, nEndPrd, nEndYr);
                                }

                                // Print the ledger's setup to include the dscrpt field from the lgrtrn or from lgtnln tables.
                                if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
                                {
                                    // The where clause in sSQL has already been used by sSQL2 and
                                    // PopulateSubBalList, so the variable is reused for the
                                    // transaction column list. The two lists differ only in which
                                    // table supplies dscrpt.
                                    sSQL = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgtnln.dscrpt,lgrtrn.lgrrec,lgrtrn.srcnum";
                                }
                                else
                                {
                                    sSQL = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgrtrn.dscrpt,lgrtrn.lgrrec,lgrtrn.srcnum";
                                }
                                // Turns the original beginning and ending selections, or their
                                // default, into range criteria on lgrtrn.actprd.
                                string PeirodAtYear = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", sOrigBegPeriodYear, sOrigEndPeriodYear);
                                // Selects this account's and subaccount's lines with status below
                                // 3 inside the period range. The two numbers are written into the
                                // SQL text from the decimals read above.
                                sLederSQL = $"Select {sSQL} from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = {dLgrAct.ToString()} And lgtnln.SubAct = {dSubAcct.ToString()} And lgrtrn.status < 3 And {PeirodAtYear}";

                                // RptOpt 2 lists transactions by document date; any other value
                                // lists them by journal record number.
                                if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)  // Printing transactions in document date order.
                                {
                                    sLederSQL += " order by lgrtrn.trndte";
                                }
                                else  // Printing transactions in journal number order.
                                {
                                    sLederSQL += " order by lgrtrn.recnum";
                                }

                                bool allowReseults = true;
                                // Read the ledger transactions of the subaccount.
                                RowData lgrTranData = oSQLConnection01.ReadData(sLederSQL, allowReseults, false);
                                var dataReslut = lgrTranData.GetFieldData();

                                // With RptCk1 set, a subaccount without transactions in the range
                                // is skipped. With RptCk2 set, one whose beginning and computed
                                // ending balances are both zero is skipped. A skipped subaccount
                                // prints nothing, and an account with every subaccount skipped
                                // gets no heading.
                                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 || dataReslut.Count > 0)  // Only show accounts with activity is set or has activity.
                                {
                                    if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 0 || dSubAcctBegBal != decimal.Zero || dSubAcctTotBalance != decimal.Zero)  // Only show accounts with balances is set or is not zero.
                                    {
                                        // Ledger account changed
                                        bool subjectToJobSecurity;
                                        string begBalrecnum, dbtAmtrecNums, crdAmtrecNums, endAmtrecNums, dbtAmt, crdAmt;
                                        // For rows with ctract 100, 100, 200, the first row prints
                                        // account 100's heading. The third row sees a new account
                                        // and, since gLastLine is already true, first closes
                                        // account 100 with its total lines.
                                        if (dLgrAct != dCurSubAcct)
                                        {
                                            if (gLastLine)
                                            {
                                                // Rpt_Wid_Orp is given template indexes 5 and 6, the
                                                // two account total lines printed next.
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(oSQLConnection01, "5,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref sDataLn, ref nLedNums);  // Append record

                                                // Print the Account group-by total
                                                Fields[1] = "Account Total:";
                                                // The Account Total shows the account's summed
                                                // subaccount debits, credits and ending running
                                                // balances.
                                                Fields[2] = MBString.Str_Fmt_Cur(dAcctTotBal);
                                                Fields[3] = MBString.Str_Fmt_Cur(dAcctTotChg);
                                                Fields[4] = MBString.Str_Fmt_Cur(dAcctTotEnd);
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[5], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                                // Print the total lines for each account grouping displayed in the
                                                // previous account grouping.
                                                sCopyField2 = string.Empty;
                                                // Each non-empty list becomes one entry made of a
                                                // field name, CHR164 and the list. Entries are
                                                // joined by CHR177. With subaccount total debit
                                                // guids g1 and g2, the debit entry is lgrsub*dbtamt,
                                                // CHR164, then +g1+g2, with each guid wrapped in
                                                // CHR167.
                                                if (sAccTotDbl.Length > 0)
                                                {
                                                    sCopyField2 = "lgrsub*dbtamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sAccTotDbl;
                                                }
                                                if (sAccTotCrd.Length > 0)
                                                {
                                                    sCopyField2 = sCopyField2 + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sAccTotCrd;
                                                }
                                                if (sAccTotEnd.Length > 0)
                                                {
                                                    sCopyField2 = sCopyField2 + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sAccTotEnd;
                                                }
                                                // After printing, the three lists are cleared so the
                                                // next account's total refers only to its own
                                                // subaccount totals.
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", sCopyField2);

                                                // Clear the formula's for the next account.
                                                sAccTotDbl = string.Empty;
                                                sAccTotCrd = string.Empty;
                                                sAccTotEnd = string.Empty;

                                                // Keep track of all the guid references created so far
                                                sLinkGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                                                // The three newest guids belong to the account total
                                                // line just printed. They are read as debit, credit
                                                // and balance and appended to the report-level
                                                // formula pieces.
                                                string debitGuid, creditGUID, balGuid;
                                                debitGuid = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");
                                                creditGUID = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");
                                                balGuid = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");




                                                sTrlDbl = sTrlDbl + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + (debitGuid) + ZalriRix.ReportManager.GlobalValues.CHR167;
                                                sTrlCrd = sTrlCrd + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + (creditGUID) + ZalriRix.ReportManager.GlobalValues.CHR167;
                                                sTrlEnd = sTrlEnd + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + (balGuid) + ZalriRix.ReportManager.GlobalValues.CHR167;
                                            }

                                            // Reset the group-by totals after each account grouping displayed.
                                            dAcctTotBal = decimal.Zero;
                                            // Account totals are reset on every account change,
                                            // including the first, after any previous account's
                                            // total has been printed.
                                            dAcctTotChg = decimal.Zero;
                                            dAcctTotEnd = decimal.Zero;

                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[2], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  // Append record

                                            // Print the Account heading.
                                            Fields[1] = dLgrAct.ToString().Trim() + "  " + lngnme;
                                            // The account heading text is the account number, two
                                            // spaces and the account's long name; Rpt_Wid_Orp is
                                            // given template indexes 1 to 3 before it is printed.
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(oSQLConnection01, "1,2,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref sDataLn, ref nLedNums);
                                            // After the heading, GetBottomDetailRows fetches its
                                            // rows, and CodedReportMiracleWorker receives them
                                            // with the drilldown controller and lgract.recnum as
                                            // key column. The same pair follows every subaccount
                                            // heading and detail line, with that line's key
                                            // column.
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "lgract*actnme", RptLns[1], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                            // Get the last rows as stated in the CODED file.
                                            sBlockPtr = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, sDataLn, ref nBottomRow);

                                            // Parse the each colon portion in sBlockPtr .
                                            CodedReportMiracleWorker(RptLns[1], sBlockPtr, mDrillDownController, ref nBottomRow, "lgract.recnum", "lgract*actnme", "", "", false);

                                            // Print the Account detail heading.
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[2], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  // Append record

                                            // Records the account just headed so its later
                                            // subaccounts take the same-account branch.
                                            dCurSubAcct = dLgrAct;

                                        }
                                        else
                                        {
                                            // Within the same account, a spacer line separates
                                            // subaccount blocks.
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[2], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  // Else print an empty marker line.
                                        }
                                        // Prints the SubAccount heading.
                                        subjectToJobSecurity = false;
                                        // For users under job-level security, the subaccount
                                        // heading is checked against the lgrrec value of its first
                                        // transaction.
                                        // NoJobSecurityAccessToCostRecordsForTransaction blocks it
                                        // outright; otherwise LedgerRecordViolatesJobSecurity
                                        // decides.
                                        if (ZalriRix.ReportManager.GlobalValues.UserSubjectToJobLevelSecurity)
                                        {
                                            // The heading is checked by the ledger record of this
                                            // subaccount's first transaction (none without one).
                                            string jbnum = dataReslut.Count > 0 ? MBString.ConvertToStringArray(dataReslut[0])[8] : "";
                                            decimal jbnumIdx = MBString.Str_Num_Val(jbnum);
                                            if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(oSQLConnection01, jbnumIdx, true))
                                            {
                                                subjectToJobSecurity = true;
                                            }
                                            else   // User has some level of security access to this job, check job specifications and level of access.
                                            {
                                                subjectToJobSecurity = LedgerRecordViolatesJobSecurity(oSQLConnection01, dLgrAct, dSubAcct, jbnumIdx);
                                            }
                                        }

                                        // The guid trackers are cleared per subaccount, so a
                                        // subaccount without printed detail lines gets no Sum
                                        // ranges.
                                        begBalrecnum = string.Empty;
                                        dbtAmtrecNums = string.Empty;
                                        crdAmtrecNums = string.Empty;

                                        endAmtrecNums = string.Empty;
                                        dbtAmt = string.Empty;
                                        crdAmt = string.Empty;
                                        string datafield;
                                        if (subjectToJobSecurity)
                                        {
                                            // A withheld heading adds one to nBlockedRecs and its
                                            // subaccount name and beginning balance are not
                                            // written into Fields.
                                            nBlockedRecs++;
                                        }
                                        else
                                        {
                                            // The heading text is the subaccount number, two
                                            // spaces and the subaccount's long name.
                                            Fields[1] = (dSubAcct).ToString().Trim() + "  " + srcLnLgrSubs[2];
                                            Fields[2] = MBString.Str_Fmt_Cur(dSubAcctBegBal);
                                        }
                                        datafield = "lgrsub*actnme,lgrsub*begbal";
                                        // Only lgrsub*begbal is passed as a cell, so the heading
                                        // yields the beginning-balance guid read next.
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, datafield, RptLns[3], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrsub*begbal");

                                        // Keep track of the new report guid just established so far.
                                        begBalrecnum = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();


                                        // Get the last rows as stated in the CODED file.
                                        sBlockPtr = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, sDataLn, ref nBottomRow);

                                        // Parse the each colon portion in sBlockPtr.
                                        CodedReportMiracleWorker(RptLns[3], sBlockPtr, mDrillDownController, ref nBottomRow, "lgrsub.recnum", "lgrsub*actnme", "", dLgrAct.ToString(), false);

                                        // After the heading's guid is kept and its rows are passed
                                        // to CodedReportMiracleWorker with lgrsub.recnum as key, a
                                        // spacer line precedes the detail lines.
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[2], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  // Append record
                                        // Status 1 and 2 lines change this running balance, and
                                        // its final value is printed as the subaccount's ending
                                        // figure.
                                        dCheckSum = dSubAcctBegBal;
                                        // Marks that the first detail line of this subaccount has
                                        // not yet been printed, so its guids can be kept as the
                                        // start of the sum range.
                                        gIntHeadGuid = true;

                                        foreach (var src in dataReslut)
                                        {
                                            SrcLns = MBString.ConvertToStringArray(src);
                                            // Print detail line.
                                            if (ZalriRix.ReportManager.GlobalValues.UserSubjectToJobLevelSecurity)
                                            {
                                                // Each transaction is checked against its own lgrrec
                                                // value; subjectToJobSecurity is only recomputed for
                                                // users under job-level security.
                                                string jbnum = SrcLns[8];
                                                decimal jbnumIdx = MBString.Str_Num_Val(jbnum);
                                                if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(oSQLConnection01, jbnumIdx, true))
                                                {
                                                    subjectToJobSecurity = true;
                                                }
                                                else   // User has some level of security access to this job, check job specifications and level of access.
                                                {
                                                    subjectToJobSecurity = LedgerRecordViolatesJobSecurity(oSQLConnection01, dLgrAct, dSubAcct, jbnumIdx);
                                                }
                                            }

                                            if (subjectToJobSecurity)
                                            {
                                                nBlockedRecs++;
                                            }
                                            else
                                            {
                                                // The detail line shows journal record number,
                                                // transaction number, date, description, debit,
                                                // credit and running balance in slots 1 to 7.
                                                Fields[1] = SrcLns[6];
                                                Fields[2] = SrcLns[4];
                                                Fields[3] = SrcLns[5];
                                                nStatus = (int)MBString.Str_Num_Val(SrcLns[3]);
                                                string dbtAmtFml = string.Empty;
                                                // Only held or active lines, statuses 2 and 1, fill
                                                // in the description and amounts, change the running
                                                // balance and add to the subaccount totals.
                                                if (nStatus == 2 || nStatus == 1)  // Batch held or active
                                                {
                                                    Fields[4] = SrcLns[7];
                                                    if (dbtcrd == 1)
                                                    {
                                                        // With a beginning balance of 100 and dbtcrd 1, a
                                                        // line with debit 25 and credit 5 gives 100 + 25 - 5
                                                        // = 120; for any other dbtcrd the same line gives
                                                        // 100 - 25 + 5 = 80.
                                                        dCheckSum = dCheckSum + MBString.Str_Num_Val(SrcLns[1]) - MBString.Str_Num_Val(SrcLns[2]);
                                                        // The end-amount formula takes the previous balance
                                                        // cell, begBalrecnum, plus this row's debit field
                                                        // minus its credit field, each reference wrapped in
                                                        // CHR167. It follows the same arithmetic as
                                                        // dCheckSum, and the next branch flips both signs.
                                                        dbtAmtFml = $"lgrsub*endamt{ZalriRix.ReportManager.GlobalValues.CHR164}{ZalriRix.ReportManager.GlobalValues.CHR167}{begBalrecnum}{ZalriRix.ReportManager.GlobalValues.CHR167}+{ZalriRix.ReportManager.GlobalValues.CHR167}lgrsub*dbtamt{ZalriRix.ReportManager.GlobalValues.CHR167}-{ZalriRix.ReportManager.GlobalValues.CHR167}lgrsub*crdamt{ZalriRix.ReportManager.GlobalValues.CHR167}";
                                                        Fields[5] = SrcLns[1];
                                                        Fields[6] = SrcLns[2];
                                                    }
                                                    else
                                                    {
                                                        dCheckSum = dCheckSum - MBString.Str_Num_Val(SrcLns[1]) + MBString.Str_Num_Val(SrcLns[2]);
                                                        dbtAmtFml = $"lgrsub*endamt{ZalriRix.ReportManager.GlobalValues.CHR164}{ZalriRix.ReportManager.GlobalValues.CHR167}{begBalrecnum}{ZalriRix.ReportManager.GlobalValues.CHR167}-{ZalriRix.ReportManager.GlobalValues.CHR167}lgrsub*dbtamt{ZalriRix.ReportManager.GlobalValues.CHR167}+{ZalriRix.ReportManager.GlobalValues.CHR167}lgrsub*crdamt{ZalriRix.ReportManager.GlobalValues.CHR167}";
                                                        Fields[5] = SrcLns[1];
                                                        Fields[6] = SrcLns[2];
                                                    }
                                                    // Keep track of the totals for each sub account.
                                                    dSubAcctDbtAmt += MBString.Str_Num_Val(SrcLns[1]);
                                                    // These sums become the subaccount total's debit and
                                                    // credit, then feed the account and report totals.
                                                    dSubAcctCrdAmt += MBString.Str_Num_Val(SrcLns[2]);
                                                }
                                                else if (nStatus == 3)  // Voided
                                                {
                                                    // A status 3 line shows Void with blank amounts,
                                                    // leaves the running balance unchanged and gets no
                                                    // end-amount formula.
                                                    Fields[4] = "Void";
                                                    Fields[5] = "";
                                                    Fields[6] = "";
                                                }
                                                // Every printed detail line shows the running
                                                // balance, whatever its status.
                                                Fields[7] = MBString.Str_Fmt_Cur(dCheckSum);

                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[4], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", dbtAmtFml);

                                                // Keep track of the horizontal formula guid references.
                                                if (dbtAmtFml.Length > 0)
                                                {
                                                    // Keeps the horizontal formula of the last line that
                                                    // had one; the subaccount total's ending cell uses
                                                    // it.
                                                    endAmtrecNums = ZalriRix.ReportManager.ReportUtilities.GetLastHorizontalFormula();
                                                }

                                                // Keep track of some guid report references

                                                if (gIntHeadGuid)
                                                {
                                                    // First printed line: its debit and credit guids
                                                    // become the fixed starts of the Sum ranges and also
                                                    // the current ends.
                                                    string tGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                                                    dbtAmtrecNums = MBString.Str_Nxt_Stx(ref tGuids, ",");
                                                    dbtAmt = dbtAmtrecNums;
                                                    crdAmtrecNums = MBString.Str_Nxt_Stx(ref tGuids, ",");
                                                    crdAmt = crdAmtrecNums;

                                                    // The third guid is this line's balance cell, which
                                                    // the next line's formula uses as its previous
                                                    // balance.
                                                    begBalrecnum = MBString.Str_Nxt_Stx(ref tGuids, ",");

                                                    gIntHeadGuid = false;
                                                }
                                                else
                                                {
                                                    // Later lines move only the range ends and the
                                                    // previous-balance reference. Lines with debit guids
                                                    // d1, d2 and d3 end up as Sum(d1..d3).
                                                    string tGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                                                    dbtAmt = MBString.Str_Nxt_Stx(ref tGuids, ",");
                                                    crdAmt = MBString.Str_Nxt_Stx(ref tGuids, ",");
                                                    begBalrecnum = MBString.Str_Nxt_Stx(ref tGuids, ",");
                                                }
                                                // Get the last rows as stated in the CODED file.
                                                sBlockPtr = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[4] + ZalriRix.ReportManager.GlobalValues.CrtLnf, sDataLn, ref nBottomRow);

                                                // Parse the each colon portion in sBlockPtr .
                                                CodedReportMiracleWorker(RptLns[4], sBlockPtr, mDrillDownController, ref nBottomRow, "lgrtrn.recnum", "lgrtrn.recnum", "", "", false);
                                            }
                                        }

                                        // Add to the totals for each sub account grouping.

                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(oSQLConnection01, "5,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref sDataLn, ref nLedNums);  // Append record

                                        // Print the total for each sub account grouping.
                                        Fields[1] = "Subaccount Total:";
                                        // The subaccount total shows the summed debits and credits
                                        // of its status 1 and 2 lines and the final running
                                        // balance.
                                        Fields[2] = MBString.Str_Fmt_Cur(dSubAcctDbtAmt);
                                        Fields[3] = MBString.Str_Fmt_Cur(dSubAcctCrdAmt);
                                        Fields[4] = MBString.Str_Fmt_Cur(dCheckSum);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[5], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);


                                        // Builds one entry per column, joined by CHR177. Debit and
                                        // credit become Sum ranges from the first to the last
                                        // printed detail line, and an entry is added only if some
                                        // detail line set its start.
                                        sSubDbtAmt = string.Empty;
                                        if (dbtAmtrecNums.Length > 0)
                                        {
                                            string sfml = "Sum(" + ZalriRix.ReportManager.GlobalValues.CHR167 + dbtAmtrecNums + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + dbtAmt + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                            sSubDbtAmt = "lgrsub*dbtamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sfml;
                                        }

                                        if (crdAmtrecNums.Length > 0)
                                        {
                                            string sfml = "Sum(" + ZalriRix.ReportManager.GlobalValues.CHR167 + crdAmtrecNums + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + crdAmt + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                            sSubDbtAmt = sSubDbtAmt + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sfml;
                                        }

                                        // Without any horizontal formula, because no status 1 or 2
                                        // line was printed, the ending cell refers directly to
                                        // begBalrecnum, the last balance cell tracked for this
                                        // subaccount.
                                        if (!string.IsNullOrEmpty(endAmtrecNums))
                                        {
                                            sSubDbtAmt = sSubDbtAmt + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + endAmtrecNums;
                                        }
                                        else
                                        {
                                            sSubDbtAmt = sSubDbtAmt + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + begBalrecnum + ZalriRix.ReportManager.GlobalValues.CHR167;
                                        }


                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", sSubDbtAmt);

                                        // Save the reference guids for the next summary guid tabulation.
                                        sLinkGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                                        // The newest three guids are the debit, credit and balance
                                        // cells of the subaccount total line just printed.
                                        sSubDbtGuids = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");
                                        sSubCrdGuids = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");
                                        sSubEndGuids = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");

                                        // Keep track of the total for each subaccount group summarized to be printed later.
                                        sAccTotDbl = sAccTotDbl + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + sSubDbtGuids + ZalriRix.ReportManager.GlobalValues.CHR167;
                                        // Each subaccount total adds one "+" reference per column
                                        // to the account-level lists, which the next Account Total
                                        // line turns into formulas.
                                        sAccTotCrd = sAccTotCrd + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + sSubCrdGuids + ZalriRix.ReportManager.GlobalValues.CHR167;
                                        sAccTotEnd = sAccTotEnd + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + sSubEndGuids + ZalriRix.ReportManager.GlobalValues.CHR167;

                                        // Accumulate for account group summary

                                        dAcctTotBal = dAcctTotBal + dSubAcctDbtAmt;
                                        // The account sums are printed at the next account change
                                        // or at the end of the report.
                                        dAcctTotChg = dAcctTotChg + dSubAcctCrdAmt;
                                        dAcctTotEnd = dAcctTotEnd + dCheckSum;

                                        // Accumulate report summary
                                        dTrlBal = dTrlBal + dSubAcctDbtAmt;
                                        // Report sums are only ever added to, never reset.
                                        dTrlChg = dTrlChg + dSubAcctCrdAmt;
                                        dTrlEnd = dTrlEnd + dCheckSum;

                                        // Initialize for next set for total calculation
                                        dSubAcctCrdAmt = decimal.Zero;
                                        // Debit and credit sums restart for the next subaccount;
                                        // dCheckSum restarts at that subaccount's beginning
                                        // balance instead.
                                        dSubAcctDbtAmt = decimal.Zero;

                                        // Marks that an account block is open, so its total must
                                        // be printed before the next heading or at the end.
                                        gLastLine = true;
                                    }
                                }
                            }

                            // A stopped print skips all closing lines, including the last account
                            // total, the report total and the footer.
                            if (!bPrintStopped)
                            {
                                // The last account printed has no later account change to close
                                // it, so its totals are printed here the same way as inside the
                                // loop.
                                if (gLastLine)
                                {
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(oSQLConnection01, "5,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref sDataLn, ref nLedNums);  // Append record

                                    // Print the Account group-by total
                                    Fields[1] = "Account Total:";
                                    Fields[2] = MBString.Str_Fmt_Cur(dAcctTotBal);
                                    Fields[3] = MBString.Str_Fmt_Cur(dAcctTotChg);
                                    Fields[4] = MBString.Str_Fmt_Cur(dAcctTotEnd);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[5], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                    // Print the total lines for each account grouping displayed in the
                                    // previous account grouping.
                                    sCopyField2 = string.Empty;

                                    if (sAccTotDbl.Length > 0)

                                    {
                                        sCopyField2 = "lgrsub*dbtamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sAccTotDbl;
                                    }
                                    if (sAccTotCrd.Length > 0)
                                    {
                                        sCopyField2 = sCopyField2 + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sAccTotCrd;
                                    }
                                    if (sAccTotEnd.Length > 0)
                                    {
                                        sCopyField2 = sCopyField2 + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sAccTotEnd;
                                    }
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", sCopyField2);

                                    // Keep track of the total for each account group summarized to be printed later.
                                    sLinkGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                                    // The guids of this final account total line complete the
                                    // report-level formula pieces.
                                    string debitguid, creditguid, balGuid;
                                    debitguid = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");
                                    creditguid = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");
                                    balGuid = MBString.Str_Nxt_Stx(ref sLinkGuids, ",");
                                    sTrlDbl = sTrlDbl + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + debitguid + ZalriRix.ReportManager.GlobalValues.CHR167;
                                    sTrlCrd = sTrlCrd + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + creditguid + ZalriRix.ReportManager.GlobalValues.CHR167;
                                    sTrlEnd = sTrlEnd + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + balGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }

                                // Print the report totals.
                                Fields[1] = MBString.Str_Fmt_Cur(dTrlBal);
                                // Report totals are written into slots 1 to 3 for the report total
                                // template, not slots 2 to 4 as on the account and subaccount
                                // total lines.
                                Fields[2] = MBString.Str_Fmt_Cur(dTrlChg);
                                Fields[3] = MBString.Str_Fmt_Cur(dTrlEnd);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[2], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);  // Append record

                                // Print a total line.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(oSQLConnection01, "7,8", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref sDataLn, ref nLedNums);
                                // Rpt_Wid_Orp is given template indexes 7 and 8, the two report
                                // total lines printed next.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "", RptLns[7], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                // Turns the account-level references gathered in the report pieces
                                // into debit, credit and ending formulas, in the same field-name,
                                // CHR164, list form joined by CHR177.
                                sCopyField1 = string.Empty;
                                if (sTrlDbl.Length > 0)
                                {
                                    sCopyField1 = "lgrsub*dbtamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sTrlDbl;
                                }
                                if (sTrlCrd.Length > 0)
                                {
                                    sCopyField1 = sCopyField1 + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*crdamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sTrlCrd;
                                }
                                if (sTrlEnd.Length > 0)
                                {
                                    sCopyField1 = sCopyField1 + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrsub*endamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + sTrlEnd;
                                }
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[8], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", sCopyField1);

                                // Print the blocked ledger count line if any.

                                if (nBlockedRecs > 0)
                                {
                                    // The wording follows the count; one withheld record prints "*
                                    // 1 ledger record was blocked due to job security access."
                                    string addCount;
                                    if (nBlockedRecs > 1)
                                    { addCount = " ledger records were "; }
                                    else
                                    {
                                        addCount = " ledger record was ";
                                    }
                                    Fields[1] = "* " + nBlockedRecs.ToString() + addCount + "blocked due to job security access.";
                                    // After this optional message, Rpt_End_Rpt appends the report
                                    // footer, which only runs when printing was not stopped.
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(oSQLConnection01, "jobscr*blkmsg", RptLns[9], Fields, ref sDataLn, ref nLedNums, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                                }

                                // Put in our end of report footer
                                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(oSQLConnection01, ref sDataLn);
                            }

                        }
                    }
                }
                catch (CustomErrorException ex)
                {
                    // A CustomErrorException is logged and passed on as is.
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    throw ex;
                }
                catch (NoRecordsFoundException ex)
                {
                    // The no-records case is logged and passed on as is.
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    throw ex;
                }
                catch (Exception e)
                {
                    // Any other exception is logged and replaced by a CustomErrorException whose
                    // message starts with "Error in Rpt02040051." followed by the original
                    // message.
                    Sage.Diagnostics.Log.Exception(e, "", "");
                    throw new CustomErrorException("Error in Rpt02040051. " + e.Message);
                }
                finally
                {
                    // Reset the data fields (saved only outside a drilldown) and user criteria
                    // statement, however the report ends.
                    if (bFieldsSaved)
                    {
                        // Puts back the index 2 entries that were overwritten for the where-clause
                        // build, so other reports sharing ReportObjects see their former values.
                        ZalriRix.ReportManager.ReportObjects.DataField1[2] = sLgrtrnRecCol;
                        ZalriRix.ReportManager.ReportObjects.DataField2[2] = sLgrsubRecCol;
                    }
                    // RepSel is always restored to the value read at entry, on every exit path.
                    ZalriRix.ReportManager.GlobalValues.RepSel = sSaveRepSel;
                }
            }
        }
    }
}
