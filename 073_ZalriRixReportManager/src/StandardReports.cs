/*
 * Turns report layout text and query results into printed report output. The output is built in a
 * DtlTxt string passed by ref through ReportUtilities calls and flushed by Rpt_End_Rpt.
 * Rpt00020000 is the main path: it checks field security with Rpt_Fld_Clc, Rpt_Whr_Fld and
 * Rpt_Chk_Scr, splits the layout into sections and runs the query. For each record it prints group
 * headers when a value changes, then the detail, then subtotals when the next record leaves a
 * group. Page counters, headers, record data and calculation totals live in GlobalValues, and
 * PrintingStopLight.IsRed stops work once it is set.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Printing;
using ZalriRix.PrintingUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using System.Windows.Forms;

namespace ZalriRix.ReportManager
{
    public class StandardReports
    {
        /// <summary>
        /// Prints GlobalValues.RptHdr as the first line, then each grid line in order, calling
        /// Rpt_Pge_Fed before each one so it can break the page. PagNbr stays 0 because it is a
        /// local passed by value. RptHdr is passed by ref, so any change Rpt_Usg_Str makes to it
        /// reaches the following Rpt_Pge_Fed calls. An empty list prints only the header before the
        /// report is ended.
        /// </summary>
        public static void PrintGrid(List<string> gridLines)
        {
            string[] FldDta = new string[0];
            string DtlTxt = string.Empty;
            string RptHdr = string.Empty;
            int TxtHgt = 0;
            int PagNbr = 0;
            string GrdHdr = GlobalValues.RptHdr;
            RptHdr = GlobalValues.RptHdr;
            ReportUtilities.Rpt_Usg_Str("", GrdHdr, FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);

            foreach (string gridLine in gridLines)
            {
                ReportUtilities.Rpt_Pge_Fed(PagNbr, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str("", gridLine, FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }

            ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
        }

        /// <summary>
        /// Calls Rpt_Rvw_Pge once for every page from 1 to GlobalValues.NumPge, passing the same
        /// number for both page arguments and sharing one DtlTxt buffer. When NumPge is 0 or
        /// negative, no page is handled.
        /// </summary>
        public static void PrintFormDesign(string formDesign)
        {
            string DtlTxt = string.Empty;

            for (int PagIdx = 1; PagIdx <= GlobalValues.NumPge; PagIdx++)
            {
                ReportUtilities.Rpt_Rvw_Pge(ref DtlTxt, false, PagIdx, PagIdx);
            }
        }

        /// <summary>
        /// Prints a single note. The note text is published as the variable NoteText through
        /// GlobalValues.VarLst and VarDta, then reportLines[1] plus a line break is printed under a
        /// section tag made of CHR165 and "note". VarDta has two slots because index 0 is left
        /// empty and the value sits at 1, matching the 1-based arrays used in this class.
        /// </summary>
        public static void PrintNotes(string[] reportLines)
        {
            GlobalValues.VarLst = "NoteText";
            GlobalValues.VarDta = new string[2];
            GlobalValues.VarDta[1] = GlobalValues.NotePrintText;
            // Index 1 is read, so reportLines needs at least two elements; element 0 is ignored.
            string NoteTxt = reportLines[1] + GlobalValues.CrtLnf;
            string DtlTxt = "";
            int TxtHgt = 0;
            string RptHdr = "";
            ReportUtilities.Rpt_Usg_Str(GlobalValues.CHR165 + "note", NoteTxt, new string[0], ref DtlTxt, ref TxtHgt, ref RptHdr);
            ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
            // The variable list is cleared after printing so the NoteText value is no longer set
            // for reports printed later.
            GlobalValues.VarLst = string.Empty;
            GlobalValues.VarDta = new string[0];
        }

        /// <summary>
        /// Closes the current output with Rpt_End_Rpt and starts a fresh one holding only the
        /// report header. It then recomputes TxtHgt for that header the same way Rpt00020000 does
        /// at its start.
        /// </summary>
        private static void Rpt2000NewForm(ref string DtlTxt, string RptHdr, ref int TxtHgt)
        {
            string TmpTxt = string.Empty;
            ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
            DtlTxt = RptHdr;
            TmpTxt = RptHdr;
            TxtHgt = 0;
            // Each pass adds the numeric value of the token that Str_Nxt_Str mode 3 takes from the
            // header (split on tabs), then drops the rest up to the next line break. For two
            // header lines whose tokens are 14 and 10, TxtHgt ends at 24. The loop relies on these
            // calls shortening TmpTxt until it is empty.
            while (TmpTxt.Length > 0)
            {
                TxtHgt = (int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref TmpTxt, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref TmpTxt, GlobalValues.CrtLnf);
            }
        }

        /// <summary>
        /// Starts a new page through Rpt_New_Pge, then advances the counters: PagNbr and PagRpc
        /// each go up by one, and RepPag holds PagRpc as text, so PagRpc going from 2 to 3 sets
        /// RepPag to "3". Callers pass GlobalValues fields by ref, so these changes update the
        /// shared counters directly. TxtHgt goes back to 0 so the height count restarts on the new
        /// page.
        /// </summary>
        private static void Rpt2000NewPage(ref string DtlTxt, ref int PagNbr, ref int PagRpc, ref string RepPag,
                                  ref int DspPgn, ref int TxtHgt)
        {
            int RetVal = 0;
            ZalriRix.ReportManager.ReportUtilities.Rpt_New_Pge(ref DtlTxt, true, PagNbr, ref DspPgn);
            PagNbr++;
            PagRpc++;
            RepPag = PagRpc.ToString().Trim();
            if (DspPgn < GlobalValues.NumPge)
            {
                /* Do not print a blank page if there is no additional data. */
                RetVal = ZalriRix.ReportManager.ReportUtilities.Rpt_Fnd_Det(DspPgn, GlobalValues.ObjDta);
                // DspPgn only moves forward when it is still below NumPge and Rpt_Fnd_Det returns
                // a positive value for it.
                if (RetVal > 0)
                {
                    DspPgn++;
                }
            }
            TxtHgt = 0;
        }

        /// <summary>
        /// Returns -1 when printing has been stopped and 0 otherwise. A PriYr of 0 means the period
        /// selection must come from ReportObjects.PeriodYearSelection1. If that is empty, the stop
        /// light is set before the exception is thrown, so code that catches it still sees the
        /// report as stopped.
        /// </summary>
        public static int Rpt_Vfy_Prd(int PriYr)
        {
            int RetVal = 0;

            if (PriYr == 0)
            {
                if (ReportObjects.PeriodYearSelection1.Length == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Missing period selection. Period selection is required for this report.");
                }
            }

            if (PrintingStopLight.IsRed == true)
            {
                RetVal = -1;
            }

            return RetVal;
        }

        /// <summary>
        /// Either returns true or throws: two different posting years set the stop light and raise
        /// CustomErrorException, so false is never returned.
        /// </summary>
        public static bool IsReportSingleYearSelectionCriteria(int postingYear1, int postingYear2)
        {
            if (postingYear1 != postingYear2)
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Period selection is required to be in the same posting year for this report.");
            }

            return true;
        }

        /// <summary>
        /// Prints without drill-down; a null controller skips every drill-down step in the overload
        /// below.
        /// </summary>
        public static void Rpt00020000(string[] RptLns)
        {
            StandardReports.Rpt00020000(RptLns, null);
        }

        /// <summary>
        /// RptLns is read from index 1, and the first tab-separated token of each line names its
        /// section, either by number or by name. The method returns early without output when the
        /// security check fails or the run is stopped. It throws NoRecordsFoundException when the
        /// query finds nothing.
        /// </summary>
        public static void Rpt00020000(string[] RptLns, Controller drillDownController)
        {
            ZalriRix.DB.DataFunctions.FldPrp FldPrp = new ZalriRix.DB.DataFunctions.FldPrp();

            string FldStr = string.Empty;
            string SubStr = string.Empty, FldSub = string.Empty, WhrStr = string.Empty;
            string DtlTxt = string.Empty;
            int TxtHgt = 0;
            int BlkRow;
            int LnsIdx = 0;
            int RetVal = 0;

            string Grp1Txt = string.Empty;
            string Grp2Txt = string.Empty;
            string Grp3Txt = string.Empty;
            string DtlStr = string.Empty;
            string Sub1Txt = string.Empty;
            string Sub2Txt = string.Empty;
            string Sub3Txt = string.Empty;
            string TotTxt = string.Empty;
            string TmpFld = string.Empty;
            string TmpTxt = string.Empty;
            string TmpDcm = string.Empty;
            string TmpGrp = string.Empty;
            string Grp1Fld = string.Empty;
            string Grp1Cnt = string.Empty;
            string Grp2Fld = string.Empty;
            string Grp2Cnt = string.Empty;
            string Grp3Fld = string.Empty;
            string Grp3Cnt = string.Empty;
            string SqlStr = string.Empty;
            int FldCnt = 0;
            int NumFld = 0;
            string[] TmpDta = null;
            string[,] SubTtl = null;
            string[] Grp1Dta = null;
            string[] Grp2Dta = null;
            string TmpSql = string.Empty;
            string[] DecFld = null;
            string[] strHeaders = null;
            string[] strFieldNames = null;
            StringBuilder strDatabaseQuery = new StringBuilder();
            int Process = 0;
            string DtbPat = string.Empty;
            string SavTne = string.Empty;
            string FrsRcd = string.Empty;
            int RncRef = 0;
            string CurRec = string.Empty;

            int position1;
            int position2;
            int position3;

            // With no variable list set, a single prddte date variable is used as the default.
            if (GlobalValues.VarLst.Length == 0)
            {
                GlobalValues.VarLst = "{prddte[D]}";
            }

            bool noPageFeed = false;

            // The field list for the security check joins every report field with the fields read
            // by bracketed SELECT clauses in calculations and the fields named in the WHERE
            // clause. Both helpers return items already prefixed by commas, so plain concatenation
            // works.
            FldStr = GlobalValues.AllFld;
            string fieldCalc = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
            string whereFields = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
            FldStr = FldStr + fieldCalc + whereFields;

            // Rpt_Chk_Scr takes FldStr by ref and splits it apart while checking, so FldStr is not
            // used again afterwards; a -1 result stops the report before any output.
            if (Rpt_Chk_Scr(ref FldStr) == -1)
            {
                PrintingStopLight.IsRed = true;
                return;
            }

            // Output starts with the header text, and TxtHgt is set to the header's height using
            // the same token sum as Rpt2000NewForm.
            DtlTxt = GlobalValues.RptHdr;
            TmpTxt = GlobalValues.RptHdr;

            while (TmpTxt.Length > 0)
            {
                TxtHgt = (int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref TmpTxt, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref TmpTxt, GlobalValues.CrtLnf);
            }

            // Reading stops at the first null line, so a partly filled array works; a line whose
            // section token is not recognised is dropped.
            for (LnsIdx = 1; LnsIdx <= RptLns.GetUpperBound(0); LnsIdx++)
            {
                if (RptLns[LnsIdx] == null)
                {
                    break;
                }

                TmpTxt = RptLns[LnsIdx];
                SubStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref TmpTxt, "\t").Trim();
                // Each whole line, section token included, is appended to its section with a line
                // break. Codes 2 to 4 are group headers 1 to 3 and 5 is detail. Codes 6, 7 and 8
                // are subtotals 3, 2 and 1 (innermost first), 9 is the grand total and 10 is
                // noprint. Matching ignores case, so "Detail" and "5" land in the same place.
                switch (SubStr.ToLower())
                {
                    case "2":
                    case "group1":
                        Grp1Txt = Grp1Txt + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "3":
                    case "group2":
                        Grp2Txt = Grp2Txt + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "4":
                    case "group3":
                        Grp3Txt = Grp3Txt + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "5":
                    case "detail":
                        DtlStr = DtlStr + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "6":
                    case "subtotal3":
                        Sub3Txt = Sub3Txt + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "7":
                    case "subtotal2":
                        Sub2Txt = Sub2Txt + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "8":
                    case "subtotal1":
                        Sub1Txt = Sub1Txt + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "9":
                    case "total":
                        TotTxt = TotTxt + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    case "10":
                    case "noprint":
                        TmpFld = TmpFld + RptLns[LnsIdx] + GlobalValues.CrtLnf;
                        break;
                    default:
                        break;
                }
            }

            // Column headers are only computed for drill-down; strFieldNames stays a one-element
            // array unless the header has more than one region.
            if (drillDownController != null)
            {
                strHeaders = ZalriRix.DrillDown.CalcProcessing.GetColumnHeaders(GlobalValues.RptHdr);
                strFieldNames = new string[1];

                if (strHeaders.GetUpperBound(0) > 0)
                {
                    // only if there is more than one region: strHeader[0] -> first header (strHeader[1] -> 2nd header, etc.)
                    strFieldNames = ZalriRix.DrillDown.CalcProcessing.GetColumnHeaders(Grp1Txt + Grp2Txt + Grp3Txt + DtlStr + Sub3Txt + Sub2Txt + Sub1Txt);
                }
            }

            // RepGrp holds up to three comma-separated group fields. Each FindNextGroup call takes
            // the next name and its 1-based position among the report fields. A missing level
            // gives an empty name and position 0, and an empty name turns off header printing for
            // that level.
            TmpGrp = ZalriRix.ReportManager.GlobalValues.RepGrp;
            string fieldName1 = FindNextGroup(ref TmpGrp, out position1);
            string fieldName2 = FindNextGroup(ref TmpGrp, out position2);
            string fieldName3 = FindNextGroup(ref TmpGrp, out position3);

            // The select list is the text between the first six characters and the first FROM,
            // trimmed. For RptSql "SELECT a.x, b.y FROM t", SqlStr is "a.x, b.y FROM t", FROM sits
            // at index 9 so FldCnt is 10, and FldSub becomes "a.x, b.y". FldCnt is reused below as
            // the record fetch status.
            SqlStr = GlobalValues.RptSql.Substring(6).Trim();
            FldCnt = SqlStr.ToUpper().IndexOf("FROM") + 1;
            FldSub = SqlStr.Substring(0, Math.Min(SqlStr.Length, FldCnt - 1)).Trim();

            if (drillDownController != null)
            {
                // This will append "," + RECNUM to the end of the FldSub list of fields
                CalcProcessing.AppendRecnumToReportSQL(ref GlobalValues.RptSql, ref FldSub);
            }

            GlobalValues.GlbFld = FldSub;
            // NumFld counts the select items as commas plus one, so "a.x, b.y" gives 2; every
            // per-field array gets NumFld + 1 slots because field indexes start at 1.
            NumFld = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(FldSub, ",") + 1;
            DecFld = new string[NumFld + 1];
            BlkRow = 0;
            TmpSql = FldSub;

            // Loop which checks each field name and stores those fields which have decimals
            while (TmpSql.Length > 0)
            {
                // BlkRow is the 1-based field index of the select item being examined.
                BlkRow++;
                TmpTxt = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TmpSql, ",");
                ZalriRix.DB.DataFunctions.Dbs_Get_Prp(ref TmpTxt, ref FldPrp);

                if (FldPrp.FldTyp == "N")
                {
                    if ((FldPrp.FldDec == 2) || (FldPrp.FldDec == 4) || (FldPrp.FldDec == 6))
                    {
                        // Only numeric fields with 2, 4 or 6 decimals get an entry, stored as the
                        // lowercased first six characters of the name as returned by Dbs_Get_Prp.
                        // The other slots stay null, and those fields are copied rather than
                        // summed when totals are built.
                        DecFld[BlkRow] = TmpTxt.Substring(0, Math.Min(TmpTxt.Length, 6)).ToLower();
                    }
                }
            }

            // SubTtl is indexed [field, level]: column 0 is the grand total and columns 1 to 3 are
            // the subtotals of group levels 1 to 3, matching the level argument of
            // ProcessAllFieldTotals.
            SubTtl = new string[NumFld + 1, 4];
            TmpDta = new string[NumFld + 1];
            Grp1Dta = new string[NumFld + 1];
            GlobalValues.GlbDta = new string[NumFld + 1];
            // strDatabaseQuery is seeded and handed to the query by ref; after the query runs, its
            // text is read one tab-separated token per record to decide which decimal fields are
            // summed.
            strDatabaseQuery.Append("total ok");

            string resultsTable = string.Empty;
            string resultsTableIdx = string.Empty;
            int RcdCnt;
            int RecCnt = 0;
            // A return of 0 from Dbs_Qry_Fil means no rows were found; resultsTableIdx receives
            // the file that is read record by record and deleted when the run stops early.
            var ret = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Process, ZalriRix.DB.DataFunctions.GetDataPath(),
                                                          ref resultsTable, ref GlobalValues.RptSql, ref FldSub,
                                                          ref resultsTableIdx, ref strDatabaseQuery);

            // A stopped run returns here without calling Rpt_End_Rpt.
            if (PrintingStopLight.IsRed) // Check if report has been canceled or an error occured
            {
                ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(resultsTableIdx);
                return;
            }

            // With no records, the index file is removed and the stop light is set before the
            // exception, so the caller sees both.
            if (ret == 0)
            {
                ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(resultsTableIdx);
                PrintingStopLight.IsRed = true;
                throw new NoRecordsFoundException();
            }

            // Dbs_Fst_Fil loads the first record into TmpDta and returns the status kept in
            // FldCnt; the loop runs until a fetch returns 0.
            FldCnt = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(resultsTableIdx, out RcdCnt, TmpDta);
            TmpTxt = strDatabaseQuery.ToString();

            while (FldCnt != 0)
            {
                // Allow event processing (Cancel button) before we handle the first field in the record
                Application.DoEvents();

                if (PrintingStopLight.IsRed) // Check if report has been canceled or an error occured
                {
                    ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(resultsTableIdx);
                    return;
                }

                RecCnt++;

                // SavTne is this record's token from the query text, lowercased; a decimal field
                // is summed only when its six-character prefix occurs in it.
                SavTne = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TmpTxt, "\t").ToLower();

                for (var LnsIdf = 1; LnsIdf <= NumFld; LnsIdf++)
                {
                    // Decimal fields are added into all four levels at once, so one record counts
                    // towards the grand total and every open subtotal; each level is cleared
                    // separately when it prints.
                    if (DecFld[LnsIdf] != null && DecFld[LnsIdf].Length > 0)
                    {
                        if (SavTne.IndexOf(DecFld[LnsIdf]) >= 0)
                        {
                            for (var LnsInx = 0; LnsInx <= 3; LnsInx++)
                            {
                                if (SubTtl[LnsIdf, LnsInx] == null)
                                {
                                    SubTtl[LnsIdf, LnsInx] = string.Empty;
                                }

                                if (TmpDta[LnsIdf] == null)
                                {
                                    TmpDta[LnsIdf] = string.Empty;
                                }

                                decimal TtlVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(SubTtl[LnsIdf, LnsInx]) +
                                                 ZalriRix.StringUtilities.MBString.Str_Num_Val(TmpDta[LnsIdf]);
                                // Totals are stored back as text in the format ###,###,###.00, so
                                // 1300 becomes "1,300.00" and 0.5 becomes ".50". The next record's
                                // addition parses this text again through Str_Num_Val.
                                SubTtl[LnsIdf, LnsInx] = TtlVal.ToString("###,###,###.00");
                            }
                        }
                    }
                    else
                    {
                        // Fields without a decimal entry carry the current record's value at every
                        // level, so a subtotal line shows the last value seen in its group.
                        for (var LnsInx = 0; LnsInx <= 3; LnsInx++)
                        {
                            SubTtl[LnsIdf, LnsInx] = TmpDta[LnsIdf];
                        }
                    }
                }

                // Empty group values become "0" here and again after each fetch below, so the
                // comparisons with Grp1Cnt, Grp2Cnt and Grp3Cnt see the same form on both sides.
                SetEmptyToZero(ref TmpDta[position1], ref TmpDta[position2], ref TmpDta[position3]);

                bool skipSettingGlobalVar;

                if (drillDownController != null)
                {
                    drillDownController.rowType = eRowType.header;
                }

                // A group header prints when its value differs from the last one seen; the
                // counters start empty, so the first record prints every active header. GrpFrm and
                // GrpPge pick where a new form or page begins: 1 means before each record, and 2,
                // 3 or 4 mean at a level 1, 2 or 3 break. At the same level a new form wins over a
                // new page, and neither happens on the first record.
                if ((fieldName1 != "") && (Grp1Cnt != TmpDta[position1]))
                {
                    // Level 1
                    if ((GlobalValues.GrpFrm == 2) && (RecCnt > 1))
                    {
                        Rpt2000NewForm(ref DtlTxt, GlobalValues.RptHdr, ref TxtHgt);
                    }

                    if ((GlobalValues.GrpFrm != 2) && (GlobalValues.GrpPge == 2) && (RecCnt > 1))
                    {
                        Rpt2000NewPage(ref DtlTxt, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc,
                                              ref GlobalValues.RepPag, ref GlobalValues.DspPgn,
                                              ref TxtHgt);
                    }

                    SetGlobalVariableValues(Grp1Txt, TmpDta, FldSub, ref DtlTxt, ref TxtHgt,
                                            ref strHeaders, ref strFieldNames, ref drillDownController, DtlStr, false);

                    // Clearing the level 2 counter forces the level 2 header to print again under
                    // the new level 1 group, even when its own value is unchanged.
                    Grp2Cnt = "";
                    Grp1Cnt = TmpDta[position1];
                }

                if ((fieldName2 != "") && (Grp2Cnt != TmpDta[position2]))
                {
                    // Level 2
                    if ((GlobalValues.GrpFrm == 3) && (RecCnt > 1))
                    {
                        // A fresh form at a level 2 break repeats the level 1 header so the new
                        // form shows its parent group.
                        Rpt2000NewForm(ref DtlTxt, GlobalValues.RptHdr, ref TxtHgt);
                        SetGlobalVariableValues(Grp1Txt, TmpDta, FldSub, ref DtlTxt, ref TxtHgt,
                                                ref strHeaders, ref strFieldNames, ref drillDownController, DtlStr,
                                                false);
                    }

                    if ((GlobalValues.GrpFrm != 3) && (GlobalValues.GrpPge == 3) && (RecCnt > 1))
                    {
                        Rpt2000NewPage(ref DtlTxt, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc,
                                              ref GlobalValues.RepPag, ref GlobalValues.DspPgn,
                                              ref TxtHgt);
                    }

                    SetGlobalVariableValues(Grp2Txt, TmpDta, FldSub, ref DtlTxt, ref TxtHgt,
                                            ref strHeaders, ref strFieldNames, ref drillDownController, DtlStr, false);
                    // Same reset one level down, so level 3 reprints under a new level 2 group.
                    Grp3Cnt = "";
                    Grp2Cnt = TmpDta[position2];
                }

                if ((fieldName3 != "") && (Grp3Cnt != TmpDta[position3]))
                {
                    // Level 3
                    if ((GlobalValues.GrpFrm == 4) && (RecCnt > 1))
                    {
                        Rpt2000NewForm(ref DtlTxt, GlobalValues.RptHdr, ref TxtHgt);

                        // At a level 3 break on a new form both outer headers are repeated; GlbDta
                        // is filled once here, so the two calls below skip copying it.
                        for (LnsIdx = 1; LnsIdx <= TmpDta.GetUpperBound(0); LnsIdx++)
                        {
                            GlobalValues.GlbDta[LnsIdx] = TmpDta[LnsIdx];
                        }

                        skipSettingGlobalVar = true;
                        SetGlobalVariableValues(Grp1Txt, TmpDta, FldSub, ref DtlTxt, ref TxtHgt,
                                                ref strHeaders, ref strFieldNames, ref drillDownController, DtlStr,
                                                skipSettingGlobalVar);
                        SetGlobalVariableValues(Grp2Txt, TmpDta, FldSub, ref DtlTxt, ref TxtHgt,
                                                ref strHeaders, ref strFieldNames, ref drillDownController, DtlStr,
                                                skipSettingGlobalVar);
                    }

                    if ((GlobalValues.GrpFrm != 4) && (GlobalValues.GrpPge == 4) && (RecCnt > 1))
                    {
                        Rpt2000NewPage(ref DtlTxt, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc,
                                              ref GlobalValues.RepPag, ref GlobalValues.DspPgn,
                                              ref TxtHgt);
                    }

                    SetGlobalVariableValues(Grp3Txt, TmpDta, FldSub, ref DtlTxt, ref TxtHgt,
                                            ref strHeaders, ref strFieldNames, ref drillDownController, DtlStr, false);
                    Grp3Cnt = TmpDta[position3];
                }

                // This check runs after the group headers, so with a value of 1 the break falls
                // between any headers just printed and the detail.
                if ((GlobalValues.GrpFrm == 1) && (RecCnt > 1))
                {
                    Rpt2000NewForm(ref DtlTxt, GlobalValues.RptHdr, ref TxtHgt);
                }

                if ((GlobalValues.GrpFrm != 1) && (GlobalValues.GrpPge == 1) && (RecCnt > 1))
                {
                    Rpt2000NewPage(ref DtlTxt, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc,
                                          ref GlobalValues.RepPag, ref GlobalValues.DspPgn, ref TxtHgt);
                }

                // GlbDta is refreshed with the current record before the detail prints, so global
                // variables in the layout see this record.
                for (LnsIdx = 1; LnsIdx <= TmpDta.GetUpperBound(0); LnsIdx++)
                {
                    GlobalValues.GlbDta[LnsIdx] = TmpDta[LnsIdx];
                }

                if (DtlStr != "")
                {
                    // The output length and page number are captured before printing so
                    // ProcessDrillDown can locate the text this detail added.
                    var beg_length = DtlTxt.Length; // length of DtlTxt before printing details
                    var currentReportPage = CalcProcessing.GetReportPageNumber();

                    if (drillDownController != null)
                    {
                        drillDownController.rowType = eRowType.detail;
                        drillDownController.mstrPrePrintDetail = DtlTxt;
                    }

                    ReportUtilities.Rpt_Usg_Str(FldSub, DtlStr, TmpDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr,
                                               ref noPageFeed, ref drillDownController);

                    if (drillDownController != null)
                    {
                        ReportUtilities.ProcessDrillDown(currentReportPage, beg_length, GlobalValues.RptHdr,
                                                         DtlTxt, DtlStr, drillDownController, strHeaders,
                                                         strFieldNames, 0);
                    }
                }

                // When a calculation name is set, it is evaluated against each record after the
                // detail; for drill-down the result is also stored as grid data.
                if (GlobalValues.RptClcNme != "")
                {
                    if (drillDownController != null)
                    {
                        drillDownController.rowType = eRowType.footer;
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Evl_Str(FldSub, GlobalValues.RptClcNme, TmpDta,
                                                                      ref GlobalValues.RptClcNme, ref drillDownController);

                    if (drillDownController != null)
                    {
                        drillDownController.StoreQueryGridData(GlobalValues.RptClcNme);
                    }
                }

                // Store Current record

                for (var LnsIdf = 1; LnsIdf <= NumFld; LnsIdf++)
                {
                    // The current record is kept in Grp1Dta. ProcessAllFieldTotals then overwrites
                    // the slots of the level it prints with that level's totals, so this buffer is
                    // the data source for subtotal lines.
                    Grp1Dta[LnsIdf] = TmpDta[LnsIdf];
                }

                // A new array of the same size takes the next record, which then serves as a
                // look-ahead against the group counters: a group's subtotal prints only once the
                // following record is known to belong elsewhere.
                TmpDta = new string[TmpDta.GetUpperBound(0) + 1];
                FldCnt = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(resultsTableIdx, RcdCnt, ref TmpDta);
                SetEmptyToZero(ref TmpDta[position1], ref TmpDta[position2], ref TmpDta[position3]);

                // Subtotals print innermost first. A level closes when the look-ahead value
                // differs at that level or any outer one, or when FldCnt is not -1. For example,
                // with groups cust and date, a change of cust alone closes the date subtotal and
                // then the cust subtotal.
                if (Sub3Txt != "")
                {
                    // Level 3 Total
                    if ((Grp3Cnt != TmpDta[position3]) || (Grp2Cnt != TmpDta[position2]) ||
                        (Grp1Cnt != TmpDta[position1]) || (FldCnt != -1))
                    {
                        ProcessAllFieldTotals(3, Sub3Txt, NumFld, FldSub, ref DtlTxt, ref TxtHgt, ref SubTtl, ref Grp1Dta,
                                              ref noPageFeed, ref drillDownController, strHeaders, strFieldNames);
                    }
                }

                if (Sub2Txt != "")
                {
                    if ((Grp2Cnt != TmpDta[position2]) || (Grp1Cnt != TmpDta[position1]) || (FldCnt != -1))
                    {
                        ProcessAllFieldTotals(2, Sub2Txt, NumFld, FldSub, ref DtlTxt, ref TxtHgt, ref SubTtl, ref Grp1Dta,
                                              ref noPageFeed, ref drillDownController, strHeaders, strFieldNames);
                    }
                }

                if (Sub1Txt != "")
                {
                    if ((Grp1Cnt != TmpDta[position1]) || (FldCnt != -1))
                    {
                        ProcessAllFieldTotals(1, Sub1Txt, NumFld, FldSub, ref DtlTxt, ref TxtHgt, ref SubTtl, ref Grp1Dta,
                                              ref noPageFeed, ref drillDownController, strHeaders, strFieldNames);
                    }
                }
            }

            // The grand total uses level 0 after the last record. An empty TotTxt prints nothing,
            // but the level 0 column of SubTtl is still copied out and cleared.
            ProcessAllFieldTotals(0, TotTxt, NumFld, FldSub, ref DtlTxt, ref TxtHgt, ref SubTtl, ref Grp1Dta, ref noPageFeed,
                                  ref drillDownController, strHeaders, strFieldNames);
            ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
        }

        /// <summary>
        /// Replaces each empty string with "0"; a null value is left as it is.
        /// </summary>
        private static void SetEmptyToZero(ref string p1, ref string p2, ref string p3)
        {
            if (p1 == "")
            {
                p1 = "0";
            }

            if (p2 == "")
            {
                p2 = "0";
            }

            if (p3 == "")
            {
                p3 = "0";
            }
        }

        /// <summary>
        /// Prints one total line for a level: 0 for the grand total, 1 to 3 for subtotals. Each
        /// ClcLst name found in the layout is swapped for its total at that level, or for the
        /// NonTtl text when the numeric total is 0, and those accumulators are reset. The level's
        /// column of dtattl is then loaded into TmpDta and cleared, and the line is printed.
        /// Drill-down is recorded only for levels above 0.
        /// </summary>
        private static void ProcessAllFieldTotals(int level, string TmpTxt, int NumFld, string FldStr, ref string DtlTxt,
                                                  ref int TxtHgt, ref string[,] dtattl, ref string[] TmpDta,
                                                  ref bool noPageFeed, ref Controller drillDownController,
                                                  string[] strHeaders, string[] strFieldNames)
        {
            int Clcwth;
            string DecStr = string.Empty;
            // Replacement keeps the layout before substitution; it is the text handed to
            // ProcessDrillDown.
            string Replacement = TmpTxt;

            // When IsExcelOutput is set, a comma list is built from RepClc, taking one Str_Nxt_Stx
            // token per pass and discarding one Str_Nxt_Str token. RetainReplacementFieldsForExcel
            // adjusts the layout with that list before substitution.
            if (GlobalValues.IsExcelOutput)
            {
                string replacementFields = GlobalValues.RepClc;
                string TmpStr1 = string.Empty;
                string comma = string.Empty;
                while (replacementFields.Length > 0)
                {
                    TmpStr1 = TmpStr1 + comma + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref replacementFields, "\t");
                    comma = ",";
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref replacementFields, "\t");
                }

                ZalriRix.ReportManager.ReportUtilities.RetainReplacementFieldsForExcel(ref TmpTxt, TmpStr1);
            }

            for (var LnsIdx = 1; LnsIdx <= GlobalValues.ClcLst.GetUpperBound(0); LnsIdx++)
            {
                // Clcwth is a 1-based position, so 0 means not found; the match ignores case.
                Clcwth = TmpTxt.ToLower().IndexOf(GlobalValues.ClcLst[LnsIdx].ToLower()) + 1;

                while (Clcwth > 0)
                {
                    // A numeric total of 0 falls back to the text accumulator, so a calculation
                    // that only collected text still shows its value.
                    if (GlobalValues.ClcTtl[level, LnsIdx] == 0)
                    {
                        DecStr = GlobalValues.NonTtl[level, LnsIdx];
                    }
                    else
                    {
                        DecStr = (GlobalValues.ClcTtl[level, LnsIdx]).ToString();
                    }

                    // The splice keeps the text before the match, inserts DecStr and resumes 13
                    // characters after the match start; a name found at index 5 keeps characters 0
                    // to 4 and resumes at index 18.
                    TmpTxt = TmpTxt.Substring(0, Math.Min(TmpTxt.Length, (Clcwth - 1))) + DecStr +
                             TmpTxt.Substring(Clcwth + 12);
                    // The accumulators are reset after the first replacement, so any later
                    // occurrence of the same name in this line receives the now empty NonTtl text.
                    GlobalValues.ClcTtl[level, LnsIdx] = 0;
                    GlobalValues.NonTtl[level, LnsIdx] = "";
                    Clcwth = TmpTxt.ToLower().IndexOf(GlobalValues.ClcLst[LnsIdx].ToLower()) + 1;
                }
            }

            // The level's totals move into TmpDta and that SubTtl column is emptied, so the next
            // group at this level starts from nothing.
            for (var RecIdx = 1; RecIdx <= NumFld; RecIdx++)
            {
                TmpDta[RecIdx] = dtattl[RecIdx, level];
                dtattl[RecIdx, level] = "";
            }

            var beg_length = DtlTxt.Length; // length of DtlTxt before printing detail
            var currentReportPage = CalcProcessing.GetReportPageNumber();

            if (TmpTxt != "")
            {
                if (drillDownController != null)
                {
                    drillDownController.mstrPrePrintDetail = DtlTxt;
                    drillDownController.rowType = eRowType.footer;
                }

                ReportUtilities.Rpt_Usg_Str(FldStr, TmpTxt, TmpDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr,
                                           ref noPageFeed, ref drillDownController);

                // Grand totals at level 0 get no drill-down entry.
                if (drillDownController != null && level > 0)
                {
                    ReportUtilities.ProcessDrillDown(currentReportPage, beg_length,
                            GlobalValues.RptHdr, DtlTxt, Replacement, drillDownController, strHeaders, strFieldNames, level);
                }
            }
        }

        /// <summary>
        /// Prints one group header section when it is not empty. Unless skipSettingGlobalVar is
        /// set, GlbDta is first loaded from FldDta so header variables see the current record.
        /// noPageFeed is a fresh false local on each call, and drill-down records the header at
        /// level 0.
        /// </summary>
        private static void SetGlobalVariableValues(string group, string[] FldDta, string FldStr, ref string DtlTxt, ref int TxtHgt, ref string[] strHeaders, ref string[] strFieldNames, ref Controller drillDownController,
                                             string detail, bool skipSettingGlobalVar)
        {
            if (group != "")
            {
                if (!skipSettingGlobalVar)
                {
                    for (var LnsIdx = 1; LnsIdx <= FldDta.GetUpperBound(0); LnsIdx++)
                    {
                        GlobalValues.GlbDta[LnsIdx] = FldDta[LnsIdx];
                    }
                }

                var currentReportPage = CalcProcessing.GetReportPageNumber();
                var begin_length = DtlTxt.Length;

                if (drillDownController != null)
                {
                    drillDownController.mstrPrePrintDetail = DtlTxt;
                }

                bool noPageFeed = false;

                ReportUtilities.Rpt_Usg_Str(FldStr, group, FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr,
                                           ref noPageFeed, ref drillDownController);

                if (drillDownController != null)
                {
                    ReportUtilities.ProcessDrillDown(currentReportPage, begin_length, GlobalValues.RptHdr,
                                                     DtlTxt, group, drillDownController, strHeaders, strFieldNames, 0);
                }
            }
        }

        /// <summary>
        /// Takes the next comma-separated name from groups and finds its 1-based position in
        /// GlobalValues.RepFld by counting the commas up to the first character of its first
        /// occurrence.
        /// </summary>
        private static string FindNextGroup(ref string groups, out int position)
        {
            string group = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref groups, ",");
            if (group != "")
            {
                // For RepFld "cust,date,amt" and group "date", IndexOf gives 5, the prefix is
                // "cust,d" with one comma, and position is 2. A name absent from RepFld gives
                // IndexOf -1, an empty prefix and position 1. A name contained in a longer one
                // matches wherever it first appears.
                position = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(
                                    GlobalValues.RepFld.Substring(0,
                                    Math.Min(GlobalValues.RepFld.Length, GlobalValues.RepFld.IndexOf(group) + 1)),
                                    ",") +
                        1;
            }
            else
            {
                // An empty name gives position 0, the unused slot of the 1-based arrays.
                position = 0;
            }

            return group;
        }

        /// <summary>
        /// Lists the fields read by bracketed SELECT clauses in GlobalValues.RepClc so that they go
        /// through the security check too. Returns an empty string for the SUPERVISOR user id in
        /// any case, and otherwise one lowercased ",name" item per selected field.
        /// </summary>
        public static string Rpt_Fld_Clc()
        {
            string Rtn_Fld = string.Empty;
            string Rpt_Tmp = string.Empty;
            string Sel_Tmp = string.Empty;
            int SelPos1 = 0;
            int SelPos2 = 0;
            string TmpSub = string.Empty;
            int FldLen = 0;
            string TmpFld = string.Empty;
            string TmpFlt = string.Empty;
            StringBuilder strFldTmp = new StringBuilder();
            strFldTmp.Append(string.Empty);

            if (GlobalValues.strUserID.ToUpper() != "SUPERVISOR")
            {
                Rpt_Tmp = GlobalValues.RepClc.ToUpper();

                // Each pass handles the first remaining [SELECT clause in the uppercased text,
                // then cuts the text after the first closing bracket.
                while (Rpt_Tmp.IndexOf("[SELECT") >= 0)
                {
                    // Start at the [select ] clause
                    Sel_Tmp = Rpt_Tmp.Substring(Rpt_Tmp.IndexOf("[SELECT"));
                    SelPos1 = Rpt_Tmp.IndexOf(']') + 1;
                    SelPos2 = Sel_Tmp.IndexOf(']') + 1;

                    // While the character two places before the closing bracket is "[", the end
                    // moves to the next "]", so a one-character bracketed item such as "[A]"
                    // inside the clause does not end it.
                    while (Sel_Tmp[SelPos2 - 3].ToString() == "[")
                    {
                        SelPos2 = Sel_Tmp.IndexOf("]", SelPos2) + 1;
                    }

                    TmpSub = Sel_Tmp.Substring(0, Math.Min(Sel_Tmp.Length, SelPos2));
                    // The field list runs from index 7, just past "[SELECT", to one character
                    // before FROM. For "[SELECT A,B FROM T]", FROM is at 12, FldLen is 4,
                    // Substring(7, 4) is " A,B", and ",a,b" is appended.
                    FldLen = TmpSub.IndexOf("FROM");
                    FldLen = FldLen - 8;
                    TmpSub = TmpSub.Substring(7, FldLen).ToLower().Trim();

                    while (TmpSub.Length > 0)
                    {
                        TmpFlt = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TmpSub, ",");
                        strFldTmp.Append("," + TmpFlt.ToLower());
                    }

                    // Rpt_Tmp is cut after its first "]", measured on the whole remaining text
                    // rather than on Sel_Tmp.
                    Rpt_Tmp = Rpt_Tmp.Substring(SelPos1);
                }

                Rtn_Fld = strFldTmp.ToString();
            }

            return Rtn_Fld;
        }

        /// <summary>
        /// Lists the dotted field names in the WHERE part of GlobalValues.RptSql that are missing
        /// from GlobalValues.AllFld, as ",name" items for the security check. Returns an empty
        /// string for SUPERVISOR or when there is no WHERE.
        /// </summary>
        public static string Rpt_Whr_Fld()
        {
            string Rtn_Fld = string.Empty;
            string TmpSub = string.Empty;
            string TmpFld = string.Empty;
            string TmpFlt = string.Empty;
            StringBuilder strFldTmp = new StringBuilder();
            strFldTmp.Append(string.Empty);

            if ((GlobalValues.strUserID.ToUpper() != "SUPERVISOR") && (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0))
            {
                TmpSub = GlobalValues.RptSql.Substring(GlobalValues.RptSql.ToUpper().IndexOf("WHERE"));

                while (TmpSub.Length > 0)
                {
                    // The text from WHERE on is walked one dot at a time, and up to six characters
                    // from each side of a dot form a name.
                    TmpFld = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TmpSub, ".");

                    // A dot is skipped when either side has five characters or fewer. For a piece
                    // ending in "arcust" followed by text starting "custno = 5", the name is
                    // "arcust.custno".
                    if ((TmpFld.Length > 5) && (TmpSub.Length > 5))
                    {
                        TmpFlt = (TmpFld.Substring(TmpFld.Length - Math.Min(TmpFld.Length, 6)) + "." +
                                  TmpSub.Substring(0, Math.Min(TmpSub.Length, 6))).ToLower();
                        // The AllFld check ignores case; a name that appears in several conditions
                        // can be added more than once.
                        if ((GlobalValues.AllFld.ToLower().IndexOf(TmpFlt) + 1) == 0)
                        {
                            strFldTmp.Append("," + TmpFlt.ToLower());
                        }
                    }
                }

                Rtn_Fld = strFldTmp.ToString();
            }

            return Rtn_Fld;
        }

        /// <summary>
        /// Report-mode security check; the three-argument overload does the work.
        /// </summary>
        public static int Rpt_Chk_Scr(ref string FldChk)
        {
            return Rpt_Chk_Scr(ref FldChk, false);
        }

        public static int Rpt_Chk_Scr(ref string FldChk, bool isAlert)
        {
            return Rpt_Chk_Scr(ref FldChk, isAlert, false);
        }

        /// <summary>
        /// For users other than SUPERVISOR, checks the comma list in FldChk against
        /// ReportUtilities.ScrLst, consuming FldChk and leaving it empty. Each restricted field is
        /// described by its table description from FldLib and its own description. Any hit throws
        /// CustomErrorException with wording for a report, the user's own alert or another user's
        /// alert. The -1 result is set just before the throw, so a normal return is always 0.
        /// </summary>
        public static int Rpt_Chk_Scr(ref string FldChk, bool isAlert, bool isOtherUserAlert)
        {
            int success = 0;
            int[] hdl = new int[11];
            string[] varDat = new string[2];
            string[] sqlDat = new string[11];
            ZalriRix.DB.DataFunctions.FldPrp FldPrp = new ZalriRix.DB.DataFunctions.FldPrp();

            string TmpFld = string.Empty, TmpAry = string.Empty;
            string DtaTne, DtaTbl, TblTxt, SelTxt;
            string SavTne = string.Empty;
            int RetVal;
            int Loopsav = 0;
            int Recpos = 0;
            string setdsc = "";
            StringBuilder strMessages = new StringBuilder();            
            strMessages.Append(string.Empty);

            if (GlobalValues.strUserID.ToUpper() != "SUPERVISOR")
            {
                // Product code is the first 6 characters of the field name
                // Loop through the list of fields looking for a pricode that
                // the current user does not have access to.

                while (FldChk != "")
                {
                    TmpFld = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref FldChk, ",");

                    // A field counts as restricted when it occurs anywhere in ScrLst as a
                    // substring.
                    if ((TmpFld != "") && (ReportUtilities.ScrLst.IndexOf(TmpFld) >= 0))
                    {
                        TmpAry = TmpAry + TmpFld + "\t";
                    }
                }

                while (TmpAry != "")
                {
                    TmpFld = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TmpAry, "\t");

                    // A field is handled only when it no longer occurs in the rest of the list, so
                    // a duplicate is reported once, at its last occurrence.
                    if ((TmpAry.IndexOf(TmpFld) + 1) == 0)
                    {
                        ZalriRix.DB.DataFunctions.Dbs_Get_Prp(ref TmpFld, ref FldPrp);
                        DtaTne = TmpFld.Substring(0, Math.Min(TmpFld.Length, 6)).ToLower();

                        // The table description is fetched only when the six-character prefix
                        // differs from the previous field's, so consecutive fields of one table
                        // share one query.
                        if (DtaTne != SavTne)
                        {
                            TblTxt = "TblDsc";
                            SelTxt = "Select " + TblTxt +
                                     " From FldLib Where FldNum = 0 And TblNam = '" + DtaTne.Replace("'", "''") +
                                     " '";
                            RetVal = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, 
                                                    ZalriRix.DB.DataFunctions.GetDataPath(),
                                                    SelTxt, varDat, ref TblTxt, ref Recpos, ref hdl, ref sqlDat, ref Loopsav);

                            // When the query returns 0, setdsc keeps the previous table's
                            // description, or stays empty for the first table.
                            if (RetVal != 0)
                            {
                                setdsc = varDat[1];
                                RetVal = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref Recpos, sqlDat);
                            }

                            SavTne = DtaTne;
                        }

                        string scrDsc;
                        scrDsc = ReportUtilities.GetUserDefOrLocalizedDataIfExists(FldPrp.FldDsc,
                                                                                  FldPrp.UsrDsc, FldPrp.CanDsc);
                        strMessages.Append(setdsc + "   " + scrDsc + GlobalValues.CrtLnf);
                    }
                }

                if (strMessages.ToString() != "")
                {
                    success = -1;

                    // isOtherUserAlert is only consulted when isAlert is true.
                    if (isAlert)
                    {
                        if (isOtherUserAlert)
                        {
                            throw new CustomErrorException(" does not have security access to the following field(s) in this alert: " + strMessages.ToString());
                        }
                        else
                        {
                            throw new CustomErrorException("You do not have security access to the following field(s) in this alert: " + strMessages.ToString());
                        }
                    }
                    else
                    {
                        throw new CustomErrorException("Unable to print report." + GlobalValues.CrtLnf + "You do not have security access to the following field(s) in this report." + GlobalValues.CrtLnf + GlobalValues.CrtLnf + strMessages.ToString());
                    }
                }
            }

            return success;
        }
    }
}
