/*
 * Builds the project ledger balance report. For each ledger sub account that matches the user's
 * criteria, it works out a beginning balance, adds up the posted debits and credits in the chosen
 * period range, and prints one line under a heading for the owning ledger account. Grand totals
 * and column-sum formulas follow. Sub account balances are loaded once by PopulateSubBalList and
 * looked up per row, while transactions are queried separately for each sub account. The method
 * temporarily rewrites shared report state (ReportObjects.DataField1[2], DataField2[2] and
 * GlobalValues.RepSel) and puts the original values back on every exit path. The one-argument
 * Rpt02040051 overload only forwards with no drill-down controller.
 */
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.GL;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        // REPORT-TITLE
        // 02040051 Project Ledger Report- Extended
        // 02040061 Project Ledger Balance Report

        #region Rpt02040061

        public static void Rpt02040061(string[] RptLns, Controller drillDownController)
        {
            // REPORT-TITLE
            // 02040061 Project Ledger Balance Report
            // Reports Summary   *02 Project Information and Reports.                      

            // Program Varable Declaration
            int periodFromEntered = 0;
            int periodToEntered = 0;
            int accountType = 0;
            int debitCreditAcctFlag = 0;
            decimal subAccount = decimal.Zero;
            decimal linkAccountRecnum = decimal.Zero;
            // Holds the ledger account of the last heading printed, so a heading is emitted only
            // when the account changes; it starts at zero, so the first printed sub account always
            // gets a heading for a nonzero account.
            decimal linkAccountRecnumOld = decimal.Zero;
            decimal subAccountBeginningBalance = decimal.Zero;
            decimal subAccountEndingBalance = decimal.Zero;
            decimal subAccountRunningBalance = decimal.Zero;
            decimal subAccountDebitTotal = decimal.Zero;
            decimal subAccountCreditTotal = decimal.Zero;
            decimal linkAccountDebitGrandTotal = decimal.Zero;
            decimal linkAccountCreditGrandTotal = decimal.Zero;
            decimal linkAccountBeginningGrandTotal = decimal.Zero;
            decimal linkAccountEndingGrandTotal = decimal.Zero;
            // Counts sub accounts suppressed by job security; the count drives the notice printed
            // after the totals.
            int blockedRowCount = 0;
            // Running count of lines used by the report header, passed by ref to every output call
            // so they can track the page layout.
            int headerLineCount = 0;

            int subAccountCreditTransactionStatus = 0;

            string[] ledgerTransactionDataRow = new string[7];
            string[] MultiPurposeArray = new string[8];
            string readErrorText = string.Empty;

            bool processSubAccountTransactions = false;

            List<LedgerSubaccountBalance> subAccountList;

            // Both values are static fields read by the output calls below; mDrillReportRPF is
            // passed at the sub account line so drilling into it opens that report.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02040051.RPF";

            // Get the session print report option before any possible changes to it.
            string originalSelectionInfoText = GlobalValues.RepSel;
            // Captured before the try block so the finally block can restore these slots even when
            // an exception occurs before they are reassigned.
            string datafield1AccountRetriever = ReportObjects.DataField1[2];
            string datafield2AccountRetriever = ReportObjects.DataField2[2];

            // The connection is disposed when the using block ends, including on the early returns
            // inside it.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    // Check for closed period and exit if no
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        // Returning here happens before any shared state is changed, and the
                        // finally block then rewrites the original values unchanged.
                        return;
                    }

                    // Determine actual period sequences & selected fiscal years for the selected accounting periods and add to the report selection info.
                    int periodYearSelection1FiscalYear = 0;
                    int periodYearSelection2FiscalYear = 0;

                    // Each selection is split into a period number and a fiscal year; a period of
                    // zero for the start means no range was entered.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out periodFromEntered, out periodYearSelection1FiscalYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out periodToEntered, out periodYearSelection2FiscalYear);

                    string reportSelectionCriteria = GlobalValues.RepSel;

                    // If the periods from and to are missing, then use the current fiscal year and periods 1 - 12 (for year to date)
                    if (periodFromEntered == 0)
                    {
                        // Only the start period is tested, so an entered end period is replaced as
                        // well; for example, with no start period and a current fiscal year of
                        // 2024, the report covers periods 1 to 12 of 2024.
                        periodYearSelection1FiscalYear = ReportUtilities.GetCurrentFiscalYear();
                        periodYearSelection2FiscalYear = periodYearSelection1FiscalYear;
                        periodFromEntered = 1;
                        periodToEntered = 12;

                        reportSelectionCriteria += ", Year to Date";
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Project Ledger Balance Report header
                    string projectLedgerBalanceRptHdrInitial = GlobalValues.RptHdr;
                    // This copy is consumed by the counting loop, while
                    // projectLedgerBalanceRptHdrInitial keeps the full header for the output
                    // calls.
                    string rptHeaderHarold = GlobalValues.RptHdr;

                    // Count the lines used by the report header
                    while (rptHeaderHarold.Length > 0)
                    {
                        // Each pass adds a numeric field taken from the header text to
                        // headerLineCount and then skips past the next line separator; the loop
                        // ends only once these by-ref calls have used up the whole string.
                        headerLineCount = (int)(headerLineCount + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptHeaderHarold, "\t")));
                        MBString.Str_Nxt_Str(2, ref rptHeaderHarold, GlobalValues.CrtLnf);
                    }

                    // Needs to be selected in order by ledger account and sub account, so account select statement here cannot be datafield updated
                    string ledgerSubactRetrievalStatement = "recnum,lngnme,ctract,begbal,endbal";

                    datafield1AccountRetriever = ReportObjects.DataField1[2];
                    datafield2AccountRetriever = ReportObjects.DataField2[2];

                    // Pointing the account slot at lgrsub.ctract before Rpt_Whr_Rpt runs makes the
                    // account range in the where clause filter sub accounts by their owning ledger
                    // account; the original values are restored on every exit.
                    ReportObjects.DataField1[2] = "lgrsub.ctract";
                    ReportObjects.DataField2[2] = "lgrsub.ctract";

                    string subAccountWhereClause = string.Empty;
                    ReportUtilities.Rpt_Whr_Rpt(connection, "lgrsub.ctract,lgrsub.recnum", ref subAccountWhereClause);

                    // Set the report selection info, including the year to date note when it applies.
                    GlobalValues.RepSel = reportSelectionCriteria;

                    // Build the select statement and retrieve the GL sub ledgers
                    ledgerSubactRetrievalStatement = ReportUtilities.BuildNewQuery("Select " + ledgerSubactRetrievalStatement + " From lgrsub", subAccountWhereClause, " Order By lgrsub.ctract, lgrsub.recnum");

                    // *** PREPARE SELECT STATEMENT FOR RETRIEVAL    
                    string allFld = string.Empty;
                    string calculatedFieldsClause = string.Empty;
                    string whereFieldClause = string.Empty;

                    // The field list is built from the shared field list plus the ledger,
                    // transaction and calculated fields the report uses, and is then passed to
                    // Rpt_Chk_Scr.
                    allFld = GlobalValues.AllFld;
                    allFld += ",lgrsub.ctract,lgract.acttyp,lgract.lngnme,lgract.dbtcrd,lgrsub.begbal";
                    allFld += ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte";

                    calculatedFieldsClause = StandardReports.Rpt_Fld_Clc();
                    whereFieldClause = StandardReports.Rpt_Whr_Fld();

                    allFld += calculatedFieldsClause + whereFieldClause;

                    // A result of -1 cancels the report: the stop light is set and the shared
                    // slots and selection text are restored before returning.
                    if (StandardReports.Rpt_Chk_Scr(ref allFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;

                        ReportObjects.DataField1[2] = datafield1AccountRetriever;
                        ReportObjects.DataField2[2] = datafield2AccountRetriever;
                        GlobalValues.RepSel = originalSelectionInfoText;
                        return;
                    }

                    // *** ACCUMULATE SUB ACCOUNT BALANCES
                    subAccountList = PopulateSubBalList
                        (
                            connection,
                            subAccountWhereClause,
                            periodYearSelection1FiscalYear - 1,
                            periodYearSelection2FiscalYear,
                            false
                        );

                    // The load can set the stop light, in which case the report ends here with
                    // shared state restored.
                    if (PrintingStopLight.IsRed)
                    {
                        ReportObjects.DataField1[2] = datafield1AccountRetriever;
                        ReportObjects.DataField2[2] = datafield2AccountRetriever;
                        GlobalValues.RepSel = originalSelectionInfoText;
                        return;
                    }

                    // *** BEGIN PROCESSING LEDGER ACCOUNTS
                    RowData ledSubRowData = connection.ReadData(ledgerSubactRetrievalStatement, false, out readErrorText, false, false);

                    List<string> ledSubRowDataList = ledSubRowData.GetFieldData();

                    int subAccountListCount = ledSubRowDataList.Count;
                    string[] ledgerSubactDataRow = new string[6];

                    // With no sub accounts, NoRecordsFoundException is thrown; it is logged and
                    // rethrown by its own catch, and the finally block restores shared state.
                    if (subAccountListCount <= 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    string linkFldDes = string.Empty;
                    string linkAccountName = string.Empty;
                    string projectLedgerBalanceRptBottom;
                    string crystalReportFormula;

                    // firstTime becomes true once the first sub account line has been printed;
                    // until then the formula ranges below are empty.
                    bool firstTime = false;
                    bool printingCancelled = false;

                    // Each A/B pair keeps the first and the latest reference returned for one
                    // amount column (beginning, debit, credit, ending), so the final formulas can
                    // sum from the first printed line to the last.
                    string sCntRngA = string.Empty,
                           sCntRngB = string.Empty,
                           sDbtRngA = string.Empty,
                           sDbtRngB = string.Empty,
                           sCrdRngA = string.Empty,
                           sCrdRngB = string.Empty,
                           sEndRngA = string.Empty,
                           sEndRngB = string.Empty;
                    int detailRows = 0;
                    string getRCPTString = string.Empty;
                    string linkInformation = string.Empty;

                    foreach (string ledgerSubactDataString in ledSubRowDataList)
                    {
                        ledgerSubactDataRow = MBString.ConvertToStringArray(ledgerSubactDataString);

                        // Pending window messages are processed between rows so the stop light can
                        // change during a long run; it is checked straight after.
                        Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                        {
                            printingCancelled = true;
                            break;
                        }

                        // GET LEDGER ACCOUNT INFORMATION
                        linkAccountRecnum = MBString.Str_Num_Val(ledgerSubactDataRow[3]);

                        // The result holds lngnme, acttyp and dbtcrd as tab-separated values, and
                        // each Str_Nxt_Str call removes the next one in that order.
                        linkFldDes = MiddleMan.GetField(connection, "lgract", "lngnme,acttyp,dbtcrd,jobsub", linkAccountRecnum.ToString(), "recnum");
                        linkAccountName = MBString.Str_Nxt_Str(1, ref linkFldDes, "\t");
                        accountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref linkFldDes, "\t"));
                        debitCreditAcctFlag = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref linkFldDes, "\t"));

                        // *** GET SUB ACCOUNT BEGINNING BALANCE
                        subAccount = MBString.Str_Num_Val(ledgerSubactDataRow[1]);

                        // Account types 11 and up accumulate the balances, the other types use the period balances
                        subAccountBeginningBalance = decimal.Zero;
                        subAccountEndingBalance = decimal.Zero;

                        // For period-balance types, the beginning balance is the balance of the
                        // period before the start, wrapping to period 12 of the prior year: a
                        // start of period 4 in 2023 reads period 3 of 2023, while a start of
                        // period 1 in 2023 reads period 12 of 2022.
                        if (accountType >= 11)
                        {
                            subAccountBeginningBalance = AccumulateSubAccountBeginningBalance(subAccountList, linkAccountRecnum, subAccount, periodFromEntered, periodYearSelection1FiscalYear);
                            subAccountEndingBalance = AccumulateSubAccountEndingBalance(subAccountList, linkAccountRecnum, subAccount, periodFromEntered, periodToEntered, periodYearSelection1FiscalYear, periodYearSelection2FiscalYear);
                        }
                        else
                        {
                            if (periodFromEntered == 1)
                            {
                                subAccountBeginningBalance = GetSubAccountPeriodBalance(subAccountList, linkAccountRecnum, subAccount, 12, periodYearSelection1FiscalYear - 1);
                            }
                            else
                            {
                                subAccountBeginningBalance = GetSubAccountPeriodBalance(subAccountList, linkAccountRecnum, subAccount, periodFromEntered - 1, periodYearSelection1FiscalYear);
                            }
                            // Get ending balance
                            subAccountEndingBalance = GetSubAccountPeriodBalance(subAccountList, linkAccountRecnum, subAccount, periodToEntered, periodYearSelection2FiscalYear);
                        }

                        // *** RETRIEVE TRANSACTION SUB TOTALS
                        getRCPTString = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.lgrrec";

                        // 08-07-95 APPLIED CURRENT PERIOD/ YEAR SELECTION CRITERIA
                        string periodFilterClause = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                        // Selected transaction fields land at [1] dbtamt, [2] crdamt, [3] status,
                        // [4] trnnum, [5] trndte and [6] lgrrec, limited to this account and sub
                        // account, statuses below 3 and the selected period range.
                        linkInformation = "Select " + getRCPTString + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on " + "lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + linkAccountRecnum.ToString() + " And lgtnln.SubAct = " + subAccount.ToString() + " And lgrtrn.status < 3 And " + periodFilterClause;

                        processSubAccountTransactions = true;
                        RowData ledgerTransactionData = connection.ReadData(linkInformation, processSubAccountTransactions, false);

                        List<string> ledgerTransactionDataList = ledgerTransactionData.GetFieldData();

                        // A nonzero RptCk1 skips sub accounts with no transactions in range, and a
                        // nonzero RptCk2 skips those whose beginning and ending balances are both
                        // zero; skipped sub accounts add nothing to the grand totals.
                        if ((GlobalValues.RptCk1 == 0) || (ledgerTransactionDataList.Count > 0))
                        {
                            if ((GlobalValues.RptCk2 == 0) || (subAccountBeginningBalance != decimal.Zero) || (subAccountEndingBalance != decimal.Zero))
                            {
                                if (linkAccountRecnum != linkAccountRecnumOld)
                                {
                                    ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], MultiPurposeArray, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount, ref GlobalValues.RptHdr);

                                    // OUTPUT SUB ACCOUNT HEADER
                                    MultiPurposeArray[1] = linkAccountRecnum.ToString().Trim() + "  " + linkAccountName;

                                    // *** CHECK TO SEE IF MORE WHITE SPACE IS OFF THE BOTTOM
                                    ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", RptLns, GlobalValues.RptHdr, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount);
                                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme", RptLns[1], MultiPurposeArray, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount, ref GlobalValues.RptHdr);

                                    projectLedgerBalanceRptBottom = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, projectLedgerBalanceRptHdrInitial, ref detailRows);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], projectLedgerBalanceRptBottom, mDrillDownController, ref detailRows, "lgract.recnum", "lgract*actnme", string.Empty, string.Empty, false);

                                    ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], MultiPurposeArray, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount, ref GlobalValues.RptHdr);
                                    linkAccountRecnumOld = linkAccountRecnum;
                                }

                                // GET BALANCE FIGURES
                                subAccountRunningBalance = subAccountBeginningBalance;

                                bool transactionOutsideJobSecurity = false;

                                // PROCESS QUERY OF TRANSACTIONS
                                foreach (string ledgerTransactionString in ledgerTransactionDataList)
                                {
                                    ledgerTransactionDataRow = MBString.ConvertToStringArray(ledgerTransactionString);

                                    // Job security is checked for each transaction until one
                                    // fails, after which the check is skipped for the rest of this
                                    // sub account; one failing transaction blocks the whole sub
                                    // account.
                                    if (!transactionOutsideJobSecurity && GlobalValues.UserSubjectToJobLevelSecurity)
                                    {
                                        decimal jobRecnum = MBString.Str_Num_Val(ledgerTransactionDataRow[6]);
                                        if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(connection, jobRecnum, true))
                                            transactionOutsideJobSecurity = true;
                                        else
                                            transactionOutsideJobSecurity = LedgerRecordViolatesJobSecurity(connection, linkAccountRecnum, subAccount, jobRecnum);
                                    }

                                    subAccountCreditTransactionStatus = (int)MBString.Str_Num_Val(ledgerTransactionDataRow[3]);

                                    // Only statuses 1 and 2 change the balance and totals; any
                                    // other status returned by the query is passed over.
                                    if (subAccountCreditTransactionStatus == 1 || subAccountCreditTransactionStatus == 2)
                                    {
                                        // An account with dbtcrd 1 grows with debits, and any
                                        // other flag grows with credits: for a beginning balance
                                        // of 100 with a debit of 30 and a credit of 10, flag 1
                                        // gives 120 and otherwise 80.
                                        if (debitCreditAcctFlag == 1)
                                        {
                                            subAccountRunningBalance = subAccountRunningBalance + MBString.Str_Num_Val(ledgerTransactionDataRow[1]) - MBString.Str_Num_Val(ledgerTransactionDataRow[2]);
                                        }
                                        else
                                        {
                                            subAccountRunningBalance = subAccountRunningBalance - MBString.Str_Num_Val(ledgerTransactionDataRow[1]) + MBString.Str_Num_Val(ledgerTransactionDataRow[2]);
                                        }

                                        subAccountDebitTotal += MBString.Str_Num_Val(ledgerTransactionDataRow[1]);
                                        subAccountCreditTotal += MBString.Str_Num_Val(ledgerTransactionDataRow[2]);
                                    }
                                }

                                // A blocked sub account is counted and its totals are cleared so
                                // they do not carry into the next sub account, and continue skips
                                // its line and the grand totals; its account heading may already
                                // have been printed.
                                if (transactionOutsideJobSecurity)
                                {
                                    blockedRowCount++;
                                    subAccountDebitTotal = decimal.Zero;
                                    subAccountCreditTotal = decimal.Zero;
                                    continue;
                                }

                                // OUTPUT SUB ACCOUNT BALANCES
                                MultiPurposeArray[1] = subAccount.ToString().Trim() + "  " + ledgerSubactDataRow[2];
                                MultiPurposeArray[2] = MBString.Str_Fmt_Cur(subAccountBeginningBalance);
                                MultiPurposeArray[3] = MBString.Str_Fmt_Cur(subAccountDebitTotal);
                                MultiPurposeArray[4] = MBString.Str_Fmt_Cur(subAccountCreditTotal);
                                MultiPurposeArray[5] = MBString.Str_Fmt_Cur(subAccountRunningBalance);

                                ReportUtilities.Rpt_Usg_Str(connection, "lgrsub*actnme,lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[3], MultiPurposeArray, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount, ref GlobalValues.RptHdr, "lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt");

                                if (!firstTime)
                                {
                                    // Grab first entry
                                    string sCntRngTP = ReportUtilities.GetLastReportGUIDs(4);
                                    sCntRngA = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                    sCntRngB = sCntRngA;
                                    sDbtRngA = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                    sDbtRngB = sDbtRngA;
                                    sCrdRngA = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                    sCrdRngB = sCrdRngA;
                                    sEndRngA = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                    sEndRngB = sEndRngA;
                                    firstTime = true;
                                }
                                else
                                {
                                    string sCntRngTP = ReportUtilities.GetLastReportGUIDs(4);
                                    sCntRngB = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                    sDbtRngB = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                    sCrdRngB = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                    sEndRngB = MBString.Str_Nxt_Stx(ref sCntRngTP, ",");
                                }

                                projectLedgerBalanceRptBottom = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, projectLedgerBalanceRptHdrInitial, ref detailRows);

                                // Limits the drill-down report to the selected period range and to
                                // this ledger account and sub account.
                                crystalReportFormula = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgrsub.ctract = " + linkAccountRecnum.ToString() + " And lgrsub.recnum = " + subAccount.ToString();

                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], projectLedgerBalanceRptBottom, mDrillDownController, ref detailRows, string.Empty, "lgrsub*actnme", mDrillReportRPF, crystalReportFormula, false);
                                // Grand totals accumulate only the sub accounts that were printed,
                                // and the per-sub-account debit and credit totals are then cleared
                                // for the next row.
                                linkAccountBeginningGrandTotal += subAccountBeginningBalance;
                                linkAccountDebitGrandTotal += subAccountDebitTotal;
                                linkAccountCreditGrandTotal += subAccountCreditTotal;
                                linkAccountEndingGrandTotal += subAccountRunningBalance;
                                subAccountDebitTotal = decimal.Zero;
                                subAccountCreditTotal = decimal.Zero;
                            }
                        }
                    }

                    // On cancel, shared state is restored and the method returns without totals,
                    // formulas or Rpt_End_Rpt.
                    if (printingCancelled)
                    {
                        ReportObjects.DataField1[2] = datafield1AccountRetriever;
                        ReportObjects.DataField2[2] = datafield2AccountRetriever;
                        GlobalValues.RepSel = originalSelectionInfoText;
                        return;
                    }

                    // *** OUTPUT TOTAL SUMMARY
                    MultiPurposeArray[1] = MBString.Str_Fmt_Cur(linkAccountBeginningGrandTotal);
                    MultiPurposeArray[2] = MBString.Str_Fmt_Cur(linkAccountDebitGrandTotal);
                    MultiPurposeArray[3] = MBString.Str_Fmt_Cur(linkAccountCreditGrandTotal);
                    MultiPurposeArray[4] = MBString.Str_Fmt_Cur(linkAccountEndingGrandTotal);

                    ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount);
                    ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], MultiPurposeArray, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount, ref GlobalValues.RptHdr);

                    string reportFormulas = string.Empty;

                    // *** OUTPUT FINAL FORMULA SUMMARY
                    if (sCntRngA.Length > 0)
                    {
                        string reportFormula = "Sum(" + GlobalValues.CHR167 + sCntRngA + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + sCntRngB + GlobalValues.CHR167 + ")";
                        reportFormulas = "lgrsub*begbal" + GlobalValues.CHR164 + reportFormula;
                    }
                    if (sDbtRngA.Length > 0)
                    {
                        string reportFormula = "Sum(" + GlobalValues.CHR167 + sDbtRngA + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + sDbtRngB + GlobalValues.CHR167 + ")";
                        reportFormulas += GlobalValues.CHR177 + "lgrsub*dbtamt" + GlobalValues.CHR164 + reportFormula;
                    }
                    if (sCrdRngA.Length > 0)
                    {
                        string reportFormula = "Sum(" + GlobalValues.CHR167 + sCrdRngA + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + sCrdRngB + GlobalValues.CHR167 + ")";
                        reportFormulas += GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + reportFormula;
                    }
                    if (sEndRngA.Length > 0)
                    {
                        string reportFormula = "Sum(" + GlobalValues.CHR167 + sEndRngA + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + sEndRngB + GlobalValues.CHR167 + ")";
                        reportFormulas += GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + reportFormula;
                    }

                    // The formula line RptLns[5] receives the sum formulas along with the same
                    // amount fields.
                    ReportUtilities.Rpt_Usg_Str(connection, "lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[5], MultiPurposeArray, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount, ref GlobalValues.RptHdr, "lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", reportFormulas);

                    if (blockedRowCount > 0)
                    {
                        string notice = string.Empty;

                        // The wording follows the count: 1 gives "* 1 ledger record was blocked
                        // due to job security access.", while 3 uses "were".
                        if (blockedRowCount > 1)
                        {
                            notice = " ledger records were ";
                        }
                        else
                        {
                            notice = " ledger record was ";
                        }

                        MultiPurposeArray[1] = "* " + blockedRowCount.ToString() + notice + "blocked due to job security access.";
                        ReportUtilities.Rpt_Usg_Str(connection, "jobscr*blkmsg", RptLns[6], MultiPurposeArray, ref projectLedgerBalanceRptHdrInitial, ref headerLineCount, ref GlobalValues.RptHdr);
                    }

                    // Closes the report output once the totals and any job security notice have
                    // been written.
                    ReportUtilities.Rpt_End_Rpt(connection, ref projectLedgerBalanceRptHdrInitial);

                    ReportObjects.DataField1[2] = datafield1AccountRetriever;
                    ReportObjects.DataField2[2] = datafield2AccountRetriever;

                    // Restore report selection to that determined before any changes were made to it in this method.
                    GlobalValues.RepSel = originalSelectionInfoText;
                }
                catch (CustomErrorException ex)
                {
                    // CustomErrorException and NoRecordsFoundException are logged and rethrown as
                    // they are, while any other exception is logged and wrapped with the method
                    // name added to its message.
                    Sage.Diagnostics.Log.Exception(ex);
                    throw ex;
                }
                catch (NoRecordsFoundException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    throw ex;
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    throw new CustomErrorException("Error in Rpt02040061. " + ex.Message);
                }
                finally
                {
                    // Runs on every path, including the early returns, so the shared slots and
                    // selection text always end with the values captured before the report ran.
                    ReportObjects.DataField1[2] = datafield1AccountRetriever;
                    ReportObjects.DataField2[2] = datafield2AccountRetriever;
                    GlobalValues.RepSel = originalSelectionInfoText;
                }
            }
        }

        #endregion

        #region Rpt02040051

        public static void Rpt02040051(string[] RptLns)
        {
            // Forwards to the two-argument Rpt02040051 overload with a null drill-down controller.
            Rpt02040051(RptLns, null);
        }

        #endregion
    }
}
