/*
 * Produces two listing reports over pchord and acpinv rows, plus helper queries that total job
 * change and cost-to-complete amounts. Both report methods follow one sequence: they extend the
 * field list from GlobalValues.AllFld, have StandardReports check it against the screen layout,
 * seed Hdr and Pen from GlobalValues.RptHdr, and append an Order By to GlobalValues.RptSql chosen
 * by GlobalValues.RptOpt. The fetched rows are walked with one shared index that the row print
 * routines advance by ref. Options 2 and 3 wrap each run of equal job or vendor keys in a group
 * header and a subtotal. Running totals, Hdr, Pen and GlobalValues.RptHdr are threaded by ref
 * through the row and subtotal calls, and the report totals and Rpt_End_Rpt close the output.
 * PrintingStopLight.IsRed acts as the stop signal: it is set on a failed layout check or an empty
 * result, and polled after Application.DoEvents on each outer pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {

        /// <summary>
        /// Audit Totals Listing Report
        /// </summary>
        /// <param name="RptLns">report lines</param>
        /// <param name="drillDownController">drill down controller for the report</param>
        public static void Rpt06060341(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The connection is opened once for the whole run and disposed by the using block on
            // every exit, including the early returns on a failed layout check or a stop request
            // and any rethrown exception.
            using (NorveTor.SQL.Connection Connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {

                string[] FRchr = new string[0];
                string[] FSchr = new string[0];
                // Eleven slots handed to each print routine; this method itself neither reads nor
                // writes them.
                string[] FldInf = new string[11];
                // Group label holder: options 2 and 3 write "key  name" into slot 1 before each
                // group header; slot 0 is not assigned in this method.
                string[] Invkey = new string[2];
                string FldSql = "";
                string FldLst = "";
                string FldPrm = "";
                string FldBkm = "";
                string Hdr = "";
                // Pen starts at zero and is built up from the header text below, then passed by
                // ref so the header, row and subtotal routines share and may update the same
                // value.
                int Pen = 0;
                string Pst = "";
                string FldChr = "";
                // Reccnt is used only for the empty-result check after each query.
                int Reccnt = 0;
                int FlcCnt = 0;
                // Nxtkey receives the value returned by GetBottomDetailRows and is also passed by
                // ref to the row routine.
                string Nxtkey = "";
                // itemAmt goes by ref to the row and subtotal routines; itemAmtReceived goes by
                // ref to the row routine and by value to the report totals.
                decimal itemAmt = 0;
                decimal itemAmtReceived = 0;
                // Current group key and the key of the row after it; a group continues while the
                // two match.
                decimal jobKey = 0;
                decimal nextJobKey = 0;
                decimal vendorKey = 0;
                decimal nextVendorKey = 0;
                // Report-wide accumulators shared by ref with the row routine; TotalItemTaxAmt and
                // completeAmt also go to the subtotal routine, and TotalItemAmt and
                // TotalItemAmtReceived are passed by value to the report totals at the end.
                decimal completeAmt = 0;
                decimal TotalItemAmt = 0;
                decimal TotalItemAmtReceived = 0;
                decimal TotalItemTaxAmt = 0;

                // Index into the bottom detail rows, updated by GetBottomDetailRows and then
                // handed by ref to the drill-down setup and the row routine.
                int BottomRowIndex = 0;

                //Define drillDown controller
                mDrillDownController = drillDownController;

                // mDrillDownController is a static field, so the assignment above replaces
                // whatever a previous report run left there, and it happens before the try, so
                // even a failing run leaves it set to this call's controller. Inside the try, the
                // two known exception types are logged and rethrown, and anything else is logged
                // and wrapped.
                try
                {

                    /* *** Prep the fields to be used in the Report query */
                    FldLst = GlobalValues.AllFld;
                    // acpinv.invttl, acpinv.pchord and acpinv.status are appended before the
                    // layout check, so they are part of the list it receives.
                    FldLst = FldLst + ",acpinv.invttl,acpinv.pchord,acpinv.status";
                    // Option 2 groups by job, so the job name column from actrec is added; option
                    // 3 does the same with the vendor name from actpay.
                    if (GlobalValues.RptOpt == 2)
                    {
                        FldLst = FldLst + ",actrec.jobnme";
                    }
                    /*Case 3*/
                    if (GlobalValues.RptOpt == 3)
                    {
                        FldLst = FldLst + ",actpay.vndnme";
                    }

                    /* *** Get/create any computed field information  */
                    FldBkm = StandardReports.Rpt_Fld_Clc();
                    /* *** Get/create any where fields information */
                    FldPrm = StandardReports.Rpt_Whr_Fld();
                    /* *** Add the computed and where clause fields */
                    FldLst = FldLst + FldBkm + FldPrm;
                    /* *** Check the screen layout for fields to be used */
                    var checkScreenResult = StandardReports.Rpt_Chk_Scr(ref FldLst);
                    // A result of -1 from the layout check ends the report: the stop light is set
                    // red and the method returns without reading data or writing totals.
                    if (checkScreenResult == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    /*  Work on the File Headers */
                    Hdr = GlobalValues.RptHdr;
                    /* *** temp holder */
                    FldLst = GlobalValues.RptHdr;
                    // FldLst is reused as a scratch copy of the header text, and each Str_Nxt_Str
                    // call takes it by ref; nothing else changes it inside the loop, so the loop
                    // relies on those calls shortening it until it is empty. On each pass, the
                    // numeric value of what the tab-delimited call returns is added to Pen, and
                    // the next call takes text up to GlobalValues.CrtLnf into Pst.
                    while (FldLst.Length > 0)
                    {
                        Pen = (int)(Pen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FldLst, "\t")));
                        Pst = MBString.Str_Nxt_Str(2, ref FldLst, GlobalValues.CrtLnf);
                    }

                    /* *** Work with the variable SQL from GlobalValues */
                    FldSql = GlobalValues.RptSql;

                    // GlobalValues.RptOpt picks the sort and grouping: 1 lists rows in
                    // pchord.recnum order with no groups, 2 sorts by pchord.jobnum and groups by
                    // job, and 3 sorts by pchord.vndnum and groups by vendor. The grouping loops
                    // depend on this sort, because a group ends at the first row whose key differs
                    // from the current one.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            {
                                /* *** This is to get the right sort on the Pch/Ord Column */
                                FldSql = FldSql + " Order By pchord.recnum";

                                // FldChr receives the comma-separated column list of the result;
                                // its comma count gives the field count used to size the row
                                // arrays.
                                RowData rowData = MiddleMan_Extensions.ReadData(Connection, FldSql, false, out FldChr, false, false);
                                List<string> rows = rowData.GetFieldData();

                                /* *** Count the number of records returned. */
                                Reccnt = rows.Count;
                                // Example: a column list with 9 commas gives FlcCnt 10 and arrays
                                // of 11 elements, leaving index 0 spare. This matches the 1-based
                                // field indexes used in this file, such as fschr[1] and fschr[2]
                                // in Red_Jcg.
                                FlcCnt = MBString.Str_Ins_Cnt(FldChr, ",") + 1;
                                FRchr = new string[FlcCnt + 1];
                                FSchr = new string[FlcCnt + 1];

                                // An empty result sets the stop light red and throws
                                // NoRecordsFoundException. The matching catch below logs and
                                // rethrows it unchanged, so callers see that type rather than
                                // CustomErrorException.
                                if (Reccnt == 0)
                                {
                                    PrintingStopLight.IsRed = true;
                                    throw new NoRecordsFoundException();
                                }
                                /* *** Report Work */
                                /* *** Do the lines of data */
                                int i = 0;
                                // i is never incremented in this loop; POAuditTotals_PrtPchOrd
                                // receives it by ref, and the loop ends only once that routine
                                // moves it to rows.Count.
                                while (i < rows.Count)
                                {
                                    // The row is split into fields before the stop check; the row
                                    // routine receives FSchr by ref and may replace it.
                                    FSchr = MBString.ConvertToStringArray(rows[i]);
                                    // DoEvents lets the UI process pending messages, so anything
                                    // that sets PrintingStopLight.IsRed during that handling is
                                    // seen by the check below. Stopping there returns without
                                    // report totals or Rpt_End_Rpt.
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }

                                    POAuditTotals_PrtPchOrd(Connection,
                                                             ref FSchr,
                                                             FldInf,
                                                             ref Nxtkey,
                                                             ref BottomRowIndex,
                                                             rows, ref i,
                                                             ref TotalItemAmt,
                                                             ref TotalItemAmtReceived,
                                                             ref TotalItemTaxAmt,
                                                             ref completeAmt,
                                                             RptLns, 
                                                             ref GlobalValues.RptHdr, 
                                                             ref Hdr,
                                                             ref Pen,
                                                             ref itemAmt, ref itemAmtReceived);
                                }
                                break;
                            }
                        /*Case 2*/
                        case 2:
                            {

                                /* *** This is to get the right sort on the Pch/Ord Column */
                                FldSql = FldSql + " Order By pchord.jobnum, pchord.recnum";
                                RowData rowData = MiddleMan_Extensions.ReadData(Connection, FldSql, false, out FldChr, false, false);
                                List<string> rows = rowData.GetFieldData();

                                /* *** Count the number of records returned. */
                                Reccnt = rows.Count;
                                FlcCnt = MBString.Str_Ins_Cnt(FldChr, ",") + 1;
                                FRchr = new string[FlcCnt + 1];
                                FSchr = new string[FlcCnt + 1];

                                if (Reccnt == 0)
                                {
                                    PrintingStopLight.IsRed = true;
                                    throw new NoRecordsFoundException();
                                }
                                /* *** Report Work */
                                /* *** Do the lines of data */
                                int i = 0;
                                while (i < rows.Count)
                                {
                                    FSchr = MBString.ConvertToStringArray(rows[i]);
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }

                                    /* ***  Check for Job change and write the header */
                                    jobKey = MBString.Str_Num_Val(FSchr[6]);
                                    // FSchr[6] holds the job key and FSchr[7] the vendor key of
                                    // each row; nextJobKey starts equal to jobKey so the inner
                                    // loop prints at least the current row.
                                    nextJobKey = jobKey;
                                    // The group label is the job key, two spaces and the job name
                                    // read from actrec by recnum; for example, key 105 with name
                                    // Depot gives "105  Depot".
                                    Invkey[1] = jobKey.ToString().Trim() + "  " + MiddleMan.GetField(Connection, "actrec", "jobnme", jobKey.ToString(), "recnum");
                                    // The group header is written in three steps: first
                                    // Rpt_Wid_Orp, then Rpt_Usg_Str with the Invkey label as a
                                    // Header row, then GetBottomDetailRows on RptLns[1]. The last
                                    // step yields the Nxtkey and bottom row index that the
                                    // drill-down setup uses next.
                                    ReportUtilities.Rpt_Wid_Orp(Connection, "1,2", RptLns, GlobalValues.RptHdr, ref Hdr, ref Pen);
                                    ReportUtilities.Rpt_Usg_Str(Connection, "pchord*srtnme", RptLns[1], Invkey, ref Hdr, ref Pen, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                                    Nxtkey = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BottomRowIndex);

                                    // The drill-down for a job header is keyed on actrec.recnum;
                                    // option 3 uses actpay.recnum instead.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Nxtkey, mDrillDownController, ref BottomRowIndex, "actrec.recnum", "pchord*srtnme", "", "", false);

                                    /* *** Process the Rows. */
                                    while (nextJobKey == jobKey)
                                    {
                                        // The row routine prints the current row and advances i;
                                        // the code after it reads rows[i] to see whether the next
                                        // row still belongs to this job.
                                        POAuditTotals_PrtPchOrd(Connection, ref FSchr, FldInf, ref Nxtkey, ref BottomRowIndex, rows, ref i, ref TotalItemAmt, ref TotalItemAmtReceived, ref TotalItemTaxAmt, ref completeAmt, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, ref itemAmt, ref itemAmtReceived);

                                        /* get next key */
                                        if (i < rows.Count)
                                        {
                                            // When rows remain, FSchr is refreshed to the next row
                                            // and its job key read; after the last row, nextJobKey
                                            // becomes -1, ending the inner loop so the group
                                            // subtotal is written. Example: job keys 10, 10, 12
                                            // with one row consumed per call print two rows under
                                            // job 10 and a subtotal, and then the outer loop
                                            // starts a new header for 12 from the already loaded
                                            // FSchr.
                                            FSchr = MBString.ConvertToStringArray(rows[i]);
                                            nextJobKey = MBString.Str_Num_Val(FSchr[6]);
                                        }
                                        else
                                            nextJobKey = -1;
                                    }
                                    /* ***  Subtotal Pch/Ord */
                                    POAuditTotals_PrtSubTTl(Connection, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, ref TotalItemTaxAmt, ref completeAmt, FldInf, ref itemAmt);
                                }
                                break;
                            }
                        /*Case 3*/
                        case 3:
                            {

                                /* *** This is to get the right sort on the Pch/Ord Column */
                                FldSql = FldSql + " Order By pchord.vndnum, pchord.recnum";
                                RowData rowData = MiddleMan_Extensions.ReadData(Connection, FldSql, false, out FldChr, false, false);
                                List<string> rows = rowData.GetFieldData();

                                /* *** Count the number of records returned. */
                                Reccnt = rows.Count;
                                FlcCnt = MBString.Str_Ins_Cnt(FldChr, ",") + 1;
                                FRchr = new string[FlcCnt + 1];
                                FSchr = new string[FlcCnt + 1];

                                if (Reccnt == 0)
                                {
                                    PrintingStopLight.IsRed = true;
                                    throw new NoRecordsFoundException();
                                }
                                /* *** Report Work */
                                /* *** Do the lines of data */
                                int i = 0;
                                while (i < rows.Count)
                                {
                                    FSchr = MBString.ConvertToStringArray(rows[i]);
                                    Application.DoEvents();
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }

                                    /* ***  Check for Vendor change and write the header */
                                    vendorKey = MBString.Str_Num_Val(FSchr[7]);
                                    // Vendor grouping mirrors the job grouping, but reads the key
                                    // from FSchr[7] and the name from actpay.vndnme.
                                    nextVendorKey = vendorKey;
                                    Invkey[1] = vendorKey.ToString().Trim() + "  " + MiddleMan.GetField(Connection, "actpay", "vndnme", vendorKey.ToString(), "recnum");
                                    ReportUtilities.Rpt_Wid_Orp(Connection, "1,2", RptLns, GlobalValues.RptHdr, ref Hdr, ref Pen);
                                    ReportUtilities.Rpt_Usg_Str(Connection, "pchord*srtnme", RptLns[1], Invkey, ref Hdr, ref Pen, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                                    Nxtkey = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BottomRowIndex);
                                    // Vendor headers drill down on actpay.recnum.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Nxtkey, mDrillDownController, ref BottomRowIndex, "actpay.recnum", "pchord*srtnme", "", "", false);

                                    /* *** Process the Rows. */
                                    while (nextVendorKey == vendorKey)
                                    {
                                        POAuditTotals_PrtPchOrd(Connection, ref FSchr, FldInf, ref Nxtkey, ref BottomRowIndex, rows, ref i, ref TotalItemAmt, ref TotalItemAmtReceived, ref TotalItemTaxAmt, ref completeAmt, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, ref itemAmt, ref itemAmtReceived);

                                        /* get next key */
                                        if (i < rows.Count)
                                        {
                                            // Same look-ahead as option 2, comparing vendor keys,
                                            // so a group ends at the first row for another vendor,
                                            // or with -1 after the last row.
                                            FSchr = MBString.ConvertToStringArray(rows[i]);
                                            nextVendorKey = MBString.Str_Num_Val(FSchr[7]);
                                        }
                                        else
                                            nextVendorKey = -1;
                                    }
                                    /* ***  Subtotal Pch/Ord */
                                    POAuditTotals_PrtSubTTl(Connection, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, ref TotalItemTaxAmt, ref completeAmt, FldInf, ref itemAmt);
                                }
                                break;
                            }
                        // RptOpt values other than 1 to 3 read no rows, so the report totals and
                        // report end below are still written, with every accumulator at zero.
                        default:
                            break;
                    }

                    /* *** Report Totals */
                    POAuditTotals_PrtRptTtl(Connection, FldInf, TotalItemAmt, TotalItemAmtReceived, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, itemAmtReceived);

                    /* *** Write the bottom of the report. */
                    ReportUtilities.Rpt_End_Rpt(Connection, ref Hdr);

                    return;
                }
                catch (CustomErrorException cee)
                {
                    Sage.Diagnostics.Log.Exception(cee);
                    throw cee;
                }
                catch (NoRecordsFoundException nrfe)
                {
                    Sage.Diagnostics.Log.Exception(nrfe);
                    throw nrfe;
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    // Any other exception is logged and replaced by a CustomErrorException whose
                    // message is the report name followed by the original message; only that text
                    // is passed to the new exception.
                    throw new CustomErrorException("Error in Rpt06060341. " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Runs Rpt06060351 with no drill-down controller, so the static mDrillDownController is
        /// set to null for the run.
        /// </summary>
        public static void Rpt06060351(string[] RptLns)
        {

            Rpt06060351(RptLns, null);

        }


        /// <summary>
        /// Invoice listing variant with the same flow as Rpt06060341. It selects more acpinv
        /// columns, uses three Invkey slots, and threads header and subtotal strings between the
        /// row, subtotal and total routines.
        /// </summary>
        public static void Rpt06060351(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (NorveTor.SQL.Connection Connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {

                string[] FRchr = new string[0];
                string[] FSchr = new string[0];
                string[] FldInf = new string[11];
                // Slot 1 carries the group label and slot 2 the secondary label for each row in
                // options 2 and 3; in option 1 neither is assigned before Invkey is passed to the
                // row routine.
                string[] Invkey = new string[3];
                string FldSql = "";
                string FldLst = "";
                string FldPrm = "";
                string FldBkm = "";
                string Hdr = "";
                int Pen = 0;
                string Pst = "";
                string FldChr = "";
                int Reccnt = 0;
                int FlcCnt = 0;
                string Nxtkey = "";
                decimal jobKey = 0;
                decimal nextJobKey = 0;
                decimal vendorKey = 0;
                decimal nextVendorKey = 0;
                decimal completeAmt = 0;
                decimal TotalItemAmt = 0;
                decimal TotalItemAmtReceived = 0;
                decimal TotalItemTaxAmt = 0;
                // Passed by ref through the row and subtotal routines and finally by value to the
                // report totals, so values set while printing one row or group are still held when
                // the next routine runs.
                string headerAmtDue = string.Empty;
                string headerInvkey = string.Empty;
                string subtotalAmtDue = string.Empty;
                string subtotalInvkey = string.Empty;
                int BottomRowIndex = 0;

                //Define drillDown controller
                mDrillDownController = drillDownController;

                try
                {

                    /* *** Prep the fields to be used in the Report query */
                    FldLst = GlobalValues.AllFld;
                    // Adds acpinv.recnum, invnum, invdte, dscrpt, invttl, pchord and status before
                    // the layout check, more columns than Rpt06060341 requests.
                    FldLst = FldLst + ",acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.pchord,acpinv.status";

                    if (GlobalValues.RptOpt == 2)
                    {
                        FldLst = FldLst + ",actrec.jobnme";
                    }
                    /*Case 3*/
                    if (GlobalValues.RptOpt == 3)
                    {
                        FldLst = FldLst + ",actpay.vndnme";
                    }

                    /* *** Get/create any computed field information  */
                    FldBkm = StandardReports.Rpt_Fld_Clc();
                    /* *** Get/create any where fields information */
                    FldPrm = StandardReports.Rpt_Whr_Fld();
                    /* *** Add the computed and where clause fields */
                    FldLst = FldLst + FldBkm + FldPrm;
                    /* *** Check the screen layout for fields to be used */
                    var checkScreenResult = StandardReports.Rpt_Chk_Scr(ref FldLst);
                    // As in Rpt06060341, -1 from the layout check stops the run before any query
                    // is made.
                    if (checkScreenResult == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    /*  Work on the File Headers */
                    Hdr = GlobalValues.RptHdr;
                    /* *** temp holder */
                    FldLst = GlobalValues.RptHdr;
                    while (FldLst.Length > 0)
                    {
                        Pen = (int)(Pen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref FldLst, "\t")));
                        Pst = MBString.Str_Nxt_Str(2, ref FldLst, GlobalValues.CrtLnf);
                    }

                    /* *** Work with the variable SQL from GlobalValues */
                    FldSql = GlobalValues.RptSql;

                    // Same three options and sort orders as Rpt06060341; the grouping loops again
                    // depend on the Order By added in each case.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            {
                                /* *** This is to get the right sort on the Pch/Ord Column */
                                FldSql = FldSql + " Order By pchord.recnum";

                                RowData rowData = MiddleMan_Extensions.ReadData(Connection, FldSql, false, out FldChr, false, false);
                                List<string> rows = rowData.GetFieldData();

                                /* *** Count the number of records returned. */
                                Reccnt = rows.Count;
                                FlcCnt = MBString.Str_Ins_Cnt(FldChr, ",") + 1;
                                FRchr = new string[FlcCnt + 1];
                                FSchr = new string[FlcCnt + 1];

                                if (Reccnt == 0)
                                {
                                    PrintingStopLight.IsRed = true;
                                    throw new NoRecordsFoundException();
                                }
                                /* *** Report Work */
                                /* *** Do the lines of data */
                                int i = 0;
                                // As above, i advances only inside POAuditInvoiceList_PrtPchOrd,
                                // which receives it by ref.
                                while (i < rows.Count)
                                {
                                    FSchr = MBString.ConvertToStringArray(rows[i]);
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }

                                    POAuditInvoiceList_PrtPchOrd(Connection, ref FSchr, FldInf, ref Nxtkey, ref BottomRowIndex, rows, ref i, ref TotalItemAmt, ref TotalItemAmtReceived, ref TotalItemTaxAmt, ref completeAmt, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, ref headerAmtDue, ref headerInvkey);
                                }
                                break;
                            }
                        /*Case 2*/
                        case 2:
                            {

                                /* *** This is to get the right sort on the Pch/Ord Column */
                                FldSql = FldSql + " Order By pchord.jobnum, pchord.recnum";
                                RowData rowData = MiddleMan_Extensions.ReadData(Connection, FldSql, false, out FldChr, false, false);
                                List<string> rows = rowData.GetFieldData();

                                /* *** Count the number of records returned. */
                                Reccnt = rows.Count;
                                FlcCnt = MBString.Str_Ins_Cnt(FldChr, ",") + 1;
                                FRchr = new string[FlcCnt + 1];
                                FSchr = new string[FlcCnt + 1];

                                if (Reccnt == 0)
                                {
                                    PrintingStopLight.IsRed = true;
                                    throw new NoRecordsFoundException();
                                }
                                /* *** Report Work */
                                /* *** Do the lines of data */
                                int i = 0;
                                while (i < rows.Count)
                                {
                                    FSchr = MBString.ConvertToStringArray(rows[i]);
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }

                                    /* ***  Check for Job change and write the header */
                                    jobKey = MBString.Str_Num_Val(FSchr[6]);
                                    // One outer pass per job: the job key from FSchr[6] names the
                                    // group, and Invkey[1] is set before Rpt_Usg_Str writes the
                                    // header with it.
                                    nextJobKey = jobKey;
                                    Invkey[1] = jobKey.ToString().Trim() + "  " + MiddleMan.GetField(Connection, "actrec", "jobnme", jobKey.ToString(), "recnum");
                                    ReportUtilities.Rpt_Wid_Orp(Connection, "1,2", RptLns, GlobalValues.RptHdr, ref Hdr, ref Pen);
                                    ReportUtilities.Rpt_Usg_Str(Connection, "pchord*srtnme", RptLns[1], Invkey, ref Hdr, ref Pen, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                                    Nxtkey = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BottomRowIndex);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Nxtkey, mDrillDownController, ref BottomRowIndex, "actrec.recnum", "pchord*srtnme", "", "", false);

                                    /* *** Process the Rows. */
                                    while (nextJobKey == jobKey)
                                    {
                                        // Inside a job group, each row's vendor key from FSchr[7]
                                        // becomes a secondary label in Invkey[2] for the row
                                        // routine.
                                        vendorKey = MBString.Str_Num_Val(FSchr[7]);
                                        // Only a positive key triggers the actpay lookup;
                                        // otherwise slot 2 is cleared, so the previous row's
                                        // vendor label is not reused.
                                        if (vendorKey > 0)
                                        {
                                            Invkey[2] = vendorKey.ToString().Trim() + "  " + MiddleMan.GetField(Connection, "actpay", "vndnme", vendorKey.ToString(), "recnum");
                                        }
                                        else
                                        {
                                            Invkey[2] = string.Empty;
                                        }
                                        // The row routine receives headerAmtDue and headerInvkey
                                        // by ref; the same variables go to the subtotal call that
                                        // closes the group.
                                        POAuditInvoiceList_PrtPchOrd(Connection, ref FSchr, FldInf, ref Nxtkey, ref BottomRowIndex, rows, ref i, ref TotalItemAmt, ref TotalItemAmtReceived, ref TotalItemTaxAmt, ref completeAmt, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, ref headerAmtDue, ref headerInvkey);

                                        /* get next key */
                                        if (i < rows.Count)
                                        {
                                            // Same look-ahead as in Rpt06060341: the next row's
                                            // job key decides whether the group continues, and -1
                                            // ends it after the last row.
                                            FSchr = MBString.ConvertToStringArray(rows[i]);
                                            nextJobKey = MBString.Str_Num_Val(FSchr[6]);
                                        }
                                        else
                                            nextJobKey = -1;
                                    }
                                    /* ***  Subtotal Pch/Ord */
                                    POAuditInvoiceList_PrtSubTTl(Connection, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, ref TotalItemTaxAmt, ref completeAmt, FldInf, ref headerAmtDue, ref headerInvkey, ref subtotalAmtDue, ref subtotalInvkey);
                                }
                                break;
                            }
                        /*Case 3*/
                        case 3:
                            {

                                /* *** This is to get the right sort on the Pch/Ord Column */
                                FldSql = FldSql + " Order By pchord.vndnum, pchord.recnum";
                                RowData rowData = MiddleMan_Extensions.ReadData(Connection, FldSql, false, out FldChr, false, false);
                                List<string> rows = rowData.GetFieldData();

                                /* *** Count the number of records returned. */
                                Reccnt = rows.Count;
                                FlcCnt = MBString.Str_Ins_Cnt(FldChr, ",") + 1;
                                FRchr = new string[FlcCnt + 1];
                                FSchr = new string[FlcCnt + 1];

                                if (Reccnt == 0)
                                {
                                    PrintingStopLight.IsRed = true;
                                    throw new NoRecordsFoundException();
                                }

                                /* *** Report Work */
                                /* *** Do the lines of data */
                                int i = 0;
                                while (i < rows.Count)
                                {
                                    FSchr = MBString.ConvertToStringArray(rows[i]);
                                    Application.DoEvents();
                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }

                                    /* ***  Check for Vendor change and write the header */
                                    vendorKey = MBString.Str_Num_Val(FSchr[7]);
                                    nextVendorKey = vendorKey;
                                    Invkey[1] = vendorKey.ToString().Trim() + "  " + MiddleMan.GetField(Connection, "actpay", "vndnme", vendorKey.ToString(), "recnum");
                                    ReportUtilities.Rpt_Wid_Orp(Connection, "1,2", RptLns, GlobalValues.RptHdr, ref Hdr, ref Pen);
                                    ReportUtilities.Rpt_Usg_Str(Connection, "pchord*srtnme", RptLns[1], Invkey, ref Hdr, ref Pen, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                                    Nxtkey = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BottomRowIndex);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Nxtkey, mDrillDownController, ref BottomRowIndex, "actpay.recnum", "pchord*srtnme", "", "", false);

                                    /* *** Process the Rows. */
                                    while (nextVendorKey == vendorKey)
                                    {
                                        // Option 3 swaps the roles: the outer group is the vendor,
                                        // and each row's job key from FSchr[6] fills Invkey[2], or
                                        // an empty string when the key is not positive.
                                        jobKey = MBString.Str_Num_Val(FSchr[6]);
                                        if (jobKey > 0)
                                        {
                                            Invkey[2] = jobKey.ToString().Trim() + "  " + MiddleMan.GetField(Connection, "actrec", "jobnme", jobKey.ToString(), "recnum");
                                        }
                                        else
                                        {
                                            Invkey[2] = "";
                                        }
                                        POAuditInvoiceList_PrtPchOrd(Connection, ref FSchr, FldInf, ref Nxtkey, ref BottomRowIndex, rows, ref i, ref TotalItemAmt, ref TotalItemAmtReceived, ref TotalItemTaxAmt, ref completeAmt, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, ref headerAmtDue, ref headerInvkey);

                                        /* get next key */
                                        if (i < rows.Count)
                                        {
                                            FSchr = MBString.ConvertToStringArray(rows[i]);
                                            nextVendorKey = MBString.Str_Num_Val(FSchr[7]);
                                        }
                                        else
                                            nextVendorKey = -1;
                                    }
                                    /* ***  Subtotal Pch/Ord */
                                    POAuditInvoiceList_PrtSubTTl(Connection, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, ref TotalItemTaxAmt, ref completeAmt, FldInf, ref headerAmtDue, ref headerInvkey, ref subtotalAmtDue, ref subtotalInvkey);
                                }
                                break;
                            }
                        default:
                            break;
                    }

                    /* *** Report Totals */
                    POAuditInvoiceList_PrtRptTtl(Connection, FldInf, TotalItemAmt, TotalItemAmtReceived, RptLns, ref GlobalValues.RptHdr, ref Hdr, ref Pen, Invkey, headerAmtDue, headerInvkey, subtotalAmtDue, subtotalInvkey);

                    /* *** Write the bottom of the report. */
                    ReportUtilities.Rpt_End_Rpt(Connection, ref Hdr);

                    return;
                }
                catch (CustomErrorException cee)
                {
                    Sage.Diagnostics.Log.Exception(cee);
                    throw cee;
                }
                catch (NoRecordsFoundException nrfe)
                {
                    Sage.Diagnostics.Log.Exception(nrfe);
                    throw nrfe;
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    // Other exceptions are logged and wrapped, with the report name prefixed to
                    // the original message.
                    throw new CustomErrorException("Error in Rpt06060351. " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Sums the approved prime change amounts of a job and the budget amounts of their change lines.
        /// </summary>
        /// <param name="connection">connection to use</param>
        /// <param name="Job">job number</param>
        /// <param name="BdgChg">receives the budget change total</param>
        /// <param name="BidChg">receives the approved change total</param>
        /// <param name="Fpd">period number</param>
        /// <param name="periodYearSelection">optional period/year selection</param>
        private static void Red_Jcg(NorveTor.SQL.Connection connection, decimal Job, ref decimal BdgChg, ref decimal BidChg, int Fpd, string periodYearSelection)
        {
            string[] FRchr = new string[2];
            try
            {
                string fchr = string.Empty;
                string SrcStr = string.Empty;
                string prmNum = string.Empty;
                string fldsel = string.Empty;
                string fldsq1 = string.Empty;
                // Initalize params
                BidChg = 0;
                // Both totals are reset first. Because they are ref parameters, each addition
                // below lands on the caller's variables directly, so an exception partway through
                // leaves them holding partial sums.
                BdgChg = 0;
                // Columns come back in select order: index 1 is prmchg.recnum and index 2 is
                // prmchg.appamt.
                fchr = "prmchg.recnum,prmchg.appamt";
                /* * Check for year usage*/
                if (!string.IsNullOrEmpty(periodYearSelection))
                {
                    // With a period/year selection, the criterion built by GetPeriodYearCriteria
                    // on prmchg.actper with the " <= " operator is added to the filter; without
                    // one, all periods count.
                    string PeriodYearCrit = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearCriteria("prmchg.actper", " <= ", periodYearSelection);
                    // Both query forms filter on the job number and on prmchg.status = 1.
                    SrcStr = "Select " + fchr + " From prmchg Where jobnum = " + Job.ToString() + " And " + PeriodYearCrit + " And prmchg.status = 1";
                }
                else
                {
                    SrcStr = "Select " + fchr + " From prmchg Where jobnum = " + Job.ToString() + " And prmchg.status = 1";
                }
                string[] fschr = new string[3];
                /* * Load the external scan routine and execute it.*/
                var rdr = MiddleMan_Extensions.ReadData(connection, SrcStr);
                var results = rdr.GetFieldData();
                string prevprm = prmNum;
                foreach (var line in results)
                {
                    fschr = MBString.ConvertToStringArray(line);
                    // Example: two changes with appamt 1000 and 250 give BidChg 1250; if their
                    // sbcgln rows hold bdgprc 800 and 200, BdgChg ends at 1000.
                    BidChg = BidChg + MBString.Str_Num_Val(fschr[2]);
                    fldsel = "sbcgln.bdgprc";
                    // The sbcgln row is looked up with the prmchg recnum as its recnum; the key is
                    // parsed to a number and printed back, so the text inserted into the SQL is a
                    // numeric literal.
                    fldsq1 = "Select " + fldsel + " From sbcgln Where recnum = " + MBString.Str_Num_Val(fschr[1]).ToString();
                    FRchr = new string[2];
                    var rdr2 = MiddleMan_Extensions.ReadData(connection, fldsq1);
                    var results2 = rdr2.GetFieldData();
                    // Every sbcgln row returned is added. When nothing matches, BdgChg gains
                    // nothing for that change, while its appamt has already been counted in
                    // BidChg.
                    foreach (var line2 in results2)
                    {
                        FRchr = MBString.ConvertToStringArray(line2);
                        BdgChg = BdgChg + MBString.Str_Num_Val(FRchr[1]);
                    }
                }
            }
            catch (CustomErrorException cee)
            {
                Sage.Diagnostics.Log.Exception(cee);
                throw cee;
            }
            catch (NoRecordsFoundException nrfe)
            {
                Sage.Diagnostics.Log.Exception(nrfe);
                throw nrfe;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in Red_Jcg. " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the cost to complete and job cost amounts of a job.
        /// </summary>
        /// <param name="connection">connection to use</param>
        /// <param name="Job">job number</param>
        /// <param name="jobCost">receives the job cost amount</param>
        /// <param name="costToComplete">receives the cost to complete amount</param>
        private static void GetCostToComplete(NorveTor.SQL.Connection connection, decimal Job, out decimal jobCost, out decimal costToComplete)
        {
            // Both outputs are zeroed before the try, so a job with no cscpln row returns 0 for
            // each.
            costToComplete = 0;
            jobCost = 0;

            try
            {
                string fldbch = string.Empty;
                string fldsrc = string.Empty;

                fldbch = "cstcmp,cstdte";

                // cscpln is looked up with the job number as its recnum.
                fldsrc = "Select " + fldbch + " From cscpln Where recnum = " + Job.ToString();

                var rdr = MiddleMan_Extensions.ReadData(connection, fldsrc);
                var results = rdr.GetFieldData();

                string[] FRchr = new string[3];
                foreach (var line in results)
                {
                    var fields = MBString.ConvertToStringArray(line);

                    // The first selected column, cstcmp, feeds costToComplete and the second,
                    // cstdte, feeds jobCost; every returned row is added.
                    costToComplete = costToComplete + ZalriRix.StringUtilities.MBString.Str_Num_Val(fields[1]);
                    jobCost = jobCost + ZalriRix.StringUtilities.MBString.Str_Num_Val(fields[2]);
                }
            }
            catch (CustomErrorException cee)
            {
                Sage.Diagnostics.Log.Exception(cee);
                throw cee;
            }
            catch (Exception ex)
            {
                // Exceptions other than CustomErrorException are logged and wrapped, with the
                // method name in the message.
                Sage.Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in GetCostToComplete. " + ex.Message);
            }
        }



        /// <summary>
        /// This function returns the sum of the over/under field in the CSCPLN table for the specified job
        /// </summary>
        /// <param name="connection">connection to use</param>
        /// <param name="Job">job number</param>
        /// <returns>sum of the over/under field in the CSCPLN table for the specified job</returns>

        public static decimal GetCostToCompleteOverUnder(NorveTor.SQL.Connection connection, decimal Job)
        {
            // Starts at 0, which is the result when cscpln has no row for the job.
            decimal overUnder = 0;
            string fldsrc = "Select ovrund From cscpln Where recnum = " + Job.ToString();

            // This method has no try/catch, so any exception from the read reaches the caller
            // without being logged or wrapped here.
            var rdr = MiddleMan_Extensions.ReadData(connection, fldsrc);
            var results = rdr.GetFieldData();

            string[] FRchr = new string[3];
            foreach (var line in results)
            {
                var fields = MBString.ConvertToStringArray(line);

                // Index 1 is ovrund, the only selected column; all returned rows are added.
                overUnder += MBString.Str_Num_Val(fields[1]);
            }
            return overUnder;
        }

        /// <summary>
        /// Runs Rpt06010441 with a null drill-down controller.
        /// </summary>
        public static void Rpt06010441(string[] RptLns)
        {
            Rpt06010441(RptLns, null);
        }
    }
}
