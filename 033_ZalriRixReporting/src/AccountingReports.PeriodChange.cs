/*
 * Builds the general ledger trial balance report by turning the user's period selection into a
 * filter, adding it to the report's stored query and reading the ledger rows in one pass.
 * Consecutive rows that share a ledger account and subaccount are summed into one line holding
 * debit, credit and net amount. That line is printed with drill-down links back to the matching
 * transactions. Rows whose transactions the user may not see under job-level security are counted
 * and left out of the totals. The report ends with a grand total line and, when rows were left
 * out, a footnote giving their count. The two-argument method does the work, and the one-argument
 * overload passes no drill-down controller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;
using Sage.Diagnostics;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region Rpt02050031  General Ledger Trial Balance
        /// <summary>
        /// Reads its criteria from GlobalValues and ReportObjects, and stores the controller and
        /// drill report file in static fields, so these must be set before it is called. It stops
        /// early when the period check fails, when the screen check fails, or when the user stops
        /// printing. It throws NoRecordsFoundException when the query returns no rows.
        /// </summary>
        public static void Rpt02050031(string[] RptLns,  Controller drillDownController)
        {
            // One connection serves the main query and every per-row lookup, and it is disposed
            // when the report ends or throws.
            using (Connection sqlc = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Only slots 1 to 7 are written; each output line sets the slots it needs before
                // it is printed.
                string[] Cols = new string[9];

                string Q1 = string.Empty;
                string Q2 = string.Empty;
                int Per01 = 0;
                int Per02 = 0;
                string Qrry = "";
                string Part = "";
                string SQL = "";
                int RCnt = 0;
                int RWid = 0;
                int RtFld = 0;
                string DiCr = "";
                string BotDtl = "";
                int RecCnt = 0;
                string RecDsc = "";
                int LedCnt = 0;
                string Fltrs = "";
                string SltrQQ = "";
                string ZQuery = "";
                string CtrSub = "";
                string DrillQry = "";

                decimal ctrt = 0;
                decimal Pctrt = 0;
                decimal AccAct = 0;
                decimal Pccact = 0;
                string ActFld = "";
                decimal Dbt = 0;
                decimal Cdt = 0;
                decimal Dbr = 0;
                decimal TTDbt = 0;
                decimal TTCdt = 0;
                decimal TTDbr = 0;
                string SubDsc = "";
                string SrtOrd = "";
                string strJobSecurityJoinClause = string.Empty;

                // These statics are set before any output so that the drill-down calls below use
                // this report's controller and file.
                mDrillDownController = drillDownController;
                mDrillReportRPF = "02050021.RPF";
                string qryTransactionReportJobSecJoin = string.Empty;


                try
                {
                    // Make sure the period chosen is a real one.
                    if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                    {
                        // The period check has already rejected the selection, so the method
                        // returns without printing anything.
                        return;
                    }

                    int year;
                    int year2;
                    // Each selection holds a period and a year, which are parsed into Per01/year
                    // and Per02/year2.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Per01, out year);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out Per02, out year2);

                    if (GlobalValues.RptCk1 == 1)
                    {
                        // A period-zero report ignores the selected year and asks the database
                        // which year holds period zero.
                        year = ReportUtilities.GetPeriodZeroYear(sqlc);
                    }
                    else if (Per01 == 0) // If the user did not set the period and year selections
                    {
                        // there is no period zero so don't worry about it
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        // With no period chosen, the range defaults to periods 1 through 12 so the
                        // between filter below has two limits.
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // This column list is used only to build the job security join clause, which
                    // is later added to each transaction drill-down filter.
                    qryTransactionReportJobSecJoin = "lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.entdte,lgrtrn.trndte,lgrtrn.trnnum,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status";
                    ReportUtilities.Rpt_Whr_Rpt(sqlc, qryTransactionReportJobSecJoin, ref strJobSecurityJoinClause, true);

                    // Build the select and from clauses first
                    Q2 = GlobalValues.RptSql.Substring(0, GlobalValues.RptSql.ToUpper().IndexOf("WHERE"));

                    // Rpt_Cst_Sql writes the report's custom conditions into Q1 by reference; Q1
                    // may or may not begin with a WHERE and may end with an ORDER BY.
                    ReportUtilities.Rpt_Cst_Sql(sqlc, "lgrtrn.recnum,lgtnln.lgract,lgtnln.subact,lgrtrn.srcnum,lgrtrn.entdte,lgrtrn.trndte,lgrtrn.trnnum,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status", ref Q1);

                    SQL = "";
                    // The where clause should include the period/year filter
                    if (GlobalValues.RptCk1 == 1) // Just needs a single filter for Per-zero reports
                    {
                        // The period-zero filter tests only the period number and the year
                        // returned by GetPeriodZeroYear.
                        SQL = "lgrtrn.actprd = 0 And lgrtrn.postyr = " + year.ToString();

                        if (GlobalValues.RepSel.Length == 0)
                        {
                            // The selection text shown on the report always starts with the period
                            // description, and any earlier filter text follows after a comma.
                            GlobalValues.RepSel = "Period Zero";
                        }
                        else
                        {
                            GlobalValues.RepSel = "Period Zero," + GlobalValues.RepSel;
                        }
                    }
                    else
                    {
                        // SQL holds the period filter by itself and is reused later as the period
                        // part of every drill-down filter.
                        SQL = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                        // Set the filters to display on the report
                        string FromPeriod = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
                        string ToPeriod = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection2);
                        if (GlobalValues.RepSel.Length == 0)
                        {
                            GlobalValues.RepSel = "Period " + FromPeriod + " to " + ToPeriod;
                        }
                        else
                        {
                            GlobalValues.RepSel = "Period " + FromPeriod + " to " + ToPeriod + ", " + GlobalValues.RepSel;
                        }

                    }

                    // The period filter has to go before any ORDER BY. For example, "WHERE a = 1
                    // ORDER BY b" becomes "WHERE a = 1 And <period filter> ORDER BY b".
                    if (Q1.ToUpper().Contains("WHERE"))
                    {
                        int bok = Q1.ToUpper().IndexOf(" ORDER BY");
                        if (bok > -1)
                        {
                            string order = Q1.Substring(bok);
                            string clauses = Q1.Substring(0, bok);
                            Q1 = clauses + " And " + SQL + order;
                        }
                        else
                        {
                            Q1 = Q1 + " And " + SQL;
                        }
                    }
                    else
                    {
                        // With no WHERE in Q1, the period filter becomes the whole WHERE clause
                        // and anything else in Q1 (such as an ORDER BY) follows it.
                        Q1 = " Where " + SQL + Q1;
                    }

                    // ZQuery holds the full query only until it is run; inside the loop it is
                    // reused for the key column of the subaccount lookup table.
                    ZQuery = Q2 + Q1;

                    // Hide or show the account fields and set print positions
                    Fltrs = GlobalValues.AllFld;

                    // These fields are added so the screen check also covers the tables that
                    // supply subaccount descriptions.
                    Fltrs = Fltrs + ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme,lgrsub.shtnme";

                    ActFld = StandardReports.Rpt_Fld_Clc();
                    Part = StandardReports.Rpt_Whr_Fld();

                    Fltrs = Fltrs + ActFld + Part;

                    //Check for a red light
                    if (StandardReports.Rpt_Chk_Scr(ref Fltrs) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Reinitialize print data variables:
                    Qrry = GlobalValues.RptHdr;
                    // BotDtl is a working copy of the header that the loop below uses up. Qrry
                    // keeps the full header for the print routines.
                    BotDtl = GlobalValues.RptHdr;

                    // Counts Columns
                    while (BotDtl.Length > 0)
                    {
                        // Each pass takes one tab-delimited value from the header, adds its number
                        // to RWid and then moves past the next line break. The loop ends when
                        // nothing of the header is left.
                        RWid = (int)(RWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref BotDtl, "\t")));
                        DiCr = MBString.Str_Nxt_Str(2, ref BotDtl, GlobalValues.CrtLnf);
                    }

                    // Execute and inventory the query
                    bool sort = true;

                    // Besides the rows, ReadData writes the query's field list into SltrQQ as
                    // comma-separated text.
                    RowData sqlRows = sqlc.ReadData(ZQuery, sort, out SltrQQ, false, false);

                    List<string> rowData = sqlRows.GetFieldData();

                    LedCnt = rowData.Count;
					
                    // The field count is one more than the comma count, so "a,b,c" gives 3. RecCnt
                    // is reused later for the normal balance flag of each row.
                    RecCnt = MBString.Str_Ins_Cnt(SltrQQ, ",") + 1;
                    string[] Tmp = new string[RecCnt + 1];

                    if (LedCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        // The exception is logged and rethrown by its own catch below, so the
                        // caller gets NoRecordsFoundException and not a wrapped error.
                        throw new NoRecordsFoundException();
                    }

                    int blockedCount = 0;
                    int i = 0;

                    // Each pass of this loop starts a ledger-account group at row i. The inner
                    // loops move i forward, so the outer loop never increments it itself.
                    while (i < rowData.Count)
                    {
                        Tmp = MBString.ConvertToStringArray(rowData[i]);

                        // Process the cached information
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Column 1 is the ledger account. Pctrt starts equal to it so that the
                        // group loops below run at least once.
                        ctrt = MBString.Str_Num_Val(Tmp[1]);
                        Pctrt = ctrt;

                        bool isLedgerJobLevelSecurityForced = false;
                        // The transaction record number of the group's first row is looked up here
                        // for the first-row check. Each row is looked up again in the loops below.
                        decimal i64RecNumTransaction = MBString.Str_Num_Val(MiddleMan.GetField(sqlc, "lgrtrn", "lgrrec", MBString.Str_Num_Val(Tmp[7]).ToString(), "recnum"));
                        if (GlobalValues.UserSubjectToJobLevelSecurity &&
                            JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(sqlc, i64RecNumTransaction, true))
                        {
                            isLedgerJobLevelSecurityForced = true;
                        }

                        // A blocked first row is counted and skipped. Because the outer loop
                        // converts rowData[i] again on its next pass, the next group starts at the
                        // following row.
                        if (isLedgerJobLevelSecurityForced)
                        {
                            blockedCount++;
                            Tmp = new string[Tmp.GetUpperBound(0) + 1];
                            i++;
                            if (i >= rowData.Count)
                            {
                                continue;
                            }
                            Tmp = MBString.ConvertToStringArray(rowData[i]);
                            continue;
                        }

                        // Summarize each subaccount while the ledger account stays the same
                        do
                        {
                            // Column 3 is the subaccount. Each pass of the do loop sums the rows
                            // for one account and subaccount pair.
                            AccAct = MBString.Str_Num_Val(Tmp[3]);
                            Pccact = AccAct;

                            // Rows are summed while both the subaccount and the account match. The
                            // rows must be sorted so that equal pairs are next to each other.
                            while ((AccAct == Pccact) && (ctrt == Pctrt))
                            {

                                isLedgerJobLevelSecurityForced = false;
                                if (GlobalValues.UserSubjectToJobLevelSecurity)
                                {
                                    i64RecNumTransaction = MBString.Str_Num_Val(MiddleMan.GetField(sqlc, "lgrtrn", "lgrrec", MBString.Str_Num_Val(Tmp[7]).ToString(), "recnum"));
                                    // A row is blocked when the user cannot reach the
                                    // transaction's cost records or when the ledger record itself
                                    // fails the job security check.
                                    isLedgerJobLevelSecurityForced = JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(sqlc, i64RecNumTransaction, true) || LedgerRecordViolatesJobSecurity(sqlc, ctrt, AccAct, i64RecNumTransaction);
                                }
                                if (isLedgerJobLevelSecurityForced)
                                {
                                    blockedCount++;
                                    // The sums for the current subaccount are taken back out of
                                    // the grand totals when a blocked row is met.
                                    TTDbt -= Dbt;
                                    TTCdt -= Cdt;
                                    Tmp = new string[Tmp.GetUpperBound(0) + 1];
                                    i++;
                                    if (i < rowData.Count)
                                    {
                                        Tmp = MBString.ConvertToStringArray(rowData[i]);
                                    }
                                    // Setting both to -1 ends the inner while and also the do
                                    // loop, so the outer loop picks up again at the row now at
                                    // index i.
                                    Pccact = -1;    //This is used to break out of the while
                                    Pctrt = -1;
                                }
                                else
                                {
                                    // Look up the subaccount description for the ledger type
                                    if (ctrt == GlobalValues.LgrDed[1])
                                    {
                                        // The description source depends on which LgrDed slot the
                                        // account matches: receivable jobs, payable vendors,
                                        // clients or equipment. Any other account uses its own
                                        // subaccount table.
                                        SubDsc = MiddleMan.GetField(sqlc, "actrec", "jobnme", AccAct.ToString(), "recnum");
                                        // ZQuery now names the key column of the table that
                                        // supplied the description, and it is passed to the
                                        // subaccount drill-down below.
                                        ZQuery = "actrec.recnum";
                                    }
                                    else if (ctrt == GlobalValues.LgrDed[6])
                                    {
                                        SubDsc = MiddleMan.GetField(sqlc, "actpay", "vndnme", AccAct.ToString(), "recnum");
                                        ZQuery = "actpay.recnum";
                                    }
                                    else if (ctrt == GlobalValues.LgrDed[2])
                                    {
                                        SubDsc = MiddleMan.GetField(sqlc, "reccln", "clnnme", AccAct.ToString(), "recnum");
                                        ZQuery = "reccln.recnum";
                                    }
                                    else if (ctrt == GlobalValues.LgrDed[4] || ctrt == GlobalValues.LgrDed[5] || ctrt == GlobalValues.LgrDed[7])
                                    {
                                        SubDsc = MiddleMan.GetField(sqlc, "eqpmnt", "eqpnme", AccAct.ToString(), "recnum");
                                        ZQuery = "eqpmnt.recnum";
                                    }
                                    else
                                    {

                                        // Subaccounts in lgrsub are unique only together with
                                        // their ledger account, so the lookup matches both recnum
                                        // and ctract.
                                        var lgccwcKeys = new Dictionary<string, string>()
                                        {
                                            {"recnum", AccAct.ToString()},
                                            {"ctract", ctrt.ToString()}
                                        };
                                        SubDsc = MiddleMan.GetField(sqlc, "lgrsub", "shtnme", lgccwcKeys);
                                        ZQuery = "lgrsub.recnum";
                                    }

                                    // Print the account and subsidiary numbers in the summary section
                                    Cols[1] = Tmp[1];
                                    Cols[2] = Tmp[2];
                                    Cols[3] = Tmp[3];
                                    Cols[4] = SubDsc;

                                    // Columns 5 and 6 are debit and credit. They are added both to
                                    // this subaccount's sums and to the grand totals.
                                    Dbt += MBString.Str_Num_Val(Tmp[5]);
                                    TTDbt += MBString.Str_Num_Val(Tmp[5]);
                                    Cdt += MBString.Str_Num_Val(Tmp[6]);
                                    TTCdt += MBString.Str_Num_Val(Tmp[6]);
                                    // Column 8 sets the normal balance: 1 means debit-normal, and
                                    // any other value means credit-normal. The last row summed
                                    // decides it.
                                    RecCnt = (int)MBString.Str_Num_Val(Tmp[8]);
                                    // Tmp is cleared so that at the end of the data no stale
                                    // values remain for the next comparison.
                                    Tmp = new string[Tmp.GetUpperBound(0) + 1];

                                    i++;
                                    if (i < rowData.Count)
                                    {
                                        Tmp = MBString.ConvertToStringArray(rowData[i]);
                                        // The next row's keys are loaded for the while test. A new
                                        // subaccount ends the while, and a new account also ends
                                        // the do loop.
                                        Pccact = MBString.Str_Num_Val(Tmp[3]);
                                        Pctrt = MBString.Str_Num_Val(Tmp[1]);
                                    }
                                    else
                                    {
                                        Pccact = -1;    //This is used to break out of the while
                                        Pctrt = -1;      
                                    }

                                    
                                }

                            }

                            //Determine net amounts and current-period balances:
                            RecDsc = string.Empty;
                            // The flag holds the result for the last row handled. When that row
                            // was blocked, this subaccount prints no line.
                            if (!isLedgerJobLevelSecurityForced)
                            {
                                if (RecCnt == 1)
                                {
                                    // For example, debits of 500 and credits of 200 give a net of
                                    // 300 for a debit-normal account and -300 for a credit-normal
                                    // one.
                                    Dbr = Dbt - Cdt;
                                    // RecDsc describes how the netamt column is computed for the
                                    // print routine. It uses the CHR164 and CHR167 separators, and
                                    // the operand order matches the net amount above.
                                    RecDsc = "lgtnln*netamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + "lgtnln.dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln.crdamt" + GlobalValues.CHR167;
                                }
                                else
                                {
                                    Dbr = Cdt - Dbt;
                                    RecDsc = "lgtnln*netamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + "lgtnln.crdamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln.dbtamt" + GlobalValues.CHR167;
                                }

                                TTDbr += Dbr;

                                // Create report columns:
                                Cols[5] = MBString.Str_Fmt_Num(Dbt);
                                Cols[6] = MBString.Str_Fmt_Num(Cdt);
                                Cols[7] = MBString.Str_Fmt_Num(Dbr);
                                // Prints the summary line. The first field list maps Cols[1] to
                                // Cols[7] to their columns, and the second names the columns that
                                // are totaled.
                                ReportUtilities.Rpt_Usg_Str(sqlc, "lgtnln.lgract,lgract.shtnme,lgtnln.subact,lgrsub.shtnme,lgtnln.dbtamt,lgtnln.crdamt,lgtnln*netamt", RptLns[1], Cols, ref Qrry, ref RWid, ref GlobalValues.RptHdr, "lgtnln.dbtamt,lgtnln.crdamt,lgtnln*netamt", RecDsc);
                                // Create bottom detail lines
                                SrtOrd = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Qrry, ref RtFld);

                                // The first drill-down call links the line's ledger account with
                                // no filter or report file.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], SrtOrd, mDrillDownController, ref RtFld, "", "lgtnln.lgract", "", "", true);

                                // For account 1000 and subaccount 25 the filter becomes
                                // "lgtnln.lgract = 1000 And lgtnln.subact = 25", then the job
                                // security clause if any, then the period filter.
                                DrillQry = "lgtnln.lgract = " + MBString.Str_Num_Val(Cols[1]).ToString();

                                // A subaccount of zero or less means the line has no subaccount,
                                // so it gets no subaccount link or filter.
                                if (MBString.Str_Num_Val(Cols[3]) > 0)
                                {
                                    DrillQry = DrillQry + " And lgtnln.subact = " + MBString.Str_Num_Val(Cols[3]).ToString();
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], SrtOrd, mDrillDownController, ref RtFld, ZQuery, "lgtnln.subact", "", CtrSub, true);
                                }

                                if (strJobSecurityJoinClause.Length > 0)
                                {
                                    DrillQry = DrillQry + " And " + strJobSecurityJoinClause;

                                }

                                DrillQry = DrillQry + " And " + SQL;

                                // The link to the drill-down report of matching transactions is
                                // added only when the line has a nonzero amount.
                                if ((Dbt != 0) || (Cdt != 0) || (Dbr != 0))
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], SrtOrd, mDrillDownController, ref RtFld, "", "lgtnln.lgract", mDrillReportRPF, DrillQry, false);
                                }

                            }

                            // The sums are reset per subaccount, but the grand totals keep adding
                            // up across all groups.
                            Dbt = 0;
                            Cdt = 0;
                            Dbr = 0;
                        }
                        while (ctrt == Pctrt);
                    }

                    // Runs once, after every group has been printed and before the grand total
                    // lines.
                    ReportUtilities.Rpt_Wid_Orp(sqlc, "2,3", RptLns, GlobalValues.RptHdr, ref Qrry, ref RWid);

                    // Create GRAND TOTAL lines:
                    ReportUtilities.Rpt_Usg_Str(sqlc, "", RptLns[2], Cols, ref Qrry, ref RWid, ref GlobalValues.RptHdr);

                    // Cols is reused for the totals, which are formatted as currency where the
                    // detail lines used number formatting.
                    Cols[1] = MBString.Str_Fmt_Cur(TTDbt);
                    Cols[2] = MBString.Str_Fmt_Cur(TTCdt);
                    Cols[3] = MBString.Str_Fmt_Cur(TTDbr);

                    ReportUtilities.Rpt_Usg_Str(sqlc, "lgtnln.dbtamt,lgtnln.crdamt,lgtnln*netamt", RptLns[3], Cols, ref Qrry, ref RWid, ref GlobalValues.RptHdr, PageObject.eRowType.lgccgt);


                    // The footnote appears only when some row was blocked, and its wording follows
                    // the count: "1 ledger record was" or "3 ledger records were".
                    if (blockedCount > 0)
                    {
                        string recs = string.Empty;
                        if (blockedCount > 1)
                        {
                            recs = " ledger records were ";
                        }
                        else
                        {
                            recs = " ledger record was ";
                        }
                        Cols[1] = "* " + blockedCount.ToString() + recs + "blocked due to job security access.";
                        ReportUtilities.Rpt_Usg_Str(sqlc, "jobscr*blkmsg", RptLns[4], Cols, ref Qrry, ref RWid, ref GlobalValues.RptHdr);
                    }

                    // Finishes the output built up in Qrry. It is reached only on a complete run,
                    // not on the early returns.
                    ReportUtilities.Rpt_End_Rpt(sqlc, ref Qrry);
                }
                catch (CustomErrorException ex)
                {
                    Log.Exception(ex);
                    // Errors this report raised itself are logged and passed on as they are.
                    throw ex;
                }
                catch (NoRecordsFoundException ex)
                {
                    Log.Exception(ex);
                    throw ex;
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                    // Any other error is logged and passed on as a CustomErrorException whose
                    // message is prefixed with the report name.
                    throw new CustomErrorException("Error in Rpt02050031. " + ex.Message);
                }
            }
        }
        #endregion

        
		#region Rpt02010031
        public static void Rpt02010031(string[] RptLns)
        {
            // Forwards with a null drill-down controller.
            Rpt02010031(RptLns, null);
        }
        #endregion

    }
}
