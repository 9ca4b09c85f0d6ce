/*
 * Builds a payroll check register followed by a payroll summary, both written line by line through
 * ReportUtilities. A deduction-definition lookup table is loaded first. The detail query is then
 * built from the global report SQL, an optional direct-deposit filter and an ordering picked by
 * GlobalValues.RptOpt. Each row goes to Check_Register_PrtPayRec, with control breaks adding
 * employee and position subtotals and a grand total. The summary re-runs the same query to total
 * gross, net, advances and each calculation's amount, then prints add-on, deduction and overhead
 * sections. SavHld, RptWid and GlobalValues.RptHdr are threaded by ref through every print call,
 * and each total line gets a drill-down formula built from GUIDs captured just after the lines it
 * sums.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region Check Register

        /// <summary>
        /// Check Register
        /// </summary>
        public static void Rpt05010221(string[] RptLns, Controller Controller)
        {
            // Per-position running totals for option 4. Slots 1 to 4 receive each employee
            // subtotal and are reset for every new position.
            decimal[] DedArr = new decimal[6];
            // Per-employee totals in slots 1 to 4. It is a reference-type array, so
            // Check_Register_PrtPayRec adds into it directly. It is replaced with a fresh array
            // before each group.
            decimal[] GrdTotPrt = new decimal[5];
            // Substitution values handed to the line templates, used from index 1 upward. Every
            // print call reads whatever is currently in slots 1 to 4, so they are set right before
            // each total line.
            string[] LclRptLns = new string[21];
            // Report-wide totals that Check_Register_PrtPayRec adds into. This array is never
            // reset, so it holds the sum over every printed record for the grand total line.
            decimal[] TotChk = new decimal[5];
            // Record numbers of every deduction calculation. It grows one slot per row with index
            // 0 left unused, so the j-th row sits at SavAdd[j].
            decimal[] SavAdd = new decimal[0];
            string AllFld = string.Empty;
            string FldSel = string.Empty;
            string RptWhr = string.Empty;
            string SavHld = string.Empty;
            string tmpStr = string.Empty;
            int RptWid = 0;
            string TmpFld = string.Empty;
            int NoRecsFnd = 0;
            int FldCnt = 0;
            string tmpQry = string.Empty;
            int j = 0;
            int TtlWid = 0;
            string tmpWhrInc = string.Empty;
            decimal EmpNum = 0;
            decimal NxtEmp = 0;
            decimal PstNum = 0;
            decimal NxtPst = 0;
            string PstNme = string.Empty;
            int SavPgn = 0;
            int TphPgn = 0;
            decimal TtlAdv = 0;
            decimal TtlGrs = 0;
            decimal TtlNet = 0;
            string DedFld = string.Empty;
            decimal LstClc = 0;
            decimal CurClc = 0;
            int DedIdx = 0;
            decimal LstRec = 0;
            decimal CurRec = 0;
            decimal TtlAdd = 0;
            decimal TtlDed = 0;
            decimal TtlOvr = 0;
            // Set through ref by Check_Register_PrtPayRec. A final value of -1 adds two extra
            // lines at the end of the summary.
            int ChkFlg = 0;
            string ChkStr = string.Empty;
            int ChkCnt = 0;

            // Stored in the class-level field, which is then passed by ref to
            // Check_Register_PrtPayRec for every record.
            mController = Controller;
            // Keeps the caller's selection text so the filter captions appended below can be
            // removed once the summary has printed.
            string SavSel = GlobalValues.RepSel;

            try
            {
                // The connection is disposed when this block exits, including on the early returns
                // taken when printing is cancelled.
                using (var dbConn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // One option keeps only dirdep = 1 rows and the other keeps only dirdep = 0
                    // rows, so selecting both would leave nothing to print. Setting the stop light
                    // halts printing before the error is raised.
                    if (GlobalValues.RptCk1 == 1 && GlobalValues.RptCk2 == 1)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to print report. Both checkboxes 'Only Include Direct Deposit' and 'Only Include Printed Checks' cannot be selected.");
                    }

                    FldSel = "payded.recnum";
                    tmpQry = "Select " + FldSel + " from payded";
                    string[] DedDta = new string[2];

                    // Reads every payded record number to build the lookup table that the
                    // summary's per-calculation totals are added into.
                    RowData fPrecalculationData = dbConn.ReadData(tmpQry);

                    var fRecords = fPrecalculationData.GetFieldData();

                    foreach (string tmpRecords in fRecords)
                    {
                        // Converted rows are read from index 1, so the single selected column
                        // lands in DedDta[1].
                        DedDta = tmpRecords.ConvertToStringArray();
                        j++;
                        // Grows the array by one per row, leaving index 0 empty. For example,
                        // three payded rows give a length of 4 with values in slots 1 to 3.
                        Array.Resize(ref SavAdd, j + 1);
                        SavAdd[j] = DedDta[1].Str_Num_Val();
                    }

                    // Lookup table with one row per calculation: column 0 holds the record number
                    // and column 1 the amount accumulated in the summary. Row 0 is never filled,
                    // and the loops below only use an index above zero.
                    decimal[,] fSavAdd = new decimal[j + 1, 2];
                    for (int I = 1; I <= SavAdd.GetUpperBound(0); I++)
                    {
                        fSavAdd[I, 0] = SavAdd[I];
                    }

                    SavHld = GlobalValues.RptHdr;

                    tmpStr = GlobalValues.RptHdr;
                    // Consumes the header text one column at a time, reading a tab-delimited width
                    // and then skipping to the next CrtLnf, and adds each width to RptWid. For
                    // example, columns of width 10 and 15 give 25.
                    while (tmpStr.Length > 0)
                    {
                        RptWid = (int)(RptWid + MBString.Str_Nxt_Str(3, ref tmpStr, "\t").Str_Num_Val());
                        TmpFld = MBString.Str_Nxt_Str(2, ref tmpStr, GlobalValues.CrtLnf);
                    }
                    // Keeps the full header width so RptWid can be reset after the detail section
                    // ends.
                    TtlWid = RptWid;

                    if (GlobalValues.RptCk1 == 1)
                    {
                        // IndexOf returns -1 when the base SQL has no " WHERE " with surrounding
                        // spaces, which makes the sum 0. In that case the filter must open its own
                        // Where clause; otherwise it is joined with And.
                        if (GlobalValues.RptSql.ToUpper().IndexOf(" WHERE ") + 1 == 0)
                        {
                            tmpWhrInc = " Where payrec.dirdep = 1";
                        }
                        else
                        {
                            tmpWhrInc = " And payrec.dirdep = 1";
                        }
                        // Appends a caption to the selection text shown on the report. The
                        // caller's value is restored at the end from SavSel.
                        GlobalValues.RepSel = GlobalValues.RepSel + "Direct Deposit Only";
                    }
                    if (GlobalValues.RptCk2 == 1)
                    {
                        if (GlobalValues.RptSql.ToUpper().IndexOf(" WHERE ") + 1 == 0)
                        {
                            tmpWhrInc = " Where payrec.dirdep = 0";
                        }
                        else
                        {
                            tmpWhrInc = " And payrec.dirdep = 0";
                        }
                        GlobalValues.RepSel = GlobalValues.RepSel + "Printed Checks Only";
                    }

                    tmpQry = GlobalValues.RptSql;

                    // The ordering drives the control breaks below. Options 2 and 3 keep each
                    // employee's rows together, and option 4 also groups by position first. Any
                    // other value appends neither the filter nor an ORDER BY, and the detail
                    // switch below prints nothing.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            tmpQry = tmpQry + tmpWhrInc + " Order By payrec.recnum";
                            break;
                        case 2:
                            tmpQry = tmpQry + tmpWhrInc + " Order By payrec.empnum, payrec.recnum";
                            break;
                        case 3:
                            tmpQry = tmpQry + tmpWhrInc + " Order By employ.lstnme, employ.fstnme, payrec.recnum";
                            break;
                        case 4:
                            tmpQry = tmpQry + tmpWhrInc + " Order By employ.paypst, employ.lstnme, employ.fstnme, payrec.recnum";
                            break;
                    }

                    AllFld = GlobalValues.AllFld;
                    // Adds the payded, tmcddd and paypst columns used by this report to the field
                    // list before it is validated.
                    AllFld = AllFld + ",payded.recnum,tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clcnme,payded.clctyp";

                    if (GlobalValues.RptOpt == 4)
                    {
                        AllFld = AllFld + ",paypst.pstnme";
                    }

                    FldSel = StandardReports.Rpt_Fld_Clc();
                    RptWhr = StandardReports.Rpt_Whr_Fld();
                    AllFld = AllFld + FldSel + RptWhr;

                    // A -1 result from the field check ends the report quietly with the stop light
                    // set, without raising an exception.
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1) { PrintingStopLight.IsRed = true; return; }

                    // The out parameter receives the selected field list, which sets the size of
                    // each converted row.
                    RowData fData = dbConn.ReadData(tmpQry, false, out FldSel, false, false);

                    var fRecords2 = fData.GetFieldData();

                    NoRecsFnd = fRecords2.Count;
                    // The field count is the number of commas plus one. For example, "a,b,c" gives
                    // 3, and FldDta gets 4 slots because it is 1-based.
                    FldCnt = MBString.Str_Ins_Cnt(FldSel, ",") + 1;
                    string[] FldDta = new string[FldCnt + 1];

                    // An empty result is reported as NoRecordsFoundException. The catch below logs
                    // it and rethrows it unchanged.
                    if (NoRecsFnd == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // These strings accumulate drill-down formula text. EmpNetGuids is appended to
                    // by Check_Register_PrtPayRec through ref. The others collect the GUIDs of
                    // subtotal and position-total cells so the higher totals can sum them.
                    string EmpNetGuids = string.Empty;
                    string NetGuids = string.Empty;
                    string AddGuids = string.Empty;
                    string DedGuids = string.Empty;
                    string GrsGuids = string.Empty;
                    string RptNetGuids = string.Empty;
                    string RptAddGuids = string.Empty;
                    string RptDedGuids = string.Empty;
                    string RptGrsGuids = string.Empty;
                    string LastReportGUIDs = string.Empty;
                    int fLoopCounter = 0;

                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            foreach (string tmpRecs2 in fRecords2)
                            {
                                FldDta = tmpRecs2.ConvertToStringArray();

                                // Lets the UI process messages so a cancel can set the stop light.
                                // Returning here skips both Rpt_End_Rpt calls and the RepSel
                                // restore.
                                Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                    return;

                                // There are no subtotals in this option, so the per-employee
                                // totals are thrown away for every record.
                                GrdTotPrt = new decimal[5];
                                Check_Register_PrtPayRec(dbConn, LclRptLns, FldDta, GlobalValues.RptCk1, ref ChkFlg, ref EmpNum, RptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, GrdTotPrt, TotChk, ref ChkStr, ref ChkCnt, ref mController, ref EmpNetGuids);
                                // Replaces the row buffer with a fresh array of the same length so
                                // no values from the previous row remain.
                                FldDta = new string[FldDta.GetUpperBound(0) + 1];
                            }

                            // Loads the four grand totals into substitution slots 1 to 4 for the
                            // total line.
                            for (j = 1; j <= 4; j++)
                            {
                                LclRptLns[j] = TotChk[j].Str_Fmt_Num();
                            }

                            ReportUtilities.Rpt_Wid_Orp(dbConn, "6,7", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                            ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[6], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                            // Only the net column gets a formula here. It joins the field key, the
                            // CHR164 separator and every GUID collected from the detail rows.
                            LastReportGUIDs = "payrec*ttlnet" + GlobalValues.CHR164 + EmpNetGuids;
                            ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[7], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", LastReportGUIDs, PageObject.eRowType.GrandTotal);
                            break;

                        case 2:
                        case 3:
                            fLoopCounter = 0;
                            // Uses an index loop instead of foreach because the inner loop reads
                            // one row ahead to detect when the employee number in field 11
                            // changes.
                            while (fLoopCounter < fRecords2.Count)
                            {
                                FldDta = fRecords2[fLoopCounter].ConvertToStringArray();

                                Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                    return;

                                EmpNum = FldDta[11].Str_Num_Val();
                                NxtEmp = EmpNum;
                                GrdTotPrt = new decimal[5];
                                // Control break: rows are printed while the read-ahead row has the
                                // same employee. For example, with employees 7, 7, 9 the first
                                // pass prints two rows and stops when NxtEmp becomes 9. The outer
                                // loop then resumes at index 2.
                                while (EmpNum == NxtEmp)
                                {
                                    Check_Register_PrtPayRec(dbConn, LclRptLns, FldDta, GlobalValues.RptCk1, ref ChkFlg, ref EmpNum, RptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, GrdTotPrt, TotChk, ref ChkStr, ref ChkCnt, ref mController, ref EmpNetGuids);
                                    FldDta = new string[FldDta.GetUpperBound(0) + 1];
                                    fLoopCounter++;
                                    if (fLoopCounter == fRecords2.Count)
                                    {
                                        // Marks the end of the data with -1 so the inner loop
                                        // exits. This relies on no employee number being -1.
                                        NxtEmp = -1;
                                    }
                                    else
                                    {
                                        // The read-ahead row is kept in FldDta so the next inner
                                        // pass prints it directly.
                                        FldDta = fRecords2[fLoopCounter].ConvertToStringArray();
                                        NxtEmp = FldDta[11].Str_Num_Val();
                                    }
                                }

                                // RptLns[5] is used throughout as the spacer line.
                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                for (j = 1; j <= 4; j++)
                                {
                                    LclRptLns[j] = GrdTotPrt[j].Str_Fmt_Num();
                                }

                                ReportUtilities.Rpt_Wid_Orp(dbConn, "9,10", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[9], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                // The employee subtotal's net formula uses only the GUIDs gathered
                                // for this employee. EmpNetGuids is then cleared so the next
                                // employee starts empty.
                                LastReportGUIDs = "payrec*ttlnet" + GlobalValues.CHR164 + EmpNetGuids;
                                ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[10], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", LastReportGUIDs, PageObject.eRowType.SubTotal);
                                EmpNetGuids = string.Empty;
                                // The GUID of the subtotal line just printed is wrapped in CHR167
                                // delimiters and joined with "+". This lets the grand total's net
                                // formula add up the employee subtotals instead of every detail
                                // row.
                                NetGuids = NetGuids + "+" + GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                            }

                            ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                            for (j = 1; j <= 4; j++)
                            {
                                LclRptLns[j] = TotChk[j].Str_Fmt_Num();
                            }

                            ReportUtilities.Rpt_Wid_Orp(dbConn, "6,7", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                            ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[6], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                            // Unlike option 1, this grand-total net formula refers to the employee
                            // subtotal cells gathered in NetGuids.
                            LastReportGUIDs = "payrec*ttlnet" + GlobalValues.CHR164 + NetGuids;
                            ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[7], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", LastReportGUIDs, PageObject.eRowType.GrandTotal);
                            break;

                        case 4:
                            fLoopCounter = 0;
                            while (fLoopCounter < fRecords2.Count)
                            {
                                FldDta = fRecords2[fLoopCounter].ConvertToStringArray();

                                Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                    return;

                                // Field 8 carries the position number. Its name is looked up in
                                // paypst by recnum and printed as the group header through slot 1.
                                PstNum = FldDta[8].Str_Num_Val();
                                NxtPst = PstNum;
                                PstNme = MiddleMan.GetField(dbConn, "paypst", "pstnme", PstNum.ToString(), "recnum");
                                LclRptLns[1] = PstNme;
                                ReportUtilities.Rpt_Wid_Orp(dbConn, "8,5,1", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                                ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*pstnme", RptLns[8], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, PageObject.eRowType.GroupHeader);
                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                // Position totals restart at zero for each new position.
                                DedArr = new decimal[6];

                                // The outer break is on position and the inner break is on
                                // employee. Either change ends the employee group, so an
                                // employee's rows never cross a position boundary.
                                while (NxtPst == PstNum)
                                {
                                    EmpNum = FldDta[11].Str_Num_Val();
                                    NxtEmp = EmpNum;
                                    GrdTotPrt = new decimal[5];
                                    while (EmpNum == NxtEmp && NxtPst == PstNum)
                                    {
                                        Check_Register_PrtPayRec(dbConn, LclRptLns, FldDta, GlobalValues.RptCk1, ref ChkFlg, ref EmpNum, RptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, GrdTotPrt, TotChk, ref ChkStr, ref ChkCnt, ref mController, ref EmpNetGuids);
                                        FldDta = new string[FldDta.GetUpperBound(0) + 1];
                                        fLoopCounter++;
                                        if (fLoopCounter == fRecords2.Count)
                                        {
                                            // At the end of the data both sentinels are set so the
                                            // employee and position loops both end.
                                            NxtEmp = -1;
                                            NxtPst = -1;
                                        }
                                        else
                                        {
                                            FldDta = fRecords2[fLoopCounter].ConvertToStringArray();
                                            NxtEmp = FldDta[11].Str_Num_Val();
                                            // The read-ahead row updates both keys at once, so a
                                            // new position also ends the current employee group.
                                            NxtPst = FldDta[8].Str_Num_Val();
                                        }
                                    }

                                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                    for (j = 1; j <= 4; j++)
                                    {
                                        LclRptLns[j] = GrdTotPrt[j].Str_Fmt_Num();
                                        // Each employee subtotal is added into the position totals
                                        // as it is printed.
                                        DedArr[j] = DedArr[j] + GrdTotPrt[j];
                                    }

                                    ReportUtilities.Rpt_Wid_Orp(dbConn, "9,10", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[9], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                    LastReportGUIDs = "payrec*ttlnet" + GlobalValues.CHR164 + EmpNetGuids;
                                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[10], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", LastReportGUIDs, PageObject.eRowType.SubTotal);
                                    EmpNetGuids = string.Empty;

                                    // Fetches the GUIDs of the last four cells written, which
                                    // belong to the subtotal line. They are split on commas in the
                                    // same order as its four drill-down fields: gross, add-ons,
                                    // deductions, net.
                                    string EmpGuids = ReportUtilities.GetLastReportGUIDs(4);
                                    string EmpGrsGuid = MBString.Str_Nxt_Stx(ref EmpGuids, ",");
                                    string EmpAddGuid = MBString.Str_Nxt_Stx(ref EmpGuids, ",");
                                    string EmpDedGuid = MBString.Str_Nxt_Stx(ref EmpGuids, ",");
                                    string EmpNetGuid = MBString.Str_Nxt_Stx(ref EmpGuids, ",");
                                    // Each column's GUID goes into its own formula, so the
                                    // position total can sum every column and not just net.
                                    GrsGuids = GrsGuids + "+" + GlobalValues.CHR167 + EmpGrsGuid + GlobalValues.CHR167;
                                    AddGuids = AddGuids + "+" + GlobalValues.CHR167 + EmpAddGuid + GlobalValues.CHR167;
                                    DedGuids = DedGuids + "+" + GlobalValues.CHR167 + EmpDedGuid + GlobalValues.CHR167;
                                    NetGuids = NetGuids + "+" + GlobalValues.CHR167 + EmpNetGuid + GlobalValues.CHR167;
                                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                }

                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                for (j = 1; j <= 4; j++)
                                {
                                    LclRptLns[j] = DedArr[j].Str_Fmt_Num();
                                }

                                ReportUtilities.Rpt_Wid_Orp(dbConn, "9,11", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[9], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                                // Builds one formula per column, separated by CHR177. Each formula
                                // sums the employee subtotal cells of this position.
                                LastReportGUIDs = "payrec*ttlgrs" + GlobalValues.CHR164 + GrsGuids;
                                LastReportGUIDs = LastReportGUIDs + GlobalValues.CHR177 + "payrec*ttladd" + GlobalValues.CHR164 + AddGuids;
                                LastReportGUIDs = LastReportGUIDs + GlobalValues.CHR177 + "payrec*ttlded" + GlobalValues.CHR164 + DedGuids;
                                LastReportGUIDs = LastReportGUIDs + GlobalValues.CHR177 + "payrec*ttlnet" + GlobalValues.CHR164 + NetGuids;
                                ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[11], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", LastReportGUIDs);
                                // The per-position GUID lists are cleared so the next position
                                // sums only its own employees.
                                GrsGuids = string.Empty;
                                AddGuids = string.Empty;
                                DedGuids = string.Empty;
                                NetGuids = string.Empty;

                                // The position total's four GUIDs are gathered the same way and
                                // feed the report-level formulas.
                                string PstGuids = ReportUtilities.GetLastReportGUIDs(4);
                                string PstGrsGuid = MBString.Str_Nxt_Stx(ref PstGuids, ",");
                                string PstAddGuid = MBString.Str_Nxt_Stx(ref PstGuids, ",");
                                string PstDedGuid = MBString.Str_Nxt_Stx(ref PstGuids, ",");
                                string PstNetGuid = MBString.Str_Nxt_Stx(ref PstGuids, ",");
                                RptGrsGuids = RptGrsGuids + "+" + GlobalValues.CHR167 + PstGrsGuid + GlobalValues.CHR167;
                                RptAddGuids = RptAddGuids + "+" + GlobalValues.CHR167 + PstAddGuid + GlobalValues.CHR167;
                                RptDedGuids = RptDedGuids + "+" + GlobalValues.CHR167 + PstDedGuid + GlobalValues.CHR167;
                                RptNetGuids = RptNetGuids + "+" + GlobalValues.CHR167 + PstNetGuid + GlobalValues.CHR167;
                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                            }

                            ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[5], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                            for (j = 1; j <= 4; j++)
                            {
                                LclRptLns[j] = TotChk[j].Str_Fmt_Num();
                            }

                            ReportUtilities.Rpt_Wid_Orp(dbConn, "6,7", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                            ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[6], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                            // In option 4 the grand total sums the position totals column by
                            // column.
                            LastReportGUIDs = "payrec*ttlgrs" + GlobalValues.CHR164 + RptGrsGuids;
                            LastReportGUIDs = LastReportGUIDs + GlobalValues.CHR177 + "payrec*ttladd" + GlobalValues.CHR164 + RptAddGuids;
                            LastReportGUIDs = LastReportGUIDs + GlobalValues.CHR177 + "payrec*ttlded" + GlobalValues.CHR164 + RptDedGuids;
                            LastReportGUIDs = LastReportGUIDs + GlobalValues.CHR177 + "payrec*ttlnet" + GlobalValues.CHR164 + RptNetGuids;
                            ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", RptLns[7], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlgrs,payrec*ttladd,payrec*ttlded,payrec*ttlnet", LastReportGUIDs);
                            break;
                    }

                    // Page counters are saved before Rpt_End_Rpt and written back afterwards.
                    // Whatever that call does to them, the summary starts from the values they had
                    // at the end of the detail section.
                    SavPgn = GlobalValues.DspPgn;
                    TphPgn = GlobalValues.PagNbr;
                    ReportUtilities.Rpt_End_Rpt(dbConn, ref SavHld);
                    // Resets the header text and the full width computed earlier before the
                    // summary lines are printed.
                    SavHld = GlobalValues.RptHdr;
                    RptWid = TtlWid;
                    GlobalValues.PagNbr = TphPgn;
                    GlobalValues.PgeNxt = GlobalValues.PagNbr;
                    GlobalValues.DspPgn = SavPgn;

                    #region Payroll Summary
                    // Re-runs the detail query, since tmpQry still holds it at this point. It is
                    // reassigned inside the loop only after this read has run.
                    RowData fSummaryData = dbConn.ReadData(tmpQry, false, out FldSel, false, false);
                    var fSummaryRecords = fSummaryData.GetFieldData();
                    NoRecsFnd = fSummaryRecords.Count;
                    FldDta = new string[FldCnt + 1];
                    DedDta = new string[FldCnt + 1];

                    foreach (string tmpRecs in fSummaryRecords)
                    {
                        FldDta = tmpRecs.ConvertToStringArray();

                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                            return;

                        // Only rows with field 9 below 4 are counted. Among those, field 10 equal
                        // to 5 sends the field 4 amount to advances. Otherwise it goes to gross,
                        // field 7 goes to net, and the row's tmcddd amounts are totalled per
                        // calculation.
                        if (FldDta[9].Str_Num_Val() < 4)
                        {
                            if (FldDta[10].Str_Num_Val() == 5)
                            {
                                TtlAdv = TtlAdv + FldDta[4].Str_Num_Val();
                            }
                            else
                            {
                                TtlGrs = TtlGrs + FldDta[4].Str_Num_Val();
                                TtlNet = TtlNet + FldDta[7].Str_Num_Val();
                                DedFld = "tmcddd.clcnum,tmcddd.amount";
                                // Formats the record number with the invariant culture so the SQL
                                // gets a "." decimal separator whatever the user's locale.
                                tmpQry = "Select " + DedFld + " from tmcddd Where recnum = " + FldDta[1].Str_Num_Val().ToString(CultureInfo.InvariantCulture);
                                DedDta = new string[3];
                                RowData fDeductionData = dbConn.ReadData(tmpQry, false, true);
                                var fDeductionRecords = fDeductionData.GetFieldData();
                                // SchDed is called only when the calculation number changes, so
                                // consecutive rows with the same number reuse DedIdx. For example,
                                // clcnum 3, 3, 5 triggers two searches.
                                LstClc = 0;
                                foreach (string tmpDed in fDeductionRecords)
                                {
                                    DedDta = tmpDed.ConvertToStringArray();
                                    CurClc = DedDta[1].Str_Num_Val();
                                    if (CurClc != LstClc)
                                    {
                                        SchDed(ref DedIdx, fSavAdd, CurClc);
                                    }
                                    if (DedIdx > 0)
                                    {
                                        // Adds the amount into column 1 of the matched lookup row.
                                        // These per-calculation totals are what the three sections
                                        // below print.
                                        fSavAdd[DedIdx, 1] = fSavAdd[DedIdx, 1] + DedDta[2].Str_Num_Val();
                                    }
                                    LstClc = CurClc;
                                }
                            }
                        }
                    }

                    LclRptLns[1] = TtlGrs.Str_Fmt_Num();
                    // The total gross cell's GUID is kept so the gross-plus-add-ons formula can
                    // refer to it.
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlgrs", RptLns[12], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlgrs");
                    string LastReportGUID_TotalGross = ReportUtilities.GetLastReportGUID();
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[13], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);

                    /*----- Add-Ons -----*/
                    FldSel = "payded.recnum,payded.clcnme";
                    // Add-ons are payded rows with clctyp 2 or 4. A clctyp 4 calculation is also
                    // listed under deductions, so its amount appears in both sections.
                    tmpQry = "Select " + FldSel + " from payded Where clctyp = 2 or clctyp = 4 Order by recnum";
                    DedDta = new string[3];
                    RowData fAddOnData = dbConn.ReadData(tmpQry);
                    var fAddOnRecords = fAddOnData.GetFieldData();
                    LstRec = 0;
                    bool fFirstLine = true;
                    string LastReportGUIDs_First = string.Empty;
                    string LastReportGUIDs_Last = string.Empty;
                    foreach (string tmpAdd in fAddOnRecords)
                    {
                        DedDta = tmpAdd.ConvertToStringArray();
                        CurRec = DedDta[1].Str_Num_Val();
                        CurClc = CurRec;
                        // The lookup runs only for a new record number. A repeated number is
                        // skipped entirely because everything below sits inside this branch.
                        if (CurRec != LstRec)
                        {
                            SchDed(ref DedIdx, fSavAdd, CurClc);
                        }
                        if (DedIdx > 0)
                        {
                            // Calculations that totalled zero print no line. The GUIDs of the
                            // first and last printed lines are kept so the total can be written as
                            // a Sum over that range.
                            if (Math.Abs(fSavAdd[DedIdx, 1]) > 0)
                            {
                                LclRptLns[1] = DedDta[2];
                                LclRptLns[2] = fSavAdd[DedIdx, 1].Str_Fmt_Num();
                                TtlAdd = TtlAdd + fSavAdd[DedIdx, 1];
                                ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*addons,payrec*addamt", RptLns[14], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*addamt");
                                if (fFirstLine)
                                {
                                    LastReportGUIDs_First = ReportUtilities.GetLastReportGUID();
                                    LastReportGUIDs_Last = LastReportGUIDs_First;
                                    fFirstLine = false;
                                }
                                else
                                {
                                    LastReportGUIDs_Last = ReportUtilities.GetLastReportGUID();
                                }
                            }
                            LstRec = CurRec;
                        }
                    }

                    LclRptLns[1] = TtlAdd.Str_Fmt_Num();
                    ReportUtilities.Rpt_Wid_Orp(dbConn, "15,16", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[15], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                    string TotalAddOns = string.Empty;
                    // If no add-on line was printed, the formula stays empty and the total line
                    // prints without drill-down.
                    if (LastReportGUIDs_First.Length > 0)
                    {
                        TotalAddOns = "payrec*addttl" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + LastReportGUIDs_First + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + LastReportGUIDs_Last + GlobalValues.CHR167 + ")";
                    }
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*addttl", RptLns[16], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*addttl", TotalAddOns);
                    string LastReportGUID_TotalAddOns = ReportUtilities.GetLastReportGUID();

                    ReportUtilities.Rpt_Wid_Orp(dbConn, "17,18", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                    // Gross plus add-ons. The formula adds the two GUIDs captured just after those
                    // lines were printed.
                    LclRptLns[1] = (TtlGrs + TtlAdd).Str_Fmt_Num();
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[17], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                    string GrossAdd = "payrec*grsadd" + GlobalValues.CHR164 + GlobalValues.CHR167 + LastReportGUID_TotalGross + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + LastReportGUID_TotalAddOns + GlobalValues.CHR167;
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*grsadd", RptLns[18], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*grsadd", GrossAdd);
                    string LastReportGUID_GrossAdd = ReportUtilities.GetLastReportGUID();
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[19], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);

                    /*----- Deductions -----*/
                    ReportUtilities.Rpt_Wid_Orp(dbConn, "20,21", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[20], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                    FldSel = "payded.recnum,payded.clcnme";
                    // Deductions are payded rows with clctyp 1, 4 or 6. They use the same
                    // first/last GUID range scheme as the add-ons.
                    tmpQry = "Select " + FldSel + " from payded Where clctyp = 1 or clctyp = 4 Or clctyp = 6 Order by recnum";
                    DedDta = new string[3];
                    RowData fDedData = dbConn.ReadData(tmpQry);
                    var fDedRecords = fDedData.GetFieldData();
                    LstRec = 0;
                    fFirstLine = true;
                    LastReportGUIDs_First = string.Empty;
                    LastReportGUIDs_Last = string.Empty;
                    foreach (string tmpDedRec in fDedRecords)
                    {
                        DedDta = tmpDedRec.ConvertToStringArray();
                        CurRec = DedDta[1].Str_Num_Val();
                        CurClc = CurRec;
                        if (CurRec != LstRec)
                        {
                            SchDed(ref DedIdx, fSavAdd, CurClc);
                        }
                        if (DedIdx > 0)
                        {
                            if (Math.Abs(fSavAdd[DedIdx, 1]) > 0)
                            {
                                LclRptLns[1] = DedDta[2];
                                LclRptLns[2] = fSavAdd[DedIdx, 1].Str_Fmt_Num();
                                TtlDed = TtlDed + fSavAdd[DedIdx, 1];
                                ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*dednme,payrec*dedamt", RptLns[21], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*dedamt");
                                if (fFirstLine)
                                {
                                    LastReportGUIDs_First = ReportUtilities.GetLastReportGUID();
                                    LastReportGUIDs_Last = LastReportGUIDs_First;
                                    fFirstLine = false;
                                }
                                else
                                {
                                    LastReportGUIDs_Last = ReportUtilities.GetLastReportGUID();
                                }
                            }
                            LstRec = CurRec;
                        }
                    }

                    LclRptLns[1] = TtlDed.Str_Fmt_Num();
                    // The layout is prepared for the deduction total together with the net pay and
                    // advances lines that follow it.
                    ReportUtilities.Rpt_Wid_Orp(dbConn, "22,23,24,25", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[22], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                    string TotalDeductions = string.Empty;
                    if (LastReportGUIDs_First.Length > 0)
                    {
                        TotalDeductions = "payrec*ttlded" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + LastReportGUIDs_First + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + LastReportGUIDs_Last + GlobalValues.CHR167 + ")";
                    }
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlded", RptLns[23], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlded", TotalDeductions);

                    /*----- Net Pay and Advances -----*/
                    LclRptLns[1] = TtlNet.Str_Fmt_Num();
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*netpay", RptLns[24], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*netpay");
                    string LastReportGUID_NetPay = ReportUtilities.GetLastReportGUID();
                    LclRptLns[1] = TtlAdv.Str_Fmt_Num();
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*advanc", RptLns[25], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*advanc");
                    string LastReportGUID_Advances = ReportUtilities.GetLastReportGUID();
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[26], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                    // Net plus advances. The formula adds the net pay and advances cells captured
                    // just above.
                    LclRptLns[1] = (TtlAdv + TtlNet).Str_Fmt_Num();
                    string NetAdvance = "payrec*netadv" + GlobalValues.CHR164 + GlobalValues.CHR167 + LastReportGUID_NetPay + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + LastReportGUID_Advances + GlobalValues.CHR167;
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*netadv", RptLns[27], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*netadv", NetAdvance);
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[28], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);

                    /*----- Overheads -----*/
                    ReportUtilities.Rpt_Wid_Orp(dbConn, "29,30", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[29], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, PageObject.eRowType.GroupHeader);
                    FldSel = "payded.recnum,payded.clcnme";
                    // Overheads are payded rows with clctyp 3 or 7.
                    tmpQry = "Select " + FldSel + " from payded Where clctyp = 3 or clctyp = 7 Order by recnum";
                    DedDta = new string[3];
                    RowData fOverheadData = dbConn.ReadData(tmpQry);
                    var fOverheadRecords = fOverheadData.GetFieldData();
                    LstRec = 0;
                    fFirstLine = true;
                    LastReportGUIDs_First = string.Empty;
                    LastReportGUIDs_Last = string.Empty;
                    foreach (string tmpOvr in fOverheadRecords)
                    {
                        DedDta = tmpOvr.ConvertToStringArray();
                        CurRec = DedDta[1].Str_Num_Val();
                        CurClc = CurRec;
                        if (CurRec != LstRec)
                        {
                            SchDed(ref DedIdx, fSavAdd, CurClc);
                        }
                        if (DedIdx > 0)
                        {
                            if (Math.Abs(fSavAdd[DedIdx, 1]) > 0)
                            {
                                LclRptLns[1] = DedDta[2];
                                LclRptLns[2] = fSavAdd[DedIdx, 1].Str_Fmt_Num();
                                TtlOvr = TtlOvr + fSavAdd[DedIdx, 1];
                                ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ovrhed,payrec*ovramt", RptLns[30], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ovramt");
                                if (fFirstLine)
                                {
                                    LastReportGUIDs_First = ReportUtilities.GetLastReportGUID();
                                    LastReportGUIDs_Last = LastReportGUIDs_First;
                                    fFirstLine = false;
                                }
                                else
                                {
                                    LastReportGUIDs_Last = ReportUtilities.GetLastReportGUID();
                                }
                            }
                            LstRec = CurRec;
                        }
                    }

                    ReportUtilities.Rpt_Wid_Orp(dbConn, "31,32,33,34", RptLns, GlobalValues.RptHdr, ref SavHld, ref RptWid);
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[31], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                    LclRptLns[1] = TtlOvr.Str_Fmt_Num();
                    string TotalOverheads = string.Empty;
                    if (LastReportGUIDs_First.Length > 0)
                    {
                        TotalOverheads = "payrec*ttlovr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + LastReportGUIDs_First + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + LastReportGUIDs_Last + GlobalValues.CHR167 + ")";
                    }
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlovr", RptLns[32], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlovr", TotalOverheads);
                    string LastReportGUID_TotalOverheads = ReportUtilities.GetLastReportGUID();
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[33], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);

                    /*----- Total Payroll -----*/
                    LclRptLns[1] = (TtlGrs + TtlAdd + TtlOvr).Str_Fmt_Num();
                    string TotalPayroll = "payrec*ttlpyr" + GlobalValues.CHR164 + GlobalValues.CHR167 + LastReportGUID_GrossAdd + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + LastReportGUID_TotalOverheads + GlobalValues.CHR167;
                    ReportUtilities.Rpt_Usg_Str(dbConn, "payrec*ttlpyr", RptLns[34], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr, "payrec*ttlpyr", TotalPayroll);

                    // Check_Register_PrtPayRec may set this flag while printing detail rows. When
                    // it is -1, a spacer and RptLns[35] are appended.
                    if (ChkFlg == -1)
                    {
                        ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[28], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[35], LclRptLns, ref SavHld, ref RptWid, ref GlobalValues.RptHdr);
                    }
                    #endregion

                    ReportUtilities.Rpt_End_Rpt(dbConn, ref SavHld);
                    // Puts back the selection text saved on entry, removing the captions added for
                    // the direct-deposit options.
                    GlobalValues.RepSel = SavSel;
                }
            }
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt05010221. " + ex.Message);
            }
        }
        #endregion
    }
}
