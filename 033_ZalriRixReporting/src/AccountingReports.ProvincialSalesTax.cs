/*
 * Prints a provincial sales-tax summary for one fiscal year into the shared report buffer.
 * Rpt02110022 first adds up the print width from the report header and reads the period range. It
 * then builds month captions for periods 1 to 12 and lists the provinces. For each province and
 * each period it runs receivable, service, payable and ledger queries and prints Collected, ITC
 * and Other Potential lines, each followed by a drill-down link. Sums are kept at three levels
 * (period, province and whole report), reset at different points, and they feed the province
 * totals, the grand totals and the closing balance before Rpt_End_Rpt closes the buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using NorveTor.SQL;


namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Prints the provincial sales-tax summary for one fiscal year: per province and per period
        /// it totals tax collected on receivable and service invoices, input tax credits on payable
        /// invoices and ledger postings, and other potential amounts, then prints province totals,
        /// grand totals and a balance. RptLns holds the report's line layouts by index (1, 2, 5, 6,
        /// 7 and 8 are used); on failure the error is logged and rethrown.
        /// </summary>
        public static void Rpt02110022(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // mSql only carries the field list through the criteria check, which takes it by
            // reference; every data query later in the method is built in mRvsCde instead.
            string mSql = string.Empty;
            // mRvsCde holds the SQL text of whichever query is about to run; each query overwrites
            // it completely, so no text carries over from the previous one.
            string mRvsCde = string.Empty;
            string mWrds = string.Empty;
            // mHldFld lists the columns of the next query, and their order fixes the field numbers
            // read back from ConvertToStringArray: the first column is field 1.
            string mHldFld = string.Empty;
            // mPrdStr and mPrdEnd are the first and last period of the period loop, both
            // inclusive, filled from the two period-year selections.
            int mPrdStr = 0;
            int mPrdEnd = 0;
            // mBdyBuf is the report body; every Rpt_Usg_Str call appends to it by reference, and
            // GetBottomDetailRows reads the rows just written back from it.
            string mBdyBuf = string.Empty;
            string mDtl = string.Empty;
            string mSrtFld = string.Empty;
            // mLstFld is passed by reference from GetBottomDetailRows to CodedReportMiracleWorker
            // and on to the next pair of calls, so its value carries from one printed line to the
            // next.
            int mLstFld = 0;
            string mRptWth = string.Empty;
            // mPrnWth starts at zero, is summed in the header loop and is then handed by reference
            // to every Rpt_Usg_Str call.
            int mPrnWth = 0;
            // mWhr first holds the criteria clause from Rpt_Whr_Fld; inside the period loop it is
            // overwritten with each drill-down filter.
            string mWhr = string.Empty;     // Performance 15607
            // Only elements 1 to 4 are ever set: element 1 is the line title and elements 2 to 4
            // are the three value columns. Values stay in the array between print calls until they
            // are overwritten.
            string[] atempArr = new string[12];

            // The drill-down controller and layout file are set before any line is printed,
            // because every CodedReportMiracleWorker call below reads them.
            mDrillDownController = drillDownController;               // DRILL DOWN
            // mDrillReportRPF names the layout file that every CodedReportMiracleWorker call in
            // the loop receives.
            mDrillReportRPF = "02110021.RPF";                         // DRILL DOWN

            // The try covers the connection, the queries and all printing, so any failure reaches
            // one of the three handlers at the end.
            try
            {
                // The using block closes the connection on every exit, including the early returns
                // for a rejected selection or a failed criteria check.
                using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The body buffer starts as the header text, so printed lines follow the
                    // header.
                    mBdyBuf = GlobalValues.RptHdr;
                    // mWrds is a working copy that the width loop uses up; since strings are
                    // immutable, GlobalValues.RptHdr itself is left unchanged by the parsing.
                    mWrds = GlobalValues.RptHdr;

                    // Walks the tab- and line-separated report header to add up the print width of
                    // all columns; the loop ends once Str_Nxt_Str has used up mWrds.
                    while (mWrds.Length > 0)
                    {
                        // Each pass takes a tab-delimited piece of the header, converts it with
                        // Str_Num_Val and adds it to the running print width.
                        mPrnWth = (int)(mPrnWth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref mWrds, "\t")));
                        // This second call consumes mWrds up to the next line break, so the
                        // following pass of the loop reads the next header line.
                        mRptWth = MBString.Str_Nxt_Str(2, ref mWrds, GlobalValues.CrtLnf);
                    }

                    // These years come from the two selections and are replaced below when no
                    // range was chosen.
                    int mFscYrd1 = 0;
                    int mFscYrd2 = 0;

                    // Each selection gives a period through the first out parameter and a fiscal
                    // year through the second.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out mPrdStr, out mFscYrd1);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out mPrdEnd, out mFscYrd2);

                    // A start period of zero means no range was chosen, so the report falls back
                    // to periods 1 to 12 of the current fiscal year and writes that range back
                    // into the selection criteria.
                    if (mPrdStr == 0)
                    {
                        // Both years are set to the current fiscal year, so the single-year check
                        // that follows passes for the default range.
                        mFscYrd1 = ReportUtilities.GetCurrentFiscalYear();
                        mFscYrd2 = mFscYrd1;
                        mPrdStr = 1;
                        mPrdEnd = 12;
                        // The selections are rewritten as periods 1 and 12 so that the stored
                        // criteria match the range the report prints.
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Check if we have a valid date range passed in from an expected report selection criteria.
                    if (!StandardReports.IsReportSingleYearSelectionCriteria(mFscYrd1, mFscYrd2))
                    {
                        // This return happens before any query or printing, and unlike the
                        // criteria failure below it leaves the printing stop light alone.
                        return;
                    }

                    // The invoice, service, payable and ledger columns are appended after the
                    // shared field list from AllFld.
                    mSql = GlobalValues.AllFld;
                    mSql += ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                    mSql += ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                    mSql += ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";
                    mSql += ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";

                    // The text from Rpt_Fld_Clc is appended after the field list, and the where
                    // text from Rpt_Whr_Fld is appended after that.
                    mSrtFld = StandardReports.Rpt_Fld_Clc();
                    mWhr = StandardReports.Rpt_Whr_Fld();

                    // The order is fields, then sort-field text, then where text; Rpt_Chk_Scr
                    // receives the combined string by reference.
                    mSql = mSql + mSrtFld + mWhr;

                    // A return of -1 stops the report and turns the printing stop light red, so
                    // nothing is printed.
                    if (StandardReports.Rpt_Chk_Scr(ref mSql) == -1)
                    {
                        // The stop light is set before returning so that whatever watches
                        // PrintingStopLight knows the report stopped.
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    //Performance 15607: 
                    // 2 additional queries in the tax group loop is being replaced with Dictionary
                    //********************
                    Dictionary<int, string> mNamedPeriod = new Dictionary<int, string>();
                    // mPerStrDate is filled by reference by Dte_Cst_Prd; it stays empty if no date
                    // is produced.
                    string mPerStrDate = string.Empty;
                    // This reads fscyrd from lgrset; an empty result skips the month captions and
                    // gives plain period numbers instead.
                    string FSDate = MiddleMan.GetField(cn, "lgrset", "fscyrd", "", "");

                    if (FSDate.Length > 0)
                    {
                        // This call is asked for period 1 based on FSDate, and its result is the
                        // anchor date for all twelve captions.
                        MBDate.Dte_Cst_Prd(1, ref mPerStrDate, FSDate);
                        if (mPerStrDate.Length > 0)
                        {
                            DateTime d = MBDate.Parse(mPerStrDate);
                            // The month name comes from ToString("MMMM") in the current culture.
                            // For example, if the period 1 date falls in April, the captions run
                            // "1 - April", "2 - May" and so on up to "12 - March".
                            string LongMonthName = "1" + " - " + d.ToString("MMMM");
                            mNamedPeriod.Add(1, LongMonthName);
                            // Periods 2 to 12 add one to eleven months to the period 1 date, so
                            // the dictionary always ends up with exactly the keys 1 to 12.
                            for (int i = 1; i < 12; i++)
                            {
                                LongMonthName = (i + 1).ToString() + " - " + d.AddMonths(i).ToString("MMMM");
                                mNamedPeriod.Add(i + 1, LongMonthName);
                            }
                        }
                        else
                        {
                            // When no period 1 date is produced, the captions fall back to the
                            // bare numbers "1" to "12".
                            for (int i = 1; i <= 12; i++)
                            {
                                mNamedPeriod.Add(i, i.ToString());
                            }
                        }
                    }
                    else
                    {
                        for (int i = 1; i <= 12; i++)
                        {
                            mNamedPeriod.Add(i, i.ToString());
                        }
                    }
                    // Collects the distinct province abbreviations in sorted order, leaving out
                    // QC, and each gets its own section. Field 1 of each returned row is the
                    // value; Contains keeps the first of any duplicate.
                    List<string> mTaxDtl = new List<string>();
                    // The Order By on Upper(prvabr) fixes the order of the province sections in
                    // the printed report.
                    mRvsCde = "Select prvabr from ca_tax Where Upper(ca_tax.prvabr) <> 'QC ' Order By Upper(ca_tax.prvabr)";
                    String[] mTax = new String[2];
                    // GetFieldData returns one string per row, and ConvertToStringArray splits it
                    // into fields numbered from 1.
                    RowData TaxData = MiddleMan_Extensions.ReadData(cn, mRvsCde, true, false);
                    List<string> mTaxData = TaxData.GetFieldData();
                    foreach (string tax in mTaxData)
                    {
                        mTax = MBString.ConvertToStringArray(tax);
                        if (!mTaxDtl.Contains(mTax[1]))
                            mTaxDtl.Add(mTax[1]);
                    }
                    //********************
                    decimal mIntAmt = 0;
                    // mIntNet and mIntPst, together with mIntAmt above, are the report-wide
                    // Collected sums for the three columns. They are set only here, never reset
                    // per province, and feed the grand totals and the balance.
                    decimal mIntNet = 0;
                    decimal mIntPst = 0;
                    decimal mIntOthPot = 0;
                    // mItcAmt, mItcNet and mItcOthPot are the report-wide ITC sums; mItcAmt and
                    // mItcNet also feed the balance.
                    decimal mItcAmt = 0;
                    decimal mItcNet = 0;
                    decimal mItcOthPot = 0;
                    // ritnet is the report-wide RITC total. It decides which balance line is
                    // printed and is added into that balance when it is not zero.
                    decimal ritnet = 0;
                    // mPrtNet is the report-wide Other Potential RITC total; it appears only in
                    // its own grand line and never in the balance.
                    decimal mPrtNet = 0;
                    // Provinces are handled one at a time in the sorted list order, and each gets
                    // its own heading, period blocks and province totals.
                    foreach (string tab in mTaxDtl)
                    {
                        // Province heading
                        atempArr[1] = tab;
                        // The same RptLns[2] heading layout is used below for each period heading.
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*headin", RptLns[2], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                        // Single quotes are doubled because the abbreviation is pasted straight
                        // into the SQL text below.
                        string mPrvAbr = tab.Replace("'", "''");
                        // These three account lists start empty for each province. If ca_tax
                        // returns no row for the province they stay empty, and every ledger query
                        // that depends on them is skipped.
                        string mRit = string.Empty;   //Performance #10095
                        string mRcr = string.Empty;   //Performance #10095
                        string mCcr = string.Empty;   //Performance #10095

                        // The three account columns come back as fields 1, 2 and 3 of each row.
                        mHldFld = "gtpdac,ritcac,gtclac";
                        // The trailing space inside the quoted value is kept in every province
                        // comparison in this method, so stored abbreviations are matched with that
                        // space after them.
                        mRvsCde = "Select " + mHldFld + " from ca_tax Where Upper(prvabr) = '" + mPrvAbr + " '";
                        mTax = new String[4];
                        RowData mRevTaxData = MiddleMan_Extensions.ReadData(cn, mRvsCde, true, false);
                        List<string> mRevTax = mRevTaxData.GetFieldData();
                        // Turns the tax row's three ledger account numbers into OR lists over
                        // lgtnln.lgract: mRit holds the gtpdac accounts, mRcr the ritcac accounts
                        // and mCcr the gtclac accounts. A zero or repeated account is skipped, and
                        // a list with no accounts is left empty so the matching queries below are
                        // not run.
                        if (mRevTax.Count > 0)
                        {
                            string mOrArg = string.Empty;   //Performance #10095
                            string mOrMsc = string.Empty;   //Performance #10095
                            string mOrRmd = string.Empty;   //Performance #10095
                            // These lists remember the accounts already added so each appears
                            // once. For example, rows with gtpdac values 2100, 2100 and 2200 give
                            // (lgtnln.lgract = 2100 Or lgtnln.lgract = 2200).
                            List<decimal> mRvraccTotals = new List<decimal>();
                            List<decimal> mRimraccTotals = new List<decimal>();
                            List<decimal> mRcraccTotals = new List<decimal>();
                            // mOrArg, mOrMsc and mOrRmd start empty so the first term of each list
                            // has no leading " Or "; after that first term they become " Or ".
                            mRit = "(";
                            mRcr = "(";
                            mCcr = "(";
                            foreach (string revTax in mRevTax)
                            {
                                mTax = MBString.ConvertToStringArray(revTax);
                                // The parsed numbers are used only for the duplicate and
                                // above-zero checks; the raw field text is what gets written into
                                // the condition.
                                decimal mArgCde = MBString.Str_Num_Val(mTax[1]);
                                decimal mMscCde = MBString.Str_Num_Val(mTax[2]);
                                decimal mRmdCde = MBString.Str_Num_Val(mTax[3]);
                                if (!mRvraccTotals.Contains(mArgCde)  && mArgCde > 0)   
                                {
                                    mRit = mRit + mOrArg + "lgtnln.lgract = " + mTax[1];							
                                    mOrArg = " Or ";
                                    mRvraccTotals.Add(mArgCde);
                                }
                                if (!mRimraccTotals.Contains(mMscCde) && mMscCde > 0)
                                {
                                    mRcr = mRcr + mOrMsc + "lgtnln.lgract = " + mTax[2];							
                                    mOrMsc = " Or ";
                                    mRimraccTotals.Add(mMscCde);
                                }
                                if (!mRcraccTotals.Contains(mRmdCde)  && mRmdCde > 0)  
                                {
                                    mCcr = mCcr + mOrRmd + "lgtnln.lgract = " + mTax[3];							
                                    mOrRmd = " Or ";
                                    mRcraccTotals.Add(mRmdCde);
                                }
                            }
                            // Only "(" here means no account was added; an empty string, not "()",
                            // is what the Length checks below expect.
                            if (mRit == "(")
                            {
                                mRit = string.Empty;
                            }
                            else
                            {
                                // The closing parenthesis makes the whole OR list one condition.
                                // This is needed because the queries join it with And on both
                                // sides, and without the parentheses And would bind tighter than
                                // the Or terms.
                                mRit = mRit + ")";            //End of performance 10095
                            }
                            if (mRcr == "(")
                            {
                                mRcr = string.Empty;
                            }
                            else
                            {
                                mRcr = mRcr + ")";
                            }
                            if (mCcr == "(")
                            {
                                mCcr = string.Empty;
                            }
                            else
                            {
                                mCcr = mCcr + ")";
                            }
                        }
                        // Province totals - Collected
                        decimal mIntTot = 0;
                        // These province sums reset for each province. mIntTot, mIntTax and
                        // mIntPstTot feed Province Total Collected, and mIntNtn feeds the Other
                        // Potential Collected province line.
                        decimal mIntTax = 0;
                        decimal mIntNtn = 0;
                        decimal mIntPstTot = 0;
                        // Province totals - ITC
                        decimal mItcTot = 0;
                        decimal mItcNet1 = 0;
                        decimal mItcTax = 0;

                        // Periods run from mPrdStr to mPrdEnd inclusive; a period with no caption
                        // still prints a heading, with TryGetValue leaving mPrdStr1 null.
                        for (int mI = mPrdStr; mI <= mPrdEnd; mI++)
                        {
                            // These period sums reset at the start of each period and are printed
                            // on that period's Collected, ITC and Other Potential lines.
                            decimal mIntPrd = 0;
                            decimal mIntCol = 0;
                            decimal mIntOthPotRITC = 0;
                            decimal mIntOth = 0;
                            decimal mItcPrd = 0;
                            decimal mItcGra = 0;
                            decimal mItcOthPotRITC = 0;
                            decimal mItcPch = 0;
                            decimal mItcOthPotTax = 0;
                            string mPrdStr1 = string.Empty;
                            // A period key outside 1 to 12 finds no caption.
                            mNamedPeriod.TryGetValue(mI, out mPrdStr1);
                            atempArr[1] = mPrdStr1;
                            
                            // The period heading is written with the same layout and field spec as
                            // the province heading, only with the caption in atempArr[1].
                            ReportUtilities.Rpt_Usg_Str(cn, "secton*headin", RptLns[2], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);

                            // Field order: 1 is bllamt (the line amount), 6 gstamt, 7 pstamt, 8
                            // hstamt and 9 the line's lgract.
                            mHldFld = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                            // Performance 15607
                            mRvsCde = "Select " + mHldFld + " from acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + mI + " And acrinv.postyr = " + mFscYrd1;     // 11938 s
                            // The province of a receivable line is taken from the customer's
                            // actrec.state_.
                            mRvsCde = mRvsCde + " And Upper(actrec.state_) = '" + mPrvAbr + " '";
                            mRvsCde = mRvsCde + " Order By acrinv.jobnum,acrinv.invdte";
                            // Collect is false for every per-period query, whereas the province
                            // lookups above pass true as the same argument.
                            bool Collect = false;
                            mTax = new string[10];
                            RowData mCollectData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);  // Performance 15607
                            List<string> mCollect = mCollectData.GetFieldData();
                            foreach (string collect in mCollect)
                            {
                                mTax = MBString.ConvertToStringArray(collect);
                                // mInv receives field 9, the line's account number, which is used
                                // as the recnum key for the acttyp lookup.
                                decimal mInv = MBString.Str_Num_Val(mTax[9]);      // 11938 e
                                decimal mAmt = MBString.Str_Num_Val(mTax[1]);

                                // Zero-amount lines are skipped, and so are lines whose ledger
                                // account (field 9) has acttyp 1. That account check makes one
                                // extra query for each line.
                                if (mAmt != 0)
                                {
                                    if (MBString.Str_Num_Val(MiddleMan.GetField(cn, "lgract", "acttyp", mInv.ToString(), "recnum")) != 1)
                                    {
                                        // Columns are sums of line fields: gstamt (6) plus hstamt
                                        // (8) go to the HST column and pstamt (7) to the PST
                                        // column. For example a line with gst 5, pst 7 and hst 0
                                        // adds 5 and 7.
                                        decimal mAmtNet = MBString.Str_Num_Val(mTax[6]) + MBString.Str_Num_Val(mTax[8]);
                                        decimal mAmtTax = MBString.Str_Num_Val(mTax[7]);
                                        // Each amount is added at three levels: mIntPrd for the
                                        // period line, mIntTot for the province total and mIntAmt
                                        // for the grand total.
                                        mIntPrd = mIntPrd + mAmt;
                                        mIntTot = mIntTot + mAmt;
                                        mIntAmt = mIntAmt + mAmt;
                                        // 12290
                                        mIntCol = mIntCol + mAmtNet;
                                        mIntTax = mIntTax + mAmtNet;
                                        mIntNet = mIntNet + mAmtNet;

                                        // The PST column is summed at the same three levels,
                                        // ending in mIntPst.
                                        mIntOth = mIntOth + mAmtTax;
                                        mIntPstTot = mIntPstTot + mAmtTax;
                                        mIntPst = mIntPst + mAmtTax;
                                    }
                                }
                            }

                            //*******************
                            mHldFld = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                            // Performance 15607
                            mRvsCde = "Select " + mHldFld + " from srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + mI + " And srvinv.postyr = " + mFscYrd1;     // 11938 s
                            // Same rules as the receivable lines, applied to service invoice
                            // lines, and they add into the same Collected figures.
                            mRvsCde = mRvsCde + " And Upper(srvinv.state_) = '" + mPrvAbr + " '";
                            // The province comes from srvinv.state_ on the service invoice itself,
                            // not from the client record.
                            mRvsCde = mRvsCde + " Order By srvinv.clnnum,srvinv.invdte";
                            mTax = new string[10];
                            // Both invoice kinds are summed before any line is printed, so each
                            // period has a single Collected line covering both.
                            RowData mCollectSrvData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);
                            List<string> mCollectSrv = mCollectSrvData.GetFieldData();
                            foreach (string collectsrv in mCollectSrv)
                            {
                                mTax = MBString.ConvertToStringArray(collectsrv);
                                decimal mInv = MBString.Str_Num_Val(mTax[9]);      // 11938 e
                                decimal mAmt = MBString.Str_Num_Val(mTax[1]);

                                if (mAmt != 0)
                                {
                                    // The same acttyp lookup runs once for each non-zero service
                                    // line, as it does for receivable lines.
                                    if (MBString.Str_Num_Val(MiddleMan.GetField(cn, "lgract", "acttyp", mInv.ToString(), "recnum")) != 1)
                                    {
                                        decimal mAmtNet = MBString.Str_Num_Val(mTax[6]) + MBString.Str_Num_Val(mTax[8]);
                                        decimal mAmtTax = MBString.Str_Num_Val(mTax[7]);
                                        mIntPrd = mIntPrd + mAmt;
                                        mIntTot = mIntTot + mAmt;
                                        mIntAmt = mIntAmt + mAmt;
                                        // 12290
                                        mIntCol = mIntCol + mAmtNet;
                                        mIntTax = mIntTax + mAmtNet;
                                        mIntNet = mIntNet + mAmtNet;
                                        mIntOth = mIntOth + mAmtTax;
                                        mIntPstTot = mIntPstTot + mAmtTax;
                                        mIntPst = mIntPst + mAmtTax;
                                    }
                                }
                            }

                            //********************
                            atempArr[1] = "Collected";
                            // The Collected line prints for every period and province, even when
                            // all three values are zero. Str_Fmt_Cur formats each sum for its
                            // column.
                            atempArr[2] = MBString.Str_Fmt_Cur(mIntPrd);
                            atempArr[3] = MBString.Str_Fmt_Cur(mIntCol);
                            atempArr[4] = MBString.Str_Fmt_Cur(mIntOth);
                            // The four entries in the field spec map in order to atempArr elements
                            // 1 to 4.
                            ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                           
                            // After each printed total line, the detail rows just written are
                            // linked to the drill-down layout, filtered on the receivable period,
                            // year and province.
                            mDtl = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, mBdyBuf, ref mLstFld);
                            mWhr = "acrinv.actper = " + mI + " And acrinv.postyr = " + mFscYrd1 + " And Upper(actrec.state_) = '" + mPrvAbr + " '";      // DRILL DOWN
                            // mLstFld is updated by reference here and then passed on to the next
                            // GetBottomDetailRows call.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[7], mDtl, mDrillDownController, ref mLstFld, string.Empty, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, mWhr, false);      // CODED REPORT
                            // Other Potential Collected
                            // Performance 15607 - New information in Other Potential Collected section
                            //********************
                            if (mCcr.Length > 0)
                            {
                                // Ledger lines with srcnum 1 to 4 and status below 3, posted to
                                // the mCcr accounts in this period and year, are counted as Other
                                // Potential Collected. The province is applied only through the
                                // account list.
                                mHldFld = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                                mRvsCde = "Select " + mHldFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + mI + " And lgrtrn.status < 3 And " + mCcr + " And lgrtrn.postyr = " + mFscYrd1;
                                mRvsCde = mRvsCde + " Order By lgrtrn.trndte";
                                mTax = new string[6];
                                RowData mOthPotCollData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);
                                List<string> mOthPotColl = mOthPotCollData.GetFieldData();
                                // When no ledger rows come back, no Other Potential Collected line
                                // is printed for the period, unlike the Collected line, which
                                // always prints.
                                if (mOthPotColl.Count > 0)
                                {
                                    foreach (string othPotColl in mOthPotColl)
                                    {
                                        mTax = MBString.ConvertToStringArray(othPotColl);
                                        // Each row adds its debit minus its credit. For example, a
                                        // debit of 50 and a credit of 20 add 30 to the period,
                                        // province and grand sums.
                                        decimal mAmt = MBString.Str_Num_Val(mTax[1]) - MBString.Str_Num_Val(mTax[5]);
                                        mIntOthPotRITC = mIntOthPotRITC + mAmt;
                                        mIntNtn = mIntNtn + mAmt;
                                        mIntOthPot = mIntOthPot + mAmt;
                                    }
                                    atempArr[1] = "Other Potential Collected";
                                    atempArr[2] = "N/A";
                                    // Only the middle column carries a value; the amount and PST
                                    // columns print N/A.
                                    atempArr[3] = MBString.Str_Fmt_Num(mIntOthPotRITC);
                                    atempArr[4] = "N/A";
                                    ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                                    mDtl = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, mBdyBuf, ref mLstFld);
                                    mWhr = "acrinv.actper = " + mI + " And acrinv.postyr = " + mFscYrd1 + " And Upper(actrec.state_) = '" + mPrvAbr + " '";      // DRILL DOWN
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], mDtl, mDrillDownController, ref mLstFld, string.Empty, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, mWhr, false);     // CODED REPORT
                                }
                            }
                            //*******************        // END OF 15607
                            if (mRit.Length > 0)
                            {
                                // These debit-minus-credit sums from srcnum 26 with vndnum 0, or
                                // from srcnum 34, on the mRit accounts print nothing here. They
                                // build up the HST column of the ITC line printed after the
                                // payable invoices.
                                mHldFld = "lgtnln.dbtamt,lgtnln.crdamt";
                                mRvsCde = "Select " + mHldFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34)  And lgrtrn.actprd = " + mI + " And lgrtrn.status < 3 And " + mRit + " And lgrtrn.postyr = " + mFscYrd1;
                                mTax = new string[3];
                                RowData mItcAmountData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);
                                List<string> mItcAmount = mItcAmountData.GetFieldData();
                                foreach (string itcAmount in mItcAmount)
                                {
                                    mTax = MBString.ConvertToStringArray(itcAmount);
                                    decimal mTotNum = MBString.Str_Num_Val(mTax[1]) - MBString.Str_Num_Val(mTax[2]);
                                    mItcGra = mItcGra + mTotNum;
                                    mItcNet1 = mItcNet1 + mTotNum;
                                    mItcNet = mItcNet + mTotNum;
                                }
                            }
                            // Credits from the same sources posted to the mRcr accounts add into
                            // the RITC figures: the period's fourth column, the province ITC tax
                            // total and the grand RITC total.
                            if (mRcr.Length > 0)
                            {
                                mHldFld = "lgtnln.crdamt";
                                // Only credits are read from these accounts; debits posted to them
                                // are never counted in the RITC figures.
                                mRvsCde = "Select " + mHldFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34) And lgrtrn.actprd = " + mI + " And lgrtrn.status < 3 And " + mRcr + " And lgrtrn.postyr = " + mFscYrd1;
                                mTax = new string[2];
                                RowData mItcAmountData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);
                                List<string> mItcAmount = mItcAmountData.GetFieldData();
                                foreach (string itcAmount in mItcAmount)
                                {
                                    mTax = MBString.ConvertToStringArray(itcAmount);
                                    mItcPch = mItcPch + MBString.Str_Num_Val(mTax[1]);
                                    mItcTax = mItcTax + MBString.Str_Num_Val(mTax[1]);
                                    ritnet = ritnet + MBString.Str_Num_Val(mTax[1]);
                                }
                            }
                            // Field order: 1 invamt, 6 gstamt, 8 hstamt and 9 rcpamt; pstamt
                            // (field 7) is read but not summed.
                            mHldFld = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.rcpamt";
                            // Performance 15607
                            mRvsCde = "Select " + mHldFld + " from acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + mI + " And acpinv.postyr = " + mFscYrd1;     // 11938 s
                            mRvsCde = mRvsCde + " And Upper(ca_tax.prvabr) = '" + mPrvAbr + " '";
                            mRvsCde = mRvsCde + " Order By acpinv.vndnum,acpinv.invdte";
                            mTax = new string[10];
                            RowData mPaidData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);
                            List<string> mPaid = mPaidData.GetFieldData();
                            // Unlike the receivable and service lines, payable invoices are summed
                            // with no zero-amount or account-type check.
                            foreach (string paid in mPaid)
                            {
                                mTax = MBString.ConvertToStringArray(paid);
                                decimal mAmt = MBString.Str_Num_Val(mTax[1]);
                                // For example, gst 4, hst 6 and rcpamt 2 add 10 to the HST column
                                // and 2 to the RITC column.
                                decimal mAmtNet = MBString.Str_Num_Val(mTax[6]) + MBString.Str_Num_Val(mTax[8]);
                                decimal mAmtNtn = MBString.Str_Num_Val(mTax[9]);
                                mItcPrd = mItcPrd + mAmt;
                                mItcTot = mItcTot + mAmt;
                                mItcAmt = mItcAmt + mAmt;
                                mItcGra = mItcGra + mAmtNet;
                                mItcNet1 = mItcNet1 + mAmtNet;
                                mItcNet = mItcNet + mAmtNet;
                                // rcpamt is added into the RITC figures, including the grand total
                                // ritnet, alongside the ledger credits summed above.
                                mItcPch = mItcPch + mAmtNtn;
                                mItcTax = mItcTax + mAmtNtn;
                                ritnet = ritnet + mAmtNtn;
                            }
                            // The ITC line prints for every period, whether or not any ledger or
                            // payable rows were found.
                            atempArr[1] = "ITC";
                            atempArr[2] = MBString.Str_Fmt_Cur(mItcPrd);
                            atempArr[3] = MBString.Str_Fmt_Cur(mItcGra);
                            atempArr[4] = MBString.Str_Fmt_Cur(mItcPch);
                            ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                            mDtl = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, mBdyBuf, ref mLstFld);
                            mWhr = "acrinv.actper = " + mI + " And acrinv.postyr = " + mFscYrd1 + " And Upper(actrec.state_) = '" + mPrvAbr + " '";      // DRILL DOWN
                            ReportUtilities.CodedReportMiracleWorker(RptLns[7], mDtl, mDrillDownController, ref mLstFld, string.Empty, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, mWhr, false);        // CODED REPORT
                            // Other Potential ITC
                            //***********************
                            if (mRit.Length > 0)
                            {
                                // Other Potential ITC takes debit minus credit from srcnum 1 to 4
                                // on the mRit accounts. It adds only to the period line and the
                                // grand total mItcOthPot, and has no province total.
                                mHldFld = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                                mRvsCde = "Select " + mHldFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + mI + " And lgrtrn.status < 3 And " + mRit + " And lgrtrn.postyr = " + mFscYrd1;
                                mRvsCde = mRvsCde + " Order By lgrtrn.trndte";
                                mTax = new string[6];
                                RowData mOthPotItcData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);
                                List<string> mOthPotItc = mOthPotItcData.GetFieldData();
                                // As with Other Potential Collected, the line and its drill-down
                                // link are written only when at least one row is returned.
                                if (mOthPotItc.Count > 0)
                                { 
                                    foreach (string othPotItc in mOthPotItc)
                                    {
                                        mTax = MBString.ConvertToStringArray(othPotItc);
                                        decimal mAmt = MBString.Str_Num_Val(mTax[1]) - MBString.Str_Num_Val(mTax[5]);
                                        mItcOthPotRITC = mItcOthPotRITC + mAmt;
                                        mItcOthPot = mItcOthPot + mAmt;
                                    }
                                    atempArr[1] = "Other Potential ITC";
                                    atempArr[2] = "N/A";
                                    atempArr[3] = MBString.Str_Fmt_Num(mItcOthPotRITC);
                                    atempArr[4] = "N/A";
                                    ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                                    mDtl = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, mBdyBuf, ref mLstFld);
                                    mWhr = "acrinv.actper = " + mI + " And acrinv.postyr = " + mFscYrd1 + " And Upper(actrec.state_) = '" + mPrvAbr + " '";      // DRILL DOWN
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], mDtl, mDrillDownController, ref mLstFld, string.Empty, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, mWhr, false);       // CODED REPORT
                                }
                            }
                            // Other Potential RITC takes credits only, from sources 3 and 4, on
                            // the mRcr accounts, and adds into the grand total mPrtNet.
                            if (mRcr.Length > 0)
                            {
                                mHldFld = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                                mRvsCde = "Select " + mHldFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 3 And 4 And lgrtrn.actprd = " + mI + " And lgrtrn.status < 3 And " + mRcr + " And lgrtrn.postyr = " + mFscYrd1;
                                mRvsCde = mRvsCde + " Order By lgrtrn.trndte";
                                // Each row's credit is added both to the period sum and to the
                                // report-wide mPrtNet; there is no province-level sum for this
                                // figure.
                                mTax = new string[5];
                                RowData mOthPotRitcData = MiddleMan_Extensions.ReadData(cn, mRvsCde, Collect, false);
                                List<string> mOthPotRitc = mOthPotRitcData.GetFieldData();
                                if (mOthPotRitc.Count > 0)
                                {
                                    foreach (string othPotRitc in mOthPotRitc)
                                    {
                                        mTax = MBString.ConvertToStringArray(othPotRitc);
                                        mItcOthPotTax = mItcOthPotTax + MBString.Str_Num_Val(mTax[1]);
                                        mPrtNet = mPrtNet + MBString.Str_Num_Val(mTax[1]);
                                    }
                                    atempArr[1] = "Other Potential RITC";
                                    atempArr[2] = "N/A";
                                    atempArr[3] = "N/A";
                                    atempArr[4] = MBString.Str_Fmt_Num(mItcOthPotTax);
                                    ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                                    mDtl = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, mBdyBuf, ref mLstFld);
                                    mWhr = "acrinv.actper = " + mI + " And acrinv.postyr = " + mFscYrd1 + " And Upper(actrec.state_) = '" + mPrvAbr + " '";      // DRILL DOWN
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], mDtl, mDrillDownController, ref mLstFld, string.Empty, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, mWhr, false);     // CODED REPORT
                                }
                            }
                        }
                        // Province Total
                        ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[5], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                        // The province total lines use layout RptLns[6] rather than the period
                        // layout RptLns[7], and they have no drill-down link.
                        atempArr[1] = "Province Total Collected";
                        atempArr[2] = MBString.Str_Fmt_Cur(mIntTot);
                        atempArr[3] = MBString.Str_Fmt_Cur(mIntTax);
                        atempArr[4] = MBString.Str_Fmt_Cur(mIntPstTot);
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);

                        // The Other Potential Collected province line is printed only when its
                        // total is not zero.
                        if (mIntNtn != 0) 
                        {
                            // The amount and PST columns are printed as formatted zeros here,
                            // whereas the period-level Other Potential lines print N/A.
                            atempArr[1] = "Province Total Other Potential Collected";
                            atempArr[2] = MBString.Str_Fmt_Cur(0);
                            atempArr[3] = MBString.Str_Fmt_Cur(mIntNtn);
                            atempArr[4] = MBString.Str_Fmt_Cur(0);
                            ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr); 
                        }

                        // Province Total ITC always prints, even when every ITC sum for the
                        // province is zero.
                        atempArr[1] = "Province Total ITC";
                        atempArr[2] = MBString.Str_Fmt_Cur(mItcTot);
                        // The province ITC line prints ledger-based and invoice-based amounts
                        // together: mItcNet1 includes the source 26/34 debits, and mItcTax
                        // includes the RITC credits and rcpamt.
                        atempArr[3] = MBString.Str_Fmt_Cur(mItcNet1);
                        atempArr[4] = MBString.Str_Fmt_Cur(mItcTax);
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    }
                    // Performance 15607 - Report is generated with grand totals for the entire report

                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[1], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);      //7469
                    // Collected Part 1 - Grand Total (excl. NonTaxable)
                    atempArr[1] = "Grand Total Collected";// 7156
                    // The three grand Collected sums add receivable and service lines across all
                    // provinces and periods.
                    atempArr[2] = MBString.Str_Fmt_Cur(mIntAmt);
                    atempArr[3] = MBString.Str_Fmt_Cur(mIntNet);
                    atempArr[4] = MBString.Str_Fmt_Cur(mIntPst);
                    ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    // Collected Part 2 - Grand Total of the Non-Taxable
                    if (mIntOthPot != 0) 
                    {
                        //7156
                        atempArr[1] = "Grand Total Other Potential Collected";
                        // This line prints only when the report-wide Other Potential Collected sum
                        // is not zero.
                        atempArr[2] = "N/A";
                        atempArr[3] = MBString.Str_Fmt_Cur(mIntOthPot);
                        atempArr[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    }
                    // Paid Part 1 - Grand Total (excl. NonTaxable)
                    //7156
                    atempArr[1] = "Grand Total ITC";
                    // mItcAmt sums only payable invoice amounts, while mItcNet also includes the
                    // ledger debit-minus-credit amounts from srcnum 26 and 34.
                    atempArr[2] = MBString.Str_Fmt_Cur(mItcAmt);
                    atempArr[3] = MBString.Str_Fmt_Cur(mItcNet);
                    // The third column of Grand Total ITC is always printed as zero, even though
                    // the province ITC lines print a value in that column.
                    atempArr[4] = MBString.Str_Fmt_Cur(0);
                    ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    // Paid Part 2 - Grand Total of the Non-Taxable
                    if (mItcOthPot != 0) 
                    {
                        //7469
                        atempArr[1] = "Grand Total Other Potential ITC";
                        atempArr[2] = "N/A";
                        atempArr[3] = MBString.Str_Fmt_Cur(mItcOthPot);
                        atempArr[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    }
                    // The Grand Total RITC line appears only when ritnet is not zero; the same
                    // test picks the balance line below.
                    if (ritnet != 0) 
                    {
                        //200900365
                        atempArr[1] = "Grand Total RITC";
                        atempArr[2] = "N/A";
                        atempArr[3] = "N/A";
                        atempArr[4] = MBString.Str_Fmt_Cur(ritnet);
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    }
                    // The Other Potential RITC grand line is printed on its own, and mPrtNet never
                    // enters the balance.
                    if (mPrtNet != 0) 
                    {
                        //7469
                        atempArr[1] = "Grand Total Other Potential RITC";
                        atempArr[2] = "N/A";
                        atempArr[3] = "N/A";
                        atempArr[4] = MBString.Str_Fmt_Cur(mPrtNet);
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    }
                    // End Performance 15607
                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[5], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    // When RITC is not zero it is added back into the balance. For example,
                    // collected 100, ITC 40 and RITC 5 give 65; with no RITC the balance is 60.
                    // The amount column never includes RITC.
                    if (ritnet != 0)
                    {
                        //7156
                        atempArr[1] = "Balance (Grand Total Collected - Grand Total ITC + Grand Total RITC)";
                        // The amount column is Collected minus ITC amounts. For example, 1000
                        // collected and 400 ITC print 600.
                        atempArr[2] = MBString.Str_Fmt_Cur(mIntAmt - mItcAmt);
                        atempArr[3] = MBString.Str_Fmt_Cur(mIntNet - mItcNet + ritnet);
                        atempArr[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    }
                    else
                    {
                        // When ritnet is zero the title leaves out the RITC term, and the HST
                        // column is simply mIntNet minus mItcNet.
                        atempArr[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                        atempArr[2] = MBString.Str_Fmt_Cur(mIntAmt - mItcAmt);
                        atempArr[3] = MBString.Str_Fmt_Cur(mIntNet - mItcNet);
                        atempArr[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cn, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    }
                    // The RptLns[8] line is printed with an empty field spec after the balance,
                    // before the buffer is finished.
                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[8], atempArr, ref mBdyBuf, ref mPrnWth, ref GlobalValues.RptHdr);
                    // Rpt_End_Rpt is the last step; it receives the completed body buffer by
                    // reference.
                    ReportUtilities.Rpt_End_Rpt(cn, ref mBdyBuf);
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException Ex)
            {
                // Report and no-records errors are logged and rethrown as their own type; any
                // other error is wrapped in CustomErrorException so callers see a single type.
                Log.Exception(Ex, string.Empty, string.Empty);
                // The report's own error type is logged here and rethrown unchanged, so it is not
                // wrapped by the general handler below.
                throw Ex;
            }
            catch (NoRecordsFoundException NRFex)
            {
                // NoRecordsFoundException is caught before the general handler so that callers can
                // still tell the no-records case apart.
                Log.Exception(NRFex, string.Empty, string.Empty);
                throw NRFex;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, string.Empty, string.Empty);
                // Only the original message is kept, after a prefix naming this report method; the
                // new exception is built from that text alone.
                throw new CustomErrorException("Error in Rpt02110022. " + ex.Message);
            }
        }
    }
}
