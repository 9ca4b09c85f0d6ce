/*
 * Builds the detailed receivable invoice aging report. It assembles a field list and the stored
 * report query, keeps only invoices with status below 5, reads the rows once, and walks them in
 * one of three layouts chosen by the report option: a flat list by invoice record, grouped by job,
 * or grouped by client then job. For each row, Invoice_Aging_Lng_ActPrd works out amounts and a
 * value in CurJb_Num. Rows where that value is nonzero go to Invoice_Aging_Lng_Prt_Rcd, and the
 * rest go to Invoice_Aging_Inv_Job; both calls advance the shared row index and group keys by ref.
 * Group headers print only when a group has a nonzero row, subtotals follow each printed group,
 * and grand totals and the report end follow the switch.
 */
using SMB = ZalriRix;
using System;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
     public partial class ReceivableReports
        {
            #region Aging Reports
            /// <summary>
            /// Print the Detail Aging Report for Invoices Receivable.
            /// </summary>
            private static void ARInvoiceAgingLongReport(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController, bool ageByInvoiceDate)
            {
                string[] FlsArr = new string[0];
                // Running totals, sized 4 by 11 and passed unchanged into each print and subtotal
                // call, so job, client and grand totals all build up in this one array across the
                // whole report.
                decimal[,] Ttl = new decimal[4, 11];
                // Scratch row for subtotal lines; only element 1 is set here, to the caption of
                // the totals row being printed.
                string[] RowFlds = new string[21];
                // Holds the job heading text, at index 1 only, for the second-level heading in the
                // client layout.
                string[] Jb_Rw = new string[2];
                // Holds the first-level group heading text at index 1, a job in options 2 and 4 or
                // a client in options 3 and 5; it is also the array handed to every subtotal call.
                string[] Jb_Ary = new string[2];
                // Stays 0 unless period criteria are read below, and a value of 0 switches off the
                // payment fields, the payment period filter and the period-end as-of date.
                int Prd_Num = 0;
                string Fld_Nme = string.Empty;
                string Add_Fld = string.Empty;
                // First holds extra where-fields for the field list, then is reused as the as-of
                // date string passed to each printed record.
                string Add_Whr = string.Empty;
                string RptSql = string.Empty;
                string Hdr_Stg = string.Empty;
                // Accumulated from the report header before printing starts and then updated by
                // ref by the layout helpers.
                int Stl_Lgh = 0;
                string Lne_Stg = string.Empty;
                string Row_Typ = string.Empty;
                string Rpt_Nme = string.Empty;
                int Fld_Cnt = 0;
                string Msg_Stg = string.Empty;
                int Msg_Dpt = 0;
                // Set by Invoice_Aging_Lng_ActPrd for each row; the sign is ignored and only a
                // nonzero magnitude causes the row to print.
                decimal CurJb_Num;
                CurJb_Num = new decimal();
                decimal Old_Job;
                Old_Job = new decimal();
                // Group key of the row currently loaded; the record and skip helpers update it by
                // ref, and that update is what ends the inner job loops.
                decimal Fst_Job;
                Fst_Job = new decimal();
                int Res_Sw = 0;
                int Cln_Brk = 0;
                // Client key of the current row, updated by ref like Fst_Job so the client loop
                // can see when the client changes.
                decimal CurCln_Num;
                CurCln_Num = new decimal();
                decimal Old_Cln;
                Old_Cln = new decimal();
                int Job_Brk = 0;
                decimal Dtl_Amt;
                Dtl_Amt = new decimal();
                decimal Tot_Amt;
                Tot_Amt = new decimal();
                string Fnd_Sql = string.Empty;
                string Btm_Dtl = string.Empty;
                string ExpJobSql = string.Empty;
                // Drill-down row position, shared by ref between the bottom-detail helpers and the
                // record printer so the positions continue across groups.
                int DtlRow = 0;

                // The method is static, so this assignment sets the static controller field that
                // every later print and drill-down call receives.
                mDrillDownController = drillDownController;


                try
                {
                    // A single connection serves the main query and every per-row lookup, and it
                    // is disposed when the report finishes or throws.
                    using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        int Fw_Prd = 0;
                        // During a drill-down the period criteria are not read, so Prd_Num stays 0
                        // and the report ages against the current date; the report option is taken
                        // from the drill-down instead.
                        if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                        {
                            ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out Prd_Num, out Fw_Prd);
                        }
                        else
                        {
                            ZalriRix.ReportManager.GlobalValues.RptOpt = ZalriRix.DrillDown.DDManager.GetReportOptionButton();
                        }

                        // The column order built here fixes the FlsArr positions read later: index
                        // 3 as the date to age, 12 as the aging date, 6 as the job in options 2
                        // and 4, and 4 and 5 as client and job in options 3 and 5.
                        Fld_Nme = ZalriRix.ReportManager.GlobalValues.AllFld;
                        Fld_Nme = Fld_Nme + ",acrinv.status,acrinv.recnum";
                        // Payment columns are added only when a period is chosen, so the per-row
                        // amount calculation can take payments into account.
                        if (Prd_Num > 0)
                        {
                            Fld_Nme = Fld_Nme + ",acrinv.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.recnum";
                        }
                        // Options 2 and 4 add the job number and name; options 3 and 5 add job
                        // number, client number, job name and client name; option 1 adds nothing.
                        switch (ZalriRix.ReportManager.GlobalValues.RptOpt)
                        {
                            case 2:
                            case 4:
                                Fld_Nme = Fld_Nme + ",acrinv.jobnum,actrec.jobnme";
                                break;
                            case 3:
                            case 5:
                                Fld_Nme = Fld_Nme + ",acrinv.jobnum,actrec.clnnum,actrec.jobnme,reccln.clnnme";
                                break;
                        }
                        Add_Fld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                        Add_Whr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                        Fld_Nme = Fld_Nme + Add_Fld + Add_Whr;
                        // The check takes the field list by ref and can change it; a result of -1
                        // stops the report before any query runs.
                        if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref Fld_Nme) == -1)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            return;
                        }
                        Hdr_Stg = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        Rpt_Nme = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        // The loop ends only once Rpt_Nme is empty, so it depends on Str_Nxt_Str
                        // consuming text through the ref argument. Each pass adds one numeric
                        // value from the header line to Stl_Lgh and then drops the rest of that
                        // line.
                        while (Rpt_Nme.Length > 0)
                        {
                            Stl_Lgh = (int)(Stl_Lgh + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref Rpt_Nme, "\t")));
                            Lne_Stg = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref Rpt_Nme, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                        }
                        RptSql = ZalriRix.ReportManager.GlobalValues.RptSql;
                        // IndexOf returns -1 when the text is absent, so adding 1 gives 0 only
                        // when no WHERE appears anywhere in the upper-cased query. For example,
                        // "Select ... From acrinv" gets " Where acrinv.status < 5", and a query
                        // that already filters gets " And acrinv.status < 5".
                        if ((RptSql.ToUpper().IndexOf("WHERE")+1) == 0)
                        {
                            RptSql += " Where acrinv.status < 5";
                        }
                        else
                        {
                            RptSql += " And acrinv.status < 5";
                        }
                        string wc = string.Empty;
                        // With a period chosen, wc limits payments to periods after the chosen
                        // one, and the as-of date is the last day of the month that holds that
                        // period's calendar date.
                        if (Prd_Num > 0)
                        {
                            wc = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearCriteria("acrpmt.actper", " > ", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1);
                            var asDate = ZalriRix.ReportManager.ReportUtilities.GetCalendarDateForPeriod(Fw_Prd, Prd_Num);
                            Add_Whr = ZalriRix.DateUtilities.MBDate.GetLastDayOfMonth(asDate);
                        }
                        else
                        {
                            Add_Whr = ZalriRix.DateUtilities.MBDate.CurDte();
                        }
                        // This placeholder is replaced by the first row read in whichever layout
                        // runs.
                        FlsArr = new string[12];
                        switch (ZalriRix.ReportManager.GlobalValues.RptOpt)
                        {
                            // Flat layout: rows come in invoice record order with no grouping and
                            // no subtotals before the grand totals.
                            case 1:
                                RptSql = RptSql + " Order By acrinv.recnum";
                               
                                SMB.DataAccess.RowData rArray = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(
                                        conn,
                                        RptSql,
                                        false,
                                        out Msg_Stg,
                                        false,
                                        false);
                                
                                // The no-records check comes after the read, so an empty result
                                // raises NoRecordsFoundException with the stop light set, and the
                                // catch below logs it and passes it to the caller.
                                var rowsArray = rArray.GetFieldData();
                                Fld_Cnt = rowsArray.Count;
                                Msg_Dpt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Msg_Stg, ",") + 1;
                                string[] Fld_Ary = new string[Msg_Dpt + 1];
                                if (Fld_Cnt == 0)
                                {
                                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                    throw new global::ZalriRix.ReportManager.NoRecordsFoundException();
                                }
                                // The loop header never advances the index;
                                // Invoice_Aging_Lng_Prt_Rcd or Invoice_Aging_Inv_Job moves it by
                                // ref, and the loop ends when either one pushes it past the last
                                // row.
                                for (var detailRecsCounter = 0; detailRecsCounter < rowsArray.Count; )
                                {
                                    FlsArr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rowsArray[detailRecsCounter]);
                                    //get events that may have been fired on the main form while in this report
                                    Application.DoEvents();
                                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }
                                    // Copying the aging date into the date slot before the amount
                                    // calculation makes the buckets follow the invoice aging date
                                    // rather than the posted date.
                                    if (ageByInvoiceDate == true)
                                    {
                                        FlsArr[3] = FlsArr[12]; //use the aging date instead of the actual date, before we age it.
                                    }
                                    Invoice_Aging_Lng_ActPrd(conn, ref Dtl_Amt, ref Tot_Amt, FlsArr, Prd_Num, ref CurJb_Num, wc);
                                    // A zero value sends the row to Invoice_Aging_Inv_Job, so it
                                    // never prints and adds nothing to the totals.
                                    if (Math.Abs(CurJb_Num) > 0)
                                    {
                                        // A false result from the record printer ends the whole
                                        // report at once with no totals.
                                        if (!Invoice_Aging_Lng_Prt_Rcd(conn, RowFlds, ref FlsArr, Add_Whr, RptLns, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref detailRecsCounter, rowsArray, ref CurCln_Num, ref Fst_Job, Dtl_Amt, Tot_Amt, Ttl, ref mDrillDownController, ref Btm_Dtl, ref DtlRow))
                                        {
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        Invoice_Aging_Inv_Job(ref FlsArr, ref detailRecsCounter, rowsArray, ref CurCln_Num, ref Fst_Job);
                                    }
                                }
                                break;
                            case 2:
                            case 4:
                                // Option 2 groups by job number and option 4 by job name; invoice
                                // record order inside each job is the same for both.
                                if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)
                                {
                                    RptSql = RptSql + " Order By acrinv.jobnum, acrinv.recnum";
                                }
                                else
                                {
                                    RptSql = RptSql + " Order By actrec.jobnme, acrinv.recnum";
                                }
                                SMB.DataAccess.RowData rowArray = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(
                                        conn,
                                        RptSql,
                                        false,
                                        out Msg_Stg,
                                        false,
                                        false);

                                // Same read, empty-result rule and stop-light check as the flat
                                // layout.
                                var rowsArr = rowArray.GetFieldData();
                                Fld_Cnt = rowsArr.Count;
                                Msg_Dpt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Msg_Stg, ",") + 1;
                                string[] Fld2_Ary = new string[Msg_Dpt + 1];
                                if (Fld_Cnt == 0)
                                {
                                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                                }
                                for (var detailCntr = 0; detailCntr < rowsArr.Count; )
                                {
                                    FlsArr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rowsArr[detailCntr]);
                                    Application.DoEvents();
                                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }
                                    if (ageByInvoiceDate == true)
                                    {
                                        FlsArr[3] = FlsArr[12]; //use the aging date instead of the actual date, before we age it.
                                    }
                                    // The group key is taken from the first row of the job, and
                                    // Fst_Job, changed by ref in the calls below, ends the inner
                                    // loop once a row from another job is loaded.
                                    Old_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(FlsArr[6]);
                                    Fst_Job = Old_Job;
                                    Job_Brk = 0;
                                    while (Fst_Job == Old_Job)
                                    {
                                        // Those calls can load the next row into FlsArr by ref, so
                                        // the aging-date swap is done again at the top of each
                                        // inner pass as well as at the outer one.
                                        if (ageByInvoiceDate == true)
                                        {
                                            FlsArr[3] = FlsArr[12]; //use the aging date instead of the actual date, before we age it.
                                        }
                                        Invoice_Aging_Lng_ActPrd(conn, ref Dtl_Amt, ref Tot_Amt, FlsArr, Prd_Num, ref CurJb_Num, wc);
                                        if (Math.Abs(CurJb_Num) > 0)
                                        {
                                            // The job heading prints only on the first row with a
                                            // nonzero value, so a job whose rows are all zero gets
                                            // no heading and no job totals.
                                            if (Job_Brk == 0)
                                            {
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "1,6,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref Hdr_Stg, ref Stl_Lgh);
                                                // The heading text is the job number, two spaces,
                                                // then the job name looked up from actrec by record
                                                // number.
                                                Jb_Ary[1] = Old_Job.ToString() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(conn, "actrec", "jobnme", Old_Job.ToString(), "recnum");
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobcln", RptLns[1], Jb_Ary, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.Sub1Hdr);

                                                // Rows of the heading line that are not shown are
                                                // collected and given to the drill-down handler
                                                // keyed on actrec.recnum, which keeps the drill-down
                                                // row count in step.
                                                Btm_Dtl = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Hdr_Stg, ref DtlRow); //end get bottom details
                                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], Btm_Dtl, mDrillDownController, ref DtlRow, "actrec.recnum", "acrinv*jobcln", "", "", false); //handle the details that were not displayed in this context.

                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], Jb_Ary, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                                // Setting -1 marks the heading as printed, which
                                                // stops a second heading and allows the job totals
                                                // after the loop.
                                                Job_Brk = -1;
                                            }
                                            if (Invoice_Aging_Lng_Prt_Rcd(conn, RowFlds, ref FlsArr, Add_Whr, RptLns, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref detailCntr, rowsArr, ref CurCln_Num, ref Fst_Job, Dtl_Amt, Tot_Amt, Ttl, ref mDrillDownController, ref Btm_Dtl, ref DtlRow) == false)
                                            {
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            Invoice_Aging_Inv_Job(ref FlsArr, ref detailCntr, rowsArr, ref CurCln_Num, ref Fst_Job);
                                        }
                                    }
                                    // Totals level 1 is printed only for jobs whose heading was
                                    // printed.
                                    if (Job_Brk != 0)
                                    {
                                        Res_Sw = 1;
                                        RowFlds[1] = "Job Totals:";
                                        Invoice_Aging_Lng_Sub_Ttl(conn, RowFlds, Ttl, Res_Sw, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref Hdr_Stg, ref Stl_Lgh, Jb_Ary, FlsArr);
                                    }
                                }
                                break;
                            case 3:
                            case 5:
                                // Option 3 sorts by client number then job number, and option 5 by
                                // client name then job name, with invoice record order inside each
                                // job in both cases.
                                if (ZalriRix.ReportManager.GlobalValues.RptOpt == 3)
                                {
                                    RptSql = RptSql + " Order By actrec.clnnum, acrinv.jobnum, acrinv.recnum";
                                }
                                else
                                {
                                    RptSql = RptSql + " Order By reccln.clnnme, actrec.jobnme, acrinv.recnum";
                                }
                                SMB.DataAccess.RowData rowArr = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(
                                        conn,
                                        RptSql,
                                        false,
                                        out Msg_Stg,
                                        false,
                                        false);
                                var rowsArr1 = rowArr.GetFieldData();
                                Fld_Cnt = rowsArr1.Count;
                                Msg_Dpt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Msg_Stg, ",") + 1;
                                string[] Fld3_Ary = new string[Msg_Dpt + 1];
                                if (Fld_Cnt == 0)
                                {
                                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                                }
                                for (var i = 0; i < rowsArr1.Count; )
                                {
                                    FlsArr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rowsArr1[i]);
                                    Application.DoEvents();
                                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }
                                    if (ageByInvoiceDate == true)
                                    {
                                        FlsArr[3] = FlsArr[12]; //use the aging date instead of the actual date, before we age it.
                                    }
                                    // Client key from the first row of the group; CurCln_Num
                                    // changes by ref as rows advance, and the outer while exits
                                    // when it no longer matches Old_Cln.
                                    CurCln_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(FlsArr[4]);
                                    Old_Cln = CurCln_Num;
                                    Cln_Brk = 0;
                                    while (Old_Cln == CurCln_Num)
                                    {
                                        Old_Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(FlsArr[5]);
                                        Fst_Job = Old_Job;
                                        Job_Brk = 0;
                                        // The job loop also tests the client, so a client change
                                        // ends the current job even when two clients share a job
                                        // number, and the job totals print before the client
                                        // totals.
                                        while (Fst_Job == Old_Job && Old_Cln == CurCln_Num)
                                        {
                                            if (ageByInvoiceDate == true)
                                            {
                                                FlsArr[3] = FlsArr[12]; //use the aging date instead of the actual date, before we age it.
                                            }
                                            Invoice_Aging_Lng_ActPrd(conn, ref Dtl_Amt, ref Tot_Amt, FlsArr, Prd_Num, ref CurJb_Num, wc);
                                            if (Math.Abs(CurJb_Num) > 0)
                                            {
                                                // The client heading is delayed until a row with a
                                                // nonzero value appears, so clients with nothing
                                                // outstanding print nothing.
                                                if (Cln_Brk == 0)
                                                {
                                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "1,6,2,6,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref Hdr_Stg, ref Stl_Lgh);
                                                    // A client number of 0 or less prints the heading
                                                    // "Unassigned" and skips the drill-down rows, since
                                                    // there is no client record to key them on.
                                                    if (CurCln_Num > 0)
                                                    {
                                                        Jb_Ary[1] = CurCln_Num.ToString() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(conn, "reccln", "clnnme", CurCln_Num.ToString(), "recnum");
                                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobcln", RptLns[1], Jb_Ary, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.Sub1Hdr);

                                                        Btm_Dtl = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Hdr_Stg, ref DtlRow); //end get bottom details
                                                        // Drill-down for the client heading is keyed on
                                                        // reccln.recnum, while job headings use
                                                        // actrec.recnum.
                                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], Btm_Dtl, mDrillDownController, ref DtlRow, "reccln.recnum", "acrinv*jobcln", "", "", false); //handle the details that were not displayed in this context.

                                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], Jb_Ary, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                                    }
                                                    else
                                                    {
                                                        Jb_Ary[1] = "Unassigned";
                                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobcln", RptLns[1], Jb_Ary, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.Sub1Hdr);
                                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], Jb_Ary, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                                    }
                                                    Cln_Brk = -1;
                                                }
                                                if (Job_Brk == 0)
                                                {
                                                    // The job heading uses its own array and the second
                                                    // heading row type, so it nests under the client
                                                    // heading.
                                                    Jb_Rw[1] = Old_Job.ToString() + "  " + ZalriRix.DataAccess.MiddleMan.GetField(conn, "actrec", "jobnme", Old_Job.ToString(), "recnum");
                                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobnme", RptLns[2], Jb_Rw, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.Sub2Hdr);

                                                    Btm_Dtl = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Hdr_Stg, ref DtlRow); //end get bottom details
                                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], Btm_Dtl, mDrillDownController, ref DtlRow, "actrec.recnum", "acrinv*jobnme", "", "", false); //handle the details that were not displayed in this context.

                                                    // The separator line after the job heading is
                                                    // written with the client heading array, which is
                                                    // the same array the subtotal calls use.
                                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], Jb_Ary, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                                    Job_Brk = -1;
                                                }
                                                if (Invoice_Aging_Lng_Prt_Rcd(conn, RowFlds, ref FlsArr, Add_Whr, RptLns, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref i, rowsArr1, ref CurCln_Num, ref Fst_Job, Dtl_Amt, Tot_Amt, Ttl, ref mDrillDownController, ref Btm_Dtl, ref DtlRow) == false)
                                                {
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                Invoice_Aging_Inv_Job(ref FlsArr, ref i, rowsArr1, ref CurCln_Num, ref Fst_Job);
                                            }
                                        }
                                        // Job totals are printed at level 1 inside the client,
                                        // then client totals at level 2 once the client loop
                                        // exits.
                                        if (Job_Brk != 0)
                                        {
                                            Res_Sw = 1;
                                            RowFlds[1] = "Job Totals:";
                                            Invoice_Aging_Lng_Sub_Ttl(conn, RowFlds, Ttl, Res_Sw, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref Hdr_Stg, ref Stl_Lgh, Jb_Ary, FlsArr);
                                        }
                                    }
                                    if (Cln_Brk != 0)
                                    {
                                        // Level 2 totals follow only a client whose heading was
                                        // printed.
                                        Res_Sw = 2;
                                        RowFlds[1] = "Client Totals:";
                                        Invoice_Aging_Lng_Sub_Ttl(conn, RowFlds, Ttl, Res_Sw, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref Hdr_Stg, ref Stl_Lgh, Jb_Ary, FlsArr);
                                    }
                                }
                                break;
                        }

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], RowFlds, ref Hdr_Stg, ref Stl_Lgh, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        Res_Sw = 3;
                        RowFlds[1] = "Grand Totals:";

                        Invoice_Aging_Lng_Sub_Ttl(conn, RowFlds, Ttl, Res_Sw, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref Hdr_Stg, ref Stl_Lgh, Jb_Ary, FlsArr);

                        // Closes out the report using the final header state.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref Hdr_Stg);
                    }
                }
                catch (ZalriRix.ReportManager.CustomErrorException cEx)
                {
                    // Errors this report already raised are logged and passed on as they are.
                    Sage.Diagnostics.Log.Exception(cEx);

                    throw cEx;
                }
                catch (ZalriRix.ReportManager.NoRecordsFoundException eEx)
                {
                    // The empty-result case is logged here and passed on, so the caller decides
                    // how to tell the user.
                    Sage.Diagnostics.Log.Exception(eEx);

                    throw eEx;
                }
                catch (Exception gEx)
                {
                    // Any other error is logged and replaced by a CustomErrorException whose text
                    // joins a fixed prefix with the original message, so only that message text
                    // reaches the caller.
                    Sage.Diagnostics.Log.Exception(gEx);

                    throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt03010326. " + gEx.Message);
                }
            }

            #endregion
        }
}
