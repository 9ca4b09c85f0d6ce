/*
 * Prints a per-employee quarterly report for the payroll year before the one stored in dbprps,
 * reading from the snapshot copy of the employ table. It checks the stored year and the snapshot
 * row count, then builds a filtered and sorted query and prints each accessible employee's grs,
 * fic and med quarters with a computed total. Running sums and lists of printed value GUIDs feed
 * the grand-total lines at the end. The shared selection text ReportManager.GlobalValues.RepSel is
 * changed for the run and put back on every exit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using Sage.Diagnostics;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns holds the report's line templates, indexed 1 through 11 below (index 0 is not
        /// read here). Controller is stored in the shared mController field for the drill-down
        /// call, so a call overwrites whatever controller an earlier report left there.
        /// </summary>
        public static void Rpt05010981(string[] RptLns, Controller Controller)
        {
            string GUID = string.Empty;
            int RptLin = 0;
            int PgeLen = 0;
            string TmpHdr = string.Empty;
            string PrvHdr = string.Empty;
            string RngSqlFlg = string.Empty;
            string Ot_Opt = string.Empty;
            string Tmp_Drl = string.Empty;
            string CurRecord = string.Empty;
            // Only slots 1 through 5 are filled. The same array is reused for the name line, each
            // employee's three value lines and the three total lines, so every print call sees
            // whatever the previous assignments left in it.
            string[] FldDat = new string[12];
            int FldDatUbd = 0;
            int TmpFlg = 0;
            string CurMinder = string.Empty;
            int PrvCnt = 0;
            // The caller's selection text is captured before the try so that the finally block can
            // restore it, even when one of the early checks throws.
            string strReportSelection = ReportManager.GlobalValues.RepSel;

            try
            {
                using (var db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Must be set before the loop, because CodedReportMiracleWorker is passed
                    // mController rather than the Controller parameter.
                    mController = Controller;

                    // A missing or non-numeric pryear reads as 0 through Str_Num_Val, which is
                    // treated the same as a year that has not been set.
                    int intPY = (int)MBString.Str_Num_Val(MiddleMan.GetField(db, "dbprps", "pryear", "", ""));

                    // Turning the stop light red before throwing tells the printing side to halt.
                    // The throw then goes through the CustomErrorException catch, which logs it
                    // and rethrows it unchanged.
                    if (intPY == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException(PriorYearQuaterlyNotClosedMessage);
                    }

                    // The report covers the year before the stored one, so a stored value of N
                    // reads payroll year N - 1 everywhere below.
                    intPY = intPY - 1;

                    // Counts employ rows in the snapshot for the prior year. A count of zero means
                    // that year's payroll data exists only in its archive, so the report stops
                    // here rather than printing an empty result.
                    decimal decRows = MiddleMan.Dbs_Qry_Cnt_FromSnapShot(db, "employ", "", intPY);

                    if (decRows == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to run report for the prior year. Payroll data for " + intPY.ToString() + " was archived. This data only exists in the archive for that year.");
                    }



                    // The user's where clause is copied to a local so that the year condition
                    // added below does not change the shared value.
                    string TmpRepWhr = ReportManager.GlobalValues.RepWhr;
                    // Column order matters: the loop reads values by position, with recnum first,
                    // the three name parts and socsec next, then the four grs, four fic and four
                    // med quarter columns.
                    string Esc_Fld = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini,employ.socsec";
                    Esc_Fld = Esc_Fld + ",employ.qt1grs,employ.qt2grs,employ.qt3grs,employ.qt4grs";
                    Esc_Fld = Esc_Fld + ",employ.qt1fic,employ.qt2fic,employ.qt3fic,employ.qt4fic";
                    Esc_Fld = Esc_Fld + ",employ.qt1med,employ.qt2med,employ.qt3med,employ.qt4med";
                    string Tmp_Sel = ReportManager.GlobalValues.RepSel;
                    // The year is put at the front of the selection text shown on the report. For
                    // example, year Y with an existing selection "Dept 10" becomes "Y, Dept 10".
                    // With no prior selection it is just "Y".
                    ReportManager.GlobalValues.RepSel = intPY.ToString();
                    if (!string.IsNullOrEmpty(Tmp_Sel))
                    {
                        ReportManager.GlobalValues.RepSel = ReportManager.GlobalValues.RepSel + ", " + Tmp_Sel;
                    }

                    string SQLsql = "Select " + Esc_Fld + " From employ";

                    // Every query is limited to the prior year. An empty clause becomes
                    // "[payrollyear] = Y", and a clause such as "A" becomes "A And [payrollyear] =
                    // Y".
                    if (TmpRepWhr.Length == 0)
                    {
                        TmpRepWhr = "[payrollyear] = " + intPY.ToString();
                    }
                    else
                    {
                        TmpRepWhr = TmpRepWhr + " And [payrollyear] = " + intPY.ToString();
                    }

                    // RptCk2 set to 1 sorts by last and then first name. Any other value sorts by
                    // employee record number.
                    if (ReportManager.GlobalValues.RptCk2 == 1)
                    {
                        RngSqlFlg = ReportUtilities.BuildNewQuery(SQLsql, TmpRepWhr, " Order By employ.lstnme, employ.fstnme");
                    }
                    else
                    {
                        RngSqlFlg = ReportUtilities.BuildNewQuery(SQLsql, TmpRepWhr, " Order By employ.recnum");
                    }




                    //Rpt_Chk_Scr also hate the field name overwritten
                    string SqlFldNam = Esc_Fld;
                    // The calculated-field and where-field text from StandardReports is appended
                    // to the column list so that Rpt_Chk_Scr checks all of it together.
                    // Rpt_Chk_Scr takes the list by ref and may rewrite it, which is why a copy is
                    // passed and Esc_Fld is kept for reading the data.
                    string TmpLex = StandardReports.Rpt_Fld_Clc();
                    string TmpHix = StandardReports.Rpt_Whr_Fld();

                    SqlFldNam = SqlFldNam + TmpLex + TmpHix;

                    // A result of -1 only sets the stop light. No exception is raised and nothing
                    // is printed, and the method ends after restoring RepSel.
                    if (StandardReports.Rpt_Chk_Scr(ref SqlFldNam) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // PrvHdr carries the header through every print call by ref. CurMinder is
                        // consumed by the loop below, and TmpHdr is later reused to hold GUID
                        // lists.
                        PrvHdr = ReportManager.GlobalValues.RptHdr;
                        CurMinder = ReportManager.GlobalValues.RptHdr;
                        TmpHdr = ReportManager.GlobalValues.RptHdr;

                        // Each pass adds a number taken from CurMinder with a tab separator to
                        // PgeLen, then advances CurMinder by the CrtLnf line separator. The loop
                        // ends once the header text is used up, so PgeLen starts as a total built
                        // from the header before any detail lines are printed.
                        while (CurMinder.Length > 0)
                        {
                            PgeLen = (int)(PgeLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref CurMinder, "\t")));
                            RptLin = PgeLen;
                            CurRecord = MBString.Str_Nxt_Str(2, ref CurMinder, ReportManager.GlobalValues.CrtLnf);
                        }

                        RowData dataRow = new RowData();
                        // Points the query at the snapshot schema. The replacement matches only
                        // the exact text " From employ " with a space on each side, so it depends
                        // on the spacing of the query built above.
                        RngSqlFlg = RngSqlFlg.Replace(" From employ ", " From [dbo_SnapShot].[employ] ");
                        // The snapshot read takes Esc_Fld, not the checked SqlFldNam, so the row
                        // layout matches the positions used in the loop.
                        dataRow = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData_FromSnapShot(db, RngSqlFlg, Esc_Fld);
                        List<string> fieldData = dataRow.GetFieldData();
                        FldDatUbd = fieldData.Count;
                        // With the 17 columns in Esc_Fld this gives 17, so the array has 18 slots.
                        // The loop replaces the array with the converted row on each pass.
                        int iCols = MBString.Str_Ins_Cnt(Esc_Fld, ",") + 1;
                        string[] RecData = new string[iCols + 1];

                        // An empty result for the filtered prior-year query turns the stop light
                        // red and throws NoRecordsFoundException.
                        if (FldDatUbd == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        decimal dblQtr1Grs = 0;
                        decimal dblQtr2Grs = 0;
                        decimal dblQtr3Grs = 0;
                        decimal dblQtr4Grs = 0;
                        decimal dblSubTotGrs = 0;
                        decimal dblQtr1Fic = 0;
                        decimal dblQtr2Fic = 0;
                        decimal dblQtr3Fic = 0;
                        decimal dblQtr4Fic = 0;
                        decimal dblSubTotFic = 0;
                        decimal dblQtr1Med = 0;
                        decimal dblQtr2Med = 0;
                        decimal dblQtr3Med = 0;
                        decimal dblQtr4Med = 0;
                        decimal dblSubTotMed = 0;

                        string strGrsQtr1Guids = string.Empty;
                        string strGrsQtr2Guids = string.Empty;
                        string strGrsQtr3Guids = string.Empty;
                        string strGrsQtr4Guids = string.Empty;
                        string strGrsTotGuids = string.Empty;

                        string strFicQtr1Guids = string.Empty;
                        string strFicQtr2Guids = string.Empty;
                        string strFicQtr3Guids = string.Empty;
                        string strFicQtr4Guids = string.Empty;
                        string strFicTotGuids = string.Empty;

                        string strMedQtr1Guids = string.Empty;
                        string strMedQtr2Guids = string.Empty;
                        string strMedQtr3Guids = string.Empty;
                        string strMedQtr4Guids = string.Empty;
                        string strMedTotGuids = string.Empty;

                        bool RptRslVal = false;
                        bool blnStopped = false;

                        // The fifteen decimals hold report-wide sums for each quarter and the
                        // yearly total of grs, fic and med. The fifteen strings collect, for each
                        // of those values, a list of the GUIDs printed for every employee, for the
                        // total lines' drill-down.
                        foreach (string sLine in fieldData)
                        {
                            // Positions follow Esc_Fld counted from 1, going by the indexes read
                            // below: 1 is recnum, 2 to 4 are the name parts, 6 to 9 are grs, 10 to
                            // 13 are fic and 14 to 17 are med. Index 5 (socsec) is not printed.
                            RecData = MBString.ConvertToStringArray(sLine);

                            // Pending window messages are handled on each row, so a stop request
                            // made while the report runs can turn the stop light red before the
                            // check below.
                            Application.DoEvents();

                            //exit foreach if the stop light is red
                            if (PrintingStopLight.IsRed)
                            {
                                blnStopped = true;
                                break;
                            }

                            decimal decEmplID = MBString.Str_Num_Val(RecData[1]);

                            // Employees the current user may not see are skipped completely. They
                            // are not printed and do not add to any total or GUID list.
                            if(PayrollSecurity.HasAccessToEmployeeRecord(decEmplID))
                            {
                                // This is set for any accessible employee, even one the zero-grs
                                // filter below leaves out. That means the no-records exception is
                                // raised only when no employee at all was accessible.
                                RptRslVal = true;
                                
                                decimal decQTDTot = 0;

                                for (int TmpCnt = 6; TmpCnt <= 9; TmpCnt++)
                                {
                                    decQTDTot = decQTDTot + MBString.Str_Num_Val(RecData[TmpCnt]);
                                }

                                // RptCk1 set to 1 leaves out employees whose four grs quarters add
                                // up to zero or less. For example, quarters 100, 0, 0 and -100 add
                                // up to 0 and are skipped. Any other RptCk1 value prints everyone.
                                if (ReportManager.GlobalValues.RptCk1 == 0 || (ReportManager.GlobalValues.RptCk1 == 1 && decQTDTot > 0))
                                {
                                    ReportUtilities.Rpt_Wid_Orp(db, "1,2,3,4", RptLns, ReportManager.GlobalValues.RptHdr, ref PrvHdr, ref PgeLen);

                                    FldDat[1] = decEmplID.ToString();
                                    // Builds the display name as "Last, First M" from the trimmed
                                    // parts. With an empty middle initial the result ends with a
                                    // trailing space.
                                    FldDat[2] = RecData[2].Trim() + ", " + RecData[3].Trim() + " " + RecData[4].Trim();


                                    ReportUtilities.Rpt_Usg_Str(db, "employ.recnum,employ*empnme", RptLns[1], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr);

                                    // The drill-down rows come from the name line just printed
                                    // (RptLns[1]) and the updated header. PrvCnt is shared by ref
                                    // with the next call, so these two calls must stay together
                                    // and in this order.
                                    Tmp_Drl = ReportUtilities.GetBottomDetailRows(RptLns[1] + ReportManager.GlobalValues.CrtLnf, PrvHdr, ref PrvCnt);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Tmp_Drl, mController, ref PrvCnt, "employ.recnum", "", "", "");

                                    ReportUtilities.Rpt_Usg_Str(db, "", RptLns[2], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr);


                                    // Slots 1 to 4 take the formatted quarters and slot 5 takes
                                    // the sum computed above, matching the five field names passed
                                    // to the print call below.
                                    FldDat[1] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[6]));
                                    FldDat[2] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[7]));
                                    FldDat[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[8]));
                                    FldDat[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[9]));
                                    FldDat[5] = MBString.Str_Fmt_Num(decQTDTot);

                                    // The report-wide grs sums are added up from the same parsed
                                    // values that were printed, so the grand total equals the sum
                                    // of the printed employee lines.
                                    dblQtr1Grs = dblQtr1Grs + MBString.Str_Num_Val(RecData[6]);
                                    dblQtr2Grs = dblQtr2Grs + MBString.Str_Num_Val(RecData[7]);
                                    dblQtr3Grs = dblQtr3Grs + MBString.Str_Num_Val(RecData[8]);
                                    dblQtr4Grs = dblQtr4Grs + MBString.Str_Num_Val(RecData[9]);
                                    dblSubTotGrs = dblSubTotGrs + decQTDTot;
                                    // Builds a formula string saying that ytdgrs is the four grs
                                    // quarter fields joined with "+", using the CHR164 and CHR167
                                    // separators that Rpt_Usg_Str expects.
                                    string TmpFldGrs = "employ*ytdgrs" + ReportManager.GlobalValues.CHR164 + ReportManager.GlobalValues.CHR167 + "employ*qt1grs" +
                                                            ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt2grs" +
                                                            ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt3grs" +
                                                            ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt4grs" +
                                                            ReportManager.GlobalValues.CHR167;

                                    ReportUtilities.Rpt_Usg_Str(db, "employ*qt1grs,employ*qt2grs,employ*qt3grs,employ*qt4grs,employ*ytdgrs", RptLns[3], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr, "employ*qt1grs,employ*qt2grs,employ*qt3grs,employ*qt4grs,employ*ytdgrs", TmpFldGrs);

                                    // Returns the comma-separated GUIDs of the five values just
                                    // printed, in column order. Each one is wrapped in CHR167 and
                                    // added to its column's list with a leading "+", so each list
                                    // grows into a sum over all printed employees. An empty result
                                    // adds nothing for that employee.
                                    TmpHdr = ReportUtilities.GetLastReportGUIDs(5);
                                    if (TmpHdr.Length > 0)
                                    {
                                        strGrsQtr1Guids = strGrsQtr1Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strGrsQtr2Guids = strGrsQtr2Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strGrsQtr3Guids = strGrsQtr3Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strGrsQtr4Guids = strGrsQtr4Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strGrsTotGuids = strGrsTotGuids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                    }






                                    decimal decQTDFIC = 0;

                                    for (int TmpCnt = 10; TmpCnt <= 13; TmpCnt++)
                                    {
                                        decQTDFIC = decQTDFIC + MBString.Str_Num_Val(RecData[TmpCnt]);
                                    }
                                    FldDat[1] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[10]));
                                    FldDat[2] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[11]));
                                    FldDat[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[12]));
                                    FldDat[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[13]));
                                    FldDat[5] = MBString.Str_Fmt_Num(decQTDFIC);
                                    dblQtr1Fic = dblQtr1Fic + MBString.Str_Num_Val(RecData[10]);
                                    dblQtr2Fic = dblQtr2Fic + MBString.Str_Num_Val(RecData[11]);
                                    dblQtr3Fic = dblQtr3Fic + MBString.Str_Num_Val(RecData[12]);
                                    dblQtr4Fic = dblQtr4Fic + MBString.Str_Num_Val(RecData[13]);
                                    dblSubTotFic = dblSubTotFic + decQTDFIC;
                                    // TmpFldGrs is reused for the fic formula. It must be rebuilt
                                    // here, because the grs text would otherwise be passed with
                                    // the fic line.
                                    TmpFldGrs = "employ*ytdfic" + ReportManager.GlobalValues.CHR164 + ReportManager.GlobalValues.CHR167 + "employ*qt1fic" +
                                                    ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt2fic" +
                                                    ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt3fic" +
                                                    ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt4fic" +
                                                    ReportManager.GlobalValues.CHR167;

                                    ReportUtilities.Rpt_Usg_Str(db, "employ*qt1fic,employ*qt2fic,employ*qt3fic,employ*qt4fic,employ*ytdfic", RptLns[4], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr, "employ*qt1fic,employ*qt2fic,employ*qt3fic,employ*qt4fic,employ*ytdfic", TmpFldGrs);

                                    TmpHdr = ReportUtilities.GetLastReportGUIDs(5);
                                    if (TmpHdr.Length > 0)
                                    {
                                        strFicQtr1Guids = strFicQtr1Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strFicQtr2Guids = strFicQtr2Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strFicQtr3Guids = strFicQtr3Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strFicQtr4Guids = strFicQtr4Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strFicTotGuids = strFicTotGuids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                    }

                                    decimal decQTDMed = 0;

                                    for (int TmpCnt = 14; TmpCnt <= 17; TmpCnt++)
                                    {
                                        decQTDMed = decQTDMed + MBString.Str_Num_Val(RecData[TmpCnt]);
                                    }

                                    FldDat[1] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[14]));
                                    FldDat[2] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[15]));
                                    FldDat[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[16]));
                                    FldDat[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(RecData[17]));
                                    FldDat[5] = MBString.Str_Fmt_Num(decQTDMed);
                                    dblQtr1Med = dblQtr1Med + MBString.Str_Num_Val(RecData[14]);
                                    dblQtr2Med = dblQtr2Med + MBString.Str_Num_Val(RecData[15]);
                                    dblQtr3Med = dblQtr3Med + MBString.Str_Num_Val(RecData[16]);
                                    dblQtr4Med = dblQtr4Med + MBString.Str_Num_Val(RecData[17]);
                                    dblSubTotMed = dblSubTotMed + decQTDMed;
                                    TmpFldGrs = "employ*ytdmed" + ReportManager.GlobalValues.CHR164 + ReportManager.GlobalValues.CHR167 + "employ*qt1med" +
                                                    ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt2med" +
                                                    ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt3med" +
                                                    ReportManager.GlobalValues.CHR167 + "+" + ReportManager.GlobalValues.CHR167 + "employ*qt4med" +
                                                    ReportManager.GlobalValues.CHR167;

                                    ReportUtilities.Rpt_Usg_Str(db, "employ*qt1med,employ*qt2med,employ*qt3med,employ*qt4med,employ*ytdmed", RptLns[5], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr, "employ*qt1med,employ*qt2med,employ*qt3med,employ*qt4med,employ*ytdmed", TmpFldGrs);

                                    TmpHdr = ReportUtilities.GetLastReportGUIDs(5);
                                    if (TmpHdr.Length > 0)
                                    {
                                        strMedQtr1Guids = strMedQtr1Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strMedQtr2Guids = strMedQtr2Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strMedQtr3Guids = strMedQtr3Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strMedQtr4Guids = strMedQtr4Guids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                        strMedTotGuids = strMedTotGuids + "+" + ReportManager.GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref TmpHdr, ",") + ReportManager.GlobalValues.CHR167;
                                    }

                                    ReportUtilities.Rpt_Usg_Str(db, "", RptLns[6], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                            }             
                            
                            // Resets the row holder before the next row is converted. It also runs
                            // for employees skipped by security or the zero-grs filter.
                            RecData = new string[RecData.GetUpperBound(0) + 1];                            
                        } // For Each

                        // Totals are printed only when the loop ran to the end. A stopped run
                        // prints no totals and raises no exception.
                        if (!blnStopped)
                        {
                            if(RptRslVal)
                            {
                                ReportUtilities.Rpt_Usg_Str(db, "", RptLns[7], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(db, "", RptLns[8], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Wid_Orp(db, "9,10,11", RptLns, ReportManager.GlobalValues.RptHdr, ref PrvHdr, ref PgeLen);

                                FldDat[1] = MBString.Str_Fmt_Num(dblQtr1Grs);
                                FldDat[2] = MBString.Str_Fmt_Num(dblQtr2Grs);
                                FldDat[3] = MBString.Str_Fmt_Num(dblQtr3Grs);
                                FldDat[4] = MBString.Str_Fmt_Num(dblQtr4Grs);
                                FldDat[5] = MBString.Str_Fmt_Num(dblSubTotGrs);

                                // Pairs each grs column name with its collected GUID list,
                                // separated by CHR164, and joins the five pairs with CHR177. This
                                // links each total to the employee values it was summed from.
                                string TmpTotFld = "employ*qt1grs" + ReportManager.GlobalValues.CHR164 + strGrsQtr1Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt2grs" + ReportManager.GlobalValues.CHR164 + strGrsQtr2Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt3grs" + ReportManager.GlobalValues.CHR164 + strGrsQtr3Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt4grs" + ReportManager.GlobalValues.CHR164 + strGrsQtr4Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*ytdgrs" + ReportManager.GlobalValues.CHR164 + strGrsTotGuids;

                                ReportUtilities.Rpt_Usg_Str(db, "employ*qt1grs,employ*qt2grs,employ*qt3grs,employ*qt4grs,employ*ytdgrs", RptLns[9], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr, "employ*qt1grs,employ*qt2grs,employ*qt3grs,employ*qt4grs,employ*ytdgrs", TmpTotFld);

                                FldDat[1] = MBString.Str_Fmt_Num(dblQtr1Fic);
                                FldDat[2] = MBString.Str_Fmt_Num(dblQtr2Fic);
                                FldDat[3] = MBString.Str_Fmt_Num(dblQtr3Fic);
                                FldDat[4] = MBString.Str_Fmt_Num(dblQtr4Fic);
                                FldDat[5] = MBString.Str_Fmt_Num(dblSubTotFic);

                                TmpTotFld = "employ*qt1fic" + ReportManager.GlobalValues.CHR164 + strFicQtr1Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt2fic" + ReportManager.GlobalValues.CHR164 + strFicQtr2Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt3fic" + ReportManager.GlobalValues.CHR164 + strFicQtr3Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt4fic" + ReportManager.GlobalValues.CHR164 + strFicQtr4Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*ytdfic" + ReportManager.GlobalValues.CHR164 + strFicTotGuids;

                                ReportUtilities.Rpt_Usg_Str(db, "employ*qt1fic,employ*qt2fic,employ*qt3fic,employ*qt4fic,employ*ytdfic", RptLns[10], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr, "employ*qt1fic,employ*qt2fic,employ*qt3fic,employ*qt4fic,employ*ytdfic", TmpTotFld);

                                FldDat[1] = MBString.Str_Fmt_Num(dblQtr1Med);
                                FldDat[2] = MBString.Str_Fmt_Num(dblQtr2Med);
                                FldDat[3] = MBString.Str_Fmt_Num(dblQtr3Med);
                                FldDat[4] = MBString.Str_Fmt_Num(dblQtr4Med);
                                FldDat[5] = MBString.Str_Fmt_Num(dblSubTotMed);

                                TmpTotFld = "employ*qt1med" + ReportManager.GlobalValues.CHR164 + strMedQtr1Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt2med" + ReportManager.GlobalValues.CHR164 + strMedQtr2Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt3med" + ReportManager.GlobalValues.CHR164 + strMedQtr3Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*qt4med" + ReportManager.GlobalValues.CHR164 + strMedQtr4Guids + ReportManager.GlobalValues.CHR177 +
                                                "employ*ytdmed" + ReportManager.GlobalValues.CHR164 + strMedTotGuids;

                                ReportUtilities.Rpt_Usg_Str(db, "employ*qt1med,employ*qt2med,employ*qt3med,employ*qt4med,employ*ytdmed", RptLns[11], FldDat, ref PrvHdr, ref PgeLen, ref ReportManager.GlobalValues.RptHdr, "employ*qt1med,employ*qt2med,employ*qt3med,employ*qt4med,employ*ytdmed", TmpTotFld);

                                // Closes the report only after all three total lines have been
                                // printed.
                                ReportUtilities.Rpt_End_Rpt(db, ref PrvHdr);
                            }
                            else
                            {
                                // Reached when rows were returned but none passed the security
                                // check. It throws the same exception as an empty query.
                                PrintingStopLight.IsRed = true;
                                throw new NoRecordsFoundException();
                            }
                        }
                    }

                    // Restores the caller's selection text on the normal path. The finally block
                    // below does the same on every exit.
                    ReportManager.GlobalValues.RepSel = strReportSelection;
                }
            }
            catch (CustomErrorException ex)
            {
                // The two expected exception types are logged and rethrown with their type
                // unchanged, so callers can still tell an early-check failure from an empty
                // result.
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                throw;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // Any other failure is logged and then replaced by a CustomErrorException whose
                // message starts with the method name. The original exception is not attached.
                throw new CustomErrorException("Error in Rpt05010981. " + ex.Message);
            }
            finally
            {
                // Runs after every return or throw, including the checks made before the query, so
                // the year prefix never stays in the shared selection text.
                ReportManager.GlobalValues.RepSel = strReportSelection;
            }
        }


        /// <summary>
        /// Forwards to the two-argument overload with a null Controller.
        /// </summary>
        public static void Rpt05010161(string[] RptLns) => Rpt05010161(RptLns, null);

    }
}
