/*
 * Builds two printed service reports: an aging list of service invoices with open balances, and a
 * list of ledger transaction lines grouped by subaccount and transaction. Each report opens a
 * database connection and builds its SQL from the shared GlobalValues and ReportObjects settings.
 * It reads all matching rows into memory, walks them in sorted order, and prints headers, detail
 * lines, subtotals and a grand total through ReportUtilities. Along the way it registers
 * drill-down rows with the shared mDrillDownController. The aging report passes each row to
 * Invoice_Aging_Lng_* helpers, which take the row index and the group keys by reference and move
 * them forward. Both reports check PrintingStopLight.IsRed after Application.DoEvents so the user
 * can stop them early.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using NorveTor.SQL;
using ZalriRix.PrintingUtilities;
#endregion

namespace ZalriRix.Reporting
{
    public partial class ServiceReports
    {
        //*****************************************************************************
        // DESCRIPTION : Detail Service Invoice Aging in Long Format
        //*****************************************************************************
        #region 11010326
        public static void InvoiceAgingLong(String[] RptLns, DrillDown.Controller drillDownController, Boolean ageByInvoiceDate)
        {
            Int32 rowCount;
            string[] strRecs = new string[0], boldChgRecs = new string[0];
            // Running aging totals for a client, a location and the whole report, in eleven slots
            // each. These arrays are passed to the helper methods, and only slots 0 through 6 of
            // the grand total are printed.
            decimal[] clnTotArr = new decimal[11];
            decimal[] locTotArr = new decimal[11], grpTotArr = new decimal[11];
            // StrArr is the print buffer for the grand total line and is also handed to the
            // helpers. strLocArr only ever has index 1 filled, with the header text for a client
            // or location.
            String[] StrArr = new String[21], strLocArr = new string[2];
            Decimal invoiceBalance = 0;
            String fldLst, whrFld;
            String tmpChrStr, curDate, rptFlds, recFlds = "", sqlTxt;
            Int32 recFldCnt, rptPrd, rptYr;
            String periodYearCriteria;
            // lastInt and lastLoc hold the client key and location key of the group being printed.
            // The helpers receive them by reference and change them, which is how the grouping
            // loops below learn that a group has ended.
            Decimal tmpInt, lastInt = 0, firstInt, lastLoc = 0;
            decimal DscTot = 0, amtApl0 = 0, amtApl = 0;
            string rptDte;
            // RNO is the running line count fed to every print call. clnHdr and locHdr are 0 until
            // their header has been printed and -1 afterwards.
            Int32 RNO = 0, clnHdr = 0, locHdr = 0, drillDownLine = 0;
            String drillDownRow = "";

            //DrillDown addition
            mDrillDownController = drillDownController;

            try
            {
                //Connect to Database
                using (Connection dbCnxn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // A period of 0 means no period was selected. In that case the aging date
                    // falls back to today's date below and no payment-period filter is applied.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out rptPrd, out rptYr);

                    // Count the number of columns
                    curDate = GlobalValues.RptHdr;
                    tmpChrStr = GlobalValues.RptHdr;
                    // Each pass adds the numeric value taken from a tab-delimited header line and
                    // then skips past CrtLnf. The loop only ends because Str_Nxt_Str shortens
                    // tmpChrStr through its ref argument.
                    while (tmpChrStr.Length > 0)
                    {
                        RNO = (Int32)(RNO + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpChrStr, "\t")));
                        MBString.Str_Nxt_Str(2, ref tmpChrStr, GlobalValues.CrtLnf);
                    }

                    sqlTxt = GlobalValues.RptSql;
                    // The upper-cased search makes the test case-insensitive, and IndexOf + 1 == 0
                    // means "WHERE" was not found. For example, "select ... from srvinv" gets "
                    // Where srvinv.status < 5" appended, while a query that already filters gets "
                    // And ..." so the result stays valid SQL.
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1 == 0)
                    {
                        sqlTxt = sqlTxt + @" Where srvinv.status < 5";
                    }
                    else
                    {
                        sqlTxt = sqlTxt + @" And srvinv.status < 5";
                    }


                    periodYearCriteria = String.Empty;
                    // With a period chosen, payments are limited by a "srvpmt.actper >" condition
                    // built from the selection. Invoices are then aged as of the last day of the
                    // calendar month that the period maps to.
                    if (rptPrd > 0)
                    {
                        // figure the end period
                        periodYearCriteria = ReportUtilities.GetPeriodYearCriteria("srvpmt.actper", " > ",
                            ReportObjects.PeriodYearSelection1);
                        DateTime calendarDate = ReportUtilities.GetCalendarDateForPeriod(rptYr, rptPrd);
                        rptDte = MBDate.GetLastDayOfMonth(calendarDate);                        
                    }
                    else
                    {
                        rptDte = MBDate.CurDte();
                    }

                    // Setup the fields and get the dates
                    fldLst = GlobalValues.AllFld;
                    // The three payment columns are appended so the query also returns payment
                    // amount, discount taken and applied credit.
                    fldLst = fldLst + ",srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
                    // Options 2 and 4 group by client, so they need the client number and name.
                    // Options 3 and 5 also group by location, so they add the location name.
                    // Option 1 adds nothing.
                    switch (GlobalValues.RptOpt)
                    {
                        case 2:
                        case 4:
                            fldLst = fldLst + ",srvinv.clnnum,reccln.clnnme";
                            break;
                        case 3:
                        case 5:
                            fldLst = fldLst + ",srvinv.clnnum,reccln.clnnme,srvloc.locnme";
                            break;
                    }

                    // Setup Results Fields
                    rptFlds = StandardReports.Rpt_Fld_Clc();
                    whrFld = StandardReports.Rpt_Whr_Fld();
                    fldLst = fldLst + rptFlds + whrFld;

                    // A result of -1 from the field check stops the report before any query runs.
                    // The stop light is set so the caller sees that nothing was printed.
                    if (StandardReports.Rpt_Chk_Scr(ref fldLst) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    switch (GlobalValues.RptOpt)
                    {
                        case 1: // Detail
                            // Option 1 is a flat detail list ordered only by invoice record
                            // number, with no client or location headers or subtotals.
                            sqlTxt = sqlTxt + @" Order By srvinv.recnum";
                            var service_invoice_reader = dbCnxn.ReadData(sqlTxt, false, out recFlds, false, false);
                            var service_invoice_data = service_invoice_reader.GetFieldData();
                            rowCount = service_invoice_data.Count;
                            // The field count is the number of commas plus one, so "a,b,c" gives
                            // 3. The row arrays are sized one larger, which leaves room for
                            // indexing from 1.
                            recFldCnt = MBString.Str_Ins_Cnt(recFlds, ",") + 1;
                            boldChgRecs = new String[recFldCnt + 1];
                            strRecs = new String[recFldCnt + 1];
                            // An empty result marks the report stopped and throws
                            // NoRecordsFoundException. The catch below logs that exception and
                            // rethrows it unchanged.
                            if (rowCount == 0)
                            {
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                            var currentRecordIndex = 0;
                            // The loop never increments currentRecordIndex itself. It moves
                            // forward only through the ref index given to Invoice_Aging_Lng_PrtInv
                            // or Invoice_Aging_Lng_Inv_Cln, so each pass must go through one of
                            // them.
                            while (currentRecordIndex < service_invoice_data.Count)
                            {
                                strRecs = MBString.ConvertToStringArray(service_invoice_data[currentRecordIndex]);
                                // DoEvents lets the UI handle input during this long loop. A stop
                                // request can therefore set IsRed, which is tested straight after.
                                Application.DoEvents();

                                if (PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // if paying by invoice date, set ageing date to invoice date
                                if (ageByInvoiceDate == true)
                                {
                                    // When aging by invoice date, the value in column 12
                                    // overwrites column 3. Everything downstream that ages from
                                    // column 3 then uses the invoice date instead.
                                    strRecs[3] = strRecs[12];
                                }

                                // This helper computes the invoice's remaining balance into
                                // invoiceBalance, which decides whether the row is printed.
                                Invoice_Aging_Lng_SrvPrd(dbCnxn, strRecs, ref amtApl0, ref amtApl, ref DscTot,
                                    rptPrd, ref invoiceBalance, periodYearCriteria);

                                // Any nonzero balance prints, so credit (negative) balances appear
                                // too. A zero balance sends the row to Invoice_Aging_Lng_Inv_Cln,
                                // which moves past it without printing.
                                if (Math.Abs(invoiceBalance) > 0)
                                {
                                    // A true result keeps the report going with the index the
                                    // helper advanced. False ends the method at once, without the
                                    // grand total or Rpt_End_Rpt.
                                    if (Invoice_Aging_Lng_PrtInv(dbCnxn, ref strRecs, rptDte, StrArr, invoiceBalance,
                                        locTotArr, clnTotArr, grpTotArr, RptLns, ref curDate, 
                                        ref RNO, ref GlobalValues.RptHdr, ref mDrillDownController, 
                                        ref drillDownRow, ref drillDownLine, ref currentRecordIndex, 
                                        service_invoice_data, ref lastLoc, ref lastInt))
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
                                    // NO PAYMENT - BACK OUT CLIENT TOTAL
                                    //----------------------------------------
                                    Invoice_Aging_Lng_Inv_Cln(ref strRecs, ref currentRecordIndex, service_invoice_data, ref lastLoc, ref lastInt);
                                }
                            }
                            break;

                        case 2:
                        case 4:
                            // Option 2 sorts clients by number and option 4 by name. In both, the
                            // rows of a client stay contiguous, which the grouping loop below
                            // depends on.
                            if (GlobalValues.RptOpt == 2)
                            {
                                sqlTxt = sqlTxt + @" Order By srvinv.clnnum, srvinv.recnum";
                            }
                            else
                            {
                                sqlTxt = sqlTxt + @" Order By reccln.clnnme, srvinv.recnum";
                            }
                            var service_invoice_clnts_reader = dbCnxn.ReadData(sqlTxt, false, out recFlds, false, false);
                            var service_invoice_clnts_data = service_invoice_clnts_reader.GetFieldData();
                            rowCount = service_invoice_clnts_data.Count;
                            recFldCnt = MBString.Str_Ins_Cnt(recFlds, ",") + 1;
                            boldChgRecs = new String[recFldCnt + 1];
                            strRecs = new String[recFldCnt + 1];
                            if (rowCount == 0)
                            {
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }

                            var currentRecordIndex2or4 = 0;
                            while (currentRecordIndex2or4 < service_invoice_clnts_data.Count)
                            {
                                strRecs = MBString.ConvertToStringArray(service_invoice_clnts_data[currentRecordIndex2or4]);
                                Application.DoEvents();

                                if (PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // if paying by invoice date, set ageing date to invoice date
                                if (ageByInvoiceDate == true)
                                {
                                    strRecs[3] = strRecs[12];
                                }

                                // Column 5 holds the client key for the group. It is also used
                                // further down as reccln.recnum when the client name is looked up.
                                tmpInt = MBString.Str_Num_Val(strRecs[5]);

                                lastInt = tmpInt;
                                clnHdr = 0;

                                // This inner loop keeps going while the helpers leave lastInt
                                // equal to the current client key. Loading the next client's row
                                // through ref strRecs and updating lastInt is what ends the group.
                                while (lastInt == tmpInt)
                                {
                                    // if paying by invoice date, set ageing date to invoice date
                                    if (ageByInvoiceDate == true)
                                    {
                                        strRecs[3] = strRecs[12];
                                    }

                                    Invoice_Aging_Lng_SrvPrd(dbCnxn, strRecs, ref amtApl0, ref amtApl, ref DscTot,
                                        rptPrd, ref invoiceBalance, periodYearCriteria);

                                    if (Math.Abs(invoiceBalance) > 0)
                                    {
                                        
                                        // The client header is printed lazily, on the first
                                        // invoice with a nonzero balance. A client whose invoices
                                        // are all settled gets no header and no total.
                                        if (clnHdr == 0)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(dbCnxn, "1,6,3", RptLns, GlobalValues.RptHdr,
                                                ref curDate, ref RNO);
                                            // The header text is the client number, two spaces and
                                            // the client name. For example, client 1042 prints as
                                            // "1042  " followed by its reccln.clnnme.
                                            strLocArr[1] = tmpInt.ToString().Trim() + "  " +
                                                           MiddleMan.GetField(dbCnxn, "reccln", "clnnme",
                                                               tmpInt.ToString(), "recnum");
                                            ReportUtilities.Rpt_Usg_Str(dbCnxn, "srvinv*clnnme", RptLns[1], strLocArr,
                                                ref curDate, ref RNO, ref GlobalValues.RptHdr,
                                                PageObject.eRowType.GroupHeader);

                                            // Drill Down
                                            drillDownRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, curDate, ref drillDownLine);
                                            // The header line is registered for drill-down, keyed
                                            // on reccln.recnum, so clicking it opens that client.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], drillDownRow, mDrillDownController, ref drillDownLine, "reccln.recnum", "srvinv*clnnme", "", "", false);

                                            ReportUtilities.Rpt_Usg_Str(dbCnxn, "", RptLns[6], strLocArr,
                                                ref curDate, ref RNO, ref GlobalValues.RptHdr);
                                            // The -1 flag stops the header from repeating for the
                                            // client's later invoices and also triggers the client
                                            // total after the loop.
                                            clnHdr = -1;
                                        }

                                        if (Invoice_Aging_Lng_PrtInv(dbCnxn, ref strRecs, rptDte, StrArr, invoiceBalance,
                                            locTotArr, clnTotArr, grpTotArr, RptLns, ref curDate, 
                                            ref RNO, ref GlobalValues.RptHdr, ref mDrillDownController, 
                                            ref drillDownRow, ref drillDownLine, ref currentRecordIndex2or4, service_invoice_clnts_data, ref lastLoc, ref lastInt))
                                        {
                                            // This continue re-tests the client-group condition of
                                            // the inner loop, not the outer row loop.
                                            continue;
                                        }
                                        else
                                        {
                                            return;
                                        }


                                    }
                                    else
                                    {
                                        // NO PAYMENT - BACK OUT CLIENT TOTAL
                                        //----------------------------------------
                                        Invoice_Aging_Lng_Inv_Cln(ref strRecs, ref currentRecordIndex2or4, service_invoice_clnts_data, ref lastLoc, ref lastInt);
                                    }
                                }
                                // The client total is printed only when the header was printed, so
                                // subtotals never appear without a matching header.
                                if (clnHdr != 0)
                                {
                                    Invoice_Aging_Lng_ClnTtl(dbCnxn, StrArr, ref clnTotArr, RptLns, 
                                        ref GlobalValues.RptHdr, ref curDate, ref RNO, strRecs, strLocArr);
                                }
                            }
                            break;

                        case 3:
                        case 5:
                            if (GlobalValues.RptOpt == 3)
                            {
                                // The sort order keeps rows contiguous by client and then by
                                // location inside each client, as the two nested group loops need.
                                sqlTxt = sqlTxt + @" Order By srvinv.clnnum, srvinv.locnum, srvinv.recnum";
                            }
                            else
                            {
                                sqlTxt = sqlTxt + @" Order By reccln.clnnme, srvloc.locnme, srvinv.recnum";
                            }
                            var service_invoice_locs_reader = dbCnxn.ReadData(sqlTxt, false, out recFlds, false, false);
                            var service_invoice_locs_data = service_invoice_locs_reader.GetFieldData();
                            rowCount = service_invoice_locs_data.Count;
                            recFldCnt = MBString.Str_Ins_Cnt(recFlds, ",") + 1;
                            boldChgRecs = new String[recFldCnt + 1];
                            strRecs = new String[recFldCnt + 1];
                            if (rowCount == 0)
                            {
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                            var currentRecordIndex3or5 = 0;
                            while (currentRecordIndex3or5 < service_invoice_locs_data.Count)
                            {
                                strRecs = MBString.ConvertToStringArray(service_invoice_locs_data[currentRecordIndex3or5]);
                                Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // if paying by invoice date, set ageing date to invoice date
                                if (ageByInvoiceDate == true)
                                {
                                    strRecs[3] = strRecs[12];
                                }
                                // Both flags are cleared for each new client, so that client gets
                                // fresh headers.
                                tmpInt = MBString.Str_Num_Val(strRecs[5]);
                                lastInt = tmpInt;
                                locHdr = 0;
                                clnHdr = 0;
                                while (lastInt == tmpInt)
                                {
                                    // Column 6 holds the location key. The innermost loop runs
                                    // while the helpers keep both lastLoc and lastInt unchanged,
                                    // and it ends at either a location change or a client change.
                                    firstInt = MBString.Str_Num_Val(strRecs[6]);
                                    lastLoc = firstInt;
                                    while (lastLoc == firstInt && lastInt == tmpInt)
                                    {
                                        // if paying by invoice date, set ageing date to invoice date
                                        if (ageByInvoiceDate == true)
                                        {
                                            strRecs[3] = strRecs[12];
                                        }

                                        Invoice_Aging_Lng_SrvPrd(dbCnxn, strRecs, ref amtApl0, ref amtApl,
                                            ref DscTot, rptPrd, ref invoiceBalance, periodYearCriteria);

                                        if (Math.Abs(invoiceBalance) > 0)
                                        {
                                            
                                            
                                            if (clnHdr == 0)
                                            {
                                                // The longer line list used here, compared with the
                                                // client-only option, covers the location header
                                                // lines printed right after the client header.
                                                ReportUtilities.Rpt_Wid_Orp(dbCnxn, "1,6,2,6,3", RptLns,
                                                    GlobalValues.RptHdr, ref curDate, ref RNO);
                                                strLocArr[1] = tmpInt.ToString().Trim() + "  " +
                                                               MiddleMan.GetField(dbCnxn, "reccln", "clnnme",
                                                                   tmpInt.ToString(), "recnum");
                                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "srvinv*clnnme", RptLns[1],
                                                    strLocArr, ref curDate, ref RNO, ref GlobalValues.RptHdr,
                                                    PageObject.eRowType.GroupHeader);

                                                // Drill Down
                                                drillDownRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, curDate, ref drillDownLine);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], drillDownRow, mDrillDownController, ref drillDownLine, "reccln.recnum", "srvinv*clnnme", "", "", false);

                                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "", RptLns[6], strLocArr,
                                                    ref curDate, ref RNO, ref GlobalValues.RptHdr);
                                                clnHdr = -1;
                                            }

                                            // A location key of 0 gets no location header. Its
                                            // invoices then print under the client alone and add
                                            // no location total.
                                            if (locHdr == 0 && firstInt > 0)
                                            {
                                                // The location name is looked up with both the
                                                // client key and the location key, because the
                                                // lookup for srvloc is keyed on recnum and locnum
                                                // together.
                                                var recordValues = new Dictionary<string, string>();
                                                recordValues.Add("recnum", tmpInt.ToString());
                                                recordValues.Add("locnum", firstInt.ToString());
                                                strLocArr[1] = firstInt.ToString().Trim() + "  " +
                                                               MiddleMan.GetField(dbCnxn, "srvloc", "locnme", recordValues);
                                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "srvinv*locnme", RptLns[2],
                                                    strLocArr, ref curDate, ref RNO, ref GlobalValues.RptHdr,
                                                    PageObject.eRowType.SubHeader);

                                                // Drill Down
                                                drillDownRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, curDate, ref drillDownLine);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], drillDownRow, mDrillDownController, ref drillDownLine, "srvloc.recnum", "srvinv*locnme", "", tmpInt.ToString(), false);

                                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "", RptLns[6], strLocArr,
                                                    ref curDate, ref RNO, ref GlobalValues.RptHdr);
                                                locHdr = -1;
                                                // Location totals restart at zero with each new
                                                // location header, so every location subtotal covers
                                                // only its own invoices.
                                                locTotArr = new decimal[11];
                                            }

                                            if (Invoice_Aging_Lng_PrtInv(dbCnxn, ref strRecs, rptDte, StrArr,
                                                invoiceBalance, locTotArr, clnTotArr, grpTotArr, RptLns,
                                                ref curDate, ref RNO, ref GlobalValues.RptHdr,
                                                ref mDrillDownController, ref drillDownRow, ref drillDownLine, ref currentRecordIndex3or5, service_invoice_locs_data, ref lastLoc, ref lastInt))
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
                                            // NO PAYMENT - BACK OUT CLIENT TOTAL
                                            //----------------------------------------
                                            Invoice_Aging_Lng_Inv_Cln(ref strRecs, ref currentRecordIndex3or5, service_invoice_locs_data, ref lastLoc, ref lastInt);
                                        }
                                    }
                                    // After a location group ends, its total prints only if its
                                    // header was printed. Clearing locHdr lets the next location
                                    // of the same client get its own header.
                                    if (locHdr != 0)
                                    {
                                        Invoice_Aging_Lng_LocTtl(dbCnxn, StrArr, ref locTotArr, RptLns,
                                            ref GlobalValues.RptHdr, ref curDate, ref RNO, strRecs, strLocArr);
                                        locHdr = 0;
                                    }
                                }
                                if (clnHdr != 0)
                                {
                                    Invoice_Aging_Lng_ClnTtl(dbCnxn, StrArr, ref clnTotArr, RptLns, 
                                        ref GlobalValues.RptHdr, ref curDate, ref RNO, strRecs, strLocArr);
                                }
                            }
                            break;
                    }

                    // ALL CLIENTS GROUP TOTAL
                    //----------------------
                    ReportUtilities.Rpt_Usg_Str(dbCnxn, "", RptLns[6], StrArr, ref 
                        curDate, ref RNO, ref GlobalValues.RptHdr);
                    StrArr[1] = "Grand Totals:";
                    // The grand total columns map in order: slot 0 is the invoice balance, then
                    // current, 30, 60, 90 and 120 days, and slot 6 is over 120 days. This matches
                    // the field list on the print call below.
                    StrArr[2] = MBString.Str_Fmt_Cur(grpTotArr[0]);
                    StrArr[3] = MBString.Str_Fmt_Cur(grpTotArr[1]);
                    StrArr[4] = MBString.Str_Fmt_Cur(grpTotArr[2]);
                    StrArr[5] = MBString.Str_Fmt_Cur(grpTotArr[3]);
                    StrArr[6] = MBString.Str_Fmt_Cur(grpTotArr[4]);
                    StrArr[7] = MBString.Str_Fmt_Cur(grpTotArr[5]);
                    StrArr[8] = MBString.Str_Fmt_Cur(grpTotArr[6]);

                    // An option outside 1 through 5 skips every case of the switch, yet still
                    // reaches this point and prints a grand total of zeros.
                    ReportUtilities.Rpt_Usg_Str(dbCnxn, "srvinv*ttlnme,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls", RptLns[7], StrArr, ref curDate, ref RNO, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                    ReportUtilities.Rpt_End_Rpt(dbCnxn, ref curDate);
                }
            }
            catch (CustomErrorException cex)
            {
                // This custom error is logged and rethrown. Because it is caught first, it is not
                // wrapped again by the general handler below.
                Sage.Diagnostics.Log.Exception(cex, "", "");
                throw cex;
            }
            catch (NoRecordsFoundException nrf)
            {
                Sage.Diagnostics.Log.Exception(nrf, "", "");
                throw nrf;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Any other failure is logged and wrapped in a CustomErrorException whose message
                // starts "Error in Rpt11010326. " and then gives the original message.
                throw new CustomErrorException("Error in Rpt11010326. " + ex.Message);
            }
        }
        #endregion

        public static void Rpt11010441(String[] RptLns)
        {
            // Forwards to the two-argument version with a null drill-down controller.
            Rpt11010441(RptLns, null);
        }

        #region 11010441 Matching Invoices with Payments

        //*****************************************************************************
        // DESCRIPTION : Matching Invoices with Payments
        //*****************************************************************************
        public static void Rpt11010441(String[] RptLns, DrillDown.Controller drillDownController)
        {
            String regInSel = string.Empty, sqlTxt, tDte;
            String tmpChrStr, curDate, recFlds, whrFld, rptFlds, drillDownRow;
            String savField1Sub, savField2Sub, savField1Prd, savField2Prd, savField1Dte, savField2Dte;
            Decimal lastInt = 0, rptTot = 0, rptTot0 = 0;
            Int32 rptPrd, rptYr, recFldCnt, rowCount;
            string[] strRecs, strRecArr;
            // docInfo is the print buffer for header and detail lines. It is replaced with an
            // eleven-slot array at each new subaccount.
            string[] docInfo = new String[6];

            Int32 grpcnt, linecount = 0, drillDownLine = 0, invoiceLines;
            Decimal tmpInt, firstInt, wrkDec, totAmt;
            Boolean reportStopped = false;

            //DrillDown addition
            mDrillDownController = drillDownController;

            try
            {
                using (Connection dbCnxn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Verify the period criteria
                    if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                    {
                        // A nonzero result from the period check ends the report quietly, before
                        // any criteria fields are changed.
                        return;
                    }

                    // Only index 1 of strRecs is used, to hold the formatted subtotal or grand
                    // total.
                    strRecs = new String[3];

                    curDate = GlobalValues.RptHdr;
                    tmpChrStr = GlobalValues.RptHdr;
                    // Same header-scan loop as the aging report. It builds the starting line count
                    // in linecount.
                    while (tmpChrStr.Length > 0)
                    {
                        linecount = (Int32)(linecount + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpChrStr, "\t")));
                        MBString.Str_Nxt_Str(2, ref tmpChrStr, GlobalValues.CrtLnf);
                    }

                    Int32 rptYr2, rptPrd2;
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out rptPrd, out rptYr);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out rptPrd2, out rptYr2);

                    // Option 1 clears both period selections to "0". With no period given, the
                    // selections are set to the values for 1 and 12, which spans a full range.
                    // These changes to ReportObjects stay in place after the report returns.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        ReportObjects.PeriodYearSelection1 = "0";
                        ReportObjects.PeriodYearSelection2 = "0";
                    }
                    else if (rptPrd == 0)
                    {
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Setup Report Query
                    // -----------------------------------------
                    sqlTxt = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt" +
                             " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";

                    // Save the criteria fields
                    savField1Sub = ReportObjects.DataField1[1];
                    // The first three criteria fields are saved here and temporarily pointed at
                    // ledger columns. That way Rpt_Whr_Rpt builds its filter against
                    // lgtnln.subact, lgrtrn.actprd and lgrtrn.entdte instead of the fields set up
                    // for the screen.
                    savField2Sub = ReportObjects.DataField2[1];
                    savField1Prd = ReportObjects.DataField1[2];
                    savField2Prd = ReportObjects.DataField2[2];
                    savField1Dte = ReportObjects.DataField1[3];
                    savField2Dte = ReportObjects.DataField2[3];

                    ReportObjects.DataField1[1] = "lgtnln.subact";
                    ReportObjects.DataField2[1] = "lgtnln.subact";
                    ReportObjects.DataField1[2] = "lgrtrn.actprd";
                    ReportObjects.DataField2[2] = "lgrtrn.actprd";
                    ReportObjects.DataField1[3] = "lgrtrn.entdte";
                    ReportObjects.DataField2[3] = "lgrtrn.entdte";

                    ReportUtilities.Rpt_Whr_Rpt(dbCnxn, "lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref regInSel, true);
                    // A non-empty filter gets a leading " And " so it can follow the fixed
                    // conditions in the Where clause built next.
                    if (regInSel != "")
                    {
                        regInSel = " And " + regInSel;
                    }

                    // Only lines posted to the ledger account in LgrDed[2] are kept, from
                    // transactions with status below 3 and source 10 or 30. The sort order by
                    // subaccount, transaction and line number gives the two grouping levels below.
                    sqlTxt = sqlTxt + @"Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() +
                             " And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 30)  " + regInSel +
                             " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";

                    // Check the data
                    // ---------------------
                    rptFlds = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
                    rptFlds = rptFlds + ",reccln.clnnme";
                    recFlds = StandardReports.Rpt_Fld_Clc();
                    whrFld = StandardReports.Rpt_Whr_Fld();
                    rptFlds = rptFlds + recFlds + whrFld;
                    // If the field check fails, the report is stopped, but control still falls
                    // through to the restore of the criteria fields at the end.
                    if (StandardReports.Rpt_Chk_Scr(ref rptFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Read Transaction Lines
                        // ----------------------------------
                        var service_contract_line_reader = dbCnxn.ReadData(sqlTxt, false, out recFlds, false, false);
                        var service_contract_line_data = service_contract_line_reader.GetFieldData();
                        rowCount = service_contract_line_data.Count;
                        // The field count is the number of commas plus one. The row array is sized
                        // one larger, so index 1 can be the first selected column, which is
                        // lgtnln.subact.
                        recFldCnt = MBString.Str_Ins_Cnt(recFlds, ",") + 1;
                        strRecArr = new String[recFldCnt + 1];
                        // The criteria fields are restored before throwing, because the throw
                        // skips the restore at the end of the method.
                        if (rowCount == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = savField1Sub;
                            ReportObjects.DataField2[1] = savField2Sub;
                            ReportObjects.DataField1[2] = savField1Prd;
                            ReportObjects.DataField2[2] = savField2Prd;
                            ReportObjects.DataField1[3] = savField1Dte;
                            ReportObjects.DataField2[3] = savField2Dte;
                            throw new NoRecordsFoundException();
                        }

                        grpcnt = 0;
                        // localPrinted becomes -1 once any subtotal is printed. The grand total is
                        // printed only in that case.
                        int localPrinted = 0;

                        // grpcnt is the shared row index, and the inner transaction loop advances
                        // it, not this outer loop.
                        while (grpcnt < service_contract_line_data.Count)
                        {
                            strRecArr = MBString.ConvertToStringArray(service_contract_line_data[grpcnt]);
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                // Stopping leaves reportStopped set, which skips both the grand
                                // total and Rpt_End_Rpt.
                                reportStopped = true;
                                break;
                            }
                            tmpInt = MBString.Str_Num_Val(strRecArr[1]);
                            // A change of subaccount starts a new group: the subtotal resets and a
                            // header with the client name is printed. Because lastInt starts at 0,
                            // a first row with subaccount 0 would get no header and no reset.
                            if (lastInt != tmpInt)
                            {
                                rptTot = 0;
                                ReportUtilities.Rpt_Wid_Orp(dbCnxn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref curDate, ref linecount);
                                docInfo = new string[11];
                                tDte = MiddleMan.GetField(dbCnxn, "reccln", "clnnme", strRecArr[1], "recnum");
                                // The header shows the subaccount, " - " and the client name from
                                // reccln, where the subaccount is matched against recnum.
                                docInfo[1] = strRecArr[1].Trim() + " - "+ tDte;
                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "lgrtrn*clnnme", RptLns[1], docInfo, ref curDate, ref linecount,
                                    ref GlobalValues.RptHdr, PageObject.eRowType.GroupHeader);

                                // Drill Down
                                drillDownRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, curDate, ref drillDownLine);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], drillDownRow, mDrillDownController, ref drillDownLine, "reccln.recnum", "lgrtrn*clnnme", "", "", false);
                            }
                            lastInt = tmpInt;
                            firstInt = MBString.Str_Num_Val(strRecArr[2]);
                            wrkDec = firstInt;
                            invoiceLines = 0;
                            // This loop covers the consecutive lines of one transaction (column 2)
                            // within one subaccount. Before each re-test it loads the next row's
                            // keys into tmpInt and wrkDec.
                            while (lastInt == tmpInt && firstInt == wrkDec)
                            {
                                // The amount is credit minus debit. For example, debit 0 and
                                // credit 250 give 250, and debit 100 and credit 0 give -100.
                                totAmt = MBString.Str_Num_Val(strRecArr[8]) - MBString.Str_Num_Val(strRecArr[7]);
                                ReportUtilities.Rpt_Wid_Orp(dbCnxn, "2,3,4", RptLns, GlobalValues.RptHdr, ref curDate, ref linecount);
                                // Only the first line of a transaction shows its record number,
                                // transaction number and date. The later lines leave them blank,
                                // so each transaction is identified once.
                                if (invoiceLines == -1)
                                {
                                    docInfo[1] = "";
                                    docInfo[2] = "";
                                    docInfo[3] = "";
                                }
                                else
                                {
                                    docInfo[1] = strRecArr[2];
                                    docInfo[2] = strRecArr[3];
                                    docInfo[3] = strRecArr[4];
                                }
                                docInfo[4] = strRecArr[5];
                                docInfo[5] = MBString.Str_Fmt_Num(totAmt);
                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*dbtamt", RptLns[2], docInfo, ref curDate, ref linecount,
                                    ref GlobalValues.RptHdr);

                                // Drill Down
                                drillDownRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, curDate, ref drillDownLine);
                                // Each detail line is registered for drill-down, keyed on
                                // lgrtrn.recnum.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], drillDownRow, mDrillDownController, ref drillDownLine, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);


                                // Setting invoiceLines to -1 after the first line blanks the
                                // identifying columns on the rest of the transaction's lines.
                                invoiceLines = -1;
                                rptTot = rptTot + totAmt;
                                // The row buffer is replaced with an empty array of the same size.
                                // If no row follows, the buffer stays blank when it is passed to
                                // the later print calls.
                                strRecArr = new String[strRecArr.GetUpperBound(0) + 1];
                                grpcnt = grpcnt + 1;
                                if (grpcnt < service_contract_line_data.Count)
                                {
                                    strRecArr = MBString.ConvertToStringArray(service_contract_line_data[grpcnt]);
                                    tmpInt = MBString.Str_Num_Val(strRecArr[1]);
                                    wrkDec = MBString.Str_Num_Val(strRecArr[2]);
                                }
                                else
                                {
                                    // Setting -1 for both keys after the last row ends the inner
                                    // loop and makes the subtotal test below see a subaccount
                                    // change.
                                    tmpInt = -1;
                                    wrkDec = -1;
                                }
                            }
                            // The subtotal prints only when the next row belongs to another
                            // subaccount, or at the end. A new transaction in the same subaccount
                            // keeps adding to rptTot.
                            if (lastInt != tmpInt)
                            {
                                localPrinted = -1;
                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "", RptLns[3], strRecArr, ref curDate, ref linecount, ref GlobalValues.RptHdr);
                                // The format gives group separators and two decimals. For example,
                                // 1234567.5 prints as "1,234,567.50".
                                strRecs[1] = rptTot.ToString("###,###,##0.00");
                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "lgrtrn*dbtamt", RptLns[4], strRecs, ref curDate, ref linecount, ref GlobalValues.RptHdr, PageObject.eRowType.SubTotal);
                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "", RptLns[5], strRecArr, ref curDate, ref linecount, ref GlobalValues.RptHdr);
                                // rptTot0 collects every printed subtotal and becomes the grand
                                // total.
                                rptTot0 = rptTot0 + rptTot;
                            }
                        }
                        if (!reportStopped)
                        {
                            // The grand total is printed only if at least one subtotal was
                            // printed.
                            if (localPrinted == -1)
                            {
                                strRecs[1] = rptTot0.ToString("###,###,##0.00");
                                ReportUtilities.Rpt_Wid_Orp(dbCnxn, "6,7", RptLns, GlobalValues.RptHdr, ref curDate, ref linecount);
                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "", RptLns[6], strRecArr, ref curDate, ref linecount, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(dbCnxn, "lgrtrn*dbtamt", RptLns[7], strRecs, ref curDate, ref linecount,
                                    ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                            }
                            ReportUtilities.Rpt_End_Rpt(dbCnxn, ref curDate);
                        }
                    }

                    // Restore the criteria fields
                    ReportObjects.DataField1[1] = savField1Sub;
                    // The saved criteria fields are put back on the normal path. Later reports
                    // then see the values that were there before this report.
                    ReportObjects.DataField2[1] = savField2Sub;
                    ReportObjects.DataField1[2] = savField1Prd;
                    ReportObjects.DataField2[2] = savField2Prd;
                    ReportObjects.DataField1[3] = savField1Dte;
                    ReportObjects.DataField2[3] = savField2Dte;
                }
            }
            catch (CustomErrorException cex)
            {
                Sage.Diagnostics.Log.Exception(cex, "", "");
                // This custom error is logged and rethrown without being wrapped again.
                throw cex;
            }
            catch (NoRecordsFoundException nrf)
            {
                Sage.Diagnostics.Log.Exception(nrf, "", "");
                throw nrf;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Any other failure is logged and wrapped in a CustomErrorException whose message
                // starts "Error in Rpt11010441. ".
                throw new CustomErrorException("Error in Rpt11010441. " + ex.Message);
            }
        }
        #endregion

        #region 11010431 Register of Payments Applied to Invoices
        public static void Rpt11010431(String[] RptLns)
        {
            // Forwards to the two-argument version with a null drill-down controller.
            Rpt11010431(RptLns, null);
        }

        #endregion
    }
}
