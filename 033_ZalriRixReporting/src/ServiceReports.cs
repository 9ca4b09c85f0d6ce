/*
 * Prints service and ledger reports through one database connection per report. Each report walks
 * the result rows in groups of adjacent rows that share a leading key and sends header, detail,
 * group-total and grand-total lines to the ReportUtilities printing helpers. The two report
 * methods with bodies here follow the same order: check stored criteria and access, run the query,
 * throw NoRecordsFoundException on an empty result, loop with a DoEvents check of
 * PrintingStopLight so the toolbar abort can stop printing, print footers, then call Rpt_End_Rpt.
 * Line layouts come from the RptLns definitions, read at indexes 1 to 7, together with shared
 * GlobalValues and ReportObjects state. The aging entry points only forward to InvoiceAging with a
 * flag.
 */
namespace ZalriRix.Reporting
{
    using System;
    using Sage.Diagnostics;
    using ZalriRix.DataAccess;
    using ZalriRix.DrillDown;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;

    /// <summary>Summary description for ServiceReports.</summary>
    public partial class ServiceReports
    {
        /// <summary>
        /// Chart of Accts Filter Report
        /// </summary>
        /// <param name="RptLns">
        /// RptLns. Report Definition Parts
        /// </param>
        public static void Rpt11010421(
            string[] RptLns,
            Controller drillDownController)
        {
            // Prints the ledger transaction lines selected by period or date, grouped by the
            // lgtnln.subact value. Each group gets a caption line with that value and the reccln
            // client name, one detail line per transaction line with its debit and credit, and a
            // group total, and the report ends with grand totals. DataFld uses slots 1 and 2 only,
            // for the formatted debit and credit totals.
            string[] DataFld = new string[3];
            string MyInv = string.Empty;
            var StrInv = string.Empty;
            string rptHeader;
            string headerText = string.Empty;
            int lenRptHeader = 0;
            string RptHeader = string.Empty;
            decimal grandDebitTotal = 0;
            decimal grandCreditTotal = 0;
            int intNumRecords = 0;
            // Column count of the result, found by counting commas in StrInv and adding one, so
            // "a,b,c" gives 3.
            int upperBoundMyInv = 0;
            // PrvRecLng holds the numeric subact of the group being printed and CurRecLng that of
            // the row read ahead; when they differ the inner loop ends.
            decimal PrvRecLng;
            decimal CurRecLng;
            string SortByDateRange = string.Empty;
            string[] GetFld;
            string RptHaderText = string.Empty;
            decimal bottomDebitTotal = 0;
            decimal bottomCreditTotal = 0;
            int UpperBoundMyInv = 0;
            // Custom numeric format with group separators and exactly two decimals: 1234.5 becomes
            // "1,234.50", 0 becomes "0.00" and -12 becomes "-12.00".
            const string DblFrmt = "###,###,##0.00";

            // Stores the controller in mDrillDownController before any check, so it is set even
            // when the method returns early; the same controller is also passed directly to
            // CodedReportMiracleWorker below.
            mDrillDownController = drillDownController;

            try
            {
                // Every query, name lookup and print call below uses this one connection, which is
                // disposed when the report finishes, returns early or throws.
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Verify At Least One Period Is Selected For A Period Range Report
                    if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                    {
                        // A nonzero result from Rpt_Vfy_Prd ends the method before any query or
                        // printing, with no stoplight change and no exception.
                        return;
                    }

                    // Set The Sql Criteria For The Report
                    // this reports needs to sort by dates first and handle those options if selected
                    // we need to extract those first and set the ReportObject fields to the correct date

                    // headers line 1 header, 2 Fieldname, 3 size, 4 justification
                    rptHeader = GlobalValues.RptHdr;
                    // headerText is a working copy that the loop consumes, while rptHeader keeps
                    // the full header text for the print calls.
                    headerText = GlobalValues.RptHdr;
                    while (headerText.Length > 0)
                    {
                        // Adds the numeric size from the third tab-separated field of each header
                        // line, so header lines with sizes 10, 30 and 12 give a width of 52; the
                        // loop ends only when the ref calls have consumed headerText down to
                        // empty.
                        lenRptHeader = (int)(lenRptHeader + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref headerText, "\t")));
                        // Moves past the rest of the current header line; RptHeader is overwritten
                        // on each pass and keeps only the last piece returned.
                        RptHeader = StringUtilities.MBString.Str_Nxt_Str(2, ref headerText, GlobalValues.CrtLnf);
                    }

                    // check if the user has enabled the period sorting
                    int period1 = 0;
                    int period2 = 0;
                    int year1 = 0;
                    int year2 = 0;

                    // Parses the stored start selection into period1 and year1; a period1 of 0
                    // below means no start period was chosen.
                    ReportUtilities.GetPeriodAndYearFromCriteria(
                        ReportObjects.PeriodYearSelection1, out period1, out year1);
                    ReportUtilities.GetPeriodAndYearFromCriteria(
                        ReportObjects.PeriodYearSelection2, out period2, out year2);

