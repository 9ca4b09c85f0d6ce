/*
 * Builds a Canadian sales-tax report for a single fiscal year, one block per fiscal period in the
 * chosen range. Each block shows tax collected on receivable and service invoices, then input tax
 * credits from ledger entries and payable invoices, then optional "Other Potential" ITC and RITC
 * ledger entries, and the report ends with grand totals and a balance line. The period and year
 * come either from a drill-down where clause in GV.RepWhr or from the ReportObjects selections.
 * Quebec rows are filtered out whenever no other province condition is built. Every line is
 * printed through ReportUtilities.Rpt_Usg_Str using a template line from RptLns, and
 * ReportHeader01, CntBck and GV.RptHdr are passed by reference through each call as shared page
 * state. GV.RptCk1 chooses the mode: 0 prints detail rows, section headings and drill-down links,
 * while 1 skips them and prints subtotals with RptLns[7].
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using GV = ZalriRix.ReportManager.GlobalValues;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// RptLns is read at indexes 1 to 9, so it must hold at least ten template lines. The
        /// method returns early with no output when the year check or Rpt_Chk_Scr fails. A Quebec
        /// selection raises CustomErrorException, and any other failure is rethrown wrapped as
        /// CustomErrorException.
        /// </summary>
        public static void Rpt02110021(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // RptFld collects the report's field names for the Rpt_Chk_Scr check, with FldClc and
            // RptWhr appended to it. The SQL text itself is built in QryStr.
            string RptFld = string.Empty, RptWhr = string.Empty, FldClc = string.Empty;
            // Inclusive range of fiscal periods for the main loop; after the drill-down parse both
            // ends hold the same value.
            int FscPrd01 = 0, FscPrd02 = 0;
            string ReportHeader01 = string.Empty, ReportHeader02 = string.Empty, TstStr01 = string.Empty;
            string QryStr = string.Empty;
            // Only FscYrd01 is placed in the queries, which is why a selection spanning two years
            // is refused below. x is passed unchanged as the first argument of every query call.
            int FscYrd01 = 0, FscYrd02 = 0, x = 0;
            string QryFld = string.Empty;
            // Running total that Rpt_Usg_Str and Rpt_Wid_Orp receive by reference together with
            // ReportHeader01.
            int CntBck = 0;
            // CnfStr02 holds a two-letter province code taken from a drill-down clause. CnfStr01
            // is rebuilt before each query as the province condition for that query's table.
            string CnfStr01 = string.Empty, CnfStr02 = string.Empty;
            // Slots 1 to 6 carry the column values for a row and slots 1 to 4 carry a total line.
            // The array is reused for every printed line, so each section sets the slots it needs
            // before printing.
            string[] TakAryStr = new string[12];
            // BttmStr and BttmPos carry the text and position of the last detail row to the
            // drill-down link calls.
            string BttmStr = string.Empty;
            int BttmPos = 0;

            // The link calls below read this class-level field rather than the parameter, so it
            // must be set before any row is printed.
            mDrillDownController = drillDownController;
            try
            {
                // ReportHeader01 is the working header passed to the print calls. ReportHeader02
                // is a scratch copy that the next loop uses up.
                ReportHeader01 = GV.RptHdr;
                ReportHeader02 = GV.RptHdr;

                // Summary mode prints no per-invoice rows, so the detail column labels are removed
                // from the working header.
                if (GV.RptCk1 == 1)
                {
                    ReportHeader01 = ReportHeader01.Replace("Job/Client/Vendor", "");
                    ReportHeader01 = ReportHeader01.Replace("Record#", "");
                    ReportHeader01 = ReportHeader01.Replace("Invoice#", "");
                }

                // Adds the number returned by Str_Nxt_Str(3, ..., tab) for each line of the
                // scratch header into CntBck. The loop depends on these two calls shortening
                // ReportHeader02 and stops once the copy is empty.
                while (ReportHeader02.Length > 0)
                {
                    CntBck = (int)(CntBck + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ReportHeader02, "\t")));
                    MBString.Str_Nxt_Str(2, ref ReportHeader02, GV.CrtLnf);
                }

                // Adds the mode to the selection text shown with the report.
                if (GV.RptCk1 == 1)
                    GV.RepSel += ", Summary only";

                // In a drill-down, period, year and province are read back out of the generated
                // where clause instead of from the selection objects.
                if (DDManager.IsDrillDownInEffect())
                {
                    #region Drill Downs
                    TstStr01 = GV.RepWhr;
                    // The match uses a lowercased copy, but Substring is applied to the original
                    // text. Both have the same length, so the index is valid for either.
                    // "acrinv.actper = " is 16 characters long, so index + 16 points at the value.
                    var index = TstStr01.ToLower().IndexOf("acrinv.actper = ");
                    if (index > -1)
                    {
                        // Period and year are each taken from the text after their match. If a
                        // clause does not contain the period, FscPrd01 and FscPrd02 stay 0 and the
                        // loop below runs once, for period 0.
                        FscPrd01 = (int)MBString.Str_Num_Val(TstStr01.Substring(index + 16));
                        FscPrd02 = FscPrd01;
                    }

                    index = TstStr01.ToLower().IndexOf("acrinv.postyr = ");
                    if (index > -1)
                    {
                        FscYrd01 = (int)MBString.Str_Num_Val(TstStr01.Substring(index + 16));
                        FscYrd02 = FscYrd01;
                    }

                    // "upper(actrec.state_) = '" is 24 characters, so the substring starts just
                    // after the opening quote. For example, the clause "... upper(actrec.state_) =
                    // 'ON' ..." gives CnfStr02 = "ON".
                    index = TstStr01.ToLower().IndexOf("upper(actrec.state_) = '");
                    if (index > -1)
                    {
                        TstStr01 = TstStr01.Substring(index + 24);
                        // Takes exactly two characters as the code. Any single quote is doubled
                        // before CnfStr02 is placed inside the quoted SQL literals below.
                        CnfStr02 = TstStr01.Substring(0, 2).Replace("'", "''");
                    }

                    // Clears the check-box options after the drill-down values have been read.
                    ReportUtilities.Reset_Report_CheckBoxes_Option();
                    #endregion
                }
                else
                {
                    // Quebec is refused outright here. The throw passes through the first catch
                    // below unchanged, so the message reaches the caller as written.
                    if (ReportObjects.Selection1[2].Contains("QC"))
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Quebec selection not allowed. Use the Quebec only report.");
                    }

                    // Reads period and year for the start and end of the range from the two
                    // period/year selections.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out FscPrd01, out FscYrd01);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out FscPrd02, out FscYrd02);

                    // A zero start period means no range was chosen, so the whole current fiscal
                    // year (periods 1 to 12) is used. The defaults are also written back to both
                    // selections.
                    if (FscPrd01 == 0)
                    {
                        FscYrd01 = ReportUtilities.GetCurrentFiscalYear();
                        FscYrd02 = FscYrd01;
                        FscPrd01 = 1;
                        FscPrd02 = 12;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Every query filters on FscYrd01 alone, so a range that crosses years is
                    // stopped here and nothing is printed.
                    if (!StandardReports.IsReportSingleYearSelectionCriteria(FscYrd01, FscYrd02))
                        return;
                }

                // Lists every column the report reads, so that Rpt_Chk_Scr can check them. RptFld
                // is not used to build the queries.
                RptFld = GV.AllFld;
                RptFld += ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                RptFld += ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                RptFld += ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";
                RptFld += ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";

                FldClc = StandardReports.Rpt_Fld_Clc();

                RptWhr = StandardReports.Rpt_Whr_Fld();

                // The calculated fields and where fields are appended so they are checked together
                // with the data fields.
                RptFld = RptFld + FldClc + RptWhr;

                // A result of -1 turns the print stop light red and ends the report before any
                // line is printed.
                if (StandardReports.Rpt_Chk_Scr(ref RptFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // Maps period numbers 1 to 12 to the label printed in each period heading.
                Dictionary<int, string> periods = new Dictionary<int, string>();

                #region Setup the div periods
                string periodStartDate = string.Empty;
                // Reads the fiscal-year field from lgrset. When it is empty, the labels fall back
                // to plain numbers.
                string startDate = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrset", "fscyrd", "", "");
                if (startDate.Length > 0)
                {
                    // Dte_Cst_Prd with mode 1 derives the first period's date from the fiscal-year
                    // value. That date is parsed, and each later period adds one month to it.
                    MBDate.Dte_Cst_Prd(1, ref periodStartDate, startDate);
                    if (periodStartDate.Length > 0)
                    {
                        var startDateAsDate = MBDate.Parse(periodStartDate);
                        // For example, a first period falling in April gives "1 - April", then "2
                        // - May" and so on up to "12 - March". The month names come from
                        // ToString("MMMM") in the current culture.
                        var startingPeriod = "1 - " + startDateAsDate.ToString("MMMM");
                        periods.Add(1, startingPeriod);
                        for (int index = 1; index < 12; index++)
                        {
                            startingPeriod = (index + 1).ToString() + " - " + startDateAsDate.AddMonths(index).ToString("MMMM");
                            periods.Add(index + 1, startingPeriod);
                        }
                    }
                    else
                    {
                        // The derived date was empty, so the labels are just "1" to "12".
                        for (int index = 1; index <= 12; index++)
                        {
                            periods.Add(index, index.ToString());
                        }
                    }
                }
                else
                {
                    for (int index = 1; index <= 12; index++)
                    {
                        periods.Add(index, index.ToString());
                    }
                }

                #endregion

                // Builds the province condition for the ca_tax lookup below. DataField1[2] is set
                // to the column being filtered before Rpt_Whr_Rpt fills CnfStr01, and the same
                // pattern is repeated before each later query with that query's own column.
                if (CnfStr02.Length == 0)
                {
                    ReportObjects.DataField1[2] = "ca_tax.prvabr";
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("ca_tax.prvabr", ref CnfStr01, true);
                    // This is to hide Quebec
                    if (CnfStr01.Length == 0)
                        CnfStr01 = "Upper(ca_tax.prvabr) <> 'QC '";
                }
                else
                {
                    // Drill-down case: the query is limited to the single province code. A space
                    // is added after it, the same form as the 'QC ' literal used in the
                    // exclusions.
                    CnfStr01 = "Upper(ca_tax.prvabr) = '" + CnfStr02.ToUpper() + " '";
                }

                #region "Compose a conditional string from the ca_tax.dat that tells us the codes that go with ITC"

                // These become parenthesised OR lists of ledger accounts. When they stay empty,
                // the ITC and RITC ledger queries for each period are skipped.
                string gstitc = string.Empty;
                string pstitc = string.Empty;

                // Reads each tax code's GST ITC account (gtpdac) and its RITC account (ritcac),
                // limited to the province condition.
                QryFld = "gtpdac,ritcac";
                QryStr = "Select " + QryFld + " from ca_tax";
                if (CnfStr01.Length > 0)
                    QryStr = QryStr + " Where " + CnfStr01;

                // Results arrive 1-based, so index 1 holds gtpdac and index 2 holds ritcac, with
                // index 0 unused.
                var DbsArySpr = new string[3];
                var QryFldPtr = new int[2];
                var QryFldStr = new string[2];
                var QryFldDim = 0;
                var QryPtrPos = 0;
                // A non-zero result means a row was read into DbsArySpr. When the first open
                // returns 0, both ITC lists stay empty.
                var DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, true);
                if (DbsRslInd != 0)
                {
                    string GstBck = string.Empty, PstBck = string.Empty;
                    List<Decimal> tmpGstLst = new List<decimal>();
                    List<Decimal> tmpPstLst = new List<decimal>();

                    // The parentheses let the list be joined into a where clause with "And"
                    // without its "Or" terms escaping the other filters.
                    gstitc = "(";
                    pstitc = "(";
                    while (DbsRslInd != 0)
                    {
                        // The parsed values are used only for de-duplication and the positive
                        // check. The raw field text is what goes into the SQL.
                        var gstAccNum = MBString.Str_Num_Val(DbsArySpr[1]);
                        var pstAccNum = MBString.Str_Num_Val(DbsArySpr[2]);
                        // Skips accounts that are zero, negative or already listed. For example,
                        // the rows (2100, 2150) and (2100, 0) give gstitc "(lgtnln.lgract = 2100)"
                        // and pstitc "(lgtnln.lgract = 2150)".
                        if (!tmpGstLst.Contains(gstAccNum) && gstAccNum > 0)
                        {
                            gstitc = gstitc + GstBck + "lgtnln.lgract = " + DbsArySpr[1];
                            GstBck = " Or ";
                            tmpGstLst.Add(gstAccNum);
                        }

                        if (!tmpPstLst.Contains(pstAccNum) && pstAccNum > 0)
                        {
                            pstitc = pstitc + PstBck + "lgtnln.lgract = " + DbsArySpr[2];
                            PstBck = " Or ";
                            tmpPstLst.Add(pstAccNum);
                        }

                        // Reads the next ca_tax row into the same array.
                        DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                    }

                    // Closes the lookup before the period queries reuse the query variables.
                    DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);
                    // A GST list with no accounts is set back to empty, so the ITC queries are
                    // skipped.
                    if (gstitc == "(")
                        gstitc = "";
                    else
                        gstitc += ")";

                    // Same rule for the RITC list: with no accounts it becomes empty and the RITC
                    // ledger queries are skipped.
                    if (pstitc == "(")
                        pstitc = "";
                    else
                        pstitc += ")";
                }
                #endregion

                // Report-wide totals. rptTtl, pstTtl and gstTtl come from collected invoices, and
                // itcTtl from payable invoice amounts. grandTtlItc and grandTtlRitc add up ledger
                // ITC/RITC plus payable tax. oitcTtl and ritcTtl hold only the "Other Potential"
                // entries and are left out of the balance.
                decimal rptTtl = 0, gstTtl = 0, pstTtl = 0, itcTtl = 0, oitcTtl = 0, ritcTtl = 0;
                decimal grandTtlItc = 0, grandTtlRitc = 0;

                // One pass per fiscal period in the inclusive range. For example, FscPrd01 = 3 and
                // FscPrd02 = 5 print three period blocks, and subtotals restart in each pass.
                for (int actper = FscPrd01; actper <= FscPrd02; actper++)
                {
                    decimal rptSubTtl = 0, gstSubTtl = 0, pstSubTtl = 0;
                    decimal itcSubTtl = 0, oitcSubTtl = 0, ritcSubTtl = 0;
                    decimal itcGstSubTtl = 0, itcPstSubTtl = 0;
                    string thePeriod = string.Empty;
                    // A period with no label, such as period 0, leaves thePeriod null.
                    periods.TryGetValue(actper, out thePeriod);
                    TakAryStr[1] = thePeriod;
                    // Prints the period heading with RptLns[2], using the label in slot 1.
                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[2], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                    if (GV.RptCk1 == 0) // if it is Detail report
                    {
                        TakAryStr[1] = "Collected";
                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                    }

                    // Province condition for the receivable query, rebuilt on actrec.state_.
                    if (CnfStr02.Length == 0)
                    {
                        ReportObjects.DataField1[2] = "actrec.state_";
                        CnfStr01 = string.Empty;
                        ReportUtilities.Rpt_Whr_Rpt("actrec.state_", ref CnfStr01, true);
                        // This is to hide Quebec
                        if (CnfStr01.Length == 0)
                            CnfStr01 = "Upper(actrec.state_) <> 'QC '";
                    }
                    else
                    {
                        CnfStr01 = "Upper(actrec.state_) = '" + CnfStr02.ToUpper() + " '";
                    }

                    // Results come back 1-based: 1 line amount, 2 invoice record, 3 invoice
                    // number, 4 job, 5 job name, 6 GST, 7 PST, 8 HST, 9 ledger account.
                    QryFld = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                    // Only invoices with status below 5 that have a ledger record, posted in this
                    // period and year, are included.
                    QryStr = "Select " + QryFld + " from acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum" +
                                " where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + actper + " And acrinv.postyr = " + FscYrd01;
                    if (CnfStr01.Length > 0)
                        QryStr = QryStr + " And " + CnfStr01;

                    // The grouping loop below merges only consecutive rows with the same
                    // acrinv.recnum, so this order decides which rows form one printed invoice.
                    QryStr += " Order By acrinv.jobnum,acrinv.invdte";

                    // Ten slots for nine fields, because results are 1-based. The other arrays are
                    // reset so the new query starts from clean pointers.
                    DbsArySpr = new string[10];
                    QryFldPtr = new int[4];
                    QryFldStr = new string[4];
                    QryFldDim = 0;
                    QryPtrPos = 0;
                    DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, false);
                    while (DbsRslInd != 0)
                    {
                        // Job, record and invoice number are taken from the invoice's first row
                        // before the inner loop overwrites DbsArySpr with later rows.
                        TakAryStr[1] = DbsArySpr[4] + " - " + DbsArySpr[5];
                        TakAryStr[2] = DbsArySpr[2];
                        TakAryStr[3] = DbsArySpr[3];
                        // The inner loop adds up consecutive rows of one invoice. For example,
                        // with rows for invoices 55, 55 and 61, invoice 55 sums two rows. The read
                        // of the 61 row ends the inner loop, and that row is already loaded when
                        // the outer loop starts its next pass.
                        var lastInvoice = MBString.Str_Num_Val(DbsArySpr[2]);
                        var invoice = lastInvoice;
                        decimal invsubtotal = 0, invpst = 0, invgst = 0;
                        while (invoice == lastInvoice)
                        {
                            var Amt = MBString.Str_Num_Val(DbsArySpr[1]);
                            var AcnNum = MBString.Str_Num_Val(DbsArySpr[9]);

                            // A line counts only when its amount is non-zero and its ledger
                            // account's acttyp, looked up in lgract, is not 1.
                            if (Amt != 0 && MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", AcnNum.ToString(), "recnum")) != 1)
                            {
                                invsubtotal += Amt;
                                // Despite the names, invpst adds up the GST (field 6) and HST
                                // (field 8) columns, while invgst holds the PST column (field 7).
                                // They feed the hstamt and pstamt columns of the row.
                                invpst += MBString.Str_Num_Val(DbsArySpr[6]) + MBString.Str_Num_Val(DbsArySpr[8]);
                                invgst += MBString.Str_Num_Val(DbsArySpr[7]);
                            }
                            DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                            // -1 means another row was read, and its invoice number decides
                            // whether the group goes on. Any other result sets invoice to -1,
                            // which ends the group.
                            if (DbsRslInd == -1)
                                invoice = MBString.Str_Num_Val(DbsArySpr[2]);
                            else
                                invoice = -1;
                        }

                        // An invoice whose counted lines net to zero is neither totalled nor
                        // printed, even if its tax amounts are not zero.
                        if (invsubtotal != 0)
                        {
                            // The totals are built by parsing the formatted text back, so they add
                            // up the values the rows show rather than the raw decimals.
                            TakAryStr[4] = MBString.Str_Fmt_Num(invsubtotal);
                            TakAryStr[5] = MBString.Str_Fmt_Num(invpst);
                            TakAryStr[6] = MBString.Str_Fmt_Num(invgst);
                            rptSubTtl += MBString.Str_Num_Val(TakAryStr[4]);
                            rptTtl += MBString.Str_Num_Val(TakAryStr[4]);
                            pstSubTtl += MBString.Str_Num_Val(TakAryStr[5]);
                            pstTtl += MBString.Str_Num_Val(TakAryStr[5]);
                            gstSubTtl += MBString.Str_Num_Val(TakAryStr[6]);
                            gstTtl += MBString.Str_Num_Val(TakAryStr[6]);

                            // Only print if it is Detail report
                            if (GV.RptCk1 == 0)
                            {
                                // Rpt_Wid_Orp is called with "3,4" before each row. When
                                // ReportHeader01 ends up the same length as GV.RptHdr, the code
                                // takes that as its cue to repeat the section heading with " -
                                // Continued".
                                ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GV.RptHdr, ref ReportHeader01, ref CntBck);
                                if (ReportHeader01.Length == GV.RptHdr.Length)
                                {
                                    string[] ContinuedStr = new string[2];
                                    ContinuedStr[1] = "Collected - Continued";
                                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContinuedStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                }
                                // The six names line up with slots 1 to 6 as filled above: name,
                                // record, invoice, net amount, then the GST+HST and PST amounts.
                                ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                                // Adds drill-down links to the row just printed: the record column
                                // opens acrinv.recnum and the name column opens actrec.recnum.
                                BttmStr = ReportUtilities.GetBottomDetailRows(RptLns[4] + GV.CrtLnf, ReportHeader01, ref BttmPos);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "acrinv.recnum", "lgrtrn*recnum", "", "", false);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "actrec.recnum", "lgrtrn*jobvnd", "", "", true);
                            }
                        }
                    }
                    // Closes the receivable query before the service invoice query reuses the same
                    // variables.
                    DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);

                    // Same collected section for service invoices, with the province condition on
                    // srvinv.state_.
                    if (CnfStr02.Length == 0)
                    {
                        ReportObjects.DataField1[2] = "srvinv.state_";
                        CnfStr01 = string.Empty;
                        ReportUtilities.Rpt_Whr_Rpt("srvinv.state_", ref CnfStr01, true);
                        // This is to hide Quebec
                        if (CnfStr01.Length == 0)
                            CnfStr01 = "Upper(srvinv.state_) <> 'QC '";
                    }
                    else
                    {
                        CnfStr01 = "Upper(srvinv.state_) = '" + CnfStr02.ToUpper() + " '";
                    }

                    // Same field layout as the receivable query: line extended price, invoice
                    // record, invoice number, client, client name, GST, PST, HST and account
                    // number.
                    QryFld = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                    QryStr = "Select " + QryFld + " from srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum" +
                                " Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + actper + " And srvinv.postyr = " + FscYrd01;
                    if (CnfStr01.Length > 0)
                        QryStr = QryStr + " And " + CnfStr01;

                    QryStr += " Order By srvinv.clnnum,srvinv.invdte";

                    DbsArySpr = new string[10];
                    QryFldPtr = new int[4];
                    QryFldStr = new string[4];
                    QryFldDim = 0;
                    QryPtrPos = 0;
                    DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, false);
                    while (DbsRslInd != 0)
                    {
                        TakAryStr[1] = DbsArySpr[4] + " - " + DbsArySpr[5];
                        TakAryStr[2] = DbsArySpr[2];
                        TakAryStr[3] = DbsArySpr[3];
                        // Same grouping by consecutive srvinv.recnum values as the receivable
                        // loop. Amounts go into the same subtotals, so the collected subtotal
                        // covers both invoice types.
                        var lastInvoice = MBString.Str_Num_Val(DbsArySpr[2]);
                        var invoice = lastInvoice;
                        decimal invsubtotal = 0, invpst = 0, invgst = 0;
                        while (invoice == lastInvoice)
                        {
                            var Amt = MBString.Str_Num_Val(DbsArySpr[1]);
                            var AcnNum = MBString.Str_Num_Val(DbsArySpr[9]);

                            // The same acttyp-1 exclusion, with the account taken from
                            // srvlin.actnum.
                            if (Amt != 0 && MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", AcnNum.ToString(), "recnum")) != 1)
                            {
                                invsubtotal += Amt;
                                invpst += MBString.Str_Num_Val(DbsArySpr[6]) + MBString.Str_Num_Val(DbsArySpr[8]);
                                invgst += MBString.Str_Num_Val(DbsArySpr[7]);
                            }
                            DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                            if (DbsRslInd == -1)
                                invoice = MBString.Str_Num_Val(DbsArySpr[2]);
                            else
                                invoice = -1;
                        }

                        if (invsubtotal != 0)
                        {
                            TakAryStr[4] = MBString.Str_Fmt_Num(invsubtotal);
                            TakAryStr[5] = MBString.Str_Fmt_Num(invpst);
                            // Again GST plus HST goes to the hstamt column and PST to the pstamt
                            // column.
                            TakAryStr[6] = MBString.Str_Fmt_Num(invgst);
                            rptSubTtl += MBString.Str_Num_Val(TakAryStr[4]);
                            rptTtl += MBString.Str_Num_Val(TakAryStr[4]);
                            pstSubTtl += MBString.Str_Num_Val(TakAryStr[5]);
                            pstTtl += MBString.Str_Num_Val(TakAryStr[5]);
                            gstSubTtl += MBString.Str_Num_Val(TakAryStr[6]);
                            gstTtl += MBString.Str_Num_Val(TakAryStr[6]);

                            // Only print if it is Detail report
                            if (GV.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GV.RptHdr, ref ReportHeader01, ref CntBck);
                                if (ReportHeader01.Length == GV.RptHdr.Length)
                                {
                                    string[] ContinuedStr = new string[2];
                                    ContinuedStr[1] = "Collected - Continued";
                                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContinuedStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                }
                                ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                                BttmStr = ReportUtilities.GetBottomDetailRows(RptLns[4] + GV.CrtLnf, ReportHeader01, ref BttmPos);
                                // The links open srvinv.recnum from the record column and
                                // reccln.recnum from the name column.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "srvinv.recnum", "lgrtrn*recnum", "", "", false);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "reccln.recnum", "lgrtrn*jobvnd", "", "", true);
                            }
                        }
                    }
                    DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);

                    // Detail mode prints the RptLns[5] line before the subtotal. Summary mode
                    // labels the line only "Collected".
                    if (GV.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                        TakAryStr[1] = "Collected Subtotal:";
                    }
                    else
                    {
                        TakAryStr[1] = "Collected";
                    }

                    // Subtotal slots follow the total field list: 2 net amount, 3 GST+HST
                    // (pstSubTtl), 4 PST (gstSubTtl).
                    TakAryStr[2] = MBString.Str_Fmt_Cur(rptSubTtl);
                    TakAryStr[3] = MBString.Str_Fmt_Cur(pstSubTtl);
                    TakAryStr[4] = MBString.Str_Fmt_Cur(gstSubTtl);

                    // Detail subtotals use RptLns[6] and summary subtotals use RptLns[7]. The same
                    // choice is made for every subtotal below.
                    if (GV.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                        // Starts the ITC section in detail mode. The GST ledger rows and payable
                        // invoices both print under this heading.
                        TakAryStr[1] = "ITC";
                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                    }

                    // GST input tax credits from ledger entries. This section runs only when at
                    // least one GST ITC account was found.
                    if (gstitc.Length > 0)
                    {
                        if (CnfStr02.Length == 0)
                        {
                            ReportObjects.DataField1[2] = "lgrtrn.state_";
                            CnfStr01 = string.Empty;
                            ReportUtilities.Rpt_Whr_Rpt("lgrtrn.state_", ref CnfStr01, true);
                            // This is to hide Quebec
                            if (CnfStr01.Length == 0)
                                CnfStr01 = "Upper(lgrtrn.state_) <> 'QC '";
                        }
                        else
                        {
                            CnfStr01 = "Upper(lgrtrn.state_) = '" + CnfStr02.ToUpper() + " '";
                        }

                        QryFld = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                        // Takes debit lines on the GST ITC accounts from ledger transactions with
                        // source 26 and vendor 0, status below 3, in this period and year.
                        QryStr = "Select " + QryFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum" +
                                        " Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + actper + " And lgrtrn.status < 3 And " + gstitc + " And lgrtrn.postyr = " + FscYrd01;
                        if (CnfStr01.Length > 0)
                            QryStr = QryStr + " And " + CnfStr01;
                        QryStr += " Order By lgrtrn.trndte";


                        // Five slots for four fields: 1 debit, 2 description, 3 transaction
                        // number, 4 record.
                        DbsArySpr = new string[5];
                        QryFldPtr = new int[3];
                        QryFldStr = new string[3];
                        QryFldDim = 0;
                        QryPtrPos = 0;
                        DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, false);
                        while (DbsRslInd != 0)
                        {
                            // Zero debits are skipped. A kept entry shows its description in the
                            // name column and its debit in the GST+HST column, with the net and
                            // PST columns left blank.
                            if (MBString.Str_Num_Val(DbsArySpr[1]) != 0)
                            {
                                TakAryStr[1] = DbsArySpr[2];
                                TakAryStr[2] = DbsArySpr[4];
                                TakAryStr[3] = DbsArySpr[3];
                                TakAryStr[4] = string.Empty;
                                TakAryStr[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DbsArySpr[1]));
                                TakAryStr[6] = string.Empty;
                                // The debit counts toward the period's ITC GST subtotal and toward
                                // grandTtlItc, which feeds the balance.
                                itcGstSubTtl += MBString.Str_Num_Val(DbsArySpr[1]);
                                grandTtlItc += MBString.Str_Num_Val(DbsArySpr[1]);

                                // Only print if it is Detail report
                                if (GV.RptCk1 == 0)
                                {
                                    // Same page-break check as the collected rows, repeating "ITC
                                    // - Continued" as the heading.
                                    ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GV.RptHdr, ref ReportHeader01, ref CntBck);
                                    if (ReportHeader01.Length == GV.RptHdr.Length)
                                    {
                                        string[] ContinuedStr = new string[2];
                                        ContinuedStr[1] = "ITC - Continued";
                                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContinuedStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                    }

                                    ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                                    BttmStr = ReportUtilities.GetBottomDetailRows(RptLns[4] + GV.CrtLnf, ReportHeader01, ref BttmPos);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                }
                            }
                            DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                        }
                        DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);
                    }

                    // RITC from ledger entries on the RITC accounts, under the same source and
                    // vendor filters.
                    if (pstitc.Length > 0)
                    {
                        if (CnfStr02.Length == 0)
                        {
                            ReportObjects.DataField1[2] = "lgrtrn.state_";
                            CnfStr01 = string.Empty;
                            ReportUtilities.Rpt_Whr_Rpt("lgrtrn.state_", ref CnfStr01, true);
                            // This is to hide Quebec
                            if (CnfStr01.Length == 0)
                                CnfStr01 = "Upper(lgrtrn.state_) <> 'QC '";
                        }
                        else
                        {
                            CnfStr01 = "Upper(lgrtrn.state_) = '" + CnfStr02.ToUpper() + " '";
                        }

                        // Uses credit amounts rather than debits for this section.
                        QryFld = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                        QryStr = "Select " + QryFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum" +
                                        " Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + actper + " And lgrtrn.status < 3 And " + pstitc + " And lgrtrn.postyr = " + FscYrd01;
                        if (CnfStr01.Length > 0)
                            QryStr = QryStr + " And " + CnfStr01;
                        QryStr += " Order By lgrtrn.trndte";

                        DbsArySpr = new string[5];
                        QryFldPtr = new int[3];
                        QryFldStr = new string[3];
                        QryFldDim = 0;
                        QryPtrPos = 0;
                        DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, false);
                        while (DbsRslInd != 0)
                        {
                            // A non-zero credit goes only into the PST column and adds to
                            // itcPstSubTtl and grandTtlRitc.
                            var Tmp01R = MBString.Str_Num_Val(DbsArySpr[1]);
                            if (Tmp01R != 0)
                            {
                                TakAryStr[1] = DbsArySpr[2];
                                TakAryStr[2] = DbsArySpr[4];
                                TakAryStr[3] = DbsArySpr[3];
                                TakAryStr[4] = string.Empty;
                                TakAryStr[5] = string.Empty;
                                TakAryStr[6] = MBString.Str_Fmt_Num(Tmp01R);
                                itcPstSubTtl += Tmp01R;
                                grandTtlRitc += Tmp01R;

                                // Only print if it is Detail report
                                if (GV.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GV.RptHdr, ref ReportHeader01, ref CntBck);
                                    if (ReportHeader01.Length == GV.RptHdr.Length)
                                    {
                                        string[] ContinuedStr = new string[2];
                                        ContinuedStr[1] = "ITC - Continued";
                                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContinuedStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                    }

                                    ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                                    BttmStr = ReportUtilities.GetBottomDetailRows(RptLns[4] + GV.CrtLnf, ReportHeader01, ref BttmPos);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                }
                            }
                            DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                        }
                        DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);
                    }

                    // Payable invoices are filtered by the province of their tax code, so the
                    // condition is rebuilt on ca_tax.prvabr.
                    if (CnfStr02.Length == 0)
                    {
                        ReportObjects.DataField1[2] = "ca_tax.prvabr";
                        CnfStr01 = string.Empty;
                        ReportUtilities.Rpt_Whr_Rpt("ca_tax.prvabr", ref CnfStr01, true);
                        // This is to hide Quebec
                        if (CnfStr01.Length == 0)
                            CnfStr01 = "Upper(ca_tax.prvabr) <> 'QC '";
                    }
                    else
                    {
                        CnfStr01 = "Upper(ca_tax.prvabr) = '" + CnfStr02.ToUpper() + " '";
                    }

                    QryFld = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.rcpamt";
                    // Joins each payable invoice to its vendor and its tax code. Status, ledger
                    // record, period and year filters match the receivable query.
                    QryStr = "Select " + QryFld + " from acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum" +
                            " Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + actper + " And acpinv.postyr = " + FscYrd01;
                    if (CnfStr01.Length > 0)
                        QryStr = QryStr + " And " + CnfStr01;
                    QryStr += " Order By acpinv.vndnum,acpinv.invdte";

                    DbsArySpr = new string[10];
                    QryFldPtr = new int[4];
                    QryFldStr = new string[4];
                    QryFldDim = 0;
                    QryPtrPos = 0;
                    DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, false);
                    while (DbsRslInd != 0)
                    {
                        // Each payable invoice prints as one row. There is no grouping or zero
                        // check: slot 4 is the invoice amount and slot 5 is GST plus HST.
                        TakAryStr[1] = DbsArySpr[4] + " - " + DbsArySpr[5];
                        TakAryStr[2] = DbsArySpr[2];
                        TakAryStr[3] = DbsArySpr[3];
                        TakAryStr[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DbsArySpr[1]));
                        TakAryStr[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DbsArySpr[6]) + MBString.Str_Num_Val(DbsArySpr[8]));
                        // The PST column shows rcpamt, or the text "N/A" when rcpamt is zero.
                        if (MBString.Str_Num_Val(DbsArySpr[9]) != 0)
                            TakAryStr[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DbsArySpr[9]));
                        else
                            TakAryStr[6] = "N/A";

                        // Invoice amounts go to itcSubTtl/itcTtl, the GST+HST column to
                        // itcGstSubTtl/grandTtlItc, and the PST column to
                        // itcPstSubTtl/grandTtlRitc.
                        itcSubTtl += MBString.Str_Num_Val(TakAryStr[4]);
                        itcTtl += MBString.Str_Num_Val(TakAryStr[4]);
                        itcGstSubTtl += MBString.Str_Num_Val(TakAryStr[5]);
                        grandTtlItc += MBString.Str_Num_Val(TakAryStr[5]);
                        itcPstSubTtl += MBString.Str_Num_Val(TakAryStr[6]);
                        grandTtlRitc += MBString.Str_Num_Val(TakAryStr[6]);

                        // Only print if it is Detail report
                        if (GV.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GV.RptHdr, ref ReportHeader01, ref CntBck);
                            if (ReportHeader01.Length == GV.RptHdr.Length)
                            {
                                string[] ContinuedStr = new string[2];
                                ContinuedStr[1] = "ITC - Continued";
                                ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContinuedStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                            }

                            ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                            BttmStr = ReportUtilities.GetBottomDetailRows(RptLns[4] + GV.CrtLnf, ReportHeader01, ref BttmPos);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "acpinv.recnum", "lgrtrn*recnum", "", "", false);
                            // The links open acpinv.recnum from the record column and
                            // actpay.recnum from the name column.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "actpay.recnum", "lgrtrn*jobvnd", "", "", true);
                        }

                        DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                    }
                    DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);

                    // The ITC subtotal combines ledger entries and payable invoices for this
                    // period.
                    if (GV.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                        TakAryStr[1] = "ITC Subtotal:";
                    }
                    else
                    {
                        TakAryStr[1] = "ITC";
                    }

                    // Slot 2 holds only payable invoice amounts, because the ledger rows add
                    // nothing to itcSubTtl.
                    TakAryStr[2] = MBString.Str_Fmt_Cur(itcSubTtl);
                    TakAryStr[3] = MBString.Str_Fmt_Cur(itcGstSubTtl);
                    TakAryStr[4] = MBString.Str_Fmt_Cur(itcPstSubTtl);

                    if (GV.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                    }

                    // "Other Potential ITC": GST ITC account debits from ledger sources 1 to 3,
                    // with no vendor filter. These are shown for reference and kept out of the
                    // balance.
                    if (gstitc.Length > 0)
                    {
                        if (CnfStr02.Length == 0)
                        {
                            ReportObjects.DataField1[2] = "lgrtrn.state_";
                            CnfStr01 = string.Empty;
                            ReportUtilities.Rpt_Whr_Rpt("lgrtrn.state_", ref CnfStr01, true);
                            // This is to hide Quebec
                            if (CnfStr01.Length == 0)
                                CnfStr01 = "Upper(lgrtrn.state_) <> 'QC '";
                        }
                        else
                        {
                            CnfStr01 = "Upper(lgrtrn.state_) = '" + CnfStr02.ToUpper() + " '";
                        }

                        QryFld = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                        QryStr = "Select " + QryFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum" +
                                    " Where lgrtrn.srcnum Between 1 And 3 And lgrtrn.actprd = " + actper + " And lgrtrn.status < 3 And " + gstitc + " And lgrtrn.postyr = " + FscYrd01;
                        if (CnfStr01.Length > 0)
                            QryStr = QryStr + " And " + CnfStr01;
                        QryStr += " Order By lgrtrn.trndte";

                        DbsArySpr = new string[5];
                        QryFldPtr = new int[3];
                        QryFldStr = new string[3];
                        QryFldDim = 0;
                        QryPtrPos = 0;
                        DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, false);
                        // The heading and subtotal are printed only when the query returns at
                        // least one row, so an empty period shows no block.
                        if (DbsRslInd != 0)
                        {
                            // Only print if it is Detail report
                            if (GV.RptCk1 == 0)
                            {
                                // "(All Prov.)" is added to the label whenever the province
                                // condition is empty.
                                if (CnfStr01.Length > 0)
                                    TakAryStr[1] = "Other Potential ITC";
                                else
                                    TakAryStr[1] = "Other Potential ITC (All Prov.)";
                                ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                            }

                            while (DbsRslInd != 0)
                            {
                                if (MBString.Str_Num_Val(DbsArySpr[1]) != 0)
                                {
                                    TakAryStr[1] = DbsArySpr[2];
                                    TakAryStr[2] = DbsArySpr[4];
                                    TakAryStr[3] = DbsArySpr[3];
                                    TakAryStr[4] = string.Empty;
                                    TakAryStr[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DbsArySpr[1]));
                                    TakAryStr[6] = string.Empty;
                                    // Accumulated separately in oitcSubTtl/oitcTtl, never in
                                    // grandTtlItc.
                                    oitcSubTtl += MBString.Str_Num_Val(TakAryStr[5]);
                                    oitcTtl += MBString.Str_Num_Val(TakAryStr[5]);

                                    // Only print if it is Detail report
                                    if (GV.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GV.RptHdr, ref ReportHeader01, ref CntBck);
                                        if (ReportHeader01.Length == GV.RptHdr.Length)
                                        {
                                            string[] ContinuedStr = new string[2];
                                            if (CnfStr01.Length > 0)
                                                ContinuedStr[1] = "Other Potential ITC - Continued";
                                            else
                                                ContinuedStr[1] = "Other Potential ITC (All Prov.) - Continued";
                                            ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContinuedStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                        }

                                        ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                                        BttmStr = ReportUtilities.GetBottomDetailRows(RptLns[4] + GV.CrtLnf, ReportHeader01, ref BttmPos);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                    }
                                }
                                DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                            }
                            DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);

                            if (GV.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[5], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                if (CnfStr01.Length > 0)
                                    TakAryStr[1] = "Other Potential ITC Subtotal:";
                                else
                                    TakAryStr[1] = "Other Potential ITC Subtotal (All Prov.):";
                            }
                            else
                            {
                                if (CnfStr01.Length > 0)
                                    TakAryStr[1] = "Other Potential ITC";
                                else
                                    TakAryStr[1] = "Other Potential ITC (All Prov.)";
                            }

                            // Only the GST+HST column carries a value. The other two columns show
                            // "N/A".
                            TakAryStr[2] = "N/A";
                            TakAryStr[3] = MBString.Str_Fmt_Num(oitcSubTtl);
                            TakAryStr[4] = "N/A";

                            if (GV.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                            }
                            else
                            {
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                            }
                        }
                    }

                    // Printed once per period after the GST sections, whether or not any ITC
                    // accounts exist.
                    ReportUtilities.Rpt_Usg_Str("", RptLns[1], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);


                    // "Other Potential RITC": credits on the RITC accounts from ledger source 3
                    // only, kept in ritcSubTtl/ritcTtl and out of the balance.
                    if (pstitc.Length > 0)
                    {
                        if (CnfStr02.Length == 0)
                        {
                            ReportObjects.DataField1[2] = "lgrtrn.state_";
                            CnfStr01 = string.Empty;
                            ReportUtilities.Rpt_Whr_Rpt("lgrtrn.state_", ref CnfStr01, true);
                            // This is to hide Quebec
                            if (CnfStr01.Length == 0)
                                CnfStr01 = "Upper(lgrtrn.state_) <> 'QC '";
                        }
                        else
                        {
                            CnfStr01 = "Upper(lgrtrn.state_) = '" + CnfStr02.ToUpper() + " '";
                        }

                        QryFld = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                        QryStr = "Select " + QryFld + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum" +
                                        " Where lgrtrn.srcnum = 3 And lgrtrn.actprd = " + actper + " And lgrtrn.status < 3 And " + pstitc + " And lgrtrn.postyr = " + FscYrd01;
                        if (CnfStr01.Length > 0)
                            QryStr = QryStr + " And " + CnfStr01;
                        QryStr += " Order By lgrtrn.trndte";

                        DbsArySpr = new string[5];
                        QryFldPtr = new int[3];
                        QryFldStr = new string[3];
                        QryFldDim = 0;
                        QryPtrPos = 0;
                        DbsRslInd = CBFunctions.Dbs_Opn_Qry(x, DataFunctions.GetDataPath(), QryStr, DbsArySpr, ref QryFld, ref QryPtrPos, ref QryFldPtr, ref QryFldStr, ref QryFldDim, false);
                        // As with Other Potential ITC, nothing is printed for this block when the
                        // query returns no rows.
                        if (DbsRslInd != 0)
                        {
                            // Only print if it is Detail report
                            if (GV.RptCk1 == 0)
                            {
                                if (CnfStr01.Length > 0)
                                    TakAryStr[1] = "Other Potential RITC";
                                else
                                    TakAryStr[1] = "Other Potential RITC (All Prov.)";
                                ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                            }
                            while (DbsRslInd != 0)
                            {
                                var Tmp01R = MBString.Str_Num_Val(DbsArySpr[1]);
                                if (Tmp01R != 0)
                                {
                                    TakAryStr[1] = DbsArySpr[2];
                                    TakAryStr[2] = DbsArySpr[4];
                                    TakAryStr[3] = DbsArySpr[3];
                                    TakAryStr[4] = string.Empty;
                                    TakAryStr[5] = string.Empty;
                                    TakAryStr[6] = MBString.Str_Fmt_Num(Tmp01R);
                                    // The formatted amount is parsed back, so the totals match the
                                    // printed values.
                                    ritcSubTtl += MBString.Str_Num_Val(TakAryStr[6]);
                                    ritcTtl += MBString.Str_Num_Val(TakAryStr[6]);

                                    // Only print if it is Detail report
                                    if (GV.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GV.RptHdr, ref ReportHeader01, ref CntBck);
                                        if (ReportHeader01.Length == GV.RptHdr.Length)
                                        {
                                            string[] ContinuedStr = new string[2];
                                            if (CnfStr01.Length > 0)
                                                ContinuedStr[1] = "Other Potential RITC - Continued";
                                            else
                                                ContinuedStr[1] = "Other Potential RITC (All Prov.) - Continued";
                                            ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContinuedStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                        }

                                        ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                                        BttmStr = ReportUtilities.GetBottomDetailRows(RptLns[4] + GV.CrtLnf, ReportHeader01, ref BttmPos);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], BttmStr, mDrillDownController, ref BttmPos, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                    }
                                }
                                DbsRslInd = CBFunctions.Dbs_Nxt_Qry(x, DbsArySpr, QryFld, QryPtrPos, QryFldPtr, QryFldStr);
                            }
                            DbsRslInd = CBFunctions.Dbs_Cls_Qry(ref QryPtrPos, QryFldStr);

                            if (GV.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[5], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                                if (CnfStr01.Length > 0)
                                    TakAryStr[1] = "Other Potential RITC Subtotal:";
                                else
                                    TakAryStr[1] = "Other Potential RITC (All Prov.) Subtotal:";
                            }
                            else
                            {
                                if (CnfStr01.Length > 0)
                                    TakAryStr[1] = "Other Potential RITC";
                                else
                                    TakAryStr[1] = "Other Potential RITC (All Prov.)";
                            }

                            // Only the PST column carries a value.
                            TakAryStr[2] = "N/A";
                            TakAryStr[3] = "N/A";
                            TakAryStr[4] = MBString.Str_Fmt_Num(ritcSubTtl);

                            if (GV.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                            }
                            else
                            {
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                            }
                        }
                        // This line is printed only when RITC accounts exist, whether or not the
                        // query returned rows.
                        ReportUtilities.Rpt_Usg_Str("", RptLns[1], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                    }

                }

                // Collected grand totals, in the same column order as the subtotals: 3 is GST+HST
                // and 4 is PST.
                TakAryStr[1] = "Grand Total Collected";
                TakAryStr[2] = MBString.Str_Fmt_Cur(rptTtl);
                TakAryStr[3] = MBString.Str_Fmt_Cur(pstTtl);
                TakAryStr[4] = MBString.Str_Fmt_Cur(gstTtl);

                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                // The ITC grand total always shows 0 in the PST column. RITC amounts get their own
                // line below.
                TakAryStr[1] = "Grand Total ITC";
                TakAryStr[2] = MBString.Str_Fmt_Cur(itcTtl);
                TakAryStr[3] = MBString.Str_Fmt_Cur(grandTtlItc);
                TakAryStr[4] = MBString.Str_Fmt_Cur(0);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);

                // Printed only when some Other Potential ITC was found. The label depends on
                // CnfStr01 as it was left by the last condition built in the loop.
                if (oitcTtl != 0)
                {
                    if (CnfStr01.Length > 0)
                        TakAryStr[1] = "Other Potential ITC Grand Total";
                    else
                        TakAryStr[1] = "Other Potential ITC (All Prov.) Grand Total";

                    TakAryStr[2] = "N/A";
                    TakAryStr[3] = MBString.Str_Fmt_Cur(oitcTtl);
                    TakAryStr[4] = "N/A";
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                }

                // grandTtlRitc holds the ledger RITC credits plus the payable rcpamt values.
                if (grandTtlRitc != 0)
                {
                    TakAryStr[1] = "Grand Total RITC";
                    TakAryStr[2] = "N/A";
                    TakAryStr[3] = "N/A";
                    TakAryStr[4] = MBString.Str_Fmt_Cur(grandTtlRitc);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                }

                // Other Potential RITC grand total, printed only when it is non-zero.
                if (ritcTtl != 0)
                {
                    if (CnfStr01.Length > 0)
                        TakAryStr[1] = "Other Potential RITC Grand Total";
                    else
                        TakAryStr[1] = "Other Potential RITC (All Prov.) Grand Total";

                    TakAryStr[2] = "N/A";
                    TakAryStr[3] = "N/A";
                    TakAryStr[4] = MBString.Str_Fmt_Cur(ritcTtl);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                }

                // Prints the RptLns[5] line before the balance.
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                // The balance uses the GST+HST column only, and PST collected does not enter it.
                // For example, rptTtl 10000, itcTtl 4000, pstTtl 1300, grandTtlItc 520 and
                // grandTtlRitc 80 give 6000 and 1300 - 520 + 80 = 860.
                if (grandTtlRitc != 0)
                {
                    TakAryStr[1] = "Balance (Grand Total Collected - Grand Total ITC + Grand Total RITC)";
                    TakAryStr[2] = MBString.Str_Fmt_Cur(rptTtl - itcTtl);
                    TakAryStr[3] = MBString.Str_Fmt_Cur(pstTtl - grandTtlItc + grandTtlRitc);
                    TakAryStr[4] = "N/A";
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                }
                else
                {
                    // Without RITC the tax balance is pstTtl - grandTtlItc. The label only
                    // mentions the formula when Other Potential ITC exists, and the numbers are
                    // the same either way.
                    if (oitcTtl != 0)
                        TakAryStr[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                    else
                        TakAryStr[1] = "Balance";
                    TakAryStr[2] = MBString.Str_Fmt_Cur(rptTtl - itcTtl);
                    TakAryStr[3] = MBString.Str_Fmt_Cur(pstTtl - grandTtlItc);
                    TakAryStr[4] = "N/A";
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                }
                // Final template line, then Rpt_End_Rpt completes the report using the working
                // header.
                ReportUtilities.Rpt_Usg_Str("", RptLns[9], TakAryStr, ref ReportHeader01, ref CntBck, ref GV.RptHdr);
                ReportUtilities.Rpt_End_Rpt(ref ReportHeader01);
            }
            catch (CustomErrorException ex)
            {
                // Report errors and the no-records case go to the caller as the same exception
                // type.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure becomes a CustomErrorException whose message starts with
                // "Error in Rpt02110021. ", followed by the original message.
                throw new CustomErrorException("Error in Rpt02110021. " + ex.Message);
            }
        }
    }
}
