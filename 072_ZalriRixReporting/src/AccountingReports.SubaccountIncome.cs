/*
 * Builds a comparative income statement: for each account type section it lists every ledger
 * account with its period and year-to-date amounts and percentages, and under each account any
 * subaccounts that have balances. Rpt02030071 first checks the screen criteria and a single-year
 * period range. A first pass over account types 11 through 17 then totals period and year-to-date
 * balances per type, and type 11's totals become the divisor for every percentage column. A second
 * pass writes section titles, account rows and subaccount rows, attaching spreadsheet formulas and
 * drill-down links to each row, and closes every section with
 * Print_Comparitive_Income_Statement_Totals. All output accumulates in Buf_Lne_Ptr and
 * Total_Lines, which are passed by reference through every ReportUtilities call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;

using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// RptLns holds the line templates: index 1 is the section title line, 2 the account row, 8
        /// the line written after a title and after an account's subaccounts, and 9 the subaccount
        /// row. The controller is stored in mDrillDownController before anything else, so every
        /// CodedReportMiracleWorker call below uses it.
        /// </summary>
        public static void Rpt02030071(string[] RptLns, Controller drillDownController)
        {
            // Arg_Var_Lst and Sta_Fnc_Bs2 are the status buffers of the nested subaccount query.
            // They stay apart from Sta_Qry_Ptr and Sta_Fnc_Bas so the outer account query can keep
            // advancing after each subaccount query closes.
            string[] Arg_Var_Lst = new string[2];
            string[] Sub_Dta_Qry_Ptr = new string[3];
            int[] Sta_Fnc_Bas = new int[2];
            int[] Sta_Fnc_Bs2 = new int[2];
            string[] Sta_Qry_Ptr = new string[2];
            // Receives each fetched row; columns are read from index 1 onward, in the order of the
            // select list.
            string[] Dta_Qry_Ptr = new string[14];
            string Rle_Rpt_Frm = string.Empty;
            // Passed by ref through GetBottomDetailRows and each CodedReportMiracleWorker call for
            // the row just written, so the drill-down links land on that row.
            int Fst_Rpt_Lne = 0;
            string Fmt_Str = string.Empty;
            mDrillDownController = drillDownController;

            try
            {
                //
                // Define the fields that are required
                //
                string Rpt_An_Scn = string.Empty;
                string Rpt_Fld_Lst = string.Empty;
                string Rpt_Whr_Lst = string.Empty;
                int ThisPeriod = 0;
                int LastPeriod = 0;
                string Buf_Lne_Ptr = string.Empty;
                string Hdr_Ptr = string.Empty;
                int Total_Lines = 0;
                int acctTypeCtr = 0;
                string Vrb_Lst_Ptr = string.Empty;
                string Sqr_Ptr = string.Empty;
                int Scn_UFi = 0;
                int File_Nbr = 0;
                int excepcode = 0;
                decimal PERBAL = 0;
                decimal YRBAL = 0;
                decimal Prd_Act_Lst = 0;
                decimal Yr_Tot_Tot = 0;
                bool Section_Entered = false;
                decimal PerPerSum = 0;
                string Dtl_Fmt_Lst1 = string.Empty;
                string Dsp_Dta_Ptr = string.Empty;
                int Sub_Scn_UFi = 0;
                int Sub_Num_Rcs = 0;
                bool Code_Drill_Downs = false;
                int Sub_File_Nbr = 0;
                int[] Account_Type_Array = new int[8];
                bool Flat_Format = false;
                int Sub_Excepcode = 0;
                string[] Sub_Arg_Var_Lst;

                string begPercentLet = string.Empty;
                string endPercentLet = string.Empty;

                //
                // Retrieve expression record
                //
                Rpt_An_Scn = GlobalValues.AllFld;
                // Adds the account and subaccount columns to the field list that the screen
                // criteria are checked against.
                Rpt_An_Scn += ",lgract.recnum,lgract.lngnme,lgract.endbal";
                Rpt_An_Scn += ",lgrsub.recnum,lgrsub.lngnme";

                Rpt_Fld_Lst = StandardReports.Rpt_Fld_Clc();
                Rpt_Whr_Lst = StandardReports.Rpt_Whr_Fld();
                Rpt_An_Scn = Rpt_An_Scn + Rpt_Fld_Lst + Rpt_Whr_Lst;

                //
                // Check reports screen criteria or screen
                //
                if (StandardReports.Rpt_Chk_Scr(ref Rpt_An_Scn) == -1)
                {
                    // A -1 from the criteria check turns the stop light red and ends the report
                    // before anything is written.
                    PrintingStopLight.IsRed = true;
                    return;
                }
                //
                // Verify, verify if period number > number of periods and period number
                //
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    // Any nonzero result from the period check ends the report with no output.
                    return;
                }

                int ThisYear = 0;
                int LastYear = 0;
                // Selection 1 gives the starting period and year, and selection 2 gives the ending
                // period and year.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out ThisPeriod, out ThisYear);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out LastPeriod, out LastYear);
                // Require a single year, month range for deciphering the drill down context
                if (!StandardReports.IsReportSingleYearSelectionCriteria(ThisYear, LastYear))
                {
                    // Both ends must fall in one year. After this check, ThisYear is passed as
                    // both year arguments in every account balance call.
                    return;
                }
                // This is the selection value for period 1 of ThisYear. It is the lower bound of
                // every year-to-date drill-down filter.
                string ThisYearCriteria = ReportUtilities.SetPeriodYearSelection(1, ThisYear);
                // use flat format unless told Print in Category Format
                if (GlobalValues.RptCk2 == 0)
                {
                    // With RptCk2 at 0 the amounts use flat formatting. With RptCk2 at 1 every
                    // balance below is rounded to whole units before use.
                    Flat_Format = true;
                }
                //
                // Create Accumulators for categories of the income statement.
                //
                decimal[] Prd_Cat_Sum = new decimal[18];
                // Sized 18 so that account type numbers 11 to 17 index the arrays directly; the
                // lower slots are never written here.
                decimal[] Ytd_Cat_Sum = new decimal[18];
                string[] Percentage_Str = new string[2];
                string[] Act_Fmt_Lst = new string[21];
                string[] Cat_Prd_Bal_Str = new string[18];
                string[] Cat_Ytd_Bal_Str = new string[18];
                string Prd_Pct_Rng = string.Empty;
                string Ytd_Pct_Rng = string.Empty;

                // Starts every category balance string as empty rather than null before the totals
                // routine fills them.
                for (int Ctr = 0; Ctr < Cat_Prd_Bal_Str.Length; Ctr++)
                {
                    Cat_Prd_Bal_Str[Ctr] = string.Empty;
                    Cat_Ytd_Bal_Str[Ctr] = string.Empty;
                }

                string str1 = string.Empty;

                // Subaccount balances for the year range are loaded once and searched by every
                // subaccount lookup in the second pass.
                List<LedgerSubBalance> SubBalances
                    = AccountingReports.PopulateSubBalList( string.Empty, ThisYear, LastYear, false );
                // Loading the subaccount balances can turn the stop light red, and then the report
                // ends without output.
                if (PrintingStopLight.IsRed)
                {
                    return;
                }
                //
                // Build report heading
                //
                GlobalValues.RepSel = string.Empty;

                // RepSel is cleared, then filled by reference with the reporting-period text for
                // the heading.
                AccountingReports.Income_Statement_Reporting_Period(ThisPeriod, LastPeriod, ThisYear, LastYear,
                                                                    ref GlobalValues.RepSel);
                // Process Header into File
                Buf_Lne_Ptr = GlobalValues.RptHdr;
                Hdr_Ptr = GlobalValues.RptHdr;
                
                // Each pass adds the numeric value read by Str_Nxt_Str(3, ...) from the
                // tab-delimited header to Total_Lines, then consumes through the next CrtLnf. The
                // loop ends once Hdr_Ptr is used up, so two header records holding 2 and 3 leave
                // Total_Lines at 5.
                while (Hdr_Ptr.Length > 0)
                {
                    Total_Lines = (int)(Total_Lines + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr_Ptr, "\t")));
                    MBString.Str_Nxt_Str(2, ref Hdr_Ptr, GlobalValues.CrtLnf);
                }
                // This first pass only accumulates totals and writes nothing. It must finish
                // before any row is printed, because every percentage divides by type 11's totals.
                for (acctTypeCtr = 11;
                     acctTypeCtr <= 17;
                     acctTypeCtr++)
                {
                    Vrb_Lst_Ptr = "lgract.recnum";
                    Sub_Arg_Var_Lst = new string[5];
                    Sub_Arg_Var_Lst[0] = "Select ";
                    Sub_Arg_Var_Lst[1] = Vrb_Lst_Ptr;
                    Sub_Arg_Var_Lst[2] = " FROM LgrAct Where acttyp = ";
                    Sub_Arg_Var_Lst[3] = acctTypeCtr.ToString();
                    Sub_Arg_Var_Lst[4] = " Order By Recnum";
                    Sqr_Ptr = string.Concat(Sub_Arg_Var_Lst);
                    Sta_Fnc_Bas = new int[2];
                    Sta_Qry_Ptr = new string[2];
                    Dta_Qry_Ptr = new string[14];
                    // Opens a query on the accounts of one type in record-number order. A nonzero
                    // result means a row is loaded into Dta_Qry_Ptr.
                    excepcode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Sqr_Ptr, Dta_Qry_Ptr, ref Vrb_Lst_Ptr, ref Scn_UFi, ref Sta_Fnc_Bas, ref Sta_Qry_Ptr, ref File_Nbr);
                    while (excepcode != 0)
                    {
                        // Accumulate period and year to date balances for the category.
                        PERBAL = 0;

                        decimal Accountnum = MBString.Str_Num_Val(Dta_Qry_Ptr[1]);
                        // The period balance covers ThisPeriod through LastPeriod. A selection of
                        // periods 4 to 6 sums periods 4, 5 and 6 here.
                        PERBAL = AccountingReports.AccumulateAccountEndingBalance(Accountnum, ThisPeriod, LastPeriod,
                                                                           ThisYear, ThisYear);

                        // Rounding happens before adding, so the category totals equal the sum of
                        // the rounded figures that get printed.
                        if (GlobalValues.RptCk2 == 1)
                            PERBAL = MBNumber.Rnd_Num(PERBAL, 0);

                        Prd_Cat_Sum[acctTypeCtr] += PERBAL;

                        // The year-to-date balance always starts at period 1. For the same 4 to 6
                        // selection it covers periods 1 through 6.
                        PERBAL = AccountingReports.AccumulateAccountEndingBalance(Accountnum, 1, LastPeriod, ThisYear, ThisYear);

                        if (GlobalValues.RptCk2 == 1)
                            PERBAL = MBNumber.Rnd_Num(PERBAL, 0);

                        Ytd_Cat_Sum[acctTypeCtr] += PERBAL;

                        excepcode = CBFunctions.Dbs_Nxt_Qry(0, Dta_Qry_Ptr, Vrb_Lst_Ptr, Scn_UFi, Sta_Fnc_Bas, Sta_Qry_Ptr);
                    }
                    // Closes the query so the next type can reopen Scn_UFi.
                    excepcode = CBFunctions.Dbs_Cls_Qry(ref Scn_UFi, Sta_Qry_Ptr);
                }
                // Type 11's totals are the base for all percentages. Where their absolute value is
                // 1 or less, the percentage columns print " 0.00" instead of dividing.
                Prd_Act_Lst = Prd_Cat_Sum[11];
                Yr_Tot_Tot = Ytd_Cat_Sum[11];

                // Fills the table that gives the section order. The outer loop reads indices 1 to
                // 7 from it.
                Populate_Account_Type_Array(Account_Type_Array);
                //
                // Outer Loop: Loop once to report each account type section.
                //
               
                for (int IdxA = 1;
                     IdxA <= 7;
                     IdxA++)
                {
                    //
                    // Establish account type title
                    //
                    Percentage_Str[1] = Get_Account_Type_Description(Account_Type_Array[IdxA]);

                    acctTypeCtr = Account_Type_Array[IdxA];

                    Vrb_Lst_Ptr = "lgract.recnum,lgract.lngnme";

                    Sqr_Ptr = "Select " + Vrb_Lst_Ptr + " FROM LgrAct Where acttyp = " + acctTypeCtr + " Order By Recnum";
                    // Resized to 3 to hold the record number and long name at indices 1 and 2.
                    Dta_Qry_Ptr = new string[3];
                    Sta_Fnc_Bas = new int[2];
                    Sta_Qry_Ptr = new string[2];
                    excepcode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Sqr_Ptr, Dta_Qry_Ptr, ref Vrb_Lst_Ptr, ref Scn_UFi, ref Sta_Fnc_Bas, ref Sta_Qry_Ptr, ref File_Nbr);
                    //
                    // Inner Loop: find all accounts with the current type.
                    //
                    Section_Entered = false;
                    // True until the first account row of the section is written. That row becomes
                    // the start of the section's sum range.
                    bool First_Detail_Brk_Sec = false;
                    // The bgn strings hold the cell references of the section's first account row
                    // (Rng) and of its latest account or subaccount row (Subtotal). The end
                    // strings do the same for the current account's subaccount rows.
                    string bgnPrdRng = string.Empty;
                    string bgnPrdSubtotal = string.Empty;
                    string bgnYTDRng = string.Empty;
                    string bgnYTDSubtotal = string.Empty;
                    string endPrdRng = string.Empty;
                    string endPrdSubtotal = string.Empty;
                    string endYTDRng = string.Empty;
                    string endYTDSubtotal = string.Empty;
                    // Collects one "-SUM(first:last)" term per account with printed subaccounts.
                    // These terms take the subaccount rows back out of the section total formula.
                    string Bot_Dtl_Prd = string.Empty;
                    string Bot_Dtl_Yrt = string.Empty;
                    while (excepcode != 0)
                    {
                        // A fresh array for each account, so no value from the previous account or
                        // subaccount row carries into this one.
                        Act_Fmt_Lst = new string[21];
                        // Retrieve account balances for the period and year to date.
                        PERBAL = 0;
                        PerPerSum = 0;
                        decimal Accountnum = MBString.Str_Num_Val(Dta_Qry_Ptr[1]);

                        // Same period split as the first pass: the period balance, then
                        // year-to-date from period 1.
                        PERBAL = AccumulateAccountEndingBalance(Accountnum, ThisPeriod, LastPeriod, ThisYear, ThisYear);
                        PerPerSum = AccumulateAccountEndingBalance(Accountnum, 1, LastPeriod, ThisYear, ThisYear);

                        if (GlobalValues.RptCk2 == 1)
                        {
                            PERBAL = MBNumber.Rnd_Num(PERBAL, 0);
                            PerPerSum = MBNumber.Rnd_Num(PerPerSum, 0);
                        }

                        // An account prints if either balance is at least half a cent, or always
                        // when RptCk1 is 0. With RptCk1 nonzero, balances of 0.004 and -0.003
                        // leave the account out.
                        if (Math.Abs(PerPerSum) >= .005M || Math.Abs(PERBAL) >= .005M || GlobalValues.RptCk1 == 0)
                        {
                            if (!Section_Entered)
                            {
                                ReportUtilities.Rpt_Wid_Orp("1,8,2", RptLns, GlobalValues.RptHdr, ref Buf_Lne_Ptr, ref Total_Lines);
                                ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], Percentage_Str, ref Buf_Lne_Ptr, ref Total_Lines, ref GlobalValues.RptHdr, PageObject.eRowType.BreakHeaderRow);
                                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[8], Percentage_Str, ref Buf_Lne_Ptr, ref Total_Lines, ref GlobalValues.RptHdr);
                                Section_Entered = true;
                                First_Detail_Brk_Sec = true;
                                Bot_Dtl_Prd = string.Empty;
                                Bot_Dtl_Yrt = string.Empty;
                            }

                            Act_Fmt_Lst[1] = Dta_Qry_Ptr[1] + " - " + Dta_Qry_Ptr[2];
                            Act_Fmt_Lst[2] = AccountingReports.Format_Dollar(PERBAL, Flat_Format, false);
                            // This is the account's share of the type 11 period total. For
                            // example, 250 against 1000 passes 25 to Str_Fmt_Cur.
                            if (Math.Abs(Prd_Act_Lst) > 1M)
                                Act_Fmt_Lst[3] = MBString.Str_Fmt_Cur(100M * PERBAL / Prd_Act_Lst);
                            else
                                Act_Fmt_Lst[3] = " 0.00";
                            Act_Fmt_Lst[4] = AccountingReports.Format_Dollar(PerPerSum, Flat_Format, false);
                            if (Math.Abs(Yr_Tot_Tot) > 1M)
                                Act_Fmt_Lst[5] = MBString.Str_Fmt_Cur(100M * PerPerSum / Yr_Tot_Tot);
                            else
                                Act_Fmt_Lst[5] = " 0.00";
                            string str3 = string.Empty;
                            begPercentLet = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
                            endPercentLet = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;
                            // Prd_Pct_Rng stays empty until
                            // Print_Comparitive_Income_Statement_Totals fills it by ref. Rows
                            // printed before then get no percent formula. Once set, the formula
                            // repeats the guard above: if the total exceeds 1, it takes 100 times
                            // the amount divided by the total, rounded to 2 places, and otherwise
                            // 0.
                            if (Prd_Pct_Rng.Length > 0)
                            {
                                str3 = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + Prd_Pct_Rng + ">1,ROUND((100*" + begPercentLet + ")/" + Prd_Pct_Rng + ",2),0)";
                            }
                            if (Ytd_Pct_Rng.Length > 0)
                            {
                                // CHR177 separates one column's formula from the next, CHR164
                                // separates a column name from its formula, and CHR167 encloses
                                // each cell reference.
                                str3 = str3 + GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + Ytd_Pct_Rng + ">1,ROUND((100*" +
                                endPercentLet + ")/" + Ytd_Pct_Rng + ",2),0)";
                            }

                            // Writes the account row. The second column list names the cells that
                            // receive the formulas in str3.
                            ReportUtilities.Rpt_Usg_Str(
                                "lgract*ctract,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                                RptLns[2], Act_Fmt_Lst,
                                ref Buf_Lne_Ptr, ref Total_Lines, ref GlobalValues.RptHdr,
                                "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", str3);
                            // Returns the references of the four numeric cells just written. The
                            // first is the period amount, the second (period percent) is skipped,
                            // and the third is the year-to-date amount.
                            string Curr_Prd_Srt_Bal_Lst = ReportUtilities.GetLastReportGUIDs(4);
                            // The first account sets both the start and the current end of the
                            // section range. Later accounts only move the end.
                            if (First_Detail_Brk_Sec)
                            {
                                bgnPrdRng = MBString.Str_Nxt_Stx(ref Curr_Prd_Srt_Bal_Lst, ",");
                                MBString.Str_Nxt_Stx(ref Curr_Prd_Srt_Bal_Lst, ",");
                                bgnYTDRng = MBString.Str_Nxt_Stx(ref Curr_Prd_Srt_Bal_Lst, ",");
                                bgnPrdSubtotal = bgnPrdRng;
                                bgnYTDSubtotal = bgnYTDRng;
                                First_Detail_Brk_Sec = false;
                            }
                            else
                            {
                                bgnPrdSubtotal = MBString.Str_Nxt_Stx(ref Curr_Prd_Srt_Bal_Lst, ",");
                                MBString.Str_Nxt_Stx(ref Curr_Prd_Srt_Bal_Lst, ",");
                                bgnYTDSubtotal = MBString.Str_Nxt_Stx(ref Curr_Prd_Srt_Bal_Lst, ",");
                            }
                            // The period drill-down filter: transactions between the two
                            // selections for this account number.
                            Sub_Arg_Var_Lst = new string[6];
                            Sub_Arg_Var_Lst[0] = "lgrtrn.actprd Between ";
                            Sub_Arg_Var_Lst[1] = ReportObjects.PeriodYearSelection1;
                            Sub_Arg_Var_Lst[2] = " And ";
                            Sub_Arg_Var_Lst[3] = ReportObjects.PeriodYearSelection2;
                            Sub_Arg_Var_Lst[4] = " And lgract.recnum  = ";
                            Sub_Arg_Var_Lst[5] = Dta_Qry_Ptr[1].Trim();
                            Fmt_Str = string.Concat(Sub_Arg_Var_Lst);
                            // Finds the row just written in the buffer. The three calls that
                            // follow link the account name by record number, and link the period
                            // and year-to-date amounts to the 02040021.RPF transaction report with
                            // their filters.
                            Rle_Rpt_Frm = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Buf_Lne_Ptr, ref Fst_Rpt_Lne);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], Rle_Rpt_Frm, mDrillDownController, ref Fst_Rpt_Lne, "lgract.recnum", "lgract*ctract", string.Empty, string.Empty, true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], Rle_Rpt_Frm, mDrillDownController, ref Fst_Rpt_Lne, string.Empty, "lgract*prdamt", "02040021.RPF", Fmt_Str, true);
                            Sub_Arg_Var_Lst = new string[6];
                            // The year-to-date filter differs only in starting at period 1 of
                            // ThisYear.
                            Sub_Arg_Var_Lst[0] = "lgrtrn.actprd Between ";
                            Sub_Arg_Var_Lst[1] = ThisYearCriteria;
                            Sub_Arg_Var_Lst[2] = " And ";
                            Sub_Arg_Var_Lst[3] = ReportObjects.PeriodYearSelection2;
                            Sub_Arg_Var_Lst[4] = " And lgract.recnum  = ";
                            Sub_Arg_Var_Lst[5] = Dta_Qry_Ptr[1].Trim();
                            Fmt_Str = string.Concat(Sub_Arg_Var_Lst);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], Rle_Rpt_Frm, mDrillDownController, ref Fst_Rpt_Lne, string.Empty, "lgract*ytdamt", "02040021.RPF", Fmt_Str, true);
                            // Set when any subaccount of this account prints. Code_Standard_Rpt
                            // marks that the next printed subaccount is the first.
                            Code_Drill_Downs = false;
                            bool Code_Standard_Rpt = true;
                            
                            // Cleared for each account, so a range from an earlier account's
                            // subaccounts cannot be reused.
                            endPrdRng = string.Empty;
                            endPrdSubtotal = string.Empty;
                            endYTDRng = string.Empty;
                            endYTDSubtotal = string.Empty;
                            Dtl_Fmt_Lst1 = "lgrsub.recnum,lgrsub.lngnme";

                            decimal Num_Cts = MBString.Str_Num_Val(Dta_Qry_Ptr[1]);
                            Sub_Arg_Var_Lst = new string[5];
                            Sub_Arg_Var_Lst[0] = "Select ";
                            Sub_Arg_Var_Lst[1] = Dtl_Fmt_Lst1;
                            Sub_Arg_Var_Lst[2] = " from lgrsub Where ctract = ";
                            Sub_Arg_Var_Lst[3] = Num_Cts.ToString();
                            Sub_Arg_Var_Lst[4] = " Order by lgrsub.recnum";
                            Dsp_Dta_Ptr = string.Concat(Sub_Arg_Var_Lst);
                            // The nested query lists the subaccounts whose ctract equals this
                            // account's number. It runs on its own handle and buffers, so the
                            // outer query's position is untouched.
                            Sub_Excepcode = CBFunctions.Dbs_Opn_Qry(Sub_File_Nbr, DataFunctions.GetDataPath(), Dsp_Dta_Ptr, Sub_Dta_Qry_Ptr, ref Dtl_Fmt_Lst1, ref Sub_Scn_UFi, ref Sta_Fnc_Bs2, ref Arg_Var_Lst, ref Sub_Num_Rcs);

                            while (Sub_Excepcode != 0)
                            {
                                YRBAL = 0;
                                PerPerSum = 0;
                                var Subaccrnum = MBString.Str_Num_Val(Sub_Dta_Qry_Ptr[1]);
                                // Subaccount balances come from the preloaded SubBalances list,
                                // with the same period split as the account rows.
                                YRBAL = AccountingReports.AccumulateSubAccountEndingBalance(SubBalances, Num_Cts, Subaccrnum, ThisPeriod, LastPeriod, ThisYear, LastYear);
                                PerPerSum = AccountingReports.AccumulateSubAccountEndingBalance(SubBalances, Num_Cts, Subaccrnum, 1, LastPeriod, ThisYear, LastYear);

                                if (GlobalValues.RptCk2 == 1)
                                {
                                    YRBAL = MBNumber.Rnd_Num(YRBAL, 0);
                                    PerPerSum = MBNumber.Rnd_Num(PerPerSum, 0);
                                }

                                // Subaccounts print only with a balance of at least half a cent;
                                // RptCk1 is not consulted here.
                                if (Math.Abs(PerPerSum) >= .005M || Math.Abs(YRBAL) >= .005M)
                                {
                                    Code_Drill_Downs = true;
                                    Act_Fmt_Lst[1] = Sub_Dta_Qry_Ptr[1] + " - " + Sub_Dta_Qry_Ptr[2];
                                    Act_Fmt_Lst[2] = AccountingReports.Format_Dollar(YRBAL, Flat_Format, false);
                                    if (Math.Abs(Prd_Act_Lst) > 1M)
                                        Act_Fmt_Lst[3] = MBString.Str_Fmt_Cur(100M * YRBAL / Prd_Act_Lst);
                                    else
                                        Act_Fmt_Lst[3] = " 0.00";
                                    Act_Fmt_Lst[4] = AccountingReports.Format_Dollar(PerPerSum, Flat_Format, false);
                                    if (Math.Abs(Yr_Tot_Tot) > 1M)
                                        Act_Fmt_Lst[5] = MBString.Str_Fmt_Cur(100M * PerPerSum / Yr_Tot_Tot);
                                    else
                                        Act_Fmt_Lst[5] = " 0.00";
                                    string str4 = string.Empty;
                                    begPercentLet = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
                                    endPercentLet = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;
                                    if (Prd_Pct_Rng.Length > 0)
                                    {
                                        str4 = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + Prd_Pct_Rng +
                                        ">1,ROUND((100*" + begPercentLet + ")/" + Prd_Pct_Rng + ",2),0)";
                                    }
                                    if (Ytd_Pct_Rng.Length > 0)
                                    {
                                        str4 += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + 
                                                "IF(" + Ytd_Pct_Rng + ">1,ROUND((100*" 
                                                + endPercentLet + ")/" + Ytd_Pct_Rng + ",2),0)";
                                    }
                                    // Writes the subaccount row on template 9, with its name in
                                    // lgract*actnme and the same percent formulas as the account
                                    // rows.
                                    ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[9], Act_Fmt_Lst, ref Buf_Lne_Ptr, ref Total_Lines, ref GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", str4);
                                    string PrevPer_Srt_Bal_Lst = ReportUtilities.GetLastReportGUIDs(4);
                                    // The first printed subaccount sets both the start and the end
                                    // of the subaccount range. Later subaccounts only move the
                                    // end.
                                    if (Code_Standard_Rpt)
                                    {
                                        endPrdRng = MBString.Str_Nxt_Stx(ref PrevPer_Srt_Bal_Lst, ",");
                                        MBString.Str_Nxt_Stx(ref PrevPer_Srt_Bal_Lst, ",");
                                        endYTDRng = MBString.Str_Nxt_Stx(ref PrevPer_Srt_Bal_Lst, ",");
                                        endPrdSubtotal = endPrdRng;
                                        endYTDSubtotal = endYTDRng;
                                        Code_Standard_Rpt = false;
                                    }
                                    else
                                    {
                                        endPrdSubtotal = MBString.Str_Nxt_Stx(ref PrevPer_Srt_Bal_Lst, ",");
                                        MBString.Str_Nxt_Stx(ref PrevPer_Srt_Bal_Lst, ",");
                                        endYTDSubtotal = MBString.Str_Nxt_Stx(ref PrevPer_Srt_Bal_Lst, ",");
                                    }

                                    // The drill-down on the name carries the subaccount number.
                                    // The amount links go to 02040051.RPF, filtered on both the
                                    // subaccount and its parent account.
                                    Rle_Rpt_Frm = ReportUtilities.GetBottomDetailRows(RptLns[9] + GlobalValues.CrtLnf, Buf_Lne_Ptr, ref Fst_Rpt_Lne);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[9], Rle_Rpt_Frm, mDrillDownController, ref Fst_Rpt_Lne, "lgrsub.recnum", "lgract*actnme", string.Empty, Subaccrnum.ToString(), true);
                                    Sub_Arg_Var_Lst = new string[8];
                                    Sub_Arg_Var_Lst[0] = "lgrtrn.actprd Between ";
                                    Sub_Arg_Var_Lst[1] = ReportObjects.PeriodYearSelection1;
                                    Sub_Arg_Var_Lst[2] = " And ";
                                    Sub_Arg_Var_Lst[3] = ReportObjects.PeriodYearSelection2;
                                    Sub_Arg_Var_Lst[4] = " And lgrsub.recnum = ";
                                    Sub_Arg_Var_Lst[5] = Subaccrnum.ToString();
                                    Sub_Arg_Var_Lst[6] = " And lgrsub.ctract = ";
                                    Sub_Arg_Var_Lst[7] = Num_Cts.ToString();
                                    Fmt_Str = string.Concat(Sub_Arg_Var_Lst);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[9], Rle_Rpt_Frm, mDrillDownController, ref Fst_Rpt_Lne, string.Empty, "lgract*prdamt", "02040051.RPF", Fmt_Str, true);
                                    Sub_Arg_Var_Lst = new string[8];
                                    Sub_Arg_Var_Lst[0] = "lgrtrn.actprd Between ";
                                    Sub_Arg_Var_Lst[1] = ThisYearCriteria;
                                    Sub_Arg_Var_Lst[2] = " And ";
                                    Sub_Arg_Var_Lst[3] = ReportObjects.PeriodYearSelection2;
                                    Sub_Arg_Var_Lst[4] = " And lgrsub.recnum = ";
                                    Sub_Arg_Var_Lst[5] = Subaccrnum.ToString();
                                    Sub_Arg_Var_Lst[6] = " And lgrsub.ctract = ";
                                    Sub_Arg_Var_Lst[7] = Num_Cts.ToString();
                                    Fmt_Str = string.Concat(Sub_Arg_Var_Lst);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[9], Rle_Rpt_Frm, mDrillDownController, ref Fst_Rpt_Lne, string.Empty, "lgract*ytdamt", "02040051.RPF", Fmt_Str, true);
                                }
                                Sub_Excepcode = CBFunctions.Dbs_Nxt_Qry(Sub_File_Nbr, Sub_Dta_Qry_Ptr, Dtl_Fmt_Lst1, Sub_Scn_UFi, Sta_Fnc_Bs2, Arg_Var_Lst);
                            }
                            // Closes the nested query before the outer query advances.
                            Sub_Excepcode = CBFunctions.Dbs_Cls_Qry(ref Sub_Scn_UFi, Arg_Var_Lst);
                            if (Code_Drill_Downs)
                            {
                                Bot_Dtl_Prd = Bot_Dtl_Prd + "-SUM(" + GlobalValues.CHR167 + endPrdRng + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + endPrdSubtotal + GlobalValues.CHR167 + ")";
                                Bot_Dtl_Yrt = Bot_Dtl_Yrt + "-SUM(" + GlobalValues.CHR167 + endYTDRng + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + endYTDSubtotal + GlobalValues.CHR167 + ")";
                                ReportUtilities.Rpt_Usg_Str(Vrb_Lst_Ptr, RptLns[8], Act_Fmt_Lst, ref Buf_Lne_Ptr, ref Total_Lines, ref GlobalValues.RptHdr);

                                bgnPrdSubtotal = endPrdSubtotal;
                                bgnYTDSubtotal = endYTDSubtotal;
                            }
                        }
                        // Advances the outer query whether or not the account printed.
                        excepcode = CBFunctions.Dbs_Nxt_Qry(0, Dta_Qry_Ptr, Vrb_Lst_Ptr, Scn_UFi, Sta_Fnc_Bas, Sta_Qry_Ptr);
                    }
                    excepcode = CBFunctions.Dbs_Cls_Qry(ref Scn_UFi, Sta_Qry_Ptr);
                    str1 = string.Empty;
                    // A section formula is built only when some account in it had printed
                    // subaccounts. It sums the rows from the first account to the last row, minus
                    // each subaccount range; otherwise str1 stays empty.
                    if (Bot_Dtl_Prd.Length > 0)
                    {
                        str1 = "lgract*prdamt" + GlobalValues.CHR164 + "SUM(" +
                        GlobalValues.CHR167 + bgnPrdRng + GlobalValues.CHR167 + ":" +
                        GlobalValues.CHR167 + bgnPrdSubtotal + GlobalValues.CHR167 + ")" + Bot_Dtl_Prd;
                        str1 = str1 + GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164 + "SUM(" +
                        GlobalValues.CHR167 + bgnYTDRng + GlobalValues.CHR167 + ":" +
                        GlobalValues.CHR167 + bgnYTDSubtotal + GlobalValues.CHR167 + ")" + Bot_Dtl_Yrt;
                        Bot_Dtl_Prd = string.Empty;
                        Bot_Dtl_Yrt = string.Empty;
                    }

                    // Prints the section totals for acctTypeCtr. It also sets Prd_Pct_Rng and
                    // Ytd_Pct_Rng by ref, which the percent formulas of later sections then use.
                    AccountingReports.Print_Comparitive_Income_Statement_Totals(Prd_Cat_Sum, Ytd_Cat_Sum, acctTypeCtr, GlobalValues.RptCk1, Percentage_Str, Flat_Format, Prd_Act_Lst, Yr_Tot_Tot,
                                                            RptLns, GlobalValues.RptHdr, ref Buf_Lne_Ptr, ref Total_Lines, Cat_Prd_Bal_Str, Cat_Ytd_Bal_Str, ref Prd_Pct_Rng, ref Ytd_Pct_Rng, str1);
                }
                //
                // End of Routine
                //
                ReportUtilities.Rpt_End_Rpt(ref Buf_Lne_Ptr);
            }
            catch (CustomErrorException cex)
            {
                // Custom and no-records exceptions pass up unchanged; any other exception is
                // rewrapped as a CustomErrorException with its message.
                throw;
            }
            catch (NoRecordsFoundException nrfe)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt020390071. " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards to the two-argument overload, with null for the drill-down controller.
        /// </summary>
        public static void Rpt02040053(string[] RptLns)
        {
            Rpt02040053(RptLns, null);
        }
    }
}
