/*
 * Builds a multi-section detail report from the subcon table, one block per distinct key value in
 * column 1 of the main query. The main query, narrowed to status <> 2 and ordered by
 * subcon.recnum, is written to a query file and read one record at a time. For each new key,
 * nested queries are opened, stepped and closed in turn for sbcnln lines, changes with chgsts = 1,
 * optionally changes with chgsts 2–4, and acpinv invoices. Running decimal totals are printed
 * alongside formula text that points at earlier emitted rows. RptTtl and RptMaxRows are threaded
 * by ref through every output call, and RptCk2 decides whether the report ends after each key or
 * once at the end.
 */
using System;
using ZalriRix.DB;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {

        /// <summary>
        /// Emits output only through ReportUtilities calls and returns nothing. RptLns is indexed
        /// from 1 up to 25, so it needs at least 26 entries. The controller is stored in the shared
        /// mDrillDownController field before any work starts.
        /// </summary>
        public static void Rpt06070431(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {

            // The sub-query buffers are reallocated before every nested query. ScrRec is used from
            // index 1 upward and its slot 0 is never read.
            int[] ColNum2_Index = new int[11];
            string[] ScrRec2 = new string[5];
            string[] ColBuf2_Index = new string[11];
            string[] ScrRec = new string[11];
            string CurRow = "";
            int CurRowIdx = 0;
            int DtlRowIdx = 0;
            string RptTtl = "", RptHdr = "", RptFld = "";
            string KeyField = "";
            int RptMaxRows = 0;
            string Csc1, Csc1Nme;
            // For each key, rds is taken from column 7 and ork from column 8. RptTtlRc1 sums
            // changes with chgsts 1, RptTtlRc13 sums changes with chgsts 2–4, RptTtlRc2 sums
            // invoice amounts and RptTtlRc3 sums invoice balances.
            decimal rds = 0, ork = 0, RptTtlRc1 = 0, RptTtlRc13 = 0, RptTtlRc2 = 0, RptTtlRc3 = 0;
            decimal CdeNum, TypNum, InvAmt, CmpAmt, InvBal;
            string RptKey = "", RptSql = "", RecNumFld, KeyVal = "";
            string CdeNme = "", TypNme = "", Rst, b;
            string DexStr3, DexStr4, DexStr5, DexStr6, DexStr7, DexStr8;
            int RptQcr = 0;
            int QryNbr = 0;
            int AprBtcHdr = 0;
            string RgnDsn = "", RptFll = "", QryFil = "";
            int Cnt, RctRdn, RctSts, RctNbr = 0, RgnFld;

            mDrillDownController = drillDownController;
            try
            {
                // RptTtl starts as the header text, and the output calls receive it by ref so they
                // can extend it.
                RptTtl = GlobalValues.RptHdr;
                RptHdr = GlobalValues.RptHdr;
                // Reads the local copy of the header one line at a time. Field 3 of each
                // tab-separated line is added to RptMaxRows, and the rest of the line is dropped
                // up to CrtLnf. For example, header lines whose third fields are "2" and "3" give
                // RptMaxRows = 5. GlobalValues.RptHdr itself is left as it was.
                while ((RptHdr.Length > 0))
                {
                    RptMaxRows = (int)(RptMaxRows + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr, "\t"))); MBString.Str_Nxt_Str(2, ref RptHdr, GlobalValues.CrtLnf);
                }

                // Saves the header row count so it can be restored each time the report is ended
                // per key.
                AprBtcHdr = RptMaxRows;
                // The text is checked for WHERE without regard to case. The status filter is then
                // joined with And or Where to match. GlobalValues.RptSql is changed in place, so
                // the filter and ordering become part of the shared query text.
                if ((GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0))
                {
                    GlobalValues.RptSql = (GlobalValues.RptSql + " And subcon.status <> 2");
                }
                else
                {
                    GlobalValues.RptSql = (GlobalValues.RptSql + " Where subcon.status <> 2");
                }

                // A new block is started only when column 1 differs from the previous record, so
                // this ordering decides which records fall together.
                GlobalValues.RptSql = (GlobalValues.RptSql + " Order By subcon.recnum");
                // Extends the selected fields with the cost-code, line, change and invoice
                // columns, then appends the calculated and where fields from StandardReports.
                RptFld = (GlobalValues.AllFld + ",cstcde.cdenme,cstcde.typnme,sbcnln.dscrpt,sbcnln.cstcde,sbcnln.csttyp,sbcnln.amount,sbcgln.recnum,sbcgln.chgnum,sbcgln.dscrpt,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.vndctc,sbcgln.chgsts,acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.ctcnum,acpinv.status,acpinv.invtyp");
                RptFld += StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();

                // When Rpt_Chk_Scr returns -1, the stop light is set and the method returns before
                // any query runs.
                if ((StandardReports.Rpt_Chk_Scr(ref RptFld) == -1))
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Runs the main query into a file. It returns the row count and sets RptFll (the
                // field list) and QryFil (the file path) by ref.
                Cnt = DB.CBFunctions.Dbs_Qry_Fil("T", RctNbr, DataFunctions.GetDataPath(), ref RgnDsn, ref GlobalValues.RptSql, ref RptFll, ref QryFil);
                // The field count is one more than the number of commas in RptFll. RcdDta gets one
                // extra slot so that fields fit at indexes 1..RgnFld; for example, "a,b,c" gives 3
                // fields and an array of 4.
                RgnFld = MBString.Str_Ins_Cnt(RptFll, ",") + 1;
                string[] RcdDta = new string[RgnFld + 1];
                // With no rows, the query file is deleted, the stop light is set, and
                // NoRecordsFoundException is thrown. The catch below rethrows it unchanged.
                if ((Cnt == 0))
                {
                    FileUtilities.MBFile.Fil_Kil_Fle(QryFil); PrintingUtilities.PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Reads the first record into RcdDta and sets RctRdn. The loop runs while the
                // returned status is nonzero.
                RctSts = DataFunctions.Dbs_Fst_Fil(QryFil, out RctRdn, RcdDta);
                while ((RctSts != 0))
                {
                    // Lets the UI process pending messages between records. A stop request sets
                    // IsRed, which makes the method return without calling Rpt_End_Rpt.
                    System.Windows.Forms.Application.DoEvents();
                    if ((PrintingUtilities.PrintingStopLight.IsRed))
                        return;

                    // The comparison key is column 1 after Str_Pad_Wrd with 15 and upper-casing.
                    // Because of this, values that differ only in letter case count as the same
                    // key.
                    CurRow = MBString.Str_Pad_Wrd(RcdDta[1], 15).ToUpper();
                    ScrRec[1] = CurRow;

                    // Setting CurRowIdx to -1 marks that this record opened a new block. The check
                    // after the next read uses it to decide whether to end the report per key.
                    CurRowIdx = 0;
                    if ((CurRow != KeyVal))
                    {
                        CurRowIdx = -1;
                        KeyVal = CurRow;
                        // rds filters the sbcnln lines (by recnum) and both change queries (by
                        // vndctc). ork is the base amount that every later total adds to.
                        rds = MBString.Str_Num_Val(RcdDta[7]);
                        ork = MBString.Str_Num_Val(RcdDta[8]);
                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                        // ScrRec[1] is reset to the raw column 1 for display, replacing the
                        // upper-cased key. Slots 2 and 3 join columns 2–3 and 4–5 with a space.
                        ScrRec[1] = RcdDta[1]; ScrRec[2] = RcdDta[2] + " " + RcdDta[3];
                        ScrRec[3] = RcdDta[4] + " " + RcdDta[5];
                        ReportUtilities.Rpt_Usg_Str("subcon.ctcnum,subcon*jobnme,subcon*vndnme", RptLns[1], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);

                        // Gets the detail rows for the line just written, with DtlRowIdx by ref.
                        // The three CodedReportMiracleWorker calls then tie the recnum drill-down
                        // fields to the ctcnum, jobnme and vndnme fields of RptLns[1]. Only the
                        // first call also passes rds.
                        b = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptTtl, ref DtlRowIdx);
                        ReportUtilities.CodedReportMiracleWorker(@RptLns[1], b, mDrillDownController, ref DtlRowIdx, "subcon.recnum", "subcon.ctcnum", "", "", true, rds.ToString());
                        ReportUtilities.CodedReportMiracleWorker(@RptLns[1], b, mDrillDownController, ref DtlRowIdx, "actrec.recnum", "subcon*jobnme", "", "", true);
                        ReportUtilities.CodedReportMiracleWorker(@RptLns[1], b, mDrillDownController, ref DtlRowIdx, "actpay.recnum", "subcon*vndnme", "", "", true);
                        RptKey = "sbcnln.dscrpt,sbcnln.cstcde,sbcnln.csttyp,sbcnln.amount";
                        // The line-item query selects the four RptKey columns for lines whose
                        // recnum equals rds.
                        RptSql = "Select " + RptKey + " from sbcnln Where sbcnln.recnum = " + rds + " Order By sbcnln.recnum";
                        // Fresh buffers are allocated for this query. ScrRec2 has 5 slots so that
                        // the four selected columns fill indexes 1..4.
                        ColNum2_Index = new int[11];
                        ScrRec2 = new string[5];
                        ColBuf2_Index = new string[11];
                        // Every nested query follows the same order: Dbs_Opn_Qry returns nonzero
                        // when a row is ready, Dbs_Nxt_Qry advances, and Dbs_Cls_Qry releases
                        // RptQcr. RptQcr is shared by all of them, so each query must be closed
                        // before the next one opens.
                        RctNbr = DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), RptSql, ScrRec2, ref RptKey, ref RptQcr, ref ColNum2_Index, ref ColBuf2_Index, ref QryNbr);

                        // DexStr keeps the reference of the first row emitted in the loop and
                        // DexStr2 the latest, so together they bracket the rows printed. An empty
                        // DexStr after the loop means no rows were printed.
                        bool isFirst = true;
                        string DexStr = string.Empty, DexStr2 = string.Empty;
                        while ((RctNbr != 0))
                        {
                            ScrRec[1] = ScrRec2[1];
                            Csc1 = DataFunctions.GetDataPath();
                            RecNumFld = "cstcde"; KeyField = "cdenme";
                            // The numeric value of column 2 is looked up as a recnum in cstcde to
                            // get cdenme. It is displayed as the code, two spaces, then the name;
                            // the type in column 3 is resolved the same way through csttyp.
                            CdeNum = MBString.Str_Num_Val(ScrRec2[2]);
                            CdeNme = DB.CBFunctions.Dbs_Get_Fld(Csc1, RecNumFld, KeyField, CdeNum.ToString(), "recnum");
                            ScrRec[2] = ScrRec2[2].Trim() + "  " + CdeNme;
                            Csc1Nme = DataFunctions.GetDataPath();
                            RecNumFld = "csttyp"; KeyField = "typnme";
                            TypNum = MBString.Str_Num_Val(ScrRec2[3]);
                            TypNme = DB.CBFunctions.Dbs_Get_Fld(Csc1Nme, RecNumFld, KeyField, TypNum.ToString(), "recnum");
                            ScrRec[3] = ScrRec2[3].Trim() + "  " + TypNme;
                            ScrRec[4] = ScrRec2[4];
                            // The final argument names sbcnln*amount as this line's numeric field.
                            ReportUtilities.Rpt_Usg_Str("sbcgln.dscrpt,subcon*cstcde,subcon*csttyp,sbcnln*amount", RptLns[2], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "sbcnln*amount");
                            if ((isFirst))
                            {
                                // Wraps the reference returned by GetLastReportGUID in CHR167
                                // markers. That reference points at the row Rpt_Usg_Str has just
                                // written.
                                DexStr = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167; DexStr2 = DexStr; isFirst = false;
                            }
                            else
                            {
                                DexStr2 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            }

                            RctNbr = DB.CBFunctions.Dbs_Nxt_Qry(0, ScrRec2, RptKey, RptQcr, ColNum2_Index, ColBuf2_Index);
                        }

                        // Closes the line-item query, then writes the section total. Its value is
                        // raw column 8, the same column that gives ork.
                        RctNbr = DB.CBFunctions.Dbs_Cls_Qry(ref RptQcr, ColBuf2_Index);
                        ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                        ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[3], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        ScrRec[1] = RcdDta[8];
                        Rst = string.Empty;
                        // The SUM(first:last) formula text is attached only when at least one line
                        // was printed; otherwise Rst stays empty.
                        if ((DexStr.Length > 0))
                        {
                            Rst = "sbcnln*amount" + GlobalValues.CHR164 + "SUM(" + DexStr + ":" + DexStr2 + ")";
                        }

                        ReportUtilities.Rpt_Usg_Str("sbcnln*amount", RptLns[4], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "sbcnln*amount", Rst);
                        //' adding actual subcon amount
                        DexStr4 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // DexStr4 now refers to the line-item total row. The newcon and orgcon
                        // formulas use it later.
                        ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[14], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Wid_Orp("5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                        ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[5], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[6], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        // The approved-change total restarts at zero for each key.
                        RptTtlRc1 = 0;
                        RptKey = "sbcgln.recnum,sbcgln.chgnum,sbcgln.dscrpt,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc";
                        // Approved changes: sbcgln rows with vndctc = rds and chgsts = 1, joined
                        // to prmchg rows with status < 5. ScrRec2 below has 7 slots for the six
                        // columns.
                        RptSql = "Select " + RptKey + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + rds + " And sbcgln.chgsts = 1 And prmchg.status < 5 Order By sbcgln.recnum";
                        ScrRec2 = new string[7];
                        ColBuf2_Index = new string[11];
                        ColNum2_Index = new int[11];
                        RctNbr = DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), RptSql, ScrRec2, ref RptKey, ref RptQcr, ref ColNum2_Index, ref ColBuf2_Index, ref QryNbr);
                        isFirst = true;
                        DexStr = string.Empty;
                        DexStr2 = string.Empty;
                        while ((RctNbr != 0))
                        {
                            ScrRec[1] = ScrRec2[1];
                            ScrRec[2] = ScrRec2[2];
                            ScrRec[3] = ScrRec2[3];
                            Csc1 = DataFunctions.GetDataPath();
                            RecNumFld = "cstcde"; KeyField = "cdenme";
                            // In this query the cost code and type are in columns 4 and 5, not 2
                            // and 3 as in the line-item query.
                            CdeNum = MBString.Str_Num_Val(ScrRec2[4]);
                            CdeNme = DB.CBFunctions.Dbs_Get_Fld(Csc1, RecNumFld, KeyField, CdeNum.ToString(), "recnum");
                            ScrRec[4] = ScrRec2[4].Trim() + "  " + CdeNme;
                            Csc1Nme = DataFunctions.GetDataPath();
                            RecNumFld = "csttyp"; KeyField = "typnme";
                            TypNum = MBString.Str_Num_Val(ScrRec2[5]);
                            TypNme = DB.CBFunctions.Dbs_Get_Fld(Csc1Nme, RecNumFld, KeyField, TypNum.ToString(), "recnum");
                            ScrRec[5] = ScrRec2[5].Trim() + "  " + TypNme;
                            ScrRec[6] = ScrRec2[6];
                            ReportUtilities.Rpt_Usg_Str("prmchg*recnum,prmchg*ordnum,prmchg*dscrpt,prmchg*cstcde,prmchg*csttyp,prmchg*chgttl", RptLns[7], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "prmchg*chgttl");
                            if ((isFirst))
                            {
                                DexStr = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167; DexStr2 = DexStr; isFirst = false;
                            }
                            else
                            {
                                DexStr2 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            }

                            b = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, RptTtl, ref DtlRowIdx);
                            ReportUtilities.CodedReportMiracleWorker(@RptLns[7], b, mDrillDownController, ref DtlRowIdx, "prmchg.recnum", "prmchg*recnum", "", "", false);
                            // Adds column 6 (bdgprc) to the running total; for example, 100.00
                            // then 250.50 gives 350.50.
                            RptTtlRc1 = MBString.Str_Num_Val(ScrRec2[6]) + RptTtlRc1;
                            RctNbr = DB.CBFunctions.Dbs_Nxt_Qry(0, ScrRec2, RptKey, RptQcr, ColNum2_Index, ColBuf2_Index);
                        }

                        RctNbr = DB.CBFunctions.Dbs_Cls_Qry(ref RptQcr, ColBuf2_Index);
                        ReportUtilities.Rpt_Wid_Orp("8,9,10", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                        ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[8], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        // The printed value is the running total, and the formula sums the rows
                        // bracketed by DexStr and DexStr2 when any exist.
                        ScrRec[1] = MBString.Str_Fmt_Cur(RptTtlRc1);
                        Rst = string.Empty;
                        if ((DexStr.Length > 0))
                        {
                            Rst = "prmchg*chgttl" + GlobalValues.CHR164 + "SUM(" + DexStr + ":" + DexStr2 + ")";
                        }

                        ReportUtilities.Rpt_Usg_Str("prmchg*chgttl", RptLns[9], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "prmchg*chgttl", Rst);
                        // DexStr3 refers to the approved-change total row.
                        DexStr3 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // New contract is ork + RptTtlRc1; for example, 1000 + 350.50 = 1350.50.
                        // Its formula adds the approved-change total row to the line-item total
                        // row.
                        ScrRec[1] = MBString.Str_Fmt_Cur(RptTtlRc1 + ork);
                        Rst = "prmchg*newcon" + GlobalValues.CHR164 + DexStr3 + "+" + DexStr4;
                        ReportUtilities.Rpt_Usg_Str("prmchg*newcon", RptLns[10], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "prmchg*newcon", Rst);
                        // DexStr5 refers to the new-contract row and is reused by the conbal,
                        // newcon and opncon formulas.
                        DexStr5 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // DexStr6 is cleared so that the open balance later adds the open-change
                        // row only when the section below ran for this key.
                        DexStr6 = string.Empty;
                        ReportUtilities.Rpt_Usg_Str("", RptLns[14], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        // When RptCk1 is 1, a second change section lists rows with chgsts between
                        // 2 and 4. Its layout and lookups match the approved section.
                        if ((GlobalValues.RptCk1 == 1))
                        {
                            RptTtlRc13 = 0;
                            ReportUtilities.Rpt_Wid_Orp("11,6,7,12,13", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                            ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[11], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[6], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                            RptKey = "sbcgln.recnum,sbcgln.chgnum,sbcgln.dscrpt,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc";
                            RptSql = "Select " + RptKey + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + rds + " And sbcgln.chgsts Between 2 And 4 And prmchg.status < 5 Order By sbcgln.recnum";
                            ScrRec2 = new string[7];
                            ColBuf2_Index = new string[11];
                            ColNum2_Index = new int[11];
                            RctNbr = DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), RptSql, ScrRec2, ref RptKey, ref RptQcr, ref ColNum2_Index, ref ColBuf2_Index, ref QryNbr);
                            isFirst = true;
                            DexStr = string.Empty;
                            DexStr2 = string.Empty;
                            while ((RctNbr != 0))
                            {
                                ScrRec[1] = ScrRec2[1];
                                ScrRec[2] = ScrRec2[2];
                                ScrRec[3] = ScrRec2[3];
                                Csc1 = DataFunctions.GetDataPath();
                                RecNumFld = "cstcde"; KeyField = "cdenme";
                                CdeNum = MBString.Str_Num_Val(ScrRec2[4]);
                                CdeNme = DB.CBFunctions.Dbs_Get_Fld(Csc1, RecNumFld, KeyField, CdeNum.ToString(), "recnum");
                                ScrRec[4] = ScrRec2[4].Trim() + "  " + CdeNme;
                                Csc1Nme = DataFunctions.GetDataPath();
                                RecNumFld = "csttyp"; KeyField = "typnme";
                                CdeNum = MBString.Str_Num_Val(ScrRec2[5]);
                                TypNme = DB.CBFunctions.Dbs_Get_Fld(Csc1Nme, RecNumFld, KeyField, CdeNum.ToString(), "recnum");
                                ScrRec[5] = ScrRec2[5].Trim() + "  " + TypNme;
                                ScrRec[6] = ScrRec2[6];
                                ReportUtilities.Rpt_Usg_Str("prmchg*recnum,prmchg*ordnum,prmchg*dscrpt,prmchg*cstcde,prmchg*csttyp,prmchg*chgttl", RptLns[7], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "prmchg*chgttl");
                                if ((isFirst))
                                {
                                    DexStr = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167; DexStr2 = DexStr; isFirst = false;
                                }
                                else
                                {
                                    DexStr2 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                }

                                b = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, RptTtl, ref DtlRowIdx);
                                ReportUtilities.CodedReportMiracleWorker(@RptLns[7], b, mDrillDownController, ref DtlRowIdx, "prmchg.recnum", "prmchg*recnum", "", "", false);
                                // RptTtlRc13 is reset and read only inside RptCk1 == 1 branches.
                                RptTtlRc13 = MBString.Str_Num_Val(ScrRec2[6]) + RptTtlRc13;
                                RctNbr = DB.CBFunctions.Dbs_Nxt_Qry(0, ScrRec2, RptKey, RptQcr, ColNum2_Index, ColBuf2_Index);
                            }

                            RctNbr = DB.CBFunctions.Dbs_Cls_Qry(ref RptQcr, ColBuf2_Index);
                            ReportUtilities.Rpt_Wid_Orp("8,12,13", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                            ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[8], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                            ScrRec[1] = MBString.Str_Fmt_Cur(RptTtlRc13);
                            Rst = string.Empty;
                            if ((DexStr.Length > 0))
                            {
                                Rst = "prmchg*opnchg" + GlobalValues.CHR164 + "SUM(" + DexStr + ":" + DexStr2 + ")";
                            }

                            ReportUtilities.Rpt_Usg_Str("prmchg*opnchg", RptLns[12], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "prmchg*opnchg", Rst);
                            DexStr6 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            // Open contract is ork + RptTtlRc1 + RptTtlRc13. Its formula adds the
                            // open-change total row (DexStr6) to the new-contract row (DexStr5).
                            ScrRec[1] = MBString.Str_Fmt_Cur(RptTtlRc1 + ork + RptTtlRc13);
                            Rst = "prmchg*opncon" + GlobalValues.CHR164 + DexStr6 + "+" + DexStr5;
                            ReportUtilities.Rpt_Usg_Str("prmchg*opncon", RptLns[13], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "prmchg*opncon", Rst);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[14], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        }

                        ReportUtilities.Rpt_Wid_Orp("15,16,17,18,19,20,21", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[15], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[16], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        // The Canada version selects subttl in place of invttl. Column 5 still
                        // receives it.
                        RptKey = "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.invbal,acpinv.cmpamt";
                        if (GlobalValues.IsCanadaVersion)
                        {
                            RptKey = RptKey.Replace("acpinv.invttl", "acpinv.subttl");
                        }

                        // Invoices are matched by upper-cased ctcnum against KeyVal, with single
                        // quotes doubled inside the literal. Rows with status 5 or more and invtyp
                        // 2 are left out.
                        RptSql = "Select " + RptKey + " from acpinv Where Ucase$(acpinv.ctcnum) = '" + KeyVal.Replace("'", "''") + " ' And acpinv.status < 5 and acpinv.invtyp <> 2 order by acpinv.recnum";
                        ScrRec2 = new string[8];
                        ColBuf2_Index = new string[2];
                        ColNum2_Index = new int[2];
                        RctNbr = DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), RptSql, ScrRec2, ref RptKey, ref RptQcr, ref ColNum2_Index, ref ColBuf2_Index, ref QryNbr);
                        RptTtlRc2 = 0;
                        RptTtlRc3 = 0;

                        isFirst = true;
                        DexStr = string.Empty;
                        DexStr2 = string.Empty;
                        while ((RctNbr != 0))
                        {
                            // Columns 5, 6 and 7 are the amount, balance and cmpamt. Outside the
                            // Canada version cmpamt is added to both the amount and the balance;
                            // for example, invttl 900, invbal 400 and cmpamt 100 give InvAmt 1000
                            // and InvBal 500.
                            InvAmt = MBString.Str_Num_Val(ScrRec2[5]);
                            CmpAmt = MBString.Str_Num_Val(ScrRec2[7]);
                            InvBal = MBString.Str_Num_Val(ScrRec2[6]);
                            if ((!GlobalValues.IsCanadaVersion))
                            {
                                InvAmt += CmpAmt;
                                InvBal += CmpAmt;
                            }

                            ScrRec[1] = ScrRec2[1];
                            ScrRec[2] = ScrRec2[2];
                            ScrRec[3] = ScrRec2[3];
                            ScrRec[4] = ScrRec2[4];
                            ScrRec[5] = MBString.Str_Fmt_Num(InvAmt);
                            // Values come from acpinv but are written under acrinv field names,
                            // with the amount formatted by Str_Fmt_Num.
                            ReportUtilities.Rpt_Usg_Str("acrinv*recnum,acrinv*invnum,acrinv*invdte,acrinv*dscrpt,acrinv*amount", RptLns[17], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "acrinv*amount");
                            if ((isFirst))
                            {
                                DexStr = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167; DexStr2 = DexStr; isFirst = false;
                            }
                            else
                            {
                                DexStr2 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            }
                            b = ReportUtilities.GetBottomDetailRows(RptLns[17] + GlobalValues.CrtLnf, RptTtl, ref DtlRowIdx);
                            ReportUtilities.CodedReportMiracleWorker(@RptLns[17], b, mDrillDownController, ref DtlRowIdx, "acpinv.recnum", "acrinv*recnum", "", "", false);
                            // Both totals use the adjusted amounts, so the cmpamt adjustment
                            // carries into every summary figure.
                            RptTtlRc2 += InvAmt;
                            RptTtlRc3 += InvBal;
                            RctNbr = DB.CBFunctions.Dbs_Nxt_Qry(0, ScrRec2, RptKey, RptQcr, ColNum2_Index, ColBuf2_Index);
                        }
                        RctNbr = DB.CBFunctions.Dbs_Cls_Qry(ref RptQcr, ColBuf2_Index);
                        ReportUtilities.Rpt_Wid_Orp("18,19,20,21", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                        ReportUtilities.Rpt_Usg_Str(RptFll, RptLns[18], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        // The invoiced total row has a SUM formula over the invoice rows when any
                        // were printed.
                        ScrRec[1] = MBString.Str_Fmt_Cur(RptTtlRc2);
                        Rst = string.Empty;
                        if ((DexStr.Length > 0))
                        {
                            Rst = "acrinv*ttlinv" + GlobalValues.CHR164 + "SUM(" + DexStr + ":" + DexStr2 + ")";
                        }

                        ReportUtilities.Rpt_Usg_Str("acrinv*ttlinv", RptLns[19], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "acrinv*ttlinv", Rst);
                        // DexStr7 refers to the invoiced total row.
                        DexStr7 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // Contract balance is ork + RptTtlRc1 - RptTtlRc2; for example, 1350.50 -
                        // 1000 = 350.50. Its formula subtracts the invoiced row from the
                        // new-contract row.
                        ScrRec[1] = MBString.Str_Fmt_Cur(ork + RptTtlRc1 - RptTtlRc2);
                        Rst = "acrinv*conbal" + GlobalValues.CHR164 + DexStr5 + "-" + DexStr7;
                        ReportUtilities.Rpt_Usg_Str("acrinv*conbal", RptLns[20], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "acrinv*conbal", Rst);
                        DexStr8 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // With open changes enabled, the open balance adds RptTtlRc13. Its formula
                        // adds DexStr6 only when that reference was set.
                        if ((GlobalValues.RptCk1 == 1))
                        {
                            ScrRec[1] = MBString.Str_Fmt_Cur(ork + RptTtlRc1 - RptTtlRc2 + RptTtlRc13);
                            Rst = "acrinv*opncon" + GlobalValues.CHR164 + DexStr8;
                            if ((DexStr6.Length > 0))
                            {
                                Rst = Rst + "+" + DexStr6;
                            }

                            ReportUtilities.Rpt_Usg_Str("acrinv*opncon", RptLns[21], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "acrinv*opncon", Rst);
                        }

                        ReportUtilities.Rpt_Usg_Str("", RptLns[22], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Wid_Orp("23,24,25", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptMaxRows);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[23], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[24], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        // The summary row holds six values: base, approved changes, new contract,
                        // invoiced, remaining and outstanding balance (RptTtlRc3). The first five
                        // carry formulas joined by CHR177, and outbal has none.
                        ScrRec[1] = MBString.Str_Fmt_Cur(ork);
                        ScrRec[2] = MBString.Str_Fmt_Cur(RptTtlRc1);
                        ScrRec[3] = MBString.Str_Fmt_Cur(ork + RptTtlRc1);
                        ScrRec[4] = MBString.Str_Fmt_Cur(RptTtlRc2);
                        ScrRec[5] = MBString.Str_Fmt_Cur(ork + RptTtlRc1 - RptTtlRc2);
                        ScrRec[6] = MBString.Str_Fmt_Cur(RptTtlRc3);
                        Rst = "acrinv*orgcon" + GlobalValues.CHR164 + DexStr4;
                        Rst = Rst + GlobalValues.CHR177 + "acrinv*aprchg" + GlobalValues.CHR164 + DexStr3;
                        Rst = Rst + GlobalValues.CHR177 + "acrinv*newcon" + GlobalValues.CHR164 + DexStr5;
                        Rst = Rst + GlobalValues.CHR177 + "acrinv*todate" + GlobalValues.CHR164 + DexStr7;
                        Rst = Rst + GlobalValues.CHR177 + "acrinv*remcon" + GlobalValues.CHR164 + DexStr8;
                        ReportUtilities.Rpt_Usg_Str("acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon,acrinv*outbal", RptLns[25], ScrRec, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr, "acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon", Rst);
                        // When the report is not ended per key, two more RptLns[22] rows are
                        // written after each block.
                        if ((GlobalValues.RptCk2 == 0))
                        {
                            ReportUtilities.Rpt_Usg_Str("", RptLns[22], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("", RptLns[22], RcdDta, ref RptTtl, ref RptMaxRows, ref GlobalValues.RptHdr);
                        }
                    }

                    // A fresh array of the same length replaces RcdDta, so no field from the
                    // previous record remains for Dbs_Nxt_Fil to leave in place.
                    RcdDta = new string[RcdDta.GetUpperBound(0) + 1];

                    // Reads the next record; a status of 0 ends the loop.
                    RctSts = DataFunctions.Dbs_Nxt_Fil(QryFil, RctRdn, ref RcdDta);
                    // In per-key mode, the report is ended after each record that opened a block.
                    // The title text and row count are then reset to the header values for the
                    // next block.
                    if ((GlobalValues.RptCk2 == 1 && CurRowIdx == -1))
                    {
                        ReportUtilities.Rpt_End_Rpt(ref RptTtl);
                        RptTtl = GlobalValues.RptHdr;
                        RptMaxRows = AprBtcHdr;
                    }
                }

                // In continuous mode, the report is ended once after all records.
                if ((GlobalValues.RptCk2 == 0))
                {
                    ReportUtilities.Rpt_End_Rpt(ref RptTtl);
                }
            }
            catch (CustomErrorException)
            {
                // Custom errors pass through unchanged.
                throw;
            }
            catch (NoRecordsFoundException)
            {
                // The no-records case passes through unchanged, so callers can tell it apart.
                throw;
            }
            catch (Exception ex)
            {
                // Any other error is wrapped with the method name in front of the original
                // message.
                throw new CustomErrorException("Error in Rpt06070431. " + ex.Message);
            }
        }
    }
}
