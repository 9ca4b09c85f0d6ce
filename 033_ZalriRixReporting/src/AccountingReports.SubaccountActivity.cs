/*
 * Prints a subaccount activity report: one block per general-ledger control account, listing each
 * of its subaccounts with a beginning balance, the transactions in the chosen period range, a
 * running ending balance and a subaccount total, then an account total and a grand total. Each
 * figure is printed twice over: as an amount computed here, and as a formula built from the GUIDs
 * of cells printed earlier, so totals can be worked out again from those cells. The run uses
 * shared report state: GlobalValues.RepSel and slot 2 of ReportObjects.DataField1 and DataField2
 * are swapped for this report and put back at the end, including when an exception leaves the
 * method. Steps run in a fixed order: check the period, resolve the period range, build the where
 * clause, check the field list, load balances, then walk the subaccounts.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        //Each number in the array will translate into the number or element of the RptLns array that is used for the "OnPrint" method in every section of the report
        public static void Rpt02040053(string[] RptLns, Controller drillDownController)
        {
            // Receives the number of subaccount rows read; when it is zero the report stops with
            // NoRecordsFoundException before anything is printed.
            int iWidths;
            int[] WdtArr = new int[3];
            // Reassigned for each transaction row. Indexes 1 to 11 follow the eleven columns of
            // sLqur in order: [1] debit, [2] credit, [3] status, [4] trnnum, [5] trndte, [6]
            // recnum, [7] description, [8] payee1, [9] srcnum, [10] lgrrec, [11] vndnum.
            string[] RptFlds = new string[12];
            string[] Words = new string[3];

            // Passed to Rpt_Vfy_Prd, which must return 0 for the report to go on.
            int printSelected = 0;
            // Starting period number from PeriodYearSelection1; 0 means year to date and is turned
            // into period 1 further down.
            int crt_Prd = 0;
            // Despite its name, holds the ending period number read from PeriodYearSelection2; the
            // matching years go into tempYear and tempYear2.
            int crt_Yer = 0;
            string sSel = String.Empty;
            string sHdr = String.Empty;
            string sAcc = String.Empty;
            // Sum of the numbers read from the header text; passed by reference to every print
            // call, which may change it.
            int iCw = 0;
            string sJtyp = String.Empty;
            string sSrt = String.Empty;
            string sFil1 = String.Empty;
            string sFil2 = String.Empty;
            string sFil3 = String.Empty;
            string sFil4 = String.Empty;
            string sFld1 = String.Empty;
            string sFld2 = String.Empty;
            // Control account of the current subaccount, read from lgrsub.ctract; used in every
            // lookup and query for that subaccount.
            decimal currentGLACT = 0;
            string lgractFields = String.Empty;
            string actnme = String.Empty;
            int acttyp = 0;
            int dbtcrd = 0;
            int jobsub = 0;
            decimal currentSubAccount = 0;
            decimal ledgerSubAccountBeginningBalance = 0;
            decimal ledgerSubAccountEndingBalance = 0;
            string sLqur = String.Empty;
            string sMSG = String.Empty;
            // A change from this value opens a new account block. Because it starts at 0, the
            // first printed subaccount opens a block unless its control account is itself 0.
            decimal lastGLACT = 0;
            // Stays 0 until the first subaccount total is printed, then stays -1. While it is -1,
            // an account total is printed at each account break and once more after the loop.
            int accountHasSubaccounts = 0;
            // These three hold the current account's totals, summed from its subaccount totals;
            // they are set to 0 at each account break after the account total is printed.
            decimal subDebitAmount = 0;
            decimal subCreditAmount = 0;
            decimal subEndingAmount = 0;
            // Running balance within one subaccount: starts at the beginning balance and changes
            // with each status 1 or 2 transaction.
            decimal subaccountEndingAmount = 0;
            int iSubLvl = 0;
            string paidToString = String.Empty;
            string jobNumber = String.Empty;
            string jobName = String.Empty;
            string vendorNumber = String.Empty;
            string vendorName = String.Empty;
            string clientNumber = String.Empty;
            string clientName = String.Empty;
            int transactionStatus = 0;
            // Debits and credits of one subaccount; reset after its subaccount total is printed.
            decimal subaccountDebitAmount = 0;
            decimal subaccountCreditAmount = 0;
            // Grand totals across every printed subaccount; printed at the very end.
            decimal totalDebitAmount = 0;
            decimal totalCreditAmount = 0;
            decimal totalEndingAmount = 0;
            // Formula terms of the form "+" and a wrapped GUID, one per subaccount total row of
            // the current account; they become the account total formula and are emptied
            // afterwards.
            string subAccountDebits = string.Empty;
            string subAccountCredits = string.Empty;
            string subAccountEndings = string.Empty;
            // Same kind of term list, one per account total row; used for the grand total formula.
            string accountDebits = String.Empty;
            string accountCredits = String.Empty;
            string accountEndings = String.Empty;
            string bottomDetailFormula = string.Empty;
            // Passed by reference between GetBottomDetailRows and CodedReportMiracleWorker for
            // each printed row.
            int bottomDetailStartGuid = 0;
            string sRecord2 = String.Empty;
            // Read at entry so the finally block can restore RepSel even after the early return
            // when no period is selected.
            string originalRepSel = GlobalValues.RepSel;
            // Set only after sFil1 and sFil2 hold the saved criteria, so the finally block never
            // writes empty strings into DataField1 or DataField2.
            bool criteriaFieldsSaved = false;

            // Slots 1 to 8 carry the values of the row being printed. A slot that is not set again
            // keeps its value from the previous row.
            string[] paramValues = new string[9];
            // Kept in the class-level field and passed to each CodedReportMiracleWorker call
            // below.
            mDrillDownController = drillDownController;
            try
            {
                // The connection is shared by every query and print call in the run and is
                // disposed when the block ends.
                using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //Verify a Period has been selected
                    if (StandardReports.Rpt_Vfy_Prd(printSelected) != 0)
                        return;

                    Int32 tempYear = 0;
                    Int32 tempYear2 = 0;
                    // Each selection gives a period and a year: the first gives the start, the
                    // second the end of the range.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out crt_Prd, out tempYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out crt_Yer, out tempYear2);

                    // sSel starts as the current selection text; a "Year to Date" note may be
                    // added to it before it is written back to RepSel.
                    sSel = GlobalValues.RepSel;
                    originalRepSel = GlobalValues.RepSel;
                    // Year to date becomes periods 1 to 12 of the current fiscal year. Both
                    // selections are rewritten, because the transaction query later builds its
                    // range from them rather than from crt_Prd and crt_Yer.
                    if (crt_Prd == 0)//YTD was chosen
                    {
                        tempYear = ReportUtilities.GetCurrentFiscalYear();
                        tempYear2 = tempYear;
                        crt_Prd = 1;
                        crt_Yer = 12;
                        sSel = sSel + ", " + "Year to Date";
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(crt_Yer);
                    }

                    // sAcc gets its own copy of the header; sHdr is used up by the loop below.
                    sAcc = GlobalValues.RptHdr;
                    sHdr = GlobalValues.RptHdr;
                    // Each pass cuts off the value before the next tab, adds its number to iCw,
                    // then cuts through the next line break into sJtyp. The loop ends once sHdr is
                    // empty.
                    while (sHdr.Length > 0)
                    {
                        iCw = (Int32)(iCw + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref sHdr, "\t"))); sJtyp = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref sHdr, GlobalValues.CrtLnf);
                    }

                    // The user's criteria fields are saved before slot 2 of both arrays is pointed
                    // at lgrsub.ctract, and they are restored after the report.
                    sFil1 = ReportObjects.DataField1[2];
                    sFil2 = ReportObjects.DataField2[2];
                    criteriaFieldsSaved = true;

                    ReportObjects.DataField1[2] = "lgrsub.ctract";
                    ReportObjects.DataField2[2] = "lgrsub.ctract";

                    // Builds the where clause into sSrt from the criteria, with the swapped-in
                    // control-account field in place. sSrt filters both the subaccount list and
                    // the balance list.
                    ReportUtilities.Rpt_Whr_Rpt(conn, "lgrsub.ctract,lgrsub.recnum", ref sSrt);

                    // The selection text, with any "Year to Date" note, is visible to the report
                    // while it prints and is put back afterwards.
                    ZalriRix.ReportManager.GlobalValues.RepSel = sSel;

                    // Subaccounts are read in control-account order, then by record number, so all
                    // subaccounts of one account come in a row and the account breaks below work.
                    String firstLgrsub = ReportUtilities.BuildNewQuery("Select recnum,lngnme,ctract,begbal,endbal From lgrsub", sSrt, " Order By lgrsub.ctract, lgrsub.recnum");

                    // Collects every field the report prints, including the fields from
                    // Rpt_Fld_Clc and Rpt_Whr_Fld, for the check in Rpt_Chk_Scr.
                    sFil3 = GlobalValues.AllFld;
                    sFil3 = sFil3 + ",lgrsub.ctract" +
                    ",lgract.acttyp,lgract.lngnme,lgract.dbtcrd,lgrsub.begbal";

                    // With RptCk3 set to 1 the line description from lgtnln is used; otherwise the
                    // transaction description from lgrtrn. The same choice is made again in sLqur.
                    if (GlobalValues.RptCk3 == 1)
                        sFil3 = sFil3 + ",lgtnln.dscrpt";
                    else
                        sFil3 = sFil3 + ",lgrtrn.dscrpt";

                    sFil3 = sFil3 + ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum";
                    sFil3 = sFil3 + ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme";
                    sFld1 = StandardReports.Rpt_Fld_Clc();
                    sFld2 = StandardReports.Rpt_Whr_Fld();
                    sFil3 = sFil3 + sFld1 + sFld2;


                    // A result of -1 sets the stop light and skips all printing; the criteria and
                    // selection are still restored below.
                    if (StandardReports.Rpt_Chk_Scr(ref sFil3) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Balances are loaded from the year before the start year through the end
                        // year, because a start in period 1 needs period 12 of the previous year.
                        List<LedgerSubaccountBalance> ledgerSubaccountBalances = PopulateSubBalList(conn, sSrt, (tempYear - 1), tempYear2, false);

                        // Loading the balances may set the stop light; printing then does not
                        // start.
                        if (!PrintingStopLight.IsRed)
                        {
                            String showAllSQL = String.Empty;
                            RowData data = MiddleMan_Extensions.ReadData(conn, firstLgrsub, false, out showAllSQL);

                            List<String> lgrsubs = data.GetFieldData();
                            iWidths = lgrsubs.Count;
                            string[] currentLgrsub = new string[6];

                            // The stop light is set before the throw, and the exception is logged
                            // and passed on by the catch below.
                            if (iWidths == 0)
                            {
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }

                            // Per-run counters: blockedCount counts rows left out by job security,
                            // and printingStopped records a cancel so that totals and the report
                            // end are skipped.
                            bool firstSubAccountLine = false;
                            int blockedCount = 0;
                            bool printingStopped = false;

                            foreach (String currentLedgerSubAccount in lgrsubs)
                            {
                                // Indexes 1 to 3 follow the selected columns: [1] recnum, [2]
                                // lngnme, [3] ctract.
                                currentLgrsub = MBString.ConvertToStringArray(currentLedgerSubAccount);
                                // Lets the window handle input between subaccounts, so that a
                                // cancel can set the stop light, which is checked next.
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                {
                                    printingStopped = true;
                                    break;
                                }

                                currentGLACT = MBString.Str_Num_Val(currentLgrsub[3]);
                                // One lookup per subaccount. The tab-separated result is split in
                                // the same order as the requested fields: name, type, debit/credit
                                // flag, then jobsub.
                                lgractFields = MiddleMan.GetField(conn, "lgract", "lngnme,acttyp,dbtcrd,jobsub", currentGLACT.ToString(), "recnum");
                                actnme = MBString.Str_Nxt_Str(1, ref lgractFields, "\t");
                                acttyp = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lgractFields, "\t"));
                                dbtcrd = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lgractFields, "\t"));
                                jobsub = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lgractFields, "\t"));

                                //Get subaccount info
                                currentSubAccount = MBString.Str_Num_Val(currentLgrsub[1]);

                                //Begin and end balances for each subaccount.
                                ledgerSubAccountBeginningBalance = 0;
                                ledgerSubAccountEndingBalance = 0;

                                // For account types 11 and up the balances are accumulated over
                                // the range. For lower types the beginning balance is the balance
                                // at the end of the period before the start, and the ending
                                // balance is the balance at the end period.
                                if (acttyp >= 11)
                                {
                                    ledgerSubAccountBeginningBalance = AccumulateSubAccountBeginningBalance(ledgerSubaccountBalances, currentGLACT, currentSubAccount, crt_Prd, tempYear);
                                    ledgerSubAccountEndingBalance = AccumulateSubAccountEndingBalance(ledgerSubaccountBalances, currentGLACT, currentSubAccount, crt_Prd, crt_Yer, tempYear, tempYear2);
                                }
                                else
                                {
                                    // The period before period 1 is period 12 of the previous
                                    // year. For example, start period 1 in year Y reads period 12
                                    // of Y-1, while start period 4 reads period 3 of Y.
                                    if (crt_Prd == 1)
                                        ledgerSubAccountBeginningBalance = GetSubAccountPeriodBalance(ledgerSubaccountBalances, currentGLACT, currentSubAccount, 12, (tempYear - 1));
                                    else
                                        ledgerSubAccountBeginningBalance = GetSubAccountPeriodBalance(ledgerSubaccountBalances, currentGLACT, currentSubAccount, (crt_Prd - 1), tempYear);

                                    ledgerSubAccountEndingBalance = GetSubAccountPeriodBalance(ledgerSubaccountBalances, currentGLACT, currentSubAccount, crt_Yer, tempYear2);
                                }

                                // Both column lists have eleven fields in the same order; only the
                                // description column differs, to match sFil3.
                                if (GlobalValues.RptCk3 == 1)
                                    sLqur = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgtnln.dscrpt,lgrtrn.payee1,lgrtrn.srcnum,lgrtrn.lgrrec,lgrtrn.vndnum";
                                else
                                    sLqur = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.recnum,lgrtrn.dscrpt,lgrtrn.payee1,lgrtrn.srcnum,lgrtrn.lgrrec,lgrtrn.vndnum";
                                // The period range is taken from the two selections, which were
                                // rewritten for year to date.
                                string tempWhereClause = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                                // Only transactions with status below 3 on this control account
                                // and subaccount within the range are selected.
                                sMSG = "Select " + sLqur + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn " +
                                "on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + currentGLACT.ToString() + " And lgtnln.SubAct = " + currentSubAccount.ToString() + " " +
                                "And lgrtrn.status < 3 And " + tempWhereClause;

                                // RptOpt 2 lists transactions by date; any other value lists them
                                // by record number.
                                switch (GlobalValues.RptOpt)
                                {
                                    case 2:
                                        sMSG = sMSG + " order by lgrtrn.trndte"; break;
                                    default:
                                        sMSG = sMSG + " order by lgrtrn.recnum"; break;
                                }

                                bool showAllData = true;
                                // Every transaction row of the subaccount is read before any
                                // printing, because the job security check below needs the first
                                // row.
                                RowData ledgerTransactionLineData = MiddleMan_Extensions.ReadData(conn, sMSG, showAllData, false);
                                List<String> ledgerTransactions = ledgerTransactionLineData.GetFieldData();
                                // RptCk1 set to nonzero drops subaccounts with no transactions;
                                // RptCk2 set to nonzero drops those whose beginning and ending
                                // balances are both zero.
                                if ((GlobalValues.RptCk1 == 0) || (ledgerTransactions.Count > 0))
                                {
                                    if ((GlobalValues.RptCk2 == 0) || ((ledgerSubAccountBeginningBalance != 0) || (ledgerSubAccountEndingBalance != 0)))
                                    {
                                        // A new control account first closes the previous
                                        // account's block, then prints the new account's heading.
                                        if (currentGLACT != lastGLACT)
                                        {
                                            // Skipped for the first account. After that, the
                                            // finished account gets a total row whose formula adds
                                            // up the cells of its subaccount total rows.
                                            if (accountHasSubaccounts == -1)
                                            {
                                                ReportUtilities.Rpt_Wid_Orp(conn, "5,6", RptLns, GlobalValues.RptHdr, ref sAcc, ref iCw);

                                                paramValues[1] = "Account Total:";
                                                paramValues[2] = StringUtilities.MBString.Str_Fmt_Cur(subDebitAmount);
                                                paramValues[3] = StringUtilities.MBString.Str_Fmt_Cur(subCreditAmount);
                                                paramValues[4] = StringUtilities.MBString.Str_Fmt_Cur(subEndingAmount);
                                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);

                                                //Only print array of debits, credits and ending if it exists
                                                string horizontalFormulaSummary6 = string.Empty;
                                                // Each part is added only when it has terms. The
                                                // separator before credits and endings is added even
                                                // when an earlier part is empty.
                                                if (subAccountDebits.Length > 0)
                                                    horizontalFormulaSummary6 = "lgrsub*dbtamt" + GlobalValues.CHR164 + subAccountDebits;

                                                if (subAccountCredits.Length > 0)
                                                    horizontalFormulaSummary6 = horizontalFormulaSummary6 + GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + subAccountCredits;

                                                if (subAccountEndings.Length > 0)
                                                    horizontalFormulaSummary6 = horizontalFormulaSummary6 + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + subAccountEndings;

                                                ReportUtilities.Rpt_Usg_Str(conn, "lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", horizontalFormulaSummary6);

                                                // Cleared so that the next account's formula starts
                                                // with only its own subaccount totals.
                                                subAccountDebits = String.Empty;
                                                subAccountCredits = String.Empty;
                                                subAccountEndings = String.Empty;

                                                // The last three GUIDs belong to the account total
                                                // row just printed, taken in debit, credit, ending
                                                // order; they are wrapped and added to the grand
                                                // total terms.
                                                String tempGuids = ReportUtilities.GetLastReportGUIDs(3);
                                                String subGuids1 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                String subGuids2 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                String subGuids3 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                
                                                accountDebits = accountDebits + "+" + GlobalValues.CHR167 + subGuids1 + GlobalValues.CHR167;
                                                accountCredits = accountCredits + "+" + GlobalValues.CHR167 + subGuids2 + GlobalValues.CHR167;
                                                accountEndings = accountEndings + "+" + GlobalValues.CHR167 + subGuids3 + GlobalValues.CHR167;
                                            }
                                            // The finished account's totals are cleared here,
                                            // whether or not an account total was printed.
                                            subDebitAmount = 0;
                                            subCreditAmount = 0;
                                            subEndingAmount = 0;
                                            // The heading of the new account is printed between
                                            // detail rows from RptLns[2], with the account number
                                            // and name, and is tied to lgract.recnum for
                                            // drill-down.
                                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);//Top detail row
                                            paramValues[1] = currentGLACT.ToString().Trim() + "  " + actnme;
                                            ReportUtilities.Rpt_Wid_Orp(conn, "1,2,3", RptLns, GlobalValues.RptHdr, ref sAcc, ref iCw);
                                            ReportUtilities.Rpt_Usg_Str(conn, "lgract*actnme", RptLns[1], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);

                                            bottomDetailFormula = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sAcc, ref bottomDetailStartGuid);

                                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailFormula, mDrillDownController, ref bottomDetailStartGuid, "lgract.recnum", "lgract*actnme");

                                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);//Bottom detail row
                                            // Set only after the heading is printed, so later
                                            // subaccounts of the same account take the else
                                            // branch.
                                            lastGLACT = currentGLACT;
                                        }
                                        else
                                        {
                                            // Same account: only a separator detail row is printed
                                            // before the next subaccount.
                                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);
                                        }

                                        // The subaccount line itself is checked against job
                                        // security before anything for it is printed, by the
                                        // ledger record of its first transaction (none without one).
                                        bool restrictedJob = false;
                                        // Users without job-level security skip this check
                                        // entirely. jobrec is the lgrrec of the first transaction
                                        // row, or 0 when there are none.
                                        if (GlobalValues.UserSubjectToJobLevelSecurity)
                                        {
                                            decimal jobrec = ledgerTransactions.Count > 0 ? MBString.Str_Num_Val(MBString.ConvertToStringArray(ledgerTransactions[0])[10]) : 0;

                                            // A subaccount is blocked when the first transaction's
                                            // cost record is not accessible or when
                                            // LedgerRecordViolatesJobSecurity reports a violation
                                            // for this account and subaccount.
                                            if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(conn, jobrec, true))
                                            {
                                                restrictedJob = true;
                                            }
                                            else
                                            {
                                                restrictedJob = LedgerRecordViolatesJobSecurity(conn, currentGLACT, currentSubAccount, jobrec);
                                            }
                                        }
                                        // GUID markers for this subaccount's rows. They stay empty
                                        // when no transaction row is printed, and the subtotal
                                        // formula then omits the debit and credit sums.
                                        string firstDebitGuid = string.Empty;
                                        string lastDebitGuid = string.Empty;
                                        string firstCreditGuid = string.Empty;
                                        string lastCreditGuid = string.Empty;
                                        string lastEndingFormula = string.Empty;
                                        string previousEndingGuid = string.Empty;

                                        // A blocked subaccount counts once and prints nothing, not
                                        // even a total, and leaves every running total unchanged.
                                        if (restrictedJob)
                                        {
                                            blockedCount += 1;
                                        }
                                        else
                                        {
                                            // Subaccount line: number and name with the beginning
                                            // balance, marked as a formula field so later cells
                                            // can refer to it.
                                            paramValues[1] = currentSubAccount.ToString().Trim() + "  " + currentLgrsub[2];
                                            paramValues[2] = StringUtilities.MBString.Str_Fmt_Cur(ledgerSubAccountBeginningBalance);
                                            ReportUtilities.Rpt_Usg_Str(conn, "lgrsub*actnme,lgrsub*begbal", RptLns[3], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr, "lgrsub*begbal");
                                            // The beginning balance cell is the first previous
                                            // ending cell, so the first transaction's ending
                                            // formula and a subaccount with no transactions both
                                            // start from it.
                                            previousEndingGuid = ReportUtilities.GetLastReportGUID();
                                            bottomDetailFormula = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, sAcc, ref bottomDetailStartGuid);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailFormula, mDrillDownController, ref bottomDetailStartGuid, "lgrsub.recnum", "lgrsub*actnme", String.Empty, currentGLACT.ToString());
                                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);//Bottom detail row
                                            // The running balance starts from the beginning
                                            // balance, so the last transaction leaves it at
                                            // beginning plus activity.
                                            subaccountEndingAmount = ledgerSubAccountBeginningBalance;
                                            firstSubAccountLine = true;

                                            foreach (String currentLdgrLine in ledgerTransactions)
                                            {
                                                RptFlds = MBString.ConvertToStringArray(currentLdgrLine);
                                                restrictedJob = false;
                                                // Each transaction is checked again on its own
                                                // lgrrec; a blocked row is counted and left out of
                                                // the amounts and formulas.
                                                decimal cRec = MBString.Str_Num_Val(RptFlds[10]);
                                                if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(conn, cRec, true) == true)
                                                {
                                                    blockedCount += 1;
                                                }
                                                else
                                                {
                                                    // Slots 1 to 3 take record number, transaction
                                                    // number and date; slot 5 starts empty and is filled
                                                    // only by a source case that finds a payee.
                                                    paramValues[1] = RptFlds[6];
                                                    paramValues[2] = RptFlds[4];
                                                    paramValues[3] = RptFlds[5];
                                                    paramValues[5] = "";
                                                    // The source number picks how the payee column is
                                                    // found; sRecord2 names the record field for a
                                                    // second drill-down link and stays empty when none
                                                    // is found.
                                                    iSubLvl = (Int32)MBString.Str_Num_Val(RptFlds[9]);
                                                    sRecord2 = "";

                                                    switch (iSubLvl)
                                                    {
                                                        case 1:
                                                        case 3:
                                                        case 4:
                                                        case 14:
                                                        case 15:
                                                        case 20:
                                                        case 25:
                                                        case 26:
                                                        case 27:
                                                        case 28:
                                                        case 29:
                                                        case 34:
                                                            {
                                                                // Vendor by vndnum; when no vendor name is found,
                                                                // payee1 is printed instead and no second link is
                                                                // made.
                                                                paidToString = ZalriRix.DataAccess.MiddleMan.GetField(conn, "actpay", "vndnme", MBString.Str_Num_Val(RptFlds[11]).ToString(), "recnum");
                                                                if (paidToString.Length > 0)
                                                                {
                                                                    paramValues[5] = RptFlds[11].Trim() + " - " + paidToString;
                                                                    sRecord2 = "actpay.recnum";
                                                                }
                                                                else paramValues[5] = RptFlds[8];
                                                            }
                                                            break;
                                                        case 5:
                                                        case 6:
                                                        case 7:
                                                        case 8:
                                                        case 9:
                                                            {
                                                                // For these sources the job comes from acrinv by the
                                                                // ledger record and its name from actrec. The job is
                                                                // checked against job security only when both are
                                                                // found.
                                                                jobNumber = MiddleMan.GetField(conn, "acrinv", "jobnum", MBString.Str_Num_Val(RptFlds[10]).ToString(), "lgrrec");
                                                                if (jobNumber.Length > 0)
                                                                {
                                                                    jobName = MiddleMan.GetField(conn, "actrec", "jobnme", jobNumber, "recnum");
                                                                    if (jobName.Length > 0)
                                                                    {
                                                                        paramValues[5] = jobNumber + " - " + jobName;
                                                                        sRecord2 = "actrec.recnum";

                                                                        if (GlobalValues.UserSubjectToJobLevelSecurity)
                                                                        {
                                                                            if (!JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(jobNumber)))
                                                                            {
                                                                                restrictedJob = true;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            break;
                                                        case 11:
                                                        case 12:
                                                        case 13:
                                                            {
                                                                // For these sources vendor and job come from acpinv
                                                                // by the ledger record. The job is checked even when
                                                                // no vendor is found, and a blocked job drops the
                                                                // row.
                                                                string aCrd = MiddleMan.GetField(conn, "acpinv", "vndnum,jobnum", MBString.Str_Num_Val(RptFlds[10]).ToString(), "lgrrec");
                                                                vendorNumber = MBString.Str_Nxt_Stx(ref aCrd, "\t");
                                                                jobNumber = MBString.Str_Nxt_Stx(ref aCrd, "\t");
                                                                if (GlobalValues.UserSubjectToJobLevelSecurity)
                                                                {
                                                                    if (!JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(jobNumber)))
                                                                    {
                                                                        restrictedJob = true;
                                                                    }
                                                                }

                                                                if (vendorNumber.Length > 0)
                                                                {
                                                                    vendorName = MiddleMan.GetField(conn, "actpay", "vndnme", vendorNumber, "recnum");
                                                                    if (vendorName.Length > 0)
                                                                    {
                                                                        paramValues[5] = vendorNumber + " - " + vendorName;
                                                                        sRecord2 = "actpay.recnum";
                                                                    }
                                                                }
                                                            }
                                                            break;
                                                        case 16:
                                                        case 17:
                                                            // Sources 16 and 17 print payee1 directly, with no
                                                            // second link.
                                                            paramValues[5] = RptFlds[8];
                                                            break;
                                                        case 22:
                                                            // Client from srvinv by the ledger record, then its
                                                            // name from reccln; both must be found for the payee
                                                            // column to be filled.
                                                            clientNumber = MiddleMan.GetField(conn, "srvinv", "clnnum", MBString.Str_Num_Val(RptFlds[10]).ToString(), "lgrrec");
                                                            if (clientNumber.Length > 0)
                                                            {
                                                                clientName = MiddleMan.GetField(conn, "reccln", "clnnme", clientNumber, "recnum");
                                                                if (clientName.Length > 0)
                                                                {
                                                                    paramValues[5] = clientNumber + " - " + clientName;
                                                                    sRecord2 = "reccln.recnum";
                                                                }
                                                            }
                                                            break;
                                                    }

                                                    // A job block found by the source lookup drops the
                                                    // row after the payee text was built, and counts it.
                                                    if (restrictedJob)
                                                    {
                                                        blockedCount += 1;
                                                    }
                                                    else
                                                    {
                                                        string horizontalFormula = string.Empty;
                                                        // Statuses 1 and 2 add to the amounts and get an
                                                        // ending formula; status 3 prints "Void" with empty
                                                        // amounts. Other values leave the balance unchanged
                                                        // and build no formula.
                                                        transactionStatus = (Int32)MBString.Str_Num_Val(RptFlds[3]);
                                                        switch (transactionStatus)
                                                        {
                                                            case 1:
                                                            case 2:
                                                                paramValues[4] = RptFlds[7];
                                                                // With dbtcrd 1, debits raise the balance; otherwise
                                                                // credits do. For example, beginning 100 with debit
                                                                // 30 and credit 10 gives 120 with dbtcrd 1 and 80
                                                                // otherwise.
                                                                if (dbtcrd == 1)
                                                                {
                                                                    subaccountEndingAmount = subaccountEndingAmount + MBString.Str_Num_Val(RptFlds[1]) - MBString.Str_Num_Val(RptFlds[2]);
                                                                    // The ending cell's formula is the previous ending
                                                                    // cell plus this row's debit cell minus its credit
                                                                    // cell, the same sum as the amount above.
                                                                    horizontalFormula = "lgrsub*endamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + previousEndingGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "lgrsub*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgrsub*crdamt" + GlobalValues.CHR167;
                                                                    paramValues[6] = RptFlds[1];
                                                                    paramValues[7] = RptFlds[2];
                                                                }
                                                                else
                                                                {
                                                                    subaccountEndingAmount = subaccountEndingAmount - MBString.Str_Num_Val(RptFlds[1]) + MBString.Str_Num_Val(RptFlds[2]);
                                                                    horizontalFormula = "lgrsub*endamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + previousEndingGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgrsub*dbtamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "lgrsub*crdamt" + GlobalValues.CHR167;
                                                                    paramValues[6] = RptFlds[1];
                                                                    paramValues[7] = RptFlds[2];
                                                                }

                                                                // Debits and credits add to the subaccount totals
                                                                // for both debit/credit flags.
                                                                subaccountDebitAmount += MBString.Str_Num_Val(RptFlds[1]);
                                                                subaccountCreditAmount += MBString.Str_Num_Val(RptFlds[2]);
                                                                break;
                                                            case 3:
                                                                paramValues[4] = "Void";
                                                                paramValues[6] = "";
                                                                paramValues[7] = "";
                                                                break;
                                                        }

                                                        // The ending amount printed is always the running
                                                        // balance, even for a void row.
                                                        paramValues[8] = StringUtilities.MBString.Str_Fmt_Cur(subaccountEndingAmount);
                                                        ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn*paydsc,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[4], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", horizontalFormula);
                                                        // The formula of the last row that had one becomes
                                                        // the subaccount total's ending formula.
                                                        if (horizontalFormula.Length > 0)
                                                            lastEndingFormula = ReportUtilities.GetLastHorizontalFormula();

                                                        // firstSubAccountLine is set at each subaccount's
                                                        // opening line. While it is true, this row's debit and
                                                        // credit GUIDs are taken as the start of the Sum
                                                        // range; later rows only move the end of the range.
                                                        // Both branches make this row's ending cell the
                                                        // previous cell for the next formula.
                                                        if (firstSubAccountLine)
                                                        {
                                                            // The three GUIDs of the row just printed, in debit,
                                                            // credit, ending order.
                                                            String tempGuids = ReportUtilities.GetLastReportGUIDs(3);
                                                            firstDebitGuid = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                            lastDebitGuid = firstDebitGuid;
                                                            firstCreditGuid = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                            lastCreditGuid = firstCreditGuid;
                                                            previousEndingGuid = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                            firstSubAccountLine = false;
                                                        }
                                                        else
                                                        {
                                                            String tempGuids = ReportUtilities.GetLastReportGUIDs(3);
                                                            lastDebitGuid = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                            lastCreditGuid = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                            previousEndingGuid = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids, ",");
                                                        }

                                                        // Each printed transaction is tied to lgrtrn.recnum
                                                        // for drill-down.
                                                        bottomDetailFormula = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, sAcc, ref bottomDetailStartGuid);
                                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], bottomDetailFormula, mDrillDownController, ref bottomDetailStartGuid, "lgrtrn.recnum", "lgrtrn.recnum");

                                                        // When a payee record was found, two more calls pass
                                                        // the trailing true flag; the second ties the payee
                                                        // column to the field named in sRecord2.
                                                        if (sRecord2.Length > 0)
                                                        {
                                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], bottomDetailFormula, mDrillDownController, ref bottomDetailStartGuid, "lgrtrn.recnum", "lgrtrn.recnum", "", "", true);
                                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], bottomDetailFormula, mDrillDownController, ref bottomDetailStartGuid, sRecord2, "lgrtrn*paydsc", "", "", true);
                                                        }
                                                    }
                                                }
                                            }
                                            // The subaccount total is printed even when every
                                            // transaction row was blocked or none existed.
                                            ReportUtilities.Rpt_Wid_Orp(conn, "5,6", RptLns, GlobalValues.RptHdr, ref sAcc, ref iCw);
                                            paramValues[1] = "Subaccount Total:";
                                            paramValues[2] = StringUtilities.MBString.Str_Fmt_Cur(subaccountDebitAmount);
                                            paramValues[3] = StringUtilities.MBString.Str_Fmt_Cur(subaccountCreditAmount);
                                            paramValues[4] = StringUtilities.MBString.Str_Fmt_Cur(subaccountEndingAmount);
                                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);

                                            string horizontalFormulaSubTotal = string.Empty;
                                            //Total the Rows if available.  
                                            if (firstDebitGuid.Length > 0)
                                            {
                                                // The debit total formula sums the range of cells
                                                // from the first to the last printed debit cell; the
                                                // credit sum is built the same way.
                                                string debitSum = "Sum(" + GlobalValues.CHR167 + firstDebitGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastDebitGuid + GlobalValues.CHR167 + ")";
                                                horizontalFormulaSubTotal = "lgrsub*dbtamt" + GlobalValues.CHR164 + debitSum;
                                            }

                                            if (firstCreditGuid.Length > 0)
                                            {
                                                string creditSum = "Sum(" + GlobalValues.CHR167 + firstCreditGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastCreditGuid + GlobalValues.CHR167 + ")";
                                                horizontalFormulaSubTotal = horizontalFormulaSubTotal + GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + creditSum;
                                            }

                                            // With no transaction formula, the ending total refers
                                            // to the last ending cell, which is the beginning
                                            // balance cell when no transaction row printed.
                                            if (lastEndingFormula.Length > 0)
                                            {
                                                horizontalFormulaSubTotal = horizontalFormulaSubTotal + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + lastEndingFormula;
                                            }
                                            else
                                            {
                                                horizontalFormulaSubTotal = horizontalFormulaSubTotal + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + previousEndingGuid + GlobalValues.CHR167;
                                            }

                                            ReportUtilities.Rpt_Usg_Str(conn, "lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", horizontalFormulaSubTotal);

                                            // The subaccount total row's three GUIDs are added to
                                            // the account's term lists for its later account
                                            // total.
                                            String tempGuids2 = ReportUtilities.GetLastReportGUIDs(3);
                                            String subGuids1 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids2, ",");
                                            String subGuids2 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids2, ",");
                                            String subGuids3 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuids2, ",");
                                            subAccountDebits = subAccountDebits + "+" + GlobalValues.CHR167 + subGuids1 + GlobalValues.CHR167;
                                            subAccountCredits = subAccountCredits + "+" + GlobalValues.CHR167 + subGuids2 + GlobalValues.CHR167;
                                            subAccountEndings = subAccountEndings + "+" + GlobalValues.CHR167 + subGuids3 + GlobalValues.CHR167;

                                            // Subaccount figures go into both the account totals
                                            // and the grand totals. Only debit and credit are
                                            // cleared, because the ending balance is set again
                                            // from the next beginning balance.
                                            subDebitAmount += subaccountDebitAmount;
                                            subCreditAmount += subaccountCreditAmount;
                                            subEndingAmount += subaccountEndingAmount;
                                            totalDebitAmount += subaccountDebitAmount;
                                            totalCreditAmount += subaccountCreditAmount;
                                            totalEndingAmount += subaccountEndingAmount;
                                            subaccountDebitAmount = 0;
                                            subaccountCreditAmount = 0;
                                            // From now on, every account break and the end of the
                                            // report print an account total.
                                            accountHasSubaccounts = -1;
                                        }
                                    }
                                }
                            }

                            // A cancel skips the closing totals and Rpt_End_Rpt.
                            if (!printingStopped)
                            {
                                // The last account's total is printed here, since no account break
                                // follows it.
                                if (accountHasSubaccounts == -1)
                                {
                                    ReportUtilities.Rpt_Wid_Orp(conn, "5,6", RptLns, GlobalValues.RptHdr, ref sAcc, ref iCw);
                                    paramValues[1] = "Account Total:";
                                    paramValues[2] = StringUtilities.MBString.Str_Fmt_Cur(subDebitAmount);
                                    paramValues[3] = StringUtilities.MBString.Str_Fmt_Cur(subCreditAmount);
                                    paramValues[4] = StringUtilities.MBString.Str_Fmt_Cur(subEndingAmount);
                                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);

                                    string horizontalFormulaFinalCW = String.Empty;

                                    if (subAccountDebits.Length > 0)
                                        horizontalFormulaFinalCW = "lgrsub*dbtamt" + GlobalValues.CHR164 + subAccountDebits;

                                    if (subAccountCredits.Length > 0)
                                    {
                                        horizontalFormulaFinalCW = horizontalFormulaFinalCW + GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + subAccountCredits;
                                    }

                                    if (subAccountEndings.Length > 0)
                                    {
                                        horizontalFormulaFinalCW = horizontalFormulaFinalCW + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + subAccountEndings;
                                    }

                                    ReportUtilities.Rpt_Usg_Str(conn, "lgrsub*ttlnme,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[6], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", horizontalFormulaFinalCW);

                                    // The final account total's GUIDs complete the grand total
                                    // terms.
                                    String tempGuid3 = ReportUtilities.GetLastReportGUIDs(3);
                                    String subGuid1 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuid3, ",");
                                    String subGuid2 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuid3, ",");
                                    String subGuid3 = StringUtilities.MBString.Str_Nxt_Stx(ref tempGuid3, ",");
                                    accountDebits = accountDebits + "+" + GlobalValues.CHR167 + subGuid1 + GlobalValues.CHR167;
                                    accountCredits = accountCredits + "+" + GlobalValues.CHR167 + subGuid2 + GlobalValues.CHR167;
                                    accountEndings = accountEndings + "+" + GlobalValues.CHR167 + subGuid3 + GlobalValues.CHR167;
                                }

                                // Grand total amounts go in slots 1 to 3 for the grand total row
                                // from RptLns[8].
                                paramValues[1] = StringUtilities.MBString.Str_Fmt_Cur(totalDebitAmount);
                                paramValues[2] = StringUtilities.MBString.Str_Fmt_Cur(totalCreditAmount);
                                paramValues[3] = StringUtilities.MBString.Str_Fmt_Cur(totalEndingAmount);
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Wid_Orp(conn, "7,8", RptLns, GlobalValues.RptHdr, ref sAcc, ref iCw);
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);
                                string csac = String.Empty;

                                // The grand total formula adds up the cells of every account total
                                // row.
                                if (accountDebits.Length > 0)
                                    csac = "lgrsub*dbtamt" + GlobalValues.CHR164 + accountDebits;

                                if (accountCredits.Length > 0)
                                {
                                    csac = csac + GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + accountCredits;
                                }

                                if (accountEndings.Length > 0)
                                {
                                    csac = csac + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + accountEndings;
                                }

                                ReportUtilities.Rpt_Usg_Str(conn, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[8], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr, "lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", csac);

                                // The blocked count covers whole subaccounts and single
                                // transactions; the wording changes for more than one record.
                                if (blockedCount > 0)
                                {
                                    string msg = string.Empty;
                                    if (blockedCount > 1)
                                    {
                                        msg = " ledger records were ";
                                    }
                                    else
                                    {
                                        msg = " ledger record was ";
                                    }
                                    paramValues[1] = "* " + blockedCount.ToString() + msg + "blocked due to job security access.";
                                    ReportUtilities.Rpt_Usg_Str(conn, "jobscr*blkmsg", RptLns[9], paramValues, ref sAcc, ref iCw, ref GlobalValues.RptHdr);
                                }

                                // Finishes the report output, using the accumulated sAcc.
                                ReportUtilities.Rpt_End_Rpt(conn, ref sAcc);
                            }
                        }
                    }
                    // This restore runs on normal completion and when printing was stopped. When
                    // an exception leaves the block, the finally below restores the same values.
                    ReportObjects.DataField1[2] = sFil1;
                    // Repeated in the finally block; both write the same saved values.
                    ReportObjects.DataField2[2] = sFil2;
                    ZalriRix.ReportManager.GlobalValues.RepSel = originalRepSel;
                }
            }
            catch (CustomErrorException ex)
            {
                // Report and no-records errors are logged and passed on as they are; every other
                // exception is logged and wrapped with the report's name.
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException exz)
            {
                Log.Exception(exz, "", "");
                throw exz;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt02040053. " + ex.Message);
            }
            finally
            {
                // Runs on every exit. The criteria fields are restored only if they were saved;
                // RepSel is always put back to its value at entry.
                if (criteriaFieldsSaved)
                {
                    ReportObjects.DataField1[2] = sFil1;
                    ReportObjects.DataField2[2] = sFil2;
                }
                ZalriRix.ReportManager.GlobalValues.RepSel = originalRepSel;
            }
        }
    }//End of partial class
}//End of namespace
