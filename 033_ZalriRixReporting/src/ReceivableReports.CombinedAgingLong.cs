/*
 * Builds one receivables aging report that lists regular AR invoices and service invoices
 * together, tagging each line AR or SR and spreading its balance into aging buckets with totals.
 * ARSRCombinedInvoiceAgingLongReport reads the AR invoices first and then the service invoices.
 * Each row with a nonzero outstanding amount goes to Invoice_Aging_Combined_Prt_Rcd, which
 * receives a single list of CombinedAging entries. That list is then sorted and printed according
 * to GlobalValues.RptOpt, with client and job header lines, running totals in a shared decimal
 * array, and subtotal and grand-total lines. The report text and header count are threaded by ref
 * through every printing call in order, and state is read from and written back to GlobalValues
 * and ReportObjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.BusinessObjects;

namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {
        /// <summary>
        /// Prints the combined report from the line templates in RptLns. Index 1 is used for client
        /// headers, 2 for job headers, 3 for invoice detail lines, and 6 for the line after each
        /// header and before the grand totals. When ageByInvoiceDate is true, another column's
        /// value is copied into index 3 of every row before aging. The method returns early without
        /// calling Rpt_End_Rpt if the field check fails, the stop light turns red, or a record
        /// cannot be printed. It throws NoRecordsFoundException when neither query returns rows.
        /// </summary>
        public static void ARSRCombinedInvoiceAgingLongReport(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController, bool ageByInvoiceDate)
        {
            // Shared row cursor for both read loops. It is passed by ref to the per-row helpers,
            // which are what move it forward.
            int i = 0;
            string[] StringArrayList = new string[0];
            // Running totals. Rows 1 to 3 match the subTotalLevel values 1 to 3 passed to
            // Invoice_Aging_Lng_Sub_Ttl, and columns 1 to 8 hold the amounts read back from
            // arrDataInput[5] onward. Row 0 and column 0 are never written by this method.
            decimal[,] ace_CombinedResultsByClient = new decimal[4, 11];
            // Values for one printed line, filled from slot 1, so slot n lines up with the n-th
            // name in the field list given to Rpt_Usg_Str. Slot 1 is also reused for header names
            // and the subtotal captions.
            string[] arrDataInput = new string[21];
            string[] subTotalTexts = new string[2];
            string reportText = String.Empty;
            string headerRemaining = String.Empty;
            // Which level of ace_CombinedResultsByClient Invoice_Aging_Lng_Sub_Ttl prints: 1 or 2
            // for job and client breaks, 3 for the grand totals at the end.
            int subTotalLevel = 0;

            string headerLine = String.Empty;
            int headerCount = 0;
            int detailRowIndex = 0;
            string rowText = String.Empty;
            string agingDate = String.Empty;

            int invoiceRecordCount = 0;
            string fieldList = String.Empty;
            string fieldNames = String.Empty;
            int fieldCount = 0;
            // Passed by ref to the per-row helpers in both loops. They are not reset between the
            // AR loop and the service loop, so whatever the AR rows leave in them is still there
            // when the first service row is handled.
            decimal carryValue1 = 0m;
            decimal carryValue2 = 0m;
            int period = 0;
            string paymentPeriodCriteria = String.Empty;
            decimal outstandingAmount = 0m;
            string totalFormula = String.Empty;
            decimal retainage = 0m;
            decimal invoiceTotal = 0m;
            // Filled per row by the period helpers through ref, then handed by value to
            // Invoice_Aging_Combined_Prt_Rcd for that same row.
            decimal periodAdjustment1 = 0m;
            decimal periodAdjustment2 = 0m;

            string calcFields = String.Empty;
            string whereFields = String.Empty;
            string serviceWhere = String.Empty;
            int year = 0;
            string bottomDetailRows = String.Empty;

            // Stored in the class field because the drill-down calls below read it from
            // mDrillDownController rather than from the parameter.
            mDrillDownController = drillDownController;

            try
            {
                // Every query and printing call below shares this one connection. The using block
                // disposes it on every way out, including the early returns inside the loops.
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // fieldList is only handed to Rpt_Chk_Scr, by ref. The query actually run
                    // below comes from GlobalValues.RptSql, not from this string.
                    fieldList = GlobalValues.AllFld + ",acrinv.status,acrinv.recnum";
                    fieldList += ",srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.invbal,srvinv.clnnum,srvinv.jobnum,srvinv.invttl,srvinv.amtpad,srvinv.dsctkn,srvinv.invdte";
                    fieldList += ",acrinv.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.recnum";
                    fieldList += ",srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";

                    // Fetch AR tables only if report is Invoice Aging by Job or Client
                    switch (GlobalValues.RptOpt)
                    {
                        // Options 2, 3 and 4 print client and job headers, so they also list the
                        // job number, client number, job name and client name columns.
                        case 2:
                        case 3:
                        case 4:
                            fieldList += ",acrinv.jobnum,actrec.clnnum,actrec.jobnme,reccln.clnnme";
                            break;
                    }

                    carryValue1 = 0;
                    // Splits ReportObjects.PeriodYearSelection1 into period and year. A period
                    // above zero later fixes the aging date to the end of that period and limits
                    // payments to later periods.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out period, out year);

                    calcFields = StandardReports.Rpt_Fld_Clc();
                    whereFields = StandardReports.Rpt_Whr_Fld();

                    fieldList = fieldList + calcFields + whereFields;

                    // A result of -1 turns the stop light red and ends the method before any query
                    // is run or anything is printed.
                    if (StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    reportText = GlobalValues.RptHdr;
                    headerRemaining = GlobalValues.RptHdr;

                    // Each pass reads a tab-delimited token from headerRemaining, adds its numeric
                    // value to headerCount, then reads up to GlobalValues.CrtLnf into headerLine.
                    // Both calls shorten headerRemaining through ref, and that is what ends the
                    // loop. headerCount then goes by ref into every printing call.
                    while (headerRemaining.Length > 0)
                    {
                        headerCount = headerCount + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref headerRemaining, "\t"));
                        headerLine = MBString.Str_Nxt_Str(2, ref headerRemaining, GlobalValues.CrtLnf);
                    }

                    string selectSql = GlobalValues.RptSql;
                    // IndexOf returns -1 when not found, so adding 1 and comparing to 0 means the
                    // upper-cased text has no WHERE. For example, "Select ... From acrinv" gets "
                    // Where acrinv.status < 5", while text that already has a where clause gets "
                    // And acrinv.status < 5".
                    if ((selectSql.ToUpper().IndexOf("WHERE") + 1) == 0)
                    {
                        selectSql = selectSql + " Where acrinv.status < 5";
                    }
                    else
                    {
                        selectSql = selectSql + " And acrinv.status < 5";
                    }
                    paymentPeriodCriteria = "";

                    DateTime periodDate;
                    // Example: with a period selected, agingDate becomes the last day of the month
                    // of the date GetCalendarDateForPeriod returns for that year and period. With
                    // no period, agingDate is CurDte and paymentPeriodCriteria stays empty, so
                    // payments are not limited by period.
                    if (period > 0)
                    {
                        // Limits payment rows to those with acrpmt.actper after the selected
                        // period. This string goes to Invoice_Aging_Lng_ActPrd with each row.
                        paymentPeriodCriteria = ReportUtilities.GetPeriodYearCriteria("acrpmt.actper", " > ", ReportObjects.PeriodYearSelection1);

                        periodDate = ReportUtilities.GetCalendarDateForPeriod(year, period);
                        agingDate = DateUtilities.MBDate.GetLastDayOfMonth(periodDate);
                    }
                    else
                    {
                        agingDate = DateUtilities.MBDate.CurDte();
                    }

                    // Rows come back in acrinv.recnum order as one string per row. Each string is
                    // converted to an array inside the loop.
                    selectSql = selectSql + " Order By acrinv.recnum";
                    RowData combinedInvoices = conn.ReadData(selectSql, false, out fieldNames, false, false);
                    List<string> combinedInvoicesResults = combinedInvoices.GetFieldData();
                    invoiceRecordCount = combinedInvoicesResults.Count;

                    fieldCount = MBString.Str_Ins_Cnt(fieldNames, ",") + 1;

                    string[] combinedInvoicesNonMinus = new string[fieldCount + 1];

                    // Receives a CombinedAging entry only through Invoice_Aging_Combined_Prt_Rcd,
                    // the one call given this list. The output switch then sorts and prints it.
                    List<CombinedAging> results = new List<CombinedAging>();

                    // The for header has no increment. i changes only through the ref i passed to
                    // Invoice_Aging_Combined_Prt_Rcd or Invoice_Aging_Inv_Job, so those helpers
                    // decide how many rows each pass consumes.
                    for (i = 0; i < combinedInvoicesResults.Count; )
                    {
                        rowText = combinedInvoicesResults[i];
                        StringArrayList = MBString.ConvertToStringArray(rowText);

                        // Lets pending window messages run before the IsRed check. If the stop
                        // light is red, the method returns with no totals and no Rpt_End_Rpt.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        if (ageByInvoiceDate)
                        {
                            // Overwrites index 3 with index 12 of the same AR row, so the value
                            // aged is taken from that column instead.
                            StringArrayList[3] = StringArrayList[12];
                        }

                        // Invoice_Aging_Lng_ActPrd, called next, sets outstandingAmount and both
                        // period adjustments for this row using paymentPeriodCriteria. A nonzero
                        // amount goes on to be recorded; a zero amount sends the row to
                        // Invoice_Aging_Inv_Job instead.
                        decimal clientNumber;
                        decimal jobNumber;

                        //---20041129-1605---begin of call to Invoice_Aging_Lng_ActPrd
                        Invoice_Aging_Lng_ActPrd(conn, ref periodAdjustment1, ref periodAdjustment2, StringArrayList,  period, ref outstandingAmount, paymentPeriodCriteria);
                        //---20041129-1605---end of call to Invoice_Aging_Lng_ActPrd
                        if (Math.Abs(outstandingAmount) > 0)
                        {
                            // AR rows take client and job from indexes 4 and 5, invoice total from
                            // 7 and retainage from 8, all parsed to decimals with Str_Num_Val.
                            clientNumber = MBString.Str_Num_Val(StringArrayList[4]);
                            jobNumber = MBString.Str_Num_Val(StringArrayList[5]);
                            invoiceTotal = MBString.Str_Num_Val(StringArrayList[7]);
                            retainage = MBString.Str_Num_Val(StringArrayList[8]);

                            // The first flag false marks the row as AR. The call receives results
                            // and moves i by ref, and a false return ends the whole report at
                            // once.
                            if (Invoice_Aging_Combined_Prt_Rcd(conn, false, true, results, ref StringArrayList, invoiceTotal,  outstandingAmount, retainage, agingDate, ref i, combinedInvoicesResults, clientNumber, jobNumber, ref carryValue1,
                                ref carryValue2, periodAdjustment1, periodAdjustment2))
                            {
                                // i has already been moved by the call, so the loop goes straight
                                // to its condition.
                                continue;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            //---20041129-1605---begin of call to Invoice_Aging_Inv_Job
                            Invoice_Aging_Inv_Job(ref StringArrayList, ref i, combinedInvoicesResults, ref carryValue1, ref carryValue2);
                            //---20041129-1605---end of call to Invoice_Aging_Inv_Job
                        }
                    }

                    {
                        // Points slots 1 to 3 of the global DataField1 and DataField2 at service
                        // invoice columns, so the next Rpt_Whr_Rpt call builds its filter against
                        // srvinv. This method does not put the old values back.
                        ReportObjects.DataField1[1] = "srvinv.jobnum";
                        ReportObjects.DataField2[1] = "srvinv.jobnum";
                        ReportObjects.DataField1[2] = "srvinv.clnnum";
                        ReportObjects.DataField2[2] = "srvinv.clnnum";
                        ReportObjects.DataField1[3] = "srvinv.actper";
                        ReportObjects.DataField2[3] = "srvinv.actper";
                    }

                    serviceWhere = "";
                    // serviceWhere comes back empty when there is nothing to filter on; otherwise
                    // it holds conditions without the Where keyword.
                    ReportUtilities.Rpt_Whr_Rpt(conn, "srvinv.jobnum,srvinv.clnnum,srvinv.actper", ref serviceWhere);
                    if (serviceWhere != "")
                    {
                        // Example: a filter "X" becomes " Where X And srvinv.status < 5". With no
                        // filter, the query ends "From srvinv Where srvinv.status < 5 Order By
                        // srvinv.recnum".
                        serviceWhere = " Where " + serviceWhere + " And srvinv.status < 5";
                    }
                    else
                    {
                        serviceWhere = serviceWhere + "Where srvinv.status < 5";
                    }

                    // Counting from 1, the columns are recnum 1, invnum 2, duedte 3, invbal 4,
                    // clnnum 5, jobnum 6, invttl 7, amtpad 8, dsctkn 9 and invdte 10. The index
                    // reads in the service loop follow this order.
                    string selectSql2 = "Select srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.invbal,srvinv.clnnum,srvinv.jobnum,srvinv.invttl,srvinv.amtpad,srvinv.dsctkn,srvinv.invdte From srvinv " + serviceWhere + " Order By srvinv.recnum";

                    if (period > 0)
                    {
                        // Replaces the AR payment criteria with the same test on srvpmt.actper.
                        // With no period it keeps the empty string set earlier.
                        paymentPeriodCriteria = ReportUtilities.GetPeriodYearCriteria("srvpmt.actper", " > ", ReportObjects.PeriodYearSelection1);
                    }

                    RowData srvinv = conn.ReadData(selectSql2, false, out fieldNames, false, false);
                    List<string> srvinvResults = srvinv.GetFieldData();
                    int srvinvRecordCount = srvinvResults.Count;
                    

                    fieldCount = (MBString.Str_Ins_Cnt(fieldNames, ",") + 1);

                    // Checked only after the AR loop has run, which does nothing when there are no
                    // AR rows. The exception is caught below, logged and thrown again unchanged.
                    if ((invoiceRecordCount + srvinvRecordCount == 0))
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    // Passed by ref to Invoice_Aging_Lng_SrvPrd for every service row and never
                    // reset inside the loop.
                    decimal servicePeriodValue = 0m;

                    // Same pattern as the AR loop: no increment in the header, and the ref i
                    // helpers move the cursor.
                    for (i = 0; i < srvinvResults.Count; )
                    {
                        rowText = srvinvResults[i];
                        StringArrayList = MBString.ConvertToStringArray(rowText);

                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        if (ageByInvoiceDate)
                        {
                            // With the order above, this copies invdte (10) over duedte (3), so
                            // service balances are aged from the invoice date.
                            StringArrayList[3] = StringArrayList[10];
                        }

                        // Sets outstandingAmount and the period adjustments for this service row,
                        // using the srvpmt payment criteria.
                        ServiceReports.Invoice_Aging_Lng_SrvPrd(conn, StringArrayList, ref periodAdjustment1, ref periodAdjustment2, ref servicePeriodValue,  period, ref outstandingAmount, paymentPeriodCriteria);
                        decimal serviceClientNumber, serviceJobNumber;
                        decimal serviceInvoiceTotal;
                        decimal serviceRetainage;
                        if (Math.Abs(outstandingAmount) > 0)
                        {
                            // Client, job and total come from clnnum (5), jobnum (6) and invttl
                            // (7) in the service column order. Retainage is 0 because the service
                            // query has no retainage column.
                            serviceClientNumber = MBString.Str_Num_Val(StringArrayList[5]);
                            serviceJobNumber = MBString.Str_Num_Val(StringArrayList[6]);
                            serviceInvoiceTotal = MBString.Str_Num_Val(StringArrayList[7]);
                            serviceRetainage = 0;

                            // The first flag true marks the row as a service record, which later
                            // prints as SR and gets the service drill-down names.
                            if (Invoice_Aging_Combined_Prt_Rcd(conn, true, true, results, ref StringArrayList, serviceInvoiceTotal,  outstandingAmount, serviceRetainage, agingDate, ref i, srvinvResults, serviceClientNumber, serviceJobNumber, ref carryValue1,
                                ref carryValue2, periodAdjustment1, periodAdjustment2))
                            {
                                continue;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            Invoice_Aging_Inv_Job(ref StringArrayList, ref i, srvinvResults, ref carryValue1, ref carryValue2);
                        }
                    }

                    // A fresh 12-slot array, then passed as scratch to every
                    // Invoice_Aging_Lng_Sub_Ttl call.
                    StringArrayList = new String[(5 + 7)];

                    // Option 1 lists invoices alone, option 2 groups by client, and options 3 and
                    // 4 group by client and job. Any other value prints only the grand totals
                    // below.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            ////Report option 1: oraderd by invoice number.
                            var combinedAgingResultsForInvoice = results.OrderBy(x => x.InvoiceRecordNumber).ToList();

                            foreach (CombinedAging ace in combinedAgingResultsForInvoice)
                            {
                                // Slots 1 to 5 are the same in every layout: record number, AR or
                                // SR tag, invoice number, date, and formatted balance.
                                arrDataInput[1] = ace.InvoiceRecordNumber.ToString();
                                if (ace.IsServiceRecord)
                                {
                                    arrDataInput[2] = "SR";
                                }
                                else
                                {
                                    arrDataInput[2] = "AR";
                                }
                                arrDataInput[3] = ace.InvoiceNumber;
                                arrDataInput[4] = ace.InvoiceDateDueDate;
                                arrDataInput[5] = MBString.Str_Fmt_Num(ace.InvoiceBalance);

                                // When IsCanadaVersion is set there is no retention column, so
                                // current through total due sit in slots 6 to 11. Otherwise
                                // retention takes slot 6 and the rest shift to 7 to 12.
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    arrDataInput[6] = MBString.Str_Fmt_Num(ace.InvoiceCurrent);
                                    arrDataInput[7] = MBString.Str_Fmt_Num(ace.ThirtyDays);
                                    arrDataInput[8] = MBString.Str_Fmt_Num(ace.SixtyDays);
                                    arrDataInput[9] = MBString.Str_Fmt_Num(ace.NinetyDays);
                                    arrDataInput[10] = MBString.Str_Fmt_Num(ace.OverNinetyDays);
                                    arrDataInput[11] = MBString.Str_Fmt_Num(ace.TotalDue);
                                    // Each amount is added to all three total rows. Example: j1 =
                                    // 1 adds arrDataInput[5], the balance, to column 1, and j1 = 7
                                    // adds slot 11, total due, to column 7. Totals come from the
                                    // formatted text read back with Str_Num_Val, not from the
                                    // decimal properties.
                                    for (int i1 = 1; i1 <= 3; i1++)
                                    {
                                        for (int j1 = 1; j1 <= 7; j1++)
                                        {
                                            ace_CombinedResultsByClient[i1, j1] = ace_CombinedResultsByClient[i1, j1] + MBString.Str_Num_Val(arrDataInput[j1 + 4]);
                                        }
                                    }
                                }
                                else
                                {
                                    arrDataInput[6] = MBString.Str_Fmt_Num(ace.InvoiceRetention);//Invoice Retention
                                    arrDataInput[7] = MBString.Str_Fmt_Num(ace.InvoiceCurrent);
                                    arrDataInput[8] = MBString.Str_Fmt_Num(ace.ThirtyDays);
                                    arrDataInput[9] = MBString.Str_Fmt_Num(ace.SixtyDays);
                                    arrDataInput[10] = MBString.Str_Fmt_Num(ace.NinetyDays);
                                    arrDataInput[11] = MBString.Str_Fmt_Num(ace.OverNinetyDays);
                                    arrDataInput[12] = MBString.Str_Fmt_Num(ace.TotalDue);
                                    for (int i1 = 1; i1 <= 3; i1++)
                                    {
                                        // Eight columns here instead of seven, because of
                                        // retention. Column 2 holds retention, and column 8 gets
                                        // total due from slot 12.
                                        for (int j1 = 1; j1 <= 8; j1++)
                                        {
                                            ace_CombinedResultsByClient[i1, j1] = ace_CombinedResultsByClient[i1, j1] + MBString.Str_Num_Val(arrDataInput[j1 + 4]);
                                        }
                                    }
                                }
                                totalFormula = String.Empty;

                                if (GlobalValues.IsCanadaVersion)
                                {
                                    // The formula names actrec*120pls and acrinv*balnce joined
                                    // with the GlobalValues.CHR164 and CHR167 values. It is passed
                                    // with the list of fields it refers to.
                                    totalFormula = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167;
                                    // The 11 names line up with arrDataInput slots 1 to 11. The
                                    // non-Canada list adds acrinv*retain at position 6, making 12
                                    // to match slots 1 to 12.
                                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                                        RptLns[3], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, "acrinv*balnce,actrec*120pls", totalFormula);
                                }
                                else
                                {
                                    // Same as the formula above, with a minus and acrinv*retain
                                    // added to match the retention column.
                                    totalFormula = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*retain" + GlobalValues.CHR167;
                                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                                        RptLns[3], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, "acrinv*balnce,acrinv*retain,actrec*120pls", totalFormula);
                                }

                                // Takes the detail rows just written with template 3 and passes
                                // them to CodedReportMiracleWorker along with the shared
                                // detailRowIndex.
                                bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, reportText, ref detailRowIndex);
                                if (ace.IsServiceRecord)
                                {
                                    // Service records pass the srvinv.recnum and acrinv.recnum
                                    // pair; AR records pass empty strings in those positions.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailRows, mDrillDownController, ref detailRowIndex, "srvinv.recnum", "acrinv.recnum", "", "", false);
                                }
                                else
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailRows, mDrillDownController, ref detailRowIndex, "", "", "", "", false);
                                }
                            }
                            break;
                        case 2:
                            ////Report Opt 2: Ordered by Client
                            var combinedAgingResultsForClient = results.OrderBy(field => field.ClientNumber).ThenBy(ix => ix.InvoiceRecordNumber).ToList();

                            // GroupBy keeps the groups in the order their first element appears,
                            // so clients still print in ascending number order.
                            var clientGrouping = combinedAgingResultsForClient.GroupBy(u => u.ClientNumber);
                            foreach (IGrouping<decimal, CombinedAging> group in clientGrouping)
                            {
                                // False until this client's header has been printed. It is set
                                // true after the header so that only the group's first invoice
                                // prints it.
                                bool firstTimeThroughLoop = false;
                                foreach (CombinedAging ace in group)
                                {
                                    if (!firstTimeThroughLoop)
                                    {
                                        // Called with "1,6,3", the RptLns indexes used for the
                                        // client header, the following line and the detail lines.
                                        ReportUtilities.Rpt_Wid_Orp(conn, "1,6,3", 
                                            RptLns,  GlobalValues.RptHdr, ref reportText, ref headerCount); //Print Client
                                        arrDataInput[1] = ace.ClientRecordName;

                                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobcln",
                                            RptLns[1], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, PageObject.eRowType.LineHeader);

                                        // Drill-down for the client header is added only when the
                                        // client record name, parsed with Str_Num_Val, is above
                                        // zero.
                                        if (MBString.Str_Num_Val(ace.ClientRecordName) > 0)
                                        {
                                            bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, reportText, ref detailRowIndex);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref detailRowIndex, "reccln.recnum", "acrinv*jobcln", "", "", false);
                                        }
                                        ReportUtilities.Rpt_Usg_Str(conn, "",
                                            RptLns[6], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr);

                                        firstTimeThroughLoop = true;
                                    }

                                    // The detail line for each invoice is built exactly as in
                                    // option 1.
                                    arrDataInput[1] = ace.InvoiceRecordNumber.ToString();
                                    if (ace.IsServiceRecord)
                                    {
                                        arrDataInput[2] = "SR";
                                    }
                                    else
                                    {
                                        arrDataInput[2] = "AR";
                                    }
                                    arrDataInput[3] = ace.InvoiceNumber;
                                    arrDataInput[4] = ace.InvoiceDateDueDate;
                                    arrDataInput[5] = MBString.Str_Fmt_Num(ace.InvoiceBalance);

                                    // Same two column layouts and the same totals as in option 1.
                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        arrDataInput[6] = MBString.Str_Fmt_Num(ace.InvoiceCurrent);
                                        arrDataInput[7] = MBString.Str_Fmt_Num(ace.ThirtyDays);
                                        arrDataInput[8] = MBString.Str_Fmt_Num(ace.SixtyDays);
                                        arrDataInput[9] = MBString.Str_Fmt_Num(ace.NinetyDays);
                                        arrDataInput[10] = MBString.Str_Fmt_Num(ace.OverNinetyDays);
                                        arrDataInput[11] = MBString.Str_Fmt_Num(ace.TotalDue);
                                        for (int i1 = 1; i1 <= 3; i1++)
                                        {
                                            for (int j1 = 1; j1 <= 7; j1++)
                                            {
                                                ace_CombinedResultsByClient[i1, j1] = ace_CombinedResultsByClient[i1, j1] + MBString.Str_Num_Val(arrDataInput[j1 + 4]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        arrDataInput[6] = MBString.Str_Fmt_Num(ace.InvoiceRetention);//Invoice Retention
                                        arrDataInput[7] = MBString.Str_Fmt_Num(ace.InvoiceCurrent);
                                        arrDataInput[8] = MBString.Str_Fmt_Num(ace.ThirtyDays);
                                        arrDataInput[9] = MBString.Str_Fmt_Num(ace.SixtyDays);
                                        arrDataInput[10] = MBString.Str_Fmt_Num(ace.NinetyDays);
                                        arrDataInput[11] = MBString.Str_Fmt_Num(ace.OverNinetyDays);
                                        arrDataInput[12] = MBString.Str_Fmt_Num(ace.TotalDue);
                                        for (int i1 = 1; i1 <= 3; i1++)
                                        {
                                            for (int j1 = 1; j1 <= 8; j1++)
                                            {
                                                ace_CombinedResultsByClient[i1, j1] = ace_CombinedResultsByClient[i1, j1] + MBString.Str_Num_Val(arrDataInput[j1 + 4]);
                                            }
                                        }
                                    }
                                    totalFormula = String.Empty;

                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        totalFormula = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167;
                                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                                            RptLns[3], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, "acrinv*balnce,actrec*120pls", totalFormula);
                                    }
                                    else
                                    {
                                        totalFormula = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*retain" + GlobalValues.CHR167;
                                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                                            RptLns[3], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, "acrinv*balnce,acrinv*retain,actrec*120pls", totalFormula);
                                    }


                                    // Drill-down data for this detail row, chosen by record type
                                    // as in option 1.
                                    bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, reportText, ref detailRowIndex);
                                    if (ace.IsServiceRecord)
                                    {
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailRows, mDrillDownController, ref detailRowIndex, "srvinv.recnum", "acrinv.recnum", "", "", false);
                                    }
                                    else
                                    {
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailRows, mDrillDownController, ref detailRowIndex, "", "", "", "", false);
                                    }

                                }
                                // Option 2 prints client totals at level 1, because it has no job
                                // level.
                                subTotalLevel = 1;
                                arrDataInput[1] = "Client Totals:";
                                Invoice_Aging_Lng_Sub_Ttl(conn, arrDataInput, ace_CombinedResultsByClient,  subTotalLevel, RptLns, ref GlobalValues.RptHdr,
                                 ref reportText, ref headerCount, subTotalTexts, StringArrayList);
                            }
                            break;
                        case 3:
                        case 4:
                            // Both orderings are built and one is picked. Option 3 sorts by client
                            // and job number; option 4 sorts by client and job name. In both,
                            // breaks below are found by comparing numbers.
                            var combinedAgingResultsRptOpt3 = results.OrderBy(field => field.ClientNumber).ThenBy(ix => ix.JobNumber).ThenBy(ix => ix.InvoiceRecordNumber).ToArray();
                            var combinedAgingResultsRptOpt4 = results.OrderBy(field => field.ClientName).ThenBy(ix => ix.JobName).ThenBy(ix => ix.InvoiceRecordNumber).ToArray();
                            var combinedAgingResults = (GlobalValues.RptOpt == 3) ? combinedAgingResultsRptOpt3 : combinedAgingResultsRptOpt4;
                            // -1 makes the first row start a new client and a new job, so its
                            // headers always print.
                            decimal lastClientNumber = -1;
                            decimal lastJobNumber = -1;
                            for (int j = 0; j < combinedAgingResults.Length; j++)
                            {
                                var thisClientNumber = combinedAgingResults[j].ClientNumber;
                                var thisJobNumber = combinedAgingResults[j].JobNumber;

                                // A new client prints its header line, a drill-down when the
                                // number is above zero, and the line from template 6.
                                if (lastClientNumber != thisClientNumber)
                                {
                                    ReportUtilities.Rpt_Wid_Orp(conn, "1,6,3", 
                                        RptLns, GlobalValues.RptHdr, ref reportText, ref headerCount); //Print Client
                                    arrDataInput[1] = combinedAgingResults[j].ClientRecordName;
                                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobcln",
                                        RptLns[1], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, PageObject.eRowType.LineHeader);
                                    if (thisClientNumber > 0)
                                    {
                                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, reportText, ref detailRowIndex);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref detailRowIndex, "reccln.recnum", "acrinv*jobcln", "", "", false);
                                    }
                                    ReportUtilities.Rpt_Usg_Str(conn, "",
                                        RptLns[6], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr);

                                    lastClientNumber = thisClientNumber;
                                    // Resetting to -1 forces a job header under the new client,
                                    // even when the job number is the same as the last client's.
                                    lastJobNumber = -1;
                                }

                                // A new job prints its header from template 2 with a drill-down
                                // keyed on actrec.recnum when the job number is above zero.
                                if (lastJobNumber != thisJobNumber)
                                {
                                    ReportUtilities.Rpt_Wid_Orp(conn, "1,6,3", 
                                        RptLns,  GlobalValues.RptHdr, ref reportText, ref headerCount); //Print Job
                                    arrDataInput[1] = combinedAgingResults[j].JobRecordName;
                                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobnme",
                                        RptLns[2], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, PageObject.eRowType.LineHeader);
                                    if (thisJobNumber > 0)
                                    {
                                        bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, reportText, ref detailRowIndex);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRows, mDrillDownController, ref detailRowIndex, "actrec.recnum", "acrinv*jobnme", "", "", false);
                                    }
                                    ReportUtilities.Rpt_Usg_Str(conn, "",
                                        RptLns[6], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr);
                                    lastJobNumber = thisJobNumber;
                                }

                                // The invoice detail line is filled the same way as in options 1
                                // and 2.
                                arrDataInput[1] = combinedAgingResults[j].InvoiceRecordNumber.ToString();
                                if (combinedAgingResults[j].IsServiceRecord)
                                {
                                    arrDataInput[2] = "SR";
                                }
                                else
                                {
                                    arrDataInput[2] = "AR";
                                }
                                arrDataInput[3] = combinedAgingResults[j].InvoiceNumber;
                                arrDataInput[4] = combinedAgingResults[j].InvoiceDateDueDate;
                                arrDataInput[5] = MBString.Str_Fmt_Num(combinedAgingResults[j].InvoiceBalance);

                                // Same Canada and non-Canada slot layouts as above.
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    arrDataInput[6] = MBString.Str_Fmt_Num(combinedAgingResults[j].InvoiceCurrent);
                                    arrDataInput[7] = MBString.Str_Fmt_Num(combinedAgingResults[j].ThirtyDays);
                                    arrDataInput[8] = MBString.Str_Fmt_Num(combinedAgingResults[j].SixtyDays);
                                    arrDataInput[9] = MBString.Str_Fmt_Num(combinedAgingResults[j].NinetyDays);
                                    arrDataInput[10] = MBString.Str_Fmt_Num(combinedAgingResults[j].OverNinetyDays);
                                    arrDataInput[11] = MBString.Str_Fmt_Num(combinedAgingResults[j].TotalDue);
                                    for (int i1 = 1; i1 <= 3; i1++)
                                    {
                                        for (int j1 = 1; j1 <= 7; j1++)
                                        {
                                            ace_CombinedResultsByClient[i1, j1] = ace_CombinedResultsByClient[i1, j1] + MBString.Str_Num_Val(arrDataInput[j1 + 4]);
                                        }
                                    }
                                }
                                else
                                {
                                    arrDataInput[6] = MBString.Str_Fmt_Num(combinedAgingResults[j].InvoiceRetention);//Invoice Retention
                                    arrDataInput[7] = MBString.Str_Fmt_Num(combinedAgingResults[j].InvoiceCurrent);
                                    arrDataInput[8] = MBString.Str_Fmt_Num(combinedAgingResults[j].ThirtyDays);
                                    arrDataInput[9] = MBString.Str_Fmt_Num(combinedAgingResults[j].SixtyDays);
                                    arrDataInput[10] = MBString.Str_Fmt_Num(combinedAgingResults[j].NinetyDays);
                                    arrDataInput[11] = MBString.Str_Fmt_Num(combinedAgingResults[j].OverNinetyDays);
                                    arrDataInput[12] = MBString.Str_Fmt_Num(combinedAgingResults[j].TotalDue);
                                    for (int i1 = 1; i1 <= 3; i1++)
                                    {
                                        for (int j1 = 1; j1 <= 8; j1++)
                                        {
                                            // Adds to all three levels, just as the other options
                                            // do.
                                            ace_CombinedResultsByClient[i1, j1] = ace_CombinedResultsByClient[i1, j1] + MBString.Str_Num_Val(arrDataInput[j1 + 4]);
                                        }
                                    }
                                }

                                // Formula and field list match options 1 and 2.
                                totalFormula = String.Empty;

                                if (GlobalValues.IsCanadaVersion)
                                {
                                    totalFormula = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167;
                                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                                        RptLns[3], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, "acrinv*balnce,actrec*120pls", totalFormula);
                                }
                                else
                                {
                                    totalFormula = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*retain" + GlobalValues.CHR167;
                                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                                        RptLns[3], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr, "acrinv*balnce,acrinv*retain,actrec*120pls", totalFormula);
                                }

                                // Drill-down data for the detail row just written.
                                bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, reportText, ref detailRowIndex);
                                if (combinedAgingResults[j].IsServiceRecord)
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailRows, mDrillDownController, ref detailRowIndex, "srvinv.recnum", "acrinv.recnum", "", "", false);
                                }
                                else
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailRows, mDrillDownController, ref detailRowIndex, "", "", "", "", false);
                                }

                                // Looks one row ahead to decide which totals to print. Example:
                                // rows (client 5, job 1), (5, 2), (7, 2). After the first row, job
                                // totals print. After the second, job totals and then client
                                // totals print, because the client changes. After the last row,
                                // the else branch prints both.
                                if (j + 1 < combinedAgingResults.Length)
                                {
                                    if (combinedAgingResults[j + 1].JobNumber != thisJobNumber || combinedAgingResults[j + 1].ClientNumber != thisClientNumber)
                                    {
                                        subTotalLevel = 1;
                                        arrDataInput[1] = "Job Totals:";
                                        Invoice_Aging_Lng_Sub_Ttl(conn, arrDataInput, ace_CombinedResultsByClient,  subTotalLevel, RptLns, ref GlobalValues.RptHdr,
                                        ref reportText, ref headerCount, subTotalTexts, StringArrayList);
                                    }
                                    // Client totals always follow job totals at a client change,
                                    // because a new client also fails the job-or-client test
                                    // above.
                                    if (combinedAgingResults[j + 1].ClientNumber != thisClientNumber)
                                    {
                                        subTotalLevel = 2;
                                        arrDataInput[1] = "Client Totals:";
                                        Invoice_Aging_Lng_Sub_Ttl(conn, arrDataInput, ace_CombinedResultsByClient,  subTotalLevel, RptLns, ref GlobalValues.RptHdr,
                                        ref reportText, ref headerCount, subTotalTexts, StringArrayList);
                                    }
                                }
                                else
                                {
                                    // On the last row, both job and client totals print, in that
                                    // order.
                                    subTotalLevel = 1;
                                    arrDataInput[1] = "Job Totals:";
                                    Invoice_Aging_Lng_Sub_Ttl(conn, arrDataInput, ace_CombinedResultsByClient,  subTotalLevel, RptLns, ref GlobalValues.RptHdr,
                                    ref reportText, ref headerCount, subTotalTexts, StringArrayList);
                                    subTotalLevel = 2;
                                    arrDataInput[1] = "Client Totals:";
                                    Invoice_Aging_Lng_Sub_Ttl(conn, arrDataInput, ace_CombinedResultsByClient,  subTotalLevel, RptLns, ref GlobalValues.RptHdr,
                                    ref reportText, ref headerCount, subTotalTexts, StringArrayList);
                                }



                            }

                            break;
                    }

                    // The line from template 6 comes before the grand totals in every option.
                    ReportUtilities.Rpt_Usg_Str(conn, "", 
                        RptLns[6], arrDataInput, ref reportText, ref headerCount, ref GlobalValues.RptHdr);
                    // Level 3 holds every amount added since the method started.
                    subTotalLevel = 3;
                    arrDataInput[1] = "Grand Totals:";
                    Invoice_Aging_Lng_Sub_Ttl(conn, arrDataInput, ace_CombinedResultsByClient,  subTotalLevel, RptLns, ref GlobalValues.RptHdr, ref reportText, ref headerCount, subTotalTexts, StringArrayList);
                    // Reached only when both loops and the printing finish without an early
                    // return.
                    ReportUtilities.Rpt_End_Rpt(conn, ref reportText);
                }

            }
            catch (CustomErrorException vcae)
            {
                // Known report errors are logged and rethrown as they are.
                Log.Exception(vcae, "", "");
                throw vcae;
            }
            catch (NoRecordsFoundException vemve)
            {
                Log.Exception(vemve, "", "");
                throw vemve;
            }
            catch (Exception ve)
            {
                Log.Exception(ve, "", "");
                // Any other error is logged and wrapped in a CustomErrorException whose message
                // begins with a fixed report tag, followed by the original message.
                throw new CustomErrorException("Error in Rpt03010386. " + ve.Message);
            }
        }
    }
}
