/*
 * Builds inventory reports: reorder suggestions per part, stock shortfalls per location, part
 * history with running balances, a balance-forward summary, and transaction lists by ledger record
 * or by part. Each report body sums header values into ExpLns, builds SQL, repoints
 * ReportObjects.DataField slots so Rpt_Whr_Rpt yields WHERE text for the right columns, checks
 * fields with Rpt_Chk_Scr, runs the query into a temporary result and writes lines with
 * Rpt_Usg_Str. Most row loops group consecutive rows sharing a key, so query sort order matters.
 * Static globals and two static drill-down fields hold shared state, so runs must not overlap.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Holds only static report methods and two static drill-down fields. No report returns a
    /// value: each writes through the shared GlobalValues and ReportObjects state, and signals
    /// failure either by exception or by turning PrintingStopLight red.
    /// </summary>
    public class InventoryReports
    {
        /// <summary>
        /// Controller handed to every CodedReportMiracleWorker call. Each report that takes a
        /// controller overwrites it on entry, and the one-argument overloads pass null. Rpt12010441
        /// never sets it, so the value left by the last report run stays in place.
        /// </summary>
        public static Controller mDrillDownController = null;
        /// <summary>
        /// Report file that drill links on order and balance cells open. Rpt12010421 and
        /// Rpt12010431 set it to 06060222.RPF, and Rpt12010351 sets it to 12010331.RPF. The other
        /// reports leave it alone and pass empty targets in their own links, so they don't depend
        /// on it.
        /// </summary>
        public static string mDrillReportRPF = string.Empty;
        /// <summary>
        /// Sums the open quantity for part Prt by walking a second query's rows in step with the
        /// caller's part loop. Both streams must be sorted ascending by part number. Rows for lower
        /// parts are stepped past, rows for Prt are summed, and the first row of a higher part is
        /// left in FldDtl for the next call. Pfn, FldDtl and LstRcd carry the cursor between calls,
        /// so callers must pass the same variables each time and ask for parts in ascending order.
        /// </summary>
        private static void GetOrdQty(ref decimal PchOrd, ref int Pfn, ref string[] FldDtl, ref decimal LstRcd, ref string QryFil2, ref int FilNum2, decimal Prt)
        {
            // The total is reset on every call. A part with no matching rows, or a call made after
            // the rows have run out, reports 0.
            PchOrd = 0;
            // Pfn is the result of the last read. When it is 0 the rows are used up, so no row is
            // examined.
            if (Pfn != 0)
            {
                do
                {
                    // A higher part number means this part's rows are finished. Returning here,
                    // before any read, keeps that row in FldDtl so the next call starts on it, and
                    // LstRcd keeps its last value.
                    if (MBString.Str_Num_Val(FldDtl[2]) > Prt) return;
                    // Each matching row adds field 3 less fields 4 and 5. For example, values 10,
                    // 3 and 0 add 7. A row of a lower part matches neither test, so it is only
                    // stepped past.
                    if (MBString.Str_Num_Val(FldDtl[2]) == Prt) { PchOrd += MBString.Str_Num_Val(FldDtl[3]) - MBString.Str_Num_Val(FldDtl[4]) - MBString.Str_Num_Val(FldDtl[5]); }
                    // Reads the next row into FldDtl through the ref. QryFil2 and FilNum2 identify
                    // the result that the caller opened with Dbs_Fst_Fil.
                    Pfn = DataFunctions.Dbs_Nxt_Fil(QryFil2, FilNum2, ref FldDtl);
                    if (Pfn == 0) break;
                    // After each successful read, LstRcd receives field 1 of the new row. Once the
                    // rows run out, the loop breaks and LstRcd is set to -1 instead.
                    LstRcd = MBString.Str_Num_Val(FldDtl[1]);
                } while (true);
                LstRcd = -1;
            }
        }
        /// <summary>
        /// Does the same merge walk as GetOrdQty and also splits the total by location. Field 6 of
        /// each matching row is the dictionary key, and its value grows by field 3 less fields 4
        /// and 5. The caller supplies an empty dictionary for each part, so PchOrd ends equal to
        /// the sum of the values. Example for part 105 with rows (105, 10, 3, 0, loc 2), (105, 5,
        /// 0, 1, loc 4) and (107, ...): PchOrd is 11, the dictionary is {2: 7, 4: 4}, and the 107
        /// row stays in FldDtl.
        /// </summary>
        private static void GetOrdQtyByLocation(ref Dictionary<int, decimal> locationOrder, ref decimal PchOrd, ref int Pfn, ref string[] FldDtl, ref decimal LstRcd, ref string QryFil2, ref int FilNum2, decimal Prt)
        {
            PchOrd = 0;
            if (Pfn != 0)
            {
                do
                {
                    // Stops at the first row of a later part without reading further, so that row
                    // is still loaded when the next part is processed. This works only while parts
                    // are requested in ascending order.
                    if (MBString.Str_Num_Val(FldDtl[2]) > Prt) return;
                    if (MBString.Str_Num_Val(FldDtl[2]) == Prt)
                    {
                        PchOrd += MBString.Str_Num_Val(FldDtl[3]) - MBString.Str_Num_Val(FldDtl[4]) - MBString.Str_Num_Val(FldDtl[5]);

                        // Str_Num_Val returns a decimal, and the cast to int drops any fraction.
                        // The report code applies the same (int) cast to invqty.locnum when it
                        // looks up these keys.
                        int locationNumber = (int)MBString.Str_Num_Val(FldDtl[6]);
                        // The first row for a location adds its key, and later rows for that
                        // location add to the stored value. ContainsKey has just found the key, so
                        // the TryGetValue branch below is always taken.
                        if (locationOrder.ContainsKey(locationNumber))
                        {
                            decimal existingOrderQty = 0;
                            if (locationOrder.TryGetValue(locationNumber, out existingOrderQty))
                            {
                                locationOrder[locationNumber] = existingOrderQty + (MBString.Str_Num_Val(FldDtl[3]) - MBString.Str_Num_Val(FldDtl[4]) - MBString.Str_Num_Val(FldDtl[5]));
                            }
                        }
                        else
                        {
                            locationOrder.Add(locationNumber, MBString.Str_Num_Val(FldDtl[3]) - MBString.Str_Num_Val(FldDtl[4]) - MBString.Str_Num_Val(FldDtl[5]));
                        }
                    }
                    // The cursor advances after every examined row, including rows of lower parts
                    // that were skipped, so it never stalls on one record.
                    Pfn = DataFunctions.Dbs_Nxt_Fil(QryFil2, FilNum2, ref FldDtl);
                    if (Pfn == 0) break;
                    // The callers pass their OldPart variable here, so this overwrites it with
                    // field 1 of the next row, or with -1 at the end. Both reorder loops reassign
                    // OldPart at the top of each pass before reading it again.
                    LstRcd = MBString.Str_Num_Val(FldDtl[1]);
                } while (true);
                LstRcd = -1;
            }
        }
        /// <summary>
        /// Runs the part reorder report without a drill-down controller, so its links are
        /// registered with null.
        /// </summary>
        public static void Rpt12010421(string[] RptLns)
        {
            Rpt12010421(RptLns, null);
        }
        /// <summary>
        /// Lists suggested reorder quantities for stocked parts. The main query returns one row per
        /// part and location, sorted by part, and the consecutive rows of a part fold into totals
        /// and a tab-packed list of location values. Open purchase order lines, sorted by part and
        /// location, are consumed in step by GetOrdQtyByLocation. The suggestion is a basis
        /// (tkfprt.reordr, or summed minstk under RptOpt 2) less the qtyavl and on-order totals,
        /// floored at 0. RptCk1 adds location detail, RptCk2 hides parts with nothing to suggest,
        /// and RptCk3 applies minord and package rounding.
        /// </summary>
        public static void Rpt12010421(string[] RptLns, Controller drillDownController)
        {
            string[] OutPut = new string[11];
            String RptFil = "";
            String Hdr, HdrLst = "";
            String OldSel = "", AllFlds = "", ReportWhere = "";
            String PrcOrd = "", ProcessOrd = "";
            String SvoInf1 = "", SvoInf2 = "", SvoInf3 = "", SvoInf4 = "", SvoInf5 = "", SvoInf6 = "";
            int QryNum = 0, FldCnt = 0;
            int FilNum = 0, FilNum2 = 0, FilNum3 = 0, FilNum5 = 0;
            String LInvQry = "";
            String RFlds = "";
            int ExpLns = 0;
            String ReportFields = "";
            String FilterFields = "";
            int qry1 = 0;
            String QryFil1 = "", FlNam1 = "", FldNms1 = "";
            String[] FldDtl;
            String FldNms2 = "";
            String[] FldDtl2;
            Decimal PartNum = 0, OldPart = 0;
            String Prt1 = "", Prt2 = "", Prt3 = "";
            decimal MinQty = 0, PkQty = 0;
            decimal TotOfHnd = 0, TotOfOnH = 0, TotOfAvl = 0, TotOfMnS = 0;
            decimal LocTotOrd = 0;
            String OrdFlds;
            string previousData1 = "";
            decimal tempMark = 0;
            decimal LocOfQty = 0;
            string line = "";
            int iLine = 0;
            Dictionary<int, decimal> locationOrders;
            bool stopped = false;

            // Both statics are set before the try block, so every drill link written in this run
            // uses this controller and the 06060222.RPF target.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06060222.RPF";

            try
            {
                RptFil = GlobalValues.RptHdr;
                HdrLst = GlobalValues.RptHdr;
                Hdr = GlobalValues.RptHdr;
                // Walks the header text one entry at a time. The first call takes a tab-delimited
                // value and adds its number to ExpLns, and the second call drops the rest of the
                // entry up to the line break. Both calls consume HdrLst through the ref, and the
                // loop relies on that to end. ExpLns is then carried by ref through every
                // Rpt_Usg_Str call.
                while (HdrLst.Length > 0)
                {
                    ExpLns = (int)(ExpLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf);
                }

                // Appends the chosen basis to the selection caption: RptOpt 1 adds Part Reorder
                // and 2 adds Location Reorder. Any other value leaves RepSel unchanged.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        if (GlobalValues.RepSel == "") GlobalValues.RepSel = "Part Reorder";
                        else GlobalValues.RepSel += ", Part Reorder";
                        break;
                    case 2:
                        if (GlobalValues.RepSel == "") GlobalValues.RepSel = "Location Reorder";
                        else GlobalValues.RepSel += ", Location Reorder";
                        break;
                }

                // Returns one row per invqty record joined to its part, and stkitm <> 0 keeps only
                // stocked items. The column order fixes the FldDtl slots used below: 1 recnum, 2
                // prtnme, 3 prtunt, 4 minord, 5 pkgqty, 6 reordr, 7 locnum, 8 qtyohn, 9 qtyavl, 10
                // minstk.
                GlobalValues.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt," +
                    "tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk from tkfprt," +
                    "invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                // Saves slots 1 to 3 of both DataField arrays, because the rest of the reporting
                // code shares them. The restore after the main branch puts them back when the try
                // body completes, including the paths that only turn the stop light red. A thrown
                // exception skips that restore.
                SvoInf1 = ReportObjects.DataField1[1];
                SvoInf2 = ReportObjects.DataField2[1];
                SvoInf3 = ReportObjects.DataField1[2];
                SvoInf4 = ReportObjects.DataField2[2];
                SvoInf5 = ReportObjects.DataField1[3];
                SvoInf6 = ReportObjects.DataField2[3];
                //*** Need an additional chunk of WHERE information in the SQL ***

                //prior to chunk, alter SQL syntax to sort by qty location.
                ReportObjects.DataField1[1] = "invqty.locnum";
                // The slots are pointed at the same three columns named in the Rpt_Whr_Rpt call
                // below. The WHERE text returned in ReportWhere is therefore built for
                // invqty.locnum, tkfprt.recnum and tkfprt.prtcls.
                ReportObjects.DataField2[1] = "invqty.locnum";
                ReportObjects.DataField1[2] = "tkfprt.recnum";
                ReportObjects.DataField2[2] = "tkfprt.recnum";
                ReportObjects.DataField1[3] = "tkfprt.prtcls";
                ReportObjects.DataField2[3] = "tkfprt.prtcls";
                // RepSel is captured before Rpt_Whr_Rpt and written back right after it, so the
                // caption built above survives whatever that call stores in RepSel.
                OldSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref ReportWhere);
                GlobalValues.RepSel = OldSel;
                // A non-empty ReportWhere is joined with And, because the base query already has a
                // WHERE clause.
                if (ReportWhere != "") GlobalValues.RptSql = GlobalValues.RptSql + " And " + ReportWhere;
                // Sorting by part number is required. The loop below groups consecutive rows of
                // one part, and GetOrdQtyByLocation expects parts in ascending order to match the
                // order-line query.
                GlobalValues.RptSql += " Order By tkfprt.recnum";

                // AllFlds starts from GlobalValues.AllFld and lists the columns of both queries
                // this report reads. Rpt_Chk_Scr receives the whole list by ref before either
                // query runs.
                AllFlds = GlobalValues.AllFld;
                AllFlds += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk";
                AllFlds += ",pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";

                // now know that runtime criteria will have to be dealt with, add criteria fields to AllFlds
                ReportFields = StandardReports.Rpt_Fld_Clc();
                FilterFields = StandardReports.Rpt_Whr_Fld();
                AllFlds = AllFlds + ReportFields + FilterFields;
                // A -1 from Rpt_Chk_Scr turns the stop light red and skips both queries and all
                // output. Only the DataField restore still runs.
                if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // Runs RptSql into a temporary result. qry1 is 0 when nothing matched. FlNam1
                    // receives the comma-separated field list, and FldNms1 names the result that
                    // Fil_Kil_Fle deletes and that Dbs_Fst_Fil and Dbs_Nxt_Fil read.
                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref GlobalValues.RptSql, ref FlNam1, ref FldNms1);
                    // Rows are read into 1-based arrays, so the array gets one slot more than the
                    // field count. For the ten columns above, nine commas give FldCnt 10 and an
                    // array of length 11, with slots 1 to 10 used and slot 0 unused.
                    FldCnt = MBString.Str_Ins_Cnt(FlNam1, ",") + 1;
                    FldDtl = new string[FldCnt + 1];
                    // When there are no rows, the temporary result is deleted, the stop light
                    // turns red and NoRecordsFoundException is thrown. Its catch clause below
                    // rethrows it unchanged, so the caller sees that type rather than
                    // CustomErrorException.
                    if (qry1 == 0)
                    {
                        MBFile.Fil_Kil_Fle(FldNms1);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    // Loads the first row into FldDtl. FilNum stays nonzero while a row is loaded,
                    // and FilNum3 is the handle that every later Dbs_Nxt_Fil on this result must
                    // use.
                    FilNum = DataFunctions.Dbs_Fst_Fil(FldNms1, out FilNum3, FldDtl);

                    //set up for other query later
                    RFlds = "pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.invloc";
                    // Selects open purchase order lines (pchord.status = 1). RFlds fixes the
                    // FldDtl2 slots that GetOrdQtyByLocation reads: 1 pchord.recnum, 2 prtnum, 3
                    // linqty, 4 rcvdte, 5 cancel, 6 invloc.
                    LInvQry = "Select " + RFlds + " From pchord,pcorln Left Join pchord On pcorln.recnum = pchord.recnum Where pchord.status = 1";
                    // Slots 1 and 2 are repointed to the order-line columns before Rpt_Whr_Rpt is
                    // called again. This rebuilds the location and part criteria for pcorln.invloc
                    // and pcorln.prtnum. Slot 3 still holds tkfprt.prtcls, but only two columns
                    // are named in that call.
                    ReportObjects.DataField1[1] = "pcorln.invloc";
                    ReportObjects.DataField2[1] = "pcorln.invloc";
                    ReportObjects.DataField1[2] = "pcorln.prtnum";
                    ReportObjects.DataField2[2] = "pcorln.prtnum";

                    ReportUtilities.Rpt_Whr_Rpt("pcorln.invloc,pcorln.prtnum", ref ReportWhere);
                    GlobalValues.RepSel = OldSel;
                    if (ReportWhere != "") LInvQry = LInvQry + " And " + ReportWhere;
                    // Ordering by part and then location matches the merge in GetOrdQtyByLocation.
                    // That merge needs the order lines in the same ascending part order as the
                    // main query.
                    LInvQry += " Order By pcorln.prtnum,pcorln.invloc";

                    // QryFil1 and QryNum are reused for the order-line result. FldNms2 receives
                    // this result's name, which is used with FilNum5 for every later read.
                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref LInvQry, ref RFlds, ref FldNms2);
                    // Seven slots hold the six order-line fields at indexes 1 to 6.
                    FldDtl2 = new String[7];
                    // When no open order line matches, FilNum2 keeps its initial 0.
                    // GetOrdQtyByLocation then returns a zero total and an empty dictionary for
                    // every part.
                    if (qry1 > 0)
                        FilNum2 = DataFunctions.Dbs_Fst_Fil(FldNms2, out FilNum5, FldDtl2);

                    // Each pass handles one part. The inner loop reads ahead until the part
                    // changes, so FldDtl already holds the next part's first row when this test
                    // runs again, and no extra read is needed.
                    while (FilNum != 0)
                    {
                        // DoEvents lets the window process input during a long run. If that input
                        // turns PrintingStopLight red, the loop stops, and stopped keeps
                        // Rpt_End_Rpt from running.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            stopped = true;
                            break;
                        }
                        // The part values come from tkfprt columns, so they are the same on every
                        // row of the group and are read once, from its first row.
                        PartNum = MBString.Str_Num_Val(FldDtl[1]);
                        OldPart = PartNum;
                        Prt1 = FldDtl[1];
                        Prt2 = FldDtl[2];
                        Prt3 = FldDtl[3];
                        MinQty = MBString.Str_Num_Val(FldDtl[4]);
                        PkQty = MBString.Str_Num_Val(FldDtl[5]);
                        // TotOfMnS starts as tkfprt.reordr. Under RptOpt 2 it is replaced by the
                        // minstk sum held in TotOfAvl.
                        TotOfMnS = MBString.Str_Num_Val(FldDtl[6]);
                        TotOfHnd = 0;
                        TotOfOnH = 0;
                        TotOfAvl = 0;
                        previousData1 = "";
                        // Consumes every consecutive row of the current part. The totals and
                        // previousData1 were reset just above, so nothing carries over from the
                        // previous part.
                        while (PartNum == OldPart)
                        {
                            // Each location adds four tab-terminated values: locnum, qtyohn,
                            // qtyavl, minstk. For example, two locations produce
                            // 1\t40\t30\t10\t2\t5\t5\t8\t. The detail section takes these values
                            // back four at a time.
                            previousData1 = previousData1 + FldDtl[7] + "\t";
                            previousData1 = previousData1 + FldDtl[8] + "\t";
                            previousData1 = previousData1 + FldDtl[9] + "\t";
                            previousData1 = previousData1 + FldDtl[10] + "\t";

                            // Per the slots read, TotOfHnd sums qtyavl (slot 9), TotOfOnH sums
                            // qtyohn (slot 8) and TotOfAvl sums minstk (slot 10). The suggestion
                            // and the summary columns below rely on this mapping.
                            TotOfHnd = TotOfHnd + MBString.Str_Num_Val(FldDtl[9]);
                            TotOfOnH += MBString.Str_Num_Val(FldDtl[8]);
                            TotOfAvl += MBString.Str_Num_Val(FldDtl[10]);
                            // Each read gets a new array of the same length, so any slot the read
                            // leaves unset holds null rather than a value from the previous row.
                            FldDtl = new string[FldDtl.GetUpperBound(0) + 1];
                            FilNum = DataFunctions.Dbs_Nxt_Fil(FldNms1, FilNum3, ref FldDtl);
                            // On a failed read, OldPart is set to -1 so the comparison with
                            // PartNum fails. FilNum is then 0, which also ends the outer loop.
                            if (FilNum != 0)
                            {
                                OldPart = MBString.Str_Num_Val(FldDtl[1]);
                            }
                            else
                            {
                                OldPart = -1;
                            }
                        }

                        // A new dictionary is created for each part. The detail section removes
                        // entries as it prints them, so one dictionary must not serve two parts.
                        locationOrders = new Dictionary<int, decimal>();
                        // PartNum is the key here, not OldPart, because OldPart already holds the
                        // next part number or -1.
                        GetOrdQtyByLocation(ref locationOrders, ref LocTotOrd, ref FilNum2, ref FldDtl2, ref OldPart, ref FldNms2, ref FilNum5, PartNum);
                        // Suggestion = basis - (qtyavl total + on-order total), floored at 0.
                        // RptOpt 1 uses reordr as the basis: 50 - (30 + 12) = 8. RptOpt 2 uses the
                        // summed minstk: 40 - (30 + 12) = -2, which becomes 0.
                        switch (GlobalValues.RptOpt)
                        {
                            case 1:
                                tempMark = TotOfMnS - (TotOfHnd + LocTotOrd);
                                if (tempMark < 0)
                                    tempMark = 0;
                                break;
                            case 2:
                                TotOfMnS = TotOfAvl;
                                tempMark = TotOfMnS - (TotOfHnd + LocTotOrd);
                                if (tempMark < 0)
                                    tempMark = 0;
                                break;
                        }
                        // RptCk2 == 0 prints every part. Otherwise a part prints only when its
                        // suggestion is positive before any minimum or package adjustment.
                        if (GlobalValues.RptCk2 == 0 || tempMark > 0)
                        {
                            OutPut[1] = Prt1;
                            OutPut[2] = Prt2;
                            OutPut[3] = Prt3;
                            // Rpt_Usg_Str takes the field names, the RptLns[1] template and the
                            // values in the matching OutPut slots. It updates RptFil and ExpLns by
                            // ref. Only slots 1 to 3 are set for this part header.
                            ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                            // The same pair of calls follows each registered row in this file, and
                            // iLine is passed by ref to both. Here the drill arguments are empty,
                            // so no target is attached to the header.
                            line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptFil, ref iLine);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, "", "", "", "", false);

                            // RptCk1 == 1 prints one line per location followed by separate
                            // summary lines. Otherwise the part gets only the single summary line
                            // in the else branch below.
                            if (GlobalValues.RptCk1 == 1)
                            {
                                // Each pass takes four values off the front of previousData1
                                // through the ref calls. The loop ends once every location packed
                                // above has been printed.
                                while (previousData1.Length > 0)
                                {
                                    OutPut = new String[11];
                                    OutPut[1] = MBString.Str_Nxt_Str(1, ref previousData1, "\t");
                                    LocOfQty = MBString.Str_Num_Val(OutPut[1]);
                                    // Looks up invloc.locnme for the record whose recnum equals
                                    // this location number. This is one database lookup per
                                    // printed location.
                                    OutPut[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "invloc", "locnme", LocOfQty.ToString(), "recnum");
                                    OutPut[3] = MBString.Str_Nxt_Str(1, ref previousData1, "\t");
                                    OutPut[4] = MBString.Str_Nxt_Str(1, ref previousData1, "\t");
                                    Decimal localQty = 0;
                                    // A location's order quantity is printed beside its stock and
                                    // then removed from the dictionary. The loop that follows
                                    // therefore sees only locations that have open orders but no
                                    // invqty row for this part. Locations without orders get an
                                    // empty order cell.
                                    if (locationOrders.TryGetValue((int)LocOfQty, out localQty))
                                    {
                                        OutPut[5] = MBString.Str_Fmt_Qty(localQty);
                                        locationOrders.Remove((int)LocOfQty);
                                    }
                                    else
                                    {
                                        OutPut[5] = String.Empty;
                                    }
                                    // The fourth packed value, minstk, goes in slot 6 because slot
                                    // 5 is the on-order cell. This matches the field list order
                                    // locnum, locdsc, qtyonh, qtyavl, qtyono, minstk.
                                    OutPut[6] = MBString.Str_Fmt_Qty(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref previousData1, "\t")));
                                    ReportUtilities.Rpt_Usg_Str("invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                                }

                                // Locations with open orders but no stock record for the part
                                // print only their number, name and order quantity. This way every
                                // order counted in LocTotOrd appears in the detail.
                                foreach (KeyValuePair<int, decimal> entry in locationOrders)
                                {
                                    decimal tOrderSave;
                                    OutPut = new String[11];
                                    OutPut[1] = Convert.ToString(entry.Key);
                                    OutPut[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "invloc", "locnme", Convert.ToString(entry.Key), "recnum");
                                    OutPut[3] = String.Empty;
                                    OutPut[4] = String.Empty;
                                    tOrderSave = entry.Value;
                                    OutPut[5] = MBString.Str_Fmt_Qty(tOrderSave);
                                    OutPut[6] = String.Empty;
                                    ReportUtilities.Rpt_Usg_Str("invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                                }
                            }

                            // With RptCk3 == 1, a positive suggestion below tkfprt.minord is
                            // raised to minord; otherwise it is rounded up to a whole package.
                            // With minord 5 and pkgqty 6: 3 becomes 5 and is not rounded to a
                            // package, 8 becomes 12, and 12 stays 12.
                            if ((tempMark > 0) && (GlobalValues.RptCk3 == 1))
                            {
                                if (tempMark < MinQty)
                                    tempMark = MinQty;
                                else
                                    ApplyPackageQauntity(ref tempMark, MinQty, PkQty);
                            }

                            // PrcOrd is the formula passed to Rpt_Usg_Str for the qtyord cell. It
                            // stays empty when RptCk3 == 1, so the adjusted number is printed
                            // without a formula.
                            PrcOrd = "";
                            if (GlobalValues.RptCk3 == 0)
                            {
                                // Builds minstk - (qtyavl + qtyono) from cell references. Each
                                // field name is wrapped in CHR167, and CHR164 separates the target
                                // field from its expression, as in the file's other formulas. The
                                // IF floors the result at 0, the same floor applied to tempMark.
                                String strQtyOnOrdSum = GlobalValues.CHR167 + "invqty*minstk" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + "invqty*qtyavl" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "invqty*qtyono" + GlobalValues.CHR167 + ")";
                                PrcOrd = "invqty*qtyord" + GlobalValues.CHR164 + "IF(" + strQtyOnOrdSum + "<0,0," + strQtyOnOrdSum + ")";
                            }

                            // Filter for the drill link on the on-order cell: open orders for this
                            // part. Prt1 is the part's recnum text as read from the row.
                            ProcessOrd = "pchord.status = 1 And pcorln.prtnum = " + Prt1;

                            //SHOW DETAIL?
                            if (GlobalValues.RptCk1 == 1)
                            {
                                // The detail layout brackets the summary with RptLns[3] and
                                // RptLns[5], both written with no fields. OutPut is the array left
                                // by the last location line, so its higher slots may still hold
                                // values. The field list reads only slots 1 to 5.
                                ReportUtilities.Rpt_Usg_Str("", RptLns[3], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                                // Summary values, in order: qtyohn total, qtyavl total, on-order
                                // total, the basis (reordr or summed minstk), and the suggestion
                                // after any RptCk3 adjustment.
                                OutPut[1] = MBString.Str_Fmt_Qty(TotOfOnH);
                                OutPut[2] = MBString.Str_Fmt_Qty(TotOfHnd);
                                OutPut[3] = MBString.Str_Fmt_Qty(LocTotOrd);
                                OutPut[4] = MBString.Str_Fmt_Qty(TotOfMnS);
                                OutPut[5] = MBString.Str_Fmt_Qty(tempMark);
                                OrdFlds = "invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord";
                                // The two extra arguments name the fields the formula uses and
                                // give the formula itself. When RptCk3 is 0, qtyord is tied to the
                                // neighbouring cells.
                                ReportUtilities.Rpt_Usg_Str(OrdFlds, RptLns[4], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", PrcOrd);
                                line = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptFil, ref iLine);
                                // Links the qtyono cell to 06060222.RPF, using ProcessOrd as the
                                // filter.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], line, mDrillDownController, ref iLine, String.Empty, "invqty*qtyono", mDrillReportRPF, ProcessOrd, false);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[5], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                            }
                            else
                            {
                                // Without detail, the summary uses the location line RptLns[2]
                                // with an empty location number and name. The totals therefore sit
                                // two slots further right than in the detail layout.
                                OutPut[1] = "";
                                OutPut[2] = "";
                                OutPut[3] = MBString.Str_Fmt_Qty(TotOfOnH);
                                OutPut[4] = MBString.Str_Fmt_Qty(TotOfHnd);
                                OutPut[5] = MBString.Str_Fmt_Qty(LocTotOrd);
                                OutPut[6] = MBString.Str_Fmt_Qty(TotOfMnS);
                                OutPut[7] = MBString.Str_Fmt_Qty(tempMark);
                                OrdFlds = "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord";
                                ReportUtilities.Rpt_Usg_Str(OrdFlds, RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", PrcOrd);
                                line = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptFil, ref iLine);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], line, mDrillDownController, ref iLine, String.Empty, "invqty*qtyono", mDrillReportRPF, ProcessOrd, false);
                            }
                        }
                    }

                    // Rpt_End_Rpt runs only when the loop ended because the rows ran out. A stop
                    // leaves the report unfinished.
                    if (!stopped)
                        ReportUtilities.Rpt_End_Rpt(ref RptFil);
                }

                //change it back
                ReportObjects.DataField1[1] = SvoInf1;
                ReportObjects.DataField2[1] = SvoInf2;
                ReportObjects.DataField1[2] = SvoInf3;
                ReportObjects.DataField2[2] = SvoInf4;
                ReportObjects.DataField1[3] = SvoInf5;
                ReportObjects.DataField2[3] = SvoInf6;

            }
            catch (CustomErrorException ex)
            {
                // Both known exception types pass through unchanged. Anything else is wrapped
                // below, so the caller receives a CustomErrorException whose message starts with
                // the method name.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt12010421. " + ex.Message);
            }
        }

        /// <summary>
        /// Rounds QtyOrd up to the next whole multiple of PkgQty when it is not one already. A
        /// quantity of 0 or less, a package size of 0 or less, or RptCk3 other than 1 leaves QtyOrd
        /// unchanged. Example: 8 with package 6 gives 8/6 = 1.33, floor 1, so 2 * 6 = 12. For 12
        /// with package 6 the quotient is exact, so it stays 12.
        /// </summary>
        private static void ApplyPackageQauntity(ref decimal QtyOrd, decimal MinOrd, decimal PkgQty)
        {
            if ((QtyOrd > 0) && (PkgQty > 0) && (GlobalValues.RptCk3 == 1))
            {
                // Compares the floored quotient with the exact decimal quotient; the two differ
                // only when there is a remainder. The floor passes through an explicit int
                // conversion, which throws OverflowException for a quotient outside the int range.
                // The calling report then wraps that exception in CustomErrorException.
                if ((int)Math.Floor(QtyOrd / PkgQty) != QtyOrd / PkgQty)
                {
                    int adjustedQty = (int)Math.Floor(QtyOrd / PkgQty);
                    adjustedQty++;
                    QtyOrd = adjustedQty * PkgQty;
                }
            }
        }
        /// <summary>
        /// Prints one section per inventory location, listing parts whose qtyavl is below minstk,
        /// or every part at the location when RptCk1 is 0. The outer query lists locations filtered
        /// by the location criteria. For each location, a nested query selects its invqty rows
        /// filtered by part criteria, and a short part's line shows minstk - qtyavl. Every section
        /// restarts from the report header and ends with its own Rpt_End_Rpt, and RepSel becomes
        /// the location caption.
        /// </summary>
        public static void Rpt12010441(string[] RptLns)
        {
            int[] Fields = new int[11];
            string[] FieldData = new String[7];
            string[] Fld = new String[11];
            String[] OutPut = new String[11];
            String RptFil = "";
            String Hdr, HdrLst = "";
            String OldSel = "", AllFlds = "", ReportWhere = "";
            String SvoInf1 = "", SvoInf2 = "", SvoInf3 = "", SvoInf4 = "", SvoInf5 = "", SvoInf6 = "";
            int ExpLns = 0, HdrLns = 0;
            int QryNum = 0, FldCnt = 0;
            int FilNum = 0, FilNum2 = 0, FilNum3 = 0, FilNum5 = 0;
            String ReportFields = "";
            String FilterFields = "";
            int qry1 = 0, qry2 = 0;
            String QryFil1 = "", FlNam1 = "", FldNms1 = "";
            String[] FldDtl;
            Decimal Loc = 0;
            String LInvQry = "";
            String PartAllFlds = "";
            decimal MinQty = 0;

            try
            {
                RptFil = GlobalValues.RptHdr;
                HdrLst = GlobalValues.RptHdr;
                Hdr = GlobalValues.RptHdr;
                while (HdrLst.Length > 0)
                {
                    ExpLns = (int)(ExpLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    // HdrLns keeps the header total so that each location section can reset ExpLns
                    // to it.
                    HdrLns = ExpLns;
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf);
                }

                // Columns are 1 recnum and 2 locnme. The WHERE clause excludes recnum 0, and
                // criteria are then joined to it with And.
                GlobalValues.RptSql = "Select invloc.recnum,invloc.locnme from invloc Where recnum > 0";

                SvoInf1 = ReportObjects.DataField1[1];
                SvoInf2 = ReportObjects.DataField2[1];
                SvoInf3 = ReportObjects.DataField1[2];
                SvoInf4 = ReportObjects.DataField2[2];
                SvoInf5 = ReportObjects.DataField1[3];
                SvoInf6 = ReportObjects.DataField2[3];
                //*** Need an additional chunk of WHERE information in the SQL ***

                ReportObjects.DataField1[1] = "invloc.recnum";
                ReportObjects.DataField2[1] = "invloc.recnum";
                // Only invloc.recnum is passed to Rpt_Whr_Rpt for the outer query. Slots 2 and 3
                // are set now for the per-location query, which filters on tkfprt.recnum and
                // tkfprt.prtcls.
                ReportObjects.DataField1[2] = "tkfprt.recnum";
                ReportObjects.DataField2[2] = "tkfprt.recnum";
                ReportObjects.DataField1[3] = "tkfprt.prtcls";
                ReportObjects.DataField2[3] = "tkfprt.prtcls";
                OldSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("invloc.recnum", ref ReportWhere);
                GlobalValues.RepSel = OldSel;
                if (ReportWhere != "")
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + ReportWhere;
                GlobalValues.RptSql += " Order By invloc.recnum";

                AllFlds = GlobalValues.AllFld;
                AllFlds += ",invloc.recnum,invloc.locnme";
                AllFlds += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.qtyavl,invqty.minstk,invqty.qtyohn";

                // now know that runtime criteria will have to be dealt with, add criteria fields to AllFlds
                ReportFields = StandardReports.Rpt_Fld_Clc();
                FilterFields = StandardReports.Rpt_Whr_Fld();
                AllFlds = AllFlds + ReportFields + FilterFields;
                if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref GlobalValues.RptSql, ref FlNam1, ref FldNms1);
                    FldCnt = MBString.Str_Ins_Cnt(FlNam1, ",") + 1;
                    FldDtl = new string[FldCnt + 1];
                    if (qry1 == 0)
                    {
                        MBFile.Fil_Kil_Fle(FldNms1);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    FilNum = DataFunctions.Dbs_Fst_Fil(FldNms1, out FilNum3, FldDtl);

                    // For each location, RptFil restarts from the header and ExpLns from HdrLns.
                    // The section is closed by Rpt_End_Rpt before the next location is read.
                    while (FilNum != 0)
                    {
                        RptFil = GlobalValues.RptHdr;
                        ExpLns = HdrLns;
                        Loc = MBString.Str_Num_Val(FldDtl[1]);
                        // The caption becomes the location number and name. OldSel is then taken
                        // from this value, so the restore after Rpt_Whr_Rpt keeps it. After the
                        // report, RepSel still holds the last location's caption.
                        GlobalValues.RepSel = "Location# " + Loc.ToString() + " " + FldDtl[2];

                        PartAllFlds = "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.qtyavl,invqty.minstk,invqty.qtyohn";

                        // Selects the parts stocked at this location. The slots read below are 1
                        // recnum, 2 prtnme, 3 prtunt, 4 qtyavl, 5 minstk, 6 qtyohn. Loc is
                        // appended to the SQL text as a number.
                        LInvQry = "Select " + PartAllFlds + " from tkfprt,invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where invqty.locnum = " + Loc.ToString();

                        OldSel = GlobalValues.RepSel;
                        // Part and part-class criteria are rebuilt into ReportWhere for every
                        // location, with RepSel saved and put back around the call.
                        ReportUtilities.Rpt_Whr_Rpt("tkfprt.recnum,tkfprt.prtcls", ref ReportWhere);
                        GlobalValues.RepSel = OldSel;
                        if (ReportWhere != "")
                            LInvQry = LInvQry + " And " + ReportWhere;
                        LInvQry += " Order By tkfprt.recnum";

                        // Opens the query and loads the first row into FieldData, which has seven
                        // slots for six fields. qry2 stays nonzero while a row is loaded, and
                        // FilNum2 is the handle used by Dbs_Nxt_Qry and Dbs_Cls_Qry.
                        qry2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), LInvQry, FieldData, ref PartAllFlds, ref FilNum2, ref Fields, ref Fld, ref FilNum5);
                        while (qry2 != 0)
                        {
                            MBString.Str_Num_Val(FieldData[1]);
                            MinQty = MBString.Str_Num_Val(FieldData[5]);
                            // A line is printed when qtyavl is below minstk, or for every part
                            // when RptCk1 is 0.
                            if (MBString.Str_Num_Val(FieldData[4]) < MinQty || GlobalValues.RptCk1 == 0)
                            {
                                OutPut = new String[11];
                                // The output order differs from the query: qtyohn (slot 6) comes
                                // before qtyavl (slot 4) and minstk (slot 5). This matches the
                                // field list qtyonh, qtyavl, minstk, qtystk.
                                OutPut[1] = FieldData[1];
                                OutPut[2] = FieldData[2];
                                OutPut[3] = FieldData[3];
                                OutPut[4] = FieldData[6];
                                OutPut[5] = FieldData[4];
                                OutPut[6] = FieldData[5];

                                String QtyAvlField = GlobalValues.CHR167 + "invqty*qtyavl" + GlobalValues.CHR167;
                                String MinStkField = GlobalValues.CHR167 + "invqty*minstk" + GlobalValues.CHR167;
                                // Formula qtystk = IF(qtyavl < minstk, minstk - qtyavl, 0), built
                                // from CHR167-wrapped cell references. It gives the same value
                                // that slot 7 receives for short parts.
                                String QtyStkCalc = "invqty*qtystk" + GlobalValues.CHR164 + "IF(" + QtyAvlField + "<" + MinStkField + "," + MinStkField + "-" + QtyAvlField + ",0)";

                                // amount needed is the minimum less the quantity available
                                if (MBString.Str_Num_Val(FieldData[4]) < MinQty)
                                {
                                    // Example: minstk 10 and qtyavl 3 give 7.
                                    OutPut[7] = MBString.Str_Fmt_Qty((MinQty - MBString.Str_Num_Val(FieldData[4])));
                                    ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty*qtyonh,invqty*qtyavl,invqty*minstk,invqty*qtystk", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*minstk,invqty*qtystk", QtyStkCalc);
                                }
                                else if (GlobalValues.RptCk1 == 0)
                                {
                                    // Reached only when RptCk1 is 0 and the part is not short.
                                    // Slot 7 stays null because OutPut is a new array for each
                                    // row.
                                    ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty*qtyonh,invqty*qtyavl,invqty*minstk,invqty*qtystk", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*minstk,invqty*qtystk", QtyStkCalc);
                                }
                            }
                            qry2 = CBFunctions.Dbs_Nxt_Qry(0, FieldData, PartAllFlds, FilNum2, Fields, Fld);
                        }
                        // Closes the nested query with its handle before the next location opens
                        // another one on the same variables.
                        qry2 = CBFunctions.Dbs_Cls_Qry(ref FilNum2, Fld);
                        ReportUtilities.Rpt_End_Rpt(ref RptFil);
                        // Reads the next location. A FilNum of 0 ends the report.
                        FilNum = DataFunctions.Dbs_Nxt_Fil(FldNms1, FilNum3, ref FldDtl);
                    }
                }

                ReportObjects.DataField1[1] = SvoInf1;
                ReportObjects.DataField2[1] = SvoInf2;
                ReportObjects.DataField1[2] = SvoInf3;
                ReportObjects.DataField2[2] = SvoInf4;
                ReportObjects.DataField1[3] = SvoInf5;
                ReportObjects.DataField2[3] = SvoInf6;

            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt12010441. " + ex.Message);
            }
        }
        /// <summary>
        /// Runs the reorder report with package columns, without a drill-down controller.
        /// </summary>
        public static void Rpt12010431(string[] RptLns)
        {
            Rpt12010431(RptLns, null);
        }
        /// <summary>
        /// Same part reorder report as Rpt12010421, with two more columns, pkgqty and minord, in
        /// both the detail summary and the single-line layout. When RptCk3 is 1, the minimum-order
        /// and package rounding is also expressed as a cell formula. Query building, grouping, the
        /// order-line merge, the RptOpt basis and the RptCk1/RptCk2 switches work the same way. The
        /// rounding is done inline rather than through ApplyPackageQauntity.
        /// </summary>
        public static void Rpt12010431(string[] RptLns, Controller drillDownController)
        {
            string[] OutPut = new string[11];
            String RptFil = "";
            String Hdr, HdrLst = "";
            String OldSel = "", AllFlds = "", ReportWhere = "";
            String PrcOrd = "", ProcessOrd = "";
            String SvoInf1 = "", SvoInf2 = "", SvoInf3 = "", SvoInf4 = "", SvoInf5 = "", SvoInf6 = "";
            int QryNum = 0, FldCnt = 0;
            int FilNum = 0, FilNum2 = 0, FilNum3 = 0, FilNum5 = 0;
            String LInvQry = "";
            String RFlds = "";
            int ExpLns = 0;
            String ReportFields = "";
            String FilterFields = "";
            int qry1 = 0;
            String QryFil1 = "", FlNam1 = "", FldNms1 = "";
            String[] FldDtl;
            String FldNms2 = "";
            String[] FldDtl2;
            Decimal PartNum = 0, OldPart = 0;
            String Prt1 = "", Prt2 = "", Prt3 = "";
            decimal MinQty = 0, PkQty = 0;
            decimal TotOfHnd = 0, TotOfOnH = 0, TotOfAvl = 0, TotOfMnS = 0;
            decimal LocTotOrd = 0;
            String OrdFlds;
            string previousData1 = "";
            decimal tempMark = 0;
            decimal LocOfQty = 0;
            string line = "";
            int iLine = 0;
            Dictionary<int, decimal> locationOrders;
            bool stopped = false;

            // Sets the shared controller and the 06060222.RPF target before the try block, as
            // Rpt12010421 does.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06060222.RPF";

            try
            {
                RptFil = GlobalValues.RptHdr;
                HdrLst = GlobalValues.RptHdr;
                Hdr = GlobalValues.RptHdr;
                while (HdrLst.Length > 0)
                {
                    ExpLns = (int)(ExpLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf);
                }

                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        if (GlobalValues.RepSel == "")
                            GlobalValues.RepSel = "Part Reorder";
                        else
                            GlobalValues.RepSel += ", Part Reorder";
                        break;
                    case 2:
                        if (GlobalValues.RepSel == "")
                            GlobalValues.RepSel = "Location Reorder";
                        else
                            GlobalValues.RepSel += ", Location Reorder";
                        break;
                }

                GlobalValues.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt," +
                    "tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk from tkfprt," +
                    "invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                SvoInf1 = ReportObjects.DataField1[1];
                SvoInf2 = ReportObjects.DataField2[1];
                SvoInf3 = ReportObjects.DataField1[2];
                SvoInf4 = ReportObjects.DataField2[2];
                SvoInf5 = ReportObjects.DataField1[3];
                SvoInf6 = ReportObjects.DataField2[3];
                //*** Need an additional chunk of WHERE information in the SQL ***

                //prior to chunk, alter SQL syntax to sort by qty location.
                ReportObjects.DataField1[1] = "invqty.locnum";
                ReportObjects.DataField2[1] = "invqty.locnum";
                ReportObjects.DataField1[2] = "tkfprt.recnum";
                ReportObjects.DataField2[2] = "tkfprt.recnum";
                ReportObjects.DataField1[3] = "tkfprt.prtcls";
                ReportObjects.DataField2[3] = "tkfprt.prtcls";
                OldSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref ReportWhere);
                GlobalValues.RepSel = OldSel;
                if (ReportWhere != "")
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + ReportWhere;
                GlobalValues.RptSql += " Order By tkfprt.recnum";

                AllFlds = GlobalValues.AllFld;
                AllFlds += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty,tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk";
                AllFlds += ",pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";

                // now know that runtime criteria will have to be dealt with, add criteria fields to AllFlds
                ReportFields = StandardReports.Rpt_Fld_Clc();
                FilterFields = StandardReports.Rpt_Whr_Fld();
                AllFlds = AllFlds + ReportFields + FilterFields;
                if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref GlobalValues.RptSql, ref FlNam1, ref FldNms1);
                    FldCnt = MBString.Str_Ins_Cnt(FlNam1, ",") + 1;
                    FldDtl = new string[FldCnt + 1];
                    if (qry1 == 0)
                    {
                        MBFile.Fil_Kil_Fle(FldNms1);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    FilNum = DataFunctions.Dbs_Fst_Fil(FldNms1, out FilNum3, FldDtl);

                    //set up for other query later
                    RFlds = "pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.invloc";
                    LInvQry = "Select " + RFlds + " From pchord,pcorln Left Join pchord On pcorln.recnum = pchord.recnum Where pchord.status = 1";
                    ReportObjects.DataField1[1] = "pcorln.invloc";
                    ReportObjects.DataField2[1] = "pcorln.invloc";
                    ReportObjects.DataField1[2] = "pcorln.prtnum";
                    ReportObjects.DataField2[2] = "pcorln.prtnum";

                    ReportUtilities.Rpt_Whr_Rpt("pcorln.invloc,pcorln.prtnum", ref ReportWhere);
                    GlobalValues.RepSel = OldSel;
                    if (ReportWhere != "")
                        LInvQry = LInvQry + " And " + ReportWhere;
                    LInvQry += " Order By pcorln.prtnum,pcorln.invloc";

                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref LInvQry, ref RFlds, ref FldNms2);
                    FldDtl2 = new String[7];
                    if (qry1 > 0)
                        FilNum2 = DataFunctions.Dbs_Fst_Fil(FldNms2, out FilNum5, FldDtl2);

                    // Each pass handles one part. The inner loop reads ahead, so FldDtl holds the
                    // next part's first row when FilNum is tested again.
                    while (FilNum != 0)
                    {
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            stopped = true;
                            break;
                        }
                        PartNum = MBString.Str_Num_Val(FldDtl[1]);
                        OldPart = PartNum;
                        Prt1 = FldDtl[1];
                        Prt2 = FldDtl[2];
                        Prt3 = FldDtl[3];
                        MinQty = MBString.Str_Num_Val(FldDtl[4]);
                        PkQty = MBString.Str_Num_Val(FldDtl[5]);
                        TotOfMnS = MBString.Str_Num_Val(FldDtl[6]);
                        TotOfHnd = 0;
                        TotOfOnH = 0;
                        TotOfAvl = 0;
                        previousData1 = "";
                        // Sums qtyavl into TotOfHnd, qtyohn into TotOfOnH and minstk into
                        // TotOfAvl, and packs four values per location, exactly as Rpt12010421
                        // does.
                        while (PartNum == OldPart)
                        {
                            previousData1 = previousData1 + FldDtl[7] + "\t";
                            previousData1 = previousData1 + FldDtl[8] + "\t";
                            previousData1 = previousData1 + FldDtl[9] + "\t";
                            previousData1 = previousData1 + FldDtl[10] + "\t";

                            TotOfHnd = TotOfHnd + MBString.Str_Num_Val(FldDtl[9]);
                            TotOfOnH += MBString.Str_Num_Val(FldDtl[8]);
                            TotOfAvl += MBString.Str_Num_Val(FldDtl[10]);
                            FldDtl = new string[FldDtl.GetUpperBound(0) + 1];
                            FilNum = DataFunctions.Dbs_Nxt_Fil(FldNms1, FilNum3, ref FldDtl);
                            if (FilNum != 0)
                                OldPart = MBString.Str_Num_Val(FldDtl[1]);
                            else
                                OldPart = -1;
                        }

                        locationOrders = new Dictionary<int, decimal>();
                        // PartNum is passed because OldPart already holds the following part
                        // number or -1. The dictionary is new for this part.
                        GetOrdQtyByLocation(ref locationOrders, ref LocTotOrd, ref FilNum2, ref FldDtl2, ref OldPart, ref FldNms2, ref FilNum5, PartNum);
                        switch (GlobalValues.RptOpt)
                        {
                            case 1:
                                tempMark = TotOfMnS - (TotOfHnd + LocTotOrd);
                                if (tempMark < 0)
                                    tempMark = 0;
                                break;
                            case 2:
                                TotOfMnS = TotOfAvl;
                                tempMark = TotOfMnS - (TotOfHnd + LocTotOrd);
                                if (tempMark < 0)
                                    tempMark = 0;
                                break;
                        }
                        // Same filter as Rpt12010421: RptCk2 == 0 keeps every part; otherwise the
                        // suggestion must be above 0.
                        if (GlobalValues.RptCk2 == 0 || tempMark > 0)
                        {
                            OutPut[1] = Prt1;
                            OutPut[2] = Prt2;
                            OutPut[3] = Prt3;
                            ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                            line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptFil, ref iLine);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, "", "", "", "", false);
                            if (GlobalValues.RptCk1 == 1)
                            {
                                while (previousData1.Length > 0)
                                {
                                    OutPut = new String[11];
                                    OutPut[1] = MBString.Str_Nxt_Str(1, ref previousData1, "\t");
                                    LocOfQty = MBString.Str_Num_Val(OutPut[1]);
                                    OutPut[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "invloc", "locnme", LocOfQty.ToString(), "recnum");
                                    OutPut[3] = MBString.Str_Nxt_Str(1, ref previousData1, "\t");
                                    OutPut[4] = MBString.Str_Nxt_Str(1, ref previousData1, "\t");
                                    Decimal localQty = 0;
                                    if (locationOrders.TryGetValue((int)LocOfQty, out localQty))
                                    {
                                        OutPut[5] = MBString.Str_Fmt_Qty(localQty);
                                        locationOrders.Remove((int)LocOfQty);
                                    }
                                    else
                                    {
                                        OutPut[5] = string.Empty;
                                    }
                                    OutPut[6] = MBString.Str_Fmt_Qty(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref previousData1, "\t")));
                                    // The field list also names pckqty and minqty, but location
                                    // lines leave OutPut slots 7 to 9 null. Those columns are
                                    // filled only on the summary line.
                                    ReportUtilities.Rpt_Usg_Str("invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                                }

                                foreach (KeyValuePair<int, decimal> entry in locationOrders)
                                {
                                    decimal tOrderSave;
                                    OutPut = new String[11];
                                    OutPut[1] = Convert.ToString(entry.Key);
                                    OutPut[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "invloc", "locnme", Convert.ToString(entry.Key), "recnum");
                                    OutPut[3] = String.Empty;
                                    OutPut[4] = String.Empty;
                                    tOrderSave = entry.Value;
                                    OutPut[5] = MBString.Str_Fmt_Qty(tOrderSave);
                                    OutPut[6] = String.Empty;
                                    ReportUtilities.Rpt_Usg_Str("invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                                }
                            }

                            // Inline form of ApplyPackageQauntity: a positive suggestion below
                            // minord is raised to minord. Otherwise it is rounded up to a multiple
                            // of pkgqty when pkgqty is above 0. With minord 4 and pkgqty 10: 3
                            // becomes 4, 23 becomes 30, and 20 stays 20.
                            if ((tempMark > 0) && (GlobalValues.RptCk3 == 1))
                            {
                                if (tempMark < MinQty)
                                    tempMark = MinQty;
                                else if ((PkQty > 0) && ((int)Math.Floor(tempMark / PkQty) != tempMark / PkQty))
                                    tempMark = ((int)Math.Floor(tempMark / PkQty) + 1) * PkQty;
                            }

                            PrcOrd = "";

                            // The needed quantity, minstk - (qtyavl + qtyono), as a parenthesised
                            // cell expression. The parentheses let it be divided and compared
                            // safely inside the larger formulas below.
                            String strQtyOnOrdSum = "(" + GlobalValues.CHR167 + "invqty*minstk" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + "invqty*qtyavl" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "invqty*qtyono" + GlobalValues.CHR167 + "))";

                            if (GlobalValues.RptCk3 == 0)
                            {
                                // Without RptCk3, the qtyord cell is the need floored at 0, which
                                // matches tempMark before adjustment.
                                PrcOrd = "invqty*qtyord" + GlobalValues.CHR164 + "IF(" + strQtyOnOrdSum + "<0,0," + strQtyOnOrdSum + ")";
                            }
                            else
                            {
                                String PkgQtyField = GlobalValues.CHR167 + "invqty*pckqty" + GlobalValues.CHR167;
                                String MinQtyField = GlobalValues.CHR167 + "invqty*minqty" + GlobalValues.CHR167;
                                String OriginalOrderQuantity = strQtyOnOrdSum + "/" + PkgQtyField;
                                String RoundedOrderQuantity = "FLOOR(" + strQtyOnOrdSum + "/" + PkgQtyField + ",1)"; // better rounding

                                // Cell formula that mirrors the code above. A need of 0 or less
                                // gives 0. A need below minqty gives minqty. With pckqty above 0,
                                // when FLOOR(need/pckqty,1) differs from the plain quotient, the
                                // need rounds up to (floor + 1) * pckqty; otherwise the need
                                // itself is used. With need 23 and pckqty 10, the floor is 2
                                // against 2.3, giving 30.
                                PrcOrd = "invqty*qtyord" + GlobalValues.CHR164 + "IF(" + strQtyOnOrdSum + ">0," +
                                "IF(" + strQtyOnOrdSum + "<" + MinQtyField + "," + MinQtyField + "," +
                                "IF(" + PkgQtyField + ">0," +
                                    "IF(" + RoundedOrderQuantity + "<>" + OriginalOrderQuantity + ",(" + RoundedOrderQuantity + "+1)*" + PkgQtyField + "," + strQtyOnOrdSum + ")," +
                                strQtyOnOrdSum + "))" +
                                ",0)";
                            }

                            ProcessOrd = "pchord.status = 1 And pcorln.prtnum = " + Prt1;

                            //SHOW DETAIL?
                            if (GlobalValues.RptCk1 == 1)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[3], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                                // The detail summary adds pkgqty and minord in slots 5 and 6,
                                // which moves the suggestion to slot 7. The field list below must
                                // keep that order.
                                OutPut[1] = MBString.Str_Fmt_Qty(TotOfOnH);
                                OutPut[2] = MBString.Str_Fmt_Qty(TotOfHnd);
                                OutPut[3] = MBString.Str_Fmt_Qty(LocTotOrd);
                                OutPut[4] = MBString.Str_Fmt_Qty(TotOfMnS);
                                OutPut[5] = MBString.Str_Fmt_Qty(PkQty);
                                OutPut[6] = MBString.Str_Fmt_Qty(MinQty);
                                OutPut[7] = MBString.Str_Fmt_Qty(tempMark);
                                OrdFlds = "invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord";
                                ReportUtilities.Rpt_Usg_Str(OrdFlds, RptLns[4], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", PrcOrd);
                                line = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptFil, ref iLine);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], line, mDrillDownController, ref iLine, String.Empty, "invqty*qtyono", mDrillReportRPF, ProcessOrd, false);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[5], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                            }
                            else
                            {
                                // Single-line layout: an empty location number and name, then the
                                // totals, pkgqty, minord and the suggestion in slots 3 to 9,
                                // matching the nine-field list.
                                OutPut[1] = "";
                                OutPut[2] = "";
                                OutPut[3] = MBString.Str_Fmt_Qty(TotOfOnH);
                                OutPut[4] = MBString.Str_Fmt_Qty(TotOfHnd);
                                OutPut[5] = MBString.Str_Fmt_Qty(LocTotOrd);
                                OutPut[6] = MBString.Str_Fmt_Qty(TotOfMnS);
                                OutPut[7] = MBString.Str_Fmt_Qty(PkQty);
                                OutPut[8] = MBString.Str_Fmt_Qty(MinQty);
                                OutPut[9] = MBString.Str_Fmt_Qty(tempMark);
                                OrdFlds = "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord";
                                ReportUtilities.Rpt_Usg_Str(OrdFlds, RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", PrcOrd);
                                line = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptFil, ref iLine);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], line, mDrillDownController, ref iLine, String.Empty, "invqty*qtyono", mDrillReportRPF, ProcessOrd, false);
                            }
                        }
                    }

                    if (!stopped)
                        ReportUtilities.Rpt_End_Rpt(ref RptFil);
                }

                //change it back
                ReportObjects.DataField1[1] = SvoInf1;
                ReportObjects.DataField2[1] = SvoInf2;
                ReportObjects.DataField1[2] = SvoInf3;
                ReportObjects.DataField2[2] = SvoInf4;
                ReportObjects.DataField1[3] = SvoInf5;
                ReportObjects.DataField2[3] = SvoInf6;

            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt12010431. " + ex.Message);
            }
        }
        /// <summary>
        /// Runs the part history report without a drill-down controller.
        /// </summary>
        public static void Rpt12010341(string[] RptLns)
        {
            Rpt12010341(RptLns, null);
        }
        /// <summary>
        /// Prints each stocked part's inventory history with a running balance. Part rows, one per
        /// location, are grouped to sum invqty.begqty. An invhst query for the part, bounded by the
        /// end of the selected range and ordered by lgrrec, is then read twice. The first pass
        /// folds rows before the first selected period into the opening balance and checks for
        /// activity inside the range. If the part prints, the second pass writes one line per
        /// in-range transaction, and each balance cell is a formula chained to the row above.
        /// </summary>
        public static void Rpt12010341(string[] RptLns, Controller drillDownController)
        {
            int[] Fields = new int[2];
            string[] FieldData = new String[9];
            string[] Fld = new String[2];
            String[] OutPut;
            String RptFil = "";
            String Hdr, HdrLst = "";
            String OldSel = "", AllFlds = "", ReportWhere = "";
            String SvoInf1 = "", SvoInf2 = "", SvoInf3 = "", SvoInf4 = "", SvoInf5 = "", SvoInf6 = "";
            int ExpLns = 0;
            int QryNum = 0, FldCnt = 0;
            int FilNum = 0, FilNum3 = 0, FilNum5 = 0, FilNum6 = 0;
            String ReportFields = "";
            String FilterFields = "";
            int qry1 = 0;
            String QryFil1 = "", FlNam1 = "", FldNms1 = "";
            String[] FldDtl;
            Decimal PartNum = 0, OldPart = 0;
            String HstQry = "";
            int qry2 = 0;
            int selection1Period = 0, selection2Period = 0;
            decimal begBal = 0, endPrtQty = 0, prevBegBal = 0;
            int tempCounter = 0;
            int invhstPeriod = 0;
            int invhstTrnType = 0;
            string trnType = "";
            string trnSrcNumSt = "";
            string lastLink = "";
            decimal locNum = 0;
            string locName = "";
            bool isDataExists = false;
            string line = "";
            int iLine = 0;
            bool stopped = false;

            // Only the controller is set here. The links in this report name their own target
            // table and pass an empty report file.
            mDrillDownController = drillDownController;

            try
            {
                // A nonzero result from Rpt_Vfy_Prd ends the report before any shared state has
                // changed, so nothing needs restoring.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    return;
                }

                OutPut = new String[11];
                RptFil = GlobalValues.RptHdr;
                HdrLst = GlobalValues.RptHdr;
                Hdr = GlobalValues.RptHdr;
                while (HdrLst.Length > 0)
                {
                    ExpLns = (int)(ExpLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf);
                }

                // Columns are 1 recnum, 2 prtnme, 3 prtunt, 4 begqty. There is one row per
                // location, sorted by part below.
                GlobalValues.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty from tkfprt," +
                    "invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                SvoInf1 = ReportObjects.DataField1[1];
                SvoInf2 = ReportObjects.DataField2[1];
                SvoInf3 = ReportObjects.DataField1[2];
                SvoInf4 = ReportObjects.DataField2[2];
                SvoInf5 = ReportObjects.DataField1[3];
                SvoInf6 = ReportObjects.DataField2[3];
                //*** Need an additional chunk of WHERE information in the SQL ***

                //prior to chunk, alter SQL syntax to sort by qty location.
                ReportObjects.DataField1[1] = "invqty.locnum";
                ReportObjects.DataField2[1] = "invqty.locnum";
                ReportObjects.DataField1[2] = "tkfprt.recnum";
                ReportObjects.DataField2[2] = "tkfprt.recnum";
                ReportObjects.DataField1[3] = "tkfprt.prtcls";
                ReportObjects.DataField2[3] = "tkfprt.prtcls";
                OldSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref ReportWhere);
                GlobalValues.RepSel = OldSel;

                if (ReportWhere != "")
                    GlobalValues.RptSql = GlobalValues.RptSql + " And " + ReportWhere;
                GlobalValues.RptSql += " Order By tkfprt.recnum";

                AllFlds = GlobalValues.AllFld;
                AllFlds += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty";
                AllFlds += ",invhst.actprd,invhst.prtqty,invhst.trnrec,invhst.trnnum,invhst.trndte,invhst.locnum,invhst.srcnum";
                AllFlds += ",invloc.locnme";

                // now know that runtime criteria will have to be dealt with, add criteria fields to AllFlds
                ReportFields = StandardReports.Rpt_Fld_Clc();
                FilterFields = StandardReports.Rpt_Whr_Fld();
                AllFlds = AllFlds + ReportFields + FilterFields;
                if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    int selection1Year = 0, selection2Year = 0;
                    // Parses the saved start and end selections into a period and a year. A start
                    // period of 0 means no start was given.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out selection1Period, out selection1Year);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out selection2Period, out selection2Year);

                    // With no starting period in the criteria, the report covers periods 1 to 12 of
                    // the current fiscal year, both for the local comparison and for the saved
                    // selection.
                    if (selection1Period == 0)
                    {
                        selection1Period = 1;
                        selection2Period = 12;
                        selection1Year = ReportUtilities.GetCurrentFiscalYear();
                        selection2Year = selection1Year;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Same temporary query, no-record handling and first read as the reorder
                    // reports; FldDtl gets five slots for the four columns.
                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref GlobalValues.RptSql, ref FlNam1, ref FldNms1);
                    FldCnt = MBString.Str_Ins_Cnt(FlNam1, ",") + 1;
                    FldDtl = new string[FldCnt + 1];

                    if (qry1 == 0)
                    {
                        MBFile.Fil_Kil_Fle(FldNms1);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    FilNum = DataFunctions.Dbs_Fst_Fil(FldNms1, out FilNum3, FldDtl);

                    while (FilNum != 0)
                    {
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            stopped = true;
                            break;
                        }
                        // The part header values come from the group's first row. OutPut is
                        // created once for the whole report and reused.
                        PartNum = MBString.Str_Num_Val(FldDtl[1]);
                        OutPut[1] = FldDtl[1];
                        OutPut[2] = FldDtl[2];
                        OutPut[3] = FldDtl[3];
                        OldPart = PartNum;
                        begBal = 0;

                        // Sums begqty over the consecutive rows of the part. Unlike the reorder
                        // reports, the group continues only while Dbs_Nxt_Fil returns -1. Any
                        // other result, including 0, sets OldPart to -1 and ends the group.
                        while (PartNum == OldPart)
                        {
                            begBal += MBString.Str_Num_Val(FldDtl[4]);
                            FldDtl = new string[FldDtl.GetUpperBound(0) + 1];
                            FilNum = DataFunctions.Dbs_Nxt_Fil(FldNms1, FilNum3, ref FldDtl);
                            if (FilNum == -1)
                                OldPart = MBString.Str_Num_Val(FldDtl[1]);
                            else
                                OldPart = -1;
                        }
                        // isDataExists records whether any history row falls inside the selected
                        // range. It decides whether the part prints under RptCk1 and whether the
                        // second pass runs.
                        isDataExists = false;

                        // begBal and prevBegBal start at the begqty total and collect rows dated
                        // before the range. prevBegBal later carries the running balance through
                        // the printed lines. endPrtQty starts at the begqty total and collects
                        // only in-range rows.
                        prevBegBal = begBal;
                        endPrtQty = begBal;

                        // ReportFields is reused for the history columns, which fix the FieldData
                        // slots: 1 actprd, 2 prtqty, 3 trnrec, 4 trnnum, 5 trndte, 6 locnum, 7
                        // srcnum, 8 postyr.
                        ReportFields = "invhst.actprd,invhst.prtqty,invhst.trnrec,invhst.trnnum,invhst.trndte,invhst.locnum,invhst.srcnum,invhst.postyr";

                        // Only an upper bound goes into the SQL, from the second selection,
                        // because rows before the first selected period are still needed for the
                        // opening balance.
                        string strCriteria = ReportUtilities.GetPeriodYearCriteria("invhst.actprd", " <= ", ReportObjects.PeriodYearSelection2);
                        HstQry = "Select " + ReportFields + " From invhst Where invhst.prtnum = " + PartNum.ToString() + " And " + strCriteria;
                        // Slot 1 is repointed to invhst.locnum so the location criteria apply to
                        // history rows. It keeps this value until the restore at the end.
                        ReportObjects.DataField1[1] = "invhst.locnum";
                        ReportObjects.DataField2[1] = "invhst.locnum";
                        ReportUtilities.Rpt_Whr_Rpt("invhst.locnum", ref ReportWhere);
                        GlobalValues.RepSel = OldSel;

                        if (ReportWhere != "")
                            HstQry = HstQry + " And " + ReportWhere;

                        HstQry = HstQry + " Order By invhst.lgrrec";
                        // FieldData has nine slots for eight fields. The first row is loaded here,
                        // and FilNum5 is the handle used for the later reads and the close.
                        qry2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), HstQry, FieldData, ref ReportFields, ref FilNum5, ref Fields, ref Fld, ref FilNum6);

                        int invhstPostYear;
                        while (qry2 != 0)
                        {
                            invhstPeriod = (int)MBString.Str_Num_Val(FieldData[1]);
                            invhstPostYear = (int)MBString.Str_Num_Val(FieldData[8]);

                            // Rows with a period of 0 or less are ignored in both passes.
                            if (invhstPeriod > 0)
                            {
                                // Example with begqty 100 and a start at period 3: a period-2 row
                                // of +5 makes begBal and prevBegBal 105. In-range rows of -20 and
                                // +10 make endPrtQty 90 and set isDataExists.
                                if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(invhstPeriod, invhstPostYear, selection1Period, selection1Year))
                                {
                                    begBal = begBal + MBString.Str_Num_Val(FieldData[2]);
                                    prevBegBal = prevBegBal + MBString.Str_Num_Val(FieldData[2]);
                                }
                                else
                                {
                                    endPrtQty = endPrtQty + MBString.Str_Num_Val(FieldData[2]);
                                    isDataExists = true;
                                }
                            }

                            qry2 = CBFunctions.Dbs_Nxt_Qry(0, FieldData, ReportFields, FilNum5, Fields, Fld);
                        }

                        // Closing the query here lets the second pass reopen the same HstQry on
                        // the same handle variables.
                        qry2 = CBFunctions.Dbs_Cls_Qry(ref FilNum5, Fld);

                        // Prints the part when it has in-range activity or RptCk1 is 0, and also
                        // when endPrtQty is nonzero or RptCk2 is 0.
                        if ((isDataExists || (GlobalValues.RptCk1 == 0)) && ((endPrtQty != 0) || (GlobalValues.RptCk2 == 0)))
                        {
                            OutPut[4] = MBString.Str_Fmt_Num(begBal);
                            // Writes the part header with the opening balance in slot 4. Right
                            // after this call, lastLink is set to the last report GUID wrapped in
                            // CHR167, so the first detail line's balance formula refers back to
                            // this row.
                            ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst*begbal", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invhst*begbal");

                            // display the row
                            lastLink = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptFil, ref iLine);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, "", "", "", "", false);

                            // tempCounter becomes -1 once any detail line is printed, which
                            // triggers the closing RptLns[3] line.
                            tempCounter = 0;

                            if (isDataExists)
                            {
                                // Reopens the same query text, so the rows arrive in the same
                                // lgrrec order as in the first pass.
                                qry2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), HstQry, FieldData, ref ReportFields, ref FilNum5, ref Fields, ref Fld, ref FilNum6);

                                while (qry2 != 0)
                                {
                                    invhstPeriod = (int)MBString.Str_Num_Val(FieldData[1]);
                                    invhstPostYear = (int)MBString.Str_Num_Val(FieldData[8]);

                                    // Prints the same rows that the first pass counted as
                                    // activity.
                                    if ((invhstPeriod > 0) && !ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(invhstPeriod, invhstPostYear, selection1Period, selection1Year))
                                    {
                                        tempCounter = -1;
                                        // The running balance continues from the opening balance.
                                        // In the example above: 105 - 20 = 85, then 85 + 10 = 95.
                                        prevBegBal = prevBegBal + MBString.Str_Num_Val(FieldData[2]);
                                        OutPut[1] = FieldData[3];
                                        OutPut[2] = FieldData[4];
                                        OutPut[3] = FieldData[5];
                                        invhstTrnType = (int)MBString.Str_Num_Val(FieldData[7]);
                                        trnType = "";
                                        trnSrcNumSt = "";
                                        // Source codes 11, 13 and 26 drill into acpinv, 22 into
                                        // srvinv and 23 into invalc. Codes 12, 24, 25 and any
                                        // other code get an empty label and no drill link.
                                        switch (invhstTrnType)
                                        {
                                            case 11:
                                                trnType = "AP/Inv";
                                                trnSrcNumSt = "acpinv.recnum";
                                                break;
                                            case 13:
                                                trnType = "PO Rcpts";
                                                trnSrcNumSt = "acpinv.recnum";
                                                break;
                                            case 22:
                                                trnType = "Service";
                                                trnSrcNumSt = "srvinv.recnum";
                                                break;
                                            case 23:
                                                trnType = "Invntry";
                                                trnSrcNumSt = "invalc.recnum";
                                                break;
                                            case 26:
                                                trnType = "CC Rcpts";
                                                trnSrcNumSt = "acpinv.recnum";
                                                break;
                                            case 12:
                                            case 24:
                                            case 25:
                                                break;
                                        }
                                        OutPut[4] = trnType;
                                        // One invloc lookup per printed line supplies the location
                                        // name for slot 6.
                                        locNum = MBString.Str_Num_Val(FieldData[6]);
                                        locName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "invloc", "locnme", locNum.ToString(), "recnum");
                                        OutPut[5] = FieldData[6];
                                        OutPut[6] = locName;

                                        OutPut[7] = FieldData[2];
                                        OutPut[8] = MBString.Str_Fmt_Num(prevBegBal);
                                        // qtybal is defined as the previous balance reference plus
                                        // this row's prtqty. After the line is written, lastLink
                                        // moves to this row, so each balance builds on the one
                                        // above it.
                                        lastLink = "invhst*qtybal" + GlobalValues.CHR164 + lastLink +
                                                "+" + GlobalValues.CHR167 + "invhst*prtqty" + GlobalValues.CHR167;
                                        ReportUtilities.Rpt_Usg_Str("invhst*trnrec,invhst*trnnum,invhst*trndte,invhst*srcnum,*locnum,*locdsc,invhst*prtqty,invhst*qtybal", RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr, "invhst*prtqty,invhst*qtybal", lastLink);
                                        lastLink = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                        line = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptFil, ref iLine);

                                        // Only mapped source codes get a drill link, attached to
                                        // the trnrec cell.
                                        if (trnSrcNumSt.Length > 0)
                                        {
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], line, mDrillDownController, ref iLine, trnSrcNumSt, "invhst*trnrec", "", "", false);
                                        }
                                    }

                                    qry2 = CBFunctions.Dbs_Nxt_Qry(0, FieldData, ReportFields, FilNum5, Fields, Fld);
                                }

                                // Closes the second pass; FilNum5 is reused by the next part's
                                // query.
                                qry2 = CBFunctions.Dbs_Cls_Qry(ref FilNum5, Fld);
                            }

                            if (tempCounter == -1)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[3], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                            }
                        }
                    }

                    if (!stopped)
                        ReportUtilities.Rpt_End_Rpt(ref RptFil);
                }

                //change it back
                ReportObjects.DataField1[1] = SvoInf1;
                ReportObjects.DataField2[1] = SvoInf2;
                ReportObjects.DataField1[2] = SvoInf3;
                ReportObjects.DataField2[2] = SvoInf4;
                ReportObjects.DataField1[3] = SvoInf5;
                ReportObjects.DataField2[3] = SvoInf6;

            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt12010341. " + ex.Message);
            }
        }
        /// <summary>
        /// Runs the balance summary report without a drill-down controller.
        /// </summary>
        public static void Rpt12010351(string[] RptLns)
        {
            Rpt12010351(RptLns, null);
        }
        /// <summary>
        /// Prints one line per stocked part with balance forward, change and ending balance for the
        /// selected period range. Grouping and the history query follow Rpt12010341, but the
        /// history is read only once. Rows before the first selected period go into the balance
        /// forward, and every row with a period above 0 goes into the ending balance, so the change
        /// equals the in-range total. Nonzero balance cells link to 12010331.RPF, filtered by the
        /// range, the part and the location criteria.
        /// </summary>
        public static void Rpt12010351(string[] RptLns, Controller drillDownController)
        {
            int[] Fields = new int[2];
            string[] FieldData = new String[4];
            string[] Fld = new String[2];
            String[] OutPut;
            String RptFil = "";
            String Hdr, HdrLst = "";
            String OldSel = "", AllFlds = "", ReportWhere = "";
            String SvoInf1 = "", SvoInf2 = "", SvoInf3 = "", SvoInf4 = "", SvoInf5 = "", SvoInf6 = "";
            int ExpLns = 0;
            int QryNum = 0, FldCnt = 0;
            int FilNum = 0, FilNum3 = 0, FilNum5 = 0, FilNum6 = 0;
            String ReportFields = "";
            String FilterFields = "";
            int qry1 = 0;
            String QryFil1 = "", FlNam1 = "", FldNms1 = "";
            String[] FldDtl;
            Decimal PartNum = 0, OldPart = 0;
            String HstQry = "";
            int qry2 = 0;
            int selection1Period = 0;
            int selection2Period = 0;
            int tempCounter2 = 0;
            decimal begBal = 0, endPrtQty = 0, prevBegBal = 0;
            string line = "";
            int iLine = 0;
            string ca1 = "";
            bool stopped = false;

            mDrillDownController = drillDownController;
            // The target is set before the try block. Only the balfwd and endbal links below use
            // it.
            mDrillReportRPF = "12010331.RPF";

            try
            {
                // A nonzero period check ends the report before any shared state has changed.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0) {
                    return;
                }

                OutPut = new String[11];
                RptFil = GlobalValues.RptHdr;
                HdrLst = GlobalValues.RptHdr;
                Hdr = GlobalValues.RptHdr;
                while (HdrLst.Length > 0)
                {
                    ExpLns = (int)(ExpLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf);
                }

                GlobalValues.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty from tkfprt," +
                    "invqty Left Join tkfprt On invqty.prtnum = tkfprt.recnum Where tkfprt.stkitm <> 0";

                SvoInf1 = ReportObjects.DataField1[1];
                SvoInf2 = ReportObjects.DataField2[1];
                SvoInf3 = ReportObjects.DataField1[2];
                SvoInf4 = ReportObjects.DataField2[2];
                SvoInf5 = ReportObjects.DataField1[3];
                SvoInf6 = ReportObjects.DataField2[3];
                //*** Need an additional chunk of WHERE information in the SQL ***

                //prior to chunk, alter SQL syntax to sort by qty location.
                ReportObjects.DataField1[1] = "invqty.locnum";
                ReportObjects.DataField2[1] = "invqty.locnum";
                ReportObjects.DataField1[2] = "tkfprt.recnum";
                ReportObjects.DataField2[2] = "tkfprt.recnum";
                ReportObjects.DataField1[3] = "tkfprt.prtcls";
                ReportObjects.DataField2[3] = "tkfprt.prtcls";
                OldSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref ReportWhere);
                GlobalValues.RepSel = OldSel;

                if (ReportWhere != "") GlobalValues.RptSql = GlobalValues.RptSql + " And " + ReportWhere;
                GlobalValues.RptSql += " Order By tkfprt.recnum";

                AllFlds = GlobalValues.AllFld;
                AllFlds += ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty";
                AllFlds += ",invhst.actprd,invhst.prtqty";

                // now know that runtime criteria will have to be dealt with, add criteria fields to AllFlds
                ReportFields = StandardReports.Rpt_Fld_Clc();
                FilterFields = StandardReports.Rpt_Whr_Fld();
                AllFlds = AllFlds + ReportFields + FilterFields;
                if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    int selection1Year = 0;
                    int selection2Year = 0;
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out selection1Period, out selection1Year);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out selection2Period, out selection2Year);

                    if (selection1Period == 0)
                    {
                        //Defaulting to all periods of this year
                        selection1Period = 1;
                        selection2Period = 12;
                        selection1Year = ReportUtilities.GetCurrentFiscalYear();
                        selection2Year = selection1Year;
                        // The defaults are written back to the shared selections, because the
                        // history criteria and the drill filter below are built from them.
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref GlobalValues.RptSql, ref FlNam1, ref FldNms1);
                    FldCnt = MBString.Str_Ins_Cnt(FlNam1, ",") + 1;
                    FldDtl = new string[FldCnt + 1];

                    if (qry1 == 0)
                    {
                        MBFile.Fil_Kil_Fle(FldNms1);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    FilNum = DataFunctions.Dbs_Fst_Fil(FldNms1, out FilNum3, FldDtl);
                    while (FilNum != 0)
                    {
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            stopped = true;
                            break;
                        }
                        PartNum = MBString.Str_Num_Val(FldDtl[1]);
                        OutPut[1] = FldDtl[1];
                        OutPut[2] = FldDtl[2];
                        OutPut[3] = FldDtl[3];
                        OldPart = PartNum;
                        begBal = 0;

                        // Same grouping rule as Rpt12010341: the group continues only while
                        // Dbs_Nxt_Fil returns -1.
                        while (PartNum == OldPart)
                        {
                            begBal += MBString.Str_Num_Val(FldDtl[4]);
                            FldDtl = new string[FldDtl.GetUpperBound(0) + 1];
                            FilNum = DataFunctions.Dbs_Nxt_Fil(FldNms1, FilNum3, ref FldDtl);
                            if (FilNum == -1)
                                OldPart = MBString.Str_Num_Val(FldDtl[1]);
                            else
                                OldPart = -1;
                        }

                        // Both endPrtQty and prevBegBal start from the begqty total.
                        endPrtQty = begBal;
                        prevBegBal = begBal;

                        // History slots are 1 actprd, 2 prtqty, 3 postyr.
                        ReportFields = "invhst.actprd,invhst.prtqty,invhst.postyr";
                        string strCriteria = ReportUtilities.GetPeriodYearCriteria("invhst.actprd", " <= ", ReportObjects.PeriodYearSelection2);
                        HstQry = "Select " + ReportFields + " From invhst Where invhst.prtnum = " + PartNum.ToString() + " And " + strCriteria;
                        ReportObjects.DataField1[1] = "invhst.locnum";
                        ReportObjects.DataField2[1] = "invhst.locnum";
                        ReportUtilities.Rpt_Whr_Rpt("invhst.locnum", ref ReportWhere);
                        GlobalValues.RepSel = OldSel;

                        if (ReportWhere != "")
                            HstQry = HstQry + " And " + ReportWhere;

                        HstQry = HstQry + " Order By invhst.lgrrec";
                        qry2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), HstQry, FieldData, ref ReportFields, ref FilNum5, ref Fields, ref Fld, ref FilNum6);

                        int invhstPostYear;
                        while (qry2 != 0)
                        {
                            // tempCounter2 holds the row's period, and rows with a period of 0 or
                            // less are skipped.
                            tempCounter2 = (int)MBString.Str_Num_Val(FieldData[1]);
                            invhstPostYear = (int)MBString.Str_Num_Val(FieldData[3]);

                            if ((tempCounter2 > 0))
                            {
                                // Example: begqty 100 and a start at period 3, with +5 in period 2
                                // and -20 and +10 in range. This gives begBal 105 and endPrtQty
                                // 95, so the change column shows 95 - 105 = -10.
                                if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(tempCounter2, invhstPostYear, selection1Period, selection1Year))
                                {
                                    begBal = begBal + MBString.Str_Num_Val(FieldData[2]);
                                    endPrtQty = endPrtQty + MBString.Str_Num_Val(FieldData[2]);
                                }
                                else
                                {
                                    prevBegBal = prevBegBal + MBString.Str_Num_Val(FieldData[2]);
                                    endPrtQty = endPrtQty + MBString.Str_Num_Val(FieldData[2]);
                                }
                            }

                            qry2 = CBFunctions.Dbs_Nxt_Qry(0, FieldData, ReportFields, FilNum5, Fields, Fld);
                        }

                        qry2 = CBFunctions.Dbs_Cls_Qry(ref FilNum5, Fld);

                        // Between criteria over both selections. It is used only in the drill
                        // filter below.
                        string periodYearBetween = ReportUtilities.GetPeriodYearBetweenCriteria("invhst.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                        // RptCk1 == 0 prints every part. Otherwise a part whose balance forward
                        // and ending balance are both 0 is left out.
                        if (begBal != 0 || endPrtQty != 0 || GlobalValues.RptCk1 == 0)
                        {
                            OutPut[4] = MBString.Str_Fmt_Num(begBal);
                            OutPut[5] = MBString.Str_Fmt_Num(endPrtQty - begBal);
                            OutPut[6] = MBString.Str_Fmt_Num(endPrtQty);

                            // The change cell is the formula endbal minus balfwd, so it agrees
                            // with the value written in slot 5.
                            string ProcessOrd = "tkfprt*change" + GlobalValues.CHR164 + GlobalValues.CHR167 + "tkfprt*endbal" + GlobalValues.CHR167 + "-" +
                            GlobalValues.CHR167 + "tkfprt*balfwd" + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt*balfwd,tkfprt*change,tkfprt*endbal", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr,
                                "tkfprt*balfwd,tkfprt*endbal,tkfprt*change", ProcessOrd);

                            // display the row
                            line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptFil, ref iLine);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, "", "", "", "", false);

                            // Drill filter: the period range, this part, and the location criteria
                            // left in ReportWhere by the last Rpt_Whr_Rpt call.
                            ca1 = periodYearBetween + " And tkfprt.recnum = " + PartNum.ToString();
                            if (ReportWhere.Length > 0) ca1 = ca1 + " And " + ReportWhere;
                            // The balance forward and ending balance cells get drill links only
                            // when nonzero. Unlike the other links in this file, these pass true
                            // as the last argument.
                            if (begBal != 0) ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, "", "tkfprt*balfwd", mDrillReportRPF, ca1, true);
                            if (endPrtQty != 0) ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, "", "tkfprt*endbal", mDrillReportRPF, ca1, true);
                        }
                    }

                    if (!stopped)
                        ReportUtilities.Rpt_End_Rpt(ref RptFil);
                }

                //change it back
                ReportObjects.DataField1[1] = SvoInf1;
                ReportObjects.DataField2[1] = SvoInf2;
                ReportObjects.DataField1[2] = SvoInf3;
                ReportObjects.DataField2[2] = SvoInf4;
                ReportObjects.DataField1[3] = SvoInf5;
                ReportObjects.DataField2[3] = SvoInf6;

            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt12010351. " + ex.Message);
            }
        }
        /// <summary>
        /// Runs the ledger-record transaction list without a drill-down controller.
        /// </summary>
        public static void Rpt12010321(string[] RptLns)
        {
            Rpt12010321(RptLns, null);
        }
        /// <summary>
        /// Lists inventory transactions grouped by ledger record. Each record gets a header line
        /// with its number, source, date, transaction number and period, followed by one line per
        /// part with its quantity. The query joins invhst to stocked parts, skips lgrrec 0 and
        /// sorts by lgrrec, so a record's rows are consecutive. RptCk1 is passed to Rpt_Vfy_Prd;
        /// when it is 1, both period selections are set to 0 before criteria are built. Otherwise a
        /// missing start period defaults to 1 through 12.
        /// </summary>
        public static void Rpt12010321(string[] RptLns, Controller drillDownController)
        {
            String[] OutPut;
            String RptFil = "";
            String Hdr, HdrLst = "";
            String OldSel = "", AllFlds = "", ReportWhere = "";
            String SvoInf1 = "", SvoInf2 = "", SvoInf3 = "", SvoInf4 = "", SvoInf5 = "", SvoInf6 = "", SvoInf7 = "", SvoInf8 = "";
            int ExpLns = 0;
            int QryNum = 0, FldCnt = 0;
            int FilNum = 0, FilNum3 = 0;
            String ReportFields = "";
            String FilterFields = "";
            int qry1 = 0;
            String QryFil1 = "", FlNam1 = "", FldNms1 = "";
            String[] FldDtl;
            int selection1Period = 0;
            int selection2Period = 0;
            int currentSrcNum = 0;
            decimal LgrRec = 0, OldLgrRec = 0;
            string line = "";
            int iLine = 0;
            string TrnTy = "";
            bool stopped = false;

            mDrillDownController = drillDownController;

            try
            {
                // RptCk1 is passed to the period check. A nonzero result ends the report before
                // any shared state changes.
                if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0) {
                    return;
                }

                OutPut = new String[11];
                RptFil = GlobalValues.RptHdr;
                HdrLst = GlobalValues.RptHdr;
                Hdr = GlobalValues.RptHdr;
                while (HdrLst.Length > 0)
                {
                    ExpLns = (int)(ExpLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf);
                }

                int selection1Year = 0;
                int selection2Year = 0;
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out selection1Period, out selection1Year);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out selection2Period, out selection2Year);

                // The selections are written back before Rpt_Whr_Rpt runs. The parsed values serve
                // only the missing-start test.
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportObjects.PeriodYearSelection1 = "0";
                    ReportObjects.PeriodYearSelection2 = "0";
                }
                else if (selection1Period == 0)
                {
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                // Slots are 1 trnrec, 2 trndte, 3 trnnum, 4 actprd, 5 srcnum, 6 lgrrec, 7 recnum,
                // 8 prtnme, 9 prtunt, 10 prtqty.
                GlobalValues.RptSql = "Select invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty from invhst," +
                    "tkfprt Left Join invhst On tkfprt.recnum = invhst.prtnum Where tkfprt.stkitm <> 0 And invhst.lgrrec <> 0";

                SvoInf1 = ReportObjects.DataField1[1];
                SvoInf2 = ReportObjects.DataField2[1];
                SvoInf3 = ReportObjects.DataField1[2];
                SvoInf4 = ReportObjects.DataField2[2];

                SvoInf5 = ReportObjects.DataField1[3];
                SvoInf6 = ReportObjects.DataField2[3];

                // This report also overrides slot 4, with invhst.entdte, so eight values are saved
                // and restored.
                SvoInf7 = ReportObjects.DataField1[4];
                SvoInf8 = ReportObjects.DataField2[4];

                ReportObjects.DataField1[1] = "invhst.locnum";
                ReportObjects.DataField2[1] = "invhst.locnum";
                ReportObjects.DataField1[2] = "tkfprt.recnum";
                ReportObjects.DataField2[2] = "tkfprt.recnum";
                ReportObjects.DataField1[3] = "invhst.actprd";
                ReportObjects.DataField2[3] = "invhst.actprd";
                ReportObjects.DataField1[4] = "invhst.entdte";
                ReportObjects.DataField2[4] = "invhst.entdte";

                OldSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("invhst.locnum,tkfprt.recnum,invhst.actprd,invhst.entdte", ref ReportWhere);
                GlobalValues.RepSel = OldSel;

                if (ReportWhere != "") GlobalValues.RptSql = GlobalValues.RptSql + " And " + ReportWhere;

                // Sorting by lgrrec is what keeps each record's rows consecutive for the inner
                // loop.
                GlobalValues.RptSql += " Order By InvHst.LgrRec";

                AllFlds = GlobalValues.AllFld;
                AllFlds += ",invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty";

                // now know that runtime criteria will have to be dealt with, add criteria fields to AllFlds
                ReportFields = StandardReports.Rpt_Fld_Clc();
                FilterFields = StandardReports.Rpt_Whr_Fld();
                AllFlds = AllFlds + ReportFields + FilterFields;
                if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // Same temporary query, no-record handling and first read as the other
                    // reports.
                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref GlobalValues.RptSql, ref FlNam1, ref FldNms1);
                    FldCnt = MBString.Str_Ins_Cnt(FlNam1, ",") + 1;
                    FldDtl = new string[FldCnt + 1];

                    if (qry1 == 0)
                    {
                        MBFile.Fil_Kil_Fle(FldNms1);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    FilNum = DataFunctions.Dbs_Fst_Fil(FldNms1, out FilNum3, FldDtl);

                    // Each pass prints one ledger record. The inner loop reads ahead, so FldDtl
                    // already holds the next record's first row here.
                    while (FilNum != 0)
                    {
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) { stopped = true; break; }
                        OutPut[1] = FldDtl[1];
                        currentSrcNum = (int)MBString.Str_Num_Val(FldDtl[5]);
                        TrnTy = "";
                        // Codes 11, 13 and 26 link to acpinv, 22 to srvinv and 23 to invalc. For
                        // other codes TrnTy stays empty, no link is added, and OutPut[2] is not
                        // set in this pass.
                        switch (currentSrcNum)
                        {
                            case 11:
                                OutPut[2] = "AP/Inv";
                                TrnTy = "acpinv.recnum";
                                break;
                            case 13:
                                OutPut[2] = "PO Rcpts";
                                TrnTy = "acpinv.recnum";
                                break;
                            case 22:
                                OutPut[2] = "Service";
                                TrnTy = "srvinv.recnum";
                                break;
                            case 23:
                                OutPut[2] = "Inventory";
                                TrnTy = "invalc.recnum";
                                break;
                            case 26:
                                OutPut[2] = "CC Rcpts";
                                TrnTy = "acpinv.recnum";
                                break;
                            case 12:
                                break;
                            case 24:
                                break;
                            case 25:
                                break;
                        }
                        // Slot 3 takes trndte and slot 4 trnnum, which swaps their query order to
                        // match the field list trnrec, srcnum, trndte, trnnum, period.
                        OutPut[3] = FldDtl[2];
                        OutPut[4] = FldDtl[3];
                        OutPut[5] = FldDtl[4];

                        ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptFil, ref ExpLns);
                        ReportUtilities.Rpt_Usg_Str("invhst*trnrec,invhst*srcnum,invhst*trndte,invhst*trnnum,*period", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                        line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptFil, ref iLine);
                        if (TrnTy.Length > 0) ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, TrnTy, "invhst*trnrec", "", "", false);

                        // The record number comes from the header row. The inner loop prints that
                        // row and every following row with the same lgrrec.
                        LgrRec = MBString.Str_Num_Val(FldDtl[6]);
                        OldLgrRec = LgrRec;

                        // Part lines reuse OutPut slots 1 to 4, overwriting the header values.
                        while (OldLgrRec == LgrRec)
                        {
                            OutPut[1] = FldDtl[7];
                            OutPut[2] = FldDtl[8];
                            OutPut[3] = FldDtl[9];
                            OutPut[4] = FldDtl[10];
                            ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst*prtqty", RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                            line = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptFil, ref iLine);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], line, mDrillDownController, ref iLine, "", "", "", "", false);

                            // FldDtl is reused here without a new array. On a failed read, -1 ends
                            // both loops.
                            FilNum = DataFunctions.Dbs_Nxt_Fil(FldNms1, FilNum3, ref FldDtl);
                            if (FilNum != 0)
                            {
                                OldLgrRec = MBString.Str_Num_Val(FldDtl[6]);
                            }
                            else
                            {
                                OldLgrRec = -1;
                            }
                        }
                    }

                    if (!stopped)
                        ReportUtilities.Rpt_End_Rpt(ref RptFil);
                }

                //change it back
                ReportObjects.DataField1[1] = SvoInf1;
                ReportObjects.DataField2[1] = SvoInf2;
                ReportObjects.DataField1[2] = SvoInf3;
                ReportObjects.DataField2[2] = SvoInf4;

                ReportObjects.DataField1[3] = SvoInf5;
                ReportObjects.DataField2[3] = SvoInf6;

                ReportObjects.DataField1[4] = SvoInf7;
                ReportObjects.DataField2[4] = SvoInf8;
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt12010321. " + ex.Message);
            }
        }
        /// <summary>
        /// Runs the per-part transaction list without a drill-down controller.
        /// </summary>
        public static void Rpt12010331(string[] RptLns)
        {
            Rpt12010331(RptLns, null);
        }

        /// <summary>
        /// Lists inventory transactions grouped by part: a header line per part, then one line per
        /// history row with source label, date, number, period and quantity. Outside drill-down it
        /// runs the period check, applies the same period defaults and criteria slots as
        /// Rpt12010321, and builds its own WHERE text. During a drill-down, the WHERE text comes
        /// from GlobalValues.RepWhr instead. Rows are sorted by part and then lgrrec, so each
        /// part's transactions are consecutive.
        /// </summary>
        public static void Rpt12010331(string[] RptLns, Controller drillDownController)
        {
            string line = "";
            int iLine = 0;
            string trnType = "";

            mDrillDownController = drillDownController;

            try
            {
                string[] OutPut = new string[11];
                String RptFil = "";
                String Hdr, HdrLst = "";
                int ExpLns = 0;
                String SvoInf1 = "", SvoInf2 = "", SvoInf3 = "", SvoInf4 = "", SvoInf5 = "", SvoInf6 = "", SvoInf7 = "", SvoInf8 = "";
                String OldSel = "", AllFlds = "", ReportWhere = "";
                String ReportFields = "";
                String FilterFields = "";
                int QryNum = 0, FldCnt = 0;
                int qry1 = 0;
                String QryFil1 = "", FlNam1 = "", FldNms1 = "";
                int FilNum = 0, FilNum3 = 0;
                String[] FldDtl;
                int selection1Period = 0;
                int selection2Period = 0;
                Decimal PartNum = 0, OldPart = 0;
                int currentSrcNum = 0;
                bool stopped = false;

                // Uses the same ten columns and slots as Rpt12010321, with the join written from
                // invhst to tkfprt.
                GlobalValues.RptSql = "Select invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty from tkfprt,invhst Left Join tkfprt On invhst.prtnum = tkfprt.recnum Where " +
                    "tkfprt.stkitm <> 0 And invhst.lgrrec <> 0";

                RptFil = GlobalValues.RptHdr;
                HdrLst = GlobalValues.RptHdr;
                Hdr = GlobalValues.RptHdr;
                while (HdrLst.Length > 0)
                {
                    ExpLns = (int)(ExpLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLst, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLst, GlobalValues.CrtLnf);
                }

                // During a drill-down the filter already exists in RepWhr, so the period check,
                // the defaults and the DataField overrides are skipped.
                if (!DrillDown.DDManager.IsDrillDownInEffect())
                {
                    if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0) return;
                    selection1Period = (int)MBString.Str_Num_Val(ReportObjects.Selection1[3]);

                    int selection1Year = 0;
                    int selection2Year = 0;
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out selection1Period, out selection1Year);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out selection2Period, out selection2Year);

                    // RptCk1 == 1 sets both selections to 0. Otherwise, a missing start period is
                    // replaced by periods 1 to 12.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        ReportObjects.PeriodYearSelection1 = "0";
                        ReportObjects.PeriodYearSelection2 = "0";
                    }
                    else if (selection1Period == 0)
                    {
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    SvoInf1 = ReportObjects.DataField1[1];
                    SvoInf2 = ReportObjects.DataField2[1];
                    SvoInf3 = ReportObjects.DataField1[2];
                    SvoInf4 = ReportObjects.DataField2[2];
                    SvoInf5 = ReportObjects.DataField1[3];
                    SvoInf6 = ReportObjects.DataField2[3];
                    SvoInf7 = ReportObjects.DataField1[4];
                    SvoInf8 = ReportObjects.DataField2[4];
                    ReportObjects.DataField1[1] = "invhst.locnum"; // locations
                    ReportObjects.DataField2[1] = "invhst.locnum"; // locations
                    ReportObjects.DataField1[2] = "tkfprt.recnum"; // parts
                    ReportObjects.DataField2[2] = "tkfprt.recnum"; // parts
                    ReportObjects.DataField1[3] = "invhst.actprd"; // transactions
                    ReportObjects.DataField2[3] = "invhst.actprd"; // transactions
                    ReportObjects.DataField1[4] = "invhst.entdte";
                    ReportObjects.DataField2[4] = "invhst.entdte";
                    OldSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt("invhst.locnum,tkfprt.recnum,invhst.actprd,invhst.entdte", ref ReportWhere);
                    GlobalValues.RepSel = OldSel;
                }
                else
                {
                    // Takes the ready-made filter from RepWhr. It is joined to RptSql with And
                    // just like criteria built locally.
                    ReportWhere = GlobalValues.RepWhr;
                }

                if (ReportWhere != "") GlobalValues.RptSql = GlobalValues.RptSql + " And " + ReportWhere;

                // Sorting by part groups the transactions for the loop below, and lgrrec orders
                // them within each part.
                GlobalValues.RptSql += " Order By tkfprt.recnum,invhst.lgrrec";

                AllFlds = GlobalValues.AllFld;
                AllFlds += ",invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec,tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty";

                // now know that runtime criteria will have to be dealt with, add criteria fields to AllFlds
                ReportFields = StandardReports.Rpt_Fld_Clc();
                FilterFields = StandardReports.Rpt_Whr_Fld();
                AllFlds = AllFlds + ReportFields + FilterFields;
                if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    qry1 = CBFunctions.Dbs_Qry_Fil("T", QryNum, DataFunctions.GetDataPath(), ref QryFil1, ref GlobalValues.RptSql, ref FlNam1, ref FldNms1);
                    FldCnt = MBString.Str_Ins_Cnt(FlNam1, ",") + 1;
                    FldDtl = new string[FldCnt + 1];
                    if (qry1 == 0)
                    {
                        MBFile.Fil_Kil_Fle(FldNms1);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    FilNum = DataFunctions.Dbs_Fst_Fil(FldNms1, out FilNum3, FldDtl);
                    while (FilNum != 0)
                    {
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            stopped = true;
                            break;
                        }
                        // The part header uses columns 7 to 9: recnum, prtnme and prtunt.
                        OutPut[1] = FldDtl[7];
                        OutPut[2] = FldDtl[8];
                        OutPut[3] = FldDtl[9];

                        ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptFil, ref ExpLns);
                        ReportUtilities.Rpt_Usg_Str("tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                        line = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptFil, ref iLine);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], line, mDrillDownController, ref iLine, "", "", "", "", false);

                        // The group key is the part recnum in slot 7. Each inner pass prints one
                        // history row and reads the next.
                        PartNum = MBString.Str_Num_Val(FldDtl[7]);
                        OldPart = PartNum;
                        while (OldPart == PartNum)
                        {
                            OutPut[1] = FldDtl[1];
                            currentSrcNum = (int)MBString.Str_Num_Val(FldDtl[5]);
                            trnType = "";
                            switch (currentSrcNum)
                            {
                                case 11:
                                    OutPut[2] = "AP/Inv";
                                    trnType = "acpinv.recnum";
                                    break;
                                case 13:
                                    OutPut[2] = "PO Rcpts";
                                    trnType = "acpinv.recnum";
                                    break;
                                case 22:
                                    OutPut[2] = "Service";
                                    trnType = "srvinv.recnum";
                                    break;
                                case 23:
                                    OutPut[2] = "Inventory";
                                    trnType = "invalc.recnum";
                                    break;
                                case 26:
                                    OutPut[2] = "CC Rcpts";
                                    trnType = "acpinv.recnum";
                                    break;
                                case 12:
                                    break;
                                case 24:
                                    break;
                                case 25:
                                    break;
                            }
                            OutPut[3] = FldDtl[2];
                            OutPut[4] = FldDtl[3];
                            OutPut[5] = FldDtl[4];
                            OutPut[6] = FldDtl[10];

                            ReportUtilities.Rpt_Usg_Str("invhst*trnrec,invhst*srcnum,invhst*trndte,invhst*trnnum,*period,invhst*prtqty", RptLns[2], OutPut, ref RptFil, ref ExpLns, ref GlobalValues.RptHdr);
                            line = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptFil, ref iLine);
                            if (trnType.Length > 0) ReportUtilities.CodedReportMiracleWorker(RptLns[2], line, mDrillDownController, ref iLine, trnType, "invhst*trnrec", "", "", false);

                            // On a failed read, -1 ends both loops.
                            FilNum = DataFunctions.Dbs_Nxt_Fil(FldNms1, FilNum3, ref FldDtl);
                            if (FilNum != 0)
                                OldPart = MBString.Str_Num_Val(FldDtl[7]);
                            else
                                OldPart = -1;
                        }
                    }

                    if (!stopped)
                        ReportUtilities.Rpt_End_Rpt(ref RptFil);
                }

                ReportObjects.DataField1[1] = SvoInf1;
                ReportObjects.DataField2[1] = SvoInf2;
                ReportObjects.DataField1[2] = SvoInf3;
                ReportObjects.DataField2[2] = SvoInf4;
                ReportObjects.DataField1[3] = SvoInf5;
                ReportObjects.DataField2[3] = SvoInf6;
                ReportObjects.DataField1[4] = SvoInf7;
                ReportObjects.DataField2[4] = SvoInf8;

            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt12010331. " + ex.Message);
            }
        }

        /// <summary>
        /// All members are static, and the instance constructor does nothing.
        /// </summary>
        public InventoryReports()
        {

        }
    }
}
