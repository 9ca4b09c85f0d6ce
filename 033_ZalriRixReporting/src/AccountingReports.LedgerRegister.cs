/*
 * Prints the General Ledger Register: it reads the selected ledger accounts, works out each
 * account's beginning balance for the chosen period range, and lists that account's posted
 * transactions with a running balance, account totals and, at the end, grand totals. Every printed
 * row goes through ReportUtilities.Rpt_Usg_Str, which also feeds spreadsheet output; the GUIDs it
 * hands back are chained into cell formulas so exported totals and balances refer to the cells
 * above them. Report state moves between calls through the shared reportHeader and lineCount refs,
 * GlobalValues flags, and the static mDrillDownController. Cancellation is polled through
 * PrintingStopLight.IsRed once per account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using Sage.Diagnostics;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        //=— Rpt02040031 ——— print the General Ledger Register —————————————————————————
        public static void Rpt02040031(string[] RptLns)
        {
            // Forwards to the two-argument overload with no drill-down controller, so the
            // CodedReportMiracleWorker calls below receive null.
            Rpt02040031(RptLns, null);
        }

        /// <summary>
        /// Builds the whole register in one pass over the accounts. Rows are written in a fixed
        /// order: account header, beginning balance, detail lines, account totals, then grand
        /// totals and an optional job-security notice.
        /// </summary>
        public static void Rpt02040031(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The one connection is used for every query and lookup in the report and is disposed
            // when the using block ends, including on the early returns.
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string accountQuery = string.Empty;
                // Per-account debit (index 1) and credit (index 2) sums. They are reset after each
                // printed account.
                decimal[] accountTotals = new decimal[3];
                // Grand total debit, credit and balance sit at indexes 1 to 3, matching the
                // 1-based field layout used by Rpt_Usg_Str.
                string[] grandTotalFields = new string[4];
                decimal[] grandTotals = new decimal[4];
                string reportHeader = string.Empty;
                string headerRemaining = string.Empty;
                int lineCount = 0;
                string fieldNames = string.Empty;
                int startPeriod = 0;
                int endPeriod = 0;
                int startYear = 0;
                int endYear = 0;
                string bottomRows = string.Empty;
                int bottomRowIndex = 0;
                // Counts transactions skipped for job security across the whole report, not per
                // account.
                int blockedCount = 0;
                // These three strings grow by one "+" GUID reference per printed account and
                // become the grand total row's spreadsheet formulas.
                string debitTotalFormula = string.Empty;
                string creditTotalFormula = string.Empty;
                string balanceTotalFormula = string.Empty;
                // Stored in a static field so every drill-down call in this run uses the same
                // controller.
                mDrillDownController = drillDownController;
                try
                {
                    // A nonzero result from the period check ends the report quietly, without an
                    // exception and without Rpt_End_Rpt.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }

                    reportHeader = GlobalValues.RptHdr;
                    headerRemaining = GlobalValues.RptHdr;
                    // Walks the header text line by line. Each pass adds the numeric tab-separated
                    // value picked by Str_Nxt_Str(3, ...) to lineCount and then moves past the
                    // line ending. The loop relies on these calls shortening headerRemaining until
                    // it is empty.
                    while (headerRemaining.Length > 0)
                    {
                        lineCount = (int)(lineCount + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref headerRemaining, "\t")));
                        MBString.Str_Nxt_Str(2, ref headerRemaining, GlobalValues.CrtLnf);
                    }

                    // IndexOf plus one gives a 1-based position, so 0 means the SQL has no period
                    // filter. If the column is found at index 40, periodPosition is 41.
                    int periodPosition = GlobalValues.RptSql.ToUpper().IndexOf("LGRTRN.ACTPRD") + 1;
                    if (periodPosition > 0)
                    {
                        // When the saved SQL filters by period, the account query keeps only the
                        // text before WHERE. Rpt_Whr_Rpt supplies a new account-number where
                        // clause, and rows are ordered by lgract.recnum. The period filter is
                        // applied per account in the transaction query instead.
                        int wherePosition = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
                        string whereClause = string.Empty;
                        ReportUtilities.Rpt_Whr_Rpt(connection, "lgract.recnum", ref whereClause, true);
                        accountQuery = ReportUtilities.BuildNewQuery(GlobalValues.RptSql.Substring(0, wherePosition - 1), whereClause, " order by lgract.recnum");
                    }

                    // The field list is assembled only so Rpt_Chk_Scr can check it. The actual
                    // queries below use accountQuery and transactionFieldList.
                    string fieldList = GlobalValues.AllFld;
                    fieldList += ",lgract.begbal";
                    // RptCk2 == 1 takes the description from the transaction line (lgtnln) rather
                    // than the transaction header (lgrtrn). The same choice is repeated in
                    // transactionFieldList.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        fieldList += ",lgtnln.dscrpt";
                    }
                    else
                    {
                        fieldList += ",lgrtrn.dscrpt";
                    }
                    fieldList += ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.payee1,lgtnln.subact";
                    fieldList += ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme";
                    string calculatedFields = StandardReports.Rpt_Fld_Clc();
                    string whereFields = StandardReports.Rpt_Whr_Fld();
                    fieldList = fieldList + calculatedFields + whereFields;
                    // A -1 result sets the stop light and returns, so the account loop never
                    // starts.
                    if (StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    if (string.IsNullOrEmpty(accountQuery))
                    {
                        accountQuery = GlobalValues.RptSql;
                    }

                    // fieldNames is filled here and reused later when account rows are printed
                    // through RptLns[2] and RptLns[4].
                    RowData accountRows = MiddleMan_Extensions.ReadData(connection, accountQuery, false, out fieldNames, false, false);
                    List<string> accountRecords = accountRows.GetFieldData();
                    // An empty account set stops printing and throws. The matching catch below
                    // logs the exception and rethrows it.
                    if (accountRecords.Count == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // All three arrays are used from index 1. Index 0 stays unset.
                    string[] accountHeaderFields = new string[3];
                    string[] detailFields = new string[9];
                    string[] accountTotalFields = new string[4];

                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out startPeriod, out startYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out endPeriod, out endYear);
                    // No start period selected means a full-year report: periods 1 to 12 of the
                    // current fiscal year. The selections are written back so
                    // GetPeriodYearBetweenCriteria at the transaction query uses the same range.
                    if (startPeriod == 0)
                    {
                        startYear = ReportUtilities.GetCurrentFiscalYear();
                        endYear = startYear;
                        startPeriod = 1;
                        endPeriod = 12;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    foreach (string accountRecord in accountRecords)
                    {
                        string[] accountFields = MBString.ConvertToStringArray(accountRecord);
                        // Lets the UI process messages once per account so a cancel can set
                        // PrintingStopLight.IsRed. A cancel returns without Rpt_End_Rpt.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Account fields are read by 1-based index: 1 is the account number, 2 its
                        // name, and 3 the value that picks the balance sign.
                        decimal accountNumber = MBString.Str_Num_Val(accountFields[1]);
                        int balanceSign;
                        // The sign turns debit-minus-credit into this account's natural balance
                        // direction. A field 3 value of exactly 1 gives +1. Any other value,
                        // including blank, gives -1.
                        if (MBString.Str_Num_Val(accountFields[3]) == decimal.One)
                        {
                            balanceSign = 1;
                        }
                        else
                        {
                            balanceSign = -1;
                        }

                        // The lookup returns begbal, acttyp and jobsub tab-separated. Only the
                        // first two are read, in that order.
                        string accountData = MiddleMan.GetField(connection, "lgract", "begbal,acttyp,jobsub", accountNumber.ToString(), "recnum");
                        decimal accountBeginningBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref accountData, "\t"));
                        int accountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref accountData, "\t"));
                        decimal beginningBalance;
                        // Accounts with type below 11 take the closing balance of the period just
                        // before the range. Other accounts have their beginning balance built by
                        // AccumulateAccountBeginningBalance. Example: startPeriod 4 of year Y
                        // reads period 3 of Y, while startPeriod 1 reads period 12 of Y-1.
                        if (accountType < 11)
                        {
                            if (startPeriod == 1)
                            {
                                // One exception applies for period 1. If the account is
                                // GlobalValues.LgrDed[9] and the prior year is the period-zero
                                // year, the stored lgract.begbal is used, because no prior-year
                                // period balance is read for it.
                                if (accountNumber == GlobalValues.LgrDed[9] && startYear - 1 == ReportUtilities.GetPeriodZeroYear(connection))
                                {
                                    beginningBalance = accountBeginningBalance;
                                }
                                else
                                {
                                    beginningBalance = GetAccountPeriodBalance(connection, accountNumber, 12, startYear - 1);
                                }
                            }
                            else
                            {
                                beginningBalance = GetAccountPeriodBalance(connection, accountNumber, startPeriod - 1, startYear);
                            }
                        }
                        else
                        {
                            beginningBalance = AccumulateAccountBeginningBalance(connection, accountNumber, startPeriod, startYear);
                        }

                        // Header field 1 is "number name" with both parts trimmed. The
                        // "(Continued)" copy is kept for reprinting the header after a page break.
                        accountHeaderFields[1] = accountFields[1].Trim() + " " + accountFields[2].Trim();
                        string continuedHeader = accountHeaderFields[1] + " (Continued)";
                        // Field 2 carries the formatted beginning balance printed on the
                        // balance-forward row.
                        accountHeaderFields[2] = MBString.Str_Fmt_Cur(beginningBalance);

                        string transactionFieldList;
                        // Both branches select the same eleven columns in the same order, so
                        // transactionFields indexes 1 to 11 line up with them. Only the
                        // description source differs.
                        if (GlobalValues.RptCk2 == 1)
                        {
                            transactionFieldList = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.payee1,lgtnln.subact,lgrtrn.srcnum,lgrtrn.lgrrec,lgrtrn.vndnum";
                        }
                        else
                        {
                            transactionFieldList = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.payee1,lgtnln.subact,lgrtrn.srcnum,lgrtrn.lgrrec,lgrtrn.vndnum";
                        }
                        string periodCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                        // Only transactions whose lgrtrn.status is below 3 and whose period falls
                        // in the selected range are listed for this account.
                        string transactionQuery = "Select " + transactionFieldList + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + accountNumber.ToString() + " And lgrtrn.status < 3 And " + periodCriteria;
                        // RptOpt 2 orders detail lines by transaction date. Any other value orders
                        // them by transaction record number, which sets the order of the running
                        // balance.
                        if (GlobalValues.RptOpt == 2)
                        {
                            transactionQuery += " order by lgrtrn.trndte";
                        }
                        else
                        {
                            transactionQuery += " order by lgrtrn.recnum";
                        }

                        RowData transactionRows = MiddleMan_Extensions.ReadData(connection, transactionQuery, true, false);
                        List<string> transactionRecords = transactionRows.GetFieldData();
                        // An account with no transactions in range is still printed, showing only
                        // its beginning and ending balance, unless RptCk1 is nonzero.
                        if (transactionRecords.Count > 0 || GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", RptLns, GlobalValues.RptHdr, ref reportHeader, ref lineCount);
                            // Prints the account header and balance-forward row. The returned GUID
                            // is the balance cell that the first detail row's balance formula
                            // refers to.
                            ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*lgract,lgtnln*balfwd", RptLns[1], accountHeaderFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr, "lgtnln*balfwd");
                            string balanceGuid = ReportUtilities.GetLastReportGUID();
                            bool firstDetail = true;
                            // Registers drill-down on account number for the header row just
                            // written. bottomRowIndex is advanced by reference and shared with
                            // later calls.
                            bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, reportHeader, ref bottomRowIndex);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRows, mDrillDownController, ref bottomRowIndex, "lgract.recnum", "lgtnln*lgract", "", "", false);
                            ReportUtilities.Rpt_Usg_Str(connection, fieldNames, RptLns[2], accountFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr);
                            // The running balance starts at the beginning balance and is also the
                            // account's ending balance after the loop.
                            decimal runningBalance = beginningBalance;
                            string firstDebitGuid = string.Empty;
                            string lastDebitGuid = string.Empty;
                            string firstCreditGuid = string.Empty;
                            string lastCreditGuid = string.Empty;
                            string balanceFormula = string.Empty;

                            foreach (string transactionRecord in transactionRecords)
                            {
                                string[] transactionFields = MBString.ConvertToStringArray(transactionRecord);
                                bool blocked = false;
                                // Job security is checked only for restricted users. The first
                                // check uses the lgrrec column (field 10). The second runs only if
                                // the first passes, and uses the account and field 8.
                                if (GlobalValues.UserSubjectToJobLevelSecurity)
                                {
                                    decimal ledgerRecord = MBString.Str_Num_Val(transactionFields[10]);
                                    if (JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(connection, ledgerRecord, true))
                                    {
                                        blocked = true;
                                    }
                                    else
                                    {
                                        decimal sourceNumber = MBString.Str_Num_Val(transactionFields[8]);
                                        blocked = LedgerRecordViolatesJobSecurity(connection, accountNumber, sourceNumber, ledgerRecord);
                                    }
                                }

                                // A blocked line is left out of the running balance and the
                                // totals, and is only counted for the closing notice.
                                if (blocked)
                                {
                                    blockedCount++;
                                    continue;
                                }

                                detailFields[1] = transactionFields[1];
                                detailFields[2] = transactionFields[2];
                                detailFields[3] = transactionFields[3];
                                detailFields[4] = transactionFields[4];
                                string drillDownField = "";
                                // Field 9 (lgrtrn.srcnum) picks how detail column 5 is filled. The
                                // result is a "number - name" label from a related table, the
                                // payee text, or blank. Each lookup that finds a name also sets
                                // which record drill-down should open.
                                int sourceType = (int)MBString.Str_Num_Val(transactionFields[9]);
                                switch (sourceType)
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
                                            // Reads the vendor name for the number in field 11.
                                            // When a name comes back, field 11 trimmed plus the
                                            // name gives something like "102 - name"; otherwise
                                            // column 5 falls back to the payee (field 7).
                                            string vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", MBString.Str_Num_Val(transactionFields[11]).ToString(), "recnum");
                                            if (vendorName.Length > 0)
                                            {
                                                detailFields[5] = transactionFields[11].Trim() + " - " + vendorName;
                                                drillDownField = "actpay.recnum";
                                            }
                                            else
                                            {
                                                detailFields[5] = transactionFields[7];
                                            }
                                            break;
                                        }
                                    case 5:
                                    case 6:
                                    case 7:
                                    case 8:
                                    case 9:
                                        {
                                            // Finds the job through the acrinv row whose lgrrec
                                            // matches field 10, then reads the job name. A missing
                                            // job or name leaves column 5 blank with no
                                            // drill-down.
                                            string jobNumber = MiddleMan.GetField(connection, "acrinv", "jobnum", MBString.Str_Num_Val(transactionFields[10]).ToString(), "lgrrec");
                                            if (jobNumber.Length > 0)
                                            {
                                                string jobName = MiddleMan.GetField(connection, "actrec", "jobnme", jobNumber, "recnum");
                                                if (jobName.Length > 0)
                                                {
                                                    detailFields[5] = jobNumber + " - " + jobName;
                                                    drillDownField = "actrec.recnum";
                                                }
                                                else
                                                {
                                                    detailFields[5] = "";
                                                }
                                            }
                                            else
                                            {
                                                detailFields[5] = "";
                                            }
                                            break;
                                        }
                                    case 11:
                                    case 12:
                                    case 13:
                                        {
                                            // Same two-step lookup through acpinv by lgrrec to
                                            // reach a vendor name. Either lookup coming back empty
                                            // blanks column 5.
                                            string vendorNumber = MiddleMan.GetField(connection, "acpinv", "vndnum", MBString.Str_Num_Val(transactionFields[10]).ToString(), "lgrrec");
                                            if (vendorNumber.Length > 0)
                                            {
                                                string vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", vendorNumber, "recnum");
                                                if (vendorName.Length > 0)
                                                {
                                                    detailFields[5] = vendorNumber + " - " + vendorName;
                                                    drillDownField = "actpay.recnum";
                                                }
                                                else
                                                {
                                                    detailFields[5] = "";
                                                }
                                            }
                                            else
                                            {
                                                detailFields[5] = "";
                                            }
                                            break;
                                        }
                                    // These source types always show the payee text, with no
                                    // drill-down target.
                                    case 16:
                                    case 17:
                                        detailFields[5] = transactionFields[7];
                                        break;
                                    case 22:
                                        {
                                            // Finds the client through the srvinv row whose lgrrec
                                            // matches field 10, then reads the client name.
                                            string clientNumber = MiddleMan.GetField(connection, "srvinv", "clnnum", MBString.Str_Num_Val(transactionFields[10]).ToString(), "lgrrec");
                                            if (clientNumber.Length > 0)
                                            {
                                                string clientName = MiddleMan.GetField(connection, "reccln", "clnnme", clientNumber, "recnum");
                                                if (clientName.Length > 0)
                                                {
                                                    detailFields[5] = clientNumber + " - " + clientName;
                                                    drillDownField = "reccln.recnum";
                                                }
                                                else
                                                {
                                                    detailFields[5] = "";
                                                }
                                            }
                                            else
                                            {
                                                detailFields[5] = "";
                                            }
                                            break;
                                        }
                                    default:
                                        detailFields[5] = "";
                                        break;
                                }

                                // Debit (field 5) and credit (field 6) are printed as returned.
                                // The balance column is computed. Example: sign -1, debit 0,
                                // credit 100 and a prior balance of 500 give (0 - 100) * -1 + 500
                                // = 600.
                                detailFields[6] = transactionFields[5];
                                runningBalance = (MBString.Str_Num_Val(transactionFields[5]) - MBString.Str_Num_Val(transactionFields[6])) * balanceSign + runningBalance;
                                detailFields[7] = transactionFields[6];
                                accountTotals[1] += MBString.Str_Num_Val(transactionFields[5]);
                                accountTotals[2] += MBString.Str_Num_Val(transactionFields[6]);
                                detailFields[8] = MBString.Str_Fmt_Cur(runningBalance);
                                string balanceCellFormula = "lgtnln*balamt" + GlobalValues.CHR164 + "((" + GlobalValues.CHR167 + "lgtnln*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln*crdamt" + GlobalValues.CHR167 + ")*" + balanceSign.ToString() + ")+" + GlobalValues.CHR167 + balanceGuid + GlobalValues.CHR167;
                                if (!GlobalValues.IsExcelOutput && ReportUtilities.Rpt_Test_Lines("3", RptLns, lineCount))
                                {
                                    accountHeaderFields[1] = continuedHeader;
                                    ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*lgract", RptLns[8], accountHeaderFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr);
                                }
                                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*vndjob,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[3], detailFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", balanceCellFormula);
                                // Keeps the last detail row's horizontal formula for the account
                                // total's balance cell. It stays empty if no detail row was
                                // printed.
                                balanceFormula = ReportUtilities.GetLastHorizontalFormula();
                                // The three GUIDs come back comma-separated in debit, credit,
                                // balance order. The first row fixes the start of the debit and
                                // credit Sum ranges. Every row moves the range end and makes its
                                // balance cell the one the next row's formula refers to.
                                string detailGuids = ReportUtilities.GetLastReportGUIDs(3);
                                if (firstDetail)
                                {
                                    firstDebitGuid = MBString.Str_Nxt_Stx(ref detailGuids, ",");
                                    lastDebitGuid = firstDebitGuid;
                                    firstCreditGuid = MBString.Str_Nxt_Stx(ref detailGuids, ",");
                                    lastCreditGuid = firstCreditGuid;
                                    balanceGuid = MBString.Str_Nxt_Stx(ref detailGuids, ",");
                                    firstDetail = false;
                                }
                                else
                                {
                                    lastDebitGuid = MBString.Str_Nxt_Stx(ref detailGuids, ",");
                                    lastCreditGuid = MBString.Str_Nxt_Stx(ref detailGuids, ",");
                                    balanceGuid = MBString.Str_Nxt_Stx(ref detailGuids, ",");
                                }
                                // Adds drill-down on transaction number for the detail row. When a
                                // vendor, job or client was resolved, two further calls with the
                                // final flag true add the extra drill-down, the second one
                                // targeting the vndjob column.
                                bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, reportHeader, ref bottomRowIndex);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomRows, mDrillDownController, ref bottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                if (drillDownField.Length > 0)
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomRows, mDrillDownController, ref bottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", true);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomRows, mDrillDownController, ref bottomRowIndex, drillDownField, "lgrtrn*vndjob", "", "", true);
                                }
                            }

                            // Grand totals add each printed account's debits and credits. Index 3
                            // sums the accounts' ending balances.
                            grandTotals[1] += accountTotals[1];
                            grandTotals[2] += accountTotals[2];
                            grandTotals[3] += runningBalance;
                            ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref reportHeader, ref lineCount);
                            accountTotalFields[1] = MBString.Str_Fmt_Cur(accountTotals[1]);
                            accountTotalFields[2] = MBString.Str_Fmt_Cur(accountTotals[2]);
                            accountTotalFields[3] = MBString.Str_Fmt_Cur(runningBalance);
                            // Reprints the account row through RptLns[4] before the totals line,
                            // using the same fieldNames as the header.
                            ReportUtilities.Rpt_Usg_Str(connection, fieldNames, RptLns[4], accountFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr);

                            string accountTotalFormula = string.Empty;
                            // Debit and credit totals become Sum(first..last) over the detail
                            // cells. Entries are joined by CHR177. An account with no detail rows
                            // gets no debit or credit formula.
                            if (firstDebitGuid.Length > 0)
                            {
                                string debitSum = "Sum(" + GlobalValues.CHR167 + firstDebitGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastDebitGuid + GlobalValues.CHR167 + ")";
                                accountTotalFormula = "lgtnln*dbtamt" + GlobalValues.CHR164 + debitSum;
                            }
                            if (firstCreditGuid.Length > 0)
                            {
                                string creditSum = "Sum(" + GlobalValues.CHR167 + firstCreditGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastCreditGuid + GlobalValues.CHR167 + ")";
                                accountTotalFormula = accountTotalFormula + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + creditSum;
                            }
                            if (balanceFormula.Length > 0)
                            {
                                accountTotalFormula = accountTotalFormula + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + balanceFormula;
                            }
                            else
                            {
                                accountTotalFormula = accountTotalFormula + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + balanceGuid + GlobalValues.CHR167;
                            }
                            ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[5], accountTotalFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", accountTotalFormula);

                            // Each account total row's three GUIDs are appended as "+" references,
                            // so the grand total formulas read like "+g1+g2" across accounts.
                            string totalGuids = ReportUtilities.GetLastReportGUIDs(3);
                            string debitTotalGuid = MBString.Str_Nxt_Stx(ref totalGuids, ",");
                            string creditTotalGuid = MBString.Str_Nxt_Stx(ref totalGuids, ",");
                            string balanceTotalGuid = MBString.Str_Nxt_Stx(ref totalGuids, ",");
                            debitTotalFormula = debitTotalFormula + "+" + GlobalValues.CHR167 + debitTotalGuid + GlobalValues.CHR167;
                            creditTotalFormula = creditTotalFormula + "+" + GlobalValues.CHR167 + creditTotalGuid + GlobalValues.CHR167;
                            balanceTotalFormula = balanceTotalFormula + "+" + GlobalValues.CHR167 + balanceTotalGuid + GlobalValues.CHR167;
                            // A new array clears the debit and credit sums before the next
                            // account.
                            accountTotals = new decimal[3];
                            ReportUtilities.Rpt_Usg_Str(connection, fieldNames, RptLns[2], accountFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr);
                        }
                    }

                    // The grand total section runs even if every account was skipped by the RptCk1
                    // test. In that case the totals stay at zero and the formula strings stay
                    // empty.
                    ReportUtilities.Rpt_Wid_Orp(connection, "6,7", RptLns, GlobalValues.RptHdr, ref reportHeader, ref lineCount);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], grandTotalFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr);
                    grandTotalFields[1] = MBString.Str_Fmt_Cur(grandTotals[1]);
                    grandTotalFields[2] = MBString.Str_Fmt_Cur(grandTotals[2]);
                    grandTotalFields[3] = MBString.Str_Fmt_Cur(grandTotals[3]);
                    string grandTotalFormula = string.Empty;
                    // Each grand total formula is added only when at least one account contributed
                    // a GUID, with CHR177 between entries as in the account totals.
                    if (debitTotalFormula.Length > 0)
                    {
                        grandTotalFormula = "lgtnln*dbtamt" + GlobalValues.CHR164 + debitTotalFormula;
                    }
                    if (creditTotalFormula.Length > 0)
                    {
                        grandTotalFormula = grandTotalFormula + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + creditTotalFormula;
                    }
                    if (balanceTotalFormula.Length > 0)
                    {
                        grandTotalFormula = grandTotalFormula + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + balanceTotalFormula;
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[7], grandTotalFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", grandTotalFormula);

                    // The notice's wording follows the count. With one blocked line it reads "* 1
                    // ledger record was blocked due to job security access."
                    if (blockedCount > 0)
                    {
                        string blockedText;
                        if (blockedCount > 1)
                        {
                            blockedText = " ledger records were ";
                        }
                        else
                        {
                            blockedText = " ledger record was ";
                        }
                        grandTotalFields[1] = "* " + blockedCount.ToString() + blockedText + "blocked due to job security access.";
                        ReportUtilities.Rpt_Usg_Str(connection, "jobscr*blkmsg", RptLns[9], grandTotalFields, ref reportHeader, ref lineCount, ref GlobalValues.RptHdr);
                    }

                    // Rpt_End_Rpt is reached only on normal completion. The returns above skip it.
                    ReportUtilities.Rpt_End_Rpt(connection, ref reportHeader);
                }
                catch (CustomErrorException customError)
                {
                    // Known report errors and the empty-result case are logged and passed on as
                    // the same exception type.
                    Log.Exception(customError, "", "");
                    throw customError;
                }
                catch (NoRecordsFoundException noRecords)
                {
                    Log.Exception(noRecords, "", "");
                    throw noRecords;
                }
                catch (Exception ex)
                {
                    // Any other failure is logged, then replaced by a CustomErrorException whose
                    // message starts with "Error in Rpt02040031." followed by the original
                    // message.
                    Log.Exception(ex, "", "");
                    throw new CustomErrorException("Error in Rpt02040031. " + ex.Message);
                }
            }
        }

        public static void Rpt02050021(string[] RptLns)
        {
            // Forwards to the two-argument overload with a null drill-down controller.
            Rpt02050021(RptLns, null);
        }
    }
}
