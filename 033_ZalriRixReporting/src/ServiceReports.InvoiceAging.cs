/*
 * Builds a service invoice aging report: it reads invoices with status below 5 using the report's
 * SQL, fills each invoice's outstanding balance, and prints those with a nonzero balance with
 * client, location and grand totals in current, 30, 60, 90 and 120 day columns. InvoiceAging picks
 * a flat, per-client or per-client-and-location layout from GlobalValues.RptOpt. It walks the
 * result rows with an index that the Invoice_Aging_* helpers advance by reference, and they also
 * update the current client and location numbers from the next row. Page state
 * (GlobalValues.RptHdr, strSrvPer, intLnOfst) and the static mDrillDownController are threaded by
 * reference through every printing call, so those calls must run in row order. The Rpt11010326 and
 * Rpt11010356 entry points forward to InvoiceAgingLong and differ only in the flag they pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessObjects;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ServiceReports
    {
        /// <summary>
        /// Prints the aging report for the rows returned by GlobalValues.RptSql. RptLns holds
        /// layout lines by position: 1 is the client header, 2 the location header, 6 is printed
        /// after each header and before the grand total, and 7 is the grand total.
        /// drillDownController is kept in the static mDrillDownController, and ageByInvoiceDate
        /// makes every row age on column 11 instead of column 3.
        /// </summary>
        public static void InvoiceAging(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController, bool ageByInvoiceDate)
        {
            string[] strDta = new string[0];
            string[] strFlds = new string[0];
            // Running totals for location, client and the whole report, handed to
            // Invoice_Aging_PrtInv for every printed invoice; only indices 1 to 5 are read here,
            // for the five age columns of the grand total.
            decimal[] dblClnTtl = new decimal[11];
            decimal[] dblLocTtl = new decimal[11];
            decimal[] dblAryTtl = new decimal[11];
            // Text fields of a total line; entries 1 to 6 are filled for the grand total at the
            // end.
            string[] strTtlStr = new string[21];
            string[] strPrtFld = new string[2];
            int intPrd = new int();
            string strFldLst = string.Empty;
            string strFldLn = string.Empty;
            string strWhrLst = string.Empty;
            string strWhrLn = string.Empty;
            string strRptHdr = string.Empty;
            int intLnOfst = new int();
            string strOrgStr = string.Empty;
            string strBtmStr = string.Empty;
            int intNumRcd = 0;
            int intFldCnt = new int();
            string strSrvPer = string.Empty;
            decimal decWrkVal = new decimal();
            decimal decRecNum = new decimal();
            decimal decLocWrk = new decimal();
            decimal decLocNum = new decimal();
            int intRecNum = new int();
            int intinvncts = new int();
            int intLocCnt = new int();
            decimal decAmount = new decimal();
            decimal decDscTkn = new decimal();
            decimal decAplCrd = new decimal();
            decimal decBalance = new decimal();
            string strPmtPer = string.Empty;
            string strCurDte = string.Empty;
            string strActPer = string.Empty;
            // Updated by reference by GetBottomDetailRows and CodedReportMiracleWorker and carried
            // between headers and invoices.
            int maxPeriodFound = new int();

            // Stored in the static field so the helpers that take it by reference share the same
            // controller and may replace it.
            mDrillDownController = drillDownController;

            try
            {
                // One connection serves the read, every name lookup and all printing calls; it is
                // disposed when the report ends, returns early or throws.
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //***********************************************************************
                    // Calculate Date Range
                    //***********************************************************************
                    int calYear = 0;
                    // An intPrd of 0 or less takes the current-date path below; calYear is only
                    // used to turn a chosen period into a calendar date.
                    ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1,
                        out intPrd, out calYear);
                    // strSrvPer starts as a copy of the header and is then updated by reference by
                    // every printing call.
                    strSrvPer = GlobalValues.RptHdr;

                    strOrgStr = GlobalValues.RptHdr;
                    // Adds a numeric piece from each tab-separated header line into intLnOfst;
                    // each pass consumes text from strOrgStr through the ref arguments, so the
                    // loop ends only when the copy is used up.
                    while (strOrgStr.Length > 0)
                    {
                        intLnOfst = (int)(intLnOfst + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strOrgStr, "\t")));
                        MBString.Str_Nxt_Str(2, ref strOrgStr, GlobalValues.CrtLnf);
                    }
                    string invSql = GlobalValues.RptSql;

                    // IndexOf returns -1 when WHERE is absent, so adding 1 gives 0 and the status
                    // filter opens with Where; otherwise it is joined with And. Upper-casing first
                    // makes the test case-insensitive.
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1 == 0)
                    {
                        invSql = invSql + " Where srvinv.status < 5";
                    }
                    else
                    {
                        invSql = invSql + " And srvinv.status < 5";
                    }

                    string strPerCrt = string.Empty;
                    // With a period chosen, payments are limited by srvpmt.actper against that
                    // period and invoices age as of the last day of its month. Without one, they
                    // age as of today and strPerCrt stays empty.
                    if (intPrd > 0)
                    {
                        strPerCrt = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearCriteria("srvpmt.actper", " > ", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1);

                        System.DateTime CalcDate;
                        CalcDate = ZalriRix.ReportManager.ReportUtilities.GetCalendarDateForPeriod(calYear, intPrd);
                        strCurDte = MBDate.GetLastDayOfMonth(CalcDate);

                    }
                    else
                    {
                        strCurDte = MBDate.CurDte();
                    }
                    strFldLst = GlobalValues.AllFld;

                    // The three srvpmt columns are always added; layouts 2 and 4 add the client
                    // columns, and layouts 3 and 5 also add the location name.
                    strFldLst = strFldLst + ",srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
                    switch (ZalriRix.ReportManager.GlobalValues.RptOpt)
                    {
                        case 2:
                        case 4:
                            strFldLst = strFldLst + ",srvinv.clnnum,reccln.clnnme";
                            break;
                        case 3:
                        case 5:
                            strFldLst = strFldLst + ",srvinv.clnnum,reccln.clnnme,srvloc.locnme";
                            break;
                    }
                    // Calculated and where fields are appended before Rpt_Chk_Scr vets the list; a
                    // result of -1 turns the stop light red and ends the report with nothing
                    // printed.
                    strFldLn = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    strWhrLn = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    strFldLst = strFldLst + strFldLn + strWhrLn;
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref strFldLst) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // RptOpt 1 lists invoices in invoice order; 2 and 4 group by client (2 by
                    // client number, 4 by client name); 3 and 5 group by client, then location.
                    // Any other value reads no rows and prints only grand totals of zero.
                    switch (ZalriRix.ReportManager.GlobalValues.RptOpt)
                    {
                        case 1:
                            invSql = invSql + " Order By srvinv.recnum";
                            // ReadData returns strWhrLst; its comma count plus one sizes strFlds
                            // and strDta, though strDta is replaced by each converted row below.
                            RowData rowdata = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, invSql, false, out strWhrLst, false, false);
                            List<string> results = rowdata.GetFieldData();
                            intNumRcd = results.Count;
                            intFldCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(strWhrLst, ",") + 1;
                            strFlds = new string[intFldCnt + 1];
                            strDta = new string[intFldCnt + 1];
                            // An empty result sets the stop light and throws
                            // NoRecordsFoundException, which the matching catch logs and rethrows.
                            if (intNumRcd == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }
                            // j is never incremented in this loop. Invoice_Aging_PrtInv and
                            // Invoice_Aging_Inv_Cln take it by reference and move it on, so each
                            // call must advance it or the loop would not end.
                            int j = 0;
                            while (j < results.Count)
                            {
                                strDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(results[j]);
                                // DoEvents lets the UI process messages so a stop request can set
                                // the stop light. The light is checked at once, and the report
                                // ends without totals.
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }
                                // Column 11 overwrites column 3, so the rest of the code ages the
                                // row on that date.
                                if (ageByInvoiceDate)
                                {
                                    strDta[3] = strDta[11];
                                }

                                // Fills the payment sums and decBalance for this invoice, limited
                                // by strPerCrt when a period is set.
                                Invoice_Aging_SrvPrd(connection, strDta, ref decAmount, ref decDscTkn, ref decAplCrd, intPrd, ref decBalance, strPerCrt);
                                // Math.Abs keeps credit balances as well as debit ones. Only an
                                // exact zero is skipped, e.g. 120.00 invoiced and 120.00 paid.
                                if (Math.Abs(decBalance) > 0M)
                                {
                                    // A false result stops the report at once, without client or
                                    // grand totals.
                                    if (Invoice_Aging_PrtInv(connection, ref strDta, strCurDte, ref strTtlStr, decBalance, dblLocTtl, dblClnTtl, dblAryTtl, RptLns, ref strSrvPer, ref intLnOfst,
                                        ref GlobalValues.RptHdr, ref mDrillDownController, ref strBtmStr, ref maxPeriodFound, ref j, results, ref decLocNum, ref decRecNum) == false)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    Invoice_Aging_Inv_Cln(ref strDta, ref j, results, ref decLocNum, ref decRecNum);   //Read Next Invoice, catch if last for client
                                }
                            }
                            break;
                        case 2:
                        case 4:
                            // Layouts 2 and 4 differ only in sort order; both break on the client
                            // number in column 4.
                            if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)
                            {
                                invSql = invSql + " Order By srvinv.clnnum, srvinv.recnum";
                            }
                            else
                            {
                                invSql = invSql + " Order By reccln.clnnme, srvinv.recnum";
                            }
                            RowData rowdata1 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, invSql, false, out strWhrLst, false, false);
                            List<string> results1 = rowdata1.GetFieldData();
                            intNumRcd = results1.Count;
                            intFldCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(strWhrLst, ",") + 1;
                            strFlds = new string[intFldCnt + 1];
                            strDta = new string[intFldCnt + 1];
                            if (intNumRcd == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }
                            int j1 = 0;
                            while (j1 < results1.Count)
                            {
                                strDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(results1[j1]);
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }
                                if (ageByInvoiceDate)
                                {
                                    strDta[3] = strDta[11];
                                }
                                // Column 4 is used as the client number, as it keys the reccln
                                // lookup. decRecNum is set equal so the inner loop starts; the
                                // helpers update it from the next row, so the loop ends when the
                                // client changes.
                                decWrkVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(strDta[4]);
                                decRecNum = decWrkVal;
                                // intinvncts stays 0 until the first invoice with a balance prints
                                // the client header, then becomes -1. A client whose invoices all
                                // have zero balance prints nothing, not even a total.
                                intinvncts = 0;
                                while (decRecNum == decWrkVal)
                                {
                                    // Repeated here because rows read by the helpers inside this
                                    // loop need the same swap.
                                    if (ageByInvoiceDate)
                                    {
                                        strDta[3] = strDta[11];
                                    }
                                    Invoice_Aging_SrvPrd(connection, strDta, ref decAmount, ref decDscTkn, ref decAplCrd, intPrd, ref decBalance, strPerCrt);
                                    if (Math.Abs(decBalance) > 0M)
                                    {
                                        if (intinvncts == 0)
                                        {
                                            // Rpt_Wid_Orp is called with the line list "1,6,3"
                                            // just before the client header block.
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,6,3", RptLns, GlobalValues.RptHdr, ref strSrvPer, ref intLnOfst);
                                            // Header text is the client number, two spaces and the
                                            // name from reccln, e.g. client 1042 gives "1042  "
                                            // followed by its name. GetBottomDetailRows and
                                            // CodedReportMiracleWorker then attach a drill-down
                                            // keyed on reccln.recnum to that header line.
                                            strPrtFld[1] = decWrkVal.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "reccln", "clnnme", decWrkVal.ToString(), "recnum");
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "srvinv*clnnme", RptLns[1], strPrtFld, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                                            strBtmStr = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strSrvPer, ref maxPeriodFound);
                                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBtmStr, mDrillDownController, ref maxPeriodFound, "reccln.recnum", "srvinv*clnnme", "", "", false);
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strPrtFld, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr);
                                            intinvncts = -1;
                                        }
                                        if (Invoice_Aging_PrtInv(connection, ref strDta, strCurDte, ref strTtlStr, decBalance, dblLocTtl, dblClnTtl, dblAryTtl, RptLns, ref strSrvPer, ref intLnOfst,
                                            ref GlobalValues.RptHdr, ref mDrillDownController, ref strBtmStr, ref maxPeriodFound, ref j1, results1, ref decLocNum, ref decRecNum) == false)
                                        {
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        Invoice_Aging_Inv_Cln(ref strDta, ref j1, results1, ref decLocNum, ref decRecNum);   //Read Next Invoice, catch if last for client
                                    }
                                }
                                // A client total is printed only if the header was printed;
                                // dblClnTtl is passed by reference to the total helper.
                                if (intinvncts != 0)
                                {
                                    Invoice_Aging_ClnTtl(connection, strTtlStr, ref dblClnTtl, RptLns, ref GlobalValues.RptHdr, ref strSrvPer, ref intLnOfst, strDta, strPrtFld);
                                }
                            }
                            break;
                        case 3:
                        case 5:
                            // Layouts 3 and 5 differ only in sort order; both break on client in
                            // column 4 and location in column 5.
                            if (ZalriRix.ReportManager.GlobalValues.RptOpt == 3)
                            {

                                invSql = invSql + " Order By srvinv.clnnum, srvinv.locnum, srvinv.recnum";
                            }
                            else
                            {
                                invSql = invSql + " Order By reccln.clnnme, srvloc.locnme, srvinv.recnum";
                            }
                            RowData rowdata2 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, invSql, false, out strWhrLst, false, false);
                            List<string> results2 = rowdata2.GetFieldData();
                            intNumRcd = results2.Count;
                            intFldCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(strWhrLst, ",") + 1;
                            strFlds = new string[intFldCnt + 1];
                            strDta = new string[intFldCnt + 1];
                            if (intNumRcd == 0)
                            {
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                throw new ZalriRix.ReportManager.NoRecordsFoundException();
                            }
                            int j2 = 0;
                            while (j2 < results2.Count)
                            {
                                strDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(results2[j2]);
                                Application.DoEvents();
                                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                {
                                    return;
                                }
                                if (ageByInvoiceDate)
                                {
                                    strDta[3] = strDta[11];
                                }
                                decWrkVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(strDta[4]);
                                decRecNum = decWrkVal;
                                intLocCnt = 0;
                                intinvncts = 0;
                                while (decRecNum == decWrkVal)
                                {
                                    // Column 5 is the location number. The inner loop runs while
                                    // both location and client stay the same, since the next row
                                    // may start a new client with the same location number.
                                    decLocWrk = ZalriRix.StringUtilities.MBString.Str_Num_Val(strDta[5]);
                                    decLocNum = decLocWrk;
                                    while (decLocNum == decLocWrk && decRecNum == decWrkVal)
                                    {
                                        if (ageByInvoiceDate)
                                        {
                                            strDta[3] = strDta[11];
                                        }
                                        Invoice_Aging_SrvPrd(connection, strDta, ref decAmount, ref decDscTkn, ref decAplCrd, intPrd, ref decBalance, strPerCrt);
                                        if (Math.Abs(decBalance) > 0M)
                                        {
                                            if (intinvncts == 0)
                                            {
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,6,2,6,3", RptLns, GlobalValues.RptHdr, ref strSrvPer, ref intLnOfst);
                                                strPrtFld[1] = decWrkVal.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "reccln", "clnnme", decWrkVal.ToString(), "recnum");
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "srvinv*clnnme", RptLns[1], strPrtFld, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                                                strBtmStr = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strSrvPer, ref maxPeriodFound);
                                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBtmStr, mDrillDownController, ref maxPeriodFound, "reccln.recnum", "srvinv*clnnme", "", "", false);
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strPrtFld, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr);
                                                intinvncts = -1;
                                            }

                                            // The location sub-header prints once per location and
                                            // only for a location number above 0; it also starts
                                            // dblLocTtl afresh. Rows with location 0 get no
                                            // sub-header and no location total.
                                            if (intLocCnt == 0 && decLocWrk > 0)
                                            {
                                                System.Collections.Generic.Dictionary<string, string> conditions = new System.Collections.Generic.Dictionary<string, string>();
                                                conditions.Add("recnum", decWrkVal.ToString());
                                                conditions.Add("locnum", decLocWrk.ToString());
                                                // The location name is looked up in srvloc by client
                                                // recnum and locnum together, and its drill-down is
                                                // keyed on srvloc.recnum with the client number
                                                // passed alongside.
                                                strPrtFld[1] = decLocWrk.ToString().Trim() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "srvloc", "locnme", conditions);
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "srvinv*locnme", RptLns[2], strPrtFld, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr, PageObject.eRowType.SubHeader);
                                                strBtmStr = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, strSrvPer, ref maxPeriodFound);
                                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], strBtmStr, mDrillDownController, ref maxPeriodFound, "srvloc.recnum", "srvinv*locnme", "", decWrkVal.ToString(), false);
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strPrtFld, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr);
                                                intLocCnt = -1;
                                                dblLocTtl = new decimal[11];
                                            }

                                            if (Invoice_Aging_PrtInv(connection, ref strDta, strCurDte, ref strTtlStr, decBalance, dblLocTtl, dblClnTtl, dblAryTtl, RptLns, ref strSrvPer, ref intLnOfst,
                                                ref GlobalValues.RptHdr, ref mDrillDownController, ref strBtmStr, ref maxPeriodFound, ref j2, results2, ref decLocNum, ref decRecNum) == false)
                                            {
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            Invoice_Aging_Inv_Cln(ref strDta, ref j2, results2, ref decLocNum, ref decRecNum);   //Read Next Invoice, catch if last for client
                                        }
                                    }
                                    // Prints the location total and clears intLocCnt so the next
                                    // location with a balance gets its own sub-header.
                                    if (intLocCnt != 0)
                                    {
                                        Invoice_Aging_LocTtl(connection, strTtlStr, ref dblLocTtl, RptLns, ref GlobalValues.RptHdr, ref strSrvPer, ref intLnOfst, strDta, strPrtFld);
                                        intLocCnt = 0;
                                    }
                                }
                                if (intinvncts != 0)
                                {
                                    Invoice_Aging_ClnTtl(connection, strTtlStr, ref dblClnTtl, RptLns, ref GlobalValues.RptHdr, ref strSrvPer, ref intLnOfst, strDta, strPrtFld);
                                }
                            }
                            break;
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strTtlStr, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr);
                    // dblAryTtl entries 1 to 5 fill the current, 30, 60, 90 and 120 day fields, in
                    // the order of the field list given to Rpt_Usg_Str, each formatted as
                    // currency.
                    strTtlStr[1] = "Grand Totals:";
                    strTtlStr[2] = MBString.Str_Fmt_Cur((dblAryTtl[1]));
                    strTtlStr[3] = MBString.Str_Fmt_Cur((dblAryTtl[2]));
                    strTtlStr[4] = MBString.Str_Fmt_Cur((dblAryTtl[3]));
                    strTtlStr[5] = MBString.Str_Fmt_Cur((dblAryTtl[4]));
                    strTtlStr[6] = MBString.Str_Fmt_Cur((dblAryTtl[5]));
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "srvinv*ttlnme,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day", RptLns[7], strTtlStr, ref strSrvPer, ref intLnOfst, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                    // Closes the report. It is reached only when the row loops finish without an
                    // early return.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref strSrvPer);
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Already a report error, so it is logged and rethrown as is.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException nrfex)
            {
                // Logged and rethrown so callers can tell an empty result from a failure.
                Sage.Diagnostics.Log.Exception(nrfex, "", "");
                throw nrfex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and wrapped in CustomErrorException, with a fixed
                // report label prefixed to its message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt11010321. " + ex.Message);
            }
        }

        /// <summary>
        /// Entry point without drill-down: passes a null controller and false to InvoiceAgingLong.
        /// </summary>
        public static void Rpt11010326(string[] RptLns)
        {
            InvoiceAgingLong(RptLns,null, false);
        }

        /// <summary>
        /// Same as the overload above, but with a drill-down controller.
        /// </summary>
        public static void Rpt11010326(string[] RptLns,ZalriRix.DrillDown.Controller drillDownController)
        {
            InvoiceAgingLong(RptLns, drillDownController, false);
        }

        public static void Rpt11010356(string[] RptLns)
        {

            // Differs from Rpt11010326 only in passing true as the final argument to
            // InvoiceAgingLong.
            InvoiceAgingLong(RptLns, null, true);
        }

        public static void Rpt11010356(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Drill-down variant of the overload above, also passing true.
            InvoiceAgingLong(RptLns, drillDownController, true);
        }
    }
}
