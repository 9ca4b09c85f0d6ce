using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
namespace ZalriRix.Reporting
{
    /// <summary>
    /// Provides reporting capabilities for Inventory area
    /// </summary>
    public class InventoryReports
    {
        /// <summary>
        /// Totals the open purchase-order quantity for part Prt from rows, a list sorted by part
        /// number and then location, starting at rowCountPO. Read against the caller's select list,
        /// field 2 is pcorln.prtnum, fields 3, 4 and 5 are pcorln.linqty, pcorln.rcvdte and
        /// pcorln.cancel, and field 6 is pcorln.invloc. rowCountPO is passed by ref and only moves
        /// forward, so callers must ask for parts in ascending order, as the part query's Order By
        /// gives. A part smaller than one already asked for would find its rows already passed.
        /// </summary>
        static void GetOrdQtyByLocation(ref Dictionary<int, decimal> locationOrder, ref decimal PchOrd, ref int rowCountPO, ref string[] FldDtl, ref decimal LstRcd, List<string> rows, decimal Prt)
        {
            // PchOrd is cleared on every call, but locationOrder is only added to, so the caller
            // must supply a fresh dictionary for each part. When rows is empty or rowCountPO is
            // already past its end, the method returns with PchOrd at 0 and nothing else changed.
            PchOrd = 0;

            if (rows.Count > 0 && rowCountPO < rows.Count)
            {                
                do
                {
                    FldDtl = MBString.ConvertToStringArray(rows[rowCountPO]);

                    // The first row that belongs to a later part ends the scan by return.
                    // rowCountPO is left on that row, so the next call starts there. On this path
                    // LstRcd keeps the last value written to it. Only running off the end of the
                    // list sets it to -1 below.
                    if (MBString.Str_Num_Val(FldDtl[2]) > Prt)
                        return;

                    // Rows for smaller part numbers skip this block and only advance the cursor. A
                    // purchase-order line for a part that has no row in the part list is therefore
                    // passed over without being counted.
                    if (MBString.Str_Num_Val(FldDtl[2]) == Prt)
                    {
                        // The open quantity of a line is linqty minus rcvdte minus cancel. For
                        // example, a line of 10 with 3 received and 2 cancelled adds 5. Two such
                        // lines for the same part give PchOrd 10, whatever their locations.
                        PchOrd = PchOrd + (MBString.Str_Num_Val(FldDtl[3]) - MBString.Str_Num_Val(FldDtl[4]) - MBString.Str_Num_Val(FldDtl[5]));
                        // The location value is truncated to int to form the dictionary key. The
                        // caller looks up the same key with (int) of invqty.locnum, so both sides
                        // truncate the same way.
                        int key = (int)MBString.Str_Num_Val(FldDtl[6]);
                        
                        // A location already seen for this part gets the new line's open quantity
                        // added. The first line for a location creates its entry. For example,
                        // lines of 5 and 4 at location 2 leave locationOrder[2] at 9 and also add
                        // 9 to PchOrd.
                        if(locationOrder.ContainsKey(key))
                        {
                            decimal decval=0;
                            if (locationOrder.TryGetValue(key, out decval))
                            {
                                locationOrder[key] = decval + (MBString.Str_Num_Val(FldDtl[3]) - MBString.Str_Num_Val(FldDtl[4]) - MBString.Str_Num_Val(FldDtl[5]));
                            }
                        }
                        else
                            locationOrder.Add(key,MBString.Str_Num_Val(FldDtl[3]) - MBString.Str_Num_Val(FldDtl[4]) - MBString.Str_Num_Val(FldDtl[5]));
                    }
                    // The cursor advances for every row examined, whether it matched or was
                    // skipped. The loop stops through break once the list is exhausted.
                    rowCountPO = rowCountPO + 1;
                    if (rowCountPO >= rows.Count)
                        break;

                    // The next row is parsed ahead so that its first field, pchord.recnum in the
                    // caller's select list, can be written to LstRcd. FldDtl is parsed again at
                    // the top of the loop, so this parse feeds only LstRcd.
                    FldDtl = MBString.ConvertToStringArray(rows[rowCountPO]);
                    LstRcd = MBString.Str_Num_Val(FldDtl[1]);
                } while (true);

                // This line is reached only through the break above. It sets the caller's ref
                // variable to -1 to show that the list has been used up.
                LstRcd = -1;
            }
        }
        /// <summary>
        /// Runs the reorder report with no drill-down controller, so mDrillDownController becomes
        /// null for this run.
        /// </summary>
        public static void Rpt12010421(string[] RptLns)
        {
            Rpt12010421(RptLns, null);
        }

        /// <summary>
        /// Prints how much of each stocked part to reorder. On-hand figures are summed across
        /// locations, and the open purchase-order quantity comes from GetOrdQtyByLocation.
        /// GlobalValues.RptOpt sets the target: 1 uses tkfprt.reordr and 2 uses the summed
        /// invqty.minstk. RptCk1 = 1 adds location detail and a totals block. RptCk2 other than 0
        /// hides parts with nothing to order. RptCk3 = 1 applies the minimum order and package
        /// rounding. RptLns[1] is the part heading, RptLns[2] the location line, and RptLns[4] the
        /// totals line between RptLns[3] and RptLns[5].
        /// </summary>
        public static void Rpt12010421(string[] RptLns, Controller drillDownController)
        {
            string[] FldDtl = new string[11];
            string Hdr = string.Empty;
            string ITmp = string.Empty;
            string Str = string.Empty;
            int LnCnt = 0;
            int VwWdh = 0;
            string FldCut = string.Empty;
            string Rpt1 = string.Empty;
            string Rpt2 = string.Empty;
            string Rpt3 = string.Empty;
            string Fld40 = string.Empty;
            string Fld41 = string.Empty;
            string Fld42 = string.Empty;
            string Fld43 = string.Empty;
            string Fld44 = string.Empty;
            string Fld45 = string.Empty;
            string RptSel = string.Empty;
            string RptFlt = string.Empty;
            string RtsHdr = string.Empty;
            string HstTyp = string.Empty;
            string Sql = string.Empty;
            string SqlFld = string.Empty;
            string FldNot = string.Empty;
            int mFldMAX = 0;
            int mFldCNT = 0;
            string mSkuFld = string.Empty;
            string Wh2 = string.Empty;
            int mPOCnt = 0;
            decimal lstrecnum = 0;
            decimal tmpLocNum;
            string CurPrt = string.Empty;
            string CurDscr = string.Empty;
            string Uom = string.Empty;
            decimal Minord = 0;
            decimal pkgqty = 0;
            decimal ReOrd = 0;
            decimal QtyOht = 0;
            decimal QtyAvl = 0;
            decimal MinStk = 0;
            decimal QtyOrd = 0;
            string rowDtl = string.Empty;
            decimal PchOrd = 0;
            string Sql2 = string.Empty;
            string SqlFld2 = string.Empty;
            int mFldMAX2 = 0;
            int mFldCNT2 = 0;
            int rowCountPO = 0;
            int mBtmR=0;
            string RtsBtm=string.Empty;

            // Both static fields are written before any printing because the drill-down calls
            // further down read them. OrgRepSel keeps the caller's selection text so it can be put
            // back at the end.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06060222.RPF";
            string OrgRepSel = GlobalValues.RepSel;

            try
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Hdr and ITmp start as the report header text. Str is also set to it here,
                    // but is later reused to hold the saved DataField2[2]. It must not be
                    // reassigned between that save and the restore.
                    Hdr = GlobalValues.RptHdr;
                    ITmp = GlobalValues.RptHdr;
                    Str = GlobalValues.RptHdr;
                    // Walks the header text. Each pass adds the numeric value of a tab-delimited
                    // item to LnCnt and then takes text up to GlobalValues.CrtLnf. The loop ends
                    // only because these ref calls shorten ITmp, and VwWdh finishes equal to the
                    // final LnCnt. FldCut is overwritten further down before it is used.
                    while (ITmp.Length > 0)
                    {
                        LnCnt = LnCnt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ITmp, "\t"));
                        VwWdh = LnCnt;
                        FldCut = MBString.Str_Nxt_Str(2, ref ITmp, GlobalValues.CrtLnf);
                    }

