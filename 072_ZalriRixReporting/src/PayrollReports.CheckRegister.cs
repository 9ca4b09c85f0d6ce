/*
 * Prints the payroll check register in two passes over one query result, then adds a summary
 * section. The first pass sends each payroll row through Check_Register_PrtPayRec and prints
 * subtotals and grand totals in a layout chosen by GlobalValues.RptOpt. The second pass adds up
 * wages, net pay and advances, and spreads tmcddd amounts across the payded records held in
 * SchLst. It then prints add-on, deduction and overhead sections from that table. Each total row
 * goes through ReportUtilities.Rpt_Usg_Str with a formula string that points at earlier rows by
 * the GUIDs from GetLastReportGUID, so rows must be printed and their GUIDs captured in the order
 * shown. Shared state is kept in GlobalValues (RptSql, RptHdr, page counters) and in mController,
 * which is set from the Controller argument before any work starts.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns is read at indexes 5 through 35, so the caller must supply at least 36 entries.
        /// Vrb carries the values passed with each template as it is printed, and only indexes 1 to
        /// 4 are written here.
        /// </summary>
        public static void Rpt05010221(string[] RptLns, DrillDown.Controller Controller)
        {
            int Idx;
            // Holds the four column totals of one pay-post group when RptOpt is 4, at indexes 1 to
            // 4; it is recreated for each new post.
            decimal[] TotGrs = new decimal[6];
            // Holds the four totals of the current check group and is filled by
            // Check_Register_PrtPayRec. It is recreated per row when RptOpt is 1 and per group
            // otherwise.
            decimal[] PagGrs = new decimal[5];
            string[] Vrb = new string[21];
            // Holds the running totals for the whole register, filled by Check_Register_PrtPayRec
            // and never reset in this method; the grand total rows read it.
            decimal[] TmpPag = new decimal[5];
            // Starts empty and grows by one slot per payded row. Index 0 is never filled, which
            // matches the 1-based indexing used for SchLst.
            decimal[] Rpx = new decimal[0];
            string Flds = string.Empty;
            string Clsn = string.Empty;
            string WhrFld = string.Empty;
            string Clfx = string.Empty;
            int WidNbr = 0;
            int CtxId = 0;
            string TTXFil = string.Empty;
            string TTYFil = string.Empty;
            int Tmpsize = 0;
            string QryFld = string.Empty;
            int Stp = 0;
            int Fi = 0;
            int Dix = 0;
            string FldLst = string.Empty;
            string QrySql = string.Empty;
            int QryHdl = 0;
            int fileCount = 0;
            // Dbs_Opn_Qry and Dbs_Nxt_Qry return nonzero while a row is available in TkyLst, and
            // every query loop below runs on that value.
            int SubTotCk = 0;
            int ValIdx = 0;
            int SvWidNbr = 0;
            // Holds the direct deposit filter clause added to RptSql; it stays empty when neither
            // check box is set.
            string LstatbV = string.Empty;
            decimal TChkId = 0;
            decimal InsId = 0;
            decimal TopPstId = 0;
            decimal TmpPstId = 0;
            string PstNme = string.Empty;
            int Spage = 0;
            int SvSpage = 0;
            decimal TotNob = 0;
            decimal TotRep = 0;
            decimal TotBnk = 0;
            string TmpX = string.Empty;
            decimal tDrt = 0;
            decimal Slw = 0;
            int Siz = 0;
            decimal tDrt2 = 0;
            decimal tDrt3 = 0;
            decimal TotAdd = 0;
            decimal TotDed = 0;
            decimal TtlOvr = 0;
            // Set by Check_Register_PrtPayRec through ref; a value of -1 prints two extra template
            // lines at the very end.
            int DupChk = 0;
            string TTx = string.Empty;
            int Pgn = 0;
            // Formula text for the net column, built up by Check_Register_PrtPayRec and used as
            // the drill-down formula of the next net total row.
            string NetSum;
            // tSR through tSR4 collect one "+", CHR167, GUID, CHR167 term per subtotal row. The
            // tTot variables do the same for pay-post total rows.
            string tSR;
            string tSR2;
            string tSR3;
            string tSR4;
            string tTot;
            string tTot2;
            string tTot3;
            string tTot4;
            string RowLst;
            string RLst;
            string GrsId;
            string AddId;
            string DedId;
            string NetId;
            // True until the first row of a summary section has printed, so that row's GUID can be
            // kept as the start of the section's Sum range.
            bool FstOccur;
            string chrCurTotRow;
            string chrTotNet;
            string chrTotGrs;
            string chrTotRep;
            string chrTotAdd;
            string chrTotGrs2;
            string chrGrsPCUM;
            string chrNetPCUM;
            string chrAdvPCUM;
            string rStr;
            // Check_Register_PrtPayRec receives this field by ref on every call, so it must be set
            // before any row is printed.
            mController = Controller;
            try
            {
                // The two filters below would add contradicting dirdep conditions. The stop light
                // is set red first so printing is halted as well as reported.
                if ((GlobalValues.RptCk1 == 1) && (GlobalValues.RptCk2 == 1))
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Unable to print report: Both check boxes 'Only Include Direct Deposit' and 'Only Include Printed Checks' can not be checked.");
                }

                // **** Load the record numbers of all deductions ****
                FldLst = "payded.recnum";
                QrySql = "Select " + FldLst + " from payded";
                int[] kFlg = new int[11];
                // Index 1 receives the single selected field; index 0 is not read.
                string[] TkyLst = new string[2];
                string[] crlLst = new string[11];

                // Opens a cursor over payded. QryHdl identifies it for Dbs_Nxt_Qry and
                // Dbs_Cls_Qry, and the first row lands in TkyLst.
                SubTotCk = CBFunctions.Dbs_Opn_Qry(CtxId, DataFunctions.GetDataPath(), QrySql, TkyLst, ref FldLst, ref QryHdl, ref kFlg, ref crlLst, ref fileCount);

                while (SubTotCk != 0)
                {
                    ValIdx = ValIdx + 1;
                    // The array is resized before each store so Rpx[ValIdx] exists. For example,
                    // three payded rows leave Rpx with length 4 and values at 1, 2 and 3.
                    Array.Resize<decimal>(ref Rpx, ValIdx + 1);
                    Rpx[ValIdx] = MBString.Str_Num_Val(TkyLst[1]);

                    SubTotCk = CBFunctions.Dbs_Nxt_Qry(CtxId, TkyLst, FldLst, QryHdl, kFlg, crlLst);
                }

                // Column 0 holds a payded record number and column 1 the amount gathered for it
                // later. For example, record numbers 3 and 7 give rows 1 and 2 holding 3 and 7
                // with zero amounts, and row 0 stays unused.
                decimal[,] SchLst = new decimal[ValIdx + 1, 2];

                // When payded is empty, Rpx.GetUpperBound(0) is -1, so the loop is skipped and
                // SchLst has only row 0.
                for (Idx = 1; Idx <= Rpx.GetUpperBound(0); Idx++)
                {
                    SchLst[Idx, 0] = Rpx[Idx];
                }

                // The cursor is closed here so QryHdl can be reused by the later payded and tmcddd
                // queries.
                SubTotCk = CBFunctions.Dbs_Cls_Qry(ref QryHdl, crlLst);

                // **** End of loading the deduction record numbers ****

                Clfx = GlobalValues.RptHdr;
                Flds = GlobalValues.RptHdr;

                // Sums into WidNbr a number read from a tab-delimited piece of the header, then
                // moves Flds past the line separator. The loop stops once Flds has been used up.
                while (Flds.Length > 0)
                {
                    WidNbr = (int)(WidNbr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Flds, "\t")));
                    MBString.Str_Nxt_Str(2, ref Flds, GlobalValues.CrtLnf);
                }

                // Kept so the summary section can restart with the width worked out from the
                // header, whatever the first section did to WidNbr.
                SvWidNbr = WidNbr;

                if (GlobalValues.RptCk1 == 1)												// *** Direct deposit only
                {
                    // IndexOf plus one equals zero only when " WHERE " is not found, and ToUpper
                    // makes the match case-insensitive. So a query with no WHERE gets " Where
                    // payrec.dirdep = 1", while one with a WHERE gets " And payrec.dirdep = 1".
                    if ((GlobalValues.RptSql.ToUpper().IndexOf(" WHERE ") + 1) == 0)
                    {
                        LstatbV = " Where payrec.dirdep = 1";
                    }
                    else
                    {
                        LstatbV = " And payrec.dirdep = 1";
                    }
                    // Appends the filter's label to the report's selection text.
                    GlobalValues.RepSel += "Direct Deposit Only";
                }

                // Same test as above for printed checks, with dirdep = 0; the earlier check
                // ensures only one of the two branches runs.
                if (GlobalValues.RptCk2 == 1)												// *** Printed checks only
                {
                    if ((GlobalValues.RptSql.ToUpper().IndexOf(" WHERE ") + 1) == 0)
                    {
                        LstatbV = " Where payrec.dirdep = 0";
                    }
                    else
                    {
                        LstatbV = " And payrec.dirdep = 0";
                    }
                    GlobalValues.RepSel += "Printed Checks Only";
                }

                // The grouping loops below depend on this sort. Option 2 and 3 groups break on
                // Trw[11], and option 4 breaks on Trw[8] and then Trw[11], so rows of one group
                // must be adjacent. Any other RptOpt leaves RptSql unchanged, without the dirdep
                // filter, and the first section prints no rows.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        GlobalValues.RptSql = GlobalValues.RptSql + LstatbV + " Order By payrec.recnum";
                        break;
                    case 2:
                        GlobalValues.RptSql = GlobalValues.RptSql + LstatbV + " Order By payrec.empnum, payrec.recnum";
                        break;
                    case 3:
                        GlobalValues.RptSql = GlobalValues.RptSql + LstatbV + " Order By employ.lstnme, employ.fstnme, payrec.recnum";
                        break;
                    case 4:
                        GlobalValues.RptSql = GlobalValues.RptSql + LstatbV + " Order By employ.paypst, employ.lstnme, employ.fstnme, payrec.recnum";
                        break;
                }

                // **** Build available fields ****
                Flds = GlobalValues.AllFld;
                // Adds the payded and tmcddd fields to the list of fields the report may use.
                Flds = Flds + ",payded.recnum,tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clcnme,payded.clctyp";

                if (GlobalValues.RptOpt == 4)
                {
                    // The pay-post name is available only for the grouping by pay post.
                    Flds = Flds + ",paypst.pstnme";
                }
                Clsn = StandardReports.Rpt_Fld_Clc();
                WhrFld = StandardReports.Rpt_Whr_Fld();

                // Appends the calculated and where fields so the screen check sees every field the
                // report may use.
                Flds = Flds + Clsn + WhrFld;

                // A result of -1 stops printing and returns without raising an exception.
                if (StandardReports.Rpt_Chk_Scr(ref Flds) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Runs RptSql into the temporary file TTYFil and fills QryFld with its field list;
                // a Tmpsize of 0 is handled as no rows.
                Tmpsize = CBFunctions.Dbs_Qry_Fil("T", CtxId, DataFunctions.GetDataPath(), ref TTXFil, ref GlobalValues.RptSql, ref QryFld, ref TTYFil);

                // Counts the fields: a QryFld of "a,b,c" has two commas, so Stp is 3.
                Stp = MBString.Str_Ins_Cnt(QryFld, ",") + 1;

                string[] Trw;
                // Sized Stp + 1 so each field sits at a 1-based index, which is how Trw[1] through
                // Trw[11] are read below.
                Trw = new string[Stp + 1];

                if (Tmpsize == 0)
                {
                    // The temporary file is deleted before the exception, because the method
                    // leaves at this point.
                    MBFile.Fil_Kil_Fle(TTYFil);
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Reads the first row into Trw. Dix stays nonzero while a row is available, and Fi
                // is the handle Dbs_Nxt_Fil uses for the following rows.
                Dix = DataFunctions.Dbs_Fst_Fil(TTYFil, out Fi, Trw);

                NetSum = string.Empty;
                tSR = string.Empty;
                tSR3 = string.Empty;
                tSR2 = string.Empty;
                tSR4 = string.Empty;
                tTot = string.Empty;
                tTot3 = string.Empty;
                tTot2 = string.Empty;
                tTot4 = string.Empty;

                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        // With RptOpt 1 each row stands alone, so no group subtotals are printed.
                        while (Dix != 0)
                        {
                            // DoEvents lets pending window messages run, so anything that turns
                            // the stop light red meanwhile ends the loop at the next row without
                            // calling Rpt_End_Rpt.
                            Application.DoEvents();
                            if (PrintingUtilities.PrintingStopLight.IsRed)
                                return;

                            // A fresh PagGrs per row keeps one row's figures from carrying into
                            // the next.
                            PagGrs = new decimal[5];
                            PayrollReports.Check_Register_PrtPayRec(Vrb, Trw, GlobalValues.RptCk1, ref DupChk, ref TChkId, RptLns, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr,
                                PagGrs, TmpPag, ref TTx, ref Pgn, ref mController, ref NetSum);

                            // A new array of the same length is allocated for each row instead of
                            // reusing the one just passed to Check_Register_PrtPayRec.
                            Trw = new string[Trw.GetUpperBound(0) + 1];

                            Dix = DataFunctions.Dbs_Nxt_Fil(TTYFil, Fi, ref Trw);
                        }

                        Idx = 1;
                        while (Idx <= 4)
                        {
                            // The grand total shows the whole-report totals from TmpPag, formatted
                            // into Vrb[1] to Vrb[4].
                            Vrb[Idx] = MBString.Str_Fmt_Num(TmpPag[Idx]);
                            Idx = Idx + 1;
                        }

                        // Called with the template numbers printed right after it, 6 and 7, before
                        // they are printed.
                        ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                        ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[6], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                        // NetSum is never cleared on this path, so the grand total's net formula
                        // covers every row printed.
                        RowLst = "payrec*ttlnet" + GlobalValues.CHR164 + NetSum;
                        // The four names mark the gross, add, deduction and net columns of the
                        // row, and RowLst gives the net column its formula.
                        ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[7], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RowLst, PrintingUtilities.PageObject.eRowType.GrandTotalRow);
                        break;
                    case 2:
                    case 3:
                        while (Dix != 0)
                        {
                            Application.DoEvents();
                            if (PrintingUtilities.PrintingStopLight.IsRed)
                                return;

                            // Trw[11] is the group key, and InsId tracks the key of the row just
                            // read.
                            TChkId = MBString.Str_Num_Val(Trw[11]);
                            InsId = TChkId;
                            PagGrs = new decimal[5];

                            // Prints every row of one group and stops at the first row whose
                            // Trw[11] differs.
                            while (TChkId == InsId)
                            {
                                PayrollReports.Check_Register_PrtPayRec(Vrb, Trw, GlobalValues.RptCk1, ref DupChk, ref TChkId, RptLns, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr,
                                    PagGrs, TmpPag, ref TTx, ref Pgn, ref mController, ref NetSum);

                                Trw = new string[Trw.GetUpperBound(0) + 1];
                                Dix = DataFunctions.Dbs_Nxt_Fil(TTYFil, Fi, ref Trw);
                                if (Dix == 0)
                                {
                                    // At end of file, -1 makes the comparison with TChkId fail, so
                                    // the group closes and then the outer loop ends because Dix is
                                    // 0.
                                    InsId = -1;
                                }
                                else
                                {
                                    InsId = MBString.Str_Num_Val(Trw[11]);
                                }
                            }
                            // RptLns[5] is printed with no field list before and after each
                            // subtotal.
                            ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                            Idx = 1;

                            while (Idx <= 4)
                            {
                                // The group subtotal comes from PagGrs, which gathered only this
                                // group's rows.
                                Vrb[Idx] = MBString.Str_Fmt_Num(PagGrs[Idx]);
                                Idx = Idx + 1;
                            }

                            ReportUtilities.Rpt_Wid_Orp("9,10", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                            ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[9], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                            RowLst = "payrec*ttlnet" + GlobalValues.CHR164 + NetSum;
                            ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[10], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RowLst, PrintingUtilities.PageObject.eRowType.SubTotalRow);
                            // Cleared so the next group's net formula starts empty.
                            NetSum = string.Empty;
                            // Adds the subtotal row's GUID to the grand total formula; after two
                            // groups with GUIDs g1 and g2, tSR is "+", CHR167, g1, CHR167, "+",
                            // CHR167, g2, CHR167.
                            tSR = string.Format("{0}{1}{2}{3}{4}", tSR, "+", GlobalValues.CHR167, ReportUtilities.GetLastReportGUID(), GlobalValues.CHR167);
                            ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                        }

                        ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                        Idx = 1;
                        while (Idx <= 4)
                        {
                            Vrb[Idx] = MBString.Str_Fmt_Num(TmpPag[Idx]);
                            Idx = Idx + 1;
                        }

                        ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                        ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[6], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                        // The grand net total refers to the subtotal rows gathered in tSR rather
                        // than to the single rows.
                        RowLst = "payrec*ttlnet" + GlobalValues.CHR164 + tSR;
                        ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[7], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RowLst, PrintingUtilities.PageObject.eRowType.GrandTotalRow);
                        break;
                    case 4:
                        while (Dix != 0)
                        {
                            Application.DoEvents();
                            if (PrintingUtilities.PrintingStopLight.IsRed)
                                return;

                            // Trw[8] is used as a paypst record number, both to look up the post
                            // name and to detect when the post changes.
                            TopPstId = MBString.Str_Num_Val(Trw[8]);
                            TmpPstId = TopPstId;
                            PstNme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paypst", "pstnme", TopPstId.ToString(), "recnum");
                            Vrb[1] = PstNme;
                            // Called with template numbers 8, 5 and 1 before the post heading is
                            // printed.
                            ReportUtilities.Rpt_Wid_Orp("8,5,1", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                            ReportUtilities.Rpt_Usg_Str("payrec*pstnme", RptLns[8], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, PrintingUtilities.PageObject.eRowType.DetailRow);
                            ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                            // Cleared so each post's total only covers its own check groups.
                            TotGrs = new decimal[6];
                            while (TmpPstId == TopPstId)
                            {
                                // Within a post, rows are grouped again by the Trw[11] key.
                                TChkId = MBString.Str_Num_Val(Trw[11]);
                                InsId = TChkId;
                                PagGrs = new decimal[5];
                                // A check group also closes when the post changes, even if Trw[11]
                                // stays the same.
                                while ((TChkId == InsId) && (TmpPstId == TopPstId))
                                {
                                    PayrollReports.Check_Register_PrtPayRec(Vrb, Trw, GlobalValues.RptCk1, ref DupChk, ref TChkId, RptLns, ref Clfx, ref WidNbr,
                                        ref GlobalValues.RptHdr, PagGrs, TmpPag, ref TTx, ref Pgn, ref mController, ref NetSum);

                                    Trw = new string[Trw.GetUpperBound(0) + 1];
                                    Dix = DataFunctions.Dbs_Nxt_Fil(TTYFil, Fi, ref Trw);
                                    if (Dix == 0)
                                    {
                                        InsId = -1;
                                        // Both keys get -1 at end of file, so the inner and middle
                                        // loops close and the outer loop ends because Dix is 0.
                                        TmpPstId = -1;
                                    }
                                    else
                                    {
                                        InsId = MBString.Str_Num_Val(Trw[11]);
                                        TmpPstId = MBString.Str_Num_Val(Trw[8]);
                                    }
                                }

                                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                                Idx = 1;
                                while (Idx <= 4)
                                {
                                    Vrb[Idx] = MBString.Str_Fmt_Num(PagGrs[Idx]);
                                    // Each check subtotal is also added into the post total.
                                    TotGrs[Idx] = TotGrs[Idx] + PagGrs[Idx];
                                    Idx = Idx + 1;
                                }

                                ReportUtilities.Rpt_Wid_Orp("9,10", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[9], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                                RowLst = "payrec*ttlnet" + GlobalValues.CHR164 + NetSum;
                                ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[10], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RowLst, PrintingUtilities.PageObject.eRowType.SubTotalRow);
                                NetSum = string.Empty;
                                // Fetches the GUIDs of the four value cells of the subtotal row
                                // just printed as a comma list, split in order to match the gross,
                                // add, deduction and net columns of that row.
                                RLst = ReportUtilities.GetLastReportGUIDs(4);
                                GrsId = MBString.Str_Nxt_Stx(ref RLst, ",");
                                AddId = MBString.Str_Nxt_Stx(ref RLst, ",");
                                DedId = MBString.Str_Nxt_Stx(ref RLst, ",");
                                NetId = MBString.Str_Nxt_Stx(ref RLst, ",");
                                // Builds one term per column so the post total row can add up its
                                // subtotal cells in each of the four columns.
                                tSR4 = string.Format("{0}{1}{2}{3}{4}", tSR4, "+", GlobalValues.CHR167, GrsId, GlobalValues.CHR167);
                                tSR3 = string.Format("{0}{1}{2}{3}{4}", tSR3, "+", GlobalValues.CHR167, AddId, GlobalValues.CHR167);
                                tSR2 = string.Format("{0}{1}{2}{3}{4}", tSR2, "+", GlobalValues.CHR167, DedId, GlobalValues.CHR167);
                                tSR = string.Format("{0}{1}{2}{3}{4}", tSR, "+", GlobalValues.CHR167, NetId, GlobalValues.CHR167);
                                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                            }
                            ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                            Idx = 1;
                            while (Idx <= 4)
                            {
                                Vrb[Idx] = MBString.Str_Fmt_Num(TotGrs[Idx]);
                                Idx = Idx + 1;
                            }

                            ReportUtilities.Rpt_Wid_Orp("9,11", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                            ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[9], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                            // Joins four column formulas with CHR177. For one post with subtotals
                            // g1 and g2 in the gross column, the first part is payrec*ttlgrs,
                            // CHR164, then the two "+" GUID terms.
                            RowLst = "payrec*ttlgrs" + GlobalValues.CHR164 + tSR4;
                            RowLst = "" + (RowLst + GlobalValues.CHR177) + "payrec*ttladd" + GlobalValues.CHR164 + tSR3;
                            RowLst = "" + (RowLst + GlobalValues.CHR177) + "payrec*ttlded" + GlobalValues.CHR164 + tSR2;
                            RowLst = "" + (RowLst + GlobalValues.CHR177) + "payrec*ttlnet" + GlobalValues.CHR164 + tSR;
                            // Unlike the subtotal rows, no row type is passed for the post total.
                            ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[11], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RowLst);
                            // Cleared so the next post's formulas refer only to its own subtotals.
                            tSR4 = string.Empty;
                            tSR3 = string.Empty;
                            tSR2 = string.Empty;
                            tSR = string.Empty;
                            // The post total row's four GUIDs are kept in tTot through tTot4 for
                            // the grand total.
                            RLst = ReportUtilities.GetLastReportGUIDs(4);
                            GrsId = MBString.Str_Nxt_Stx(ref RLst, ",");
                            AddId = MBString.Str_Nxt_Stx(ref RLst, ",");
                            DedId = MBString.Str_Nxt_Stx(ref RLst, ",");
                            NetId = MBString.Str_Nxt_Stx(ref RLst, ",");
                            tTot4 = string.Format("{0}{1}{2}{3}{4}", tTot4, "+", GlobalValues.CHR167, GrsId, GlobalValues.CHR167);
                            tTot3 = string.Format("{0}{1}{2}{3}{4}", tTot3, "+", GlobalValues.CHR167, AddId, GlobalValues.CHR167);
                            tTot2 = string.Format("{0}{1}{2}{3}{4}", tTot2, "+", GlobalValues.CHR167, DedId, GlobalValues.CHR167);
                            tTot = string.Format("{0}{1}{2}{3}{4}", tTot, "+", GlobalValues.CHR167, NetId, GlobalValues.CHR167);
                            ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                        }
                        ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[5], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                        Idx = 1;
                        while (Idx <= 4)
                        {
                            // The grand total again shows TmpPag, the totals for the whole report.
                            Vrb[Idx] = MBString.Str_Fmt_Num(TmpPag[Idx]);
                            Idx = Idx + 1;
                        }

                        ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                        ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[6], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                        // The grand total formulas add up the post total rows, one term per post
                        // in each column.
                        RowLst = "payrec*ttlgrs" + GlobalValues.CHR164 + tTot4;
                        RowLst = "" + (RowLst + GlobalValues.CHR177) + "payrec*ttladd" + GlobalValues.CHR164 + tTot3;
                        RowLst = "" + (RowLst + GlobalValues.CHR177) + "payrec*ttlded" + GlobalValues.CHR164 + tTot2;
                        RowLst = "" + (RowLst + GlobalValues.CHR177) + "payrec*ttlnet" + GlobalValues.CHR164 + tTot;
                        ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[7], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RowLst);
                        break;
                }

                // The page counters are read before Rpt_End_Rpt and written back after it, so
                // whatever that call does to them is undone.
                Spage = GlobalValues.DspPgn;
                SvSpage = GlobalValues.PagNbr;
                // Closes the register section; the summary below is printed as its own section
                // starting from the header again.
                ReportUtilities.Rpt_End_Rpt(ref Clfx);
                Clfx = GlobalValues.RptHdr;
                // Restores the width worked out from the header at the start.
                WidNbr = SvWidNbr;
                GlobalValues.PagNbr = SvSpage;
                // PgeNxt is kept equal to the restored page number.
                GlobalValues.PgeNxt = GlobalValues.PagNbr;
                GlobalValues.DspPgn = Spage;

                // Runs the same RptSql again into TTYFil for the summary pass, after Rpt_End_Rpt.
                Tmpsize = CBFunctions.Dbs_Qry_Fil("T", CtxId, DataFunctions.GetDataPath(), ref TTXFil, ref GlobalValues.RptSql, ref QryFld, ref TTYFil);
                Trw = new string[Stp + 1];

                Dix = DataFunctions.Dbs_Fst_Fil(TTYFil, out Fi, Trw);

                // TkyLst, kFlg and crlLst are recreated before the summary pass starts its own
                // queries.
                TkyLst = new string[Stp + 1];
                kFlg = new int[11];
                crlLst = new string[11];

                while (Dix != 0)
                {
                    Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed)
                        return;

                    // Only rows with Trw[9] below 4 are counted. Of those, rows with Trw[10] equal
                    // to 5 add Trw[4] to TotNob only, and all others add to TotRep and TotBnk and
                    // have their tmcddd amounts collected.
                    if (MBString.Str_Num_Val(Trw[9]) < 4)
                    {
                        if (MBString.Str_Num_Val(Trw[10]) == 5)
                        {
                            TotNob = TotNob + MBString.Str_Num_Val(Trw[4]);
                        }
                        else
                        {
                            TotRep = TotRep + MBString.Str_Num_Val(Trw[4]);
                            TotBnk = TotBnk + MBString.Str_Num_Val(Trw[7]);
                            TmpX = "tmcddd.clcnum,tmcddd.amount";
                            // InvariantCulture keeps the record number in the SQL text free of
                            // culture-specific number formatting.
                            QrySql = "Select " + TmpX + " from tmcddd Where recnum = " + MBString.Str_Num_Val(Trw[1]).ToString(CultureInfo.InvariantCulture);

                            // Three slots because the query returns two fields, read at indexes 1
                            // and 2.
                            TkyLst = new string[3];
                            kFlg = new int[11];
                            crlLst = new string[11];

                            SubTotCk = CBFunctions.Dbs_Opn_Qry(CtxId, DataFunctions.GetDataPath(), QrySql, TkyLst, ref TmpX, ref QryHdl, ref kFlg, ref crlLst, ref fileCount);
                            // Reset for each record, so the first clcnum of every record that is
                            // not 0 triggers a lookup.
                            tDrt = new decimal(0.0);
                            while (SubTotCk != 0)
                            {
                                Slw = MBString.Str_Num_Val(TkyLst[1]);
                                // SchDed looks up Slw in SchLst and sets Siz. Consecutive rows
                                // with the same clcnum reuse the previous Siz without another
                                // lookup.
                                if (Slw != tDrt)
                                {
                                    PayrollReports.SchDed(ref Siz, SchLst, Slw);
                                }

                                // A Siz above 0 is treated as a match, and the tmcddd amount is
                                // added into column 1 of that payded row.
                                if (Siz > 0)
                                {
                                    SchLst[Siz, 1] = SchLst[Siz, 1] + MBString.Str_Num_Val(TkyLst[2]);
                                }

                                tDrt = Slw;
                                SubTotCk = CBFunctions.Dbs_Nxt_Qry(CtxId, TkyLst, TmpX, QryHdl, kFlg, crlLst);
                            }
                            // Each record's tmcddd cursor is closed before the next row is read,
                            // since QryHdl is reused.
                            SubTotCk = CBFunctions.Dbs_Cls_Qry(ref QryHdl, crlLst);
                        }
                    }

                    Dix = DataFunctions.Dbs_Nxt_Fil(TTYFil, Fi, ref Trw);
                }
                // Prints the gross wage total and keeps its GUID for the gross plus add-ons
                // formula.
                Vrb[1] = MBString.Str_Fmt_Num(TotRep);
                ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs", RptLns[12], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlgrs");
                chrTotRep = ReportUtilities.GetLastReportGUID();

                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[13], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                FldLst = "payded.recnum,payded.clcnme";
                // The add-on section lists payded records of clctyp 2 or 4 in record number order.
                QrySql = "Select " + FldLst + " from payded Where clctyp = 2 or clctyp = 4 Order by recnum";

                TkyLst = new string[3];
                kFlg = new int[11];
                crlLst = new string[11];

                SubTotCk = CBFunctions.Dbs_Opn_Qry(CtxId, DataFunctions.GetDataPath(), QrySql, TkyLst, ref FldLst, ref QryHdl, ref kFlg, ref crlLst, ref fileCount);
                tDrt2 = new decimal(0.0);
                FstOccur = true;
                chrTotNet = string.Empty;
                chrTotGrs = string.Empty;
                while (SubTotCk != 0)
                {
                    tDrt3 = MBString.Str_Num_Val(TkyLst[1]);
                    Slw = tDrt3;
                    // The lookup is skipped when the record number equals the previous one, and
                    // Siz is reused.
                    if (tDrt3 != tDrt2)
                    {
                        PayrollReports.SchDed(ref Siz, SchLst, Slw);
                    }
                    if (Siz > 0)
                    {
                        // Math.Abs lets negative amounts print too; only payded records with
                        // nothing gathered are skipped.
                        if (Math.Abs(SchLst[Siz, 1]) > new decimal(0.0))
                        {
                            Vrb[1] = TkyLst[2];
                            Vrb[2] = MBString.Str_Fmt_Num(SchLst[Siz, 1]);
                            TotAdd = TotAdd + SchLst[Siz, 1];

                            ReportUtilities.Rpt_Usg_Str("payrec*addons,payrec*addamt", RptLns[14], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*addamt");

                            // The first printed row's GUID goes into chrTotNet and is not changed
                            // again; chrTotGrs ends up holding the last row's GUID.
                            if (FstOccur)
                            {
                                chrTotNet = ReportUtilities.GetLastReportGUID();
                                chrTotGrs = chrTotNet;
                                FstOccur = false;
                            }
                            else
                            {
                                chrTotGrs = ReportUtilities.GetLastReportGUID();
                            }
                        }
                        tDrt2 = tDrt3;
                    }
                    SubTotCk = CBFunctions.Dbs_Nxt_Qry(CtxId, TkyLst, FldLst, QryHdl, kFlg, crlLst);
                }

                SubTotCk = CBFunctions.Dbs_Cls_Qry(ref QryHdl, crlLst);
                Vrb[1] = MBString.Str_Fmt_Num(TotAdd);
                ReportUtilities.Rpt_Wid_Orp("15,16", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[15], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                chrCurTotRow = string.Empty;
                // With rows g1 to g3 the formula is payrec*addttl, CHR164, Sum(, CHR167 g1 CHR167,
                // "..", CHR167 g3 CHR167, ")". With no rows printed, no formula is passed.
                if (chrTotNet.Length > 0)
                {
                    chrCurTotRow = "payrec*addttl" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + chrTotNet + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + chrTotGrs + GlobalValues.CHR167 + ")";
                }
                ReportUtilities.Rpt_Usg_Str("payrec*addttl", RptLns[16], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*addttl", chrCurTotRow);
                // Kept so the gross plus add-ons row can refer to this total.
                chrTotAdd = ReportUtilities.GetLastReportGUID();

                ReportUtilities.Rpt_Wid_Orp("17,18", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                // The value shown is gross wages plus add-ons.
                Vrb[1] = MBString.Str_Fmt_Num(TotRep + TotAdd);
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[17], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                // The formula adds the gross wage row and the add-on total row by their GUIDs,
                // matching the value in Vrb[1].
                chrGrsPCUM = "payrec*grsadd" + GlobalValues.CHR164 + GlobalValues.CHR167 + chrTotRep + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + chrTotAdd + GlobalValues.CHR167;
                ReportUtilities.Rpt_Usg_Str("payrec*grsadd", RptLns[18], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*grsadd", chrGrsPCUM);
                // Used again in the total payroll formula.
                chrTotGrs2 = ReportUtilities.GetLastReportGUID();
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[19], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Wid_Orp("20,21", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[20], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                FldLst = "payded.recnum,payded.clcnme";
                // The deduction section takes clctyp 1, 4 and 6. Because clctyp 4 is also in the
                // add-on list, those amounts count in both TotAdd and TotDed.
                QrySql = "Select " + FldLst + " from payded Where clctyp = 1 or clctyp = 4 Or clctyp = 6 Order by recnum";

                TkyLst = new string[3];
                kFlg = new int[11];
                crlLst = new string[11];

                SubTotCk = CBFunctions.Dbs_Opn_Qry(CtxId, DataFunctions.GetDataPath(), QrySql, TkyLst, ref FldLst, ref QryHdl, ref kFlg, ref crlLst, ref fileCount);
                // The first and last GUID tracking starts over for this section.
                tDrt2 = new decimal(0.0);
                FstOccur = true;
                chrTotNet = string.Empty;
                chrTotGrs = string.Empty;
                while (SubTotCk != 0)
                {
                    tDrt3 = MBString.Str_Num_Val(TkyLst[1]);
                    Slw = tDrt3;
                    if (tDrt3 != tDrt2)
                    {
                        PayrollReports.SchDed(ref Siz, SchLst, Slw);
                    }
                    if (Siz > 0)
                    {
                        if (Math.Abs(SchLst[Siz, 1]) > new decimal(0.0))
                        {
                            Vrb[1] = TkyLst[2];
                            Vrb[2] = MBString.Str_Fmt_Num(SchLst[Siz, 1]);
                            // Only amounts that are printed are added to TotDed.
                            TotDed = TotDed + SchLst[Siz, 1];
                            ReportUtilities.Rpt_Usg_Str("payrec*dednme,payrec*dedamt", RptLns[21], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*dedamt");

                            if (FstOccur)
                            {
                                chrTotNet = ReportUtilities.GetLastReportGUID();
                                chrTotGrs = chrTotNet;
                                FstOccur = false;
                            }
                            else
                            {
                                chrTotGrs = ReportUtilities.GetLastReportGUID();
                            }
                        }
                        tDrt2 = tDrt3;
                    }
                    SubTotCk = CBFunctions.Dbs_Nxt_Qry(CtxId, TkyLst, FldLst, QryHdl, kFlg, crlLst);
                }

                SubTotCk = CBFunctions.Dbs_Cls_Qry(ref QryHdl, crlLst);
                Vrb[1] = MBString.Str_Fmt_Num(TotDed);
                ReportUtilities.Rpt_Wid_Orp("22,23,24,25", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[22], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                chrCurTotRow = string.Empty;
                // Gives the deduction total a Sum formula over the first to last printed deduction
                // rows, or none when none printed.
                if (chrTotNet.Length > 0)
                {
                    chrCurTotRow = "payrec*ttlded" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + chrTotNet + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + chrTotGrs + GlobalValues.CHR167 + ")";
                }
                ReportUtilities.Rpt_Usg_Str("payrec*ttlded", RptLns[23], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlded", chrCurTotRow);
                // TotBnk, gathered from Trw[7] during the summary pass, is shown as net pay.
                Vrb[1] = MBString.Str_Fmt_Num(TotBnk);
                ReportUtilities.Rpt_Usg_Str("payrec*netpay", RptLns[24], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*netpay");
                chrNetPCUM = ReportUtilities.GetLastReportGUID();
                // TotNob holds the Trw[4] amounts of rows whose Trw[10] was 5.
                Vrb[1] = MBString.Str_Fmt_Num(TotNob);
                ReportUtilities.Rpt_Usg_Str("payrec*advanc", RptLns[25], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*advanc");
                chrAdvPCUM = ReportUtilities.GetLastReportGUID();
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[26], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                // Net pay plus advances, with the formula adding the two rows just printed.
                Vrb[1] = MBString.Str_Fmt_Num(TotNob + TotBnk);

                rStr = "payrec*netadv" + GlobalValues.CHR164 + GlobalValues.CHR167 + chrNetPCUM + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + chrAdvPCUM + GlobalValues.CHR167;
                ReportUtilities.Rpt_Usg_Str("payrec*netadv", RptLns[27], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*netadv", rStr);

                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[28], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);

                ReportUtilities.Rpt_Wid_Orp("29,30", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[29], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, PrintingUtilities.PageObject.eRowType.DetailRow);

                FldLst = "payded.recnum,payded.clcnme";
                // The overhead section takes clctyp 3 and 7.
                QrySql = "Select " + FldLst + " from payded Where clctyp = 3 or clctyp = 7 Order by recnum";

                TkyLst = new string[3];
                kFlg = new int[11];
                crlLst = new string[11];

                SubTotCk = CBFunctions.Dbs_Opn_Qry(CtxId, DataFunctions.GetDataPath(), QrySql, TkyLst, ref FldLst, ref QryHdl, ref kFlg, ref crlLst, ref fileCount);
                // The first and last GUID tracking starts over for this section.
                tDrt2 = new decimal(0.0);
                FstOccur = true;
                chrTotNet = string.Empty;
                chrTotGrs = string.Empty;
                while (SubTotCk != 0)
                {
                    tDrt3 = MBString.Str_Num_Val(TkyLst[1]);
                    Slw = tDrt3;
                    if (tDrt3 != tDrt2)
                    {
                        PayrollReports.SchDed(ref Siz, SchLst, Slw);
                    }
                    if (Siz > 0)
                    {
                        if (Math.Abs(SchLst[Siz, 1]) > new decimal(0.0))
                        {
                            Vrb[1] = TkyLst[2];
                            Vrb[2] = MBString.Str_Fmt_Num(SchLst[Siz, 1]);
                            // Only amounts that are printed are added to TtlOvr.
                            TtlOvr = TtlOvr + SchLst[Siz, 1];
                            ReportUtilities.Rpt_Usg_Str("payrec*ovrhed,payrec*ovramt", RptLns[30], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ovramt");

                            if (FstOccur)
                            {
                                chrTotNet = ReportUtilities.GetLastReportGUID();
                                chrTotGrs = chrTotNet;
                                FstOccur = false;
                            }
                            else
                            {
                                chrTotGrs = ReportUtilities.GetLastReportGUID();
                            }
                        }
                        tDrt2 = tDrt3;
                    }
                    SubTotCk = CBFunctions.Dbs_Nxt_Qry(CtxId, TkyLst, FldLst, QryHdl, kFlg, crlLst);
                }

                SubTotCk = CBFunctions.Dbs_Cls_Qry(ref QryHdl, crlLst);
                ReportUtilities.Rpt_Wid_Orp("31,32,33,34", RptLns, GlobalValues.RptHdr, ref Clfx, ref WidNbr);

                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[31], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                // Vrb[1] is set after RptLns[31] is printed and before the overhead total row.
                Vrb[1] = MBString.Str_Fmt_Num(TtlOvr);
                chrCurTotRow = string.Empty;
                if (chrTotNet.Length > 0)
                {
                    chrCurTotRow = "payrec*ttlovr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + chrTotNet + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + chrTotGrs + GlobalValues.CHR167 + ")";

                }

                ReportUtilities.Rpt_Usg_Str("payrec*ttlovr", RptLns[32], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlovr", chrCurTotRow);

                // TmpX now holds the overhead total row's GUID for the formula below.
                TmpX = ReportUtilities.GetLastReportGUID();
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[33], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                // Total payroll is gross wages plus add-ons plus overhead, and its formula adds
                // the gross plus add-ons row and the overhead total row.
                Vrb[1] = MBString.Str_Fmt_Num(TotRep + TotAdd + TtlOvr);
                rStr = "payrec*ttlpyr" + GlobalValues.CHR164 + GlobalValues.CHR167 + chrTotGrs2 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + TmpX + GlobalValues.CHR167;
                ReportUtilities.Rpt_Usg_Str("payrec*ttlpyr", RptLns[34], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr, "payrec*ttlpyr", rStr);

                // DupChk is -1 only if Check_Register_PrtPayRec set it during the first pass.
                if (DupChk == -1)
                {
                    ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[28], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[35], Vrb, ref Clfx, ref WidNbr, ref GlobalValues.RptHdr);
                }

                // Closes the summary section.
                ReportUtilities.Rpt_End_Rpt(ref Clfx);
            }
            catch (CustomErrorException myError)
            {
                throw myError;
            }
            catch (NoRecordsFoundException myError)
            {
                throw myError;
            }
            catch (Exception myError)
            {
                // Any other failure is wrapped with the method name in front of the original
                // message.
                throw new CustomErrorException("Error in Rpt05010221. " + myError.Message);
            }
        }

    }
}
