/*
 * Builds a per-period Quebec sales tax report: for each selected period it totals tax collected on
 * receivable and service invoices and input tax credits (ITC) from payable invoices and ledger
 * lines, then prints grand totals and a collected-minus-ITC balance. The period and year come
 * either from the user's period/year selections or, during a drill-down, from the text of the
 * current where filter. A Quebec tax row in ca_tax supplies three ledger account columns, which
 * become three "lgtnln.lgract = n Or ..." filters for the ledger-based sections. One reusable
 * ColumnOrder array carries each line's values to Rpt_Usg_Str, which prints a layout line from
 * RptLns. Summary mode (RptCk1 equal to 1) prints only the subtotal lines, while detail mode adds
 * headings, detail lines and drill-down links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        public static void Rpt02110031(string[] RptLns, Controller drillDownController)
        {
            string RptFldClc = string.Empty;           // REPORT FIELD CLAUSE
            string RptWhr = string.Empty;              // WHERE CLAUSE
            string RptWhrFld = string.Empty;           // REPORT WHERE CLAUSE
            int FrsPrd = 0;                            // FIRST PERIOD FROM USER INPUT
            int LstPrd = 0;                            // LAST PERIOD FROM USER INPUT
            // Passed by ref to GetBottomDetailRows and to every CodedReportMiracleWorker call, so
            // its value carries from one detail line to the next across all sections and periods.
            int LstRecLin = 0;                         // Last Record Line - Detail Report Sections
            string RptHdr = string.Empty;              // REPORT HEADING CLAUSE
            string RecBdy = string.Empty;              // RECORD BODY
            string RptSel = string.Empty;              // REPORT SELCTION CLAUSE
            // Starts at 0 and gets the numbers read from the header in the loop below. After that
            // it is passed by ref to every print call, which may change it.
            int YOffHrd = 0;                           // Y-OFFSET HARD YES/NO
            string RptFrmPsc = string.Empty;           // REPORT FROM CLAUSE POTENTIAL
            string PotInv = string.Empty;              // POTENTIAL INVOICE FILTER
            string RptWhrPsc = string.Empty;           // REPORT WHERE POSTED CLAUSE
            string RptWhrNot = string.Empty;           // REPORT WHERE NOT POTENTIAL CLAUSE
            string RptFrmClc = string.Empty;           // REPORT FROM CLAUSE 
            // Only slots 1 to 6 are ever written and slot 0 is left unset. Each section overwrites
            // just the slots it prints, so values from an earlier section can stay in the slots
            // that the current one does not set.
            string[] ColumnOrder = new string[12];      // ARRAY FOR COLUMN ORDER

            try
            {
                // Stored in the class-level field, and every drill-down call below passes that
                // field rather than the parameter.
                mDrillDownController = drillDownController;

                // One connection serves every query and every lookup in the report and is disposed
                // when the using block ends, including on an early return.
                using (Connection con = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    #region Print Report Header

                    // RptHdr is the working copy that is handed to the print calls by ref.
                    // GlobalValues.RptHdr is also passed by ref and compared by length further
                    // down.
                    RptHdr = GlobalValues.RptHdr;

                    // RecBdy gets a second copy of the header only so the parse loop below can
                    // consume it without touching RptHdr.
                    RecBdy = GlobalValues.RptHdr;
                    // In summary mode the three detail column captions are removed from the
                    // working header, because no detail lines will print under them.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        RptHdr = RptHdr.Replace("Job/Client/Vendor", "");
                        RptHdr = RptHdr.Replace("Record#", "");
                        RptHdr = RptHdr.Replace("Invoice#", "");
                    }
                    // Each pass takes pieces off the front of RecBdy by ref until it is empty. The
                    // numeric value of the third tab-separated piece is added to YOffHrd, and
                    // RptSel keeps only the value from the last pass.
                    while (RecBdy.Length > 0)
                    {
                        YOffHrd = (int)(YOffHrd + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RecBdy, "\t")));
                        RptSel = MBString.Str_Nxt_Str(2, ref RecBdy, GlobalValues.CrtLnf);
                    }

                    // Skipped on a refresh, so rerunning the report does not append the "Summary
                    // only" text to the selection description a second time.
                    if (GlobalValues.RptCk1 == 1 && !PrintingStopLight.IsRefresh)
                    {
                        GlobalValues.RepSel += ", Summary only";
                    }

                    #endregion Print Report Header
                    #region Process Report

                    #region Check Years and Periods on Filter

                    // FrsYr is the year used by every query below. LstYr is only used in the
                    // single-year check.
                    int FrsYr = 0;        //FIRST YEAR FROM USER INPUT
                    int LstYr = 0;        //LAST YEAR FROM USER INPUT

                    if (!DDManager.IsDrillDownInEffect())
                    {
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out FrsPrd, out FrsYr);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out LstPrd, out LstYr);

                        if ((FrsPrd == 0))       // THEN USER DIDN'T SELECT ANYTHING FROM PERIODIC SCROLL BOX AND WE'RE GOING TO ASSUME ALL 12 PERIODS WERE SELECTED
                        {
                            // With no period chosen, the report covers periods 1 to 12 of the
                            // current fiscal year, and both selection objects are rewritten to
                            // periods 1 and 12 to match.
                            FrsYr = ReportUtilities.GetCurrentFiscalYear();
                            LstYr = FrsYr;

                            FrsPrd = 1;
                            LstPrd = 12;
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }

                        // When the check rejects the selected year range, the method returns
                        // before printing anything.
                        if (!StandardReports.IsReportSingleYearSelectionCriteria(FrsYr, LstYr))
                            return;
                    }
                    else
                    {
                        // During a drill-down the period and year are read from the filter text
                        // itself. Each marker is 16 characters long, so for "acrinv.actper = 5 And
                        // ..." the Substring starts at "5 And ..." and Str_Num_Val turns that text
                        // into FrsPrd. The search runs on a lower-cased copy of the filter, and
                        // the resulting index is applied to the original text.
                        string RepWhrs = GlobalValues.RepWhr;

                        int IndexFrs = RepWhrs.ToLower().IndexOf("acrinv.actper = ");
                        // If the marker is not found, FrsPrd and LstPrd both stay 0. The period
                        // loop then runs once, for period 0, and no month label is found for it.
                        if (IndexFrs > -1)
                        {
                            string WhrsFrs = RepWhrs.Substring(IndexFrs + 16);
                            FrsPrd = (int)MBString.Str_Num_Val(WhrsFrs);
                            LstPrd = FrsPrd;
                        }

                        // The year is found the same way. If "acrinv.postyr = " is absent, FrsYr
                        // stays 0 and every query filters on year 0.
                        int IndexLst = RepWhrs.ToLower().IndexOf("acrinv.postyr = ");
                        if (IndexLst > -1)
                        {
                            string WhrsLst = RepWhrs.Substring(IndexLst + 16);
                            FrsYr = (int)MBString.Str_Num_Val(WhrsLst);
                            LstYr = FrsYr;
                        }

                        // Reset_Report_CheckBoxes_Option runs only on the drill-down path. The
                        // RptCk1 tests that follow read GlobalValues.RptCk1 after this call.
                        ReportUtilities.Reset_Report_CheckBoxes_Option();
                    }

                    #endregion Check Years and Periods on Filter

                    #region Load Fields

                    // The field clause starts from GlobalValues.AllFld, and the invoice, client,
                    // vendor and ledger columns for all three invoice sources are appended to it.
                    RptFldClc = GlobalValues.AllFld;
                    RptFldClc = RptFldClc + ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                    RptFldClc = RptFldClc + ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                    RptFldClc = RptFldClc + ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";
                    RptFldClc = RptFldClc + ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";

                    // The standard report field and selection clauses are appended last, so
                    // Rpt_Chk_Scr sees the complete field list.
                    RptFldClc = RptFldClc + StandardReports.Rpt_Fld_Clc(); // CRVFLDS$
                    RptWhrFld = StandardReports.Rpt_Whr_Fld();             // CRVSELS$
                    RptFldClc = RptFldClc + RptWhrFld;

                    #endregion Load Fields
                    #region Check Scripting

                    // Rpt_Chk_Scr gets the field clause by ref. A result of -1 sets the red stop
                    // light and ends the report before any data is read or printed.
                    if (StandardReports.Rpt_Chk_Scr(ref RptFldClc) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    #endregion Check Scripting
                    #region Build Layout

                    #region Column Layout

                    // Maps period numbers 1 to 12 to the caption printed at the top of each period
                    // section.
                    Dictionary<int, string> MonthlyDictionary = new Dictionary<int, string>();

                    string FiscalYearStartedOnString = string.Empty;
                    // Reads the fiscal year start from lgrset.fscyrd. If the field is empty, the
                    // captions fall back to plain period numbers.
                    string CompanyTable_FiscalYearStartedOnField = MiddleMan.GetField(con, "lgrset", "fscyrd", "", "");
                    if (CompanyTable_FiscalYearStartedOnField.Length > 0)
                    {
                        // Dte_Cst_Prd fills FiscalYearStartedOnString by ref. An empty result also
                        // leads to the plain-number captions.
                        MBDate.Dte_Cst_Prd(1, ref FiscalYearStartedOnString, CompanyTable_FiscalYearStartedOnField);
                        if (FiscalYearStartedOnString.Length > 0)
                        {
                            DateTime FiscalYearStartedOn = MBDate.Parse(FiscalYearStartedOnString);
                            // Period n is labelled with the start month plus n - 1 months, using
                            // the month name from the current culture. For a year that starts in
                            // April, the labels run from "1 - April" and "2 - May" to "12 -
                            // March".
                            string _period = "1 - " + FiscalYearStartedOn.ToString("MMMM");
                            MonthlyDictionary.Add(1, _period);
                            for (int i = 1; i < 12; ++i)
                            {
                                _period = (i + 1).ToString() + " - " + FiscalYearStartedOn.AddMonths(i).ToString("MMMM");
                                MonthlyDictionary.Add(i + 1, _period);
                            }
                        }
                        else
                        {
                            // Fallback captions are just the numbers "1" to "12".
                            for (int i = 1; i <= 12; ++i)
                            {
                                MonthlyDictionary.Add(i, i.ToString());
                            }
                        }
                    }
                    else
                    {
                        // Same plain-number captions, used when the fiscal year start field is
                        // empty.
                        for (int i = 1; i <= 12; ++i)
                        {
                            MonthlyDictionary.Add(i, i.ToString());
                        }
                    }


                    #endregion Column Layout
                    #region Balance

                    // Each clause begins as "(" and is closed, or cleared back to empty, after the
                    // loop over tax rows. The later sections run their ledger queries only when
                    // the matching clause is non-empty.
                    RptWhrPsc = "(";       // REPORT WHERE CLAUSE POSTED        
                    RptWhrNot = "(";       // REPORT WHERE CLAUSE POTENTIAL
                    PotInv = "(";
                    RptFrmPsc = "gtpdac,qtpdac,gtclac";                             // REPORT FROM CLAUSE POTENTIAL
                    // The province is compared as the padded three-character text 'QC ', so the
                    // trailing space must stay. The three selected columns map to TmpArr[1] to
                    // TmpArr[3] below.
                    RptWhr = "Select " + RptFrmPsc + " from ca_tax Where Upper(ca_tax.prvabr) = 'QC '";
                    string[] TmpArr = new string[4];
                    RowData data1 = MiddleMan_Extensions.ReadData(con, RptWhr);
                    List<string> qtpricInfo = data1.GetFieldData();
                    string ptr = string.Empty;
                    string ptr2 = string.Empty;
                    string ptr3 = string.Empty;

                    // These lists remove duplicates, so an account that appears on several Quebec
                    // tax rows adds only one term to its clause.
                    List<decimal> LgrIDS = new List<decimal>();
                    List<decimal> LgrID2 = new List<decimal>();
                    List<decimal> LgrID3 = new List<decimal>();

                    // When no Quebec tax row exists, all three clauses are reset to empty, so the
                    // sections that test their length skip their queries.
                    if (qtpricInfo.Count() > 0)
                    {
                        // Each Quebec tax row can add one account term to each clause. Column 1
                        // feeds RptWhrNot, column 2 feeds RptWhrPsc and column 3 feeds PotInv.
                        foreach (string _recordLine in qtpricInfo)
                        {
                            TmpArr = MBString.ConvertToStringArray(_recordLine);
                            decimal _lgr1 = MBString.Str_Num_Val(TmpArr[1]);
                            decimal _lgr2 = MBString.Str_Num_Val(TmpArr[2]);
                            decimal _lgr3 = MBString.Str_Num_Val(TmpArr[3]);

                            // Accounts of zero or below are skipped. The separator is empty for
                            // the first term and " Or " after it, so two accounts, 2100 and 2110,
                            // give "(lgtnln.lgract = 2100 Or lgtnln.lgract = 2110".
                            if (_lgr1 > 0 && !LgrIDS.Contains(_lgr1))
                            {
                                RptWhrNot = RptWhrNot + ptr + "lgtnln.lgract = " + TmpArr[1];
                                ptr = " Or ";
                                LgrIDS.Add(_lgr1);
                            }

                            if (_lgr2 > 0 && !LgrID2.Contains(_lgr2))
                            {
                                // This clause writes the parsed number back as text, while the
                                // other two clauses copy the raw field text from TmpArr.
                                RptWhrPsc = RptWhrPsc + ptr2 + "lgtnln.lgract = " + _lgr2.ToString();
                                ptr2 = " Or ";
                                LgrID2.Add(_lgr2);
                            }

                            if (_lgr3 > 0 && !LgrID3.Contains(_lgr3))
                            {
                                PotInv = PotInv + ptr3 + "lgtnln.lgract = " + TmpArr[3];
                                ptr3 = " Or ";
                                LgrID3.Add(_lgr3);
                            }
                        }

                        // A clause that is still just "(" had no valid accounts and is cleared.
                        // This makes its Length 0, which switches off the sections that depend on
                        // it.
                        if (RptWhrNot == "(")
                            RptWhrNot = string.Empty;
                        else
                            RptWhrNot = RptWhrNot + ")";

                        if (RptWhrPsc == "(")
                            RptWhrPsc = string.Empty;
                        else
                            RptWhrPsc = RptWhrPsc + ")";

                        if (PotInv == "(")
                            PotInv = string.Empty;
                        else
                            PotInv = PotInv + ")";
                    }
                    else
                    {
                        // When there is no Quebec tax row, all three clauses are empty, so only
                        // the invoice-based sections produce data.
                        RptWhrNot = string.Empty;
                        RptWhrPsc = string.Empty;
                        PotInv = string.Empty;
                    }

                    #endregion Balance
                    #region Column Totals

                    // Grand totals accumulate across every period. The per-period totals are reset
                    // at the top of each pass through the period loop.
                    decimal GrandTotalHST = 0;
                    decimal GrandTotalGST = 0;
                    decimal GrandTotalPST = 0;
                    decimal GrandPotentialCollectedGST = 0;
                    decimal GrandTotalITCHST = 0;
                    decimal GrandTotalITCGST = 0;
                    decimal GrandTotalITCPST = 0;
                    decimal GrandOtherPotentialITCGST = 0;
                    decimal GrandOtherPotentialITCPST = 0;

                    #endregion Column Totals
                    #endregion Build Layout
                    #region Period

                    // Runs from FrsPrd to LstPrd inclusive, and every query uses FrsYr, so a range
                    // only ever covers periods within one year. If FrsPrd is greater than LstPrd,
                    // the loop is skipped and only the grand totals print, all at zero.
                    for (int PdcPrn = FrsPrd; PdcPrn <= LstPrd; ++PdcPrn)  // MAIN PERIOD LOOP
                    {
                        // Per-period subtotals, which start again at zero for each period.
                        decimal ColumnTotalHST;
                        ColumnTotalHST = 0;
                        decimal ColumnTotalGST;
                        ColumnTotalGST = 0;
                        decimal ColumnTotalPST;
                        ColumnTotalPST = 0;
                        decimal OtherPotentialCollectedGST;
                        OtherPotentialCollectedGST = 0;
                        decimal ITCHST;
                        ITCHST = 0;
                        decimal ITCGST;
                        ITCGST = 0;
                        decimal ITCPST;
                        ITCPST = 0;
                        decimal OtherPotentialITCGST;
                        OtherPotentialITCGST = 0;
                        decimal OtherPotentialITCPST;
                        OtherPotentialITCPST = 0;
                        string MonthString = string.Empty;
                        // A period that has no dictionary entry, such as 0, leaves MonthString
                        // null, and that null is printed as the caption.
                        MonthlyDictionary.TryGetValue(PdcPrn, out MonthString);
                        ColumnOrder[1] = MonthString;

                        // The period heading prints in both modes. In detail mode a "Collected"
                        // section heading follows it.
                        ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[2], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  

                        if (GlobalValues.RptCk1 == 0)
                        {
                            ColumnOrder[1] = "Collected";
                            ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);     
                        }

                        #region Collected

                        #region Accounts Receivable

                        // The nine selected fields map to TmpArr[1] to TmpArr[9]: the line billed
                        // amount, the invoice record number, the invoice number, the job number,
                        // the job name, the GST, PST and HST amounts, and the line ledger account.
                        RptFrmClc = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                        // Only invoices with status below 5, a ledger record greater than zero,
                        // and the current period and FrsYr are selected.
                        RptWhr = "Select " + RptFrmClc + " from acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + PdcPrn.ToString() + " And acrinv.postyr = " + FrsYr.ToString();

                        // Receivable invoices count as Quebec when their job's state_ is 'QC ',
                        // which is a different test from the ca_tax province test used for
                        // payables.
                        RptWhr = RptWhr + " And Upper(actrec.state_) = 'QC '";

                        RptWhr = RptWhr + " Order By acrinv.jobnum,acrinv.invdte";   // ORDER BY
                        bool bUsrLck = false;
                        TmpArr = new string[10];
                        RowData data2 = MiddleMan_Extensions.ReadData(con, RptWhr);  // CREATE DATA RECORDSET
                        List<string> records5 = data2.GetFieldData();
                        // An empty result produces no detail lines, but the Collected subtotal
                        // below still prints.
                        if (records5.Count > 0)
                        {
                            int loopcounter = 0;

                            // Each outer pass handles one run of rows that share an invoice record
                            // number. The inner loop advances loopcounter, so the outer loop moves
                            // through the list one group at a time.
                            while (loopcounter < records5.Count)        // PROCESS RECORDSET
                            {
                                TmpArr = MBString.ConvertToStringArray(records5[loopcounter]);                     // REPORT LAYOUT IF NEEDED
                                // The first column combines the job number and the job name, for
                                // example "1001 - Main Street".
                                ColumnOrder[1] = TmpArr[4] + " - " + TmpArr[5];  
                                ColumnOrder[2] = TmpArr[2];
                                ColumnOrder[3] = TmpArr[3];
                                // The grouping key is TmpArr[2], the invoice record number. Rows
                                // are merged only while they are adjacent in the result, which is
                                // ordered by job and then by invoice date.
                                decimal invnum = MBString.Str_Num_Val(TmpArr[2]);
                                decimal invnum2 = invnum;
                                decimal ColumnAccountsReceivableHST;
                                ColumnAccountsReceivableHST = 0;
                                decimal ColumnAccountsReceivableGST;
                                ColumnAccountsReceivableGST = 0;
                                decimal ColumnAccountsReceivablePST;
                                ColumnAccountsReceivablePST = 0;
                                // Adds up the lines of one invoice. After the last row, invnum is
                                // set to -1 so the inner loop stops. Otherwise the next row is
                                // already parsed into TmpArr when the loop ends, and the outer
                                // loop parses it again.
                                while (invnum2 == invnum)
                                {
                                    decimal LgrID = MBString.Str_Num_Val(TmpArr[1]);
                                    decimal Lgract = MBString.Str_Num_Val(TmpArr[9]);
                                    // Lines with a zero billed amount are skipped, and so are
                                    // lines whose ledger account has acttyp 1. The account type is
                                    // looked up in lgract once per line.
                                    if (LgrID != 0 && MBString.Str_Num_Val(MiddleMan.GetField(con, "lgract", "acttyp", Lgract.ToString(), "recnum")) != 1)
                                    {
                                        // The variable named HST takes the billed amount from
                                        // TmpArr[1], the GST figure adds together the GST and HST
                                        // fields, and the PST figure takes the PST field. For
                                        // example, a line of 100.00 with a GST of 5.00 and an HST
                                        // of 0 adds 100.00 and 5.00.
                                        ColumnAccountsReceivableHST = ColumnAccountsReceivableHST + LgrID;
                                        ColumnAccountsReceivableGST = ColumnAccountsReceivableGST + MBString.Str_Num_Val(TmpArr[6]) + MBString.Str_Num_Val(TmpArr[8]);
                                        ColumnAccountsReceivablePST = ColumnAccountsReceivablePST + MBString.Str_Num_Val(TmpArr[7]);
                                    }
                                    ++loopcounter;
                                    if (loopcounter < records5.Count)
                                    {
                                        TmpArr = MBString.ConvertToStringArray(records5[loopcounter]);
                                        invnum = MBString.Str_Num_Val(TmpArr[2]);
                                    }
                                    else
                                    {
                                        invnum = -1;
                                    }
                                }
                                // An invoice whose summed billed amount is zero prints nothing and
                                // adds nothing to the totals.
                                if (ColumnAccountsReceivableHST != 0)
                                {
                                    ColumnOrder[4] = MBString.Str_Fmt_Num(ColumnAccountsReceivableHST);  
                                    ColumnOrder[5] = MBString.Str_Fmt_Num(ColumnAccountsReceivableGST);  
                                    ColumnOrder[6] = MBString.Str_Fmt_Num(ColumnAccountsReceivablePST);  
                                    // The totals are summed from the formatted text rather than
                                    // from the raw decimals, so they equal the sum of the figures
                                    // that are printed.
                                    ColumnTotalHST = ColumnTotalHST + MBString.Str_Num_Val(ColumnOrder[4]);
                                    GrandTotalHST = GrandTotalHST + MBString.Str_Num_Val(ColumnOrder[4]);
                                    ColumnTotalGST = ColumnTotalGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                    GrandTotalGST = GrandTotalGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                    ColumnTotalPST = ColumnTotalPST + MBString.Str_Num_Val(ColumnOrder[6]);
                                    GrandTotalPST = GrandTotalPST + MBString.Str_Num_Val(ColumnOrder[6]);
                                    // In summary mode the totals still accumulate, but no detail
                                    // line or drill-down link is produced.
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd); 

                                        // When RptHdr's length equals the stored header's length
                                        // after Rpt_Wid_Orp, the section heading is printed again
                                        // with "Collected - Continued" before the detail line.
                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] TmpArr2 = new string[2];
                                            TmpArr2[1] = "Collected - Continued";          
                                            ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);   
                                        }

                                        // Prints slots 1 to 6 of ColumnOrder as the detail line,
                                        // using RptLns[4].
                                        ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  
                                        RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                        // Attaches drill-downs to the line just printed. The first
                                        // call links the invoice record number under
                                        // lgrtrn*recnum, and the second call, with true, links the
                                        // job under lgrtrn*jobvnd.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "acrinv.recnum", "lgrtrn*recnum", "", "");
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "actrec.recnum", "lgrtrn*jobvnd", "", "", true);
                                    }
                                }
                            }
                        }

                        #endregion

                        #region Service Billing

                        // Uses the same layout as the receivables section, but for service
                        // invoices: the line extended price, the client number and client name,
                        // and the line account in TmpArr[9].
                        RptFrmClc = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                        RptWhr = "Select " + RptFrmClc + " from srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + PdcPrn.ToString() + " And srvinv.postyr = " + FrsYr.ToString();

                        // For service invoices the Quebec test is applied to the invoice's own
                        // state_ field, not to the client's.
                        RptWhr = RptWhr + " And Upper(srvinv.state_) = 'QC '";

                        RptWhr = RptWhr + " Order By srvinv.clnnum,srvinv.invdte";   // ORDER BY
                        TmpArr = new string[10];
                        RowData data3 = MiddleMan_Extensions.ReadData(con, RptWhr);   // CREATE DATA RECORDSET
                        List<string> records2 = data3.GetFieldData();
                        if (records2.Count > 0)
                        {
                            int loopcounter = 0;

                            // Groups adjacent rows by the service invoice record number in
                            // TmpArr[2], exactly as the receivables loop does. At the end, -1 is
                            // used as the stop value.
                            while (loopcounter < records2.Count)        // PROCESS RECORDSET
                            {
                                TmpArr = MBString.ConvertToStringArray(records2[loopcounter]);                     // REPORT LAYOUT IF NEEDED
                                ColumnOrder[1] = TmpArr[4] + " - " + TmpArr[5];  
                                ColumnOrder[2] = TmpArr[2];
                                ColumnOrder[3] = TmpArr[3];
                                decimal invnum = MBString.Str_Num_Val(TmpArr[2]);
                                decimal invnum2 = invnum;
                                decimal ColumnServiceBillingHST;
                                ColumnServiceBillingHST = 0;
                                decimal ColumnServiceBillingGST;
                                ColumnServiceBillingGST = 0;
                                decimal ColumnServiceBillingPST;
                                ColumnServiceBillingPST = 0;
                                while (invnum2 == invnum)
                                {
                                    decimal LgrID = MBString.Str_Num_Val(TmpArr[1]);
                                    decimal Lgract = MBString.Str_Num_Val(TmpArr[9]);
                                    // Lines with a zero extended price, or whose ledger account
                                    // has acttyp 1, are left out of the invoice's sums.
                                    if (LgrID != 0 && MBString.Str_Num_Val(MiddleMan.GetField(con, "lgract", "acttyp", Lgract.ToString(), "recnum")) != 1)
                                    {
                                        ColumnServiceBillingHST = ColumnServiceBillingHST + LgrID;
                                        ColumnServiceBillingGST = ColumnServiceBillingGST + MBString.Str_Num_Val(TmpArr[6]) + MBString.Str_Num_Val(TmpArr[8]);
                                        ColumnServiceBillingPST = ColumnServiceBillingPST + MBString.Str_Num_Val(TmpArr[7]);
                                    }
                                    ++loopcounter;
                                    if (loopcounter < records2.Count)
                                    {
                                        TmpArr = MBString.ConvertToStringArray(records2[loopcounter]);
                                        invnum = MBString.Str_Num_Val(TmpArr[2]);
                                    }
                                    else
                                    {
                                        invnum = -1;
                                    }
                                }
                                // Only invoices with a non-zero summed extended price print. They
                                // are added into the same Collected totals as receivables.
                                if (ColumnServiceBillingHST != 0)
                                {
                                    ColumnOrder[4] = MBString.Str_Fmt_Num(ColumnServiceBillingHST);  
                                    ColumnOrder[5] = MBString.Str_Fmt_Num(ColumnServiceBillingGST);  
                                    ColumnOrder[6] = MBString.Str_Fmt_Num(ColumnServiceBillingPST);  
                                    ColumnTotalHST = ColumnTotalHST + MBString.Str_Num_Val(ColumnOrder[4]);
                                    GrandTotalHST = GrandTotalHST + MBString.Str_Num_Val(ColumnOrder[4]);
                                    ColumnTotalGST = ColumnTotalGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                    GrandTotalGST = GrandTotalGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                    ColumnTotalPST = ColumnTotalPST + MBString.Str_Num_Val(ColumnOrder[6]);
                                    GrandTotalPST = GrandTotalPST + MBString.Str_Num_Val(ColumnOrder[6]);
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd); 

                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] TmpArr2 = new string[2];
                                            TmpArr2[1] = "Collected - Continued";            
                                            ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);     
                                        }

                                        ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);      
                                        RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                        // Links the service invoice record number and the client
                                        // record number to the printed line.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "srvinv.recnum", "lgrtrn*recnum", "", "");
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "reccln.recnum", "lgrtrn*jobvnd", "", "", true);
                                    }
                                }
                            }
                        }

                        #endregion

                        #region Subtotal



                        // In detail mode a separator line from RptLns[5] comes before the
                        // subtotal. In summary mode this single "Collected" line is all that
                        // prints for the section.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(con, "", RptLns[5], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                            ColumnOrder[1] = "Collected Subtotal:";  
                        }
                        else
                        {
                            ColumnOrder[1] = "Collected";   
                        }
                        // The subtotal layout reads slots 1 to 4 as caption, HST, GST and PST,
                        // formatted as currency. Slots 5 and 6 keep whatever the last detail line
                        // left in them.
                        ColumnOrder[2] = MBString.Str_Fmt_Cur(ColumnTotalHST);   
                        ColumnOrder[3] = MBString.Str_Fmt_Cur(ColumnTotalGST);          
                        ColumnOrder[4] = MBString.Str_Fmt_Cur(ColumnTotalPST);         

                        if (GlobalValues.RptCk1 == 0)
                        {
                            // RptLns[6] is the detail-mode subtotal layout, and RptLns[7] is the
                            // summary-mode one.
                            ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);      
                        }
                        else
                        {
                            ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);        
                        }

                        #endregion Subotal

                        #region Other Potential

                        // Lists ledger lines posted to the accounts in the third tax column. The
                        // section is skipped entirely when PotInv is empty.
                        if (PotInv.Length > 0)
                        {
                            string _otherPotentialFields = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                            // Takes lines from sources 1 to 4 with status below 3 in the current
                            // period and FrsYr. The five fields map to debit, description,
                            // transaction number, record number and credit.
                            RptWhr = "Select " + _otherPotentialFields + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + PdcPrn.ToString() + " And lgrtrn.status < 3 And " + PotInv + " And lgrtrn.postyr = " + FrsYr.ToString();  
                            RptWhr = RptWhr + " Order By lgrtrn.trndte";
                            TmpArr = new string[6];
                            RowData data4 = MiddleMan_Extensions.ReadData(con, RptWhr);  // CREATE DATA RECORDSET
                            List<string> records3 = data4.GetFieldData();
                            // The heading and the subtotal print only if the query returned rows,
                            // even when every row nets to zero.
                            if (records3.Count() > 0)
                            {
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ColumnOrder[1] = "Other Potential Collected";
                                    ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  
                                }

                                foreach (string pot in records3)
                                {
                                    TmpArr = MBString.ConvertToStringArray(pot);
                                    // The net amount is debit minus credit, so a debit of 50.00
                                    // with a credit of 20.00 gives 30.00. Rows that net to zero
                                    // are skipped.
                                    decimal LineAmount = MBString.Str_Num_Val(TmpArr[1]) - MBString.Str_Num_Val(TmpArr[5]);
                                    if (LineAmount != 0)
                                    {
                                        TmpArr = MBString.ConvertToStringArray(pot);                   // REPORT LAYOUT IF NEEDED
                                        ColumnOrder[1] = TmpArr[2];     
                                        ColumnOrder[2] = TmpArr[4];    
                                        ColumnOrder[3] = TmpArr[3];
                                        ColumnOrder[4] = string.Empty;
                                        // The amount goes only in the GST column, and the HST and
                                        // PST columns are blanked.
                                        ColumnOrder[5] = MBString.Str_Fmt_Num(LineAmount);
                                        ColumnOrder[6] = string.Empty;
                                        // These amounts go into their own totals and are not part
                                        // of the Collected totals, so they never affect the
                                        // balance line.
                                        OtherPotentialCollectedGST = OtherPotentialCollectedGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                        GrandPotentialCollectedGST = GrandPotentialCollectedGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                        if (GlobalValues.RptCk1 == 0)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd);  

                                            if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                            {
                                                string[] TmpArr2 = new string[2];
                                                TmpArr2[1] = "Other Potential Collected - Continued";    
                                                ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                                            }

                                            ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);     
                                            RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                            // Each line drills down to its ledger transaction
                                            // record number.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "lgrtrn.recnum", "lgrtrn*recnum", "", "");
                                        }
                                    }
                                }
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[5], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);   
                                    ColumnOrder[1] = "Other Potential Collected Subtotal:";   
                                }
                                else
                                {
                                    ColumnOrder[1] = "Other Potential Collected";
                                }
                                // The HST and PST columns show "N/A", because this section only
                                // has a GST figure.
                                ColumnOrder[2] = "N/A";   
                                ColumnOrder[3] = MBString.Str_Fmt_Num(OtherPotentialCollectedGST);  
                                ColumnOrder[4] = "N/A";  
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);       
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  
                                }
                            }
                        }

                        #endregion
                        #endregion
                        #region ITC

                        #region Accounting Report

                        // In detail mode the ITC heading prints even when the sections below find
                        // nothing.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ColumnOrder[1] = "ITC";                            
                            ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);   
                        }

                        // Takes ledger lines from the first-column accounts with srcnum 26 and
                        // vndnum 0, or with srcnum 34, in the current period and year.
                        if (RptWhrNot.Length > 0)
                        {
                            string _nonPotentialFields = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.lgract,lgtnln.crdamt";

                            RptWhr = "Select " + _nonPotentialFields + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34) And lgrtrn.actprd = " + PdcPrn.ToString() + " And lgrtrn.status < 3 And " + RptWhrNot + " And lgrtrn.postyr = " + FrsYr.ToString(); 
                            RptWhr = RptWhr + " Order By lgrtrn.trndte";
                            TmpArr = new string[7];
                            RowData data5 = MiddleMan_Extensions.ReadData(con, RptWhr);  // CREATE DATA RECORDSET
                            List<string> records6 = data5.GetFieldData();
                            foreach (string lgr in records6)
                            {
                                TmpArr = MBString.ConvertToStringArray(lgr);
                                // The net amount is debit minus credit, with the credit read from
                                // TmpArr[6] because this query selects six fields.
                                decimal LineAmount = MBString.Str_Num_Val(TmpArr[1]) - MBString.Str_Num_Val(TmpArr[6]);
                                if (LineAmount != 0)
                                {
                                    ColumnOrder[1] = TmpArr[2];
                                    ColumnOrder[2] = TmpArr[4];
                                    ColumnOrder[3] = TmpArr[3];
                                    ColumnOrder[4] = string.Empty;
                                    ColumnOrder[5] = MBString.Str_Fmt_Num(LineAmount);
                                    ColumnOrder[6] = string.Empty;
                                    // The raw net amount is added to ITC GST here, unlike the
                                    // Collected sections, which add the reparsed formatted text.
                                    ITCGST = ITCGST + LineAmount;
                                    GrandTotalITCGST = GrandTotalITCGST + LineAmount;
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd); 

                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] TmpArr2 = new string[2];
                                            TmpArr2[1] = "ITC - Continued";                                      
                                            ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);   
                                        }
                                        ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);      
                                        RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "lgrtrn.recnum", "lgrtrn*recnum", "", "");
                                    }
                                }
                            }
                        }

                        // Uses the same source and status filter as above, but for the
                        // second-column accounts. The credit alone is the amount, and it goes in
                        // the PST column.
                        if (RptWhrPsc.Length > 0)
                        {
                            string _postedFields = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";

                            RptWhr = "Select " + _postedFields + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34) And lgrtrn.actprd = " + PdcPrn.ToString() + " And lgrtrn.status < 3 And " + RptWhrPsc + " And lgrtrn.postyr = " + FrsYr.ToString(); 
                            RptWhr = RptWhr + " Order By lgrtrn.trndte";
                            TmpArr = new string[5];
                            RowData data6 = MiddleMan_Extensions.ReadData(con, RptWhr);  // CREATE DATA RECORDSET
                            List<string> records7 = data6.GetFieldData();
                            foreach (string rec in records7)
                            {
                                TmpArr = MBString.ConvertToStringArray(rec);
                                // Rows with a zero credit are skipped. A non-zero credit is added
                                // to ITC PST and to the grand ITC PST total.
                                decimal LineAmount = MBString.Str_Num_Val(TmpArr[1]);
                                if (LineAmount != 0)
                                {
                                    ColumnOrder[1] = TmpArr[2];
                                    ColumnOrder[2] = TmpArr[4];
                                    ColumnOrder[3] = TmpArr[3];
                                    ColumnOrder[4] = string.Empty;
                                    ColumnOrder[5] = string.Empty;
                                    ColumnOrder[6] = MBString.Str_Fmt_Num(LineAmount);
                                    ITCPST = ITCPST + LineAmount;
                                    GrandTotalITCPST = GrandTotalITCPST + LineAmount;

                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd); 

                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] TmpArr2 = new string[2];
                                            TmpArr2[1] = "ITC - Continued";                                   
                                            ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                                        }

                                        ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);     
                                        RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "lgrtrn.recnum", "lgrtrn*recnum", "", "");
                                    }
                                }
                            }
                        }

                        #endregion Accounting Report
                        #region ITC Verification Report
                        // Payable invoices count as Quebec through the province of their tax code
                        // in ca_tax. The nine fields map to the invoice amount, record number,
                        // invoice number, vendor number, vendor name, and the GST, PST, HST and
                        // QST amounts.
                        RptFrmClc = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.qstamt";
                        RptWhr = "Select " + RptFrmClc + " from acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + PdcPrn.ToString() + " And acpinv.postyr = " + FrsYr.ToString();

                        RptWhr = RptWhr + " And Upper(ca_tax.prvabr) = 'QC '";

                        RptWhr = RptWhr + " Order By acpinv.vndnum,acpinv.invdte";   // ORDER BY
                        TmpArr = new string[10];
                        RowData data10 = MiddleMan_Extensions.ReadData(con, RptWhr);   // CREATE DATA RECORDSET
                        List<string> records4 = data10.GetFieldData();
                        // Unlike the collected sections, every returned invoice prints, with no
                        // grouping by invoice and no zero test.
                        foreach (string _recordLine in records4)
                        {
                            TmpArr = MBString.ConvertToStringArray(_recordLine);                     // REPORT LAYOUT IF NEEDED
                            ColumnOrder[1] = TmpArr[4] + " - " + TmpArr[5];  
                            ColumnOrder[2] = TmpArr[2];
                            ColumnOrder[3] = TmpArr[3];
                            // The HST column gets the invoice amount, the GST column gets GST plus
                            // HST, and the PST column gets the QST amount from TmpArr[9]. The PST
                            // field in TmpArr[7] is not used.
                            ColumnOrder[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(TmpArr[1]));
                            ColumnOrder[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(TmpArr[6]) + MBString.Str_Num_Val(TmpArr[8]));
                            ColumnOrder[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(TmpArr[9]));
                            // These invoice figures are added into the same ITC totals as the
                            // ledger lines above.
                            ITCHST = ITCHST + MBString.Str_Num_Val(ColumnOrder[4]);
                            GrandTotalITCHST = GrandTotalITCHST + MBString.Str_Num_Val(ColumnOrder[4]);
                            ITCGST = ITCGST + MBString.Str_Num_Val(ColumnOrder[5]);
                            GrandTotalITCGST = GrandTotalITCGST + MBString.Str_Num_Val(ColumnOrder[5]);
                            ITCPST = ITCPST + MBString.Str_Num_Val(ColumnOrder[6]);
                            GrandTotalITCPST = GrandTotalITCPST + MBString.Str_Num_Val(ColumnOrder[6]);

                            if (GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd);     

                                if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                {
                                    string[] TmpArr2 = new string[2];
                                    TmpArr2[1] = "ITC - Continued";                                   
                                    ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);       
                                }

                                ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);       
                                RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "acpinv.recnum", "lgrtrn*recnum", "", "");
                                // Links the payable invoice record number, and the vendor record
                                // number under lgrtrn*jobvnd.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "actpay.recnum", "lgrtrn*jobvnd", "", "", true);
                            }
                        }

                        #endregion ITC Verificaiton Report
                        #endregion ITC
                        #region Subotals

                        // The ITC subtotal prints in both modes, using the same layout choice as
                        // the Collected subtotal.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(con, "", RptLns[5], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);   
                            ColumnOrder[1] = "ITC Subtotal:";   
                        }
                        else
                        {
                            ColumnOrder[1] = "ITC"; 
                        }
                        ColumnOrder[2] = MBString.Str_Fmt_Cur(ITCHST);
                        ColumnOrder[3] = MBString.Str_Fmt_Cur(ITCGST);   
                        ColumnOrder[4] = MBString.Str_Fmt_Cur(ITCPST);  

                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                        }
                        else
                        {
                            ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);     
                        }

                        // A second list of ledger lines for the ITC accounts, this time from
                        // sources 1 to 4, reported as Other Potential ITC.
                        if (RptWhrNot.Length > 0 || RptWhrPsc.Length > 0)
                        {
                            // Makes sure the Other Potential ITC heading prints at most once, even
                            // when both account lists return rows.
                            bool OtherItcLinePrinted = false;
                            if (RptWhrNot.Length > 0)
                            {
                                string _nonPotentialFields = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                                // Takes lines for the first-column accounts. Their
                                // debit-minus-credit amount goes in the GST column.
                                RptWhr = "Select " + _nonPotentialFields + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + PdcPrn.ToString() + " And lgrtrn.status < 3 And " + RptWhrNot + " And lgrtrn.postyr = " + FrsYr.ToString();   // WHERE CLAUSE
                                RptWhr = RptWhr + " Order By lgrtrn.trndte";
                                TmpArr = new string[6];
                                RowData data8 = MiddleMan_Extensions.ReadData(con, RptWhr);  // CREATE DATA RECORDSET
                                List<string> records9 = data8.GetFieldData();
                                if (records9.Count() > 0)
                                {
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        // The flag is set only in detail mode, so in summary mode
                                        // the subtotal below never prints. The grand totals still
                                        // take these amounts in both modes.
                                        OtherItcLinePrinted = true;
                                        ColumnOrder[1] = "Other Potential ITC";  
                                        ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                                    }

                                    foreach (string rec in records9)
                                    {
                                        TmpArr = MBString.ConvertToStringArray(rec);
                                        // For example, a debit of 80.00 with a credit of 0 gives
                                        // 80.00, which is added to the Other Potential ITC GST
                                        // total.
                                        decimal LineAmount = MBString.Str_Num_Val(TmpArr[1]) - MBString.Str_Num_Val(TmpArr[5]);
                                        if (LineAmount != 0)
                                        {
                                            ColumnOrder[1] = TmpArr[2];
                                            ColumnOrder[2] = TmpArr[4];
                                            ColumnOrder[3] = TmpArr[3];
                                            ColumnOrder[4] = string.Empty;
                                            ColumnOrder[5] = MBString.Str_Fmt_Num(LineAmount);
                                            ColumnOrder[6] = string.Empty;
                                            OtherPotentialITCGST = OtherPotentialITCGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                            GrandOtherPotentialITCGST = GrandOtherPotentialITCGST + MBString.Str_Num_Val(ColumnOrder[5]);
                                            if (GlobalValues.RptCk1 == 0)
                                            {
                                                ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd);       

                                                if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                                {
                                                    string[] TmpArr2 = new string[2];
                                                    TmpArr2[1] = "Other Potential ITC - Continued";      
                                                    ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                                                }

                                                ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);     
                                                RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "lgrtrn.recnum", "lgrtrn*recnum", "", "");
                                            }
                                        }
                                    }
                                }
                            }

                            // The second-column accounts are queried only when their clause text
                            // differs from the first-column clause, so the same ledger lines are
                            // not listed twice.
                            if (RptWhrPsc.Length > 0 && RptWhrPsc != RptWhrNot)
                            {
                                string _postedFields = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";

                                RptWhr = "Select " + _postedFields + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + PdcPrn.ToString() + " And lgrtrn.status < 3 And " + RptWhrPsc + " And lgrtrn.postyr = " + FrsYr.ToString();   // WHERE CLAUSE
                                RptWhr = RptWhr + " Order By lgrtrn.trndte";
                                TmpArr = new string[6];
                                RowData data9 = MiddleMan_Extensions.ReadData(con, RptWhr);  // CREATE DATA RECORDSET
                                List<string> records10 = data9.GetFieldData();
                                if (records10.Count() > 0)
                                {
                                    // Prints the heading only if the first-column query did not
                                    // already print it.
                                    if (GlobalValues.RptCk1 == 0 && !OtherItcLinePrinted)
                                    {
                                        OtherItcLinePrinted = true;
                                        ColumnOrder[1] = "Other Potential ITC"; 
                                        ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                                    }

                                    foreach (string rec in records10)
                                    {
                                        TmpArr = MBString.ConvertToStringArray(rec);
                                        // Here the debit-minus-credit amount goes in the PST
                                        // column and into the Other Potential ITC PST totals.
                                        decimal LineAmount = MBString.Str_Num_Val(TmpArr[1]) - MBString.Str_Num_Val(TmpArr[5]);
                                        if (LineAmount != 0)
                                        {
                                            ColumnOrder[1] = TmpArr[2];
                                            ColumnOrder[2] = TmpArr[4];
                                            ColumnOrder[3] = TmpArr[3];
                                            ColumnOrder[4] = string.Empty;
                                            ColumnOrder[5] = string.Empty;
                                            ColumnOrder[6] = MBString.Str_Fmt_Num(LineAmount);
                                            OtherPotentialITCPST = OtherPotentialITCPST + MBString.Str_Num_Val(ColumnOrder[6]);
                                            GrandOtherPotentialITCPST = GrandOtherPotentialITCPST + MBString.Str_Num_Val(ColumnOrder[6]);
                                            if (GlobalValues.RptCk1 == 0)
                                            {
                                                ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref YOffHrd);      

                                                if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                                {
                                                    string[] TmpArr2 = new string[2];
                                                    TmpArr2[1] = "Other Potential ITC - Continued";      
                                                    ReportUtilities.Rpt_Usg_Str(con, "secton*headin", RptLns[3], TmpArr2, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    
                                                }

                                                ReportUtilities.Rpt_Usg_Str(con, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);        
                                                RecBdy = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref LstRecLin);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], RecBdy, mDrillDownController, ref LstRecLin, "lgrtrn.recnum", "lgrtrn*recnum", "", "");
                                            }
                                        }
                                    }
                                }
                            }

                            // The subtotal prints only if a heading was printed, that is, in
                            // detail mode and when at least one query returned rows.
                            if (OtherItcLinePrinted)
                            {
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[5], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);   
                                    ColumnOrder[1] = "Other Potential ITC Subtotal:";    
                                }
                                else
                                {
                                    ColumnOrder[1] = "Other Potential ITC";   
                                }

                                // HST shows "N/A", while GST and PST show the two Other Potential
                                // ITC sums, formatted as numbers rather than currency.
                                ColumnOrder[2] = "N/A";   
                                ColumnOrder[3] = MBString.Str_Fmt_Num(OtherPotentialITCGST);  
                                ColumnOrder[4] = MBString.Str_Fmt_Num(OtherPotentialITCPST);  
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  
                                }
                            }
                        }

                        #endregion
                        // Ends the period's section with layout line RptLns[1], before the next
                        // period starts.
                        ReportUtilities.Rpt_Usg_Str(con, "", RptLns[1], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  
                    }
                    #endregion Period
                    #region Grand Totals

                    // The grand totals print once, after all periods, using layout RptLns[8] in
                    // both modes.
                    ColumnOrder[1] = "Grand Total Collected";
                    ColumnOrder[2] = MBString.Str_Fmt_Cur(GrandTotalHST);
                    ColumnOrder[3] = MBString.Str_Fmt_Cur(GrandTotalGST);
                    ColumnOrder[4] = MBString.Str_Fmt_Cur(GrandTotalPST);
                    ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr); 

                    // The Other Potential grand total lines print only when their sums are
                    // non-zero.
                    if (GrandPotentialCollectedGST != 0)
                    {
                        ColumnOrder[1] = "Other Potential Collected Grand Total";
                        ColumnOrder[2] = "N/A";
                        ColumnOrder[3] = MBString.Str_Fmt_Cur(GrandPotentialCollectedGST);
                        ColumnOrder[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr); 
                    }

                    // The ITC grand total always prints, even when every figure is zero.
                    ColumnOrder[1] = "Grand Total ITC";
                    ColumnOrder[2] = MBString.Str_Fmt_Cur(GrandTotalITCHST);
                    ColumnOrder[3] = MBString.Str_Fmt_Cur(GrandTotalITCGST);
                    ColumnOrder[4] = MBString.Str_Fmt_Cur(GrandTotalITCPST);
                    ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr); 

                    if (GrandOtherPotentialITCGST != 0 || GrandOtherPotentialITCPST != 0)
                    {
                        ColumnOrder[1] = "Other Potential ITC Grand Total";
                        ColumnOrder[2] = "N/A";
                        ColumnOrder[3] = MBString.Str_Fmt_Cur(GrandOtherPotentialITCGST);
                        ColumnOrder[4] = MBString.Str_Fmt_Cur(GrandOtherPotentialITCPST);
                        ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr); 
                    }

                    // A separator line from RptLns[5] sets the balance apart from the totals above
                    // it.
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[5], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);    

                    // Each column is collected minus ITC, and the Other Potential figures are left
                    // out. For example, a GST of 1,500.00 collected with 400.00 of ITC GST gives
                    // 1,100.00.
                    ColumnOrder[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                    ColumnOrder[2] = MBString.Str_Fmt_Cur(GrandTotalHST - GrandTotalITCHST);
                    ColumnOrder[3] = MBString.Str_Fmt_Cur(GrandTotalGST - GrandTotalITCGST);
                    ColumnOrder[4] = MBString.Str_Fmt_Cur(GrandTotalPST - GrandTotalITCPST);
                    ReportUtilities.Rpt_Usg_Str(con, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);  

                    #endregion Grand Totals

                    // Prints the closing layout line RptLns[9] after the balance.
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[9], ColumnOrder, ref RptHdr, ref YOffHrd, ref GlobalValues.RptHdr);     

                    #endregion Process Report
                    #region End Report

                    // Finishes the report output using the working header.
                    ReportUtilities.Rpt_End_Rpt(con, ref RptHdr);

                    #endregion
                }
            }
            catch (CustomErrorException e)
            {
                // Report errors that are already custom exceptions are logged and then rethrown as
                // they are.
                Sage.Diagnostics.Log.Exception(e);
                throw e;
            }
            catch (NoRecordsFoundException nre)
            {
                // The no-records case is logged and then passed on unchanged to the caller.
                Sage.Diagnostics.Log.Exception(nre);
                throw nre;
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e);
                // Any other failure is logged and replaced by a CustomErrorException whose message
                // names this report and carries the original message, but not the original
                // exception object.
                throw new CustomErrorException("Error in Rpt02110031. " + e.Message);
            }

            //---------------------------------------------------------------------------------------
            // END RPT02110031
            //---------------------------------------------------------------------------------------
        }

    }
}
