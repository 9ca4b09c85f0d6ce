/*
 * Prints the service invoice profitability report from the current report globals. It builds and
 * checks the field list, orders the report query by invoice type (RptOpt 1) or salesperson (RptOpt
 * 2), and walks the rows once with control breaks. For each invoice row it reads that row's part
 * lines, sums their cost into three cost-type buckets, and prints cost, percentage and
 * gross-profit columns, with order, group and grand totals. It reads and writes shared state in
 * GlobalValues (RptHdr, RptSql, RptOpt, RepSel), the static mDrillDownController and
 * PrintingStopLight. Errors are logged and rethrown to the caller.
 */
using System;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting

{
    public partial class ServiceReports
    {

        /// <summary>
        /// Static, so it holds the controller from the most recent call and is shared by every
        /// caller of this class.
        /// </summary>
        /// <summary>
        /// Prints the service invoice profitability report. RptLns must hold layout lines at
        /// indexes 1 through 11; index 0 is never read. Rows are walked once with control breaks:
        /// group (invoice type or salesperson), then order, then invoice line.
        /// </summary>
        public static void Rpt11010291(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Part cost for one invoice row, split by srvlin.csttyp. Slot 1 holds type 1, slot 2
            // holds type 2, and slot 3 holds every other type; slot 0 is never used. It is
            // replaced with a fresh array before each row's part lines are summed.
            decimal[] curPrtCst = new decimal[4];
            string[] curPrtArr = new string[4];
            string StrLns = "";
            string StrTpo = "";
            int PgLen = 0;
            string PgHdr = "";
            string AllFld = "";
            string PrtFlc = "";
            string PrtWhr = "";
            string SrtFld = "";
            int Ful_Len = 0;
            int intCol = 0;
            // Each Old/New pair holds the key of the group being printed (Old) and the key of the
            // row read ahead (New). A difference between them triggers that level's break.
            // OldSlp/NewSlp are used only when RptOpt is 2, and OldTyp/NewTyp only when RptOpt is
            // 1.
            decimal OldSlp = 0.0M;
            decimal NewSlp = 0.0M;
            decimal OldTyp = 0.0M;
            decimal NewTyp = 0.0M;
            // TypIdx and PrtIdx are 0 until the heading of the current group or order has printed,
            // then -1. Each heading therefore prints once, before the first row of its group or
            // order.
            int TypIdx = 0;
            decimal OldOrd = 0.0M;
            decimal NewOrd = 0.0M;
            int PrtIdx = 0;
            // The invoice amount for the current row and the divisor for every percentage column.
            // A zero value leaves all the percentage columns blank.
            decimal curPrtTyp = 0.0M;
            string PrtFld = "";
            string PrtSql = "";
            // Output columns for a detail line use slots 1 through 12. The same array is reused
            // for group headings and for order, group and report totals, so its contents depend on
            // the last line built.
            string[] PrtArr = new string[13];
            // Running totals at three levels: order, group and whole report. Slot 1 is total cost,
            // slot 2 is invoice amount and slot 3 is gross profit. The order and group arrays are
            // replaced with zeroed arrays when their break prints.
            decimal[] curTtlOrd = new decimal[4];
            decimal[] curTtlTyp = new decimal[4];
            decimal[] curRptTtl = new decimal[4];
            string PrtDrg = "";
            int PrtLen = 0;

            // The static field is set before any drill-down call below, so every
            // CodedReportMiracleWorker call in this run gets this call's controller.
            mDrillDownController = drillDownController;
            // Saved so the "By ..." text appended to GlobalValues.RepSel below can be taken off
            // again once the report ends.
            string GoSel = GlobalValues.RepSel;

            try
            {
                // The using block disposes the connection on every way out, including the early
                // returns and the throws inside it.
                using (Connection dbCon = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    StrLns = GlobalValues.RptHdr;
                    StrTpo = GlobalValues.RptHdr;
                    // Works through a copy of the header so that StrLns keeps the full text. Each
                    // pass takes a tab-terminated number, which is added to PgLen, and then text
                    // up to the next line break, which becomes PgHdr. PgHdr ends up holding the
                    // last header line read. The loop ends when StrTpo has been consumed.
                    while ((StrTpo).Length > 0)
                    {
                        PgLen = (int)(PgLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref StrTpo, "\t")));
                        PgHdr = MBString.Str_Nxt_Str(2, ref StrTpo, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    AllFld = GlobalValues.AllFld;
                    // Part cost and extended quantity are added to the field list before the
                    // calculated and where fields, and before Rpt_Chk_Scr checks the whole list.
                    AllFld = AllFld + ",tkfprt.prtcst,srvlin.extqty";
                    PrtFlc = StandardReports.Rpt_Fld_Clc();
                    PrtWhr = StandardReports.Rpt_Whr_Fld();
                    AllFld = AllFld + PrtFlc + PrtWhr;
                    // A -1 from the check turns the stop light red and leaves without querying.
                    // RepSel has not been changed yet at this point.
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    string RptSql = GlobalValues.RptSql;
                    // The break logic below relies on this ordering: rows of one group, and of one
                    // order within it, must be adjacent. With any other RptOpt no ORDER BY is
                    // added.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            RptSql = RptSql + " Order by srvinv.invtyp, srvinv.jobnum, srvinv.ordnum";
                            break;
                        case 2:
                            RptSql = RptSql + " Order by srvinv.slspsn, srvinv.jobnum, srvinv.ordnum";
                            break;
                    }

                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            GlobalValues.RepSel = GlobalValues.RepSel + "By Invoice Type. ";
                            break;
                        case 2:
                            GlobalValues.RepSel = GlobalValues.RepSel + "By Salesperson. ";
                            break;
                    }
                    // This note is always appended to the selection text, after the grouping
                    // phrase.
                    GlobalValues.RepSel = GlobalValues.RepSel + "Estimated amounts are taken from Default Cost on 9-2 Parts.";

                    // SrtFld receives the query's field list. It is later passed to Rpt_Usg_Str as
                    // the field names for layout lines printed from a row or from PrtArr.
                    RowData reader = dbCon.ReadData(RptSql, false, out SrtFld, false, false);
                    System.Collections.Generic.List<string> rowData = reader.GetFieldData();
                    Ful_Len = rowData.Count;
                    // Number of fields is the comma count plus one. For example "a,b,c" has 2
                    // commas, giving 3 fields and a FilArr of length 4.
                    intCol = MBString.Str_Ins_Cnt(SrtFld, ",") + 1;
                    string[] FilArr = new string[intCol + 1];

                    // An empty result turns the stop light red and throws NoRecordsFoundException.
                    // The matching catch below logs it and rethrows it unchanged.
                    if (Ful_Len == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    int i = 0;
                    // Each pass of this loop prints one whole group. The index i is advanced only
                    // inside the inner loops, which read one row ahead. When a group break ends
                    // them, i already points at the next group's first row, and that row is
                    // converted again at the top of this loop.
                    while (i < rowData.Count)
                    {
                        FilArr = MBString.ConvertToStringArray(rowData[i]);
                        // Lets the UI process messages so a cancel can turn the stop light red.
                        // The light is checked here only, once per group, so a cancel takes effect
                        // at the next group break.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Both possible group keys are read from the first row of the group. Field
                        // 6 is the salesperson and field 4 the invoice type; the RptOpt switch
                        // decides which one drives the breaks.
                        OldSlp = MBString.Str_Num_Val(FilArr[6]);
                        NewSlp = OldSlp;
                        OldTyp = MBString.Str_Num_Val(FilArr[4]);
                        NewTyp = OldTyp;
                        TypIdx = 0;

                        // Each reference to a field is wrapped in GlobalValues.CHR167.
                        string strTotal = GlobalValues.CHR167 + "srvinv*invttl" + GlobalValues.CHR167;
                        string strMatCst = GlobalValues.CHR167 + "srvinv*matcst" + GlobalValues.CHR167;
                        string strLabCst = GlobalValues.CHR167 + "srvinv*labcst" + GlobalValues.CHR167;
                        string strOthCst = GlobalValues.CHR167 + "srvinv*othcst" + GlobalValues.CHR167;
                        string strTotCst = GlobalValues.CHR167 + "srvinv*ttlcst" + GlobalValues.CHR167;
                        string strPftAmt = GlobalValues.CHR167 + "srvinv*grsprf" + GlobalValues.CHR167;
                        string strSum = null;

                        // strSum is the formula list passed with each detail line. Entries are
                        // joined by CHR177, and within an entry the field name is separated from
                        // its expression by CHR164. Each percentage is guarded by IF(total>0, ...,
                        // 0), and ttlcst and grsprf are defined from the other fields. The text is
                        // the same on every pass.
                        strSum = "srvinv*matpct" + GlobalValues.CHR164 + "IF(" + strTotal + ">0," + strMatCst + "/" + strTotal + "*100,0)";
                        strSum = strSum + GlobalValues.CHR177 + "srvinv*labpct" + GlobalValues.CHR164 + "IF(" + strTotal + ">0," + strLabCst + "/" + strTotal + "*100,0)";
                        strSum = strSum + GlobalValues.CHR177 + "srvinv*othpct" + GlobalValues.CHR164 + "IF(" + strTotal + ">0," + strOthCst + "/" + strTotal + "*100,0)";
                        strSum = strSum + GlobalValues.CHR177 + "srvinv*ttlcst" + GlobalValues.CHR164 + strMatCst + "+" + strLabCst + "+" + strOthCst;
                        strSum = strSum + GlobalValues.CHR177 + "srvinv*ttlpct" + GlobalValues.CHR164 + "IF(" + strTotal + ">0," + strTotCst + "/" + strTotal + "*100,0)";
                        strSum = strSum + GlobalValues.CHR177 + "srvinv*grsprf" + GlobalValues.CHR164 + strTotal + "-" + strTotCst;
                        strSum = strSum + GlobalValues.CHR177 + "srvinv*pftpct" + GlobalValues.CHR164 + "IF(" + strTotal + ">0," + strPftAmt + "/" + strTotal + "*100,0)";

                        switch (GlobalValues.RptOpt)
                        {
                            case 1:
                                // Group loop for invoice type. It repeats once per order until the
                                // read-ahead row has a different type, or until the -1 sentinel
                                // marks the end of the rows.
                                while (OldTyp == NewTyp)
                                {
                                    if (TypIdx == 0)
                                    {
                                        // The group heading is the type number plus field 5 of the
                                        // first row, for example "3  " followed by that text.
                                        PrtArr[1] = OldTyp.ToString() + "  " + FilArr[5];
                                        ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*intpnm", RptLns[1], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.InvTyp);
                                        ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[2], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                        TypIdx = -1;
                                    }

                                    // On re-entry after an order break, FilArr already holds the
                                    // next order's first row, loaded during the read-ahead.
                                    OldOrd = MBString.Str_Num_Val(FilArr[1]);
                                    NewOrd = OldOrd;
                                    PrtIdx = 0;

                                    // Trace for rows (type,order) of (1,100), (1,100), (1,101),
                                    // (2,200): row 0 prints; reading ahead to row 1 shows the same
                                    // keys, so row 1 prints; reading ahead to row 2 changes the
                                    // order, so order totals print and this loop exits. The group
                                    // loop restarts it for order 101; reading ahead to row 3
                                    // changes the type, so order and type totals print and both
                                    // loops exit.
                                    while (OldOrd == NewOrd && OldTyp == NewTyp)
                                    {
                                        if (PrtIdx == 0)
                                        {
                                            // The order heading is printed from the row itself,
                                            // not from PrtArr. It is then handed to the drill-down
                                            // controller with empty key names.
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[3], FilArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.SrvInv);
                                            // Collects the rows just added to StrLns for this
                                            // layout line and sets PrtLen. These are passed on to
                                            // the drill-down controller in the next call.
                                            PrtDrg = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, StrLns, ref PrtLen);
                                            ReportUtilities.CodedReportMiracleWorker(
                                                RptLns[3], PrtDrg, mDrillDownController,
                                                ref PrtLen, "", "",
                                                "", "", false);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[4], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            PrtIdx = -1;
                                        }
                                        // The invoice amount comes from field 11 when
                                        // GlobalValues.IsCanadaVersion is set, and otherwise from
                                        // the sum of fields 8 and 9. For example, 800 + 200 gives
                                        // 1000.
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            curPrtTyp = MBString.Str_Num_Val(FilArr[11]);
                                        }
                                        else
                                        {
                                            curPrtTyp = MBString.Str_Num_Val(FilArr[8]) + MBString.Str_Num_Val(FilArr[9]);
                                        }

                                        PrtFld = "tkfprt.prtcst,srvlin.extqty,srvlin.csttyp";
                                        // Field 10 of the row is passed through Str_Num_Val before
                                        // it is joined into the WHERE clause, so the query carries
                                        // its numeric form. Only lines with a part number above
                                        // zero are read.
                                        PrtSql = "Select " + PrtFld + " From srvlin,tkfprt,srvlin inner join tkfprt on srvlin.prtnum = tkfprt.recnum where srvlin.recnum = " + MBString.Str_Num_Val(FilArr[10]).ToString() + " And srvlin.prtnum > 0";

                                        RowData readerParts = dbCon.ReadData(PrtSql);
                                        System.Collections.Generic.List<string> rowDataParts = readerParts.GetFieldData();
                                        curPrtCst = new decimal[4];

                                        // Each part line adds prtcst × extqty to the bucket for
                                        // its cost type. The cost type is cast to int, so 1.0
                                        // lands in slot 1. Example: cost 12.50 × qty 4 = 50 into
                                        // slot 1, and 30 × 5 = 150 into slot 2.
                                        foreach (string curParts in rowDataParts)
                                        {
                                            curPrtArr = MBString.ConvertToStringArray(curParts);
                                            switch ((int)MBString.Str_Num_Val(curPrtArr[3]))
                                            {
                                                case 1:
                                                    curPrtCst[1] = curPrtCst[1] + (MBString.Str_Num_Val(curPrtArr[1]) * MBString.Str_Num_Val(curPrtArr[2]));
                                                    break;
                                                case 2:
                                                    curPrtCst[2] = curPrtCst[2] + (MBString.Str_Num_Val(curPrtArr[1]) * MBString.Str_Num_Val(curPrtArr[2]));
                                                    break;
                                                default:
                                                    curPrtCst[3] = curPrtCst[3] + (MBString.Str_Num_Val(curPrtArr[1]) * MBString.Str_Num_Val(curPrtArr[2]));
                                                    break;
                                            }
                                        }

                                        // Field 3 of the row fills the first column of the detail
                                        // line, which is the slot that srvinv.ordnum maps to in
                                        // the Rpt_Usg_Str call below.
                                        PrtArr[1] = FilArr[3];
                                        PrtArr[2] = MBString.Str_Fmt_Num(curPrtCst[1]);   //mat cst
                                        PrtArr[3] = "";
                                        // Continuing the example with an invoice amount of 1000:
                                        // the material percentage is 50 / 1000 × 100 = 5, and the
                                        // labour percentage is 150 / 1000 × 100 = 15.
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[3] = MBString.Str_Fmt_Num((curPrtCst[1]) / curPrtTyp * 100);   //mat pct
                                        }
                                        PrtArr[4] = MBString.Str_Fmt_Num(curPrtCst[2]);   //lab cst
                                        PrtArr[5] = "";
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[5] = MBString.Str_Fmt_Num((curPrtCst[2]) / curPrtTyp * 100);   //labpct
                                        }
                                        PrtArr[6] = MBString.Str_Fmt_Num(curPrtCst[3]);   //othcst
                                        PrtArr[7] = "";
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[7] = MBString.Str_Fmt_Num(curPrtCst[3] / curPrtTyp * 100);   //othpct
                                        }
                                        // Total cost is the sum of the three formatted cost
                                        // strings, parsed back to numbers. Any rounding
                                        // Str_Fmt_Num applies therefore carries into this value
                                        // and into every total built from it. In the example, 50 +
                                        // 150 + 0 = 200, which is 20% of 1000.
                                        PrtArr[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PrtArr[2]) + MBString.Str_Num_Val(PrtArr[4]) + MBString.Str_Num_Val(PrtArr[6]));   //ttlcst
                                        // Total cost is added to the order, group and report
                                        // totals all at once, so the three levels always receive
                                        // the same row values.
                                        curTtlOrd[1] = curTtlOrd[1] + MBString.Str_Num_Val(PrtArr[8]);
                                        curTtlTyp[1] = curTtlTyp[1] + MBString.Str_Num_Val(PrtArr[8]);
                                        curRptTtl[1] = curRptTtl[1] + MBString.Str_Num_Val(PrtArr[8]);
                                        PrtArr[9] = "";   //ttlpct
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[9] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PrtArr[8]) / curPrtTyp * 100);
                                        }
                                        PrtArr[10] = MBString.Str_Fmt_Num(curPrtTyp);   //invttl
                                        curTtlOrd[2] = curTtlOrd[2] + curPrtTyp;
                                        curTtlTyp[2] = curTtlTyp[2] + curPrtTyp;
                                        curRptTtl[2] = curRptTtl[2] + curPrtTyp;
                                        // Gross profit is the invoice amount minus total cost: in
                                        // the example, 1000 − 200 = 800, giving a profit
                                        // percentage of 80. It is added to all three total levels,
                                        // again by parsing the formatted value.
                                        PrtArr[11] = MBString.Str_Fmt_Num(curPrtTyp - MBString.Str_Num_Val(PrtArr[8]));   //grsprf
                                        curTtlOrd[3] = curTtlOrd[3] + MBString.Str_Num_Val(PrtArr[11]);
                                        curTtlTyp[3] = curTtlTyp[3] + MBString.Str_Num_Val(PrtArr[11]);
                                        curRptTtl[3] = curRptTtl[3] + MBString.Str_Num_Val(PrtArr[11]);
                                        PrtArr[12] = "";   //pftpct
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[12] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PrtArr[11]) / curPrtTyp * 100);
                                        }

                                        // The first list names the twelve columns in PrtArr order,
                                        // 1 through 12. The second list names the calculated
                                        // fields that strSum defines.
                                        ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv.ordnum,srvinv*matcst,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*invttl,srvinv*grsprf,srvinv*pftpct", RptLns[5], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr,
                                            "srvinv*matcst,srvinv*invttl,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*grsprf,srvinv*pftpct", strSum);
                                        PrtDrg = ReportUtilities.GetBottomDetailRows(RptLns[5] + GlobalValues.CrtLnf, StrLns, ref PrtLen);
                                        // This drill-down call, unlike the heading's, passes
                                        // srvinv.recnum and srvinv*invttl together with the row's
                                        // numeric field 10.
                                        ReportUtilities.CodedReportMiracleWorker(
                                            RptLns[5], PrtDrg, mDrillDownController,
                                            ref PrtLen, "srvinv.recnum", "srvinv*invttl", "", "", false, (MBString.Str_Num_Val(FilArr[10]).ToString()));

                                        // Clears FilArr at its current length. If no row follows,
                                        // the array stays empty and the sentinel below ends both
                                        // loops.
                                        FilArr = new string[FilArr.GetUpperBound(0) + 1];
                                        i++;
                                        // Reads ahead: loads the next row and takes its order and
                                        // type keys, which the break tests use.
                                        if (i < rowData.Count)
                                        {
                                            FilArr = MBString.ConvertToStringArray(rowData[i]);
                                            NewOrd = MBString.Str_Num_Val(FilArr[1]);
                                            NewTyp = MBString.Str_Num_Val(FilArr[4]);
                                        }
                                        else
                                        {
                                            // The -1 sentinel differs from any real key, so the
                                            // last order and group always get their totals.
                                            NewOrd = -1.0M;
                                            NewTyp = -1.0M;
                                        }

                                        // The order break runs on either an order change or a
                                        // group change. This guarantees the order totals print
                                        // before the group totals.
                                        if (NewOrd != OldOrd || NewTyp != OldTyp)
                                        {
                                            // Called with the indexes of the two layout lines
                                            // printed next, 6 and 7.
                                            ReportUtilities.Rpt_Wid_Orp(dbCon, "6,7", RptLns, GlobalValues.RptHdr, ref StrLns, ref PgLen);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[6], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            PrtArr[1] = MBString.Str_Fmt_Num(curTtlOrd[1]);
                                            PrtArr[2] = MBString.Str_Fmt_Num(curTtlOrd[2]);
                                            PrtArr[3] = MBString.Str_Fmt_Num(curTtlOrd[3]);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[7], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.SrvOrdTtl);
                                            // Totals start again from zero for the next order.
                                            curTtlOrd = new decimal[4];
                                        }
                                        if (NewTyp != OldTyp)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(dbCon, "8,9", RptLns, GlobalValues.RptHdr, ref StrLns, ref PgLen);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[8], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            // Group totals use slot 1 for the label, so the three
                                            // amounts shift to slots 2–4. That differs from the
                                            // order-total layout, where the amounts are in slots
                                            // 1–3.
                                            PrtArr[1] = "Invoice Type Totals:";
                                            PrtArr[2] = MBString.Str_Fmt_Num(curTtlTyp[1]);
                                            PrtArr[3] = MBString.Str_Fmt_Num(curTtlTyp[2]);
                                            PrtArr[4] = MBString.Str_Fmt_Num(curTtlTyp[3]);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*grpnme,srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[9], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.SrvTypTtl);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[2], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            // Totals start again from zero for the next group. The
                                            // loop condition then fails, and control returns to
                                            // the outer loop.
                                            curTtlTyp = new decimal[4];
                                        }
                                    }
                                }
                                // Leaving the switch hands control back to the outer loop, which
                                // reloads row i as the start of the next group.
                                break;

                            // Salesperson grouping works the same way as the invoice-type case.
                            // The differences are that field 6 is the key, the heading is built
                            // from a lookup, and the group heading is registered for drill-down.
                            case 2:
                                while (OldSlp == NewSlp)
                                {
                                    if (TypIdx == 0)
                                    {
                                        // Salesperson 0 prints as "0  None" without a lookup. Any
                                        // other value prints as its number followed by
                                        // employ.fullst for that recnum.
                                        if (OldSlp == 0)
                                        {
                                            PrtArr[1] = "0  None";
                                        }
                                        else
                                        {
                                            PrtArr[1] = OldSlp.ToString() + "  " + MiddleMan.GetField(dbCon, "employ", "fullst", OldSlp.ToString(), "recnum");
                                        }

                                        ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*intpnm", RptLns[1], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.InvTyp);
                                        PrtDrg = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, StrLns, ref PrtLen);
                                        // Unlike the invoice-type case, the group heading is
                                        // registered with employ.recnum as its drill-down key.
                                        ReportUtilities.CodedReportMiracleWorker(
                                            RptLns[1], PrtDrg, mDrillDownController,
                                            ref PrtLen, "employ.recnum", "srvinv*intpnm", "", "", false);
                                        ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[2], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                        TypIdx = -1;
                                    }

                                    OldOrd = MBString.Str_Num_Val(FilArr[1]);
                                    NewOrd = OldOrd;
                                    PrtIdx = 0;

                                    // The order loop ends on an order change or a salesperson
                                    // change. The body from here down matches the invoice-type
                                    // case line for line.
                                    while (OldOrd == NewOrd && OldSlp == NewSlp)
                                    {
                                        if (PrtIdx == 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[3], FilArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.SrvInv);
                                            PrtDrg = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, StrLns, ref PrtLen);
                                            ReportUtilities.CodedReportMiracleWorker(
                                                RptLns[3], PrtDrg, mDrillDownController,
                                                ref PrtLen, "", "",
                                                "", "", false);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[4], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            PrtIdx = -1;
                                        }
                                        // Same choice of invoice amount as in the invoice-type
                                        // case: field 11, or fields 8 + 9.
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            curPrtTyp = MBString.Str_Num_Val(FilArr[11]);
                                        }
                                        else
                                        {
                                            curPrtTyp = MBString.Str_Num_Val(FilArr[8]) + MBString.Str_Num_Val(FilArr[9]);
                                        }

                                        PrtFld = "tkfprt.prtcst,srvlin.extqty,srvlin.csttyp";
                                        PrtSql = "Select " + PrtFld + " From srvlin,tkfprt,srvlin inner join tkfprt on srvlin.prtnum = tkfprt.recnum where srvlin.recnum = " + MBString.Str_Num_Val(FilArr[10]).ToString() + " And srvlin.prtnum > 0";

                                        RowData readerParts = dbCon.ReadData(PrtSql);
                                        System.Collections.Generic.List<string> rowDataParts = readerParts.GetFieldData();
                                        // The buckets are reset for each row, so part cost from
                                        // one invoice never carries into the next.
                                        curPrtCst = new decimal[4];

                                        foreach (string curParts in rowDataParts)
                                        {
                                            curPrtArr = MBString.ConvertToStringArray(curParts);
                                            switch ((int)MBString.Str_Num_Val(curPrtArr[3]))
                                            {
                                                case 1:
                                                    curPrtCst[1] = curPrtCst[1] + (MBString.Str_Num_Val(curPrtArr[1]) * MBString.Str_Num_Val(curPrtArr[2]));
                                                    break;
                                                case 2:
                                                    curPrtCst[2] = curPrtCst[2] + (MBString.Str_Num_Val(curPrtArr[1]) * MBString.Str_Num_Val(curPrtArr[2]));
                                                    break;
                                                default:
                                                    curPrtCst[3] = curPrtCst[3] + (MBString.Str_Num_Val(curPrtArr[1]) * MBString.Str_Num_Val(curPrtArr[2]));
                                                    break;
                                            }
                                        }

                                        PrtArr[1] = FilArr[3];
                                        PrtArr[2] = MBString.Str_Fmt_Num(curPrtCst[1]);   //mat cst
                                        PrtArr[3] = "";
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[3] = MBString.Str_Fmt_Num((curPrtCst[1]) / curPrtTyp * 100);   //mat pct
                                        }
                                        PrtArr[4] = MBString.Str_Fmt_Num(curPrtCst[2]);   //lab cst
                                        PrtArr[5] = "";
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[5] = MBString.Str_Fmt_Num((curPrtCst[2]) / curPrtTyp * 100);   //labpct
                                        }
                                        PrtArr[6] = MBString.Str_Fmt_Num(curPrtCst[3]);   //othcst
                                        PrtArr[7] = "";
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[7] = MBString.Str_Fmt_Num(curPrtCst[3] / curPrtTyp * 100);   //othpct
                                        }
                                        // Total cost, profit and their percentages are built the
                                        // same way as in the invoice-type case. The row values
                                        // feed all three total levels.
                                        PrtArr[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PrtArr[2]) + MBString.Str_Num_Val(PrtArr[4]) + MBString.Str_Num_Val(PrtArr[6]));   //ttlcst
                                        curTtlOrd[1] = curTtlOrd[1] + MBString.Str_Num_Val(PrtArr[8]);
                                        curTtlTyp[1] = curTtlTyp[1] + MBString.Str_Num_Val(PrtArr[8]);
                                        curRptTtl[1] = curRptTtl[1] + MBString.Str_Num_Val(PrtArr[8]);
                                        PrtArr[9] = "";   //ttlpct
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[9] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PrtArr[8]) / curPrtTyp * 100);
                                        }
                                        PrtArr[10] = MBString.Str_Fmt_Num(curPrtTyp);   //invttl
                                        curTtlOrd[2] = curTtlOrd[2] + curPrtTyp;
                                        curTtlTyp[2] = curTtlTyp[2] + curPrtTyp;
                                        curRptTtl[2] = curRptTtl[2] + curPrtTyp;
                                        PrtArr[11] = MBString.Str_Fmt_Num(curPrtTyp - MBString.Str_Num_Val(PrtArr[8]));   //grsprf
                                        curTtlOrd[3] = curTtlOrd[3] + MBString.Str_Num_Val(PrtArr[11]);
                                        curTtlTyp[3] = curTtlTyp[3] + MBString.Str_Num_Val(PrtArr[11]);
                                        curRptTtl[3] = curRptTtl[3] + MBString.Str_Num_Val(PrtArr[11]);
                                        PrtArr[12] = "";   //pftpct
                                        if (curPrtTyp != 0)
                                        {
                                            PrtArr[12] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(PrtArr[11]) / curPrtTyp * 100);
                                        }

                                        ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv.ordnum,srvinv*matcst,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*invttl,srvinv*grsprf,srvinv*pftpct", RptLns[5], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr,
                                            "srvinv*matcst,srvinv*invttl,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*grsprf,srvinv*pftpct", strSum);
                                        PrtDrg = ReportUtilities.GetBottomDetailRows(RptLns[5] + GlobalValues.CrtLnf, StrLns, ref PrtLen);
                                        ReportUtilities.CodedReportMiracleWorker(
                                            RptLns[5], PrtDrg, mDrillDownController,
                                            ref PrtLen, "srvinv.recnum", "srvinv*invttl", "", "", false, (MBString.Str_Num_Val(FilArr[10]).ToString()));

                                        // Reads ahead using the salesperson key instead of the
                                        // type. At the end of the rows, -1 is used as the sentinel
                                        // as before.
                                        FilArr = new string[FilArr.GetUpperBound(0) + 1];
                                        i++;
                                        if (i < rowData.Count)
                                        {
                                            FilArr = MBString.ConvertToStringArray(rowData[i]);
                                            NewOrd = MBString.Str_Num_Val(FilArr[1]);
                                            NewSlp = MBString.Str_Num_Val(FilArr[6]);
                                        }
                                        else
                                        {
                                            NewOrd = -1.0M;
                                            NewSlp = -1.0M;
                                        }

                                        // Order totals print before salesperson totals when both
                                        // keys change at the same row.
                                        if (NewOrd != OldOrd || NewSlp != OldSlp)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(dbCon, "6,7", RptLns, GlobalValues.RptHdr, ref StrLns, ref PgLen);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[6], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            PrtArr[1] = MBString.Str_Fmt_Num(curTtlOrd[1]);
                                            PrtArr[2] = MBString.Str_Fmt_Num(curTtlOrd[2]);
                                            PrtArr[3] = MBString.Str_Fmt_Num(curTtlOrd[3]);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[7], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.SrvOrdTtl);
                                            curTtlOrd = new decimal[4];
                                        }
                                        // The salesperson totals use the group-level array that
                                        // the invoice-type case also uses. Only the label differs.
                                        if (NewSlp != OldSlp)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(dbCon, "8,9", RptLns, GlobalValues.RptHdr, ref StrLns, ref PgLen);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[8], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            PrtArr[1] = "Salesperson Totals:";
                                            PrtArr[2] = MBString.Str_Fmt_Num(curTtlTyp[1]);
                                            PrtArr[3] = MBString.Str_Fmt_Num(curTtlTyp[2]);
                                            PrtArr[4] = MBString.Str_Fmt_Num(curTtlTyp[3]);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*grpnme,srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[9], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.SrvTypTtl);
                                            ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[2], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                                            curTtlTyp = new decimal[4];
                                        }
                                    }
                                }
                                // After this break, i points at the next salesperson's first row,
                                // or equals the row count, which ends the outer loop.
                                break;
                        }
                    }

                    // The report total prints only when at least one of cost, invoice amount or
                    // profit summed to a non-zero value.
                    if (curRptTtl[1] != 0 || curRptTtl[2] != 0 || curRptTtl[3] != 0)
                    {
                        ReportUtilities.Rpt_Wid_Orp(dbCon, "10,11", RptLns, GlobalValues.RptHdr, ref StrLns, ref PgLen);
                        ReportUtilities.Rpt_Usg_Str(dbCon, SrtFld, RptLns[10], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr);
                        // Report totals are formatted with Str_Fmt_Cur, while detail, order and
                        // group amounts are formatted with Str_Fmt_Num.
                        PrtArr[1] = MBString.Str_Fmt_Cur(curRptTtl[1]);
                        PrtArr[2] = MBString.Str_Fmt_Cur(curRptTtl[2]);
                        PrtArr[3] = MBString.Str_Fmt_Cur(curRptTtl[3]);
                        ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[11], PrtArr, ref StrLns, ref PgLen, ref GlobalValues.RptHdr, PageObject.eRowType.RptTtl);
                    }
                    // Finishes the report with the accumulated StrLns. This runs only when the row
                    // loop ends without a stop-light return.
                    ReportUtilities.Rpt_End_Rpt(dbCon, ref StrLns);
                    // Puts back the selection text saved on entry, so the "By ..." phrase and the
                    // cost note added above do not pile up over repeated runs.
                    GlobalValues.RepSel = GoSel;
                }
            }
            catch (CustomErrorException ex)
            {
                // Already a report error: it is logged and passed on as is.
                Sage.Diagnostics.Log.Exception(ex);
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                // Raised above when the query returns no rows. It is logged and passed on so the
                // caller can tell it apart from other failures.
                Sage.Diagnostics.Log.Exception(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and wrapped in a CustomErrorException whose
                // message starts with the method name.
                Sage.Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt11010291. " + ex.Message);
            }
        }

    }
}
