/*
 * Prints reports through the ReportUtilities helpers: a header followed by grid lines, the pages
 * of a form design, a single note, and the banded report that Rpt00020000 builds from report
 * definition lines and database rows. Rpt00020000 sorts the definition lines into bands and reads
 * every row in one batch. For each row it prints subtotal bands when group keys change, then group
 * headers with any form or page break, then the detail band, while it accumulates per-level values
 * that ProcessAllFieldTotals prints and clears. State is shared through static GlobalValues fields
 * and the PrintingStopLight.IsRed flag, which methods set before throwing and check so they can
 * stop early. Rpt_Fld_Clc, Rpt_Whr_Fld and Rpt_Chk_Scr gather the fields a non-supervisor's report
 * touches, and Rpt_Chk_Scr throws a CustomErrorException listing any restricted ones.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Reflection;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.DrillDown;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// Holds only static methods; they keep no state of their own and communicate through
    /// GlobalValues, PrintingStopLight and the ref text and height values they pass along.
    /// </summary>
    public class StandardReports
    {
    #region - - Print Grid - -

        /// <summary>
        /// Prints the global report header first and then each grid line, calling Rpt_Pge_Fed
        /// before every line with the text and height gathered so far and display page 0;
        /// Rpt_End_Rpt finishes the output. With an empty list only the header is printed. RptHdr
        /// starts as the global header but is passed by ref, so later lines use whatever the
        /// previous calls left in it.
        /// </summary>
        public static void PrintGrid(RENBEREN.SQL.Connection connection, List<string> gridLines)
        {
            string[] RptLst = new string[0];
            string DtlTxt = string.Empty;
            string RptHdr = string.Empty;
            int TxtHgt = 0;
            int DspPgn = 0;
            string gridHeader = GlobalValues.RptHdr;
            RptHdr = GlobalValues.RptHdr;
            ReportUtilities.Rpt_Usg_Str(connection, "", gridHeader, RptLst, ref DtlTxt, ref TxtHgt, ref RptHdr);
            foreach (string gridLine in gridLines)
            {
                ReportUtilities.Rpt_Pge_Fed(connection, DspPgn, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str(connection, "", gridLine, RptLst, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
            ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
        }

    #endregion

    #region - - Print Form Design - -

        /// <summary>
        /// Renders display pages 1 to GlobalValues.NumPge in order through Rpt_Rvw_Pge, passing
        /// each page number twice and the same reportPage string by ref so each call sees what the
        /// previous one left; with NumPge below 1 nothing is rendered.
        /// </summary>
        public static void PrintFormDesign(RENBEREN.SQL.Connection connection, string formDesign)
        {
            List<ReportPages> repPag0s = new List<ReportPages>();

            string reportPage = string.Empty;
            for (int NewPag = 1; NewPag <= GlobalValues.NumPge; NewPag++)
            {
                ReportUtilities.Rpt_Rvw_Pge(connection, ref reportPage, false, NewPag, NewPag);
            }
        }

    #endregion

    #region - - Print Notes - -

        /// <summary>
        /// Prints entry 1 of reportLines as a note design whose single variable NoteText takes
        /// GlobalValues.NotePrintText. Index 0 is not printed, so the array needs at least two
        /// entries. VarDta is addressed from 1, so slot 1 matches the one name in VarLst. Both
        /// globals are reset afterwards so the next report does not see the note variable.
        /// </summary>
        public static void PrintNotes(RENBEREN.SQL.Connection connection, string[] reportLines)
        {
            const string RPTFLD = "NoteText";
            GlobalValues.VarLst = RPTFLD;
            GlobalValues.VarDta = new string[2];
            GlobalValues.VarDta[1] = GlobalValues.NotePrintText;
            string RptDsn = reportLines[1] + GlobalValues.CrtLnf;
            string DtlTxt = "";
            int TxtHgt = 0;
            string RptHdr = "";
            string[] RptLst = new string[0];
            ReportUtilities.Rpt_Usg_Str(connection, "" + GlobalValues.CHR165 + "note", RptDsn, RptLst, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
            GlobalValues.VarLst = string.Empty;
            GlobalValues.VarDta = new string[0];
        }

    #endregion

    #region - - Rpt2000NewForm - -

        /// <summary>
        /// Closes the current output with Rpt_End_Rpt and starts a new form whose text is the
        /// header alone, then recomputes the text height from that header. Rpt00020000 passes its
        /// accumulated page text as DtlTxt and the global header as RptHdr.
        /// </summary>
        private static void Rpt2000NewForm(RENBEREN.SQL.Connection connection, ref string DtlTxt, string RptHdr, ref int TxtHgt)
        {
            string NxtXtr = string.Empty;
            ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
            DtlTxt = RptHdr;
            string CurXtr = RptHdr;
            TxtHgt = 0;
            // Each pass adds the number that Str_Nxt_Str mode 3 takes from the header up to a tab,
            // then mode 2 advances past the next line break. The loop depends on these ref calls
            // shortening CurXtr until it is empty. If the numbers taken are 12 and 8, TxtHgt ends
            // at 20.
            while (CurXtr.Length > 0)
            {
                TxtHgt = (int)(TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref CurXtr, "\t")));
                NxtXtr = MBString.Str_Nxt_Str(2, ref CurXtr, GlobalValues.CrtLnf);
            }
        }

    #endregion

    #region - - Rpt2000NewPage - -

        /// <summary>
        /// Starts a new page through Rpt_New_Pge, then advances both page counters and stores the
        /// new PagRpc as text in RepPag, so PagRpc 4 becomes 5 and RepPag becomes "5". DspPgn
        /// advances only while it is below NumPge and Rpt_Fnd_Det returns a positive value for it,
        /// so DspPgn never passes NumPge. TxtHgt returns to 0 for the empty page.
        /// </summary>
        private static void Rpt2000NewPage(RENBEREN.SQL.Connection connection, ref string DtlTxt, ref int PagNbr, ref int PagRpc, ref string RepPag, ref int DspPgn, ref int TxtHgt)
        {
            int i = 0;
            ReportUtilities.Rpt_New_Pge(connection, ref DtlTxt, true, PagNbr, ref DspPgn);
            PagNbr = PagNbr + 1;
            PagRpc = PagRpc + 1;
            RepPag = PagRpc.ToString().Trim();
            if (DspPgn < GlobalValues.NumPge)
            {
                i = ReportUtilities.Rpt_Fnd_Det(DspPgn, GlobalValues.ObjDta);
                if (i > 0)
                {
                    DspPgn = DspPgn + 1;
                }
            }
            TxtHgt = 0;
        }

    #endregion

    #region - - Vfy_Prd - -

        /// <summary>
        /// Returns 0 when printing may go on and -1 when PrintingStopLight is already red. When
        /// PriYr is 0 and no first period-year selection was made, it turns the light red and
        /// throws instead of returning.
        /// </summary>
        public static int Rpt_Vfy_Prd(int PriYr)
        {
            int NewPrd = 0;
            if (PriYr == 0 && ReportObjects.PeriodYearSelection1.Length == 0)
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Missing period selection. Period selection is required for this report.");
            }
            if (PrintingStopLight.IsRed)
            {
                NewPrd = -1;
            }
            return NewPrd;
        }

    #endregion

    #region - - IsReportSingleYearSelectionCriteria - -
        /// <summary>
        /// Throws after turning the stop light red when the two posting years differ, and otherwise
        /// returns true; it never returns false, so callers rely on the exception.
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
    #endregion

    #region - - Rpt00020000 - -
        /// <summary>
        /// Runs the report without drill-down; each drill-down step below is skipped when the
        /// controller is null.
        /// </summary>
        public static void Rpt00020000(string[] RptLns)
        {
            Rpt00020000(RptLns, null);
        }

        /// <summary>
        /// Builds and prints the banded report. RptLns holds the definition lines from index 1,
        /// GlobalValues.RptSql the query, RepGrp up to three group fields and RepFld the field list
        /// used to locate them. The method returns without finishing when the stop light turns red,
        /// and throws NoRecordsFoundException when the query returns no rows.
        /// </summary>
        public static void Rpt00020000(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // The connection is disposed when the using block ends, including on every early
            // return and exception below.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                MiddleMan.FldPrp FldPrps = new MiddleMan.FldPrp();
                string AllFld = string.Empty;
                string CalcFld = string.Empty;
                string WhrFld = string.Empty;
                string RptHdr = string.Empty;
                string HdrTxt = string.Empty;
                string RptCnt = string.Empty;
                int Pos5 = 0;
                string GrpHdr = string.Empty;
                string GrpDta = string.Empty;
                string GrpWrk = string.Empty;
                string RpcGrp = string.Empty;
                string TtlLin = string.Empty;
                string TtlRdt = string.Empty;
                string TtAmts = string.Empty;
                string TotLin = string.Empty;
                string RptLin = string.Empty;
                string RptTxt = string.Empty;
                string[] idList = null;
                string[] nameList = null;
                int TxtHgt = 0;
                int DtlGrp = 0;
                int FstLev = 0;
                int SecLev = 0;
                int ThrLev = 0;
                string CurRec = string.Empty;
                string CurFld = string.Empty;
                StringBuilder FmtFld = new StringBuilder();
                string RecFld = string.Empty;
                string HldFld = string.Empty;
                string HldRec = string.Empty;
                string HldSt1 = string.Empty;
                string HldSt2 = string.Empty;
                string HldSt3 = string.Empty;
                string FldLst = string.Empty;
                int FldCnt = 0;
                List<string> SqlRcd = new List<string>();
                // An empty variable list is replaced by a fixed default before any band is
                // evaluated.
                if (GlobalValues.VarLst.Length == 0)
                {
                    GlobalValues.VarLst = "{prddte[D]}";
                }
                int curIdx, idx;
                bool noPageFeed = false;
                // For non-supervisors, the calculated-field and WHERE-clause field lists are
                // appended to the report's field list, so the security check also covers fields
                // used only in calculations or filters. For supervisors both helpers return empty
                // text.
                AllFld = GlobalValues.AllFld;
                CalcFld = Rpt_Fld_Clc();
                WhrFld = Rpt_Whr_Fld();
                AllFld = AllFld + CalcFld + WhrFld;
                // if the user does not have access to a field in this report then check the setting if they 
                // should be able to print and potentially to edit and save the report 
                if (Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // Runs only when the calculation list contains an embedded [select query, compared
                // case-insensitively.
                if (GlobalValues.RepClc != "" && GlobalValues.RepClc.ToLower().IndexOf("[select") > -1)
                    ReportUtilities.ReplaceReportHeaderCalculatedFields(connection);
                // From here on the local RptHdr holds the accumulated page text, starting as the
                // header, and it is passed as DtlTxt to every helper; GlobalValues.RptHdr remains
                // the header.
                RptHdr = GlobalValues.RptHdr;
                HdrTxt = GlobalValues.RptHdr;
                // This is the same height sum as in Rpt2000NewForm, so TxtHgt starts at the total
                // height of the report header lines.
                while (HdrTxt.Length > 0)
                {
                    TxtHgt = (int)(TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrTxt, "\t")));
                    RptCnt = MBString.Str_Nxt_Str(2, ref HdrTxt, GlobalValues.CrtLnf);
                }
                // Definition lines start at index 1 and stop at the first null entry. The first
                // tab-delimited item of each line is its band tag, given by name or number:
                // group1/2, group2/3 and group3/4 are group headers, detail/5 is the detail band,
                // subtotal3/6, subtotal2/7 and subtotal1/8 are subtotals, and total/9 is the grand
                // total. A line beginning "detail" plus a tab is appended to RptLin with a line
                // break.
                for (idx = 1; idx <= RptLns.GetUpperBound(0); idx++)
                { // get the report
                    if (RptLns[idx] == null)
                    {
                        break;
                    }
                    RptTxt = RptLns[idx];
                    GrpHdr = MBString.Str_Nxt_Str(2, ref RptTxt, "\t").Trim();
                    // Recognised tags continue the loop; 10 and noprint leave the switch and are
                    // appended to FmtFld; any other tag is dropped.
                    switch (GrpHdr.ToLower())
                    {
                        case "group1":
                        case "2":
                            GrpDta = GrpDta + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "group2":
                        case "3":
                            TtlLin = TtlLin + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "group3":
                        case "4":
                            TtlRdt = TtlRdt + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "detail":
                        case "5":
                            RptLin = RptLin + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "subtotal3":
                        case "6":
                            GrpWrk = GrpWrk + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "subtotal2":
                        case "7":
                            TtAmts = TtAmts + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "subtotal1":
                        case "8":
                            TotLin = TotLin + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "total":
                        case "9":
                            RpcGrp = RpcGrp + RptLns[idx] + GlobalValues.CrtLnf;
                            continue;
                        case "10":
                            break;
                        case "noprint":
                            break;
                        default:
                            continue;
                    }
                    FmtFld.Append(RptLns[idx] + GlobalValues.CrtLnf);
                }

                // Drill-down column ids come from the report header. Band names are gathered from
                // every band except the grand total, and only when the header yields at least two
                // ids; otherwise nameList stays a one-slot array.
                if (drillDownController != null)
                {
                    idList = CalcProcessing.GetColumnHeaders(GlobalValues.RptHdr);
                    nameList = new string[1];
                    if (idList.GetUpperBound(0) > 0)
                    {
                        nameList = CalcProcessing.GetColumnHeaders((GrpDta + TtlLin + TtlRdt + RptLin + GrpWrk + TtAmts + TotLin));
                    }
                }

                string SetGrp = GlobalValues.RepGrp;
                // Each call consumes one comma item of RepGrp; a missing level yields an empty
                // name and position 0, so OldFld[0] stands in for that level's key.
                string Grp1 = FindNextGroup(ref SetGrp, out FstLev);
                string Grp2 = FindNextGroup(ref SetGrp, out SecLev);
                string Grp3 = FindNextGroup(ref SetGrp, out ThrLev);

                // Drops the first six characters, the length of SELECT, and keeps the column list
                // before the first FROM, so "SELECT a.x, b.y FROM t" gives "a.x, b.y". RptSql must
                // contain FROM; otherwise the computed length is -1 and Substring throws.
                CurRec = GlobalValues.RptSql.Substring(6).Trim();
                Pos5 = CurRec.ToUpper().IndexOf("FROM") + 1;
                RecFld = CurRec.Substring(0, System.Math.Min(CurRec.Length, Pos5 - 1)).Trim();

                if (drillDownController != null)
                {
                    // The drill-down record number is added to both the SQL and RecFld before the
                    // field count is taken, so the extra column gets a slot.
                    CalcProcessing.AppendRecnumToReportSQL(ref GlobalValues.RptSql, ref RecFld);
                }

                GlobalValues.GlbFld = RecFld;
                // There is one more field than there are commas, and arrays get FldCnt + 1 slots
                // because fields are addressed from 1; three fields with two commas give FldCnt 3
                // and arrays of length 4.
                FldCnt = MBString.Str_Ins_Cnt(RecFld, ",") + 1;
                string[] fldZro = new string[FldCnt + 1];
                idx = 0;
                FldLst = RecFld;
                // Numeric fields with 2, 4 or 6 decimals are marked for summing by storing the
                // lowercase first six characters of their name, the same prefix Rpt_Chk_Scr uses
                // as a table key. All other slots stay null, and those fields are copied rather
                // than summed.
                while (FldLst.Length > 0)
                {
                    idx++;
                    CurFld = MBString.Str_Nxt_Str(1, ref FldLst, ",");
                    MiddleMan.Dbs_Get_Prp_New(ref CurFld, ref FldPrps);
                    if (FldPrps.FldTyp == "N" && (FldPrps.FldDec == 2 || FldPrps.FldDec == 4 || FldPrps.FldDec == 6))
                    {
                        fldZro[idx] = CurFld.Substring(0, System.Math.Min(CurFld.Length, 6)).ToLower();
                    }
                }

                // dtaAmt[field, level] holds running values for levels 0, the grand total, to 3,
                // the innermost subtotal, which are the level numbers ProcessAllFieldTotals
                // receives. OldFld is the current row and TmpDta the row data handed to the
                // totals.
                string[,] dtaAmt = new string[FldCnt + 1, 4];
                string[] OldFld = new string[FldCnt + 1];
                string[] TmpDta = new string[FldCnt + 1];
                GlobalValues.GlbDta = new string[FldCnt + 1];
                string rowData;

                // All rows come back in one call; rowData is an out string from which one
                // tab-delimited item is taken per row below.
                RowData reportData = MiddleMan.ReadReportData(DatabaseConnection.singleton.Database, GlobalValues.RptSql, out rowData);
                if (PrintingStopLight.IsRed)
                {
                    return;
                }
                // Turns the stop light red before throwing so callers see that the report stopped.
                if (reportData.Count() == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                /****************************************************/
                // Process a batch of records -- Could be one record 
                // or many records, it is unknown. But we know that
                // we are not parsing a group of records but rather
                // we are processing them all from the data tier as 
                // one batch.
                /****************************************************/
                List<string> splitData = reportData.GetFieldData();
                for (int c = 0; c < splitData.Count; c++)
                {
                    OldFld = MBString.ConvertToStringArray(splitData[c]);
                    // DoEvents lets the UI process messages, which is where a cancel can turn the
                    // stop light red; the light is checked right after.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // From the second row on, subtotals for finished groups print before anything
                    // of the new row, innermost first, by comparing the new keys with those held
                    // from the previous row. A level-1 change prints subtotal3, subtotal2 and
                    // subtotal1; a level-2 change prints only subtotal3 and subtotal2; a level-3
                    // change prints only subtotal3.
                    if (DtlGrp > 0)
                    {
                        // Empty keys become "0" so they compare equal to held keys, which were
                        // stored after the same normalization.
                        SetEmptyToZero(ref OldFld[FstLev], ref OldFld[SecLev], ref OldFld[ThrLev]);
                        if (GrpWrk != "")
                        {
                            if (HldSt3 != OldFld[ThrLev] || HldSt2 != OldFld[SecLev] || HldSt1 != OldFld[FstLev])
                            {
                                ProcessAllFieldTotals(connection, 3, GrpWrk, FldCnt, RecFld, ref RptHdr, ref TxtHgt, ref dtaAmt, ref TmpDta, ref noPageFeed, ref drillDownController, idList, nameList);
                            }
                        }
                        if (TtAmts != "")
                        {
                            if (HldSt2 != OldFld[SecLev] || HldSt1 != OldFld[FstLev])
                            {
                                ProcessAllFieldTotals(connection, 2, TtAmts, FldCnt, RecFld, ref RptHdr, ref TxtHgt, ref dtaAmt, ref TmpDta, ref noPageFeed, ref drillDownController, idList, nameList);
                            }
                        }
                        if (TotLin != "" && HldSt1 != OldFld[FstLev])
                        {
                            ProcessAllFieldTotals(connection, 1, TotLin, FldCnt, RecFld, ref RptHdr, ref TxtHgt, ref dtaAmt, ref TmpDta, ref noPageFeed, ref drillDownController, idList, nameList);
                        }
                    }
                    DtlGrp = DtlGrp + 1;
                    // One tab-delimited item of rowData is taken per row, lowercased, and searched
                    // for the marked prefixes.
                    string currentFieldTable = MBString.Str_Nxt_Str(1, ref rowData, "\t").ToLower();

                    // Each marked field whose prefix occurs in that item is added into all four
                    // level columns and formatted as "###,###,###.00", so a running 200.5 plus
                    // 99.5 gives "300.00" and a zero sum gives ".00". Null entries become empty
                    // text first. Unmarked fields just take the row's value in every column.
                    for (var x = 1; x <= FldCnt; x++)
                    {
                        if (fldZro[x] != null && fldZro[x].Length > 0)
                        {
                            if (currentFieldTable.IndexOf(fldZro[x]) >= 0)
                            {
                                for (int yy = 0; yy <= 3; yy++)
                                {
                                    if (dtaAmt[x, yy] == null)
                                    {
                                        dtaAmt[x, yy] = string.Empty;
                                    }
                                    if (OldFld[x] == null)
                                    {
                                        OldFld[x] = string.Empty;
                                    }
                                    string total = (MBString.Str_Num_Val(dtaAmt[x, yy]) + MBString.Str_Num_Val(OldFld[x])).ToString("###,###,###.00");
                                    dtaAmt[x, yy] = total;
                                }
                            }
                        }
                        else
                        {
                            for (int yy = 0; yy <= 3; yy++)
                            {
                                dtaAmt[x, yy] = OldFld[x];
                            }
                        }
                    }
                    // Repeated here because the earlier normalization runs only from the second
                    // row on.
                    SetEmptyToZero(ref OldFld[FstLev], ref OldFld[SecLev], ref OldFld[ThrLev]);
                    if (drillDownController != null)
                    {
                        drillDownController.rowType = eRowType.eGroup;
                    }
                    // On a level-1 key change after the first row, GrpFrm 2 starts a new form, or
                    // else GrpPge 2 starts a new page, and then the group1 band prints. Clearing
                    // HldSt2 forces the level-2 header to print again under the new level-1 group.
                    if (Grp1 != "" && HldSt1 != OldFld[FstLev])
                    {
                        if (GlobalValues.GrpFrm == 2 && DtlGrp > 1)
                        {
                            Rpt2000NewForm(connection, ref RptHdr, GlobalValues.RptHdr, ref TxtHgt);
                        }
                        if (GlobalValues.GrpFrm != 2 && GlobalValues.GrpPge == 2 && DtlGrp > 1)
                        {
                            Rpt2000NewPage(connection, ref RptHdr, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc, ref GlobalValues.RepPag, ref GlobalValues.DspPgn, ref TxtHgt);
                        }
                        SetGlobalVariableValues(connection, GrpDta, OldFld, RecFld, ref RptHdr, ref TxtHgt, ref idList, ref nameList, ref drillDownController, RptLin, false);
                        HldSt2 = "";
                        HldSt1 = OldFld[FstLev];
                    }
                    // A level-2 change works the same way with value 3. A new form first repeats
                    // the group1 band so the form opens with its outer header, and clearing HldSt3
                    // forces the level-3 header to print.
                    if (Grp2 != "" && HldSt2 != OldFld[SecLev])
                    {
                        if (GlobalValues.GrpFrm == 3 && DtlGrp > 1)
                        {
                            Rpt2000NewForm(connection, ref RptHdr, GlobalValues.RptHdr, ref TxtHgt);
                            SetGlobalVariableValues(connection, GrpDta, OldFld, RecFld, ref RptHdr, ref TxtHgt, ref idList, ref nameList, ref drillDownController, RptLin, false);
                        }
                        if (GlobalValues.GrpFrm != 3 && GlobalValues.GrpPge == 3 && DtlGrp > 1)
                        {
                            Rpt2000NewPage(connection, ref RptHdr, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc, ref GlobalValues.RepPag, ref GlobalValues.DspPgn, ref TxtHgt);
                        }
                        SetGlobalVariableValues(connection, TtlLin, OldFld, RecFld, ref RptHdr, ref TxtHgt, ref idList, ref nameList, ref drillDownController, RptLin, false);
                        HldSt3 = "";
                        HldSt2 = OldFld[SecLev];
                    }
                    // A level-3 change works with value 4. A new form repeats both outer headers;
                    // GlbDta is filled from the row first, and the skip flag stops
                    // SetGlobalVariableValues from copying it again.
                    if (Grp3 != "" && HldSt3 != OldFld[ThrLev])
                    {
                        if (GlobalValues.GrpFrm == 4 && DtlGrp > 1)
                        {
                            Rpt2000NewForm(connection, ref RptHdr, GlobalValues.RptHdr, ref TxtHgt);
                            for (idx = 1; idx <= OldFld.GetUpperBound(0); idx++)
                            {
                                GlobalValues.GlbDta[idx] = OldFld[idx];
                            }
                            bool skipSettingGlobalVar = true;
                            SetGlobalVariableValues(connection, GrpDta, OldFld, RecFld, ref RptHdr, ref TxtHgt, ref idList, ref nameList, ref drillDownController, RptLin, skipSettingGlobalVar);
                            SetGlobalVariableValues(connection, TtlLin, OldFld, RecFld, ref RptHdr, ref TxtHgt, ref idList, ref nameList, ref drillDownController, RptLin, skipSettingGlobalVar);
                        }
                        if (GlobalValues.GrpFrm != 4 && GlobalValues.GrpPge == 4 && DtlGrp > 1)
                        {
                            Rpt2000NewPage(connection, ref RptHdr, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc, ref GlobalValues.RepPag, ref GlobalValues.DspPgn, ref TxtHgt);
                        }
                        SetGlobalVariableValues(connection, TtlRdt, OldFld, RecFld, ref RptHdr, ref TxtHgt, ref idList, ref nameList, ref drillDownController, RptLin, false);
                        HldSt3 = OldFld[ThrLev];
                    }
                    // Value 1 in GrpFrm or GrpPge breaks before every detail row after the first;
                    // at every level GrpFrm takes precedence over GrpPge.
                    if (GlobalValues.GrpFrm == 1 && DtlGrp > 1)
                    {
                        Rpt2000NewForm(connection, ref RptHdr, GlobalValues.RptHdr, ref TxtHgt);
                    }
                    if (GlobalValues.GrpFrm != 1 && GlobalValues.GrpPge == 1 && DtlGrp > 1)
                    {
                        Rpt2000NewPage(connection, ref RptHdr, ref GlobalValues.PagNbr, ref GlobalValues.PagRpc, ref GlobalValues.RepPag, ref GlobalValues.DspPgn, ref TxtHgt);
                    }
                    // Global row data is refreshed before the detail band so its variables reflect
                    // this row.
                    for (idx = 1; idx <= OldFld.GetUpperBound(0); idx++)
                    {
                        GlobalValues.GlbDta[idx] = OldFld[idx];
                    }
                    if (RptLin != "")
                    {
                        // Text length and page number are captured before printing so
                        // ProcessDrillDown can locate the text this row adds.
                        curIdx = RptHdr.Length;
                        HldRec = CalcProcessing.GetReportPageNumber().ToString();
                        if (drillDownController != null)
                        {
                            drillDownController.rowType = eRowType.eDetail;
                            drillDownController.mstrPrePrintDetail = RptHdr;
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, RecFld, RptLin, OldFld, ref RptHdr, ref TxtHgt, ref GlobalValues.RptHdr, ref noPageFeed, ref drillDownController);
                        if (drillDownController != null)
                        {
                            ReportUtilities.ProcessDrillDown((int)MBString.Str_Num_Val(HldRec), curIdx, GlobalValues.RptHdr, RptHdr, RptLin, drillDownController, idList, nameList, 0);
                        }
                    }
                    if (GlobalValues.RptClcNme != "")
                    {
                        if (drillDownController != null)
                        {
                            drillDownController.rowType = eRowType.eSubtotal;
                        }

                        // GlobalValues.RptClcNme is passed both as the expression and as a ref
                        // target, so whatever Rpt_Evl_Str leaves in it is what StoreQueryGridData
                        // receives.
                        ReportUtilities.Rpt_Evl_Str(connection, RecFld, GlobalValues.RptClcNme, OldFld, ref GlobalValues.RptClcNme, ref drillDownController, ref SqlRcd);
                        if (drillDownController != null)
                        {
                            drillDownController.StoreQueryGridData(GlobalValues.RptClcNme);
                        }
                    }
                    for (idx = 1; idx <= FldCnt; idx++)
                    {
                        TmpDta[idx] = OldFld[idx];
                    }
                }
                // After the last row every subtotal band closes, innermost first. The grand total
                // at level 0 then goes through ProcessAllFieldTotals unconditionally, which prints
                // it only if its text is not empty, and Rpt_End_Rpt finishes the output.
                SetEmptyToZero(ref OldFld[FstLev], ref OldFld[SecLev], ref OldFld[ThrLev]);
                if (GrpWrk != "")
                {
                    ProcessAllFieldTotals(connection, 3, GrpWrk, FldCnt, RecFld, ref RptHdr, ref TxtHgt, ref dtaAmt, ref TmpDta, ref noPageFeed, ref drillDownController, idList, nameList);
                }
                if (TtAmts != "")
                {
                    ProcessAllFieldTotals(connection, 2, TtAmts, FldCnt, RecFld, ref RptHdr, ref TxtHgt, ref dtaAmt, ref TmpDta, ref noPageFeed, ref drillDownController, idList, nameList);
                }
                if (TotLin != "")
                {
                    ProcessAllFieldTotals(connection, 1, TotLin, FldCnt, RecFld, ref RptHdr, ref TxtHgt, ref dtaAmt, ref TmpDta, ref noPageFeed, ref drillDownController, idList, nameList);
                }
                ProcessAllFieldTotals(connection, 0, RpcGrp, FldCnt, RecFld, ref RptHdr, ref TxtHgt, ref dtaAmt, ref TmpDta, ref noPageFeed, ref drillDownController, idList, nameList);
                ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);
            }
        }

    #endregion

    #region - - Begin Set Empty To Zero - -
        /// <summary>
        /// Replaces empty text with "0" in each of the three group keys; null values are left as
        /// they are.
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
    #endregion

    #region - - Begin Process All Field Totals - -
        /// <summary>
        /// Replaces the calculated totals of the given level and prints the totals section.
        /// </summary>
        private static void ProcessAllFieldTotals(RENBEREN.SQL.Connection connection, int level, string TmpTxt, int NumFld, string FldStr, ref string DtlTxt, ref int TxtHgt, ref string[,] dtattl, ref string[] TmpDta, ref bool noPageFeed, ref DrillDown.Controller drillDownController, string[] strHeaders, string[] strFieldNames)
        {
            int Indexp = 0;
            string NszAmt = string.Empty;
            string PrtTxt = TmpTxt;

            // For Excel output, the calculation names are collected as a comma list from every
            // other tab-delimited item of RepClc, starting with the first. That list is passed
            // with the band text to RetainReplacementFieldsForExcel.
            if (GlobalValues.IsExcelOutput)
            {
                string RepClc = GlobalValues.RepClc;
                string repClc = string.Empty;
                string srcChr = string.Empty;
                while (RepClc.Length > 0)
                {
                    repClc = repClc + srcChr + MBString.Str_Nxt_Stx(ref RepClc, "\t");
                    srcChr = ",";
                    MBString.Str_Nxt_Str(2, ref RepClc, "\t");
                }

                ReportUtilities.RetainReplacementFieldsForExcel(ref TmpTxt, repClc);
            }

            // ClcLst is addressed from 1. Every case-insensitive occurrence of a calculation name
            // is replaced with that level's numeric total, or with the NonTtl text when the total
            // is 0. Both are then reset, so the next group at this level starts empty.
            for (int x = 1; x <= GlobalValues.ClcLst.GetUpperBound(0); x++)
            {
                Indexp = TmpTxt.ToLower().IndexOf(GlobalValues.ClcLst[x].ToLower()) + 1;
                while (Indexp > 0)
                {
                    if (GlobalValues.ClcTtl[level, x] == 0)
                    {
                        NszAmt = GlobalValues.NonTtl[level, x];
                    }
                    else
                    {
                        NszAmt = GlobalValues.ClcTtl[level, x].ToString();
                    }
                    // Indexp is 1-based, so the kept prefix ends just before the match and the
                    // text resumes 13 characters after the match start; a match at zero-based 4
                    // keeps characters 0 to 3 and resumes at 17. The search repeats until no
                    // occurrence remains.
                    TmpTxt = TmpTxt.Substring(0, System.Math.Min(TmpTxt.Length, Indexp - 1)) + NszAmt + TmpTxt.Substring(Indexp + 12);
                    GlobalValues.ClcTtl[level, x] = 0;
                    GlobalValues.NonTtl[level, x] = "";
                    Indexp = TmpTxt.ToLower().IndexOf(GlobalValues.ClcLst[x].ToLower()) + 1;
                }
            }

            // The level's values move into TmpDta for printing and the column is cleared, so the
            // next group at this level sums from empty.
            for (int CurFld = 1; CurFld <= NumFld; CurFld++)
            {
                TmpDta[CurFld] = dtattl[CurFld, level];
                dtattl[CurFld, level] = "";
            }
            // Length and page are captured before printing for drill-down, and PrtTxt keeps the
            // band as it was before names were replaced. Drill-down is recorded only for subtotal
            // levels 1 to 3, not for the grand total.
            var currentNumOfLinesSoFar = DtlTxt.Length;
            var pageNumber = CalcProcessing.GetReportPageNumber();
            if (TmpTxt != "")
            {
                if (drillDownController != null)
                {
                    drillDownController.mstrPrePrintDetail = DtlTxt;
                    drillDownController.rowType = eRowType.eSubtotal;
                }
                ReportUtilities.Rpt_Usg_Str(connection, FldStr, TmpTxt, TmpDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, ref noPageFeed, ref drillDownController);

                if (drillDownController != null && level > 0) //Totals
                {
                    ReportUtilities.ProcessDrillDown(pageNumber, currentNumOfLinesSoFar, GlobalValues.RptHdr, DtlTxt, PrtTxt, drillDownController, strHeaders, strFieldNames, level);
                }
            }
        }
    #endregion

    #region - - SetGlobalVariableValues - -
        /// <summary>
        /// Prints a group header band when it has text. Unless skipSettingGlobalVar is set, the row
        /// is first copied into GlbDta so band variables resolve to it. Text length and page are
        /// captured before printing for ProcessDrillDown, which records the band at level 0, and
        /// each call starts with its own noPageFeed set to false.
        /// </summary>
        private static void SetGlobalVariableValues(RENBEREN.SQL.Connection connection, string group, string[] FldDta, string FldStr, ref string DtlTxt, ref int TxtHgt, ref string[] strHeaders, ref string[] strFieldNames, ref ZalriRix.DrillDown.Controller drillDownController, string detail, bool skipSettingGlobalVar)
        {
            if (group != "")
            {
                if (!skipSettingGlobalVar)
                {
                    for (int idx = 1; idx <= FldDta.GetUpperBound(0); idx++)
                    {
                        GlobalValues.GlbDta[idx] = FldDta[idx];
                    }
                }
                int curIdx = DtlTxt.Length; ;
                int HldRec = CalcProcessing.GetReportPageNumber();
                if (drillDownController != null)
                {
                    drillDownController.mstrPrePrintDetail = DtlTxt;
                }

                bool noPageFeed = false;
                ReportUtilities.Rpt_Usg_Str(connection, FldStr, group, FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, ref noPageFeed, ref drillDownController);
                if (drillDownController != null)
                {
                    ReportUtilities.ProcessDrillDown(HldRec, curIdx, GlobalValues.RptHdr, DtlTxt, group, drillDownController, strHeaders, strFieldNames, 0);
                }
            }
        }
    #endregion

        /// <summary>
        /// Takes the next comma item from groups, returns it, and sets position to its 1-based
        /// index in GlobalValues.RepFld by counting the commas before its first match. With RepFld
        /// "a.x,b.y,c.z" and group "b.y", the match starts at 4 and the prefix "a.x,b" has one
        /// comma, so position is 2. An empty item gives 0, and a name not found in RepFld gives 1
        /// because the prefix is then empty.
        /// </summary>
        private static string FindNextGroup(ref string groups, out int position)
        {
            var returnedGroup = MBString.Str_Nxt_Str(1, ref groups, ",");
            position = returnedGroup != "" ? MBString.Str_Ins_Cnt(GlobalValues.RepFld.Substring(0, System.Math.Min(GlobalValues.RepFld.Length, GlobalValues.RepFld.IndexOf(returnedGroup) + 1)), ",") + 1 : 0;
            return returnedGroup;
        }

    #region - - Rpt_Fld_Clc - -

        /// <summary>
        /// For non-supervisors, collects the column names of every embedded [SELECT ... FROM ...]
        /// query in GlobalValues.RepClc. The text is uppercased for matching, and the names are
        /// output lowercased with a comma before each. Supervisors get empty text.
        /// </summary>
        public static string Rpt_Fld_Clc()
        {
            string CalcScrFields = string.Empty;
            string CalcFields = string.Empty;
            string CalcFld = string.Empty;
            int LBrkPos = 0;
            int RBrkPos = 0;
            string CalcStr = string.Empty;
            int FrmPos = 0;
            string FldStr = string.Empty;
            string CurFld = string.Empty;
            System.Text.StringBuilder FldStr1 = new System.Text.StringBuilder();
            FldStr1.Append(string.Empty);
            if (!Security.IsUserSupervisor(GlobalValues.strUserID))
            {
                CalcFields = GlobalValues.RepClc.ToUpper();
                while (CalcFields.IndexOf("[SELECT") >= 0)
                {
                    CalcFld = CalcFields.Substring(CalcFields.IndexOf("[SELECT"));
                    LBrkPos = CalcFields.IndexOf(']') + 1;
                    // A ']' whose character two places back is '[' closes a one-letter bracket
                    // inside the query, as in "[SELECT X[D] FROM T]", so the search moves on to
                    // the next ']'.
                    RBrkPos = CalcFld.IndexOf(']') + 1;
                    // loop until we get the right closing bracket, not any inside the query
                    while (CalcFld[RBrkPos - 3].ToString() == "[")
                    {
                        RBrkPos = CalcFld.IndexOf("]", RBrkPos) + 1;
                    }
                    CalcStr = CalcFld.Substring(0, System.Math.Min(CalcFld.Length, RBrkPos));
                    // retrieve only the field names
                    FrmPos = CalcStr.IndexOf("FROM");
                    FrmPos = FrmPos - 8;
                    // The names run from just after "[SELECT" to the character before the space
                    // preceding FROM. In "[SELECT A,B FROM T]", FROM is at 12, giving characters 7
                    // to 10, " A,B", which trims to "A,B".
                    FldStr = CalcStr.Substring(7, FrmPos).ToLower().Trim();
                    // create a list of each field
                    while (FldStr.Length > 0)
                    {
                        CurFld = MBString.Str_Nxt_Str(1, ref FldStr, ",");
                        FldStr1.Append("," + CurFld.ToLower());
                    }
                    // move to the next nested calculated field for processing
                    CalcFields = CalcFields.Substring(LBrkPos);
                }
                CalcScrFields = FldStr1.ToString();
            }
            return CalcScrFields;
        }

    #endregion

    #region - - Rpt_Whr_Fld - -

        /// <summary>
        /// For non-supervisors whose query has a WHERE clause, builds lowercase table.field names
        /// from the text around each '.' after WHERE and keeps those not already in
        /// GlobalValues.AllFld, each preceded by a comma. Supervisors and queries without WHERE get
        /// empty text.
        /// </summary>
        public static string Rpt_Whr_Fld()
        {
            string WheScrFields = string.Empty;
            string WheTemp = string.Empty;
            string w = string.Empty;
            string TmpFld = string.Empty;
            System.Text.StringBuilder WheFlds = new System.Text.StringBuilder();
            WheFlds.Append(string.Empty);
            if (!Security.IsUserSupervisor(GlobalValues.strUserID) && GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
            {
                WheTemp = GlobalValues.RptSql.Substring(GlobalValues.RptSql.ToUpper().IndexOf("WHERE"));
                while (WheTemp.Length > 0)
                {
                    w = MBString.Str_Nxt_Str(1, ref WheTemp, ".");
                    // Both sides of the dot must be longer than five characters. The last six
                    // characters before it and the first six after it form the name, so "WHERE
                    // custmr.custnm = 1" yields "custmr.custnm". Repeated names are not merged.
                    if (w.Length > 5 && WheTemp.Length > 5)
                    {
                        TmpFld = (w.Substring(w.Length - System.Math.Min(w.Length, 6)) + "." + WheTemp.Substring(0, System.Math.Min(WheTemp.Length, 6))).ToLower();
                        if (GlobalValues.AllFld.ToLower().IndexOf(TmpFld) + 1 == 0)
                        {
                            WheFlds.Append("," + TmpFld.ToLower());
                        }
                    }
                }
                WheScrFields = WheFlds.ToString();
            }
            return WheScrFields;
        }

    #endregion

    #region - - Rpt_Chk_Scr - -

        /// <summary>
        /// Checks a report's fields and throws the report message when any of them is restricted.
        /// </summary>
        public static int Rpt_Chk_Scr(ref string FldChk)
        {
            return Rpt_Chk_Scr(ref FldChk, false);
        }

        /// <summary>
        /// Passes the alert choice on and leaves out the other-user wording.
        /// </summary>
        public static int Rpt_Chk_Scr(ref string FldChk, bool isAlert)
        {
            return Rpt_Chk_Scr(ref FldChk, isAlert, false);
        }
        /// <summary>
        /// For non-supervisors, consumes the comma list in FldChk, leaving it empty, and keeps the
        /// entries that occur in ReportUtilities.ScrLst. Each kept field is listed with its table
        /// description and its user-defined or localized field description. A non-empty list is
        /// thrown in a CustomErrorException whose wording depends on the alert, other-user and
        /// email-list flags; supervisors are not checked.
        /// </summary>
        public static int Rpt_Chk_Scr(ref string FldChk, bool isAlert, bool isOtherUserAlert, bool isEmailListQuery = false)
        {
            int Rpt_Chk_Src = 0;
            string[] scrLst = new string[2];
            MiddleMan.FldPrp FldProp = new MiddleMan.FldPrp();
            string FldCur = string.Empty;
            string FldLst = string.Empty;
            string TblNsw = string.Empty;
            string TblOld = string.Empty;
            string FldNsw = string.Empty;
            System.Text.StringBuilder FldTxt = new System.Text.StringBuilder();
            FldTxt.Append(string.Empty);
            if (!Security.IsUserSupervisor(GlobalValues.strUserID))
            {
                while (FldChk != "")
                {
                    FldCur = MBString.Str_Nxt_Str(1, ref FldChk, ",");
                    if (FldCur != "" && ReportUtilities.ScrLst.IndexOf(FldCur) >= 0)
                    {
                        FldLst = FldLst + FldCur + "\t";
                    }
                }
                while (FldLst != "")
                {
                    FldCur = MBString.Str_Nxt_Str(1, ref FldLst, "\t");
                    // An entry is handled only if it does not occur again later in the list, so
                    // each repeated field is listed once, at its last occurrence.
                    if (FldLst.IndexOf(FldCur) + 1 == 0)
                    {
                        MiddleMan.Dbs_Get_Prp_New(ref FldCur, ref FldProp);
                        TblNsw = FldCur.Substring(0, System.Math.Min(FldCur.Length, 6)).ToLower();
                        // The table description is fetched only when the six-character prefix
                        // changes; if the lookup misses, the previous table's description stays in
                        // FldNsw.
                        if (TblNsw != TblOld)
                        {
                            if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(TblNsw + "¦0", out MiddleMan.FldPrp props))
                            {
                                FldNsw = props.TblDsc;
                            }
                            TblOld = TblNsw;
                        }
                        string fieldDesc = ReportUtilities.GetUserDefOrLocalizedDataIfExists(FldProp.FldDsc, FldProp.UsrDsc, FldProp.CanDsc);
                        FldTxt.Append(FldNsw + "   " + fieldDesc + GlobalValues.CrtLnf);
                    }
                }
                if (FldTxt.ToString() != "")
                {
                    Rpt_Chk_Src = -1;
                    if (isAlert)
                    {
                        if (isOtherUserAlert)
                        {
                            throw new CustomErrorException(" does not have security access to the following field(s) in this alert: " + FldTxt.ToString());
                        }
                        else
                        {
                            throw new CustomErrorException("You do not have security access to the following field(s) in this alert: " + FldTxt.ToString());
                        }
                    }
                    else if (isEmailListQuery)
                    {
                        throw new CustomErrorException("You do not have security access to the following field(s) used by this query:\n\n" + FldTxt.ToString());
                    }

                    else
                    {
                        throw new CustomErrorException("Unable to print report." + GlobalValues.CrtLnf + "You do not have security access to the following field(s) in this report." + GlobalValues.CrtLnf + GlobalValues.CrtLnf + FldTxt.ToString());
                    }
                }
            }
            // Every non-empty list throws, so a method that completes returns 0.
            return Rpt_Chk_Src;
        }


        #endregion
    }
}
