/*
 * Compares stored ledger account, subaccount, job, client, vendor and equipment balances with
 * totals rebuilt from posted ledger lines and open invoices. Each difference is either listed in a
 * text report file or written back in place of the stored figure. The work runs in a fixed order:
 * out-of-range fiscal years, then a grouped walk of ledger lines by account and subaccount, then
 * passes over subaccounts and accounts with no counted activity, subaccount totals, debit and
 * credit totals, and finally jobs, clients, vendors and equipment against invoices and control
 * accounts. The key lists and the retained-earnings carry-forward filled during the grouped walk
 * decide what the later passes skip or expect, so the passes cannot be reordered. Progress goes to
 * two labels the caller owns, and LedgerProps.StopAudit is checked between stages so a run can be
 * abandoned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.FileUtilities ;
using ZalriRix.StringUtilities ;
using System.Linq;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;


namespace ZalriRix.BusinessLogic
{
    public static partial class Ledger
    {
        /// <summary>
        /// Audits every ledger, subsidiary, job, client, vendor and equipment balance against what
        /// the posted transactions and open invoices add up to. With isDoingRepair false, each
        /// mismatch goes into a text report, and the return value is the number of problems found.
        /// With isDoingRepair true, each mismatch is written back to the stored balance instead,
        /// the report file is deleted, and 0 is returned. A stop request, a missing fiscal year
        /// definition or any exception sends control to ledgerExit, which clears the labels,
        /// deletes the report and returns 0, or throws a database error again. A caller therefore
        /// cannot tell a stopped run from a clean one by the return value alone.
        /// </summary>
        public static int Lgr_Aud_Bks( Transaction transaction , ref Control Label1, ref Control Label2, bool isDoingRepair, out string errorLog)
        {
            // TTLERR counts every report line that stands for a problem. A count of zero at the
            // end is what decides whether the report file is kept.
            int TTLERR = 0;
            // TT holds the column list for whichever query or lookup comes next, and it is
            // reassigned before each use. The order of names in it is the order in which the
            // parsing code below reads fields. Changing one without the other shifts every value
            // read after the change.
            string TT = string.Empty;
            // TTL3AR and TTL3CR are the account keys of the grouped ledger walk, TTL2AR and TTL2CR
            // are the subaccount keys, and TTL1AR and TTL1CR are the ledger-wide debit and credit
            // totals. Later sections reuse three of them. The subaccount-totals pass keys its
            // groups on TTL3AR and TTL3CR, and the equipment pass stores the depreciation
            // beginning balance and the loan pair in TTL3AR, TTL3CR and TTL2CR.
            decimal TTL3AR = 0;
            decimal TTL3CR = 0;
            decimal TTL2AR = 0;
            decimal TTL2CR = 0;
            decimal TTL1AR = 0;
            decimal TTL1CR = 0;
            // TR1 is the sign multiplier, 1 or -1, in the ledger passes, but the receivable
            // invoice pass reuses it as the job number of the current group. TR2 holds a stored
            // beginning balance in the ledger passes and, later, a group key or an invoice sum,
            // depending on the section.
            decimal TR1 = 0;
            decimal TR2 = 0;
            // TRJBAL, TRCDAR and TRCDCR are scratch values whose meaning changes from section to
            // section. They hold the debits and credits posted after period 0 for subsidiary
            // records, then record numbers, beginning and ending balances, and summed totals in
            // the later passes. Each section assigns them before reading them, so nothing carries
            // from one section to the next through these three.
            decimal TRJBAL = 0;
            decimal TRCDAR = 0;
            decimal TRCDCR = 0;
            // Besides the carry-forward, LGDR is reused in the subaccount-totals pass to sum the
            // subaccount starting balances of one account, and it is reset to 0 for each account
            // there. The carry-forward value must therefore be consumed by the ledger no-activity
            // pass before that reuse begins, and the order of the two passes has to be kept.
            decimal LGDR = 0;
            // balace holds the balance the audit recalculated from transactions. It is always
            // compared against a stored value and, when repairing, written in its place.
            decimal balace = 0;
            // HOLD receives the tab-separated text that MiddleMan.GetField returns. Each
            // Str_Nxt_Str call with ref HOLD yields the next field in the order of the requested
            // column list, so the reads that follow each lookup must stay in that column order. In
            // the no-activity passes HOLD is reused as the tab-wrapped search key.
            string HOLD = string.Empty;
            // LGDR starts the retained-earnings carry-forward here. During the first pass it
            // collects the prior-period net of the accounts with type 11 and above, and of the
            // LgrDed[9] account itself. The no-activity pass later adds it to the starting balance
            // of the LgrDed[9] account.
            decimal LCKEY = 0;
            // LK is the subaccount record number read back from lgrsub. A value of 0 is treated
            // below as a missing subaccount. Otherwise LK, not the ledger line's subaccount key,
            // is what the repair writes use to select the lgrsub row.
            decimal LK = 0;
            // CTR1 is the controlling account's dbtcrd value. The switch statements turn 1 into a
            // debit sign and 2 into a credit sign, and only those two values add an account into
            // the trial-balance sums.
            int CTR1 = 0;
            // TSTPCT is set to 0 at the start of each subaccount group and becomes -1 once any
            // status 1 or 2 line in that group is summed.
            int TSTPCT = 0;
            // tstfil is the TSTA row chosen for the current line: 0 for period-0 lines, otherwise
            // the row whose fiscal year matches the line's post year.
            int tstfil = 0;
            // accountType is the acttyp of the controlling account. Values below 11 follow the
            // carry-forward rules, and values of 11 and above follow the per-period rules. In the
            // subaccount no-activity pass it is kept from row to row and refreshed only when the
            // controlling account changes.
            int accountType = 0;
            // Set to -1 once the LgrDed[9] account has been seen with activity. The no-activity
            // pass then skips re-spreading its period balances.
            int retainedEarningsFlag = 0;
            // currentBalance is the stored ending balance of the record being checked, and
            // startBalance is its stored starting balance (strbal). runningBalance accumulates
            // period by period, so each period's audit value builds on the one before it.
            decimal currentBalance = 0;
            decimal startBalance = 0;
            decimal runningBalance = 0;
            // controlAccount is the ctract of the current lgrsub row in the subaccount no-activity
            // pass, and previousControlAccount is the ctract of the row before it. Both start at
            // 0, so the first row looks up its account type unless its ctract parses as 0.
            decimal controlAccount = 0;
            decimal previousControlAccount = 0;
            // The four trial-balance sums pick up stored beginning and ending balances from both
            // the active-account pass and the no-activity pass. Every ledger account with a dbtcrd
            // of 1 or 2 therefore contributes exactly once.
            decimal trialBeginDebits = 0;
            decimal trialEndDebits = 0;
            decimal trialBeginCredits = 0;
            decimal trialEndCredits = 0;
            // DEPBEG, DEPEND, LONBEG and LONEND total the equipment depreciation and loan
            // beginning and ending balances across the eqpmnt rows. They are summed only once, in
            // the equipment totals pass, so nothing resets them before that pass.
            decimal DEPBEG = 0;
            decimal DEPEND = 0;
            decimal LONBEG = 0;
            decimal LONEND = 0;
            // RECORD collects job numbers seen under LgrDed[1], CLK client numbers under
            // LgrDed[2], EQK equipment numbers under LgrDed[4], EDK those under LgrDed[5], VND
            // vendor numbers under LgrDed[6] and EQL those under LgrDed[7]. Each list later tells
            // its own no-activity pass which records to skip.
            string RECORD = string.Empty;
            string CLK = string.Empty;
            string EQK = string.Empty;
            string EDK = string.Empty;
            string VND = string.Empty;
            string EQL = string.Empty;
            // SUBLIST, ACTLIST, RECORD, CLK, EQK, EDK, VND, JOBINV, CLNINV and VNDINV are
            // tab-separated key lists built during the activity passes. The later "no activity"
            // passes wrap each list in tabs and search it for "\tkey\t", so each key must be
            // appended trimmed and followed by a tab. Otherwise a key such as 12 would falsely
            // match inside 112.
            string SUBLIST = string.Empty;
            string ACTLIST = string.Empty;
            string JOBINV = string.Empty;
            string CLNINV = string.Empty;
            string VNDINV = string.Empty;
            // EQPMT is scratch text that holds EQK, EDK or EQL wrapped in tabs during the
            // equipment pass. It is rebuilt for each of the three checks on each equipment row.
            string EQPMT = string.Empty;
            // Declared outside the try block so that ledgerExit can still delete the report after
            // a jump from inside it.
            string ledgerFileOutRefactored = string.Empty;
            errorLog = string.Empty; 

            // Every report line in the method goes through this one writer. It is disposed either
            // just before the final return or in ledgerExit.
            ZalriRix.FileUtilities.GenWriter genWriter = null;
            // databaseError keeps a caught database exception across the jump to ledgerExit, where
            // it is thrown again after the cleanup. Any other exception leaves it null, and that
            // path ends in a return of 0.
            NorveTor.SQL.Exceptions.SQLException databaseError = null;

            // Every stage runs inside this block, so an exception anywhere, including in the
            // repair writes, lands in the catch below and then in ledgerExit.
            try
            {

                // The audit runs on the UI thread. The wait cursor and the repeated
                // Application.DoEvents calls are what keep the form responsive and let a stop
                // request set LedgerProps.StopAudit between steps.
                Cursor.Current = Cursors.WaitCursor;

                //.Create the file using an incremented filename
                ledgerFileOutRefactored = MBFile.IncrementFileName(PathHelper.CompanyDataFolderUNC, "AuditReport.txt", true);
                // The writer is opened before any data is read, so even a run stopped at the first
                // stage has a file for ledgerExit to remove.
                genWriter = new GenWriter(ledgerFileOutRefactored);

                // errorLog is returned as the report path before any work is done. If the run ends
                // with no errors, or through ledgerExit, that file is deleted afterwards and the
                // path no longer points to anything.
                errorLog = ledgerFileOutRefactored;


                // Label1 names the current stage and Label2 the record in progress. Both are
                // controls the caller owns, passed by ref, and both are cleared on the early-exit
                // path.
                Label1.Text = "Reading ledger transactions...";
                Application.DoEvents();

                // FiscalYears is assumed to be ascending. The first and last entries are used as
                // the lower and upper bounds of the defined range, and an empty list stops the
                // audit before anything is read.
                List<int> FiscalYears = PeriodHelper.GetAvailableFiscalYears(transaction, false);

                // An empty list would leave no bounds for the first query and no rows in TSTA
                // beyond row 0, so the audit cannot continue.
                if (FiscalYears.Count == 0)
                {
                    // The error goes onto the transaction rather than into the report file. A
                    // caller must read the transaction's errors to learn why this run ended.
                    transaction.AddError("489810C8-B9A5-4092-9C4E-842F9338D90C", "Unable to audit books: The company's accounting period definitions are missing or invalid.");
                    goto ledgerExit;
                }


                // First check: find transactions with a post year outside the defined fiscal
                // years. These are reported only and are never repaired.
                TT = "recnum,postyr,actprd";
                // The lower bound is the first entry of FiscalYears and the upper bound is the
                // last. Rows come back ordered by record number, which is the order in which they
                // are listed in the report.
                string SQL = "Select " + TT + " from lgrtrn where status < 3 and postyr < " + FiscalYears[0].ToString() 
                    + " or postyr > " + FiscalYears[FiscalYears.Count - 1].ToString() + " order by lgrtrn.recnum";
                string[] LGRTRN_RECORD = new string[4];
                // ReadData runs the query within the caller's transaction. GetFieldData gives one
                // string per row, and ConvertToStringArray splits each row below.
                RowData _lgrtrn  = MiddleMan.ReadData(transaction, SQL );
                List<string> _lgrtrnRows = _lgrtrn.GetFieldData();

                // With no rows, both the heading and the blank separator are skipped, and the
                // report starts directly with the ledger account checks.
                if (_lgrtrnRows.Count > 0)
                {
                    // logIt remembers whether the heading has been written, so the heading appears
                    // at most once however many records are listed.
                    bool logIt = false;
                    foreach (string DATAREC in _lgrtrnRows)
                    {
                        // ConvertToStringArray yields a 1-based array. Index 1 is recnum, 2 is
                        // postyr and 3 is actprd, which is why the array is sized one larger than
                        // the field count.
                        LGRTRN_RECORD = MBString.ConvertToStringArray(DATAREC);

                        // Year and period are cast to int for the comparisons below. Example: with
                        // F as the first defined fiscal year, a row in year F - 1 with period 0 is
                        // passed over, while a row in the same year with period 4 is counted and
                        // listed.
                        int recPostYear = (int)MBString.Str_Num_Val(LGRTRN_RECORD[2]);
                        int recPeriod = (int)MBString.Str_Num_Val(LGRTRN_RECORD[3]);                        

                        // A transaction in the year just before the first defined fiscal year with
                        // period 0 is not reported. Any other out-of-range year, or a period other
                        // than 0 in that prior year, is counted as an error.
                        if (recPostYear != (FiscalYears[0] - 1) || recPeriod != 0)
                        {

                            // The heading is written only once, ahead of the first offending
                            // record. For example, with years 2022 and 2023 defined it reads
                            // "fiscal years 2022 to 2023".
                            if (!logIt)
                            {

                                string fySummary = string.Empty;

                                // With a single defined year the heading names that year alone
                                // instead of a range from a year to itself.
                                if (FiscalYears.Count == 1)
                                {
                                    fySummary = "Period definitions include only fiscal year " + FiscalYears[0].ToString() + ".";
                                }
                                else
                                {
                                    fySummary = "Period definitions include fiscal years " + FiscalYears[0].ToString() + " to " + FiscalYears[FiscalYears.Count - 1].ToString() + ".";
                                }


                                genWriter.WriteLine("Transactions exist that are posted to fiscal years which are not included in the company's");
                                genWriter.WriteLine("accounting period definitions: " + fySummary);

                                logIt = true;
                            }

                            // Each listed record counts as one problem, and the blank separator
                            // written after this loop depends on this count being above 0.
                            TTLERR = TTLERR + 1;
                            // PadLeft(10) right-aligns record numbers in a ten-character column so
                            // that the listed lines line up.
                            genWriter.WriteLine("     Ledger Record# " + LGRTRN_RECORD[1].PadLeft(10) + " is posted to fiscal year " + LGRTRN_RECORD[2]);

                        }
                    }
                    // A blank line separates this section from the account mismatches only when
                    // something was listed above.
                    if (TTLERR > 0)
                    {
                        genWriter.WriteLine("");
                    }

                }

                // Field positions in LGTNLN_RECORD are 1 lgract, 2 subact, 3 dbtamt, 4 crdamt, 5
                // status, 6 actprd, 7 postyr, 8 recnum, 9 linnum, 10 srcnum, 11 dscrpt and 12
                // trndte. The rows are ordered by account and then subaccount, and the nested
                // loops below depend on that order to detect group breaks.
                TT = "lgtnln.lgract,lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status," + "lgrtrn.actprd,lgrtrn.postyr,lgtnln.recnum,lgtnln.linnum,lgrtrn.srcnum,lgtnln.dscrpt,lgrtrn.trndte";
                // Only lines whose recnum is above 0 are read. Each row is split into
                // LGTNLN_RECORD only when the loops reach it.
                SQL = "Select " + TT + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.recnum > 0 order by lgtnln.lgract,lgtnln.subact";
                // Thirteen slots hold the twelve fields, and slot 0 stays unused because the split
                // rows are 1-based.
                string[] LGTNLN_RECORD = new string[13];
                RowData _lgtnln = MiddleMan.ReadData( transaction , SQL);
                List<string> _lgtnlnRows = _lgtnln.GetFieldData();

                // Only the label text differs between the two modes. The same pass both checks and
                // repairs, and for each mismatch it decides whether to write the audit value or a
                // report line.
                if (isDoingRepair)
                {
                    Label1.Text = "Recalculating account balances...";
                    Application.DoEvents();
                }
                else
                {
                    Label1.Text = "Auditing ledger accounts with activity...";
                    Application.DoEvents();
                }

                // Adjustment lines dated after this cutoff are the only ones checked in the
                // payroll adjustment test below.
                DateTime PR2024RECOVER = new DateTime(2024, 10, 01);

                // TSTA maps a row index to a fiscal year. Row 0 is reserved for lines with period
                // 0, which hold the opening amounts, and rows 1 to n hold FiscalYears[0] to
                // FiscalYears[n-1] in order. With fiscal years 2022 and 2023, TSTA is {0, 2022,
                // 2023}.
                int[] TSTA = new int[FiscalYears.Count + 1];
                for (int i = 0; i < FiscalYears.Count; i++)
                {
                    TSTA[i + 1] = FiscalYears[i];
                }
                // Each array is indexed [year row, period]. Periods 1 to 12 hold the posted
                // amounts for that period. Cell [0,0] holds the amounts from period-0 lines, and
                // cell [0,13] holds the grand total of every counted line. tlr1 and tlr2 sum
                // credits and debits for a whole ledger account, while glr1 and glr2 do the same
                // for one subaccount within it.
                decimal[,] tlr1 = new decimal[TSTA.Length, 14];
                decimal[,] tlr2 = new decimal[TSTA.Length, 14];
                decimal[,] glr1 = new decimal[TSTA.Length, 14];
                decimal[,] glr2 = new decimal[TSTA.Length, 14];
                // Keyed by ledger record number, with the oversized adjustment amount as the
                // value. A second qualifying line on the same record replaces the stored amount,
                // so each record is listed only once.
                Dictionary<decimal, decimal> tlpr2xx = new Dictionary<decimal, decimal>();


                // ititit1 is the row cursor shared by all three nested loops, and only the
                // innermost loop advances it. Later grouped passes reset it to 0 and reuse it for
                // their own rows.
                int ititit1 = 0; // counter 
                if (_lgtnlnRows.Count > 0)
                {
                    // Outer loop: one pass per ledger account. The account totals in tlr1 and tlr2
                    // are cleared at each account break.
                    while (ititit1 < _lgtnlnRows.Count())
                    {

                        // This parses the row at the cursor again. On later iterations it is the
                        // same row already split when the previous group ended, so the values
                        // match.
                        LGTNLN_RECORD = MBString.ConvertToStringArray(_lgtnlnRows[ititit1]);

                        // Clearing here keeps the same arrays. Without it, one account's totals
                        // would run on into the next account's checks.
                        if (tlr1 != null)
                            Array.Clear(tlr1, 0, tlr1.Length);
                        if (tlr2 != null)
                            Array.Clear(tlr2, 0, tlr2.Length);    

                        // TTL3AR is the account being summed and TTL3CR is the account of the row
                        // currently loaded. A change in TTL3CR ends the account group. At the end
                        // of the data both TTL3CR and TTL2CR are set to -1, which no real key
                        // matches, so every loop exits.
                        TTL3AR = MBString.Str_Num_Val(LGTNLN_RECORD[1]);
                        TTL3CR = TTL3AR;
                        // DoEvents lets the form repaint and handle a stop click before StopAudit
                        // is read on the next line.
                        Application.DoEvents();
                        // A stop at an account break jumps straight to ledgerExit. Repairs already
                        // written for earlier accounts are not undone by this method, and the
                        // report is discarded.
                        if (LedgerProps.StopAudit)
                        {
                            goto ledgerExit;
                        }

                        // Middle loop: one pass per subaccount within the account. TSTPCT records
                        // whether any line in the group was counted, and it decides whether a
                        // missing job, client, vendor or equipment record is reported.
                        while (ititit1 < _lgtnlnRows.Count() && TTL3CR == TTL3AR)
                        {
                            // TTL2AR and TTL2CR start equal, so the inner loop runs at least once
                            // for the loaded row.
                            TTL2AR = MBString.Str_Num_Val(LGTNLN_RECORD[2]);
                            TTL2CR = TTL2AR;
                            // TSTPCT is reset for each subaccount group, so a missing-record
                            // report for one job or vendor depends only on that group's own lines.
                            TSTPCT = 0;

                            // glr1 and glr2 are cleared for each subaccount, while tlr1 and tlr2
                            // keep summing across all subaccounts of the account.
                            if (glr1 != null)
                                Array.Clear(glr1, 0, glr1.Length);
                            if (glr2 != null)
                                Array.Clear(glr2, 0, glr2.Length);

                            // Label2 shows the account, not the subaccount, so its text changes
                            // only at account breaks even though it is set for each subaccount
                            // group.
                            Label2.Text = "                Account# " + TTL3AR;
                            Application.DoEvents();
                            if (LedgerProps.StopAudit)
                            {
                                goto ledgerExit;
                            }

                            // Inner loop: each ledger line of one account and subaccount pair.
                            while (ititit1 < _lgtnlnRows.Count && TTL3CR == TTL3AR && TTL2CR == TTL2AR)
                            {
                                // lineStatus is read as a number here and may be forced to 3
                                // further down when the line's fiscal year is not among the
                                // defined years.
                                int lineStatus = (int)MBString.Str_Num_Val(LGTNLN_RECORD[5]);
                                int linePeriod = (int)MBString.Str_Num_Val(LGTNLN_RECORD[6]);

                                // Lines with an unreadable transaction date skip the payroll
                                // adjustment test but are still summed below.
                                if (DateUtilities.MBDate.MbIsDate(LGTNLN_RECORD[12]))
                                {
                                    // The debit, credit and source number are parsed here only for
                                    // the adjustment test. The totals further down parse the same
                                    // fields again.
                                    DateTime transactionDate = DateUtilities.MBDate.GetDateTime(LGTNLN_RECORD[12]);
                                    decimal lineDebit = MBString.Str_Num_Val(LGTNLN_RECORD[3]);
                                    decimal lineCredit = MBString.Str_Num_Val(LGTNLN_RECORD[4]);
                                    int sourceNumber = (int)MBString.Str_Num_Val(LGTNLN_RECORD[10]);

                                    // Only lines that pass every one of these tests are compared
                                    // against line 1 of the same record: status below 3, source
                                    // 16, a date after the cutoff, description exactly
                                    // "Adjustment", and debit plus credit above 1.00.
                                    if (lineStatus < 3 && sourceNumber == 16 && transactionDate > PR2024RECOVER
                                        && LGTNLN_RECORD[11] == "Adjustment" && lineDebit + lineCredit > 1.0M)
                                    {
                                        Dictionary<string, string> criteria = new Dictionary<string, string>();
                                        criteria.Add("recnum", LGTNLN_RECORD[8]);
                                        criteria.Add("linnum", "1");

                                        // Line 1 of the record holds the amount the adjustment
                                        // line is measured against. The two tab-separated values
                                        // come back in the order debit, credit.
                                        string tlValues = MiddleMan.GetField(transaction, "lgtnln", "dbtamt,crdamt", criteria);
                                        // The debit is taken first and the credit second, in the
                                        // order the column list names them.
                                        decimal originalDbtAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref tlValues, "\t"));
                                        decimal originalCrdAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref tlValues, "\t"));

                                        //.if the posted amount is more than the original transaction's records, list the record.
                                        if (lineDebit + lineCredit > originalDbtAmount + originalCrdAmount)
                                        {
                                            tlpr2xx[MBString.Str_Num_Val(LGTNLN_RECORD[8])] = lineDebit + lineCredit;
                                        }
                                    }
                                }


                                // A line with a period above 0 is placed in the TSTA row whose
                                // fiscal year matches field 7. A line with period 0 goes to row 0.
                                if (linePeriod > 0)
                                {
                                    // subOffsetPeriod holds field 7, the line's post year, which
                                    // is matched against the fiscal years in TSTA.
                                    int subOffsetPeriod = (int)MBString.Str_Num_Val(LGTNLN_RECORD[7]);
                                    bool matched = false;

                                    // The search starts at row 1 because row 0 is reserved for
                                    // period 0. Example: with TSTA {0, A, B}, a line posted to
                                    // year B gets tstfil 2.
                                    for (int iterOffsetX = 1; iterOffsetX < TSTA.Length; iterOffsetX++)
                                    {
                                        if (TSTA[iterOffsetX] == subOffsetPeriod)
                                        {
                                            tstfil = iterOffsetX;
                                            matched = true;
                                            break;
                                        }
                                    }

                                    // When the fiscal year is not in TSTA, forcing the status to 3
                                    // keeps the line out of every total, so no array row is
                                    // indexed with an unknown year.
                                    if (!matched)
                                    {
                                        //.if the fiscal year isn't in the valid list, the line is not counted.
                                        lineStatus = 3;
                                    }

                                }
                                else
                                {
                                    // Lines with period 0 land in row 0 whatever their post year,
                                    // so their fiscal year is not checked against TSTA.
                                    tstfil = 0;
                                }

                                // Only status 1 and 2 lines are added to the totals. Each amount
                                // goes both into its own period cell and into the [0,13] grand
                                // total. TTL1AR and TTL1CR carry the debit and credit totals over
                                // the whole ledger, and these must be equal at the end.
                                if (lineStatus == 1 || lineStatus == 2)
                                {
                                    // Marks the group as having at least one counted line, which
                                    // allows a missing job, client, vendor or equipment record to
                                    // be reported.
                                    TSTPCT = -1;

                                    // In all four arrays, the ones ending in 2 take debits from
                                    // field 3 and the ones ending in 1 take credits from field 4.
                                    // Every balance formula below depends on that pairing.
                                    glr2[tstfil, linePeriod] += MBString.Str_Num_Val(LGTNLN_RECORD[3]);
                                    glr1[tstfil, linePeriod] += MBString.Str_Num_Val(LGTNLN_RECORD[4]);
                                    tlr2[tstfil, linePeriod] += MBString.Str_Num_Val(LGTNLN_RECORD[3]);
                                    tlr1[tstfil, linePeriod] += MBString.Str_Num_Val(LGTNLN_RECORD[4]);

                                    // The grand total cell sums every counted line, period 0
                                    // included, so [0,13] minus [0,0] is the net posted after the
                                    // opening amounts.
                                    glr2[0, 13] += MBString.Str_Num_Val(LGTNLN_RECORD[3]);
                                    glr1[0, 13] += MBString.Str_Num_Val(LGTNLN_RECORD[4]);
                                    tlr2[0, 13] += MBString.Str_Num_Val(LGTNLN_RECORD[3]);
                                    tlr1[0, 13] += MBString.Str_Num_Val(LGTNLN_RECORD[4]);

                                    // These two totals span every account and are compared only
                                    // once, after all passes over ledger accounts and subaccount
                                    // totals are done.
                                    TTL1AR += MBString.Str_Num_Val(LGTNLN_RECORD[3]);
                                    TTL1CR += MBString.Str_Num_Val(LGTNLN_RECORD[4]);
                                }
                                // A line with no ledger account but some amount, and a status
                                // below 3, is reported. It is still summed under account 0 like
                                // any other line.
                                if (TTL3AR == 0 && lineStatus < 3)
                                {
                                    // The test is on the raw field text, so an amount field
                                    // holding 0 still counts as present.
                                    if (!string.IsNullOrEmpty(LGTNLN_RECORD[3]) || !string.IsNullOrEmpty(LGTNLN_RECORD[4]))
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Missing Ledger Account on Record# " + LGTNLN_RECORD[8].PadLeft(10) + ", Line# " + LGTNLN_RECORD[9].PadLeft(4));
                                    }
                                }
                                // The cursor moves on before the next row is parsed, so the group
                                // keys are compared using the row after the one just summed.
                                ititit1 += 1;
                                // After the last row the sentinels end all three loops. Otherwise
                                // the next row is loaded so its keys can be compared with the
                                // current group.
                                if (ititit1 == _lgtnlnRows.Count)
                                {
                                    // Setting both keys to -1 ends the inner and middle loops, and
                                    // the outer loop then ends on its cursor check.
                                    TTL3CR = -1;
                                    TTL2CR = -1;
                                }
                                else
                                {
                                    // Loading the next row here means the following group starts
                                    // with LGTNLN_RECORD already filled.
                                    LGTNLN_RECORD = MBString.ConvertToStringArray(_lgtnlnRows[ititit1]);
                                    TTL3CR = MBString.Str_Num_Val(LGTNLN_RECORD[1]);
                                    TTL2CR = MBString.Str_Num_Val(LGTNLN_RECORD[2]);
                                }
                            }

                            // Subaccount 0 means the line was posted straight to the account, so
                            // no subsidiary check is made. TRJBAL and TRCDAR hold the debits and
                            // credits posted after the opening amounts: the grand total minus the
                            // period-0 amounts. For example, total debits of 500 with 100 of them
                            // in period 0 gives 400.
                            if (TTL2AR > 0)
                            {

                                TRJBAL = 0;
                                TRCDAR = 0;
                                // glr2 holds debits and glr1 holds credits. Only this subaccount's
                                // lines are in them, because they were cleared when the group
                                // began.
                                TRJBAL = glr2[0, 13] - glr2[0, 0];
                                TRCDAR = glr1[0, 13] - glr1[0, 0];

                                // The LgrDed entries pick out which ledger accounts control jobs,
                                // clients, equipment capital, depreciation, vendors and loans.
                                // Their subaccount numbers are record numbers in those tables
                                // rather than lgrsub rows.
                                if (TTL3AR == LedgerProps.LgrDed[1])
                                {
                                    //.JOB
                                    // Get Current Values

                                    HOLD = MiddleMan.GetField(transaction, "actrec", "recnum,begbal,endbal", TTL2AR.ToString(), "recnum");
                                    // A job missing from actrec is reported only when the group
                                    // had a counted line. A group made up only of excluded lines
                                    // stays silent.
                                    if (string.IsNullOrEmpty(HOLD) && TSTPCT == -1)
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Job#    " + TTL2AR.ToString().PadLeft(10) + " not found, but exists on ledger transactions.");
                                    }
                                    else
                                    {
                                        // When HOLD is empty and the group had no counted lines,
                                        // nothing is reported and no balance is compared.
                                        if (!string.IsNullOrEmpty(HOLD))
                                        {
                                            // The fields arrive as recnum, begbal and endbal.
                                            // TRCDCR keeps the job's record number for the update
                                            // and the report line.
                                            TRCDCR = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));

                                            // For the job, client and equipment capital groups,
                                            // the ending balance is the beginning balance plus
                                            // debits minus credits. A beginning balance of 1,000
                                            // with 400 debited and 150 credited gives 1,250.
                                            balace = TR2 + TRJBAL - TRCDAR;
                                            // This is an exact decimal comparison with no rounding
                                            // tolerance, unlike the total checks near the end of
                                            // the method.
                                            if (balace != currentBalance)
                                            {
                                                if (isDoingRepair)
                                                {
                                                    // A repair writes the recalculated ending balance
                                                    // into actrec.endbal of the row whose recnum is
                                                    // TRCDCR. The stored beginning balance is taken as
                                                    // correct and is not rewritten here.
                                                    MiddleMan.IsUpdatedField(transaction, "actrec", "endbal", balace.ToString(), TRCDCR.ToString(), "recnum", false);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    // Report lines show the stored value first and the
                                                    // audit value second, each right-aligned in 17
                                                    // characters with thousands separators.
                                                    genWriter.WriteLine("Job#    " + TRCDCR.ToString().PadLeft(10) + "               Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                    }
                                    // The subaccount number is recorded even when the job record
                                    // is missing. The no-activity pass then skips this job.
                                    RECORD += TTL2AR.ToString().Trim() + "\t";
                                    Application.DoEvents();
                                }
                                else if (TTL3AR == LedgerProps.LgrDed[2])
                                {
                                    //.CLIENT
                                    // Get Current Values

                                    HOLD = MiddleMan.GetField(transaction, "reccln", "recnum,begbal,endbal", TTL2AR.ToString(), "recnum");
                                    if (string.IsNullOrEmpty(HOLD) && TSTPCT == -1)
                                    {
                                        TTLERR += 1;
                                        currentBalance = 0;
                                        genWriter.WriteLine("Client# " + TTL2AR.ToString().PadLeft(10) + " not found, but exists on ledger transactions.");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(HOLD))
                                        {
                                            // CL is the client's record number from the returned
                                            // row, used both as the update key and in the report.
                                            decimal CL = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            balace = TR2 + TRJBAL - TRCDAR;
                                            if (balace != currentBalance)
                                            {
                                                if (isDoingRepair)
                                                {
                                                    MiddleMan.IsUpdatedField(transaction, "reccln", "endbal", balace.ToString(), CL.ToString(), "recnum", false);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Client# " + CL.ToString().PadLeft(10) + "               Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                    }
                                    CLK += TTL2AR.ToString().Trim() + "\t";
                                    Application.DoEvents();
                                }
                                else if (TTL3AR == LedgerProps.LgrDed[4])
                                {
                                    //.EQUIPMENT
                                    // Get Current Values

                                    HOLD = MiddleMan.GetField(transaction, "eqpmnt", "recnum,begcap,capend", TTL2AR.ToString(), "recnum");
                                    if (string.IsNullOrEmpty(HOLD) && TSTPCT == -1)
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Equip#  " + TTL2AR.ToString().PadLeft(10) + " not found, but exists on ledger transactions.");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(HOLD))
                                        {
                                            decimal EQ = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            balace = TR2 + TRJBAL - TRCDAR;
                                            if (balace != currentBalance)
                                            {
                                                if (isDoingRepair)
                                                {
                                                    MiddleMan.IsUpdatedField(transaction, "eqpmnt", "capend", balace.ToString(), EQ.ToString(), "recnum", false);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Equip#  " + EQ.ToString().PadLeft(10) + "               Ending Capital: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                    }
                                    EQK += TTL2AR.ToString().Trim() + "\t";
                                    Application.DoEvents();
                                }
                                else if (TTL3AR == LedgerProps.LgrDed[5])
                                {
                                    //.EQPDEP
                                    // Get Current Values

                                    HOLD = MiddleMan.GetField(transaction, "eqpmnt", "recnum,begdep,depend", TTL2AR.ToString(), "recnum");
                                    if (string.IsNullOrEmpty(HOLD) && TSTPCT == -1)
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Equip#  " + TTL2AR.ToString().PadLeft(10) + " not found, but exists on ledger transactions.");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(HOLD))
                                        {
                                            // EQ is declared separately in each equipment branch,
                                            // and each one holds the eqpmnt recnum from its own
                                            // lookup.
                                            decimal EQ = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            // Depreciation, vendor and loan balances run the other
                                            // way: the beginning balance minus debits plus
                                            // credits. A beginning balance of 1,000 with 400
                                            // debited and 150 credited gives 750.
                                            balace = TR2 - TRJBAL + TRCDAR;
                                            if (balace != currentBalance)
                                            {
                                                if (isDoingRepair)
                                                {
                                                    MiddleMan.IsUpdatedField(transaction, "eqpmnt", "depend", balace.ToString(), EQ.ToString(), "recnum", false);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Equip#  " + EQ.ToString().PadLeft(10) + "                Ending Deprec: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                    }
                                    EDK += TTL2AR.ToString().Trim() + "\t";
                                    Application.DoEvents();
                                }
                                else if (TTL3AR == LedgerProps.LgrDed[6])
                                {
                                    //.Vendor
                                    // Get Current Values

                                    HOLD = MiddleMan.GetField(transaction, "actpay", "recnum,begbal,endbal", TTL2AR.ToString(), "recnum");
                                    if (string.IsNullOrEmpty(HOLD) && TSTPCT == -1)
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Vendor# " + TTL2AR.ToString().PadLeft(10) + " not found, but exists on ledger transactions.");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(HOLD))
                                        {
                                            decimal VN = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            // Example: a vendor starting at 2,000 with 500 debited
                                            // and 800 credited after period 0 audits at 2,300.
                                            balace = TR2 - TRJBAL + TRCDAR;
                                            if (balace != currentBalance)
                                            {
                                                if (isDoingRepair)
                                                {
                                                    MiddleMan.IsUpdatedField(transaction, "actpay", "endbal", balace.ToString(), VN.ToString(), "recnum", false);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Vendor# " + VN.ToString().PadLeft(10) + "               Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                    }
                                    VND += TTL2AR.ToString().Trim() + "\t";
                                    Application.DoEvents();
                                }
                                else if (TTL3AR == LedgerProps.LgrDed[7])
                                {
                                    //.EQPLON
                                    // Get Current Values

                                    HOLD = MiddleMan.GetField(transaction, "eqpmnt", "recnum,beglon,lonend", TTL2AR.ToString(), "recnum");
                                    if (string.IsNullOrEmpty(HOLD) && TSTPCT == -1)
                                    {
                                        TTLERR = TTLERR + 1;
                                        genWriter.WriteLine("Equip#  " + TTL2AR.ToString().PadLeft(10) + " not found, but exists on ledger transactions.");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(HOLD))
                                        {
                                            decimal EQ = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            balace = TR2 - TRJBAL + TRCDAR;
                                            if (balace != currentBalance)
                                            {
                                                if (isDoingRepair)
                                                {
                                                    MiddleMan.IsUpdatedField(transaction, "eqpmnt", "lonend", balace.ToString(), EQ.ToString(), "recnum", false);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Equip#  " + EQ.ToString().PadLeft(10) + "                  Ending Loan: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                    }
                                    EQL += TTL2AR.ToString().Trim() + "\t";
                                    Application.DoEvents();
                                }
                                else
                                {
                                    // Every other account's subaccounts are kept in lgrsub. The
                                    // controlling account is looked up first because its type and
                                    // debit or credit sign govern how the subaccount is rebuilt.
                                    TT = "recnum,acttyp,dbtcrd";
                                    // Get Current Values
                                    HOLD = MiddleMan.GetField(transaction, "lgract", TT, TTL3AR.ToString(), "recnum");
                                    LCKEY = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                    // A LCKEY of 0 means no lgract row came back. A missing field
                                    // parses as 0.
                                    if (LCKEY == 0)
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Missing Ledger Account# " + TTL3AR.ToString().PadLeft(10));
                                    }
                                    else
                                    {
                                        // accountType and CTR1 are set only when the account is
                                        // found. In the missing-account branch above they keep
                                        // their values from earlier groups and are not read there.
                                        accountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                        CTR1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                        // The subaccount row supplies recnum, strbal, begbal and
                                        // endbal, which are read back in that order below.
                                        TT = "recnum,strbal,begbal,endbal";
                                        // Get Current Values
                                        HOLD = MiddleMan.GetField(transaction, "lgrsub", TT, GetSubaccountCriteria(TTL2AR, TTL3AR));
                                        LK = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                        // A subaccount that cannot be found is reported but is not
                                        // added to SUBLIST.
                                        if (LK == 0)
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Missing Subsidiary Account# " + TTL2AR.ToString().PadLeft(10) + " for Ledger Account# " + TTL3AR.ToString().PadLeft(10));
                                        }
                                        else
                                        {
                                            // The key is the account and subaccount numbers
                                            // concatenated with no separator. The no-activity pass
                                            // builds the same key from ctract followed by recnum.
                                            SUBLIST += TTL3AR.ToString().Trim() + TTL2AR.ToString().Trim() + "\t";
                                            startBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                            // gd holds the stored period balances, laid out by the
                                            // same TSTA rows and periods 1 to 12 as the arrays
                                            // above.
                                            decimal[,] gd = GetPeriodBalancesForSubaccount(transaction, TTL3AR, TTL2AR, TSTA);
                                            // TR1 turns debits and credits into the account's
                                            // normal sign. 1 is a debit account, where debits
                                            // increase the balance, and 2 is a credit account,
                                            // where credits increase it. Any other dbtcrd value
                                            // leaves TR1 as it was from the previous account.
                                            switch (CTR1) {
                                                case 1:
                                                    TR1 = 1;
                                                    break;

                                                case 2:
                                                    TR1 = -1;
                                                    break;

                                            }
                                            // Accounts with type below 11 carry their balance
                                            // forward. The beginning balance is the starting
                                            // balance plus the period-0 net, and each stored
                                            // period balance is a running total. For a debit
                                            // account starting at 100 with a period-0 net of 20,
                                            // the beginning balance is 120. If period 1 then posts
                                            // 50 in debits and 10 in credits, the period 1 balance
                                            // is 160.
                                            if (accountType < 11)
                                            {
                                                balace = startBalance + TR1 * glr2[0, 0] - TR1 * glr1[0, 0];
                                                // runningBalance starts from the beginning balance,
                                                // so period 1's audit value is the beginning balance
                                                // plus period 1's net.
                                                runningBalance = balace;
                                                // The beginning balance check compares against TR2,
                                                // the stored begbal read from lgrsub.
                                                if (balace != TR2)
                                                {
                                                    if (isDoingRepair)
                                                    {
                                                        // The write is keyed by LK, the record number lgrsub
                                                        // returned, together with the controlling account.
                                                        var whereClause = GetSubaccountCriteria(LK, TTL3AR);
                                                        MiddleMan.IsUpdatedField(transaction, "lgrsub", "begbal", balace.ToString(), whereClause, false);
                                                    }
                                                    else
                                                    {
                                                        TTLERR += 1;
                                                        genWriter.WriteLine("Sub# " + TTL3AR.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) 
                                                            + "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                    }
                                                }
                                                Application.DoEvents();
                                                // runningBalance is advanced whether or not the
                                                // stored value matched. One bad period therefore
                                                // does not shift the periods after it, and a single
                                                // run repairs all of them.
                                                for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                                                {
                                                    for (int looper4 = 1; looper4 <= 12; looper4++)
                                                    {
                                                        balace = runningBalance + TR1 * glr2[looper3, looper4] - TR1 * glr1[looper3, looper4];
                                                        // Each stored period balance must equal the running
                                                        // figure exactly. A difference of a fraction of a
                                                        // cent is reported like any other.
                                                        if (balace != gd[looper3, looper4])
                                                        {
                                                            if (isDoingRepair)
                                                            {
                                                                //.Utilize the common functionality. Write to LGRSUB_PERIODS.
                                                                SetPeriodBalanceForSubaccount(transaction, TTL3AR, LK, TSTA[looper3], looper4, balace);
                                                            }
                                                            else
                                                            {
                                                                TTLERR = TTLERR + 1;
                                                                // Period lines name the period number and fiscal
                                                                // year, with the stored and audit values side by
                                                                // side.
                                                                genWriter.WriteLine("Sub# " + TTL3AR.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Period " + 
                                                                    looper4.ToString().PadLeft(2) + " FY " + TSTA[looper3] + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + 
                                                                    "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                            }
                                                        }
                                                        runningBalance = runningBalance + TR1 * glr2[looper3, looper4] - TR1 * glr1[looper3, looper4];
                                                    }
                                                    Application.DoEvents();
                                                }
                                                // The ending balance uses the grand total in [0,13],
                                                // which includes period 0 and all fiscal years. That
                                                // keeps it consistent with the last running balance.
                                                balace = startBalance + TR1 * glr2[0, 13] - TR1 * glr1[0, 13];
                                                // The stored ending balance must match exactly. In
                                                // repair mode it is overwritten with the
                                                // recalculated figure.
                                                if (balace != currentBalance)
                                                {
                                                    if (isDoingRepair)
                                                    {
                                                        var whereClause = GetSubaccountCriteria(LK, TTL3AR);
                                                        MiddleMan.IsUpdatedField(transaction, "lgrsub", "endbal", balace.ToString(), whereClause, false);
                                                    }
                                                    else
                                                    {
                                                        TTLERR += 1;
                                                        genWriter.WriteLine("Sub# " + TTL3AR.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "     Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                            "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                    }
                                                }
                                                Application.DoEvents();
                                            }
                                            else
                                            {
                                                // Accounts with type 11 and up do not carry a
                                                // balance forward. Their starting balance must be 0
                                                // and their beginning balance within 0.004 of 0, and
                                                // each period shows only that period's own net
                                                // rather than a running total.
                                                if (startBalance != 0)
                                                {
                                                    balace = 0;
                                                    if (isDoingRepair)
                                                    {
                                                        var whereClause = GetSubaccountCriteria(LK, TTL3AR);
                                                        // The repair writes 0 into strbal. The figures
                                                        // already read for this subaccount are not read
                                                        // again afterwards.
                                                        MiddleMan.IsUpdatedField(transaction, "lgrsub", "strbal", balace.ToString(), whereClause, false);
                                                    }
                                                    else
                                                    {
                                                        TTLERR += 1;
                                                        genWriter.WriteLine("Sub# " + TTL3AR.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "   Starting Balance: " + startBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                            "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                    }
                                                }
                                                Application.DoEvents();
                                                // Example: with the 0.004 tolerance, a stored
                                                // beginning balance of 0.003 passes, while one of
                                                // 0.005 is reported or reset to 0.
                                                if (Math.Abs(TR2) > 0.004M)
                                                {
                                                    balace = 0;
                                                    if (isDoingRepair)
                                                    {
                                                        var whereClause = GetSubaccountCriteria(LK, TTL3AR);
                                                        // The ending balance check further down is built
                                                        // from TR2 as it was read before this write.
                                                        MiddleMan.IsUpdatedField(transaction, "lgrsub", "begbal", balace.ToString(), whereClause, false);
                                                    }
                                                    else
                                                    {
                                                        TTLERR += 1;
                                                        genWriter.WriteLine("Sub# " + TTL3AR.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                            "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                    }
                                                }
                                                Application.DoEvents();
                                                for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                                                {
                                                    for (int looper4 = 1; looper4 <= 12; looper4++)
                                                    {
                                                        // There is no running total here, so each period
                                                        // stands alone. Example: a credit account (TR1 of
                                                        // -1) with 50 debited and 10 credited in a period
                                                        // audits at -40 for that period.
                                                        balace = TR1 * glr2[looper3, looper4] - TR1 * glr1[looper3, looper4];
                                                        if (balace != gd[looper3, looper4])
                                                        {
                                                            if (isDoingRepair)
                                                            {
                                                                //.Utilize the common functionality. Write to LGRSUB_PERIODS.
                                                                SetPeriodBalanceForSubaccount(transaction, TTL3AR, LK, TSTA[looper3], looper4, balace);
                                                            }
                                                            else
                                                            {
                                                                TTLERR += 1;
                                                                genWriter.WriteLine("Sub# " + TTL3AR.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Period " + 
                                                                    looper4.ToString().PadLeft(2) + " FY " + TSTA[looper3].ToString() + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + 
                                                                    "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                            }
                                                        }
                                                    }
                                                    Application.DoEvents();
                                                }
                                                // For these accounts the ending balance is the
                                                // stored beginning balance plus the net of
                                                // everything except period 0.
                                                balace = TR2 + TR1 * (glr2[0, 13] - glr2[0, 0]) - TR1 * (glr1[0, 13] - glr1[0, 0]);
                                                // Example: with a stored beginning balance of 0, a
                                                // debit account with 300 debited and 100 credited
                                                // outside period 0 audits at an ending balance of
                                                // 200.
                                                if (balace != currentBalance)
                                                {
                                                    if (isDoingRepair)
                                                    {
                                                        var whereClause = GetSubaccountCriteria(LK, TTL3AR);
                                                        MiddleMan.IsUpdatedField(transaction, "lgrsub", "endbal", balace.ToString(), whereClause, false);
                                                    }
                                                    else
                                                    {
                                                        TTLERR += 1;
                                                        genWriter.WriteLine("Sub# " + TTL3AR.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "     Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                            "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                    }
                                                }
                                                Application.DoEvents();
                                            }

                                        }
                                    }
                                }
                            }
                        }

                        // Account-level check, done once per ledger account after all of its
                        // subaccounts, using tlr1 and tlr2.
                        if (LedgerProps.StopAudit)
                        {
                            goto ledgerExit;
                        }
                        // Account 0 stands for lines with no ledger account. They have already
                        // been reported one by one, so there is no lgract row to check.
                        if (TTL3AR != 0)
                        {
                            TT = "recnum,acttyp,dbtcrd,strbal,begbal,endbal";
                            // The account row is read again here with its balances. This check
                            // runs for every account reached in the walk, including accounts whose
                            // lines all carry subaccount 0.
                            HOLD = MiddleMan.GetField(transaction, "lgract", TT, TTL3AR.ToString(), "recnum");
                            LCKEY = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                            if (LCKEY == 0)
                            {
                                TTLERR += 1;
                                genWriter.WriteLine("Missing Ledger Account# " + TTL3AR.ToString().PadLeft(10));
                            }
                            else
                            {
                                // The LgrDed[9] account is left out of ACTLIST so that the
                                // no-activity pass always sees it and can apply the LGDR
                                // carry-forward. For the same reason its credits are left out of
                                // the trial-balance sums here and picked up in that pass.
                                if (LCKEY != LedgerProps.LgrDed[9])
                                {
                                    // Example: account 1100 adds "1100" followed by a tab, which
                                    // the no-activity pass then finds as a whole entry between
                                    // tabs.
                                    ACTLIST += LCKEY.ToString().Trim() + "\t";
                                }
                                // After recnum, the fields arrive as acttyp, dbtcrd, strbal,
                                // begbal and endbal.
                                accountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                CTR1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                startBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                TR2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                currentBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                                // gd holds the account's stored period balances, arranged by TSTA
                                // row and period.
                                decimal[,] gd = GetPeriodBalancesForAccount(transaction, LCKEY, TSTA);
                                // The stored beginning and ending balances, not the recalculated
                                // ones, go into the trial balance. The final debit and credit
                                // comparison therefore reflects the ledger as stored, even when
                                // repairing.
                                switch (CTR1) {
                                    case 1:
                                        TR1 = 1;
                                        trialBeginDebits += TR2;
                                        trialEndDebits += currentBalance;
                                        break;

                                    case 2:
                                        TR1 = -1;
                                        if (LCKEY != LedgerProps.LgrDed[9])
                                        {
                                            trialBeginCredits += TR2;
                                            trialEndCredits += currentBalance;
                                        }
                                        break;

                                }
                                if (accountType < 11)
                                {
                                    if (LCKEY != LedgerProps.LgrDed[9])
                                    {
                                        // The tlr arrays hold the whole account's lines across all
                                        // of its subaccounts, so this is the account-level form of
                                        // the subaccount formula.
                                        balace = startBalance + TR1 * tlr2[0, 0] - TR1 * tlr1[0, 0];
                                        runningBalance = balace;
                                        if (balace != TR2)
                                        {
                                            if (isDoingRepair)
                                            {
                                                // A repair rewrites lgract.begbal keyed by the
                                                // account number. The period loop then runs on from
                                                // the recalculated value rather than the stored one.
                                                MiddleMan.IsUpdatedField(transaction, "lgract", "begbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                            }
                                            else
                                            {
                                                TTLERR += 1;
                                                genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                    "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For the LgrDed[9] account, its own period-0 net goes
                                        // into LGDR, and row 0 is cleared so that net is not
                                        // counted twice. Its period balances then run forward from
                                        // the stored beginning balance.
                                        LGDR = LGDR + tlr1[0, 0] - tlr2[0, 0];

                                        // Row 0 is cleared after LGDR takes its net, so the period
                                        // loop below starts from the stored beginning balance
                                        // alone.
                                        tlr1[0, 0] = 0;
                                        tlr2[0, 0] = 0;
                                        // For this account the stored beginning balance is used as
                                        // the base and is not compared here. The no-activity pass
                                        // compares it with the starting balance plus LGDR.
                                        runningBalance = TR2;
                                        startBalance = TR2;
                                        // The flag tells the ledger no-activity pass that this
                                        // account's periods and ending balance were already
                                        // handled here.
                                        retainedEarningsFlag = -1;
                                    }

                                    Application.DoEvents();

                                    for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                                    {
                                        for (int looper4 = 1; looper4 <= 12; looper4++)
                                        {
                                            // This is the same running-balance method as for
                                            // subaccounts, using the account-wide totals.
                                            balace = runningBalance + TR1 * tlr2[looper3, looper4] - TR1 * tlr1[looper3, looper4];

                                            if (balace != gd[looper3, looper4])
                                            {
                                                if (isDoingRepair)
                                                {
                                                    //.Utilize the common functionality. Write to LGRACT_PERIODS.
                                                    SetPeriodBalanceForAccount(transaction, LCKEY, TSTA[looper3], looper4, balace);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Period " + looper4.ToString().PadLeft(2) + 
                                                        " FY " + TSTA[looper3] + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                            runningBalance = runningBalance + TR1 * tlr2[looper3, looper4] - TR1 * tlr1[looper3, looper4];
                                        }
                                        Application.DoEvents();
                                    }


                                    // Accounts other than LgrDed[9] build their ending balance
                                    // from strbal plus the grand-total net, which includes period
                                    // 0.
                                    if (LCKEY != LedgerProps.LgrDed[9])
                                    {
                                        balace = startBalance + TR1 * tlr2[0, 13] - TR1 * tlr1[0, 13];
                                        if (balace != currentBalance)
                                        {
                                            if (isDoingRepair)
                                            {
                                                MiddleMan.IsUpdatedField(transaction, "lgract", "endbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                            }
                                            else
                                            {
                                                TTLERR += 1;
                                                genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "              Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                    "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                            }
                                        }
                                    }
                                    else if (balace != currentBalance)
                                    {
                                        if (isDoingRepair)
                                        {
                                            MiddleMan.IsUpdatedField(transaction, "lgract", "endbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "              Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                        }
                                    }
                                    Application.DoEvents();

                                }
                                else
                                {
                                    // The period-0 net of these accounts is rolled into LGDR,
                                    // credits minus debits. It is moved forward into the LgrDed[9]
                                    // account's beginning balance rather than kept in the account.
                                    LGDR = LGDR - tlr2[0, 0] + tlr1[0, 0];
                                    // Example: an income account with 500 credited and 200 debited
                                    // in period 0 adds 300 to LGDR before its own balances are
                                    // checked.
                                    if (startBalance != 0)
                                    {
                                        balace = 0;
                                        if (isDoingRepair)
                                        {
                                            // The repair sets strbal to 0 for accounts that do not
                                            // carry a balance forward.
                                            MiddleMan.IsUpdatedField(transaction, "lgract", "strbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "            Starting Balance: " + startBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                        }
                                    }
                                    Application.DoEvents();
                                    // The 0.004 tolerance accepts any amount that rounds to 0.00
                                    // at two decimal places.
                                    if (Math.Abs(TR2) > 0.004M)
                                    {
                                        balace = 0;
                                        if (isDoingRepair)
                                        {
                                            MiddleMan.IsUpdatedField(transaction, "lgract", "begbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                "     Audit: 0.00");
                                        }
                                    }
                                    Application.DoEvents();
                                    for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                                    {
                                        for (int looper4 = 1; looper4 <= 12; looper4++)
                                        {
                                            // Period figures for these accounts are each period's
                                            // own net, which matches the rule used for their
                                            // subaccounts.
                                            balace = TR1 * tlr2[looper3, looper4] - TR1 * tlr1[looper3, looper4];
                                            if (balace != gd[looper3, looper4])
                                            {
                                                if (isDoingRepair)
                                                {
                                                    //.Utilize the common functionality. Write to LGRACT_PERIODS.
                                                    SetPeriodBalanceForAccount(transaction, LCKEY, TSTA[looper3], looper4, balace);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Period " + looper4.ToString().PadLeft(2) + 
                                                        " FY " + TSTA[looper3] + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                        Application.DoEvents();
                                    }
                                    // Example: with a stored beginning balance of 0, a credit
                                    // account (TR1 of -1) with credits of 900 and debits of 100
                                    // outside period 0 audits at an ending balance of 800.
                                    balace = TR2 + TR1 * (tlr2[0, 13] - tlr2[0, 0]) - TR1 * (tlr1[0, 13] - tlr1[0, 0]);
                                    if (balace != currentBalance)
                                    {
                                        if (isDoingRepair)
                                        {
                                            // The repair writes the recalculated ending balance
                                            // into lgract.endbal keyed by the account number.
                                            MiddleMan.IsUpdatedField(transaction, "lgract", "endbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "              Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                        }
                                    }
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                }

                // Second pass: subaccounts with no counted activity. Their beginning, period and
                // ending balances must all equal the starting balance, or all be 0 for accounts
                // with type 11 and up.
                Label1.Text = "Auditing ledger accounts with no activity...";
                // Label2 is cleared so that it no longer shows the last account from the first
                // pass.
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }

                TT = "recnum,ctract,begbal,endbal,strbal";
                // Rows are ordered by ctract, so the cached account type below changes only at
                // controlling account boundaries.
                SQL = "Select " + TT + " from lgrsub order by lgrsub.ctract";
                // Fields are 1 recnum, 2 ctract, 3 begbal, 4 endbal and 5 strbal.
                string[] lgrsubRECORD = new string[6];
                // Every lgrsub row is read. Rows whose account-and-subaccount key is in SUBLIST
                // are skipped inside the loop.
                RowData _lgrsubRecord = MiddleMan.ReadData( transaction , SQL);
                List<string> _lgrsubRecordRows = _lgrsubRecord.GetFieldData();

                // These are reset before the pass so that values from the first pass are not read
                // for the first row.
                TR2 = 0;
                currentBalance = 0;
                startBalance = 0;
                foreach (string DATAREC in _lgrsubRecordRows)
                {
                    lgrsubRECORD = MBString.ConvertToStringArray(DATAREC);
                    // A row with a blank ctract is reported here, and the row is still processed
                    // by the code below.
                    if (lgrsubRECORD[2] == "")
                    {
                        TTLERR += 1;
                        genWriter.WriteLine("Subaccount found with no controlling account specified!");
                    }
                    // This key mirrors the account-then-subaccount key added to SUBLIST in the
                    // first pass.
                    HOLD = "\t" + lgrsubRECORD[2].Trim() + lgrsubRECORD[1].Trim() + "\t";
                    if (("\t" + SUBLIST + "\t").IndexOf(HOLD) == -1)
                    {
                        LK = MBString.Str_Num_Val(lgrsubRECORD[1]);
                        controlAccount = MBString.Str_Num_Val(lgrsubRECORD[2]);
                        TR2 = MBString.Str_Num_Val(lgrsubRECORD[3]);
                        currentBalance = MBString.Str_Num_Val(lgrsubRECORD[4]);
                        startBalance = MBString.Str_Num_Val(lgrsubRECORD[5]);
                        // gd is read for each subaccount not found in SUBLIST, using the
                        // controlling account and the subaccount's own recnum.
                        decimal[,] gd = GetPeriodBalancesForSubaccount(transaction, controlAccount, LK, TSTA);
                        // The rows are ordered by ctract, so the account type is looked up only
                        // when the controlling account changes. A type of 0 means the lookup found
                        // nothing.
                        if (controlAccount != previousControlAccount)
                        {
                            // Only acttyp is requested, and its value stays cached in accountType
                            // for the following rows under the same ctract.
                            accountType = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "acttyp", controlAccount.ToString(), "recnum"));
                        }
                        // After it is reported, a type of 0 still falls into the below-11 branch,
                        // so the subaccount is checked with the carry-forward rules.
                        if (accountType == 0)
                        {
                            TTLERR += 1;
                            genWriter.WriteLine("Missing or not valid Controlling Account# " + controlAccount.ToString() + " for Subaccount# " + LK.ToString());
                        }
                        if (accountType < 11)
                        {
                            // With no activity, every carry-forward balance must equal the
                            // starting balance. Example: a strbal of 750 requires a begbal of 750,
                            // each period balance at 750 and an endbal of 750.
                            if (TR2 != startBalance)
                            {
                                balace = startBalance;
                                if (isDoingRepair)
                                {
                                    var whereClause = GetSubaccountCriteria(LK, controlAccount);
                                    // The repair writes the starting balance into begbal, keyed by
                                    // the subaccount recnum and its controlling account.
                                    MiddleMan.IsUpdatedField(transaction, "lgrsub", "begbal", balace.ToString(), whereClause, false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Sub# " + controlAccount.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                            for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                            {
                                for (int looper4 = 1; looper4 <= 12; looper4++)
                                {
                                    if (gd[looper3, looper4] != startBalance)
                                    {
                                        balace = startBalance;
                                        if (isDoingRepair)
                                        {
                                            // Each mismatched period is written with the starting
                                            // balance, for the fiscal year that the TSTA row
                                            // holds.
                                            SetPeriodBalanceForSubaccount(transaction, controlAccount, LK, TSTA[looper3], looper4, balace);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Sub# " + controlAccount.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Period " + 
                                                looper4.ToString().PadLeft(2) + " FY " + TSTA[looper3].ToString() + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + 
                                                "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                        }
                                    }
                                }
                                Application.DoEvents();
                            }
                            if (currentBalance != startBalance)
                            {
                                balace = startBalance;
                                if (isDoingRepair)
                                {
                                    var whereClause = GetSubaccountCriteria(LK, controlAccount);
                                    MiddleMan.IsUpdatedField(transaction, "lgrsub", "endbal", balace.ToString(), whereClause, false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Sub# " + controlAccount.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "     Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                        }
                        else
                        {
                            // For accounts with type 11 and up, strbal, begbal, each period and
                            // endbal must all be 0.
                            if (startBalance != 0)
                            {
                                balace = 0;
                                if (isDoingRepair)
                                {
                                    var whereClause = GetSubaccountCriteria(LK, controlAccount);
                                    MiddleMan.IsUpdatedField(transaction, "lgrsub", "strbal", balace.ToString(), whereClause, false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Sub# " + controlAccount.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "   Starting Balance: " + startBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                            // This check is exact, with no 0.004 tolerance, unlike the beginning
                            // balance check for these accounts in the first pass.
                            if (TR2 != 0)
                            {
                                balace = 0;
                                if (isDoingRepair)
                                {
                                    var whereClause = GetSubaccountCriteria(LK, controlAccount);
                                    MiddleMan.IsUpdatedField(transaction, "lgrsub", "begbal", balace.ToString(), whereClause, false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Sub# " + controlAccount.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                            for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                            {
                                for (int looper4 = 1; looper4 <= 12; looper4++)
                                {
                                    if (gd[looper3, looper4] != 0)
                                    {
                                        balace = 0;
                                        if (isDoingRepair)
                                        {
                                            SetPeriodBalanceForSubaccount(transaction, controlAccount, LK, TSTA[looper3], looper4, balace);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Sub# " + controlAccount.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "  Period " + 
                                                looper4.ToString().PadLeft(2) + " FY " + TSTA[looper3].ToString() + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + 
                                                "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                        }
                                    }
                                }
                                Application.DoEvents();
                            }
                            if (currentBalance != 0)
                            {
                                balace = 0;
                                if (isDoingRepair)
                                {
                                    var whereClause = GetSubaccountCriteria(LK, controlAccount);
                                    MiddleMan.IsUpdatedField(transaction, "lgrsub", "endbal", balace.ToString(), whereClause, false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Sub# " + controlAccount.ToString().PadLeft(10) + " - " + LK.ToString().PadRight(10) + "     Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                        }
                    }
                    // previousControlAccount is updated for every row, including skipped ones.
                    // Skipped rows leave controlAccount unchanged, so the cached account type can
                    // be stale after a run of rows that were skipped.
                    previousControlAccount = controlAccount;
                }

                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }

                // Third pass: ledger accounts with no counted activity. Fields are 1 recnum, 2
                // dbtcrd, 3 acttyp, 4 begbal, 5 endbal and 6 strbal.
                TT = "recnum,dbtcrd,acttyp,begbal,endbal,strbal";
                // Every ledger account is read, ordered by recnum, and those listed in ACTLIST are
                // skipped inside the loop.
                SQL = "Select " + TT + " from lgract order by lgract.recnum";
                string[] lgractRECORD = new string[7];
                RowData _lgractRecord = MiddleMan.ReadData( transaction , SQL);
                List<string> _lgractRecordRows = _lgractRecord.GetFieldData();

                TR2 = 0;
                currentBalance = 0;
                startBalance = 0;
                foreach (string DATAREC in _lgractRecordRows)
                {
                    lgractRECORD = MBString.ConvertToStringArray(DATAREC);
                    // The key is wrapped in tabs so that only whole entries match, the same way
                    // the list was built.
                    HOLD = "\t" + lgractRECORD[1].Trim() + "\t";
                    if (("\t" + ACTLIST + "\t").IndexOf(HOLD) == -1)
                    {
                        LCKEY = MBString.Str_Num_Val(lgractRECORD[1]);
                        TR2 = MBString.Str_Num_Val(lgractRECORD[4]);
                        currentBalance = MBString.Str_Num_Val(lgractRECORD[5]);
                        startBalance = MBString.Str_Num_Val(lgractRECORD[6]);
                        CTR1 = (int)MBString.Str_Num_Val(lgractRECORD[2]);
                        accountType = (int)MBString.Str_Num_Val(lgractRECORD[3]);
                        // Label2 shows each account this pass checks, so the form shows progress
                        // through the accounts that had no activity.
                        Label2.Text = "                Account# " + LCKEY;
                        Application.DoEvents();
                        decimal[,] gd = GetPeriodBalancesForAccount(transaction, LCKEY, TSTA);
                        if (accountType < 11)
                        {
                            // The LgrDed[9] account is always checked here. Its beginning balance
                            // must be the starting balance plus the carried LGDR. When it had
                            // activity, its periods and ending balance were already checked in the
                            // first pass and are skipped.
                            if (LCKEY == LedgerProps.LgrDed[9])
                            {
                                // Example: a starting balance of 10,000 plus a carried LGDR of
                                // 2,500 gives an audit beginning balance of 12,500.
                                balace = startBalance + LGDR;
                                if (balace != TR2)
                                {
                                    if (isDoingRepair)
                                    {
                                        MiddleMan.IsUpdatedField(transaction, "lgract", "begbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                    }
                                    else
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                            "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                    }
                                }
                                Application.DoEvents();
                                // When this account had no activity in the first pass, its periods
                                // and ending balance must all equal the new beginning balance.
                                if (retainedEarningsFlag != -1)
                                {
                                    for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                                    {
                                        for (int looper4 = 1; looper4 <= 12; looper4++)
                                        {
                                            if (gd[looper3, looper4] != balace)
                                            {
                                                if (isDoingRepair)
                                                {
                                                    // The repair writes the audit beginning balance into
                                                    // each mismatched period of this account.
                                                    SetPeriodBalanceForAccount(transaction, LCKEY, TSTA[looper3], looper4, balace);
                                                }
                                                else
                                                {
                                                    TTLERR += 1;
                                                    genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Period " + looper4.ToString().PadLeft(2) + 
                                                        " FY " + TSTA[looper3] + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                                }
                                            }
                                        }
                                        Application.DoEvents();
                                    }
                                    if (currentBalance != balace)
                                    {
                                        if (isDoingRepair)
                                        {
                                            MiddleMan.IsUpdatedField(transaction, "lgract", "endbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "              Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                                "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                        }
                                    }
                                    Application.DoEvents();
                                }
                            }
                            else
                            {
                                // Any other carry-forward account with no activity keeps its
                                // starting balance through its beginning balance, every period and
                                // its ending balance.
                                balace = startBalance;
                                if (TR2 != balace)
                                {
                                    if (isDoingRepair)
                                    {
                                        MiddleMan.IsUpdatedField(transaction, "lgract", "begbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                    }
                                    else
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                            "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                    }
                                }
                                Application.DoEvents();
                                for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                                {
                                    for (int looper4 = 1; looper4 <= 12; looper4++)
                                    {
                                        if (gd[looper3, looper4] != balace)
                                        {
                                            if (isDoingRepair)
                                            {
                                                SetPeriodBalanceForAccount(transaction, LCKEY, TSTA[looper3], looper4, balace);
                                            }
                                            else
                                            {
                                                TTLERR += 1;
                                                genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Period " + looper4.ToString().PadLeft(2) + 
                                                    " FY " + TSTA[looper3] + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                            }
                                        }
                                    }
                                    Application.DoEvents();
                                }
                                if (currentBalance != balace)
                                {
                                    if (isDoingRepair)
                                    {
                                        MiddleMan.IsUpdatedField(transaction, "lgract", "endbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                    }
                                    else
                                    {
                                        TTLERR += 1;
                                        genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "              Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                            "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                    }
                                }
                                Application.DoEvents();
                            }
                        }
                        else
                        {
                            // Type 11 and up with no activity: every stored figure must be 0, and
                            // a repair writes 0 into each one that is not.
                            balace = 0;
                            if (startBalance != balace)
                            {
                                if (isDoingRepair)
                                {
                                    MiddleMan.IsUpdatedField(transaction, "lgract", "strbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "            Starting Balance: " + startBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                            if (TR2 != balace)
                            {
                                if (isDoingRepair)
                                {
                                    MiddleMan.IsUpdatedField(transaction, "lgract", "begbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Beginning Balance: " + TR2.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                            for (int looper3 = 1; looper3 < TSTA.Length; looper3++)
                            {
                                for (int looper4 = 1; looper4 <= 12; looper4++)
                                {
                                    if (gd[looper3, looper4] != balace)
                                    {
                                        if (isDoingRepair)
                                        {
                                            SetPeriodBalanceForAccount(transaction, LCKEY, TSTA[looper3], looper4, balace);
                                        }
                                        else
                                        {
                                            TTLERR += 1;
                                            genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "           Period " + looper4.ToString().PadLeft(2) + 
                                                " FY " + TSTA[looper3] + ": " + gd[looper3, looper4].ToString("##,###,###,##0.00").PadLeft(17) + "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                        }
                                    }
                                }
                                Application.DoEvents();
                            }
                            if (currentBalance != balace)
                            {
                                if (isDoingRepair)
                                {
                                    MiddleMan.IsUpdatedField(transaction, "lgract", "endbal", balace.ToString(), LCKEY.ToString(), "recnum", false);
                                }
                                else
                                {
                                    TTLERR += 1;
                                    genWriter.WriteLine("Account# " + LCKEY.ToString().PadLeft(10) + "              Ending Balance: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17) + 
                                        "     Audit: " + balace.ToString("##,###,###,##0.00").PadLeft(17));
                                }
                            }
                            Application.DoEvents();
                        }
                        // Accounts counted here were never added to the trial-balance sums in the
                        // first pass, except the credit side of LgrDed[9], which was deliberately
                        // held back until now.
                        switch (CTR1) {
                            case 1:
                                // Debit-type accounts add their stored beginning and ending
                                // balances to the debit sums, and credit-type accounts add theirs
                                // to the credit sums. Accounts with any other dbtcrd add to
                                // neither.
                                trialBeginDebits += TR2;
                                trialEndDebits += currentBalance;
                                break;

                            case 2:
                                trialBeginCredits += TR2;
                                trialEndCredits += currentBalance;
                                break;

                        }
                    }
                }

                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                //. AUDIT SUBACCOUNTS ==================================
                TT = "lgract.recnum,lgract.subact,lgract.begbal,lgract.endbal,lgract.strbal," + "lgrsub.begbal,lgrsub.endbal,lgrsub.strbal";
                SQL = "Select " + TT + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgract.subact > 0 order by lgract.recnum";
                // Nine slots hold the eight fields, with slot 0 unused.
                string[] _9records = new string[9];
                RowData _lgrsub = MiddleMan.ReadData( transaction , SQL);
                List<string> _lgrsubRows = _lgrsub.GetFieldData();

                if (_lgrsubRows.Count > 0)
                {
                    // ititit1 is reused as this pass's row cursor, so it must be reset to 0 first.
                    ititit1 = 0;
                    while (ititit1 < _lgrsubRows.Count())
                    {

                        _9records = MBString.ConvertToStringArray(_lgrsubRows[ititit1]);
                        // Fields are 1 account recnum, 2 subact, 3, 4 and 5 the account's begbal,
                        // endbal and strbal, and 6, 7 and 8 the subaccount's begbal, endbal and
                        // strbal.
                        TRJBAL = MBString.Str_Num_Val(_9records[3]);
                        TR2 = MBString.Str_Num_Val(_9records[4]);
                        currentBalance = MBString.Str_Num_Val(_9records[5]);
                        TTL3AR = MBString.Str_Num_Val(_9records[1]);
                        TTL3CR = TTL3AR;
                        // TRCDAR, TRCDCR and LGDR become per-account sums of the subaccounts'
                        // begbal, endbal and strbal, so they are reset for each account.
                        TRCDAR = 0;
                        TRCDCR = 0;
                        LGDR = 0;

                        // The account's own balances come from the first row of the group, and
                        // each row of the group repeats them.
                        while (TTL3CR == TTL3AR)
                        {
                            TRCDAR += MBString.Str_Num_Val(_9records[6]);
                            TRCDCR += MBString.Str_Num_Val(_9records[7]);
                            LGDR += MBString.Str_Num_Val(_9records[8]);
                            ititit1 += 1;
                            if (ititit1 == _lgrsubRows.Count)
                            {
                                // -1 matches no account recnum, so the group loop ends after the
                                // last row, and the outer loop then ends on its cursor check.
                                TTL3CR = -1;
                            }
                            else
                            {

                                _9records = MBString.ConvertToStringArray(_lgrsubRows[ititit1]);
                                TTL3CR = MBString.Str_Num_Val(_9records[1]);
                            }
                            Application.DoEvents();
                        }
                        // Example: subaccounts with starting balances of 100.00 and 250.00 total
                        // 350.00. An account strbal of 350.01 differs by 0.01 and is reported.
                        if (Math.Abs(currentBalance - LGDR) > 0.004M)
                        {
                            TTLERR += 1;
                            genWriter.WriteLine("Subacct Totals - " + TTL3AR.ToString().PadLeft(10) + ";           Starting: " + 
                                LGDR.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + currentBalance.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                        if (Math.Abs(TRJBAL - TRCDAR) > 0.004M)
                        {
                            TTLERR += 1;
                            genWriter.WriteLine("Subacct Totals - " + TTL3AR.ToString().PadLeft(10) + ";          Beginning: " + 
                                TRCDAR.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + TRJBAL.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                        // These totals are only reported and have no repair branch, in either
                        // mode.
                        if (Math.Abs(TR2 - TRCDCR) > 0.004M)
                        {
                            TTLERR += 1;
                            genWriter.WriteLine("Subacct Totals - " + TTL3AR.ToString().PadLeft(10) + ";             Ending: " + 
                                TRCDCR.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + TR2.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                    }
                }
                // Over the whole ledger, counted debits must equal counted credits within half a
                // cent.
                if (Math.Abs(TTL1CR - TTL1AR) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Transaction Totals;                      Debits: " + 
                        TTL1AR.ToString("##,###,###,##0.00").PadLeft(17) + "   Credits: " + TTL1CR.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(trialBeginDebits - trialBeginCredits) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Trial Balance - Beginning;               Debits: " + 
                        trialBeginDebits.ToString("##,###,###,##0.00").PadLeft(17) + "   Credits: " + trialBeginCredits.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(trialEndDebits - trialEndCredits) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Trial Balance - Ending;                  Debits: " + 
                        trialEndDebits.ToString("##,###,###,##0.00").PadLeft(17) + "   Credits: " + trialEndCredits.ToString("##,###,###,##0.00").PadLeft(17));
                }
                Application.DoEvents();

                // From here on the checks move from the ledger to jobs, clients, vendors and
                // equipment, using the key lists built in the first pass.
                Label1.Text = "Auditing jobs with no ledger activity...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }

                // Jobs absent from RECORD had no ledger lines, so their ending balance must equal
                // their beginning balance.
                TT = "recnum,begbal,endbal";
                SQL = "Select " + TT + " from actrec order by actrec.recnum";
                string[] actrecRECORD = new string[4];
                // Every job is read, and jobs already in RECORD are skipped inside the loop.
                RowData _actrecRecord = MiddleMan.ReadData( transaction , SQL);
                List<string> _actrecRows = _actrecRecord.GetFieldData();

                TRCDAR = 0;
                TRJBAL = 0;
                foreach (string DATAREC in _actrecRows)
                {

                    actrecRECORD = MBString.ConvertToStringArray(DATAREC);
                    HOLD = "\t" + actrecRECORD[1].Trim() + "\t";
                    // Jobs found in RECORD are skipped because the first pass already compared
                    // their ending balance with their ledger lines.
                    if (("\t" + RECORD + "\t").IndexOf(HOLD) == -1)
                    {
                        TRCDCR = MBString.Str_Num_Val(actrecRECORD[1]);
                        TRCDAR = MBString.Str_Num_Val(actrecRECORD[2]);
                        TRJBAL = MBString.Str_Num_Val(actrecRECORD[3]);
                        // Example: a job with a begbal of 3,000 and an endbal of 3,200 but no
                        // ledger lines is reported, or in repair mode its ending balance is reset
                        // to 3,000.
                        if (TRJBAL != TRCDAR)
                        {
                            if (isDoingRepair)
                            {
                                MiddleMan.IsUpdatedField(transaction, "actrec", "endbal", TRCDAR.ToString(), TRCDCR.ToString(), "recnum", false);
                            }
                            else
                            {
                                TTLERR += 1;
                                genWriter.WriteLine("Job#    " + TRCDCR.ToString().PadLeft(10) + "               Ending Balance: " + TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + 
                                    "     Audit: " + TRCDAR.ToString("##,###,###,##0.00").PadLeft(17));
                            }
                        }
                    }
                    Application.DoEvents();
                }
                Label1.Text = "Reading receivable invoices...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                // Open receivable invoices (status below 4) are summed per job, and the total must
                // match the job's ending balance. The rows are ordered by jobnum for the group
                // break. Fields are 1 jobnum, 2 invbal and 3 endbal.
                TT = "acrinv.jobnum,acrinv.invbal,actrec.endbal";
                // Each joined row repeats the job's endbal, and only the value from the first row
                // of each job group is kept. Jobs with no open invoices produce no rows here.
                SQL = "Select " + TT + " from acrinv,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum where acrinv.status < 4 order by acrinv.jobnum";
                string[] _3records = new string[4];
                RowData _acrinv = MiddleMan.ReadData( transaction , SQL);
                List<string> _acrinvRows = _acrinv.GetFieldData();

                if (_acrinvRows.Count > 0)
                {
                    ititit1 = 0;
                    while (ititit1 < _acrinvRows.Count())
                    {
                        _3records = MBString.ConvertToStringArray(_acrinvRows[ititit1]);
                        // In this section TR1 is the job number of the group, not a sign, and TR2
                        // is the job number of the row just loaded.
                        TR1 = MBString.Str_Num_Val(_3records[1]);
                        TR2 = TR1;
                        TRJBAL = 0;
                        TRCDAR = MBString.Str_Num_Val(_3records[3]);
                        Label1.Text = "Auditing invoices to jobs...";
                        Label2.Text = "                  Job# " + TR1.ToString();
                        Application.DoEvents();

                        // TR2 = -1 after the last row ends the group loop. Job numbers are never
                        // negative.
                        while (TR2 == TR1)
                        {
                            // The invoice balance of each row in the group is summed into TRJBAL.
                            TRJBAL += MBString.Str_Num_Val(_3records[2]);
                            ititit1 += 1;
                            if (ititit1 == _acrinvRows.Count())
                            {
                                TR2 = -1;
                            }
                            else
                            {

                                _3records = MBString.ConvertToStringArray(_acrinvRows[ititit1]);
                                TR2 = MBString.Str_Num_Val(_3records[1]);
                            }
                            Application.DoEvents();
                        }
                        // Example: open invoices of 400.00 and 600.00 match a job ending balance
                        // of 1,000.00, while an ending balance of 1,050.00 is reported. This check
                        // only reports and has no repair branch.
                        if (Math.Abs(TRJBAL - TRCDAR) > 0.004M)
                        {
                            TTLERR += 1;
                            genWriter.WriteLine("Job#    " + TR1.ToString().PadLeft(10) + "               Ending Balance: " + 
                                TRCDAR.ToString("##,###,###,##0.00").PadLeft(17) + "  Invoices: " + TRJBAL.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                        // JOBINV lists each job that had open invoices, so the next pass can find
                        // the jobs with none.
                        JOBINV += TR1.ToString().Trim() + "\t";
                        Application.DoEvents();
                    }
                }
                // A job with no open invoices should carry a zero ending balance. Such jobs are
                // only reported, never repaired.
                TT = "recnum,endbal";
                SQL = "Select " + TT + " from actrec order by actrec.recnum";
                string[] _2records = new string[3];
                RowData _actrec = MiddleMan.ReadData( transaction , SQL);
                List<string> _actrecRows2 = _actrec.GetFieldData();

                TRCDCR = 0;
                TRJBAL = 0;
                foreach (string DATAREC in _actrecRows2)
                {
                    _2records = MBString.ConvertToStringArray(DATAREC);
                    HOLD = "\t" + _2records[1].Trim() + "\t";
                    // A job missing from JOBINV had no open invoices, so its ending balance must
                    // be 0.
                    if (("\t" + JOBINV + "\t").IndexOf(HOLD) == -1)
                    {
                        TRCDAR = MBString.Str_Num_Val(_2records[1]);
                        Label2.Text = "                  Job# " + TRCDAR.ToString();
                        Application.DoEvents();
                        TRCDCR = MBString.Str_Num_Val(_2records[2]);
                        if (TRCDCR != 0)
                        {
                            TTLERR += 1;
                            // TRJBAL is set to 0 before this loop and not changed in it, so the
                            // Invoices column reads 0.00.
                            genWriter.WriteLine("Job#    " + TRCDAR.ToString().PadLeft(10) + "               Ending Balance: " + TRCDCR.ToString("##,###,###,##0.00").PadLeft(17) 
                                + "  Invoices: " + TRJBAL.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                    }
                    Application.DoEvents();
                }
                Label1.Text = "Auditing job totals...";
                Label2.Text = "";
                Application.DoEvents();
                // The sum of all job beginning and ending balances must match the beginning and
                // ending balances of the job control account, LgrDed[1].
                TT = "actrec.begbal,actrec.endbal";
                // Every job is summed here, whether or not it had ledger activity or open
                // invoices.
                SQL = "Select " + TT + " from actrec order by actrec.recnum";
                string[] actrecRECORDTallyTotal = new string[3];
                RowData _actrecTotal = MiddleMan.ReadData( transaction , SQL);
                List<string> _actrecTotalRows = _actrecTotal.GetFieldData();

                TRCDAR = 0;
                TRJBAL = 0;
                foreach (string DATAREC in _actrecTotalRows)
                {
                    actrecRECORDTallyTotal = MBString.ConvertToStringArray(DATAREC);
                    TRCDAR += MBString.Str_Num_Val(actrecRECORDTallyTotal[1]);
                    TRJBAL += MBString.Str_Num_Val(actrecRECORDTallyTotal[2]);
                }
                Application.DoEvents();
                // The begbal and endbal of the job control account are read from the LgrDed[1] row
                // for the comparison.
                HOLD = MiddleMan.GetField(transaction, "lgract", "begbal,endbal", LedgerProps.LgrDed[1].ToString(), "recnum");
                decimal LBC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                decimal LEC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                // Example: job beginning balances totalling 12,000.000 against a control begbal of
                // 12,000.003 pass, because the difference is within 0.004.
                if (Math.Abs(TRCDAR - LBC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Job Totals;                           Beginning: " + 
                        TRCDAR.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LBC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(TRJBAL - LEC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Job Totals;                              Ending: " + 
                        TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LEC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                Application.DoEvents();
                Label1.Text = "Auditing clients with no ledger activity...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                // Same checks for clients: an unchanged balance when there is no ledger activity,
                // agreement with open service invoices, and totals against the LgrDed[2] account.
                TT = "recnum,begbal,endbal";
                SQL = "Select " + TT + " from reccln order by reccln.recnum";
                string[] recclnRECORD = new string[4];
                RowData _recclnRecord = MiddleMan.ReadData( transaction , SQL);
                List<string> _recclnRecordRows = _recclnRecord.GetFieldData();

                TRCDAR = 0;
                TRCDCR = 0;
                foreach (string DATAREC in _recclnRecordRows)
                {
                    recclnRECORD = MBString.ConvertToStringArray(DATAREC);
                    HOLD = "\t" + recclnRECORD[1].Trim() + "\t";
                    // Clients in CLK had ledger activity and were already checked. Every other
                    // client must have an ending balance equal to its beginning balance.
                    if (("\t" + CLK + "\t").IndexOf(HOLD) == -1)
                    {
                        TRJBAL = MBString.Str_Num_Val(recclnRECORD[1]);
                        TRCDAR = MBString.Str_Num_Val(recclnRECORD[2]);
                        TRCDCR = MBString.Str_Num_Val(recclnRECORD[3]);
                        if (TRCDCR != TRCDAR)
                        {
                            if (isDoingRepair)
                            {
                                // The repair copies the client's begbal into endbal, keyed by the
                                // client's recnum held in TRJBAL.
                                MiddleMan.IsUpdatedField(transaction, "reccln", "endbal", TRCDAR.ToString(), TRJBAL.ToString(), "recnum", false);
                            }
                            else
                            {
                                TTLERR += 1;
                                genWriter.WriteLine("Client# " + TRJBAL.ToString().PadLeft(10) + "               Ending Balance: " + TRCDCR.ToString("##,###,###,##0.00").PadLeft(17) + 
                                    "     Audit: " + TRCDAR.ToString("##,###,###,##0.00").PadLeft(17));
                            }
                        }
                    }
                    Application.DoEvents();
                }
                Label1.Text = "Reading service invoices...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                TT = "srvinv.clnnum,srvinv.invbal,reccln.endbal";
                // These are clients with open service invoices. As with jobs, the client's
                // repeated endbal is taken from the first row of each group.
                SQL = "Select " + TT + " from srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum where srvinv.status < 4 order by srvinv.clnnum";
                RowData _srvinv = MiddleMan.ReadData( transaction , SQL);
                List<string> _srvinvRows = _srvinv.GetFieldData();

                if (_srvinvRows.Count > 0)
                {
                    ititit1 = 0;
                    while (ititit1 < _srvinvRows.Count())
                    {
                        _3records = MBString.ConvertToStringArray(_srvinvRows[ititit1]);
                        // TRJBAL holds the client number of the group and TRCDAR the key of the
                        // row just loaded, while TR2 sums the invoice balances.
                        TRJBAL = MBString.Str_Num_Val(_3records[1]);
                        TRCDAR = TRJBAL;
                        TR2 = 0;
                        TRCDCR = MBString.Str_Num_Val(_3records[3]);
                        Label1.Text = "Auditing invoices to clients...";
                        Label2.Text = "                Client# " + TRJBAL.ToString();
                        Application.DoEvents();

                        while (TRCDAR == TRJBAL)
                        {
                            TR2 += MBString.Str_Num_Val(_3records[2]);
                            ititit1 += 1;
                            if (ititit1 == _srvinvRows.Count())
                            {
                                TRCDAR = -1;
                            }
                            else
                            {

                                _3records = MBString.ConvertToStringArray(_srvinvRows[ititit1]);
                                TRCDAR = MBString.Str_Num_Val(_3records[1]);
                            }
                            Application.DoEvents();
                        }
                        // The difference is only reported. No repair is made for disagreements
                        // between invoices and ending balances.
                        if (Math.Abs(TR2 - TRCDCR) > 0.004M)
                        {
                            TTLERR += 1;
                            genWriter.WriteLine("Client# " + TRJBAL.ToString().PadLeft(10) + "               Ending Balance: " + TRCDCR.ToString("##,###,###,##0.00").PadLeft(17) + 
                                "  Invoices: " + TR2.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                        CLNINV += TRJBAL.ToString().Trim() + "\t";
                        Application.DoEvents();
                    }
                }
                // Clients without an entry in CLNINV must carry an ending balance of 0.
                TT = "recnum,endbal";
                SQL = "Select " + TT + " from reccln order by reccln.recnum";
                RowData _reccln = MiddleMan.ReadData( transaction , SQL);
                List<string> _recclnRecords = _reccln.GetFieldData();

                TRCDCR = 0;
                TR2 = 0;
                foreach (string DATAREC in _recclnRecords)
                {
                    _2records = MBString.ConvertToStringArray(DATAREC);
                    HOLD = "\t" + _2records[1].Trim() + "\t";
                    if (("\t" + CLNINV + "\t").IndexOf(HOLD) == -1)
                    {
                        TRJBAL = MBString.Str_Num_Val(_2records[1]);
                        Label2.Text = "                Client# " + TRJBAL.ToString();
                        Application.DoEvents();
                        TRCDCR = MBString.Str_Num_Val(_2records[2]);
                        if (TRCDCR != 0)
                        {
                            TTLERR += 1;
                            // TR2 stays 0 throughout this loop, so the Invoices column on these
                            // lines reads 0.00.
                            genWriter.WriteLine("Client# " + TRJBAL.ToString().PadLeft(10) + "               Ending Balance: " + TRCDCR.ToString("##,###,###,##0.00").PadLeft(17) + 
                                "  Invoices: " + TR2.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                    }
                    Application.DoEvents();
                }
                Label1.Text = "Auditing client totals...";
                Label2.Text = "";
                Application.DoEvents();
                TT = "reccln.begbal,reccln.endbal";
                SQL = "Select " + TT + " from reccln order by reccln.recnum";
                RowData _recclnTotal = MiddleMan.ReadData( transaction , SQL);
                List<string> _recclnTotalRows = _recclnTotal.GetFieldData();

                TRCDAR = 0;
                TRJBAL = 0;
                foreach (string DATAREC in _recclnTotalRows)
                {
                    _2records = MBString.ConvertToStringArray(DATAREC);
                    TRCDAR += MBString.Str_Num_Val(_2records[1]);
                    TRJBAL += MBString.Str_Num_Val(_2records[2]);
                }
                Application.DoEvents();
                // Client totals are compared with the begbal and endbal of the LgrDed[2] control
                // account.
                HOLD = MiddleMan.GetField(transaction, "lgract", "begbal,endbal", LedgerProps.LgrDed[2].ToString(), "recnum");
                LBC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                LEC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                if (Math.Abs(TRCDAR - LBC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Client Totals;                        Beginning: " + 
                        TRCDAR.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LBC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(TRJBAL - LEC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Client Totals;                           Ending: " + 
                        TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LEC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                Application.DoEvents();
                Label1.Text = "Auditing vendors with no ledger activity...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                TT = "recnum,begbal,endbal";
                SQL = "Select " + TT + " from actpay order by actpay.recnum";
                string[] actpayRECORD = new string[4];
                RowData _actpayRecord = MiddleMan.ReadData( transaction , SQL);
                // Every vendor is read, and those found in VND are left alone by the check below.
                List<string> _actpayRecords = _actpayRecord.GetFieldData();

                TRCDAR = 0;
                TRJBAL = 0;
                foreach (string DATAREC in _actpayRecords)
                {
                    actpayRECORD = MBString.ConvertToStringArray(DATAREC);
                    // Vendors are looked up in VND with Str_Sch_Str rather than the tab-wrapped
                    // IndexOf used for the other lists. A result of 0 is taken to mean the vendor
                    // had no ledger activity.
                    if (MBString.Str_Sch_Str(VND, actpayRECORD[1].Trim()) == 0)
                    {
                        TRCDCR = MBString.Str_Num_Val(actpayRECORD[1]);
                        TRCDAR = MBString.Str_Num_Val(actpayRECORD[2]);
                        TRJBAL = MBString.Str_Num_Val(actpayRECORD[3]);
                        if (TRJBAL != TRCDAR)
                        {
                            if (isDoingRepair)
                            {
                                // The repair copies the vendor's begbal into endbal, keyed by the
                                // vendor's recnum.
                                MiddleMan.IsUpdatedField(transaction, "actpay", "endbal", TRCDAR.ToString(), TRCDCR.ToString(), "recnum", false);
                            }
                            else
                            {
                                TTLERR += 1;
                                genWriter.WriteLine("Vendor# " + TRCDCR.ToString().PadLeft(10) + "               Ending Balance: " + TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + 
                                    "     Audit: " + TRCDAR.ToString("##,###,###,##0.00").PadLeft(17));
                            }
                        }
                    }
                    Application.DoEvents();
                }
                Label1.Text = "Reading payable invoices...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                // Open payable invoices (status below 4) are summed per vendor and compared with
                // the vendor's ending balance, using the same group-break pattern as jobs.
                TT = "acpinv.vndnum,acpinv.invbal,actpay.endbal";
                // This uses the same grouping as jobs and clients, over payable invoices joined to
                // actpay.
                SQL = "Select " + TT + " from acpinv,actpay,acpinv inner join actpay on acpinv.vndnum = actpay.recnum where acpinv.status < 4 order by acpinv.vndnum";
                RowData _acpinv = MiddleMan.ReadData( transaction , SQL);
                List<string> _acpinvRows = _acpinv.GetFieldData();

                if (_acpinvRows.Count > 0)
                {
                    ititit1 = 0;
                    while (ititit1 < _acpinvRows.Count())
                    {
                        _3records = MBString.ConvertToStringArray(_acpinvRows[ititit1]);
                        // TRCDCR holds the group's vendor number, TRJBAL the key of the row just
                        // loaded, and TRCDAR the vendor's endbal from the first row.
                        TRCDCR = MBString.Str_Num_Val(_3records[1]);
                        TRJBAL = TRCDCR;
                        TR2 = 0;
                        TRCDAR = MBString.Str_Num_Val(_3records[3]);
                        Label1.Text = "Auditing invoices to vendors...";
                        Label2.Text = "               Vendor# " + TRCDCR.ToString();
                        Application.DoEvents();

                        while (TRJBAL == TRCDCR)
                        {
                            TR2 += MBString.Str_Num_Val(_3records[2]);
                            ititit1 += 1;
                            if (ititit1 == _acpinvRows.Count())
                            {
                                TRJBAL = -1;
                            }
                            else
                            {

                                _3records = MBString.ConvertToStringArray(_acpinvRows[ititit1]);
                                TRJBAL = MBString.Str_Num_Val(_3records[1]);
                            }
                            Application.DoEvents();
                        }
                        // Example: open payable invoices of 250.00 and 750.00 must match a vendor
                        // ending balance of 1,000.00 within 0.004.
                        if (Math.Abs(TR2 - TRCDAR) > 0.004M)
                        {
                            TTLERR += 1;
                            genWriter.WriteLine("Vendor# " + TRCDCR.ToString().PadLeft(10) + "               Ending Balance: " + TRCDAR.ToString("##,###,###,##0.00").PadLeft(17) 
                                + "  Invoices: " + TR2.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                        // VNDINV lists the vendors with open invoices for the zero-balance check
                        // that follows.
                        VNDINV += TRCDCR.ToString().Trim() + "\t";
                        Application.DoEvents();
                    }
                }
                TT = "recnum,endbal";
                SQL = "Select " + TT + " from actpay order by actpay.recnum";
                RowData _actpay = MiddleMan.ReadData( transaction , SQL);
                List<string> _actpays = _actpay.GetFieldData();

                TRJBAL = 0;
                TR2 = 0;
                foreach (string DATAREC in _actpays)
                {
                    _2records = MBString.ConvertToStringArray(DATAREC);
                    HOLD = "\t" + _2records[1].Trim() + "\t";
                    if (("\t" + VNDINV + "\t").IndexOf(HOLD) == -1)
                    {
                        TRCDCR = MBString.Str_Num_Val(_2records[1]);
                        Label2.Text = "               Vendor# " + TRCDCR.ToString();
                        Application.DoEvents();
                        TRJBAL = MBString.Str_Num_Val(_2records[2]);
                        if (TRJBAL != 0)
                        {
                            TTLERR += 1;
                            // Nothing in this loop adds to TR2, so the Invoices column on these
                            // lines shows 0.00.
                            genWriter.WriteLine("Vendor# " + TRCDCR.ToString().PadLeft(10) + "               Ending Balance: " + TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + 
                                "  Invoices: " + TR2.ToString("##,###,###,##0.00").PadLeft(17));
                        }
                    }
                    Application.DoEvents();
                }
                Label1.Text = "Auditing vendor totals...";
                Label2.Text = "";
                Application.DoEvents();
                TT = "actpay.begbal,actpay.endbal";
                SQL = "Select " + TT + " from actpay order by actpay.recnum";
                string[] actpayTotalRECORD = new string[3];
                RowData _actpayTotal = MiddleMan.ReadData( transaction , SQL);
                List<string> _actpayTotalRows = _actpayTotal.GetFieldData();

                TRCDAR = 0;
                TRJBAL = 0;
                foreach (string DATAREC in _actpayTotalRows)
                {
                    actpayTotalRECORD = MBString.ConvertToStringArray(DATAREC);
                    TRCDAR += MBString.Str_Num_Val(actpayTotalRECORD[1]);
                    TRJBAL += MBString.Str_Num_Val(actpayTotalRECORD[2]);
                }
                // Vendor totals are compared with the begbal and endbal of the LgrDed[6] control
                // account.
                HOLD = MiddleMan.GetField(transaction, "lgract", "begbal,endbal", LedgerProps.LgrDed[6].ToString(), "recnum");
                LBC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                LEC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                if (Math.Abs(TRCDAR - LBC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Vendor Totals;                        Beginning: " + 
                        TRCDAR.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LBC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(TRJBAL - LEC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Vendor Totals;                           Ending: " + 
                        TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LEC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                Application.DoEvents();
                Label1.Text = "Auditing equipment with no ledger activity...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                // Each equipment record holds three separate balance pairs: capital, depreciation
                // and loan. Each pair is checked on its own against the list built for its own
                // control account. Fields are 1 recnum, then 2 and 3, 4 and 5, and 6 and 7 as the
                // beginning and ending values of each pair.
                TT = "recnum,begcap,capend,begdep,depend,beglon,lonend";
                SQL = "Select " + TT + " from eqpmnt order by eqpmnt.recnum";
                string[] eqpmntRECORD = new string[8];
                RowData _eqpmntRecord = MiddleMan.ReadData( transaction , SQL);
                // Every equipment record is read, and each row goes through all three pair checks.
                List<string> _eqpmntRecords = _eqpmntRecord.GetFieldData();

                foreach (string DATAREC in _eqpmntRecords)
                {
                    eqpmntRECORD = MBString.ConvertToStringArray(DATAREC);
                    // For this row, TRCDCR is the recnum, TRCDAR and TRJBAL are the capital pair,
                    // TTL3AR and balace are the depreciation pair, and TTL3CR and TTL2CR are the
                    // loan pair, with the beginning value first in each pair.
                    TRCDCR = MBString.Str_Num_Val(eqpmntRECORD[1]);
                    TRCDAR = MBString.Str_Num_Val(eqpmntRECORD[2]);
                    TRJBAL = MBString.Str_Num_Val(eqpmntRECORD[3]);
                    TTL3AR = MBString.Str_Num_Val(eqpmntRECORD[4]);
                    balace = MBString.Str_Num_Val(eqpmntRECORD[5]);
                    TTL3CR = MBString.Str_Num_Val(eqpmntRECORD[6]);
                    TTL2CR = MBString.Str_Num_Val(eqpmntRECORD[7]);
                    // Each of the three checks uses its own list. Equipment with capital activity
                    // but no loan activity still has its loan pair checked here.
                    EQPMT = "\t" + EQK + "\t";
                    HOLD = "\t" + TRCDCR.ToString().Trim() + "\t";
                    if (EQPMT.IndexOf(HOLD) == -1)
                    {
                        // Without activity, ending capital must equal beginning capital, and a
                        // repair copies begcap into capend.
                        if (TRJBAL != TRCDAR)
                        {
                            if (isDoingRepair)
                            {
                                MiddleMan.IsUpdatedField(transaction, "eqpmnt", "capend", TRCDAR.ToString(), TRCDCR.ToString(), "recnum", false);
                            }
                            else
                            {
                                TTLERR += 1;
                                genWriter.WriteLine("Equip#  " + TRCDCR.ToString().PadLeft(10) + "               Ending Capital: " + TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + 
                                    "     Audit: " + TRCDAR.ToString("##,###,###,##0.00").PadLeft(17));
                            }
                        }
                    }
                    EQPMT = "\t" + EDK + "\t";
                    HOLD = "\t" + TRCDCR.ToString().Trim() + "\t";
                    if (EQPMT.IndexOf(HOLD) == -1)
                    {
                        // Here balace holds depend and TTL3AR holds begdep, and a repair copies
                        // begdep into depend.
                        if (balace != TTL3AR)
                        {
                            if (isDoingRepair)
                            {
                                MiddleMan.IsUpdatedField(transaction, "eqpmnt", "depend", TTL3AR.ToString(), TRCDCR.ToString(), "recnum", false);
                            }
                            else
                            {
                                TTLERR += 1;
                                genWriter.WriteLine("Equip#  " + TRCDCR.ToString().PadLeft(10) + "                Ending Deprec: " + balace.ToString("##,###,###,##0.00").PadLeft(17) + 
                                    "     Audit: " + TTL3AR.ToString("##,###,###,##0.00").PadLeft(17));
                            }
                        }
                    }
                    EQPMT = "\t" + EQL + "\t";
                    HOLD = "\t" + TRCDCR.ToString().Trim() + "\t";
                    if (EQPMT.IndexOf(HOLD) == -1)
                    {
                        // Here TTL2CR holds lonend and TTL3CR holds beglon, and a repair copies
                        // beglon into lonend.
                        if (TTL2CR != TTL3CR)
                        {
                            if (isDoingRepair)
                            {
                                MiddleMan.IsUpdatedField(transaction, "eqpmnt", "lonend", TTL3CR.ToString(), TRCDCR.ToString(), "recnum", false);
                            }
                            else
                            {
                                TTLERR += 1;
                                genWriter.WriteLine("Equip#  " + TRCDCR.ToString().PadLeft(10) + "                  Ending Loan: " + TTL2CR.ToString("##,###,###,##0.00").PadLeft(17) + 
                                    "     Audit: " + TTL3CR.ToString("##,###,###,##0.00").PadLeft(17));
                            }
                        }
                    }
                    Application.DoEvents();
                }
                Label1.Text = "Auditing equipment totals...";
                Label2.Text = "";
                Application.DoEvents();
                if (LedgerProps.StopAudit)
                {
                    goto ledgerExit;
                }
                // The equipment totals are compared pair by pair with the LgrDed[4], LgrDed[5] and
                // LgrDed[7] control accounts.
                TT = "eqpmnt.begcap,eqpmnt.capend,eqpmnt.begdep,eqpmnt.depend,eqpmnt.beglon,eqpmnt.lonend";
                SQL = "Select " + TT + " from eqpmnt order by eqpmnt.recnum";
                string[] eqpmntTotalRECORD = new string[7];
                RowData _eqpmntTotal = MiddleMan.ReadData( transaction , SQL);
                List<string> _eqpmntTotalRows = _eqpmntTotal.GetFieldData();

                // Only the capital sums are reset here. The depreciation and loan sums start from
                // the 0 they were declared with.
                TRCDAR = 0;
                TRJBAL = 0;
                foreach (string DATAREC in _eqpmntTotalRows)
                {
                    eqpmntTotalRECORD = MBString.ConvertToStringArray(DATAREC);
                    TRCDAR += MBString.Str_Num_Val(eqpmntTotalRECORD[1]);
                    TRJBAL += MBString.Str_Num_Val(eqpmntTotalRECORD[2]);
                    DEPBEG += MBString.Str_Num_Val(eqpmntTotalRECORD[3]);
                    DEPEND += MBString.Str_Num_Val(eqpmntTotalRECORD[4]);
                    LONBEG += MBString.Str_Num_Val(eqpmntTotalRECORD[5]);
                    LONEND += MBString.Str_Num_Val(eqpmntTotalRECORD[6]);
                }
                Application.DoEvents();
                // Each pair is compared with the begbal and endbal of its own control account row,
                // which is read fresh before each comparison.
                HOLD = MiddleMan.GetField(transaction, "lgract", "begbal,endbal", LedgerProps.LgrDed[4].ToString(), "recnum");
                LBC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                LEC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                if (Math.Abs(TRCDAR - LBC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Equip Totals - Capital;               Beginning: " + 
                        TRCDAR.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LBC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(TRJBAL - LEC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Equip Totals - Capital;                  Ending: " + 
                        TRJBAL.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LEC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                HOLD = MiddleMan.GetField(transaction, "lgract", "begbal,endbal", LedgerProps.LgrDed[5].ToString(), "recnum");
                LBC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                LEC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                if (Math.Abs(DEPBEG - LBC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Equip Totals - Deprec;                Beginning: " + 
                        DEPBEG.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LBC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(DEPEND - LEC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Equip Totals - Deprec;                   Ending: " + 
                        DEPEND.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LEC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                HOLD = MiddleMan.GetField(transaction, "lgract", "begbal,endbal", LedgerProps.LgrDed[7].ToString(), "recnum");
                LBC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                LEC = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HOLD, "\t"));
                if (Math.Abs(LONBEG - LBC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Equip Totals - Loan;                  Beginning: " + 
                        LONBEG.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LBC.ToString("##,###,###,##0.00").PadLeft(17));
                }
                if (Math.Abs(LONEND - LEC) > 0.004M)
                {
                    TTLERR += 1;
                    genWriter.WriteLine("Equip Totals - Loan;                     Ending: " + 
                        LONEND.ToString("##,###,###,##0.00").PadLeft(17) + "    Ledger: " + LEC.ToString("##,###,###,##0.00").PadLeft(17));
                }

                // The payroll adjustment section comes last and is sorted by record number. Each
                // listed record adds one to TTLERR, so a ledger whose only problem is these
                // adjustments still keeps its report.
                if (tlpr2xx.Count > 0)
                {
                    // Two blank lines separate this section only when earlier sections wrote
                    // something.
                    if (TTLERR > 0)
                    {
                        genWriter.WriteLine("");
                        genWriter.WriteLine("");
                    }
                    // The explanatory text is written once, ahead of the listed records.
                    genWriter.WriteLine("Some payroll transactions include very large Adjustment amounts resulting");
                    genWriter.WriteLine("from an issue related to undoing payroll computations. Additional unwanted");
                    genWriter.WriteLine("amounts were posted to the expense accounts when recomputing and posting");
                    genWriter.WriteLine("the payroll.");
                    genWriter.WriteLine("");
                    genWriter.WriteLine("To correct these transactions, recall any one of the following records");
                    genWriter.WriteLine("in the 1-3 Journal Transactions window. When Sage 100 Contractor displays");
                    genWriter.WriteLine("a message asking if you want to correct these records automatically,");
                    genWriter.WriteLine("select Yes.");
                    genWriter.WriteLine("");

                    // Sorting by record number fixes the listing order, whatever order the lines
                    // were met in during the ledger walk.
                    var sorted = tlpr2xx.OrderBy(x => x.Key);

                    foreach (var item in sorted)
                    {
                        TTLERR += 1;
                        // Each record prints its number and its adjustment amount, right-aligned
                        // in 14 characters.
                        genWriter.WriteLine("          Record: " + item.Key.ToString().PadLeft(10) + "               Adjustment: " + item.Value.ToString("###,###,##0.00").PadLeft(14));
                    }

                }


                Application.DoEvents();
                // The writer must be disposed before the file is deleted or returned. Otherwise
                // the file can still be locked, or its last lines not yet written.
                genWriter.Dispose();

                // A repair run keeps no report, because mismatches were written back to the
                // balances rather than logged.
                if (isDoingRepair)
                {
                    // The report is deleted and 0 is returned after a repair run, so a repair's
                    // result carries no count of what was changed.
                    MBFile.Delete(ledgerFileOutRefactored);
                    return 0;
                }
                else
                {
                    // Only a report with at least one problem is kept, and the count returned is
                    // the number of times TTLERR was raised during the run.
                    if (TTLERR == 0)
                    {
                        MBFile.Delete(ledgerFileOutRefactored);
                    }
                    // The cursor is set back to the default before the count is returned.
                    Cursor.Current = Cursors.Default;
                    return TTLERR;
                }

            }
            catch (Exception err)
            {
                // The exception is logged before the jump, so it is recorded even when it is not
                // thrown again.
                Sage.Diagnostics.Log.Exception(err, "", "");
                // The as cast gives null for any exception that is not a database exception, and
                // only a non-null value is thrown again after the cleanup.
                databaseError = err as NorveTor.SQL.Exceptions.SQLException;
                goto ledgerExit;
            }

        // Reached on a stop request, missing fiscal year definitions or an exception. It discards
        // any partial report and returns 0, or throws a database error again.
        ledgerExit:
            Label1.Text = "";
            Label2.Text = "";
            Application.DoEvents();

            // genWriter is null when the failure happened before it was created. The resulting
            // exception is caught and logged here so that the method still returns.
            try
            {
                genWriter.Dispose();
                // The partial report is deleted once the writer is released. If Dispose throws,
                // the delete is skipped and the exception is logged.
                MBFile.Delete(ledgerFileOutRefactored);
            }
            catch (Exception cleanupErr)
            {
                Sage.Diagnostics.Log.Exception(cleanupErr, "", "");
            }
            // Throwing again after the cleanup means the caller sees database failures as
            // exceptions rather than as a result of 0.
            if (databaseError != null)
            {
                throw databaseError;
            }
            // A stop, missing fiscal years or a non-database exception all end here with 0.
            return 0;
        }
    }
}