                    // With RptCk1 equal to 1 both selections are cleared to "0"; any other value
                    // keeps the chosen range, or supplies periods 1 through 12 when no start
                    // period was set.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        ReportObjects.PeriodYearSelection1 = "0";
                        ReportObjects.PeriodYearSelection2 = "0";
                    }
                    else
                    {
                        if (period1 == 0)
                        {
                            // Both ends of the range are replaced together, so a stored end period
                            // is dropped whenever the start period is 0.
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }
                    }

                    // Base query; the WHERE and ORDER BY parts are appended below, and ordering by
                    // subact first is what lets the loops treat adjacent rows with the same subact
                    // as one group.
                    string TmpStrSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";

                    // first save these off
                    var OrigOrdField1 = ReportObjects.DataField1[1];
                    // Saves the first three criteria field pairs so they can be put back after
                    // this report points them at its own columns.
                    var OrigOrdField2 = ReportObjects.DataField2[1];
                    var OrigOrdField3 = ReportObjects.DataField1[2];
                    var OrigOrdField4 = ReportObjects.DataField2[2];
                    var OrigOrdField5 = ReportObjects.DataField1[3];
                    var OrigOrdField6 = ReportObjects.DataField2[3];

                    // Rpt_Whr_Rpt builds its extra condition from these three slots, subact,
                    // accounting period and entry date, and returns it in SortByDateRange.
                    ReportObjects.DataField1[1] = "lgtnln.subact";
                    ReportObjects.DataField2[1] = "lgtnln.subact";
                    ReportObjects.DataField1[2] = "lgrtrn.actprd";
                    ReportObjects.DataField2[2] = "lgrtrn.actprd";
                    ReportObjects.DataField1[3] = "lgrtrn.entdte";
                    ReportObjects.DataField2[3] = "lgrtrn.entdte";

