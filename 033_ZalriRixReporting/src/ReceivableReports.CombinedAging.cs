/*
 * Builds a combined receivable aging report that merges accounts receivable invoices (acrinv) and
 * service invoices (srvinv) into one list of CombinedAging rows, then prints them in date, client,
 * or client and job order with subtotals and grand totals. Each source is read with its own SQL,
 * ordered by record number and walked row by row. A period aging call fills CrdWhr, and only rows
 * with a nonzero CrdWhr are handed to Invoice_Aging_Combined_Prt_Rcd, the one call here that
 * receives the shared list. The output phase sorts that list according to GlobalValues.RptOpt. It
 * accumulates amounts into Ttl and asks Invoice_Aging_Sub_Ttl to print total rows at each break
 * and once more at the end for grand totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting 
{
    public partial class ReceivableReports
    {
	    #region SRCombinedAgingReport

		/// <summary>
		/// RptLns holds the report line layouts: index 1 is used for client header rows, 2 for job
		/// header rows, 3 for detail rows and 6 for rows printed with an empty field list.
		/// ageByInvoiceDate replaces the date column of each source row before aging. The method
		/// can stop early and print nothing more if the stop light turns red, if the field check
		/// fails or if a per-row call returns false.
		/// </summary>
		public static void ARSRCombinedInvoiceAgingReport(string[] RptLns, Controller drillDownController, bool ageByInvoiceDate)
        {
            string[] AR = new string[0];
            // Only rows 1 to 3 and columns 1 to 7 are ever added to. Each detail row adds into all
            // three rows at once, and the Flg values 1, 2 and 3 passed to Invoice_Aging_Sub_Ttl
            // fall in the same range.
            Decimal[, ] Ttl = new decimal[4, 11];
            // Positions 1 to 9 are filled for each printed row, while the totals loop reads
            // positions 5 to 11. The array is reused for every header, detail and total row, so
            // each writer sets what it needs right before its print call.
            string[] BlkFld = new string[21];
            var BlkLns = new string[2];
            var SrcBlk = new string[2];

            int CRnm, Flg = 0, Wid = 0;
            string Fld, FldOrg, FldClc, FldBln, SQLOut, HdrIn, HdrOut;
            string FldHdr = string.Empty;
            int PrdMnt = 0;
		    string DatRch = string.Empty;
		    string PrdYrc = string.Empty;
		    decimal CrdWhr = 0;
		    decimal RcrAmt = 0;
		    decimal RcrCrd = 0;
            decimal SrvCrd = 0;
		    decimal PrdEnd = 0;
		    decimal TcePrd = 0;
		    string TceEnd = string.Empty;
		    string DtaTxt = string.Empty;
		    int JfdCol = 0;
		    int DtlCol = 0;
		    int RCrAR = 0, RcrSRV = 0;

            // Stored in the class-level field so every CodedReportMiracleWorker call below
            // attaches drill-down data to the same controller.
            mDrillDownController = drillDownController;

            try
            {
                using (var ConDtb = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    int Yr;
                    // PrdMnt comes back 0 when no period is selected; that value later decides
                    // between period-limited payment criteria and the current date as the aging
                    // end.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PrdMnt, out Yr);

                    // The field list starts from the global field set and gains the invoice and
                    // payment columns of both sources, so report calculations and WHERE operators
                    // can refer to any of them.
                    Fld = GlobalValues.AllFld; // set fields available in SQL statement for calculation
                    Fld = Fld + ",acrinv.status" + ",acrinv.recnum"; // RecNum
                    Fld = Fld + ",srvinv.recnum" + ",srvinv.invnum" + ",srvinv.duedte" + ",srvinv.clnnum" + ",srvinv.jobnum" + ",srvinv.invttl" + ",srvinv.amtpad" + ",srvinv.dsctkn" + ",srvinv.invdte"; // srvinv
                    Fld = Fld + ",acrinv.actper" + ",acrpmt.amount" + ",acrpmt.dsctkn" + ",acrpmt.aplcrd" + ",acrpmt.recnum"; // acrpmt
                    Fld = Fld + ",srvpmt.amount" + ",srvpmt.dsctkn" + ",srvpmt.aplcrd"; // srvpmt

                    switch (GlobalValues.RptOpt)
                    {
                        case 2: // Client
                        case 3: // Job
                            // Only client and job ordering add the client, job and client-name
                            // columns.
                            Fld = Fld + ",acrinv.jobnum,actrec.clnnum,actrec.jobnme,reccln.clnnme";
                            break;
                    }

                    FldClc = StandardReports.Rpt_Fld_Clc(); // field for calculation operators
                    FldBln = StandardReports.Rpt_Whr_Fld(); // field for SQL 'WHERE' operators

                    // Calculation and WHERE operator fields are appended last so Rpt_Chk_Scr
                    // checks the whole combined list in one pass.
                    Fld = Fld + FldClc + FldBln; // all fields available for the report calculations with their respective operators 

                    // Rpt_Chk_Scr takes Fld by reference and may rewrite it. A return of -1 turns
                    // the stop light red and returns before any SQL runs.
                    if (StandardReports.Rpt_Chk_Scr(ref Fld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return; // this means something has gone wrong (bad data or bug)
                    }

                    // Variables related to original repord
                    FldOrg = GlobalValues.RepSel; // a list (separated by ';') of the original report column's calculations
                    // HdrIn is passed on to every print call, while HdrOut is a copy that the
                    // width loop below consumes down to an empty string.
                    HdrIn = GlobalValues.RptHdr;    // the newline deliminated string with the header text
                    HdrOut = GlobalValues.RptHdr;

                    while (HdrOut.Length > 0)
                    {   // find the width of the columns as defined in the header array
                        // Each pass pulls a tab-delimited value from the front of HdrOut and adds
                        // its numeric value to Wid, then consumes through the next line feed. The
                        // loop ends only once Str_Nxt_Str has emptied HdrOut.
                        Wid = (Int32)(Wid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrOut, "\t")));
                        FldHdr = MBString.Str_Nxt_Str(2, ref HdrOut, GlobalValues.CrtLnf);
                    }
                    // Now build SQL to get the report data in the new internal form
                    SQLOut = GlobalValues.RptSql;
                    // IndexOf returns -1 when no WHERE is found, so adding 1 gives 0 for a
                    // statement with no filter yet. For example, a plain select gets " Where
                    // acrinv.status < 5", while one already filtered gets " And acrinv.status <
                    // 5". ToUpper makes the match ignore case.
                    if (SQLOut.ToUpper().IndexOf("WHERE") + 1 == 0) // Else add to SQl statement
                        SQLOut += " Where acrinv.status < 5";
                    else
                        SQLOut += " And acrinv.status < 5";
                    // Cleared first so that with no period selected the aging calls get an empty
                    // payment criterion.
                    PrdYrc = string.Empty;
                    // With a period selected, only payments posted after that period are matched,
                    // and the aging end date becomes the last day of the period's calendar month.
                    // Otherwise the current date is the end.
                    if (PrdMnt > 0)
                    {
                        PrdYrc = ReportUtilities.GetPeriodYearCriteria("acrpmt.actper", " > ", ReportObjects.PeriodYearSelection1);
                        var CrnDat = ReportUtilities.GetCalendarDateForPeriod(Yr, PrdMnt);
                        TceEnd = MBDate.GetLastDayOfMonth(CrnDat);
                    }
                    else
                        TceEnd = MBDate.CurDte();

                    // The size only matters until the first row is read, since each pass replaces
                    // AR with a fresh array from the row's field data.
                    AR = new string[12];

                    // Rows come back in invoice record order. The per-row calls below take the row
                    // index by reference and step through the list themselves, so they depend on
                    // related rows being next to each other.
                    SQLOut += " Order By acrinv.recnum";
                    var arInvoiceDataRows = ConDtb.ReadData(SQLOut, false, out DtaTxt, false, false);
                    var arInvoiceDataStrings = arInvoiceDataRows.GetFieldData();
                    RCrAR = arInvoiceDataStrings.Count;
                    // The column count is one more than the number of commas in the returned field
                    // text. For example, "a,b,c" gives 2 commas and 3 columns.
                    JfdCol = MBString.Str_Ins_Cnt(DtaTxt, ",") + 1;
                    var RcrARJobTerms = new string[JfdCol + 1];

                    var combinedDataList = new List<CombinedAging>();

                    CRnm = 0;
                    // This loop never increments CRnm itself. Invoice_Aging_Combined_Prt_Rcd or
                    // Invoice_Aging_Inv_Job must move it forward on every pass, or the loop would
                    // not end.
                    while (CRnm < arInvoiceDataStrings.Count)
                    {
                        AR = MBString.ConvertToStringArray(arInvoiceDataStrings[CRnm]);

                        // Pumping the message queue lets the user cancel between rows; a red stop
                        // light then returns at once with nothing printed.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                            return;

                        if (ageByInvoiceDate)
                        {
                            // When aging by invoice date, AR[11] overwrites AR[3] before the row
                            // goes to the aging call, which receives the same array.
                            AR[3] = AR[11]; // rpt03010382: AR Aging Report - Combined
                        }
                        // Fills PrdEnd, TcePrd and CrdWhr by reference for this invoice, using the
                        // payment period criterion built above.
                        Invoice_Aging_ActPrd(ConDtb, ref PrdEnd, ref TcePrd, AR, PrdMnt, ref CrdWhr, PrdYrc);
                        // Only invoices with a nonzero amount are added to the report; any other
                        // invoice is passed to Invoice_Aging_Inv_Job instead.
                        if ((System.Math.Abs(CrdWhr) > 0))
                        {
                            var InvNum = MBString.Str_Num_Val(AR[4]);
                            var InvRec = MBString.Str_Num_Val(AR[5]);
                            var JobRec = MBString.Str_Num_Val(AR[6]);
                            var CrdAmt = MBString.Str_Num_Val(AR[7]);
                            // The first boolean false marks an AR invoice, and CrdAmt comes from
                            // AR[7]. A false return stops the whole report without printing.
                            if (!Invoice_Aging_Combined_Prt_Rcd(ConDtb, false, false, combinedDataList, ref AR, JobRec, CrdWhr, CrdAmt, TceEnd, ref CRnm, arInvoiceDataStrings, InvNum, InvRec, ref RcrAmt, ref RcrCrd, PrdEnd, TcePrd))
                                return;
                        }
                        else
                            Invoice_Aging_Inv_Job(ref AR, ref CRnm, arInvoiceDataStrings, ref RcrAmt, ref RcrCrd);
                    }

                    // Now get the SR detail
                    ReportObjects.DataField1[1] = "srvinv.jobnum";
                    // The first three criteria slots are pointed at service invoice job, client
                    // and period columns, in the same order as the list passed to Rpt_Whr_Rpt, so
                    // the user's selections apply to the service table.
                    ReportObjects.DataField2[1] = "srvinv.jobnum";
                    ReportObjects.DataField1[2] = "srvinv.clnnum";
                    ReportObjects.DataField2[2] = "srvinv.clnnum";
                    ReportObjects.DataField1[3] = "srvinv.actper";
                    ReportObjects.DataField2[3] = "srvinv.actper";
                    DatRch = string.Empty;
                    ReportUtilities.Rpt_Whr_Rpt(ConDtb, "srvinv.jobnum,srvinv.clnnum,srvinv.actper", ref DatRch);
                    // If no criteria were built, the clause is just "Where srvinv.status < 5". It
                    // needs no leading space because the select text ends in "From srvinv ".
                    if (DatRch != "")
                        DatRch = " Where " + DatRch + " And srvinv.status < 5";
                    else
                        DatRch += "Where srvinv.status < 5";

                    // In this select, invdte is the ninth field and duedte the third.
                    SQLOut = "Select srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.clnnum,srvinv.jobnum,srvinv.invttl,srvinv.amtpad,srvinv.dsctkn,srvinv.invdte From srvinv ";
                    SQLOut += DatRch;
                    SQLOut += " Order By srvinv.recnum";
                    // The payment period criterion is rebuilt against srvpmt so service payments
                    // are limited the same way as AR payments.
                    if (PrdMnt > 0)
                        PrdYrc = ReportUtilities.GetPeriodYearCriteria("srvpmt.actper", " > ", ReportObjects.PeriodYearSelection1);

                    // Variables related to converted report
                    GlobalValues.RepSel = FldOrg; // a list (separated by ';') of the original report column's calculations

                    var serviceInvoiceDataRows = ConDtb.ReadData(SQLOut, false, out DtaTxt, false, false);
                    var serviceInvoiceDataStrings = serviceInvoiceDataRows.GetFieldData();
                    RcrSRV = serviceInvoiceDataStrings.Count;
                    JfdCol = MBString.Str_Ins_Cnt(DtaTxt, ",") + 1;
                    // The check runs only after both reads. An empty AR set alone just skips the
                    // first loop, but if both are empty the stop light turns red and
                    // NoRecordsFoundException is thrown.
                    if ((RCrAR + RcrSRV == 0))
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    } //Must have some records to process

                    // populate combined Data list
                    SrvCrd = 0;

                    CRnm = 0;
                    // Like the AR loop, this loop moves forward only through the CRnm reference
                    // passed to the per-row calls.
                    while (CRnm < serviceInvoiceDataStrings.Count)
                    {
                        AR = MBString.ConvertToStringArray(serviceInvoiceDataStrings[CRnm]);

                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                            return;

                        if (ageByInvoiceDate)
                        {
                            // For service rows, AR[9], the invdte column, replaces AR[3], the
                            // duedte column.
                            AR[3] = AR[9]; // rpt03010382: AR Aging Report - Combined
                        }
                        ServiceReports.Invoice_Aging_SrvPrd(ConDtb, AR, ref PrdEnd, ref TcePrd, ref SrvCrd, PrdMnt, ref CrdWhr, PrdYrc);
                        if ((System.Math.Abs(CrdWhr) > 0))
                        {
                            var InvNum = MBString.Str_Num_Val(AR[4]);
                            var InvRec = MBString.Str_Num_Val(AR[5]);
                            var JobRec = MBString.Str_Num_Val(AR[6]);
                            // Service rows pass a zero credit amount, and the first boolean true
                            // marks the resulting rows as service records.
                            var CrdAmt = default(decimal);
                            if (!Invoice_Aging_Combined_Prt_Rcd(ConDtb, true, false, combinedDataList, ref AR, JobRec, CrdWhr, CrdAmt, TceEnd, ref CRnm, serviceInvoiceDataStrings, InvNum, InvRec, ref RcrAmt, ref RcrCrd, PrdEnd, TcePrd))
                                return;
                        }
                        else
                            Invoice_Aging_Inv_Job(ref AR, ref CRnm, serviceInvoiceDataStrings, ref RcrAmt, ref RcrCrd);
                    }
                    //---Done pulling reportable data---

                    // output 
                    switch (GlobalValues.RptOpt)
                    {
                        // Option 1 prints one flat list sorted by invoice record number, so AR and
                        // SR invoices are mixed together in record number order.
                        case 1: // Date Order
                            {
                                // OLD: Acr_Aging_01 (this is the old name for combined report)
                                var sortedList = combinedDataList.OrderBy(x => x.InvoiceRecordNumber).ToList();

                                foreach (CombinedAging agingRow in sortedList)
                                {
                                    // Positions 1 to 9 follow the order of the nine column names
                                    // in the Rpt_Usg_Str field list below, with position 2 showing
                                    // "SR" or "AR" as the invoice type.
                                    BlkFld[1] = agingRow.InvoiceRecordNumber.ToString();
                                    if (agingRow.IsServiceRecord)
                                        BlkFld[2] = "SR";
                                    else
                                        BlkFld[2] = "AR";
                                    BlkFld[3] = agingRow.InvoiceNumber;
                                    BlkFld[4] = agingRow.InvoiceDateDueDate;
                                    BlkFld[5] = MBString.Str_Fmt_Num(agingRow.InvoiceCurrent);
                                    BlkFld[6] = MBString.Str_Fmt_Num(agingRow.ThirtyDays);
                                    BlkFld[7] = MBString.Str_Fmt_Num(agingRow.SixtyDays);
                                    BlkFld[8] = MBString.Str_Fmt_Num(agingRow.NinetyDays);
                                    BlkFld[9] = MBString.Str_Fmt_Num(agingRow.OverNinetyDays);

                                    // Each amount is added into rows 1 to 3 of Ttl at the same
                                    // time, so every total level keeps its own running sum of the
                                    // same detail rows.
                                    for (int j = 1; j <= 3; j++)
                                    {
                                        for (int i = 1; i <= 7; i++)
                                        {
                                            // With i from 1 to 7 this reads BlkFld[5] to
                                            // BlkFld[11] into Ttl columns 1 to 7.
                                            Ttl[j, i] += MBString.Str_Num_Val(BlkFld[i + 4]);
                                        }
                                    }
                                    ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                        "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day",
                                                        RptLns[3],
                                                        BlkFld,
                                                        ref HdrIn,
                                                        ref Wid,
                                                        ref GlobalValues.RptHdr);
                                    DtaTxt = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, HdrIn, ref DtlCol);
                                    // Service rows add "srvinv.recnum" and "acrinv.recnum" to the
                                    // drill-down call; AR rows use the call without those
                                    // arguments.
                                    if (agingRow.IsServiceRecord)
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], DtaTxt, mDrillDownController, ref DtlCol, "srvinv.recnum", "acrinv.recnum");
                                    else
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], DtaTxt, mDrillDownController, ref DtlCol);
                                }
                                break;
                            }
                        // Option 2 sorts by client number, then record number, and groups by
                        // client number. LINQ GroupBy keeps first-seen key order and element
                        // order, so groups come out in client number order with their rows still
                        // sorted.
                        case 2: // By Client
                            {
                                // OLD: Acr_Aging_02
                                var sortedList = combinedDataList.OrderBy(c => c.ClientNumber).ThenBy(x => x.InvoiceRecordNumber).ToList();

                                var sortedListByClient = sortedList.GroupBy(u => u.ClientNumber); // IGrouping

                                foreach (IGrouping<decimal, CombinedAging> clientGroup in sortedListByClient.ToList())
                                {
                                    // Reset for each client group so the client header, its
                                    // drill-down and the RptLns[6] line print once, before that
                                    // client's first detail row.
                                    var firstClientPrt = false;

                                    foreach (CombinedAging agingRow in clientGroup.ToList())
                                    {

                                        if (!firstClientPrt)
                                        {
                                            // Called with the list of lines about to print (1, 6,
                                            // 3) before the client header goes out.
                                            ReportUtilities.Rpt_Wid_Orp(ConDtb, "1,6,3", RptLns, GlobalValues.RptHdr, ref HdrIn, ref Wid);

                                            BlkFld[1] = agingRow.ClientRecordName;
                                            ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                "acrinv*jobcln",
                                                                RptLns[1],
                                                                BlkFld,
                                                                ref HdrIn,
                                                                ref Wid,
                                                                ref GlobalValues.RptHdr,
                                                                PageObject.eRowType.SpecialAdd);
                                            // Client drill-down is attached only when
                                            // ClientRecordName parses to a number above zero.
                                            if (MBString.Str_Num_Val(agingRow.ClientRecordName) > 0)
                                            {
                                                DtaTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrIn, ref DtlCol);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtaTxt, mDrillDownController, ref DtlCol, "reccln.recnum", "acrinv*jobcln");
                                            }
                                            ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                "",
                                                                RptLns[6],
                                                                BlkFld,
                                                                ref HdrIn,
                                                                ref Wid,
                                                                ref GlobalValues.RptHdr);
                                            firstClientPrt = true;
                                        }

                                        BlkFld[1] = agingRow.InvoiceRecordNumber.ToString();
                                        if (agingRow.IsServiceRecord)
                                            BlkFld[2] = "SR";
                                        else
                                            BlkFld[2] = "AR";
                                        BlkFld[3] = agingRow.InvoiceNumber;
                                        BlkFld[4] = agingRow.InvoiceDateDueDate;
                                        BlkFld[5] = MBString.Str_Fmt_Num(agingRow.InvoiceCurrent);
                                        BlkFld[6] = MBString.Str_Fmt_Num(agingRow.ThirtyDays);
                                        BlkFld[7] = MBString.Str_Fmt_Num(agingRow.SixtyDays);
                                        BlkFld[8] = MBString.Str_Fmt_Num(agingRow.NinetyDays);
                                        BlkFld[9] = MBString.Str_Fmt_Num(agingRow.OverNinetyDays);

                                        for (int j = 1; j <= 3; j++)
                                        {
                                            for (int i = 1; i <= 7; i++)
                                            {
                                                Ttl[j, i] += MBString.Str_Num_Val(BlkFld[i + 4]);
                                            }
                                        }
                                        ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                    "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day",
                                                                    RptLns[3],
                                                                    BlkFld,
                                                                    ref HdrIn,
                                                                    ref Wid,
                                                                    ref GlobalValues.RptHdr);
                                        DtaTxt = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, HdrIn, ref DtlCol);
                                        if (agingRow.IsServiceRecord)
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], DtaTxt, mDrillDownController, ref DtlCol, "srvinv.recnum", "acrinv.recnum");
                                        else
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], DtaTxt, mDrillDownController, ref DtlCol);
                                    }
                                    // After each client's rows, a "Client Totals:" row is printed
                                    // with Flg 1. Option 2 has no job level.
                                    Flg = 1;
                                    BlkFld[1] = "Client Totals:";
                                    Invoice_Aging_Sub_Ttl(ConDtb, BlkFld, Ttl, Flg, RptLns, ref GlobalValues.RptHdr, ref HdrIn, ref Wid, SrcBlk, AR);
                                }
                                break;
                            }
                        case 3:   // AR Aging Report Combined Job  //OLD Acr_Aging_03
                        case 4:   // AR Aging Report Combined Client  //OLD Acr_Aging_04
                            {
                                // Options 3 and 4 share the same break logic and differ only in
                                // sort order: option 3 sorts by client and job numbers, option 4
                                // by client and job names, both then by invoice record number.
                                CombinedAging[] reportArray = null;
                                if (GlobalValues.RptOpt == 3)
                                {
                                    reportArray = combinedDataList.OrderBy(c => c.ClientNumber)
                                                     .ThenBy(j => j.JobNumber)
                                                     .ThenBy(x => x.InvoiceRecordNumber).ToArray(); // New method: rpt03010382-3 AR Aging Report: Combined Job
                                }
                                else
                                {
                                    reportArray = combinedDataList.OrderBy(c => c.ClientName)
                                                     .ThenBy(j => j.JobName)
                                                     .ThenBy(x => x.InvoiceRecordNumber).ToArray(); // New method: rpt03010382-4 AR Aging Report: Combined Client
                                    }

                                // Starting both trackers at -1 makes the first row always print a
                                // client header and a job header.
                                decimal currentClientRec = -1;
                                decimal currentJobRec = -1;

                                for (int index = 0; index < reportArray.Length; index++)
                                {
                                    var clnRec = reportArray[index].ClientNumber;
                                    var jobRec = reportArray[index].JobNumber;

                                    if (currentClientRec != clnRec) // show Client
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(ConDtb,
                                                        "1,6,3",
                                                        RptLns,
                                                        GlobalValues.RptHdr,
                                                        ref HdrIn,
                                                        ref Wid);


                                        BlkFld[1] = reportArray[index].ClientRecordName;
                                        ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                "acrinv*jobcln",
                                                                RptLns[1],
                                                                BlkFld,
                                                                ref HdrIn,
                                                                ref Wid,
                                                                ref GlobalValues.RptHdr,
                                                                PageObject.eRowType.SpecialAdd);
                                        if (clnRec > 0)
                                        {
                                            DtaTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrIn, ref DtlCol);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtaTxt, mDrillDownController, ref DtlCol, "reccln.recnum", "acrinv*jobcln");
                                        }
                                        ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                    "",
                                                                    RptLns[6],
                                                                    BlkFld,
                                                                    ref HdrIn,
                                                                    ref Wid,
                                                                    ref GlobalValues.RptHdr);
                                        currentClientRec = clnRec;
                                        // Resetting the job tracker forces the job header to print
                                        // again under a new client, even if the job number is the
                                        // same as the last client's, for example job 0.
                                        currentJobRec = -1;     // resets job name to show
                                    }

                                    if (currentJobRec != jobRec)  // show job
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(ConDtb,
                                                        "1,6,3",
                                                        RptLns,
                                                        GlobalValues.RptHdr,
                                                        ref HdrIn,
                                                        ref Wid);

                                        BlkFld[1] = reportArray[index].JobRecordName;
                                        ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                "acrinv*jobnme",
                                                                RptLns[2],
                                                                BlkFld,
                                                                ref HdrIn,
                                                                ref Wid,
                                                                ref GlobalValues.RptHdr,
                                                                PageObject.eRowType.SpecialAdd);
                                        // A job drill-down to actrec.recnum is attached only for
                                        // job numbers above zero.
                                        if (jobRec > 0)
                                        {
                                            DtaTxt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, HdrIn, ref DtlCol);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], DtaTxt, mDrillDownController, ref DtlCol, "actrec.recnum", "acrinv*jobnme");
                                        }
                                        ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                    "",
                                                                    RptLns[6],
                                                                    BlkFld,
                                                                    ref HdrIn,
                                                                    ref Wid,
                                                                    ref GlobalValues.RptHdr);
                                        currentJobRec = jobRec;
                                    }

                                    BlkFld[1] = reportArray[index].InvoiceRecordNumber.ToString();
                                    if (reportArray[index].IsServiceRecord)
                                        BlkFld[2] = "SR";
                                    else
                                        BlkFld[2] = "AR";
                                    BlkFld[3] = reportArray[index].InvoiceNumber;
                                    BlkFld[4] = reportArray[index].InvoiceDateDueDate;
                                    BlkFld[5] = MBString.Str_Fmt_Num(reportArray[index].InvoiceCurrent);
                                    BlkFld[6] = MBString.Str_Fmt_Num(reportArray[index].ThirtyDays);
                                    BlkFld[7] = MBString.Str_Fmt_Num(reportArray[index].SixtyDays);
                                    BlkFld[8] = MBString.Str_Fmt_Num(reportArray[index].NinetyDays);
                                    BlkFld[9] = MBString.Str_Fmt_Num(reportArray[index].OverNinetyDays);

                                    for (int j = 1; j <= 3; j++)
                                    {
                                        for (int i = 1; i <= 7; i++)
                                        {
                                            Ttl[j, i] += MBString.Str_Num_Val(BlkFld[i + 4]);
                                        }
                                    }
                                    ReportUtilities.Rpt_Usg_Str(ConDtb,
                                                                "acrinv.recnum,inv*typ,acrinv.invnum,acrinv.duedte,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day",
                                                                RptLns[3],
                                                                BlkFld,
                                                                ref HdrIn,
                                                                ref Wid,
                                                                ref GlobalValues.RptHdr);
                                    DtaTxt = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, HdrIn, ref DtlCol);
                                    if (reportArray[index].IsServiceRecord)
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], DtaTxt, mDrillDownController, ref DtlCol, "srvinv.recnum", "acrinv.recnum");
                                    else
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], DtaTxt, mDrillDownController, ref DtlCol);

                                                       
                                    // Breaks are found by looking ahead one row, so total rows
                                    // print right after the last detail row of a group, job totals
                                    // before client totals.
                                    if (index + 1 < reportArray.Length) // pull next record to check if needs to print out totals rows
                                    {
                                        // Job totals print when the next job number differs, or
                                        // when the job number is 0 and the client changes. For
                                        // example, rows (client 5, job 0) then (client 7, job 0)
                                        // have equal job numbers but still get a job total before
                                        // the client total.
                                        if (reportArray[index + 1].JobNumber != jobRec || ((jobRec == 0) && (reportArray[index + 1].ClientNumber != clnRec)))
                                        {
                                            Flg = 1;
                                            BlkFld[1] = "Job Totals:";
                                            Invoice_Aging_Sub_Ttl(ConDtb, BlkFld, Ttl, Flg, RptLns, ref GlobalValues.RptHdr, ref HdrIn, ref Wid, SrcBlk, AR);
                                        }
                                        if (reportArray[index + 1].ClientNumber != clnRec)
                                        {
                                            Flg = 2;
                                            BlkFld[1] = "Client Totals:";
                                            Invoice_Aging_Sub_Ttl(ConDtb, BlkFld, Ttl, Flg, RptLns, ref GlobalValues.RptHdr, ref HdrIn, ref Wid, SrcBlk, AR);
                                        }
                                    }
                                    else // force out totals for last records
                                    {
                                        // The final row has no next row to compare, so both job
                                        // and client totals are forced out.
                                        Flg = 1;
                                        BlkFld[1] = "Job Totals:";
                                        Invoice_Aging_Sub_Ttl(ConDtb, BlkFld, Ttl, Flg, RptLns, ref GlobalValues.RptHdr, ref HdrIn, ref Wid, SrcBlk, AR);
                                        Flg = 2;
                                        BlkFld[1] = "Client Totals:";
                                        Invoice_Aging_Sub_Ttl(ConDtb, BlkFld, Ttl, Flg, RptLns, ref GlobalValues.RptHdr, ref HdrIn, ref Wid, SrcBlk, AR);
                                    }
                                }

                                // End of result set
                                break;
                            }
                    }
                    // After any option, one more RptLns[6] line with an empty field list is
                    // printed before the grand totals.
                    ReportUtilities.Rpt_Usg_Str(ConDtb,
                                        "",
                                        RptLns[6],
                                        BlkFld,
                                        ref HdrIn,
                                        ref Wid,
                                        ref GlobalValues.RptHdr);
                    // Grand Totals
                    Flg = 3;
                    // Grand totals use Flg 3 and the same Ttl array that every detail row added
                    // into.
                    BlkFld[1] = "Grand Totals:";
                    Invoice_Aging_Sub_Ttl(ConDtb, BlkFld, Ttl, Flg, RptLns, ref GlobalValues.RptHdr, ref HdrIn, ref Wid, SrcBlk, AR);

                    // Ends the report output once all rows and totals have been printed.
                    ReportUtilities.Rpt_End_Rpt(ConDtb, ref HdrIn);
                }
            }
            catch (CustomErrorException e)
            {
                // Custom errors and the no-records exception are logged and rethrown as they are,
                // so callers can tell them apart.
                Log.Exception(e, "", "");
                throw e;
            }//Using the the catch is the only way to throw the error when used in CodedReportMiracleWorker
            catch (NoRecordsFoundException e) { Log.Exception(e, "", ""); throw e; }
            catch (Exception e)
                {
                    // Any other exception is logged and wrapped in a CustomErrorException whose
                    // message starts with the report identifier and includes the original message.
                    Log.Exception(e, "", "");
                    throw new CustomErrorException("Error in Rpt03010381. " + e.Message); }
            }

        #endregion
        }
    }
