/*
 * Builds a ledger subaccount summary report. For each selected subaccount it prints a beginning
 * balance, the period's debits and credits, and an ending balance, grouped under headers for their
 * parent ledger accounts, with grand totals at the end. Rpt02040061 first works out the period and
 * year range and builds a query over lgrsub. It loads a list of subaccount balances once, then
 * walks the query result file row by row. For each subaccount it looks up the parent account,
 * computes balances, opens a transaction query to sum debits and credits, and writes rows with
 * drilldown links through ReportUtilities. It shares state through the static drilldown fields,
 * GlobalValues and ReportObjects. Criterion slot 2 is overwritten for the run and put back in
 * finally, and a red PrintingStopLight ends the walk early and suppresses the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        // Drilldown variables
        public static Controller mDrillDownController;
        /// <summary>
        /// Report definition file name, set on every run, that CodedReportMiracleWorker opens when
        /// a subaccount detail row is drilled into.
        /// </summary>
        public static string mDrillReportRPF;

        /// <summary>
        /// RptLns templates are used by index: 1 is the account header, 2 is a line written with no
        /// fields to clear the header, 3 is the subaccount detail, 4 and 5 are totals, and 6 is the
        /// job security message. An empty query result ends with NoRecordsFoundException, and other
        /// failures are rethrown as CustomErrorException.
        /// </summary>
        public static void Rpt02040061(string[] RptLns, Controller drillDownController)
        {
            // Running ending balance of the current subaccount, started from its beginning balance
            // and moved by each counted transaction.
            decimal Dr_Job_Wip_Bal = new decimal(0);
            // Nonzero while the transaction query still has a current row in Dr_Job_Fle.
            int Dr_Rec_Num = 0;
            // Number of subaccounts withheld from the report by job level security, reported after
            // the totals.
            int Dr_Rec_Chg = 0;
            // Column positions that Dbs_Opn_Qry fills; they must be passed back unchanged to
            // Dbs_Nxt_Qry and Dbs_Cls_Qry.
            int[] Dbs_Qry_Pos = new int[11];
            // Receives the current transaction row by index in DrTrnFld order: 1 dbtamt, 2 crdamt,
            // 3 status, 4 trnnum, 5 trndte, 6 lgrrec.
            string[] Dr_Job_Fle = new string[7];
            string[] Dbs_Col_Typ = new string[11];
            // Template field values, filled from index 1 upward for each Rpt_Usg_Str call.
            string[] RptAry = new string[8];
            string Dr_Fld_Lst = string.Empty;
            string DrJbFldClc = string.Empty;
            int Dr_Start_Period = 0;
            int Dr_End_Period = 0;
            string DrJobRow = string.Empty;
            int DrDetCnt = 0;
            string DrDetSel = string.Empty;
            int DrChngLen = 0;
            string Dr_Job_Dat;
            string Dr_Whr_Fld;
            string DrJobWipHex = string.Empty;
            // Account number whose header was last printed; it starts at 0, so the first account
            // seen prints a header.
            decimal Dr_Blk_Jbr = new decimal(0);
            // Debit/credit flag of the current account; when it is 1, debits raise the balance and
            // credits lower it.
            int Dr_Dat_Off = 0;
            // Nonzero while the subaccount query file has a current row in dataRow.
            int Dr_Job_Syn = 0;
            string Dr_Rpt_Sel_Str;
            string DrSQlTax;
            string DrSqlBycData = string.Empty;
            string DrSqlBy = string.Empty;
            string DrSqlJeData = string.Empty;
            string DrSqlJe = string.Empty;
            string DrSqlPJData = string.Empty;
            string DrSqlPJ = string.Empty;
            string DrSqlRpData = string.Empty;
            string DrSqlRp = string.Empty;
            string DrSqlData = string.Empty;
            string DrSqlLgrDt = string.Empty;
            string DrItmFld = string.Empty;
            string DrItmFil = string.Empty;
            string DrWhr = string.Empty;
            string Dr_Qry_Fle = string.Empty;
            int Dr_Fil_Hnd = 0;
            int Dr_Qry_Hnd = 0;
            int Dr_Qry_Cnt = 0;
            int DrRptRowCnt = 0;
            // Debits and credits of the current subaccount only; they are cleared after each
            // subaccount is written or withheld.
            decimal DebitsTotal = new decimal(0);
            decimal CreditsTotal = new decimal(0);
            // Grand totals across the written subaccounts; withheld subaccounts are never added.
            decimal Dr_Tot_Beg_Bal = new decimal(0);
            decimal Dr_Tot_Dbt_Amt = new decimal(0);
            decimal Dr_Tot_Crd_Amt = new decimal(0);
            decimal Dr_Tot_End_Bal = new decimal(0);
            bool Dr_IfEndOfloop;
            // Set when the stop light ends the loop, so the totals section is skipped.
            bool Dr_Rpt_Stopped = false;
            // Set only after the criterion fields are saved, so finally never restores them from
            // the empty defaults if an exception comes earlier.
            bool Dr_Itm_Saved = false;

            // Stored in a static field so every CodedReportMiracleWorker call below uses the same
            // controller.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02040051.RPF";

            try
            {
                // A nonzero result from the period check ends the report before any state is
                // changed.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    return;
                }

                //Get the start and end periods to convert
                int Year_Of_Data1;
                int Year_Of_Data2;
                // Each selection yields a period and a year; the start and end may fall in
                // different years.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Dr_Start_Period, out Year_Of_Data1);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out Dr_End_Period, out Year_Of_Data2);

                Dr_Rpt_Sel_Str = GlobalValues.RepSel;

                // A start period of 0 means year to date. It forces periods 1 through 12 of the
                // current fiscal year and rewrites both selections, so the between criteria built
                // later cover the whole year.
                if (Dr_Start_Period == 0)
                { // YTD doesn't have a year value because it inherently is in the current fiscal year

                    Year_Of_Data1 = ReportUtilities.GetCurrentFiscalYear();
                    Year_Of_Data2 = Year_Of_Data1;
                    Dr_Start_Period = 1;
                    Dr_End_Period = 12;
                    Dr_Rpt_Sel_Str += ", Year to Date";
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                } // if ytd

                // Initialize Stuff
                DrJobRow = GlobalValues.RptHdr;
                // Each pass adds the numeric value that Str_Nxt_Str pulls from the third tab field
                // of the header text to DrDetCnt, then drops the text through the next line break,
                // so each pass reads a new line.
                DrDetSel = GlobalValues.RptHdr;

                while (DrDetSel.Length > 0)
                {
                    DrDetCnt = (int)(DrDetCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref DrDetSel, "\t")));
                    MBString.Str_Nxt_Str(2, ref DrDetSel, GlobalValues.CrtLnf);
                } // while

                // Build common where clause for all sql statements
                string DrSubFldLst = "recnum,lngnme,ctract,begbal,endbal";
                // Result columns arrive in dataRow by index: 1 recnum, 2 lngnme, 3 ctract, 4
                // begbal, 5 endbal.
                GlobalValues.RptSql = "Select " + DrSubFldLst + " From lgrsub";

                //Need to set this criteria because of the special subaccount security that lets us honor the way AR
                //and AP want the security to work which is: show can show all subaccounts unless they have selected specific subaccounts
                //When they select specific subs we just show the ones they picked.

                DrItmFld = ReportObjects.DataField1[2];
                // The user's criterion slot 2 is saved and pointed at lgrsub.ctract, so that the
                // where clause below filters on the subaccount's account column.
                DrItmFil = ReportObjects.DataField2[2];
                Dr_Itm_Saved = true;

                ReportObjects.DataField1[2] = "lgrsub.ctract";
                ReportObjects.DataField2[2] = "lgrsub.ctract";

                ReportUtilities.Rpt_Whr_Rpt("lgrsub.ctract,lgrsub.recnum", ref DrWhr);
                // Puts the selection text back to the value captured earlier, including any Year
                // to Date suffix.
                GlobalValues.RepSel = Dr_Rpt_Sel_Str;
                if (DrWhr != "")
                { GlobalValues.RptSql += " Where " + DrWhr; }

                // Ordering by account and then subaccount is what lets the header check below
                // print each account header once.
                GlobalValues.RptSql += " Order By lgrsub.ctract, lgrsub.recnum";

                // This field list is only used by the security check below; the data itself is
                // read with DrSubFldLst and DrTrnFld.
                Dr_Fld_Lst = GlobalValues.AllFld;
                Dr_Fld_Lst += ",lgrsub.ctract,lgract.acttyp,lgract.lngnme,lgract.dbtcrd,lgrsub.begbal";
                Dr_Fld_Lst += ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte";
                DrJbFldClc = StandardReports.Rpt_Fld_Clc();
                DrSQlTax = StandardReports.Rpt_Whr_Fld();

                Dr_Fld_Lst += DrJbFldClc + DrSQlTax;

                // A result of -1 turns the stop light red and nothing is printed.
                if (StandardReports.Rpt_Chk_Scr(ref Dr_Fld_Lst) == -1) { PrintingStopLight.IsRed = true; }
                else
                {
                    // Balances are loaded from the year before the start year, so the period 12
                    // balance of the prior year is there when the start period is 1.
                    List<LedgerSubBalance> subBalList = PopulateSubBalList(DrWhr, Year_Of_Data1 - 1, Year_Of_Data2, false);

                    // Checked again after the balance load; when the light is red the report does
                    // nothing more.
                    if (!PrintingStopLight.IsRed)
                    {
                        string M_Qry_Flg;
                        // Open Query for sub account Ledger
                        M_Qry_Flg = "lgrsub";
                        // Writes the subaccount query result to the file named in Dr_Qry_Fle and
                        // returns 0 when there are no rows. In that case the file is deleted and
                        // NoRecordsFoundException passes out through its catch.
                        Dr_Job_Syn = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref M_Qry_Flg, ref GlobalValues.RptSql, ref DrSubFldLst, ref Dr_Qry_Fle);

                        // Six slots because columns are read from index 1 to 5.
                        string[] dataRow = new string[6];
                        if (Dr_Job_Syn == 0)
                        {
                            MBFile.Fil_Kil_Fle(Dr_Qry_Fle);
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        // Read First Record
                        Dr_Job_Syn = DataFunctions.Dbs_Fst_Fil(Dr_Qry_Fle, out Dr_Fil_Hnd, dataRow);

                        // The first detail row written stores the start identifiers of its amount
                        // cells, and later rows update only the end identifiers, so the totals sum
                        // from the first detail row to the last.
                        bool Sub_H_Printed = false;

                        string Dr_Usr_Not = string.Empty;
                        string Dr_Job_Rpt = string.Empty;
                        string Dr_Usr_Amt_Str = string.Empty;

                        decimal DrActNum;
                        int Dr_Lgr_Prd;
                        string Dr_Lgr_Nme;
                        decimal ThisSubAccountEndingBalance, ThisSubAccountBeginningBalance;

                        while (Dr_Job_Syn != 0)
                        {
                            // Lets the UI process messages, such as a stop request, between
                            // subaccounts.
                            Application.DoEvents();

                            if (PrintingStopLight.IsRed) { Dr_Rpt_Stopped = true; break; }

                            // dataRow[3] is the parent account (ctract) and dataRow[1] is the
                            // subaccount number (recnum).
                            DrActNum = MBString.Str_Num_Val(dataRow[3]);
                            // The tab-separated result is taken apart in order: name, then account
                            // type, then debit/credit flag.
                            Dr_Job_Dat = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "lngnme,acttyp,dbtcrd,jobsub", DrActNum.ToString(), "recnum");
                            Dr_Lgr_Nme = MBString.Str_Nxt_Str(1, ref Dr_Job_Dat, "\t");
                            Dr_Lgr_Prd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dr_Job_Dat, "\t"));
                            Dr_Dat_Off = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dr_Job_Dat, "\t"));

                            decimal Dr_Lgr_Sub_Nme = MBString.Str_Num_Val(dataRow[1]);

                            ThisSubAccountBeginningBalance = new decimal();
                            ThisSubAccountEndingBalance = new decimal();

                            // Accounts of type 11 and above have their balances accumulated over
                            // the range. Other types use stored period balances: for start period
                            // 4 the beginning balance is period 3 of Year_Of_Data1, and for start
                            // period 1 it is period 12 of Year_Of_Data1 - 1.
                            if (Dr_Lgr_Prd >= 11)
                            {
                                ThisSubAccountBeginningBalance = AccumulateSubAccountBeginningBalance(subBalList, DrActNum, Dr_Lgr_Sub_Nme, Dr_Start_Period, Year_Of_Data1);
                                ThisSubAccountEndingBalance = AccumulateSubAccountEndingBalance(subBalList, DrActNum, Dr_Lgr_Sub_Nme, Dr_Start_Period, Dr_End_Period, Year_Of_Data1, Year_Of_Data2);
                            }
                            else
                            {
                                if(Dr_Start_Period==1)
                                    ThisSubAccountBeginningBalance = GetSubAccountPeriodBalance(subBalList, DrActNum, Dr_Lgr_Sub_Nme, 12, Year_Of_Data1 - 1);
                                else
                                    ThisSubAccountBeginningBalance = GetSubAccountPeriodBalance(subBalList, DrActNum, Dr_Lgr_Sub_Nme, Dr_Start_Period - 1, Year_Of_Data1);

                                ThisSubAccountEndingBalance = GetSubAccountPeriodBalance(subBalList, DrActNum, Dr_Lgr_Sub_Nme, Dr_End_Period, Year_Of_Data2);
                            }

                            string DrHdrSql;
                            string DrTrnFld = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.lgrrec";
                            string DrSqlDta;
                            Dr_Whr_Fld = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                            // Transactions for this account and subaccount only, with status below
                            // 3, within the selected period range.
                            DrSqlDta = "Select " + DrTrnFld + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + DrActNum.ToString() + " And lgtnln.SubAct = " + Dr_Lgr_Sub_Nme.ToString() + " And lgrtrn.status < 3 And " + Dr_Whr_Fld;
                            Dr_IfEndOfloop = true; // The first time through the loop

                            Dr_Rec_Num = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), DrSqlDta, Dr_Job_Fle, ref DrTrnFld, ref Dr_Qry_Hnd, ref Dbs_Qry_Pos, ref Dbs_Col_Typ, ref Dr_Qry_Cnt, Dr_IfEndOfloop);

                            // When RptCk1 is nonzero, a subaccount needs at least one transaction
                            // to print; when RptCk2 is nonzero, it needs a nonzero beginning or
                            // ending balance. With both at 0, every subaccount prints.
                            if ((GlobalValues.RptCk1 == 0 || Dr_Rec_Num != 0) && (GlobalValues.RptCk2 == 0 || (ThisSubAccountBeginningBalance != new decimal(0) || ThisSubAccountEndingBalance != new decimal(0))))
                            {
                                // Prints the account header only when the account changes, which
                                // relies on the query's ordering.
                                if (DrActNum != Dr_Blk_Jbr)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], RptAry, ref DrJobRow, ref DrDetCnt, ref GlobalValues.RptHdr);
                                    RptAry[1] = DrActNum.ToString().Trim() + "  " + Dr_Lgr_Nme;
                                    ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref DrJobRow, ref DrDetCnt);
                                    ReportUtilities.Rpt_Usg_Str("lgract*actnme", RptLns[1], RptAry, ref DrJobRow, ref DrDetCnt, ref GlobalValues.RptHdr);
                                    DrJobWipHex = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DrJobRow, ref DrRptRowCnt);
                                    // The header row's drilldown is keyed on lgract.recnum.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], DrJobWipHex, mDrillDownController, ref DrRptRowCnt, "lgract.recnum", "lgract*actnme", "", "", false);

                                    //if you do not clear (put back to blank) the header line below, it causes the same text
                                    //to repeat due to the way the massive string fill statements below work so they will not work without
                                    //exactly the right number of string array elements elsewhere in code above.
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], RptAry, ref DrJobRow, ref DrDetCnt, ref GlobalValues.RptHdr);
                                    Dr_Blk_Jbr = DrActNum;
                                } // if >blk jobs

                                // The printed ending balance is rebuilt from the transactions. For
                                // beginning 100 with a debit of 30 and a credit of 10, it is 120
                                // when Dr_Dat_Off is 1 and 80 otherwise.
                                Dr_Job_Wip_Bal = ThisSubAccountBeginningBalance;

                                while (Dr_Rec_Num != 0)
                                {
                                    // Dr_Job_Fle[3] holds the status; only rows with status 1 or 2
                                    // move the balance and the totals.
                                    DrChngLen = (int)MBString.Str_Num_Val(Dr_Job_Fle[3]);
                                    switch (DrChngLen)
                                    {
                                        case 1:
                                        case 2:
                                            // Update Job WIP Total
                                            if (Dr_Dat_Off == 1)
                                            {
                                                Dr_Job_Wip_Bal = Dr_Job_Wip_Bal + MBString.Str_Num_Val(Dr_Job_Fle[1]) - MBString.Str_Num_Val(Dr_Job_Fle[2]);
                                            }
                                            else
                                            {
                                                Dr_Job_Wip_Bal = Dr_Job_Wip_Bal - MBString.Str_Num_Val(Dr_Job_Fle[1]) + MBString.Str_Num_Val(Dr_Job_Fle[2]);
                                            }

                                            //   Accumulate Sub account debits
                                            DebitsTotal += MBString.Str_Num_Val(Dr_Job_Fle[1]);
                                            CreditsTotal += MBString.Str_Num_Val(Dr_Job_Fle[2]);
                                            break;
                                    } // select

                                    // Next Transfer
                                    Dr_Rec_Num = CBFunctions.Dbs_Nxt_Qry(0, Dr_Job_Fle, DrTrnFld, Dr_Qry_Hnd, Dbs_Qry_Pos, Dbs_Col_Typ);
                                } // while Dr_Rec_Num<>0

                                // Closes the transaction query once all of its rows have been
                                // read.
                                Dr_Rec_Num = CBFunctions.Dbs_Cls_Qry(ref Dr_Qry_Hnd, Dbs_Col_Typ);

                                bool ViolatesJobSecurity = false;

                                // The security check uses the lgrrec column held in Dr_Job_Fle[6]
                                // when the query closed.
                                if (GlobalValues.UserSubjectToJobLevelSecurity)
                                {
                                    decimal commonRecNum = MBString.Str_Num_Val(Dr_Job_Fle[6]);

                                    //if trn lgr record is restricted, needs some protection.
                                    if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(commonRecNum, true))
                                        ViolatesJobSecurity = true;
                                    else
                                        ViolatesJobSecurity = LedgerRecordViolatesJobSecurity(DrActNum, Dr_Lgr_Sub_Nme, commonRecNum);
                                } // if sec

                                // Write Format Record
                                if (ViolatesJobSecurity)
                                {
                                    // A withheld subaccount is counted for the closing message,
                                    // and its debits and credits are dropped so they do not carry
                                    // into the next subaccount.
                                    Dr_Rec_Chg++;
                                    DebitsTotal = new decimal(0);
                                    CreditsTotal = new decimal(0);
                                }
                                else
                                {

                                    // Detail columns: the subaccount number and name, then the
                                    // beginning balance, debits, credits and rolled ending
                                    // balance.
                                    RptAry[1] = Dr_Lgr_Sub_Nme.ToString().Trim() + "  " + dataRow[2];
                                    RptAry[2] = MBString.Str_Fmt_Cur(ThisSubAccountBeginningBalance);
                                    RptAry[3] = MBString.Str_Fmt_Cur(DebitsTotal);
                                    RptAry[4] = MBString.Str_Fmt_Cur(CreditsTotal);
                                    RptAry[5] = MBString.Str_Fmt_Cur(Dr_Job_Wip_Bal);

                                    ReportUtilities.Rpt_Usg_Str("lgrsub*actnme,lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[3], RptAry, ref DrJobRow, ref DrDetCnt, ref GlobalValues.RptHdr, "lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt");

                                    if (!Sub_H_Printed)
                                    {
                                        // Identifiers of the four amount cells just written, read
                                        // in the same order as the amount fields: beginning,
                                        // debit, credit, ending.
                                        DrHdrSql = ReportUtilities.GetLastReportGUIDs(4);

                                        DrSqlBycData = MBString.Str_Nxt_Stx(ref DrHdrSql, ",");
                                        DrSqlBy = DrSqlBycData;

                                        DrSqlJeData = MBString.Str_Nxt_Stx(ref DrHdrSql, ",");
                                        DrSqlJe = DrSqlJeData;

                                        DrSqlPJData = MBString.Str_Nxt_Stx(ref DrHdrSql, ",");
                                        DrSqlPJ = DrSqlPJData;

                                        DrSqlRpData = MBString.Str_Nxt_Stx(ref DrHdrSql, ",");
                                        DrSqlRp = DrSqlRpData;

                                        Sub_H_Printed = true;
                                    }
                                    else
                                    {
                                        DrSqlData = ReportUtilities.GetLastReportGUIDs(4);

                                        DrSqlBy = MBString.Str_Nxt_Stx(ref DrSqlData, ",");
                                        DrSqlJe = MBString.Str_Nxt_Stx(ref DrSqlData, ",");
                                        DrSqlPJ = MBString.Str_Nxt_Stx(ref DrSqlData, ",");
                                        DrSqlRp = MBString.Str_Nxt_Stx(ref DrSqlData, ",");
                                    }
                                    // The drilldown criteria select this account's and this
                                    // subaccount's transactions within the selected period range.
                                    DrDetSel = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DrJobRow, ref DrRptRowCnt);

                                    DrSqlLgrDt = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgrsub.ctract = " + DrActNum.ToString() + " And lgrsub.recnum = " + Dr_Lgr_Sub_Nme.ToString();
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], DrDetSel, mDrillDownController, ref DrRptRowCnt, "", "lgrsub*actnme", mDrillReportRPF, DrSqlLgrDt, false);

                                    // Added only for subaccounts that were written.
                                    Dr_Tot_Beg_Bal = Dr_Tot_Beg_Bal + ThisSubAccountBeginningBalance;
                                    Dr_Tot_Dbt_Amt = Dr_Tot_Dbt_Amt + DebitsTotal;
                                    Dr_Tot_Crd_Amt = Dr_Tot_Crd_Amt + CreditsTotal;
                                    Dr_Tot_End_Bal = Dr_Tot_End_Bal + Dr_Job_Wip_Bal;

                                    DebitsTotal = new decimal(0);
                                    CreditsTotal = new decimal(0);
                                } // If Not (sec
                            } // if Rec_Sel
                            else
                            {
                                // A subaccount that is not printed still has its transaction query
                                // open, so it is closed here.
                                Dr_Rec_Num = CBFunctions.Dbs_Cls_Qry(ref Dr_Qry_Hnd, Dbs_Col_Typ);
                            }

                            // Moves to the next subaccount row; 0 ends the loop.
                            Dr_Job_Syn = DataFunctions.Dbs_Nxt_Fil(Dr_Qry_Fle, Dr_Fil_Hnd, ref dataRow);
                        } // while not at eof

                        // Totals and the security message are written only when the loop ran to
                        // the end.
                        if (!Dr_Rpt_Stopped)
                        {
                            // Print Totals
                            RptAry[1] = MBString.Str_Fmt_Cur(Dr_Tot_Beg_Bal);
                            RptAry[2] = MBString.Str_Fmt_Cur(Dr_Tot_Dbt_Amt);
                            RptAry[3] = MBString.Str_Fmt_Cur(Dr_Tot_Crd_Amt);
                            RptAry[4] = MBString.Str_Fmt_Cur(Dr_Tot_End_Bal);

                            ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref DrJobRow, ref DrDetCnt);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[4], RptAry, ref DrJobRow, ref DrDetCnt, ref GlobalValues.RptHdr);

                            Dr_Usr_Amt_Str = string.Empty;
                            // For each amount column that got a first identifier, a Sum from the
                            // first cell to the last is built. Entries are joined with CHR177, and
                            // each field name is separated from its formula by CHR164. If no
                            // detail row was written, no formulas are added.
                            if (DrSqlBycData.Length > 0)
                            {
                                DrSqlBycData = "Sum(" + GlobalValues.CHR167 + DrSqlBycData + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + DrSqlBy + GlobalValues.CHR167 + ")";
                                Dr_Usr_Amt_Str = "lgrsub*begbal" + GlobalValues.CHR164 + DrSqlBycData;
                            } // if DrSqlBy
                            if (DrSqlJeData.Length > 0)
                            {
                                DrSqlJeData = "Sum(" + GlobalValues.CHR167 + DrSqlJeData + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + DrSqlJe + GlobalValues.CHR167 + ")";
                                Dr_Usr_Not = Dr_Usr_Amt_Str;
                                Dr_Usr_Amt_Str = Dr_Usr_Not + GlobalValues.CHR177 + "lgrsub*dbtamt" + GlobalValues.CHR164 + DrSqlJeData;
                            } // if DrSqlJe
                            if (DrSqlPJData.Length > 0)
                            {
                                DrSqlPJData = "Sum(" + GlobalValues.CHR167 + DrSqlPJData + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + DrSqlPJ + GlobalValues.CHR167 + ")";
                                Dr_Usr_Not = Dr_Usr_Amt_Str;
                                Dr_Usr_Amt_Str = Dr_Usr_Not + GlobalValues.CHR177 + "lgrsub*crdamt" + GlobalValues.CHR164 + DrSqlPJData;
                            } // if DrSqlPJ
                            if (DrSqlRpData.Length > 0)
                            {
                                DrSqlRpData = "Sum(" + GlobalValues.CHR167 + DrSqlRpData + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + DrSqlRp + GlobalValues.CHR167 + ")";
                                Dr_Usr_Not = Dr_Usr_Amt_Str;
                                Dr_Usr_Amt_Str = Dr_Usr_Not + GlobalValues.CHR177 + "lgrsub*endamt" + GlobalValues.CHR164 + DrSqlRpData;
                            } // if DrSqlRp
                            ReportUtilities.Rpt_Usg_Str("lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", RptLns[5], RptAry, ref DrJobRow, ref DrDetCnt, ref GlobalValues.RptHdr, "lgrsub*begbal,lgrsub*dbtamt,lgrsub*crdamt,lgrsub*endamt", Dr_Usr_Amt_Str);

                            // Picks the wording by count: 1 gives "1 ledger record was blocked..."
                            // and 3 gives "3 ledger records were blocked...".
                            if (Dr_Rec_Chg > 0)
                            {
                                Dr_Job_Rpt = string.Empty;
                                if (Dr_Rec_Chg > 1)
                                {
                                    Dr_Job_Rpt = " ledger records were ";
                                }
                                else
                                {
                                    Dr_Job_Rpt = " ledger record was ";
                                }
                                RptAry[1] = "* " + Dr_Rec_Chg.ToString() + Dr_Job_Rpt + "blocked due to job security access.";
                                ReportUtilities.Rpt_Usg_Str("jobscr*blkmsg", RptLns[6], RptAry, ref DrJobRow, ref DrDetCnt, ref GlobalValues.RptHdr);
                            } // if Dr_Rec_Chg
                            // Finishes the report output after the totals and any security
                            // message.
                            ReportUtilities.Rpt_End_Rpt(ref DrJobRow);
                        }
                    }
                }

            }
            catch (CustomErrorException eCust)
            {
                //passthru
                throw eCust;
            }
            catch (NoRecordsFoundException eNoRecords)
            {
                //passthru
                throw eNoRecords;
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown with the report method's name added to the
                // message.
                throw new CustomErrorException("Error in Rpt02040061. " + ex.Message);
            }
            finally
            {
                // Puts back the criterion fields overwritten for this run, on success or failure.
                if (Dr_Itm_Saved)
                {
                    ReportObjects.DataField1[2] = DrItmFld;
                    ReportObjects.DataField2[2] = DrItmFil;
                }
            }
        }

        /// <summary>
        /// Runs the report with a null drilldown controller.
        /// </summary>
        public static void Rpt02040051(string[] RptLns)
        {
            Rpt02040051(RptLns, null);
        }
    } // End Class
} // End NameSpace