                    // if user want to sort by period or date
                    ReportUtilities.Rpt_Whr_Rpt(conn, "lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref SortByDateRange, true);

                    // if the user has any criteria for sort by date or period, then we need to append it
                    // to the last section of the where clause
                    if (SortByDateRange != string.Empty)
                    {
                        // With an extra condition it is joined with AND between the fixed filter
                        // and the ORDER BY; the fixed filter keeps rows with status below 3 and
                        // ledger account LgrDed[2].
                        TmpStrSql = TmpStrSql + "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() + " And " + SortByDateRange + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
                    }
                    else
                    {
                        // Without an extra condition only the fixed status and ledger account
                        // filter is applied, with the same ordering.
                        TmpStrSql = TmpStrSql + "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
                    }

                    // The column list mirrors the SELECT and is only passed to the access check
                    // below; the query itself uses TmpStrSql.
                    MyInv = "lgtnln.subact,"
                            + "lgrtrn.recnum,"
                            + "lgrtrn.trnnum,"
                            + "lgrtrn.trndte,"
                            + "lgrtrn.dscrpt,"
                            + "lgtnln.lgract,"
                            + "lgtnln.dbtamt,"
                            + "lgtnln.crdamt";

                    // append the name field so we can determine if its blank or not
                    MyInv = MyInv + ",reccln.clnnme";

                    // Get Filter Fields And Calc Fields
                    var AvlFld = StandardReports.Rpt_Fld_Clc();
                    string AvlWhr = StandardReports.Rpt_Whr_Fld();
                    // The calculated and filter fields are appended so the access check also sees
                    // the fields the report criteria refer to.
                    MyInv = MyInv + AvlFld + AvlWhr;

                    // check if the user is allowed to use this report
                    if (StandardReports.Rpt_Chk_Scr(ref MyInv) == -1)
                    {
                        // Access denied: the stoplight is set and the whole print block is skipped
                        // without an exception, while the criteria restore after the if still
                        // runs.
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Build The Record Number Array With The Calculation Applied
                        RowData SortVar = conn.ReadData(TmpStrSql, false, out StrInv, false, false);
                        // One element per row; ConvertToStringArray gives arrays whose indexes
                        // follow the SELECT list from 1: 1 subact, 2 recnum, 3 trnnum, 4 trndte, 5
                        // dscrpt, 6 lgract, 7 dbtamt, 8 crdamt.
                        var _DataFldMyInv = SortVar.GetFieldData();
                        intNumRecords = _DataFldMyInv.Count;
                        upperBoundMyInv = StringUtilities.MBString.Str_Ins_Cnt(StrInv, ",") + 1;
                        // The array is sized one past the column count so indexes from 1 fit, and
                        // it is replaced by each row read in the loop.
                        string[] _MyInv = new string[upperBoundMyInv + 1];

                        // Empty result: the criteria are restored here because the throw skips the
                        // restore at the end, and the catch below logs and rethrows this exception
                        // without wrapping it.
                        if (intNumRecords == 0)
                        {
                            // Set The Printing StopLight When No Records Found
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = OrigOrdField1;
                            ReportObjects.DataField2[1] = OrigOrdField2;
                            ReportObjects.DataField1[2] = OrigOrdField3;
                            ReportObjects.DataField2[2] = OrigOrdField4;
                            ReportObjects.DataField1[3] = OrigOrdField5;
                            ReportObjects.DataField2[3] = OrigOrdField6;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }

                        //==========================================================================================
                        // Read Each Record
                        //==========================================================================================
                        decimal PrvSbaLng = 0;
                        // PrvSbaLng holds the recnum of the last row read ahead, starting at 0 and
                        // carried across groups, and CurSbaLng the recnum of the row just read;
                        // together they decide which transaction fields are blanked.
                        decimal CurSbaLng;
                        int idx = 0;
                        // Set only by the stoplight check; it suppresses the grand totals and
                        // Rpt_End_Rpt.
                        bool aborted = false;

                        // One pass per subact group; idx advances only inside the inner loop, so
                        // each pass starts at the first row of a new group.
                        while (idx < _DataFldMyInv.Count)
                        {
                            // Reading the row again here also undoes any blanking applied when it
                            // was read ahead, so the first detail of a group always shows its
                            // recnum, trnnum and date.
                            _MyInv = StringUtilities.MBString.ConvertToStringArray(_DataFldMyInv[idx]);

                            // Check The Printing StopLight From The Tool Bar Abort Button
                            System.Windows.Forms.Application.DoEvents();
                            // DoEvents lets the toolbar abort set the stoplight; the check runs
                            // once per group, not once per row.
                            if (PrintingStopLight.IsRed)
                            {
                                aborted = true;
                                break;
                            }

                            // Set First Detail And Print Headers
                            ReportUtilities.Rpt_Wid_Orp(conn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref rptHeader, ref lenRptHeader);

                            // A new field array per group; slots 1 to 6 are used, and slot 1 holds
                            // the group caption before the detail values overwrite it.
                            GetFld = new string[11];
                            // Looks up the client name by matching reccln.recnum to this row's
                            // subact value.
                            string clnname = MiddleMan.GetField(conn, "reccln", "clnnme", _MyInv[1], "recnum");

                            // The caption joins the trimmed subact and the name, so "  1042 " and
                            // "Main Garage" give "1042 - Main Garage".
                            GetFld[1] = _MyInv[1].Trim() + " - " + clnname;

                            ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*clnnme", RptLns[1], GetFld, ref rptHeader, ref lenRptHeader, ref GlobalValues.RptHdr, PageObject.eRowType.prPrt);
                            RptHaderText = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rptHeader, ref UpperBoundMyInv);
                            // Registers the rows just printed for drill-down on reccln.recnum;
                            // UpperBoundMyInv is passed by ref to both GetBottomDetailRows and
                            // CodedReportMiracleWorker.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptHaderText, drillDownController, ref UpperBoundMyInv, "reccln.recnum", "lgrtrn*clnnme", string.Empty, string.Empty, false);

                            // The group key is the numeric subact; the inner loop continues while
                            // the row read ahead has the same value.
                            PrvRecLng = StringUtilities.MBString.Str_Num_Val(_MyInv[1]);
                            CurRecLng = PrvRecLng;

                            while (CurRecLng == PrvRecLng)
                            {
                                ReportUtilities.Rpt_Wid_Orp(conn, "2,3,4", RptLns, GlobalValues.RptHdr, ref rptHeader, ref lenRptHeader);

                                GetFld[1] = _MyInv[2];
                                GetFld[2] = _MyInv[3];
                                GetFld[3] = _MyInv[4];
                                GetFld[4] = _MyInv[5];
                                GetFld[5] = _MyInv[7];
                                GetFld[6] = _MyInv[8];
                                ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[2], GetFld, ref rptHeader, ref lenRptHeader, ref GlobalValues.RptHdr);
                                RptHaderText = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, rptHeader, ref UpperBoundMyInv)
                                               .ToString();
                                // Registers each detail row for drill-down on lgrtrn.recnum.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], RptHaderText, drillDownController, ref UpperBoundMyInv, "lgrtrn.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                                // The totals add the numeric debit and credit of every row,
                                // including rows whose transaction fields were blanked, since the
                                // amounts are never cleared.
                                bottomDebitTotal += StringUtilities.MBString.Str_Num_Val(_MyInv[7]);
                                bottomCreditTotal += StringUtilities.MBString.Str_Num_Val(_MyInv[8]);

                                //Reset Array For Next Record
                                _MyInv = new string[_MyInv.GetUpperBound(0) + 1];
                                // Read-ahead: idx now points at the next row, which becomes the
                                // next detail if it has the same subact or else starts the next
                                // outer pass.
                                idx++;
                                if (idx < _DataFldMyInv.Count)
                                {
                                    _MyInv = StringUtilities.MBString.ConvertToStringArray(_DataFldMyInv[idx]);
                                    CurRecLng = StringUtilities.MBString.Str_Num_Val(_MyInv[1]);
                                    CurSbaLng = StringUtilities.MBString.Str_Num_Val(_MyInv[2]);
                                    // Compares the recnum just read with the one held from the
                                    // previous read-ahead, normally the row just printed: held 7
                                    // and read 7 clears recnum, trnnum and date so only
                                    // description and amounts print, while read 9 prints in full.
                                    if (StringUtilities.MBString.Str_Num_Val(_MyInv[2]) == PrvSbaLng)
                                    {
                                        _MyInv[2] = string.Empty;
                                        _MyInv[3] = string.Empty;
                                        _MyInv[4] = string.Empty;
                                    }

                                    // Updated even when nothing was blanked, so the next
                                    // comparison always uses the latest row read.
                                    PrvSbaLng = CurSbaLng;
                                }
                                else
                                {
                                    // -1 ends the inner loop after the last row, and the outer
                                    // loop then ends too because idx equals the row count.
                                    CurRecLng = -1;
                                }
                            }