                    // Adds the reorder mode to the selection text printed with the report, putting
                    // ", " in front when text is already there. RptOpt values other than 1 and 2
                    // add nothing.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            if (GlobalValues.RepSel == "")
                            {
                                GlobalValues.RepSel = "Part Reorder";
                            }
                            else
                            {
                                GlobalValues.RepSel = GlobalValues.RepSel + ", Part Reorder";
                            }
                            break;
                        case 2:
                            if (GlobalValues.RepSel == "")
                            {
                                GlobalValues.RepSel = "Location Reorder";
                            }
                            else
                            {
                                GlobalValues.RepSel = GlobalValues.RepSel + ", Location Reorder";
                            }
                            break;
                    }

                    // The part query returns ten columns that the loop reads by position: 1
                    // recnum, 2 prtnme, 3 prtunt, 4 minord, 5 pkgqty, 6 reordr, 7 locnum, 8
                    // qtyohn, 9 qtyavl, 10 minstk. Only parts with a non-zero stkitm are selected,
                    // and each part yields one row per inventory location.
                    Sql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk from " +
                        "invqty,tkfprt,invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                    // The first three DataField1/DataField2 pairs are saved into Rpt1, Rpt2, Rpt3,
                    // Str, Fld40 and Fld41. They are then pointed at this report's location, part
                    // and class columns, so that Rpt_Whr_Rpt turns the user's criteria into RptFlt
                    // against invqty and tkfprt.
                    Rpt1 = ReportObjects.DataField1[1];
                    Rpt2 = ReportObjects.DataField2[1];
                    Rpt3 = ReportObjects.DataField1[2];
                    Str = ReportObjects.DataField2[2];
                    Fld40 = ReportObjects.DataField1[3];
                    Fld41 = ReportObjects.DataField2[3];
                    ReportObjects.DataField1[1] = "invqty.locnum";
                    ReportObjects.DataField2[1] = "invqty.locnum";
                    ReportObjects.DataField1[2] = "tkfprt.recnum";
                    ReportObjects.DataField2[2] = "tkfprt.recnum";
                    ReportObjects.DataField1[3] = "tkfprt.prtcls";
                    ReportObjects.DataField2[3] = "tkfprt.prtcls";
                    // Rpt_Whr_Rpt can change GlobalValues.RepSel, so the text is saved before the
                    // call and written back after it. The report keeps the selection text that
                    // includes the reorder mode.
                    string SaveRepSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(cn, "invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref RptFlt);
                    GlobalValues.RepSel = SaveRepSel;

                    // BuildNewQuery combines the base query, the RptFlt criteria and the ordering.
                    // Ordering by tkfprt.recnum is required, because the grouping loop and
                    // GetOrdQtyByLocation both assume part numbers arrive in ascending order.
                    string query = ReportUtilities.BuildNewQuery(Sql, RptFlt, " Order By tkfprt.recnum");

                    // SqlFld lists every column this report uses, including the purchase-order
                    // columns. It is combined with GlobalValues.AllFld and with whatever
                    // Rpt_Fld_Clc and Rpt_Whr_Fld return. Rpt_Chk_Scr checks that list, and a
                    // result of -1 stops the report before any data is read.
                    SqlFld = GlobalValues.AllFld;
                    SqlFld += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk";
                    SqlFld += ",pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";

                    FldCut = StandardReports.Rpt_Fld_Clc();

                    FldNot = StandardReports.Rpt_Whr_Fld();

                    SqlFld = SqlFld + FldCut + FldNot;                    
                    
                    if (StandardReports.Rpt_Chk_Scr(ref SqlFld) == -1)                    
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // mSkuFld receives the returned field list, and its comma count plus one
                        // gives mFldCNT. That count only sizes the first FldRow array, which the
                        // loop replaces with each parsed row.
                        RowData result = cn.ReadData(query, false, out mSkuFld, false);
                        List<string> rows = result.GetFieldData();

                        mFldMAX = rows.Count;
                        mFldCNT = MBString.Str_Ins_Cnt(mSkuFld, ",") + 1;
                        string[] FldRow = new string[mFldCNT + 1];

                        // When there are no part rows, the saved slots and selection text are
                        // restored here, because the throw skips the restore at L2fort1. IsRed is
                        // set so printing stops. The catch below logs the NoRecordsFoundException
                        // and rethrows it unchanged.
                        if (mFldMAX == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = Rpt1;
                            ReportObjects.DataField2[1] = Rpt2;
                            ReportObjects.DataField1[2] = Rpt3;
                            ReportObjects.DataField2[2] = Str;
                            ReportObjects.DataField1[3] = Fld40;
                            ReportObjects.DataField2[3] = Fld41;
                            GlobalValues.RepSel = OrgRepSel;
                            throw new NoRecordsFoundException();
                        }

                        // The purchase-order query takes lines from orders with status 1. It
                        // returns six columns (pchord.recnum, prtnum, linqty, rcvdte, cancel,
                        // invloc) in the order GetOrdQtyByLocation reads them. Its ordering by
                        // prtnum and then invloc must agree with the part query's ordering.
                        Sql2 = "pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.invloc";
                        Sql2 = "Select " + Sql2 + " From pcorln,pchord,pcorln Left Join pchord On pcorln.recnum = pchord.recnum Where pchord.status = 1";

                        // Slots 1 and 2 are pointed at purchase-order columns so the same location
                        // and part criteria also filter the order lines. Slot 3 still holds
                        // tkfprt.prtcls, which is not in the field list passed to this call.
                        // RptFlt is overwritten here.
                        ReportObjects.DataField1[1] = "pcorln.invloc";
                        ReportObjects.DataField2[1] = "pcorln.invloc";
                        ReportObjects.DataField1[2] = "pcorln.prtnum";
                        ReportObjects.DataField2[2] = "pcorln.prtnum";

                        ReportUtilities.Rpt_Whr_Rpt(cn, "pcorln.invloc,pcorln.prtnum", ref RptFlt);

                        // The selection text is reset to the value saved before the first
                        // Rpt_Whr_Rpt, which discards any change made by this second call.
                        GlobalValues.RepSel = SaveRepSel;

                        if (RptFlt != "")
                        {
                            Sql2 = Sql2 + " And " + RptFlt;
                        }

                        Sql2 += " Order By pcorln.prtnum,pcorln.invloc";

                        RowData result2 = cn.ReadData(Sql2, false, out SqlFld2, false);
                        List<string> rows2 = result2.GetFieldData();

                        // rowCountPO is declared at method scope and is never reset inside the
                        // part loop. It is the single cursor that carries rows2 forward from one
                        // part to the next.
                        mPOCnt = rows2.Count;                        
                        string[] FldRcv = new string[7];
                        int count = 0;
                        int rowCountFmt = 0;

                        // Outer loop with one pass per part. count advances only inside the inner
                        // do loop, which takes every consecutive row that has the same part
                        // number.
                        while (count < rows.Count)
                        {
                            FldRow = MBString.ConvertToStringArray(rows[count]);

                            // DoEvents lets the interface handle a cancel request. When IsRed is
                            // set, the jump to L2fort1 still restores the slots and selection
                            // text, but Rpt_End_Rpt is skipped.
                            Application.DoEvents();

                            if (PrintingStopLight.IsRed)
                                goto L2fort1;

                            // The part-level values come from the first row of the group.
                            // lstrecnum holds the part number that the inner loop compares each
                            // following row against.
                            decimal tmpSku = MBString.Str_Num_Val(FldRow[1]);
                            lstrecnum = tmpSku;
                            CurPrt = FldRow[1];
                            CurDscr = FldRow[2];
                            Uom = FldRow[3];
                            Minord = MBString.Str_Num_Val(FldRow[4]);
                            pkgqty = MBString.Str_Num_Val(FldRow[5]);
                            ReOrd = MBString.Str_Num_Val(FldRow[6]);
                            QtyOht = 0;
                            QtyAvl = 0;
                            MinStk = 0;
                            rowDtl = "";
                            // For each location row of the part, rowDtl gets four tab-terminated
                            // values (locnum, qtyohn, qtyavl, minstk) for the detail lines, and
                            // three totals grow. As indexed, QtyOht sums column 9 (qtyavl) and
                            // QtyAvl sums column 8 (qtyohn). For example, rows whose columns 8, 9
                            // and 10 are 10, 8, 5 and 6, 4, 5 give QtyAvl 16, QtyOht 12 and MinStk
                            // 10.
                            do
                            {
                                rowDtl = rowDtl + FldRow[7] + "\t";
                                rowDtl = rowDtl + FldRow[8] + "\t";
                                rowDtl = rowDtl + FldRow[9] + "\t";
                                rowDtl = rowDtl + FldRow[10] + "\t";
                                QtyOht = QtyOht + MBString.Str_Num_Val(FldRow[9]);
                                QtyAvl = QtyAvl + MBString.Str_Num_Val(FldRow[8]);
                                MinStk = MinStk + MBString.Str_Num_Val(FldRow[10]);
                                // FldRow is replaced with an empty array before the look-ahead, so
                                // nothing from this row survives when the list ends. After the
                                // last row, tmpSku becomes -1, which ends the group.
                                FldRow = new string[FldRow.GetUpperBound(0) + 1];
                                count = count + 1;

                                if (count < rows.Count)
                                {
                                    FldRow = MBString.ConvertToStringArray(rows[count]);
                                    tmpSku = MBString.Str_Num_Val(FldRow[1]);
                                }
                                else
                                {
                                    tmpSku = -1;
                                }
                            } while (lstrecnum == tmpSku);

                            // A new dictionary is needed for each part because GetOrdQtyByLocation
                            // only adds to it. Entries are removed as their locations are printed
                            // below.
                            Dictionary<int, decimal> locationOrder = new Dictionary<int, decimal>();

                            // tmpSku is passed as the LstRcd argument and can be overwritten by
                            // the call. FldRcv is the buffer the method uses to parse
                            // purchase-order rows.
                            GetOrdQtyByLocation(ref locationOrder, ref PchOrd, ref rowCountPO, ref FldRcv, ref tmpSku, rows2, lstrecnum);

                            // Worked example for option 1: reordr 50, QtyOht 20 and PchOrd 12 give
                            // 50 − 32 = 18 to order. Option 2 first replaces ReOrd with the summed
                            // minstk. With MinStk 30, the same figures give −2, which is clamped
                            // to 0. The totals line later prints this replaced ReOrd.
                            switch (GlobalValues.RptOpt)
                            {
                                case 1:
                                    QtyOrd = ReOrd - (QtyOht + PchOrd);
                                    if (QtyOrd < 0)
                                    {
                                        QtyOrd = 0;
                                    }                                    
                                    break;
                                case 2:
                                    ReOrd = MinStk;
                                    QtyOrd = ReOrd - (QtyOht + PchOrd);
                                    if (QtyOrd < 0)
                                    {
                                        QtyOrd = 0;
                                    }                                    
                                    break;
                            }

                            // RptCk2 = 0 prints every part, and any other value prints only parts
                            // with something to order. This test uses QtyOrd before the
                            // minimum-order and package adjustments below.
                            if (GlobalValues.RptCk2 == 0 || QtyOrd > 0)
                            {
                                FldDtl[1] = CurPrt;
                                FldDtl[2] = CurDscr;
                                FldDtl[3] = Uom;
                                // The part heading is printed through RptLns[1] with three fields.
                                // Hdr, LnCnt and GlobalValues.RptHdr are passed by ref, so
                                // Rpt_Usg_Str may update them for the lines that follow.
                                ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                
                                // GetBottomDetailRows is given the template line just used, plus
                                // CrtLnf and the current Hdr. Its result goes, with mBtmR and the
                                // controller, to CodedReportMiracleWorker. This pair follows each
                                // printed line that should carry drill-down. The heading passes no
                                // drill report or filter.
                                RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref mBtmR);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref mBtmR);
                                
                                // With RptCk1 = 1 a line is printed for each location. The ref
                                // calls to Str_Nxt_Str take four values from rowDtl per pass, so
                                // the loop runs once per location collected above. A group always
                                // has at least one row, so rowDtl is never empty on entry.
                                if (GlobalValues.RptCk1 == 1)
                                {
                                    do
                                    {
                                        FldDtl = new string[11];
                                        FldDtl[1] = MBString.Str_Nxt_Str(1, ref rowDtl, "\t");
                                        tmpLocNum = MBString.Str_Num_Val(FldDtl[1]);
                                        // The location name is looked up in invloc by recnum for
                                        // every detail line, which costs one database lookup per
                                        // line.
                                        FldDtl[2] = MiddleMan.GetField(cn, "invloc", "locnme", tmpLocNum.ToString(), "recnum");
                                        FldDtl[3] = MBString.Str_Nxt_Str(1, ref rowDtl, "\t");
                                        FldDtl[4] = MBString.Str_Nxt_Str(1, ref rowDtl, "\t");

                                        decimal qtyord = 0;

                                        // A location with open orders shows that quantity and is
                                        // then removed from locationOrder. Afterwards, the
                                        // dictionary holds only locations that have open orders
                                        // but no inventory row for this part. Locations without
                                        // open orders print an empty open-order column.
                                        if (locationOrder.TryGetValue((int)tmpLocNum, out qtyord))
                                        {
                                            FldDtl[5] = MBString.Str_Fmt_Qty(qtyord);
                                            locationOrder.Remove((int)tmpLocNum);
                                        }
                                        else
                                        {
                                            FldDtl[5] = string.Empty;
                                        }

                                        // Field 6 is the fourth rowDtl value, invqty.minstk,
                                        // parsed and reformatted as a quantity. Field 7, qtyord,
                                        // stays null on location lines.
                                        FldDtl[6] = MBString.Str_Fmt_Qty(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowDtl, "\t")));

                                        ReportUtilities.Rpt_Usg_Str(cn, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                    } while (rowDtl.Length > 0);

                                    // Locations left in locationOrder each get a line showing only
                                    // the location number, name and open-order quantity.
                                    // Dictionary enumeration order is not specified, so these
                                    // lines are not guaranteed to be in location order.
                                    foreach(KeyValuePair<int,decimal> kvp in locationOrder)
                                    {
                                        FldDtl = new string[11];
                                        FldDtl[1] = kvp.Key.ToString();
                                        FldDtl[2] = MiddleMan.GetField(cn, "invloc", "locnme", kvp.Key.ToString(), "recnum");
                                        FldDtl[3] = string.Empty;
                                        FldDtl[4] = string.Empty;
                                        decimal qtyord = kvp.Value;
                                        FldDtl[5] = MBString.Str_Fmt_Qty(qtyord);
                                        FldDtl[6] = string.Empty;
                                        ReportUtilities.Rpt_Usg_Str(cn, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                    }
                                }

                                // With RptCk3 = 1, a positive order below minord is raised to
                                // minord; otherwise it is rounded up to a multiple of pkgqty. For
                                // example, QtyOrd 18 with minord 25 becomes 25, and with minord 10
                                // and pkgqty 12 it becomes 24. A quantity raised to minord is not
                                // then rounded to the package size.
                                if (QtyOrd > 0 && GlobalValues.RptCk3 == 1)
                                {
                                    if (QtyOrd < Minord)
                                    {
                                        QtyOrd = Minord;
                                    }
                                    else
                                    {
                                        ApplyPackageQauntity(ref QtyOrd, Minord, pkgqty);
                                    }
                                }

                                // CalFld is the formula string handed to Rpt_Usg_Str for the
                                // qtyord column. Field names sit between GlobalValues.CHR167
                                // marks, and CHR164 joins the target field to its expression. The
                                // expression is an IF that clamps minstk − (qtyavl + qtyono) at 0.
                                // With RptCk3 = 1 it stays empty and an empty formula is passed.
                                string CalFld = string.Empty;
                                
                                if (GlobalValues.RptCk3 == 0)
                                {
                                    string ChkDec = GlobalValues.CHR167 + "invqty*minstk" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + "invqty*qtyavl" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "invqty*qtyono" + GlobalValues.CHR167 + ")";
                                    CalFld = "invqty*qtyord" + GlobalValues.CHR164 + "IF(" + ChkDec + "<0,0," + ChkDec + ")";
                                }

                                // FldNot is reused as the drill-down filter: open orders (status
                                // 1) for the current part. CurPrt is the recnum text exactly as
                                // read from the query.
                                FldNot = "pchord.status = 1 And pcorln.prtnum = " + CurPrt;
                                
                                // With details on, RptLns[3] and RptLns[5] are printed with an
                                // empty field list around the totals line. The totals line carries
                                // QtyAvl, QtyOht, PchOrd, ReOrd and QtyOrd, paired in order with
                                // qtyonh, qtyavl, qtyono, minstk and qtyord.
                                if (GlobalValues.RptCk1 == 1)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                    
                                    FldDtl[1] = MBString.Str_Fmt_Qty(QtyAvl);
                                    FldDtl[2] = MBString.Str_Fmt_Qty(QtyOht);
                                    FldDtl[3] = MBString.Str_Fmt_Qty(PchOrd);
                                    FldDtl[4] = MBString.Str_Fmt_Qty(ReOrd);
                                    FldDtl[5] = MBString.Str_Fmt_Qty(QtyOrd);
                                    ReportUtilities.Rpt_Usg_Str(cn, "invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[4], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", CalFld);

                                    RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, Hdr, ref mBtmR);
                                    // Drill-down is attached to the qtyono column, using the drill
                                    // report file set at entry and the open-order filter built
                                    // above.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], RtsBtm, mDrillDownController, ref mBtmR, "", "invqty*qtyono", mDrillReportRPF, FldNot);
                                    
                                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[5], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    FldDtl[1] = "";
                                    FldDtl[2] = "";
                                    FldDtl[3] = MBString.Str_Fmt_Qty(QtyAvl);
                                    FldDtl[4] = MBString.Str_Fmt_Qty(QtyOht);
                                    FldDtl[5] = MBString.Str_Fmt_Qty(PchOrd);
                                    FldDtl[6] = MBString.Str_Fmt_Qty(ReOrd);
                                    FldDtl[7] = MBString.Str_Fmt_Qty(QtyOrd);
                                    ReportUtilities.Rpt_Usg_Str(cn, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", CalFld);

                                    RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Hdr, ref mBtmR);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], RtsBtm, mDrillDownController, ref mBtmR, "", "invqty*qtyono", mDrillReportRPF, FldNot);
                                }
                            }
                        }

                        // Rpt_End_Rpt runs only after every part has been processed. A cancel jump
                        // skips it, and so does a Rpt_Chk_Scr failure, because this call sits
                        // inside the else branch.
                        ReportUtilities.Rpt_End_Rpt(cn, ref Hdr);
                    }

                    // Reached on normal completion, after a cancel, or after a Rpt_Chk_Scr
                    // failure. Puts back the three DataField pairs and the caller's selection
                    // text. The no-records path restores them itself before throwing. Other
                    // exceptions reach the catches below without passing through here.
                    L2fort1:
                    ReportObjects.DataField1[1] = Rpt1;
                    ReportObjects.DataField2[1] = Rpt2;
                    ReportObjects.DataField1[2] = Rpt3;
                    ReportObjects.DataField2[2] = Str;
                    ReportObjects.DataField1[3] = Fld40;
                    ReportObjects.DataField2[3] = Fld41;

                    GlobalValues.RepSel = OrgRepSel;
                }
            }
            catch (CustomErrorException e)
            {
                // CustomErrorException and NoRecordsFoundException are logged and rethrown
                // unchanged, so callers can tell an empty result apart from a failure.
                Sage.Diagnostics.Log.Exception(e);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch(System.Exception exception)
            {
                // Any other exception is logged and replaced by a CustomErrorException. It carries
                // only the method name and the original message, not the original exception.
                Sage.Diagnostics.Log.Exception(exception);
                throw new CustomErrorException("Error in Rpt12010421. " + exception.Message);
            }
        }

        /// <summary>
        /// Rounds QtyOrd up to the next whole multiple of PkgQty when QtyOrd is positive, PkgQty is
        /// positive, RptCk3 is 1 and the quotient is not whole. For example, 18 with a package of
        /// 12 has quotient 1.5 and floor 1, so it becomes (1 + 1) × 12 = 24, while 24 stays 24. A
        /// zero package size leaves QtyOrd unchanged and is never used as a divisor.
        /// </summary>
        private static void ApplyPackageQauntity(ref decimal QtyOrd, decimal MinOrd, decimal PkgQty)
        {
            if (QtyOrd > 0 && PkgQty > 0 && GlobalValues.RptCk3 == 1 && (int)Math.Floor(QtyOrd / PkgQty) != QtyOrd / PkgQty)
            {
                QtyOrd = ((int)Math.Floor(QtyOrd / PkgQty) + 1) * PkgQty;
            }
        }

        /// <summary>
        /// Prints, for each location that passes the criteria, the parts whose available quantity
        /// is below minimum stock, with the shortfall. With RptCk1 = 0 it prints every part at the
        /// location. Each location is a separate section with its own selection text and its own
        /// Rpt_End_Rpt. This report has no drill-down and no cancel check.
        /// </summary>
        public static void Rpt12010441(string[] RptLns)
        {
            string[] FldLoc = new string[7];
            string[] FldDtl = new string[11];
            string Hdr = string.Empty;
            string ITmp = string.Empty;
            string Str = string.Empty;
            int LnCnt = 0;
            int VwWdh = 0;
            string FldCut = string.Empty;
            string Rpt1 = string.Empty;
            string Rpt2 = string.Empty;
            string Rpt3 = string.Empty;
            string Fld40 = string.Empty;
            string Fld41 = string.Empty;
            string Fld42 = string.Empty;
            string Fld43 = string.Empty;
            string Fld44 = string.Empty;
            string Fld45 = string.Empty;
            string RptSel = string.Empty;
            string RptFlt = string.Empty;
            string RtsHdr = string.Empty;
            string Sql = string.Empty;
            string Sql1 = string.Empty;
            string SqlFld = string.Empty;
            string FldNot = string.Empty;
            int mFldMAX = 0;
            int mFldCNT = 0;
            string mSkuFld = string.Empty;
            decimal tmpLoc = 0;
            int miNumErrors = 0;
            int BtmRws = 0;
            string RtsBtm = string.Empty;
            string OrgRepSel = GlobalValues.RepSel;
            try
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {                    
                    // Same header walk as the reorder report. Here VwWdh matters, because each
                    // location section resets LnCnt to it.
                    Hdr = GlobalValues.RptHdr;
                    ITmp = GlobalValues.RptHdr;
                    Str = GlobalValues.RptHdr;
                    while (ITmp.Length > 0)
                    {
                        LnCnt = LnCnt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ITmp, "\t"));
                        VwWdh = LnCnt;
                        FldCut = MBString.Str_Nxt_Str(2, ref ITmp, GlobalValues.CrtLnf);
                    }

                    Rpt1 = ReportObjects.DataField1[1];
                    Rpt2 = ReportObjects.DataField2[1];
                    Rpt3 = ReportObjects.DataField1[2];
                    Str = ReportObjects.DataField2[2];
                    Fld40 = ReportObjects.DataField1[3];
                    Fld41 = ReportObjects.DataField2[3];
                    // All three slot pairs are redirected, but only invloc.recnum is passed to
                    // this first Rpt_Whr_Rpt. The part and class criteria are applied separately
                    // for each location further down.
                    ReportObjects.DataField1[1] = "invloc.recnum";
                    ReportObjects.DataField2[1] = "invloc.recnum";
                    ReportObjects.DataField1[2] = "tkfprt.recnum";
                    ReportObjects.DataField2[2] = "tkfprt.recnum";
                    ReportObjects.DataField1[3] = "tkfprt.prtcls";
                    ReportObjects.DataField2[3] = "tkfprt.prtcls";
                    string SaveRepSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(cn, "invloc.recnum", ref RptFlt);
                    GlobalValues.RepSel = SaveRepSel;
                    
                    // Location recnum 0 is excluded, and ordering by recnum sets the order of the
                    // location sections.
                    string query = ReportUtilities.BuildNewQuery("Select invloc.recnum,invloc.locnme from invloc Where recnum > 0", RptFlt, " Order By invloc.recnum");

                    SqlFld = GlobalValues.AllFld;
                    SqlFld += ",invloc.recnum,invloc.locnme";
                    SqlFld += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.qtyavl,invqty.minstk,invqty.qtyohn";

                    FldCut = StandardReports.Rpt_Fld_Clc();

                    FldNot = StandardReports.Rpt_Whr_Fld();

                    SqlFld = SqlFld + FldCut + FldNot;                   

                    if (StandardReports.Rpt_Chk_Scr(ref SqlFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Sql1 first receives the returned field list. Later it is reused as the
                        // column list of the per-location part query.
                        RowData result=cn.ReadData(query, false, out Sql1, false);
                        List<string> rows = result.GetFieldData();
                        
                        mFldMAX = rows.Count;
                        mFldCNT = MBString.Str_Ins_Cnt(Sql1, ",") + 1;
                        FldDtl = new string[mFldCNT + 1];

                        if (mFldMAX == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = Rpt1;
                            ReportObjects.DataField2[1] = Rpt2;
                            ReportObjects.DataField1[2] = Rpt3;
                            ReportObjects.DataField2[2] = Str;
                            ReportObjects.DataField1[3] = Fld40;
                            ReportObjects.DataField2[3] = Fld41;
                            GlobalValues.RepSel = OrgRepSel;
                            throw new NoRecordsFoundException();
                        }

                        // Each location starts a new section. Hdr goes back to the header text,
                        // LnCnt goes back to VwWdh (the total counted from the header), and RepSel
                        // names the location for this section.
                        foreach (string row in rows)
                        {
                            FldDtl = MBString.ConvertToStringArray(row);

                            Hdr = GlobalValues.RptHdr;
                            LnCnt = VwWdh;
                            tmpLoc = MBString.Str_Num_Val(FldDtl[1]);
                            GlobalValues.RepSel = "Location# " + tmpLoc.ToString() + " " + FldDtl[2];

                            Sql1 = "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.qtyavl,invqty.minstk,invqty.qtyohn";
                            // Part query for one location, with six columns read by position: 1
                            // recnum, 2 prtnme, 3 prtunt, 4 qtyavl, 5 minstk, 6 qtyohn. The
                            // location number is inserted from tmpLoc.ToString().
                            FldNot = "Select " + Sql1 + " from invqty,tkfprt,invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where invqty.locnum = " + tmpLoc.ToString();                            

                            SaveRepSel = GlobalValues.RepSel;
                            // Part and class criteria are rebuilt into RptFlt for each location.
                            // RepSel is saved and put back around the call so the location text
                            // set above survives.
                            ReportUtilities.Rpt_Whr_Rpt(cn, "tkfprt.recnum,tkfprt.prtcls", ref RptFlt);
                            GlobalValues.RepSel = SaveRepSel;

                            if (RptFlt != "")
                            {
                                FldNot = FldNot + " And " + RptFlt;
                            }

                            FldNot += " Order By tkfprt.recnum";                            

                            RowData result2 = cn.ReadData(FldNot);
                            List<string> rows2 = result2.GetFieldData();
                            
                            foreach(string row2 in rows2)
                            {
                                FldLoc = MBString.ConvertToStringArray(row2);
                                decimal tmpSku = MBString.Str_Num_Val(FldLoc[1]);
                                // A part is printed when its available quantity is below minimum
                                // stock, or when RptCk1 = 0, which lists every part.
                                if (MBString.Str_Num_Val(FldLoc[4]) < MBString.Str_Num_Val(FldLoc[5]) || GlobalValues.RptCk1 == 0)
                                {
                                    FldDtl = new string[11];
                                    FldDtl[1] = FldLoc[1];
                                    FldDtl[2] = FldLoc[2];
                                    FldDtl[3] = FldLoc[3];
                                    // Fields are reordered to match the template's field list: 4
                                    // gets qtyohn (column 6), 5 gets qtyavl (column 4) and 6 gets
                                    // minstk (column 5).
                                    FldDtl[4] = FldLoc[6];
                                    FldDtl[5] = FldLoc[4];
                                    FldDtl[6] = FldLoc[5];
                                    
                                    // The qtystk formula means: if qtyavl < minstk then minstk −
                                    // qtyavl, else 0. This is the same rule the C# applies to
                                    // field 7 below.
                                    string CalFld = GlobalValues.CHR167 + "invqty*qtyavl" + GlobalValues.CHR167;
                                    string ChMinStk = GlobalValues.CHR167 + "invqty*minstk" + GlobalValues.CHR167;
                                    string QtyCalcFormula = "invqty*qtystk" + GlobalValues.CHR164 + "IF(" + CalFld + "<" + ChMinStk + "," + ChMinStk + "-" + CalFld + ",0)";

                                    if (MBString.Str_Num_Val(FldLoc[4]) < MBString.Str_Num_Val(FldLoc[5]))
                                    {
                                        // Worked example: qtyavl 4 and minstk 10 give a shortfall
                                        // of 6 in field 7. A part that is not short leaves field 7
                                        // null and is printed only when RptCk1 = 0.
                                        FldDtl[7] = MBString.Str_Fmt_Qty(MBString.Str_Num_Val(FldLoc[5]) - MBString.Str_Num_Val(FldLoc[4]));
                                        ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty*qtyonh,invqty*qtyavl,invqty*minstk,invqty*qtystk", RptLns[1], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*minstk,invqty*qtystk", QtyCalcFormula);
                                    }
                                    else
                                    {
                                        if(GlobalValues.RptCk1==0)
                                        ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty*qtyonh,invqty*qtyavl,invqty*minstk,invqty*qtystk", RptLns[1], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*minstk,invqty*qtystk", QtyCalcFormula);
                                    }
                                }
                            }
                            // Called once per location inside the loop, so every location ends its
                            // own section.
                            ReportUtilities.Rpt_End_Rpt(cn, ref Hdr);
                        }                            
                    }
                    // Restore runs after all locations, or straight away when Rpt_Chk_Scr rejected
                    // the field list.
                    ReportObjects.DataField1[1] = Rpt1;
                    ReportObjects.DataField2[1] = Rpt2;
                    ReportObjects.DataField1[2] = Rpt3;
                    ReportObjects.DataField2[2] = Str;
                    ReportObjects.DataField1[3] = Fld40;
                    ReportObjects.DataField2[3] = Fld41;

                    GlobalValues.RepSel = OrgRepSel;
                }
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch(System.Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
                throw new CustomErrorException("Error in Rpt12010441. " + exception.Message);
            }
        }

        /// <summary>
        /// Runs the package-aware reorder report with no drill-down controller.
        /// </summary>
        public static void Rpt12010431(string[] RptLns)
        {
            Rpt12010431(RptLns, null);
        }

        /// <summary>
        /// Same flow as Rpt12010421: group part rows by part number, take open orders per part from
        /// GetOrdQtyByLocation, and compute QtyOrd from RptOpt. The layout differs. Totals and
        /// summary lines add pckqty and minqty columns, and the location lines use a nine-column
        /// field list. With RptCk3 = 1 the qtyord formula rebuilds the minimum-order and package
        /// rounding, whereas Rpt12010421 passes an empty formula in that case.
        /// </summary>
        public static void Rpt12010431(string[] RptLns, Controller drillDownController)
        {
            string[] FldDtl = new string[11];
            string Hdr = string.Empty;
            string ITmp = string.Empty;
            string Str = string.Empty;
            int LnCnt = 0;
            int VwWdh = 0;
            string FldCut = string.Empty;
            string Rpt1 = string.Empty;
            string Rpt2 = string.Empty;
            string Rpt3 = string.Empty;
            string Fld40 = string.Empty;
            string Fld41 = string.Empty;
            string Fld42 = string.Empty;
            string Fld43 = string.Empty;
            string Fld44 = string.Empty;
            string Fld45 = string.Empty;
            string RptSel = string.Empty;
            string RptFlt = string.Empty;
            string RtsHdr = string.Empty;
            string HstTyp = string.Empty;
            string Sql = string.Empty;
            string SqlFld = string.Empty;
            string FldNot = string.Empty;
            int mFldMAX = 0;
            int mFldCNT = 0;
            string mSkuFld = string.Empty;
            string Wh2 = string.Empty;
            int mPOCnt = 0;
            decimal lstrecnum = 0;
            decimal tmpLocNum;
            string CurPrt = string.Empty;
            string CurDscr = string.Empty;
            string Uom = string.Empty;
            decimal Minord = 0;
            decimal pkgqty = 0;
            decimal ReOrd = 0;
            decimal QtyOht = 0;
            decimal QtyAvl = 0;
            decimal MinStk = 0;
            decimal QtyOrd = 0;
            string rowDtl = string.Empty;
            decimal PchOrd = 0;
            string Sql2 = string.Empty;
            string SqlFld2 = string.Empty;
            int mFldMAX2 = 0;
            int mFldCNT2 = 0;
            int rowCountPO = 0;
            int mBtmR=0;
            string RtsBtm=string.Empty;

            // Static drill fields are set for this run. The drill report file is the same one
            // Rpt12010421 uses for the qtyono drill-down.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06060222.RPF";
            string OrgRepSel = GlobalValues.RepSel;
            string GrpHdr = string.Empty;                        

            try
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Hdr = GlobalValues.RptHdr;
                    ITmp = GlobalValues.RptHdr;
                    Str = GlobalValues.RptHdr;
                    while (ITmp.Length > 0)
                    {
                        LnCnt = LnCnt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ITmp, "\t"));
                        VwWdh = LnCnt;
                        FldCut = MBString.Str_Nxt_Str(2, ref ITmp, GlobalValues.CrtLnf);
                    }

                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            if (GlobalValues.RepSel == "")
                            {
                                GlobalValues.RepSel = "Part Reorder";
                            }
                            else
                            {
                                GlobalValues.RepSel = GlobalValues.RepSel + ", Part Reorder";
                            }
                            break;
                        case 2:
                            if (GlobalValues.RepSel == "")
                            {
                                GlobalValues.RepSel = "Location Reorder";
                            }
                            else
                            {
                                GlobalValues.RepSel = GlobalValues.RepSel + ", Location Reorder";
                            }
                            break;
                    }

                    Sql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk from " +
                        "invqty,tkfprt,invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                    Rpt1 = ReportObjects.DataField1[1];
                    Rpt2 = ReportObjects.DataField2[1];
                    Rpt3 = ReportObjects.DataField1[2];
                    Str = ReportObjects.DataField2[2];
                    Fld40 = ReportObjects.DataField1[3];
                    Fld41 = ReportObjects.DataField2[3];
                    ReportObjects.DataField1[1] = "invqty.locnum";
                    ReportObjects.DataField2[1] = "invqty.locnum";
                    ReportObjects.DataField1[2] = "tkfprt.recnum";
                    ReportObjects.DataField2[2] = "tkfprt.recnum";
                    ReportObjects.DataField1[3] = "tkfprt.prtcls";
                    ReportObjects.DataField2[3] = "tkfprt.prtcls";
                    string SaveRepSel = GlobalValues.RepSel;
                    // Same slot redirection and RepSel save and restore as the other reorder
                    // report, with the same three criteria columns.
                    ReportUtilities.Rpt_Whr_Rpt(cn,"invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref RptFlt);
                    GlobalValues.RepSel = SaveRepSel;

                    string query = ReportUtilities.BuildNewQuery(Sql, RptFlt, " Order By tkfprt.recnum");

                    SqlFld = GlobalValues.AllFld;
                    SqlFld += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk";
                    SqlFld += ",pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";

                    FldCut = StandardReports.Rpt_Fld_Clc();

                    FldNot = StandardReports.Rpt_Whr_Fld();

                    SqlFld = SqlFld + FldCut + FldNot;
                    
                    if (StandardReports.Rpt_Chk_Scr(ref SqlFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Part rows use the same ten-column layout as in Rpt12010421, and the
                        // grouping loop below reads them by the same positions.
                        RowData result = cn.ReadData(query, false, out mSkuFld, false);
                        List <string> rows = result.GetFieldData();

                        mFldMAX = rows.Count;
                        mFldCNT = MBString.Str_Ins_Cnt(mSkuFld, ",") + 1;
                        string[] FldRow = new string[mFldCNT + 1];

                        if (mFldMAX == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = Rpt1;
                            ReportObjects.DataField2[1] = Rpt2;
                            ReportObjects.DataField1[2] = Rpt3;
                            ReportObjects.DataField2[2] = Str;
                            ReportObjects.DataField1[3] = Fld40;
                            ReportObjects.DataField2[3] = Fld41;
                            GlobalValues.RepSel = OrgRepSel;
                            throw new NoRecordsFoundException();
                        }

                        Sql2 = "pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.invloc";
                        Sql2 = "Select " + Sql2 + " From pcorln,pchord,pcorln Left Join pchord On pcorln.recnum = pchord.recnum Where pchord.status = 1";

                        ReportObjects.DataField1[1] = "pcorln.invloc";
                        ReportObjects.DataField2[1] = "pcorln.invloc";
                        ReportObjects.DataField1[2] = "pcorln.prtnum";
                        ReportObjects.DataField2[2] = "pcorln.prtnum";

                        // Location and part criteria are applied again to the purchase-order
                        // lines, as in Rpt12010421. The selection text is reset after the call.
                        ReportUtilities.Rpt_Whr_Rpt(cn, "pcorln.invloc,pcorln.prtnum", ref RptFlt);

                        GlobalValues.RepSel = SaveRepSel;
                        if (RptFlt != "")
                        {
                            Sql2 = Sql2 + " And " + RptFlt;
                        }

                        Sql2 += " Order By pcorln.prtnum,pcorln.invloc";

                        RowData result2=cn.ReadData(Sql2, false, out SqlFld2, false);
                        List<string> rows2 = result2.GetFieldData();
                        
                        mPOCnt = rows2.Count;
                        
                        string[] FldRcv = new string[7];
                        int count = 0;
                        int rowCountFmt = 0;

                        while (count < rows.Count)
                        {
                            FldRow = MBString.ConvertToStringArray(rows[count]);

                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                goto L2fort1;

                            decimal tmpSku = MBString.Str_Num_Val(FldRow[1]);
                            lstrecnum = tmpSku;
                            CurPrt = FldRow[1];
                            CurDscr = FldRow[2];
                            Uom = FldRow[3];
                            Minord = MBString.Str_Num_Val(FldRow[4]);
                            pkgqty = MBString.Str_Num_Val(FldRow[5]);
                            ReOrd = MBString.Str_Num_Val(FldRow[6]);
                            QtyOht = 0;
                            QtyAvl = 0;
                            MinStk = 0;
                            rowDtl = "";
                            do
                            {
                                rowDtl = rowDtl + FldRow[7] + "\t";
                                rowDtl = rowDtl + FldRow[8] + "\t";
                                rowDtl = rowDtl + FldRow[9] + "\t";
                                rowDtl = rowDtl + FldRow[10] + "\t";
                                QtyOht = QtyOht + MBString.Str_Num_Val(FldRow[9]);
                                QtyAvl = QtyAvl + MBString.Str_Num_Val(FldRow[8]);
                                MinStk = MinStk + MBString.Str_Num_Val(FldRow[10]);
                                FldRow = new string[FldRow.GetUpperBound(0) + 1];
                                count = count + 1;

                                if (count < rows.Count)
                                {
                                    FldRow = MBString.ConvertToStringArray(rows[count]);
                                    tmpSku = MBString.Str_Num_Val(FldRow[1]);
                                }
                                else
                                {
                                    tmpSku = -1;
                                }
                            } while (lstrecnum == tmpSku);

                            // A fresh dictionary per part, for the same reason as in Rpt12010421:
                            // GetOrdQtyByLocation only adds to it.
                            Dictionary<int, decimal> locationOrder = new Dictionary<int, decimal>();

                            GetOrdQtyByLocation(ref locationOrder, ref PchOrd, ref rowCountPO, ref FldRcv, ref tmpSku, rows2, lstrecnum);

                            switch (GlobalValues.RptOpt)
                            {
                                case 1:
                                    QtyOrd = ReOrd - (QtyOht + PchOrd);
                                    if (QtyOrd < 0)
                                    {
                                        QtyOrd = 0;
                                    }                                    
                                    break;
                                case 2:
                                    ReOrd = MinStk;
                                    QtyOrd = ReOrd - (QtyOht + PchOrd);
                                    if (QtyOrd < 0)
                                    {
                                        QtyOrd = 0;
                                    }                                    
                                    break;
                            }

                            if (GlobalValues.RptCk2 == 0 || QtyOrd > 0)
                            {
                                FldDtl[1] = CurPrt;
                                FldDtl[2] = CurDscr;
                                FldDtl[3] = Uom;
                                ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                
                                RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref mBtmR);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref mBtmR);
                                
                                if (GlobalValues.RptCk1 == 1)
                                {
                                    do
                                    {                                        
                                        FldDtl = new string[11];
                                        FldDtl[1] = MBString.Str_Nxt_Str(1, ref rowDtl, "\t");
                                        tmpLocNum = MBString.Str_Num_Val(FldDtl[1]);
                                        FldDtl[2] = MiddleMan.GetField(cn, "invloc", "locnme", tmpLocNum.ToString(), "recnum");
                                        FldDtl[3] = MBString.Str_Nxt_Str(1, ref rowDtl, "\t");
                                        FldDtl[4] = MBString.Str_Nxt_Str(1, ref rowDtl, "\t");

                                        decimal qtyord = 0;

                                        if (locationOrder.TryGetValue((int)tmpLocNum, out qtyord))
                                        {
                                            FldDtl[5] = MBString.Str_Fmt_Qty(qtyord);
                                            locationOrder.Remove((int)tmpLocNum);
                                        }
                                        else
                                        {
                                            FldDtl[5] = string.Empty;
                                        }

                                        FldDtl[6] = MBString.Str_Fmt_Qty(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowDtl, "\t")));

                                        // Location lines use a nine-column list that includes
                                        // pckqty and minqty. Only fields 1 to 6 are filled, so the
                                        // package, minimum and order columns stay null on these
                                        // lines.
                                        ReportUtilities.Rpt_Usg_Str(cn, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                    } while (rowDtl.Length > 0);

                                    foreach(KeyValuePair<int,decimal> kvp in locationOrder)
                                    {
                                        FldDtl = new string[11];
                                        FldDtl[1] = kvp.Key.ToString();
                                        FldDtl[2] = MiddleMan.GetField(cn, "invloc", "locnme", kvp.Key.ToString(), "recnum");
                                        FldDtl[3] = string.Empty;
                                        FldDtl[4] = string.Empty;
                                        decimal qtyord = kvp.Value;
                                        FldDtl[5] = MBString.Str_Fmt_Qty(qtyord);
                                        FldDtl[6] = string.Empty;
                                        ReportUtilities.Rpt_Usg_Str(cn, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                    }
                                }

                                // This is the same rounding as ApplyPackageQauntity, written
                                // inline. For example, QtyOrd 30 with minord 10 and pkgqty 12
                                // gives 30 / 12 = 2.5 and floor 2, so (2 + 1) × 12 = 36. A value
                                // raised to minord is not rounded.
                                if (QtyOrd > 0 && GlobalValues.RptCk3 == 1)
                                {
                                    if (QtyOrd < Minord)
                                    {
                                        QtyOrd = Minord;
                                    }
                                    else if (pkgqty > 0 && (int)Math.Floor(QtyOrd / pkgqty) != QtyOrd / pkgqty)
                                    {
                                        QtyOrd = ((int)Math.Floor(QtyOrd / pkgqty) + 1) * pkgqty;
                                    }
                                }

                                string CalFld = string.Empty;
                                // ChkDec is the demand expression minstk − (qtyavl + qtyono),
                                // wrapped in parentheses so it can be embedded in the larger
                                // formula below. With RptCk3 = 0 the formula clamps it at 0, as in
                                // Rpt12010421.
                                string ChkDec = "(" + GlobalValues.CHR167 + "invqty*minstk" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + "invqty*qtyavl" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "invqty*qtyono" + GlobalValues.CHR167 + "))";
                                if (GlobalValues.RptCk3 == 0)
                                {
                                    CalFld = "invqty*qtyord" + GlobalValues.CHR164 + "IF(" + ChkDec + "<0,0," + ChkDec + ")";
                                }
                                else
                                {
                                    // With RptCk3 = 1 the formula follows the C# branches. Demand
                                    // of 0 or less gives 0; demand below minqty gives minqty; a
                                    // positive pckqty with a non-whole quotient rounds up;
                                    // anything else stays as it is. For example, with minqty 10
                                    // and pckqty 12, demand 18 gives FLOOR(1.5,1) = 1, which
                                    // differs from 1.5, so the result is 24. Demand 24 stays 24.
                                    string ChkMinOrd = GlobalValues.CHR167 + "invqty*minqty" + GlobalValues.CHR167;
                                    string ChkPkgQty = GlobalValues.CHR167 + "invqty*pckqty" + GlobalValues.CHR167;
                                    string ChkPkg100str = ChkDec + "/" + ChkPkgQty;
                                    string Chk100 = "FLOOR(" + ChkDec + "/" + ChkPkgQty + ",1)";
                                    CalFld = "invqty*qtyord" + GlobalValues.CHR164 + "IF(" + ChkDec + ">0,IF(" + ChkDec + "<" + ChkMinOrd + "," + ChkMinOrd + ",IF(" + ChkPkgQty + ">0,IF(" + Chk100 + "<>" + ChkPkg100str + ",(" + Chk100 + "+1)*" + ChkPkgQty + "," + ChkDec + ")," + ChkDec + ")),0)";
                                }

                                FldNot = "pchord.status = 1 And pcorln.prtnum = " + CurPrt;
                                
                                if (GlobalValues.RptCk1 == 1)
                                {
                                    // Totals now carry seven figures: QtyAvl, QtyOht, PchOrd,
                                    // ReOrd, pkgqty, Minord and QtyOrd, paired in order with the
                                    // seven-column field list.
                                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                    
                                    FldDtl[1] = MBString.Str_Fmt_Qty(QtyAvl);
                                    FldDtl[2] = MBString.Str_Fmt_Qty(QtyOht);
                                    FldDtl[3] = MBString.Str_Fmt_Qty(PchOrd);
                                    FldDtl[4] = MBString.Str_Fmt_Qty(ReOrd);
                                    FldDtl[5] = MBString.Str_Fmt_Qty(pkgqty);
                                    FldDtl[6] = MBString.Str_Fmt_Qty(Minord);
                                    FldDtl[7] = MBString.Str_Fmt_Qty(QtyOrd);
                                    ReportUtilities.Rpt_Usg_Str(cn, "invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[4], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", CalFld);

                                    RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, Hdr, ref mBtmR);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], RtsBtm, mDrillDownController, ref mBtmR, "", "invqty*qtyono", mDrillReportRPF, FldNot);
                                    
                                    ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[5], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    // The summary line leaves the two location fields blank and
                                    // fills fields 3 to 9, so it lines up with the nine-column
                                    // list used by the location lines.
                                    FldDtl[1] = "";
                                    FldDtl[2] = "";
                                    FldDtl[3] = MBString.Str_Fmt_Qty(QtyAvl);
                                    FldDtl[4] = MBString.Str_Fmt_Qty(QtyOht);
                                    FldDtl[5] = MBString.Str_Fmt_Qty(PchOrd);
                                    FldDtl[6] = MBString.Str_Fmt_Qty(ReOrd);
                                    FldDtl[7] = MBString.Str_Fmt_Qty(pkgqty);
                                    FldDtl[8] = MBString.Str_Fmt_Qty(Minord);
                                    FldDtl[9] = MBString.Str_Fmt_Qty(QtyOrd);
                                    ReportUtilities.Rpt_Usg_Str(cn, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", CalFld);

                                    RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Hdr, ref mBtmR);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], RtsBtm, mDrillDownController, ref mBtmR, "", "invqty*qtyono", mDrillReportRPF, FldNot);
                                }
                            }
                        }

                        // As in the other reorder report, a cancel or a Rpt_Chk_Scr failure skips
                        // Rpt_End_Rpt.
                        ReportUtilities.Rpt_End_Rpt(cn, ref Hdr);
                    }

                    L2fort1:
                    ReportObjects.DataField1[1] = Rpt1;
                    ReportObjects.DataField2[1] = Rpt2;
                    ReportObjects.DataField1[2] = Rpt3;
                    ReportObjects.DataField2[2] = Str;
                    ReportObjects.DataField1[3] = Fld40;
                    ReportObjects.DataField2[3] = Fld41;

                    GlobalValues.RepSel = OrgRepSel;
                }
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch(System.Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
                throw new CustomErrorException("Error in Rpt12010431. " + exception.Message);
            }
        }

        /// <summary>
        /// Runs the quantity history report with no drill-down controller.
        /// </summary>
        public static void Rpt12010341(string[] RptLns)
        {
            Rpt12010341(RptLns, null);
        }

        /// <summary>
        /// Prints, for each stocked part, the balance forward at the start of the selected period
        /// range, followed by each in-range history line with a running balance. RptCk1 = 0 also
        /// prints parts with no activity in the range, and RptCk2 = 0 also prints parts whose
        /// balance is zero. Each detail line gets a drill-down to its source record when its
        /// transaction code is one of the mapped ones.
        /// </summary>
        public static void Rpt12010341(string[] RptLns, Controller drillDownController)
        {
            string[] FldLoc = new string[9];
            string Hdr = string.Empty;
            string ITmp = string.Empty;
            string Str = string.Empty;
            int LnCnt = 0;
            int VwWdh = 0;
            string FldCut = string.Empty;
            string Rpt1 = string.Empty;
            string Rpt2 = string.Empty;
            string Rpt3 = string.Empty;
            string Fld40 = string.Empty;
            string Fld41 = string.Empty;
            string Fld42 = string.Empty;
            string Fld43 = string.Empty;
            string Fld44 = string.Empty;
            string Fld45 = string.Empty;
            string RptSel = string.Empty;
            string RptFlt = string.Empty;
            string RtsHdr = string.Empty;
            string HstTyp = string.Empty;
            string Sql = string.Empty;
            string Sql1 = string.Empty;
            string SqlFld = string.Empty;
            string FldNot = string.Empty;
            int mFldMAX = 0;
            int mFldCNT = 0;
            string mSkuFld = string.Empty;
            string Wh2 = string.Empty;
            decimal tmpLoc = 0;
            decimal BegQty = 0;
            int miNumErrors = 0;
            int BtmRws = 0;
            int MonthN = 0;
            int MonthX = 0;
            decimal BalFwd = 0;
            decimal CurrBg = 0;
            decimal CurrBal = 0;
            decimal chkalt = 0;
            int Yes2Prt = 0;
            int iActPd = 0;
            decimal tmpSku = 0;
            decimal pSku = 0;
            decimal PktQty = 0;
            int lTrnTyp = 0;
            int PrtDtl = 0;
            string TrnTyp = string.Empty;
            decimal tmpLocNum = 0;
            string LocNme = string.Empty;
            string FldTrn = string.Empty;
            string RtsBtm = string.Empty;
            string OrgRepSel = GlobalValues.RepSel;

            mDrillDownController = drillDownController;
            
            try
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Rpt_Vfy_Prd is called with 0. A non-zero result ends the method before any
                    // slot or selection is changed, and the using block still disposes the
                    // connection.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                        return;

                    string[] FldPrt = new string[11];
                    Hdr = GlobalValues.RptHdr;
                    ITmp = GlobalValues.RptHdr;
                    Str = GlobalValues.RptHdr;
                    while (ITmp.Length > 0)
                    {
                        LnCnt = LnCnt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ITmp, "\t"));
                        VwWdh = LnCnt;
                        FldCut = MBString.Str_Nxt_Str(2, ref ITmp, GlobalValues.CrtLnf);
                    }

                    // Four columns: recnum, prtnme, prtunt and begqty, with one row per location
                    // of each stocked part.
                    Sql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty from invqty,tkfprt,invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                    Rpt1 = ReportObjects.DataField1[1];
                    Rpt2 = ReportObjects.DataField2[1];
                    Rpt3 = ReportObjects.DataField1[2];
                    Str = ReportObjects.DataField2[2];
                    Fld40 = ReportObjects.DataField1[3];
                    Fld41 = ReportObjects.DataField2[3];
                    ReportObjects.DataField1[1] = "invqty.locnum";
                    ReportObjects.DataField2[1] = "invqty.locnum";
                    ReportObjects.DataField1[2] = "tkfprt.recnum";
                    ReportObjects.DataField2[2] = "tkfprt.recnum";
                    ReportObjects.DataField1[3] = "tkfprt.prtcls";
                    ReportObjects.DataField2[3] = "tkfprt.prtcls";
                    string SaveRepSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(cn, "invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref RptFlt);
                    GlobalValues.RepSel = SaveRepSel;

                    string query = ReportUtilities.BuildNewQuery(Sql, RptFlt, " Order By tkfprt.recnum");

                    SqlFld = GlobalValues.AllFld;
                    SqlFld += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty";
                    SqlFld += ",invhst.actprd,invhst.prtqty,invhst.trnrec,invhst.trnnum,invhst.trndte,invhst.locnum,invhst.srcnum";
                    SqlFld += ",invloc.locnme";

                    FldCut = StandardReports.Rpt_Fld_Clc();

                    FldNot = StandardReports.Rpt_Whr_Fld();

                    SqlFld = SqlFld + FldCut + FldNot;

                    if (StandardReports.Rpt_Chk_Scr(ref SqlFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // The first and last period and year of the range come from the two
                        // selection strings. The end of the range reaches the history query
                        // through PeriodYearSelection2 itself.
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out MonthN, out int monthNYear);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out MonthX, out int monthXYear);

                        // With no start period, the start becomes period 1 of the current fiscal
                        // year, and both selection strings are rewritten to periods 1 and 12 so
                        // the history query uses them.
                        if (MonthN == 0)
                        {
                            MonthN = 1;
                            monthNYear = ReportUtilities.GetCurrentFiscalYear();
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }

                        RowData result = cn.ReadData(query, false, out mSkuFld, false);
                        List<string> rows = result.GetFieldData();
                        
                        mFldMAX = rows.Count;
                        mFldCNT = MBString.Str_Ins_Cnt(mSkuFld, ",") + 1;
                        string[] FldDtl = new string[mFldCNT + 1];
                        
                        if (mFldMAX == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = Rpt1;
                            ReportObjects.DataField2[1] = Rpt2;
                            ReportObjects.DataField1[2] = Rpt3;
                            ReportObjects.DataField2[2] = Str;
                            ReportObjects.DataField1[3] = Fld40;
                            ReportObjects.DataField2[3] = Fld41;
                            GlobalValues.RepSel = OrgRepSel;
                            throw new NoRecordsFoundException();
                        }

                        int count = 0;

                        while (count < rows.Count)
                        {
                            FldDtl = MBString.ConvertToStringArray(rows[count]);

                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                goto L2fort1;

                            // tmpLoc holds the part number from column 1, and pSku keeps it for
                            // the group test.
                            tmpLoc = MBString.Str_Num_Val(FldDtl[1]);
                            FldPrt[1] = FldDtl[1];
                            FldPrt[2] = FldDtl[2];
                            FldPrt[3] = FldDtl[3];
                            pSku = tmpLoc;
                            BalFwd = 0;
                            // Sums begqty over every location row of the part into BalFwd. For
                            // example, locations holding 60 and 40 give 100.
                            do
                            {
                                BalFwd = BalFwd + MBString.Str_Num_Val(FldDtl[4]);
                                FldDtl = new string[FldDtl.GetUpperBound(0) + 1];
                                count = count + 1;
                                if (count < rows.Count)
                                {
                                    FldDtl = MBString.ConvertToStringArray(rows[count]);
                                    tmpSku = MBString.Str_Num_Val(FldDtl[1]);
                                }
                                else
                                {
                                    tmpSku = -1;
                                }
                            } while (pSku == tmpSku);
                            
                            // CurrBg becomes the running balance printed on the detail lines, and
                            // CurrBal becomes the balance that includes in-range activity. Both
                            // start from the summed begqty.
                            Yes2Prt = 0;
                            CurrBg = BalFwd;
                            CurrBal = BalFwd;
                            // History columns by position: 1 actprd, 2 prtqty, 3 trnrec, 4 trnnum,
                            // 5 trndte, 6 locnum, 7 srcnum, 8 postyr. Rows up to the end period
                            // are read in lgrrec order and can be narrowed by the location
                            // criteria.
                            FldTrn = "invhst.actprd,invhst.prtqty,invhst.trnrec,invhst.trnnum,invhst.trndte,invhst.locnum,invhst.srcnum,invhst.postyr";
                            string AddToSelection = ReportUtilities.GetPeriodYearCriteria("invhst.actprd", " <= ", ReportObjects.PeriodYearSelection2);
                            Wh2 = "Select " + FldTrn + " From invhst Where invhst.prtnum = " + tmpLoc.ToString() + " And " + AddToSelection;

                            ReportObjects.DataField1[1] = "invhst.locnum";
                            ReportObjects.DataField2[1] = "invhst.locnum";

                            // Slot 1 is pointed at invhst.locnum before each part's query, so
                            // RptFlt holds only location criteria here and is rebuilt for every
                            // part.
                            ReportUtilities.Rpt_Whr_Rpt(cn, "invhst.locnum", ref RptFlt);
                            GlobalValues.RepSel = SaveRepSel;

                            if (RptFlt != "")
                            {
                                Wh2 = Wh2 + " And " + RptFlt;
                            }

                            Wh2 += " Order By invhst.lgrrec";

                            RowData result2 = cn.ReadData(Wh2);
                            List<string> rows2 = result2.GetFieldData();

                            // First pass. Rows with a positive period that fall before the first
                            // selected period and year are added to BalFwd and CurrBg. Later rows
                            // are added to CurrBal and set Yes2Prt to −1. For example, begqty 100,
                            // +20 before the range, and −30 and +10 inside give BalFwd 120, CurrBg
                            // 120 and CurrBal 80.
                            foreach(string rl in rows2)
                            {
                                FldLoc = MBString.ConvertToStringArray(rl);
                                iActPd = (int)MBString.Str_Num_Val(FldLoc[1]);
                                int postYear = (int)MBString.Str_Num_Val(FldLoc[8]);
                                if (iActPd > 0)
                                {
                                    bool beginBalanceCriterion = ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(iActPd, postYear, MonthN, monthNYear);
                                    if (beginBalanceCriterion)
                                    {
                                        BalFwd = BalFwd + MBString.Str_Num_Val(FldLoc[2]);
                                        CurrBg = CurrBg + MBString.Str_Num_Val(FldLoc[2]);
                                    }
                                    else
                                    {
                                        CurrBal = CurrBal + MBString.Str_Num_Val(FldLoc[2]);
                                        Yes2Prt = -1;
                                    }
                                }
                            }

                            // Both tests must pass. RptCk1 = 0 admits parts with no in-range
                            // activity, and RptCk2 = 0 admits parts whose CurrBal is zero.
                            if (Yes2Prt == -1 || GlobalValues.RptCk1 == 0)
                            {
                                if (CurrBal != 0 || GlobalValues.RptCk2 == 0)
                                {
                                    FldPrt[4] = MBString.Str_Fmt_Num(BalFwd);
                                    // The heading prints BalFwd as invhst*begbal. The GUID
                                    // returned right after it is wrapped in CHR167 marks and
                                    // starts the chain of balance formulas.
                                    ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst*begbal", RptLns[1], FldPrt, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invhst*begbal");
                                    string LstGuid = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                                    RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BtmRws);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref BtmRws);

                                    PrtDtl = 0;
                                    // The history is read again with the same Wh2, so detail lines
                                    // are printed only for parts that passed the tests above.
                                    // Parts without in-range activity skip this second read.
                                    if (Yes2Prt != 0)
                                    {
                                        RowData result3 = cn.ReadData(Wh2);
                                        List<string> rows3 = result3.GetFieldData();

                                        foreach (string rl2 in rows3)
                                        {
                                            FldLoc = MBString.ConvertToStringArray(rl2);
                                            iActPd = (int)MBString.Str_Num_Val(FldLoc[1]);
                                            int trnYear = (int)MBString.Str_Num_Val(FldLoc[8]);
                                            // Second pass. A row is in range when it has the start
                                            // year and a period from MonthN on, or any later year.
                                            // Each row adds to CurrBg to give the running balance.
                                            // With the example above, the lines show 90 and then
                                            // 100.
                                            if ((trnYear == monthNYear && iActPd >= MonthN) || trnYear > monthNYear)
                                            {
                                                PrtDtl = -1;
                                                CurrBg = CurrBg + MBString.Str_Num_Val(FldLoc[2]);
                                                FldPrt[1] = FldLoc[3];
                                                FldPrt[2] = FldLoc[4];
                                                FldPrt[3] = FldLoc[5];
                                                // The transaction code comes from the srcnum column.
                                                // Codes 11, 13, 22, 23 and 26 get a label and a
                                                // drill target. Codes 24, 25 and any others leave
                                                // both empty, so those lines get no drill-down.
                                                lTrnTyp = (int)MBString.Str_Num_Val(FldLoc[7]);
                                                TrnTyp = "";
                                                HstTyp = "";
                                                switch (lTrnTyp)
                                                {
                                                    case 11:
                                                        TrnTyp = "AP/Inv";
                                                        HstTyp = "acpinv.recnum";
                                                        break;
                                                    case 13:
                                                        TrnTyp = "PO Rcpts";
                                                        HstTyp = "acpinv.recnum";
                                                        break;
                                                    case 22:
                                                        TrnTyp = "Service";
                                                        HstTyp = "srvinv.recnum";
                                                        break;
                                                    case 23:
                                                        TrnTyp = "Invntry";
                                                        HstTyp = "invalc.recnum";
                                                        break;
                                                    case 26:
                                                        TrnTyp = "CC Rcpts";
                                                        HstTyp = "acpinv.recnum";
                                                        break;
                                                    case 24:
                                                        break;
                                                    case 25:
                                                        break;
                                                }
                                                FldPrt[4] = TrnTyp;
                                                tmpLocNum = MBString.Str_Num_Val(FldLoc[6]);
                                                LocNme = MiddleMan.GetField(cn, "invloc", "locnme", tmpLocNum.ToString(), "recnum");
                                                FldPrt[5] = FldLoc[6];
                                                FldPrt[6] = LocNme;
                                                FldPrt[7] = FldLoc[2];
                                                FldPrt[8] = MBString.Str_Fmt_Num(CurrBg);
                                                // Each line's qtybal formula is the previous line's
                                                // GUID reference plus this line's prtqty. The
                                                // running balance is therefore rebuilt from the
                                                // heading's begbal downward. LstGuid then moves on
                                                // to the line just printed.
                                                string CalcFld1 = "invhst*qtybal" + GlobalValues.CHR164 + LstGuid + "+" + GlobalValues.CHR167 + "invhst*prtqty" + GlobalValues.CHR167;
                                                ReportUtilities.Rpt_Usg_Str(cn, "invhst*trnrec,invhst*trnnum,invhst*trndte,invhst*srcnum,*locnum,*locdsc,invhst*prtqty,invhst*qtybal", RptLns[2], FldPrt, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "invhst*prtqty,invhst*qtybal", CalcFld1);
                                                LstGuid = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                                RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Hdr, ref BtmRws);

                                                if (HstTyp.Length > 0)
                                                {
                                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], RtsBtm, mDrillDownController, ref BtmRws, HstTyp, "invhst*trnrec");
                                                }
                                            }
                                        }
                                    }

                                    // RptLns[3] closes a part only when at least one detail line
                                    // was printed for it.
                                    if (PrtDtl == -1)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], FldPrt, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                    }
                                }
                            }
                        }

                        ReportUtilities.Rpt_End_Rpt(cn, ref Hdr);
                    }

                    // Restores the three slot pairs and the selection text. This is reached after
                    // completion, after a cancel, or after a Rpt_Chk_Scr failure.
                    L2fort1:
                    ReportObjects.DataField1[1] = Rpt1;
                    ReportObjects.DataField2[1] = Rpt2;
                    ReportObjects.DataField1[2] = Rpt3;
                    ReportObjects.DataField2[2] = Str;
                    ReportObjects.DataField1[3] = Fld40;
                    ReportObjects.DataField2[3] = Fld41;

                    GlobalValues.RepSel = OrgRepSel;
                }
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch(System.Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
                throw new CustomErrorException("Error in Rpt12010341. " + exception.Message);
            }
        }

        /// <summary>
        /// Runs the balance summary with no drill-down controller.
        /// </summary>
        public static void Rpt12010351(string[] RptLns)
        {
            Rpt12010351(RptLns, null);
        }

        /// <summary>
        /// Prints one line per stocked part with three figures: the balance forward at the start of
        /// the range, the change within the range, and the ending balance. The balance-forward and
        /// ending-balance columns get drill-downs limited to that part and range.
        /// </summary>
        public static void Rpt12010351(string[] RptLns, Controller drillDownController)
        {
            string[] FldLoc = new string[4];
            string Hdr = string.Empty;
            string ITmp = string.Empty;
            string Str = string.Empty;
            int LnCnt = 0;
            int VwWdh = 0;
            string FldCut = string.Empty;
            string Rpt1 = string.Empty;
            string Rpt2 = string.Empty;
            string Rpt3 = string.Empty;
            string Fld40 = string.Empty;
            string Fld41 = string.Empty;
            string Fld42 = string.Empty;
            string Fld43 = string.Empty;
            string Fld44 = string.Empty;
            string Fld45 = string.Empty;
            string RptSel = string.Empty;
            string RptFlt = string.Empty;
            string RtsHdr = string.Empty;
            string HstTyp = string.Empty;
            string Sql = string.Empty;
            string Sql1 = string.Empty;
            string SqlFld = string.Empty;
            string FldNot = string.Empty;
            int mFldMAX = 0;
            int mFldCNT = 0;
            string mSkuFld = string.Empty;
            string Wh2 = string.Empty;
            int MonthN = 0;
            int MonthX = 0;
            decimal tmpPrt = 0;
            decimal BegQty = 0;
            int miNumErrors = 0;
            int BtmRws = 0;
            decimal BalFwd = 0;
            decimal CurrBg = 0;
            decimal CurrBal = 0;
            decimal chkalt = 0;
            int Yes2Prt = 0;
            int iActPd = 0;
            decimal tmpSku = 0;
            decimal pSku = 0;
            string GrpHdr = string.Empty;
            string FldTrn = string.Empty;
            string RtsBtm = string.Empty;
            string DrlFlt = string.Empty;

            mDrillDownController = drillDownController;
            // The drill report file set here is used by both balance drill-downs below.
            mDrillReportRPF = "12010331.RPF";
            // SaveRepSel is captured before anything changes, and it is written back after each
            // Rpt_Whr_Rpt call.
            string SaveRepSel = GlobalValues.RepSel;                        
            try
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                        return;

                    string[] FldPrt = new string[11];
                    Hdr = GlobalValues.RptHdr;
                    ITmp = GlobalValues.RptHdr;
                    Str = GlobalValues.RptHdr;
                    while (ITmp.Length > 0)
                    {
                        LnCnt = LnCnt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ITmp, "\t"));
                        VwWdh = LnCnt;
                        FldCut = MBString.Str_Nxt_Str(2, ref ITmp, GlobalValues.CrtLnf);
                    }

                    Sql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty from invqty,tkfprt,invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                    Rpt1 = ReportObjects.DataField1[1];
                    Rpt2 = ReportObjects.DataField2[1];
                    Rpt3 = ReportObjects.DataField1[2];
                    Str = ReportObjects.DataField2[2];
                    Fld40 = ReportObjects.DataField1[3];
                    Fld41 = ReportObjects.DataField2[3];
                    ReportObjects.DataField1[1] = "invqty.locnum";
                    ReportObjects.DataField2[1] = "invqty.locnum";
                    ReportObjects.DataField1[2] = "tkfprt.recnum";
                    ReportObjects.DataField2[2] = "tkfprt.recnum";
                    ReportObjects.DataField1[3] = "tkfprt.prtcls";
                    ReportObjects.DataField2[3] = "tkfprt.prtcls";
                    SaveRepSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(cn, "invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref RptFlt);
                    GlobalValues.RepSel = SaveRepSel;

                    string query = ReportUtilities.BuildNewQuery(Sql, RptFlt, " Order By tkfprt.recnum");

                    SqlFld = GlobalValues.AllFld;
                    SqlFld += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty";
                    SqlFld += ",invhst.actprd,invhst.prtqty";

                    FldCut = StandardReports.Rpt_Fld_Clc();

                    FldNot = StandardReports.Rpt_Whr_Fld();

                    SqlFld = SqlFld + FldCut + FldNot;

                    if (StandardReports.Rpt_Chk_Scr(ref SqlFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out MonthN, out int monthNYear);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out MonthX, out int monthXYear);

                        // With no start period, the range becomes periods 1 to 12 of the current
                        // fiscal year, set both in the locals and in the selection strings.
                        if (MonthN == 0)
                        {
                            MonthN = 1;
                            MonthX = 12;
                            monthNYear =ReportUtilities.GetCurrentFiscalYear();
                            monthXYear = monthNYear;
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }

                        RowData result = cn.ReadData(query, false, out mSkuFld, false);
                        List<string> rows = result.GetFieldData();

                        mFldMAX = rows.Count;
                        mFldCNT = MBString.Str_Ins_Cnt(mSkuFld, ",") + 1;
                        string[] FldDtl = new string[mFldCNT + 1];

                        if (mFldMAX == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = Rpt1;
                            ReportObjects.DataField2[1] = Rpt2;
                            ReportObjects.DataField1[2] = Rpt3;
                            ReportObjects.DataField2[2] = Str;
                            ReportObjects.DataField1[3] = Fld40;
                            ReportObjects.DataField2[3] = Fld41;
                            throw new NoRecordsFoundException();
                        }

                        int recordCount = 0;

                        while (recordCount < rows.Count)
                        {
                            FldDtl = MBString.ConvertToStringArray(rows[recordCount]);

                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                goto L2fort1;

                            tmpPrt = MBString.Str_Num_Val(FldDtl[1]);
                            FldPrt[1] = FldDtl[1];
                            FldPrt[2] = FldDtl[2];
                            FldPrt[3] = FldDtl[3];
                            pSku = tmpPrt;
                            BalFwd = 0;
                            // Sums begqty over the part's location rows, using the same grouping
                            // as the history report. pSku is the look-ahead value, and it becomes
                            // −1 after the last row.
                            do
                            {
                                BalFwd = BalFwd + MBString.Str_Num_Val(FldDtl[4]);
                                FldDtl = new string[FldDtl.GetUpperBound(0) + 1];
                                
                                recordCount = recordCount + 1;
                                if (recordCount < rows.Count)
                                {
                                    FldDtl = MBString.ConvertToStringArray(rows[recordCount]);
                                    pSku = MBString.Str_Num_Val(FldDtl[1]);
                                }
                                else
                                {
                                    pSku = -1;
                                }
                            } while (tmpPrt == pSku);

                            CurrBg = BalFwd;
                            CurrBal = BalFwd;
                            // Only three history columns are read: actprd, prtqty and postyr.
                            FldTrn = "invhst.actprd,invhst.prtqty,invhst.postyr";

                            string AddToSelection = ReportUtilities.GetPeriodYearCriteria("invhst.actprd", " <= ", ReportObjects.PeriodYearSelection2);
                            Wh2 = "Select " + FldTrn + " From invhst Where invhst.prtnum = " + tmpPrt.ToString() + " And " + AddToSelection;

                            ReportObjects.DataField1[1] = "invhst.locnum";
                            ReportObjects.DataField2[1] = "invhst.locnum";
                            ReportUtilities.Rpt_Whr_Rpt(cn, "invhst.locnum", ref RptFlt);
                            GlobalValues.RepSel = SaveRepSel;

                            if (RptFlt != "")
                            {
                                Wh2 = Wh2 + " And " + RptFlt;
                            }

                            Wh2 += " Order By invhst.lgrrec";
                            RowData result2 = cn.ReadData(Wh2);
                            List<string> rows2 = result2.GetFieldData();

                            foreach (string row2 in rows2)
                            {
                                FldLoc = MBString.ConvertToStringArray(row2);
                                
                                    // MonthX is reused to hold each row's period, which replaces
                                    // the range end read earlier. Rows with a period of 0 or below
                                    // are ignored.
                                    MonthX = (int)MBString.Str_Num_Val(FldLoc[1]);
                                    int postYear= (int)MBString.Str_Num_Val(FldLoc[3]);
                                    if (MonthX > 0)
                                    {
                                        // Every positive-period row adds to CurrBg, which becomes
                                        // the ending balance. Rows before the range also add to
                                        // BalFwd. For example, begqty 100, +20 before the range
                                        // and −15 inside give BalFwd 120, CurrBg 105 and a change
                                        // of 105 − 120 = −15.
                                        bool beginBalanceCriterion = ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(MonthX, postYear, MonthN, monthNYear);
                                        if (beginBalanceCriterion)
                                        {
                                            BalFwd = BalFwd + MBString.Str_Num_Val(FldLoc[2]);
                                            CurrBg = CurrBg + MBString.Str_Num_Val(FldLoc[2]);
                                        }
                                        else
                                        {
                                            CurrBal = CurrBal + MBString.Str_Num_Val(FldLoc[2]);
                                            CurrBg = CurrBg + MBString.Str_Num_Val(FldLoc[2]);
                                        }
                                    }
                            }

                            // The between criteria restrict the drill-down to the selected range.
                            string periodAndYearCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("invhst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                            // A part is printed when either balance is non-zero, or when RptCk1 =
                            // 0.
                            if (BalFwd != 0 || CurrBg != 0 || GlobalValues.RptCk1 == 0)
                            {
                                FldPrt[4] = MBString.Str_Fmt_Num(BalFwd);
                                FldPrt[5] = MBString.Str_Fmt_Num(CurrBg - BalFwd);
                                FldPrt[6] = MBString.Str_Fmt_Num(CurrBg);
                                // The change column is recomputed by formula as endbal minus
                                // balfwd, which matches field 5.
                                string CalcFld = "tkfprt*change" + GlobalValues.CHR164 + GlobalValues.CHR167 + "tkfprt*endbal" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "tkfprt*balfwd" + GlobalValues.CHR167;
                                ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt*balfwd,tkfprt*change,tkfprt*endbal", RptLns[1], FldPrt, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr, "tkfprt*balfwd,tkfprt*endbal,tkfprt*change", CalcFld);

                                RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BtmRws);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref BtmRws);
                                    
                                // Drill filter: the period range, this part, and the location
                                // criteria that this part's Rpt_Whr_Rpt left in RptFlt.
                                DrlFlt = periodAndYearCriteria + " And tkfprt.recnum = " + tmpPrt.ToString();
                                if (RptFlt.Length > 0)
                                {
                                    DrlFlt = DrlFlt + " And " + RptFlt;
                                }

                                // Each balance column gets a drill-down only when it is non-zero.
                                // Both use the same filter and file, and both pass true as the
                                // final argument.
                                if (BalFwd != 0)
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref BtmRws, "", "tkfprt*balfwd", mDrillReportRPF, DrlFlt, true);
                                }

                                if (CurrBg != 0)
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref BtmRws, "", "tkfprt*endbal", mDrillReportRPF, DrlFlt, true);
                                }
                            }
                        }

                        ReportUtilities.Rpt_End_Rpt(cn, ref Hdr);
                    }

                    // Only the DataField slots are restored here. RepSel was reset to SaveRepSel
                    // after each Rpt_Whr_Rpt call.
                    L2fort1:
                    ReportObjects.DataField1[1] = Rpt1;
                    ReportObjects.DataField2[1] = Rpt2;
                    ReportObjects.DataField1[2] = Rpt3;
                    ReportObjects.DataField2[2] = Str;
                    ReportObjects.DataField1[3] = Fld40;
                    ReportObjects.DataField2[3] = Fld41;
                }
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch (System.Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
                throw new CustomErrorException("Error in Rpt12010351. " + exception.Message);
            }
        }

        /// <summary>
        /// Runs the ledger-entry listing with no drill-down controller.
        /// </summary>
        public static void Rpt12010321(string[] RptLns)
        {
            Rpt12010321(RptLns, null);
        }

        /// <summary>
        /// Lists history grouped by ledger entry (lgrrec). For each entry it prints a heading with
        /// the transaction details, then one line per part with its quantity. RptCk1 = 1 sets both
        /// period selections to "0", and slot 4 is redirected to the entry date.
        /// </summary>
        public static void Rpt12010321(string[] RptLns, Controller drillDownController)
        {
            string Hdr = string.Empty;
            string ITmp = string.Empty;
            string Str = string.Empty;
            int LnCnt = 0;
            int VwWdh = 0;
            string FldCut = string.Empty;
            string Rpt1 = string.Empty;
            string Rpt2 = string.Empty;
            string Rpt3 = string.Empty;
            string Fld40 = string.Empty;
            string Fld41 = string.Empty;
            string Fld42 = string.Empty;
            string Fld43 = string.Empty;
            string Fld44 = string.Empty;
            string Fld45 = string.Empty;
            string RptSel = string.Empty;
            string RptFlt = string.Empty;
            string RtsHdr = string.Empty;
            string HstTyp = string.Empty;
            string Sql = string.Empty;
            string SqlFld = string.Empty;
            string FldNot = string.Empty;
            int mFldMAX = 0;
            int mFldCNT = 0;
            string mSkuFld = string.Empty;
            int MonthN = 0;
            int MonthX = 0;
            int count = 0;
            int BtmRws = 0;

            mDrillDownController = drillDownController;

            string OrgRepSel = GlobalValues.RepSel;
            
            try
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Unlike the balance reports, this period check receives RptCk1.
                    if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                        return;

                    string[] FldDtl = new string[11];

                    Hdr = GlobalValues.RptHdr;
                    ITmp = GlobalValues.RptHdr;
                    Str = GlobalValues.RptHdr;
                    while (ITmp.Length > 0)
                    {
                        LnCnt = LnCnt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ITmp, "\t"));
                        VwWdh = LnCnt;
                        FldCut = MBString.Str_Nxt_Str(2, ref ITmp, GlobalValues.CrtLnf);
                    }

                    int monthNYear = 0;
                    int monthXYear = 0;

                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out MonthN, out monthNYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out MonthX, out monthXYear);

                    // RptCk1 = 1 writes "0" into both selections. Otherwise an empty start period
                    // makes the range periods 1 to 12.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        ReportObjects.PeriodYearSelection1 = "0";
                        ReportObjects.PeriodYearSelection2 = "0";
                    }
                    else if (MonthN == 0)
                    {
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Ten columns by position: 1 trnrec, 2 trndte, 3 trnnum, 4 actprd, 5 srcnum, 6
                    // lgrrec, 7 recnum, 8 prtnme, 9 prtunt, 10 prtqty. Rows with lgrrec 0 are
                    // excluded, and ordering by lgrrec keeps each entry's lines together.
                    Sql = "Select invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty from tkfprt,invhst,tkfprt Left Join invhst On tkfprt.recnum = invhst.prtnum Where tkfprt.stkitm <> 0 And invhst.lgrrec <> 0";

                    Rpt1 = ReportObjects.DataField1[1];
                    Rpt2 = ReportObjects.DataField2[1];
                    Rpt3 = ReportObjects.DataField1[2];
                    Str = ReportObjects.DataField2[2];
                    Fld40 = ReportObjects.DataField1[3];
                    Fld41 = ReportObjects.DataField2[3];
                    // This report also redirects slot 4 to invhst.entdte, so four slot pairs are
                    // saved and later restored.
                    Fld42 = ReportObjects.DataField1[4];
                    Fld43 = ReportObjects.DataField2[4];
                    ReportObjects.DataField1[1] = "invhst.locnum";
                    ReportObjects.DataField2[1] = "invhst.locnum";
                    ReportObjects.DataField1[2] = "tkfprt.recnum";
                    ReportObjects.DataField2[2] = "tkfprt.recnum";
                    ReportObjects.DataField1[3] = "invhst.actprd";
                    ReportObjects.DataField2[3] = "invhst.actprd";
                    ReportObjects.DataField1[4] = "invhst.entdte";
                    ReportObjects.DataField2[4] = "invhst.entdte";
                    string SaveRepSel = GlobalValues.RepSel;

                    ReportUtilities.Rpt_Whr_Rpt(cn, "invhst.locnum,tkfprt.recnum,invhst.actprd,invhst.entdte", ref RptFlt);

                    GlobalValues.RepSel = SaveRepSel;
                    string query = ReportUtilities.BuildNewQuery(Sql, RptFlt, " Order By InvHst.LgrRec");

                    SqlFld = GlobalValues.AllFld;
                    SqlFld += ",invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty";

                    FldCut = StandardReports.Rpt_Fld_Clc();

                    FldNot = StandardReports.Rpt_Whr_Fld();

                    SqlFld = SqlFld + FldCut + FldNot;
                    if (StandardReports.Rpt_Chk_Scr(ref SqlFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        
                        RowData result = cn.ReadData(query, false, out mSkuFld, false);
                        List<string> rows = result.GetFieldData();

                        mFldMAX = rows.Count;
                        mFldCNT = MBString.Str_Ins_Cnt(mSkuFld, ",") + 1;
                        string[] FldRow = new string[mFldCNT + 1];

                        if (mFldMAX == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = Rpt1;
                            ReportObjects.DataField2[1] = Rpt2;
                            ReportObjects.DataField1[2] = Rpt3;
                            ReportObjects.DataField2[2] = Str;
                            ReportObjects.DataField1[3] = Fld40;
                            ReportObjects.DataField2[3] = Fld41;
                            ReportObjects.DataField1[4] = Fld42;
                            ReportObjects.DataField2[4] = Fld43;
                            GlobalValues.RepSel = OrgRepSel;
                            throw new NoRecordsFoundException();
                        }

                        // The do loop reads rows[count] before testing anything. That is safe only
                        // because the zero-row case has already thrown above.
                        do
                        {
                            FldRow = MBString.ConvertToStringArray(rows[count]);

                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                goto L2fort1;

                            FldDtl[1] = FldRow[1];
                            // MonthX is reused to hold the transaction code from column 5
                            // (srcnum). Only the five mapped codes set HstTyp and get a
                            // drill-down.
                            MonthX =(int) MBString.Str_Num_Val(FldRow[5]);
                            HstTyp = "";
                            switch (MonthX)
                            {
                                case 11:
                                    FldDtl[2] = "AP/Inv";
                                    HstTyp = "acpinv.recnum";
                                    break;
                                case 13:
                                    FldDtl[2] = "PO Rcpts";
                                    HstTyp = "acpinv.recnum";
                                    break;
                                case 22:
                                    FldDtl[2] = "Service";
                                    HstTyp = "srvinv.recnum";
                                    break;
                                case 23:
                                    FldDtl[2] = "Inventory";
                                    HstTyp = "invalc.recnum";
                                    break;
                                case 26:
                                    FldDtl[2] = "CC Rcpts";
                                    HstTyp = "acpinv.recnum";
                                    break;
                                case 24:
                                    break;
                                case 25:
                                    break;
                            }

                            FldDtl[3] = FldRow[2];
                            FldDtl[4] = FldRow[3];
                            FldDtl[5] = FldRow[4];
                            // Rpt_Wid_Orp is called with lines "1,2" before each entry heading.
                            ReportUtilities.Rpt_Wid_Orp(cn, "1,2", RptLns, GlobalValues.RptHdr, ref Hdr, ref LnCnt);
                            ReportUtilities.Rpt_Usg_Str(cn, "invhst*trnrec,invhst*srcnum,invhst*trndte,invhst*trnnum,*period", RptLns[1], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                            string RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BtmRws);
                            
                            if (HstTyp.Length > 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref BtmRws, HstTyp, "invhst*trnrec");
                            }

                            // The inner loop prints one part line per row while lgrrec (column 6)
                            // stays the same. After the last row, the look-ahead sets tmpSku1 to
                            // −1.
                            decimal tmpSku = MBString.Str_Num_Val(FldRow[6]);
                            decimal tmpSku1 = tmpSku;

                            do
                            {
                                FldDtl[1] = FldRow[7];
                                FldDtl[2] = FldRow[8];
                                FldDtl[3] = FldRow[9];
                                FldDtl[4] = FldRow[10];
                                ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst*prtqty", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Hdr, ref BtmRws);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], RtsBtm, mDrillDownController, ref BtmRws);
                                count = count + 1;

                                if (count < rows.Count)
                                {
                                    FldRow = MBString.ConvertToStringArray(rows[count]);
                                    tmpSku1 = MBString.Str_Num_Val(FldRow[6]);
                                }
                                else
                                {
                                    tmpSku1 = -1;
                                }

                            } while (tmpSku == tmpSku1);
                        } while (count < rows.Count);

                        ReportUtilities.Rpt_End_Rpt(cn, ref Hdr);
                    }

                    // Restores all four slot pairs and the selection text, after completion, after
                    // a cancel, or after a Rpt_Chk_Scr failure.
                    L2fort1:
                    ReportObjects.DataField1[1] = Rpt1;
                    ReportObjects.DataField2[1] = Rpt2;
                    ReportObjects.DataField1[2] = Rpt3;
                    ReportObjects.DataField2[2] = Str;
                    ReportObjects.DataField1[3] = Fld40;
                    ReportObjects.DataField2[3] = Fld41;
                    ReportObjects.DataField1[4] = Fld42;
                    ReportObjects.DataField2[4] = Fld43;

                    GlobalValues.RepSel = OrgRepSel;
                }
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch (System.Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
                throw new CustomErrorException("Error in Rpt12010321. " + exception.Message);
            }
        }

        /// <summary>
        /// Runs the per-part transaction listing with no drill-down controller.
        /// </summary>
        public static void Rpt12010331(string[] RptLns)
        {
            Rpt12010331(RptLns, null);
        }

        /// <summary>
        /// Lists history grouped by part. For each part it prints a heading, then one line per
        /// transaction with its quantity. It can run inside a drill-down, in which case the where
        /// text is supplied from outside rather than built from criteria.
        /// </summary>
        public static void Rpt12010331(string[] RptLns, Controller drillDownController)
        {
            string Hdr = string.Empty;
            string ITmp = string.Empty;
            string Str = string.Empty;
            int LnCnt = 0;
            int VwWdh = 0;
            string FldCut = string.Empty;
            string Rpt1 = string.Empty;
            string Rpt2 = string.Empty;
            string Rpt3 = string.Empty;
            string Fld40 = string.Empty;
            string Fld41 = string.Empty;
            string Fld42 = string.Empty;
            string Fld43 = string.Empty;
            string Fld44 = string.Empty;
            string Fld45 = string.Empty;
            string RptSel = string.Empty;
            string RptFlt = string.Empty;
            string RtsHdr = string.Empty;
            string HstTyp = string.Empty;
            string Sql = string.Empty;
            string SqlFld = string.Empty;
            string FldNot = string.Empty;
            int mFldMAX = 0;
            int mFldCNT = 0;
            string mSkuFld = string.Empty;
            int MonthN = 0;
            int MonthX = 0;
            int count = 0;
            int BtmRws = 0;
            string OrgRepSel = GlobalValues.RepSel;
            string Pcsp1 = string.Empty;
            mDrillDownController = drillDownController;

            try
            {
                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string[] FldDtl = new string[11];

                    Hdr = GlobalValues.RptHdr;
                    ITmp = GlobalValues.RptHdr;
                    Str = GlobalValues.RptHdr;
                    while (ITmp.Length > 0)
                    {
                        LnCnt = LnCnt + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ITmp, "\t"));
                        VwWdh = LnCnt;
                        FldCut = MBString.Str_Nxt_Str(2, ref ITmp, GlobalValues.CrtLnf);
                    }

                    Sql = "Select invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty from invhst,tkfprt,invhst Left Join tkfprt On invhst.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0 And invhst.lgrrec <> 0";
                    
                    // Outside a drill-down, the method checks the period, adjusts the selections
                    // and builds RptFlt from the user's criteria with the slots redirected. During
                    // a drill-down it takes the filter ready-made from GlobalValues.RepWhr and
                    // leaves the slots alone. That is why every restore is guarded by FldSav.
                    bool FldSav = !DDManager.IsDrillDownInEffect();
                    if (FldSav)
                    {
                        if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                            return;

                        MonthN = (int)MBString.Str_Num_Val(ReportObjects.Selection1[3]);
                        int monthNYear = 0;
                        int monthXYear = 0;
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out MonthN, out monthNYear);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out MonthX, out monthXYear);

                        if (GlobalValues.RptCk1 == 1)
                        {
                            ReportObjects.PeriodYearSelection1 = "0";
                            ReportObjects.PeriodYearSelection2 = "0";
                        }
                        else if (MonthN == 0)
                        {
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }

                        Rpt1 = ReportObjects.DataField1[1];
                        Rpt2 = ReportObjects.DataField2[1];
                        Rpt3 = ReportObjects.DataField1[2];
                        // Pcsp1 holds the saved DataField2[2] in this method.
                        Pcsp1 = ReportObjects.DataField2[2];
                        Fld40 = ReportObjects.DataField1[3];
                        Fld41 = ReportObjects.DataField2[3];
                        Fld42 = ReportObjects.DataField1[4];
                        Fld43 = ReportObjects.DataField2[4];
                        ReportObjects.DataField1[1] = "invhst.locnum";
                        ReportObjects.DataField2[1] = "invhst.locnum";
                        ReportObjects.DataField1[2] = "tkfprt.recnum";
                        ReportObjects.DataField2[2] = "tkfprt.recnum";
                        ReportObjects.DataField1[3] = "invhst.actprd";
                        ReportObjects.DataField2[3] = "invhst.actprd";
                        ReportObjects.DataField1[4] = "invhst.entdte";
                        ReportObjects.DataField2[4] = "invhst.entdte";
                        string SaveRepSel = GlobalValues.RepSel;
                        ReportUtilities.Rpt_Whr_Rpt(cn, "invhst.locnum,tkfprt.recnum,invhst.actprd,invhst.entdte", ref RptFlt);
                        GlobalValues.RepSel = SaveRepSel;
                    }
                    else
                    {
                        RptFlt = GlobalValues.RepWhr;
                    }

                    // Ordering by part and then lgrrec makes each part's transactions consecutive
                    // and puts them in ledger order.
                    string query = ReportUtilities.BuildNewQuery(Sql, RptFlt, " Order By tkfprt.recnum,invhst.lgrrec");

                    SqlFld = GlobalValues.AllFld;
                    SqlFld += ",invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty";

                    FldCut = StandardReports.Rpt_Fld_Clc();

                    FldNot = StandardReports.Rpt_Whr_Fld();

                    SqlFld = SqlFld + FldCut + FldNot;
                    if (StandardReports.Rpt_Chk_Scr(ref SqlFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {                        
                        RowData result = cn.ReadData(query, false, out mSkuFld, false);
                        List<string>rows=result.GetFieldData();
                        mFldMAX = rows.Count;
                        mFldCNT = MBString.Str_Ins_Cnt(mSkuFld, ",") + 1;
                        string[] FldRow = new string[mFldCNT + 1];

                        if (mFldMAX == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            if (FldSav)
                            {
                                ReportObjects.DataField1[1] = Rpt1;
                                ReportObjects.DataField2[1] = Rpt2;
                                ReportObjects.DataField1[2] = Rpt3;
                                ReportObjects.DataField2[2] = Pcsp1;
                                ReportObjects.DataField1[3] = Fld40;
                                ReportObjects.DataField2[3] = Fld41;
                                ReportObjects.DataField1[4] = Fld42;
                                ReportObjects.DataField2[4] = Fld43;
                            }
                            GlobalValues.RepSel = OrgRepSel;
                            throw new NoRecordsFoundException();
                        }

                        // One pass per part: a heading from columns 7 to 9, then one line per
                        // transaction while column 7 stays the same. After the last row, the
                        // look-ahead sets tmpSku1 to −1.
                        do
                        {
                            FldRow = MBString.ConvertToStringArray(rows[count]);

                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                goto L2fort1;

                            FldDtl[1] = FldRow[7];
                            FldDtl[2] = FldRow[8];
                            FldDtl[3] = FldRow[9];
                            ReportUtilities.Rpt_Wid_Orp(cn, "1,2", RptLns, GlobalValues.RptHdr, ref Hdr, ref LnCnt);
                            ReportUtilities.Rpt_Usg_Str(cn, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                            
                            string RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hdr, ref BtmRws);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtsBtm, mDrillDownController, ref BtmRws);

                            decimal tmpSku = MBString.Str_Num_Val(FldRow[7]);
                            decimal tmpSku1 = tmpSku;
                           
                            do
                            {
                                
                                FldDtl[1] = FldRow[1];
                                // MonthX holds the srcnum code here. Labels and drill targets
                                // follow the same mapping as the ledger-entry listing.
                                MonthX =(int) MBString.Str_Num_Val(FldRow[5]);
                                HstTyp = "";
                                switch (MonthX)
                                {
                                    case 11:
                                        FldDtl[2] = "AP/Inv";
                                        HstTyp = "acpinv.recnum";
                                        break;
                                    case 13:
                                        FldDtl[2] = "PO Rcpts";
                                        HstTyp = "acpinv.recnum";
                                        break;
                                    case 22:
                                        FldDtl[2] = "Service";
                                        HstTyp = "srvinv.recnum";
                                        break;
                                    case 23:
                                        FldDtl[2] = "Inventory";
                                        HstTyp = "invalc.recnum";
                                        break;
                                    case 26:
                                        FldDtl[2] = "CC Rcpts";
                                        HstTyp = "acpinv.recnum";
                                        break;
                                    case 24:
                                        break;
                                    case 25:
                                        break;
                                }
                                FldDtl[3] = FldRow[2];
                                FldDtl[4] = FldRow[3];
                                FldDtl[5] = FldRow[4];
                                // Field 6 is prtqty (column 10), which this layout adds to the
                                // transaction line.
                                FldDtl[6] = FldRow[10];
                                ReportUtilities.Rpt_Usg_Str(cn, "invhst*trnrec,invhst*srcnum,invhst*trndte,invhst*trnnum,*period,invhst*prtqty", RptLns[2], FldDtl, ref Hdr, ref LnCnt, ref GlobalValues.RptHdr);
                                RtsBtm = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Hdr, ref BtmRws);

                                if (HstTyp.Length > 0)
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], RtsBtm, mDrillDownController, ref BtmRws, HstTyp, "invhst*trnrec");
                                }
                                count = count + 1;

                                if (count < rows.Count)
                                {
                                    FldRow = MBString.ConvertToStringArray(rows[count]);
                                    tmpSku1 = MBString.Str_Num_Val(FldRow[7]);
                                }
                                else
                                {
                                    tmpSku1 = -1;
                                }

                            } while (tmpSku == tmpSku1);
                        } while (count < rows.Count);

                        ReportUtilities.Rpt_End_Rpt(cn, ref Hdr);
                    }

                    // Slots are restored only when this run changed them, that is, outside a
                    // drill-down. The selection text is always put back.
                    L2fort1:
                    if (FldSav)
                    {
                        ReportObjects.DataField1[1] = Rpt1;
                        ReportObjects.DataField2[1] = Rpt2;
                        ReportObjects.DataField1[2] = Rpt3;
                        ReportObjects.DataField2[2] = Pcsp1;
                        ReportObjects.DataField1[3] = Fld40;
                        ReportObjects.DataField2[3] = Fld41;
                        ReportObjects.DataField1[4] = Fld42;
                        ReportObjects.DataField2[4] = Fld43;
                    }

                    GlobalValues.RepSel = OrgRepSel;
                }
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch (System.Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
                throw new CustomErrorException("Error in Rpt12010331. " + exception.Message);
            }
        }

        /// <summary>
        /// Static drill-down controller. It is written at the start of each method that takes a
        /// Controller, and the one-argument overloads pass null. The CodedReportMiracleWorker calls
        /// read it. Because it is static, every call shares it, and it holds whichever value was
        /// set last.
        /// </summary>
        public static ZalriRix.DrillDown.Controller mDrillDownController = null;
        /// <summary>
        /// Drill report file name. Rpt12010421, Rpt12010431 and Rpt12010351 set it before their
        /// drill-down calls read it. The other methods leave whatever value was set last.
        /// </summary>
        public static string mDrillReportRPF = string.Empty;
    }   
}