                            // print bottom array Fill Bottom Array From Array
                            ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[3], _MyInv, ref rptHeader, ref lenRptHeader, ref GlobalValues.RptHdr);

                            // print bottom totals array Fill Bottom Array From Array
                            DataFld[1] = bottomDebitTotal.ToString(DblFrmt);
                            DataFld[2] = bottomCreditTotal.ToString(DblFrmt);

                            // The totals line is printed as a prBot row with the debit and credit
                            // fields.
                            ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[4], DataFld, ref rptHeader, ref lenRptHeader, ref GlobalValues.RptHdr, PageObject.eRowType.prBot);

                            // print bottom array Fill Bottom Array From Array
                            ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[5], _MyInv, ref rptHeader, ref lenRptHeader, ref GlobalValues.RptHdr);

                            // add to bottom grand totals
                            grandDebitTotal += bottomDebitTotal;
                            // Group totals are added to the grand totals before being reset below.
                            grandCreditTotal += bottomCreditTotal;

                            // reset for next period break
                            bottomDebitTotal = 0;
                            // Reset so the next group's totals start from 0.
                            bottomCreditTotal = 0;
                        }

                        // Skipped after an abort, so an aborted report prints no grand totals and
                        // never reaches Rpt_End_Rpt.
                        if (!aborted)
                        {
                            // print bottom totals array Fill Bottom Array From Array
                            DataFld[1] = grandDebitTotal.ToString(DblFrmt);
                            // Grand totals use the same two-decimal format as the group totals.
                            DataFld[2] = grandCreditTotal.ToString(DblFrmt);

                            // print top totals array Fill Bottom Array From Array
                            ReportUtilities.Rpt_Wid_Orp(conn, "7,6", RptLns, GlobalValues.RptHdr, ref rptHeader, ref lenRptHeader);
                            ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[7], _MyInv, ref rptHeader, ref lenRptHeader, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[6], DataFld, ref rptHeader, ref lenRptHeader, ref GlobalValues.RptHdr, PageObject.eRowType.prTop);

                            // Finish Printing The Report
                            ReportUtilities.Rpt_End_Rpt(conn, ref rptHeader);
                        }
                    }

                    ////  Reset the original sort criteria
                    ReportObjects.DataField1[1] = OrigOrdField1;
                    // Restores the saved criteria so later reports see them unchanged; this runs
                    // after normal completion, after an abort and after denied access.
                    ReportObjects.DataField2[1] = OrigOrdField2;
                    ReportObjects.DataField1[2] = OrigOrdField3;
                    ReportObjects.DataField2[2] = OrigOrdField4;
                    ReportObjects.DataField1[3] = OrigOrdField5;
                    ReportObjects.DataField2[3] = OrigOrdField6;
                }
            }
            catch (CustomErrorException cEx)
            {
                // Report errors that are already typed are logged and rethrown, so they reach the
                // caller without being wrapped by the general handler below.
                Log.Exception(cEx);
                throw cEx;
            }
            catch (NoRecordsFoundException nEx)
            {
                Log.Exception(nEx);
                throw nEx;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and replaced by a CustomErrorException whose message
                // is "Error in Rpt11010421. " followed by the original message; the original
                // exception is not attached.
                Log.Exception(ex);
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt11010421. " + ex.Message);
            }
        }

        /// <summary>
        /// Rpt11010721
        /// Mechanic Service Summary Report
        /// </summary>
        /// <param name="RptLns">
        /// RptLns. Report Definition Parts
        /// </param>
        public static void Rpt11010721(string[] RptLns)
        {
            // Forwards with a null drill-down controller.
            Rpt11010721(RptLns, null);
        }

        /// <summary>
        /// Rpt11010721
        /// Mechanic Service Summary Report
        /// </summary>
        /// <param name="RptLns">
        /// RptLns. Report Definition Parts
        /// </param>
        public static void Rpt11010721(
            string[] RptLns,
            Controller drillDownController)
        {
            // Prints service invoices grouped by the numeric value of their first column. Each
            // group gets a header, optional invoice lines and a count, sum, high, low and average
            // line whose cells also carry formulas over the printed invoice cells, and a final
            // footer sums the group cells. SqlMec holds the query assembled from
            // GlobalValues.RptSql.
            string SqlMec = string.Empty;
            // Totals line values: slots 1 to 5 for each group, then slots 1 to 3 for the report
            // footer.
            var tmpArry = new string[11];
            string MyInv = string.Empty;
            string AvlInv = string.Empty;
            string AvlWhr = string.Empty;
            string rptHeader;
            string RptFtr = string.Empty;
            int FtrLng = 0;
            string TmpRptFtr = string.Empty;
            string StrInv = string.Empty;
            int intNumRecords = 0;
            int upperBoundMyInv = 0;
            decimal fldAmount;
            decimal strCmp;
            // RepCount, sum, lowest and others are per-group values reset at the start of each
            // group.
            int RepCount = 0;
            decimal sum;
            decimal lowest;
            decimal others;
            // grepcount and totalsum run over the whole report and feed the footer.
            int grepcount = 0;
            decimal totalsum = 0;
            bool firstTime = false;
            // First and last service and invoice cell ids of the current group, taken from
            // GetLastReportGUIDs and used as formula ranges.
            string strFirstService = string.Empty;
            string strFirstInvoice = string.Empty;
            string strLastService = string.Empty;
            string strLastInvoice = string.Empty;
            // strFirstServices and strLastServices collect "+"-joined cell references for the
            // count and value cells of each group, for the footer formulas.
            string strFirstServices = string.Empty;
            string strFirstInvoices = string.Empty;
            string strLastServices = string.Empty;
            string RptFtrTmp = string.Empty;
            int UpperBoundOracl = 0;
            string cnstJdt = string.Empty;
            string osum = string.Empty;
            string osum1 = string.Empty;
            string ojdefs = string.Empty;
            string osave = string.Empty;

            mDrillDownController = drillDownController;

            try
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // headers line 1 header, 2 Fieldname, 3 size, 4 justification
                    rptHeader = GlobalValues.RptHdr;
                    // Header width is summed into FtrLng the same way as in the ledger report,
                    // from the third tab field of each header line.
                    TmpRptFtr = GlobalValues.RptHdr;
                    while (TmpRptFtr.Length > 0)
                    {
                        FtrLng = (int)(FtrLng + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref TmpRptFtr, "\t")));
                        RptFtr = StringUtilities.MBString.Str_Nxt_Str(2, ref TmpRptFtr, GlobalValues.CrtLnf);
                    }

                    // Set The Sql Criteria For The Report
                    // If the 1 = 1 is missing then the reportr criteria has to be used

                    //*** The Criteria Is ALREADY SET IN THE CORRESPONDING RPT INI FILE ***
                    //*** FROM THE SERVICE SUMMARY REPORT SELECTION SCREEN ***
                    if (StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[3]) == 0)
                    {
                        // The status 5 exclusion is added only when Selection1[3] is 0; IndexOf
                        // returning -1 means no WHERE in the uppercased SQL, so "select ... from
                        // srvinv" gets " Where srvinv.status <> 5" and "... where x = 1" gets "
                        // And srvinv.status <> 5", and any WHERE text anywhere counts as found.
                        if ((GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1) == 0)
                        {
                            SqlMec = GlobalValues.RptSql + " Where srvinv.status <> 5";
                        }
                        else
                        {
                            SqlMec = GlobalValues.RptSql + " And srvinv.status <> 5";
                        }
                    }
                    else
                    {
                        SqlMec = GlobalValues.RptSql;
                    }

                    // The grouping loop below needs rows with an equal first column to be
                    // adjacent, and this ordering is appended last to the SQL.
                    SqlMec = SqlMec + " Order By SrvInv.InvSrc, SrvInv.RecNum";

                    // Get Filter Fields And Calc Fields
                    MyInv = GlobalValues.AllFld;
                    AvlInv = StandardReports.Rpt_Fld_Clc();
                    AvlWhr = StandardReports.Rpt_Whr_Fld();
                    // MyInv combines all fields with the calculated and filter fields and is used
                    // only for the access check.
                    MyInv = MyInv + AvlInv + AvlWhr;

                    if (StandardReports.Rpt_Chk_Scr(ref MyInv) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        // Access denied: the stoplight is set and the method returns without
                        // printing and without an exception.
                        return;
                    }

                    // Build The Record Number Array With The Calculation Applied
                    RowData SortVar = conn.ReadData(SqlMec, false, out StrInv, false, false);
                    var _DataFldMyInv = SortVar.GetFieldData();
                    intNumRecords = _DataFldMyInv.Count;
                    upperBoundMyInv = StringUtilities.MBString.Str_Ins_Cnt(StrInv, ",") + 1;
                    // Sized one past the column count for indexes from 1, and replaced by each row
                    // read.
                    string[] _MyInv = new string[upperBoundMyInv + 1];

                    if (intNumRecords == 0)
                    {
                        // Set The Printing StopLight When No Records Found
                        PrintingStopLight.IsRed = true;
                        // Empty result: the stoplight is set and NoRecordsFoundException goes to
                        // the catch below, which logs and rethrows it unchanged.
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }

                    // Round All Dollar Amounts To The Nearest Dollar.
                    ReportUtilities.SetDollarRounding(true);

                    //==========================================================================================
                    // Read Each Record
                    //==========================================================================================
                    int idx = 0;

                    // One pass per group of adjacent rows with the same numeric first column; idx
                    // advances only inside the inner loop.
                    while (idx < _DataFldMyInv.Count)
                    {
                        _MyInv = StringUtilities.MBString.ConvertToStringArray(_DataFldMyInv[idx]);

                        // Check The Printing StopLight From The Tool Bar Abort Button
                        System.Windows.Forms.Application.DoEvents();
                        // An abort returns straight out, so no footer is printed and Rpt_End_Rpt
                        // is not called; the check runs once per group.
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        //====================================================================================================
                        // Set First Detail And Print Headers
                        //====================================================================================================
                        fldAmount = StringUtilities.MBString.Str_Num_Val(_MyInv[1]);
                        // fldAmount is the group key, and _MyInv[1] is rewritten in the decimal's
                        // default text form so the header shows the numeric value.
                        strCmp = fldAmount;
                        _MyInv[1] = fldAmount.ToString().Trim();
                        // A key of 0 puts "None" in the second column of the group header.
                        if (fldAmount == 0)
                        {
                            _MyInv[2] = "None";
                        }

                        // Prints the group header as a prPrt row with all columns named in StrInv.
                        ReportUtilities.Rpt_Usg_Str(conn, StrInv, RptLns[1], _MyInv, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr, PageObject.eRowType.prPrt);
                        RptFtrTmp = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, rptHeader, ref UpperBoundOracl);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], RptFtrTmp, drillDownController, ref UpperBoundOracl, string.Empty, string.Empty, string.Empty, string.Empty, false);

                        // Resets the group values; firstTime makes the first printed invoice set
                        // both ends of the cell ranges.
                        RepCount = 0;
                        sum = 0;
                        lowest = 0;
                        others = 0;
                        firstTime = true;
                        strFirstService = string.Empty;
                        strFirstInvoice = string.Empty;
                        strLastService = string.Empty;
                        strLastInvoice = string.Empty;

                        // Runs at least once because strCmp was just set to fldAmount, and ends
                        // when the key read ahead differs or is set to -1 after the last row.
                        while (strCmp == fldAmount)
                        {
                            // print the invoice details only when selected
                            if (GlobalValues.RptCk1 != 0)
                            {
                                // Invoice lines print only when RptCk1 is nonzero;
                                // GetLastReportGUIDs(2) then returns two comma-separated cell ids,
                                // the first taken as the service cell and the second as the
                                // invoice cell.
                                ReportUtilities.Rpt_Usg_Str(conn, StrInv, RptLns[2], _MyInv, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr, "srvinv.recnum,srvinv.invttl");
                                ojdefs = ReportUtilities.GetLastReportGUIDs(2);
                                osum = StringUtilities.MBString.Str_Nxt_Stx(ref ojdefs, ",");
                                osum1 = StringUtilities.MBString.Str_Nxt_Stx(ref ojdefs, ",");

                                // The first printed invoice of a group sets both first and last
                                // ids, and later ones move only the last, so each pair spans the
                                // group's printed invoice cells.
                                if (firstTime)
                                {
                                    firstTime = false;
                                    strFirstInvoice = osum1;
                                    strLastInvoice = strFirstInvoice;
                                    strFirstService = osum;
                                    strLastService = strFirstService;
                                }
                                else
                                {
                                    strLastInvoice = osum1;
                                    strLastService = osum;
                                }

                                RptFtrTmp = ReportUtilities.GetBottomDetailRows(
                                    RptLns[2] + GlobalValues.CrtLnf,
                                    rptHeader,
                                    ref UpperBoundOracl);

                                // The same printed rows are registered twice, keyed on
                                // srvinv.recnum and on reccln.recnum.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], RptFtrTmp, drillDownController, ref UpperBoundOracl, "srvinv.recnum", "srvinv.recnum", string.Empty, string.Empty, true);

                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], RptFtrTmp, drillDownController, ref UpperBoundOracl, "reccln.recnum", "reccln.recnum", string.Empty, string.Empty, true);
                            }

                            // Count and amount from column 8 are accumulated for the group and the
                            // report even when invoice lines are not printed.
                            RepCount = RepCount + 1;
                            sum = sum + StringUtilities.MBString.Str_Num_Val(_MyInv[8]);
                            grepcount++;
                            totalsum = totalsum + StringUtilities.MBString.Str_Num_Val(_MyInv[8]);

                            // lowest keeps the largest amount seen and is printed in the high
                            // slot; it starts at 0, so a group whose amounts are all negative
                            // leaves it at 0.
                            if (lowest < StringUtilities.MBString.Str_Num_Val(_MyInv[8]))
                            {
                                lowest = StringUtilities.MBString.Str_Num_Val(_MyInv[8]);
                            }

                            // others keeps the smallest amount, with 0 treated as unset: amounts
                            // 50, 0, 30 give 50, then 0, then 30, so a zero amount survives only
                            // if it is the last in the group.
                            if (others > StringUtilities.MBString.Str_Num_Val(_MyInv[8]) | others == 0)
                            {
                                others = StringUtilities.MBString.Str_Num_Val(_MyInv[8]);
                            }

                            // Read-ahead: clears the array, moves idx on and loads the next row's
                            // key, or -1 when no row is left.
                            _MyInv = new string[_MyInv.GetUpperBound(0) + 1];
                            idx = idx + 1;
                            if (idx == _DataFldMyInv.Count)
                            {
                                // last record
                                strCmp = -1;
                            }
                            else
                            {
                                _MyInv = StringUtilities.MBString.ConvertToStringArray(_DataFldMyInv[idx]);
                                strCmp = StringUtilities.MBString.Str_Num_Val(_MyInv[1]);
                            }
                        }

                        // print service group detail end array
                        ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, GlobalValues.RptHdr, ref rptHeader, ref FtrLng);
                        ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[3], _MyInv, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr);

                        // print bottom totals
                        tmpArry[1] = RepCount.ToString().Trim();
                        // Slots are count, sum, the largest amount, the smallest amount and the
                        // average: invoices of 100, 250 and 50 give "3", 400, 250, 50 and 400/3,
                        // about 133.33, before Str_Fmt_Num formatting.
                        tmpArry[2] = StringUtilities.MBString.Str_Fmt_Num(sum);
                        tmpArry[3] = StringUtilities.MBString.Str_Fmt_Num(lowest);
                        tmpArry[4] = StringUtilities.MBString.Str_Fmt_Num(others);

                        // RepCount is at least 1 here because the inner loop body always runs once
                        // per group.
                        if (RepCount > 0)
                        {
                            tmpArry[5] = StringUtilities.MBString.Str_Fmt_Num((sum / RepCount));
                        }
                        else
                        {
                            tmpArry[5] = string.Empty; // zero revenue
                        }

                        // Field names wrapped in CHR167 act as cell references inside the
                        // formulas, and the average formula IF(numinv>0, value/numinv, 0) gives 0
                        // instead of a division by zero.
                        cnstJdt = GlobalValues.CHR167 + "srvinv*numinv" + GlobalValues.CHR167;
                        osum = GlobalValues.CHR167 + "srvinv*value" + GlobalValues.CHR167;
                        osave = string.Empty;

                        // print the invoice details only when selected
                        if (GlobalValues.RptCk1 != 0)
                        {
                            // Formula entries are separated by CHR177 and each is a field name,
                            // CHR164 and a formula: COUNTA over the service cell range and SUM,
                            // MAX and MIN over the invoice cell range of this group.
                            osave = "srvinv*numinv" + GlobalValues.CHR164 + "COUNTA(" + GlobalValues.CHR167 + strFirstService + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + strLastService + GlobalValues.CHR167 + ")";
                            osave += GlobalValues.CHR177 + "srvinv*value" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + strFirstInvoice + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + strLastInvoice + GlobalValues.CHR167 + ")";
                            osave += GlobalValues.CHR177 + "srvinv*high" + GlobalValues.CHR164 + "MAX(" + GlobalValues.CHR167 + strFirstInvoice + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + strLastInvoice + GlobalValues.CHR167 + ")";
                            osave += GlobalValues.CHR177 + "srvinv*low" + GlobalValues.CHR164 + "MIN(" + GlobalValues.CHR167 + strFirstInvoice + GlobalValues.CHR167 + ":" + GlobalValues.CHR167 + strLastInvoice + GlobalValues.CHR167 + ")";
                            osave += GlobalValues.CHR177 + "srvinv*avgamt" + GlobalValues.CHR164 + "IF(" + cnstJdt + ">0," + osum + "/" + cnstJdt + ",0)";

                            // Prints the group totals line with formulas for all five fields.
                            ReportUtilities.Rpt_Usg_Str(conn, "srvinv*numinv,srvinv*value,srvinv*high,srvinv*low,srvinv*avgamt", RptLns[4], tmpArry, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr, "srvinv*numinv,srvinv*value,srvinv*high,srvinv*low,srvinv*avgamt", osave);

                            // Returns the ids of the five cells just written; the first two, the
                            // count and value cells, are appended with a leading "+", so after two
                            // groups strFirstServices holds "+" and count cell one, then "+" and
                            // count cell two, each id inside CHR167.
                            osum1 = ReportUtilities.GetLastReportGUIDs(5);

                            if (osum1.Length > 0)
                            {
                                strFirstServices = strFirstServices + "+" + GlobalValues.CHR167 + StringUtilities.MBString.Str_Nxt_Stx(ref osum1, ",") + GlobalValues.CHR167;
                                strLastServices = strLastServices + "+" + GlobalValues.CHR167 + StringUtilities.MBString.Str_Nxt_Stx(ref osum1, ",") + GlobalValues.CHR167;
                            }
                        }
                        else
                        {
                            // Without invoice lines there are no cell ranges, so only the average
                            // keeps a formula and the count, value and average fields are listed.
                            osave = "srvinv*avgamt" + GlobalValues.CHR164 + "IF(" + cnstJdt + ">0," + osum + "/" + cnstJdt + ",0)";

                            ReportUtilities.Rpt_Usg_Str(conn, "srvinv*numinv,srvinv*value,srvinv*high,srvinv*low,srvinv*avgamt", RptLns[4], tmpArry, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr, "srvinv*numinv,srvinv*value,srvinv*avgamt", osave);

                            // Three cell ids here; the first two are again the count and value
                            // cells collected for the footer.
                            osum1 = ReportUtilities.GetLastReportGUIDs(3);

                            if (osum1.Length > 0)
                            {
                                strFirstServices = strFirstServices + "+" + GlobalValues.CHR167 + StringUtilities.MBString.Str_Nxt_Stx(ref osum1, ",") + GlobalValues.CHR167;
                                strLastServices = strLastServices + "+" + GlobalValues.CHR167 + StringUtilities.MBString.Str_Nxt_Stx(ref osum1, ",") + GlobalValues.CHR167;
                            }
                        }

                        // print the group end line
                        ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[5], _MyInv, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr);
                    }

                    //==========================================================================================
                    // Print The Bottom Detail Report Footer
                    //==========================================================================================
                    ReportUtilities.Rpt_Wid_Orp(conn, "6,7", RptLns, GlobalValues.RptHdr, ref rptHeader, ref FtrLng);
                    ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[6], _MyInv, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr);

                    // Footer slots are the report count, the total and the average: groups with 3
                    // and 2 invoices totalling 400 and 100 give "5", 500 and 100.
                    tmpArry[1] = grepcount.ToString().Trim();
                    tmpArry[2] = StringUtilities.MBString.Str_Fmt_Num(totalsum);

                    // grepcount is at least 1 here because an empty result already threw.
                    if (grepcount > 0)
                    {
                        tmpArry[3] = StringUtilities.MBString.Str_Fmt_Num((totalsum / grepcount));
                    }
                    else
                    {
                        tmpArry[3] = string.Empty; // zero revenue
                    }

                    // strFirstInvoices is reused here as the count cell reference for the footer
                    // average formula.
                    strFirstInvoices = GlobalValues.CHR167 + "srvinv*numinv" + GlobalValues.CHR167;
                    osum = GlobalValues.CHR167 + "srvinv*value" + GlobalValues.CHR167;

                    // The footer count and value formulas add up every group's cells collected
                    // above, each list starting with "+".
                    osave = "srvinv*numinv" + GlobalValues.CHR164 + strFirstServices;
                    osave += GlobalValues.CHR177 + "srvinv*value" + GlobalValues.CHR164 + strLastServices;
                    osave += GlobalValues.CHR177 + "srvinv*avgamt" + GlobalValues.CHR164 + "IF(" + strFirstInvoices + ">0," + osum + "/" + strFirstInvoices + ",0)";

                    // Prints the footer with formulas for count, value and average, after which
                    // Rpt_End_Rpt closes the report.
                    ReportUtilities.Rpt_Usg_Str(conn, "srvinv*numinv,srvinv*value,srvinv*avgamt", RptLns[7], tmpArry, ref rptHeader, ref FtrLng, ref GlobalValues.RptHdr, "srvinv*numinv,srvinv*value,srvinv*avgamt", osave);

                    // Finish Printing The Report
                    ReportUtilities.Rpt_End_Rpt(conn, ref rptHeader);
                }
            }
            catch (CustomErrorException cEx)
            {
                // Typed report errors are logged and rethrown unchanged.
                Log.Exception(cEx);
                throw cEx;
            }
            catch (NoRecordsFoundException nEx)
            {
                Log.Exception(nEx);
                throw nEx;
            }
            catch (Exception ex)
            {
                // Other failures are logged and replaced by a CustomErrorException whose message
                // is "Error in Rpt11010721. " followed by the original message.
                Log.Exception(ex);
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt11010721. " + ex.Message);
            }
        }

        /// <summary>
        /// Service Invoice Aging Report
        /// </summary>
        /// <param name="RptLns">
        /// RptLns. Report Definition Parts
        /// </param>
        public static void Rpt11010321(string[] RptLns)
        {
            // Forwards with a null drill-down controller.
            Rpt11010321(RptLns, null);
        }

        /// <summary>
        /// Service Invoice Aging Report
        /// </summary>
        /// <param name="RptLns">
        /// RptLns. Report Definition Parts
        /// </param>
        public static void Rpt11010321(
            string[] RptLns,
            Controller drillDownController)
        {
            // Passes false as the third argument; Rpt11010351 passes true and is otherwise the
            // same call.
            InvoiceAging(
                RptLns,
                drillDownController,
                false);
        }

        /// <summary>
        /// Service Invoice Aging Report with 60 Days Overdue Bucket
        /// </summary>
        /// <param name="RptLns">
        /// RptLns. Report Definition Parts
        /// </param>
        public static void Rpt11010351(string[] RptLns)
        {
            // Forwards with a null drill-down controller.
            Rpt11010351(RptLns, null);
        }

        /// <summary>
        /// Service Invoice Aging Report with 60 Days Overdue Bucket
        /// </summary>
        /// <param name="RptLns">
        /// RptLns. Report Definition Parts
        /// </param>
        public static void Rpt11010351(
            string[] RptLns,
            Controller drillDownController)
        {
            // Same call as Rpt11010321 except the third argument is true.
            InvoiceAging(
                RptLns,
                drillDownController,
                true);
        }
    }
}
