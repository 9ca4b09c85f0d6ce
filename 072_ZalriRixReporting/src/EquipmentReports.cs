/*
 * Builds two equipment ledger reports from ledger transaction lines: one lists each equipment
 * item's transactions with debit and credit subtotals, and the other carries a running balance
 * forward from an opening amount. Both take the ledger account and its label from
 * GlobalValues.RptOpt. Both point the ReportObjects.DataField1/DataField2 entries at ledger or
 * equipment columns so Rpt_Whr_Rpt builds its criteria against them, and put them back afterwards.
 * Each sends its outer query to a temporary file through Dbs_Qry_Fil and walks it row by row. Rows
 * are written with Rpt_Usg_Str, and drill-down details go to CodedReportMiracleWorker with the
 * controller held in the static field. PrintingStopLight.IsRed is checked between equipment items,
 * and a run it interrupts ends without its grand total.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
namespace ZalriRix.Reporting
{
    public class EquipmentReports
    {
        /// <summary>
        /// Holds the controller for the report now running; each report call replaces it, and the
        /// one-argument overloads set it to null.
        /// </summary>
        public static Controller mDrillDownController = null;
        public static int EqpPrd;
        public static bool pblnIsEquipmentCheck;
        /// <summary>
        /// Runs the transaction listing with no drill-down controller.
        /// </summary>
        public static void Rpt08010321(string[] RptLns)
        {
            Rpt08010321(RptLns, null);
        }
        /// <summary>
        /// Lists the chosen account's ledger lines grouped by equipment sub-account. Each item gets
        /// a header, one row per transaction line and a debit/credit subtotal, and the report ends
        /// with a grand total. Rows come from a temporary file sorted by sub-account, and a change
        /// in the first column closes a group.
        /// </summary>
        public static void Rpt08010321(string[] RptLns, Controller drillDownController)
        {
            // Slots 1 and 2 carry the formatted debit and credit totals; slot 0 stays unused, like
            // the 1-based row arrays used throughout.
            string[] fld = new string[3];
            string prtx = string.Empty;
            string WrkHdr = string.Empty;
            int HdrLnNum = 0;
            decimal DedAmt = 0;
            string DedNam = string.Empty;
            int periodOne = 0;
            int periodTwo = 0;
            string EqpRecFld1 = string.Empty;
            string EqpRecFld2 = string.Empty;
            string EqpPrdFld1 = string.Empty;
            string EqpPrdFld2 = string.Empty;
            string EqpYerFld1 = string.Empty;
            string EqpYerFld2 = string.Empty;
            string Criteria = string.Empty;
            string SQLWhere = string.Empty;
            string SQLCalc = string.Empty;
            string SQLScreen = string.Empty;
            int FilHdl = 0;
            string SQLFields = string.Empty;
            string DspLn = string.Empty;
            string TmpFil = string.Empty;
            int RetCod = 0;
            int ColCount = 0;
            int RecNo = 0;
            string EqpNam = string.Empty;
            decimal prtAmt = 0;
            decimal prtAmt1 = 0;
            decimal prtAmt2 = 0;
            decimal TotalAmt1 = 0;
            decimal TotalAmt2 = 0;
            decimal GrandTotalAmt1 = 0;
            decimal GrandTotalAmt2 = 0;
            int BtmLnNum = 0;
            mDrillDownController = drillDownController;
            try
            {
                // Set up header position variables
                prtx = GlobalValues.RptHdr;
                WrkHdr = GlobalValues.RptHdr;
                // HdrLnNum is built by adding, for each header line, the numeric value of the
                // piece Str_Nxt_Str takes with the tab separator, then skipping through the next
                // CrtLnf. The loop stops only once these ref calls have used up WrkHdr; prtx
                // starts as the full header text.
                while (WrkHdr.Length > 0)
                {
                    HdrLnNum = (int)(HdrLnNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref WrkHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref WrkHdr, GlobalValues.CrtLnf);
                }
                int operation = GlobalValues.RptOpt;
                // Options 1, 2 and 3 take the ledger account from LgrDed slot 4, 5 or 7 along with
                // the label put before the selection text, e.g. option 2 gives LgrDed[5] and
                // 'Depreciation '. Any other option leaves DedAmt at 0 and DedNam empty, so the
                // query filters on account 0.
                switch (operation)
                {
                    case (1):
                        DedAmt = GlobalValues.LgrDed[4];
                        DedNam = "Capital ";
                        break;
                    case (2):
                        DedAmt = GlobalValues.LgrDed[5];
                        DedNam = "Depreciation ";
                        break;
                    case (3):
                        DedAmt = GlobalValues.LgrDed[7];
                        DedNam = "Loans ";
                        break;
                    default:
                        break;
                }
                // Get Selection Criteria
                int periodYearOne = 0;
                int periodYearTwo = 0;
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out periodOne, out periodYearOne);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out periodTwo, out periodYearTwo);
                // The select order fixes the detailRow1 slots read below: 1 sub-account, 2 record
                // number, 3 transaction number, 4 date, 5 description, 6 account, 7 debit, 8
                // credit.
                GlobalValues.RptSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt ";
                GlobalValues.RptSql += "from lgtnln,lgrtrn,lgtnln ";
                GlobalValues.RptSql += "inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
                // Save the usage fields and point them at the ledger tables
                EqpRecFld1 = ReportObjects.DataField1[1];
                EqpRecFld2 = ReportObjects.DataField2[1];
                EqpPrdFld1 = ReportObjects.DataField1[2];
                EqpPrdFld2 = ReportObjects.DataField2[2];
                EqpYerFld1 = ReportObjects.DataField1[3];
                EqpYerFld2 = ReportObjects.DataField2[3];
                ReportObjects.DataField1[1] = "lgtnln.subact";
                ReportObjects.DataField2[1] = "lgtnln.subact";
                ReportObjects.DataField1[2] = "lgrtrn.actprd";
                ReportObjects.DataField2[2] = "lgrtrn.actprd";
                ReportObjects.DataField1[3] = "lgrtrn.entdte";
                ReportObjects.DataField2[3] = "lgrtrn.entdte";
                // Rpt_Whr_Rpt is given the ledger column names and returns the user's selection as
                // SQL text in Criteria; an empty result is handled below by leaving out the And.
                ReportUtilities.Rpt_Whr_Rpt("lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref Criteria);
                // The account label goes in front of the selection text shown with the report.
                GlobalValues.RepSel = DedNam + GlobalValues.RepSel;
                // Only lines with transaction status below 3 on the chosen account are read; with
                // an empty Criteria the clause holds just these two conditions.
                SQLWhere = "Where lgrtrn.status < 3 and lgtnln.lgract = " + DedAmt.ToString() + (Criteria == "" ? "" : " And " + Criteria);
                // Sorting by sub-account first keeps each equipment item's lines together, which
                // the grouping loop below depends on; record and line number keep each
                // transaction's lines in entry order.
                SQLWhere += " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
                GlobalValues.RptSql += SQLWhere;
                // Criteria is reused as the field list for the screen check: all report fields
                // plus the equipment name and the calculated and screened fields.
                Criteria = GlobalValues.AllFld;
                Criteria += ",eqpmnt.eqpnme";
                SQLCalc = StandardReports.Rpt_Fld_Clc();
                SQLScreen = StandardReports.Rpt_Whr_Fld();
                Criteria = Criteria + SQLCalc + SQLScreen;
                // A result of -1 stops the report before any query runs; the DataField entries are
                // still restored after this if/else.
                if (StandardReports.Rpt_Chk_Scr(ref Criteria) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // The result goes to the temporary file named in TmpFil, and DspLn gets the
                    // column list. Its comma count sizes the row array: 8 columns give 7 commas,
                    // so ColCount is 8 and detailRow1 has slots 0 to 8, with slot 0 unused.
                    RetCod = CBFunctions.Dbs_Qry_Fil("T", FilHdl, DataFunctions.GetDataPath(), ref SQLFields, ref GlobalValues.RptSql, ref DspLn, ref TmpFil);
                    ColCount = MBString.Str_Ins_Cnt(DspLn, ",") + 1;
                    string[] detailRow1 = new string[ColCount + 1];
                    // A zero return is treated as no rows. The temporary file is deleted, the stop
                    // light set and the usage fields restored here, because the throw skips the
                    // restore at the end of the try block.
                    if (RetCod == 0)
                    {
                        MBFile.Fil_Kil_Fle(TmpFil);
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[1] = EqpRecFld1;
                        ReportObjects.DataField2[1] = EqpRecFld2;
                        ReportObjects.DataField1[2] = EqpPrdFld1;
                        ReportObjects.DataField2[2] = EqpPrdFld2;
                        ReportObjects.DataField1[3] = EqpYerFld1;
                        ReportObjects.DataField2[3] = EqpYerFld2;
                        throw new NoRecordsFoundException();
                    }
                    //G Get the first record
                    RetCod = DataFunctions.Dbs_Fst_Fil(TmpFil, out RecNo, detailRow1);
                    // stopped records a break caused by the stop light, so the grand total and
                    // Rpt_End_Rpt are skipped.
                    bool stopped = false;
                    while (RetCod != 0)
                    {
                        // DoEvents lets pending window messages run, so a stop request can set the
                        // stop light; it is checked once per equipment item.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) { stopped = true; break; }
                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref prtx, ref HdrLnNum); //Header
                        string[] HdrInfo = new string[11];
                        // The name lookup is called with the sub-account value and the recnum
                        // column, and the key row shows the trimmed number, ' - ', and that name.
                        EqpNam = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", detailRow1[1], "recnum");
                        HdrInfo[1] = detailRow1[1].Trim() + " - " + EqpNam;
                        ReportUtilities.Rpt_Usg_Str("eqpmnt*eqpnme", RptLns[1], HdrInfo, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr, PageObject.eRowType.KeyRow);
                        // GetBottomDetailRows returns the bottom detail text and updates BtmLnNum.
                        // Both go to CodedReportMiracleWorker with the eqpmnt.recnum key column
                        // and the controller.
                        string bottomDetailRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, prtx, ref BtmLnNum);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRow, mDrillDownController, ref BtmLnNum, "eqpmnt.recnum", "eqpmnt*eqpnme", "", "", false);
                        //G Store Equipment number
                        DedAmt = MBString.Str_Num_Val(detailRow1[1]);
                        prtAmt = DedAmt;
                        // Rows print until the next row's sub-account differs. With sub-accounts
                        // 5, 5, 7, two rows print, prtAmt becomes 7 and the loop exits to print
                        // group 5's subtotal. After the last row prtAmt is -1, which ends the
                        // group; since RetCod is then 0, the outer loop ends too.
                        while (DedAmt == prtAmt)
                        {
                            ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref prtx, ref HdrLnNum);
                            // Slot 6 (account) is skipped, so the six values printed are record,
                            // transaction number, date, description, debit and credit.
                            HdrInfo[1] = detailRow1[2];
                            HdrInfo[2] = detailRow1[3];
                            HdrInfo[3] = detailRow1[4];
                            HdrInfo[4] = detailRow1[5];
                            HdrInfo[5] = detailRow1[7];
                            HdrInfo[6] = detailRow1[8];
                            ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[2], HdrInfo, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr);
                            bottomDetailRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, prtx, ref BtmLnNum);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomDetailRow, mDrillDownController, ref BtmLnNum, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                            // Str_Num_Val turns the debit and credit text cells into decimals,
                            // which are added to the group totals.
                            prtAmt1 = TotalAmt1 + MBString.Str_Num_Val(detailRow1[7]);
                            TotalAmt1 = prtAmt1;
                            prtAmt2 = TotalAmt2 + MBString.Str_Num_Val(detailRow1[8]);
                            TotalAmt2 = prtAmt2;
                            // Each read gets a fresh array, so cells the next read leaves unfilled
                            // are null and don't keep the previous row's values.
                            detailRow1 = new string[detailRow1.Length];
                            RetCod = DataFunctions.Dbs_Nxt_Fil(TmpFil, RecNo, ref detailRow1);
                            if (RetCod != 0)
                            {
                                prtAmt = MBString.Str_Num_Val(detailRow1[1]);
                            }
                            else
                            {
                                prtAmt = -1;
                            }
                        }
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], detailRow1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr);
                        fld[1] = MBString.Str_Fmt_Cur(TotalAmt1);
                        fld[2] = MBString.Str_Fmt_Cur(TotalAmt2);
                        ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[4], fld, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr, PageObject.eRowType.SubKeyRow);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], detailRow1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr);
                        // Group totals are added to the grand totals and reset, so the next
                        // equipment item starts from zero.
                        GrandTotalAmt1 += TotalAmt1;
                        GrandTotalAmt2 += TotalAmt2;
                        TotalAmt1 = 0;
                        TotalAmt2 = 0;
                    }
                    // Only a run that reached the end of the file writes the grand total row and
                    // closes the report with Rpt_End_Rpt.
                    if (!stopped)
                    {
                        fld[1] = MBString.Str_Fmt_Cur(GrandTotalAmt1);
                        fld[2] = MBString.Str_Fmt_Cur(GrandTotalAmt2);
                        ReportUtilities.Rpt_Wid_Orp("3,6", RptLns, GlobalValues.RptHdr, ref prtx, ref HdrLnNum);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], detailRow1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[6], fld, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr, PageObject.eRowType.ReportTotalRow);
                        ReportUtilities.Rpt_End_Rpt(ref prtx);
                    }
                }
                // reset the usage fields that were changed above
                ReportObjects.DataField1[1] = EqpRecFld1;
                ReportObjects.DataField2[1] = EqpRecFld2;
                ReportObjects.DataField1[2] = EqpPrdFld1;
                ReportObjects.DataField2[2] = EqpPrdFld2;
                ReportObjects.DataField1[3] = EqpYerFld1;
                ReportObjects.DataField2[3] = EqpYerFld2;
            }

            catch (CustomErrorException e)
            {
                // The two report exceptions pass through unchanged. Any other exception is wrapped
                // in a CustomErrorException naming this report, so callers only deal with these
                // two types.
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (System.Exception e)
            {
                throw new CustomErrorException("Error in Rpt08010321. " + e.Message);
            }
        }

        /// <summary>
        /// Runs the balance-forward report with no drill-down controller.
        /// </summary>
        public static void Rpt08010331(string[] RptLns)
        {
            Rpt08010331(RptLns, null);
        }
        /// <summary>
        /// For each selected equipment item, prints an opening balance for the chosen account and
        /// the transactions in the selected period range with a running balance. A subtotal follows
        /// each item and a grand total ends the report. Each row's balance is also written as a
        /// formula that refers to the previous row's GUID, so the balances form a chain down the
        /// item.
        /// </summary>
        public static void Rpt08010331(string[] RptLns, Controller drillDownController)
        {
            int[] C_B_TYPE = new int[11];
            string[] RowData = new string[4];
            string[] RES2 = new string[11];
            string[] RES1 = new string[4];
            int Sign = 0;
            decimal DedAmt = 0;
            string DedNam = string.Empty;
            string repSel = string.Empty;
            string prtx = string.Empty;
            string WrkHdr = string.Empty;
            int HdrLnNum = 0;
            string Criteria = string.Empty;
            string SQLWhere = string.Empty;
            int RetStat = 0;
            int RecNo = 0;
            int ods = 0;
            string DspLn = string.Empty;
            int ColCnt = 0;
            string RptPrdCri = string.Empty;
            string SQLQuery_Renamed = string.Empty;
            string Ini = string.Empty;
            string Pattern = string.Empty;
            int CB_ID = 0;
            int QryHdl = 0;
            int ROWS_FIRST = 0;
            // Set to -1 when the current equipment item has at least one transaction inside the
            // selected period range.
            int PTYPRs = 0;
            int Rw = 0;
            int periodOne = 0;
            int periodTwo = 0;
            string prt1Fld = string.Empty;
            string prtLinLng = string.Empty;
            string linesaved = string.Empty;
            string formulaHoriz = string.Empty;
            string TrailerFlagFormula = string.Empty;
            string EqpNam = string.Empty;
            decimal prtAmt1 = 0;
            decimal TotalAmt1 = 0;
            decimal TotalAmt2 = 0;
            decimal Equipment_Total = 0;
            decimal GrandTotalAmt1 = 0;
            decimal GrandTotalAmt2 = 0;
            decimal GrandBalance = 0;
            int BtmLnNum = 0;
            int ColCount = 0;
            mDrillDownController = drillDownController;
            try
            {
                // Sign is +1 for the asset account and -1 for depreciation and loans, so a balance
                // moves by (debit - credit) * Sign. For example, a depreciation line with debit 0
                // and credit 100 adds (0 - 100) * -1 = 100. Any other option leaves Sign 0, DedAmt
                // 0 and DedNam empty.
                switch (GlobalValues.RptOpt)
                {
                    case (1):
                        Sign = 1;
                        DedAmt = GlobalValues.LgrDed[4];
                        DedNam = ", Equipment Asset";
                        break;
                    case (2):
                        Sign = -1;
                        //Subtract for depreciation
                        DedAmt = GlobalValues.LgrDed[5];
                        DedNam = ", Equipment Depreciation";
                        break;
                    case (3):
                        Sign = -1;
                        //Subtract for Loans
                        DedAmt = GlobalValues.LgrDed[7];
                        DedNam = ", Equipment Loans";
                        break;
                    default:
                        break;
                }
                // Set up header position variables
                prtx = GlobalValues.RptHdr;
                WrkHdr = GlobalValues.RptHdr;
                // Same header scan as in the listing report.
                while (WrkHdr.Length > 0)
                {
                    HdrLnNum = (int)(HdrLnNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref WrkHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref WrkHdr, GlobalValues.CrtLnf);
                }
                // Save the usage fields now and reset them when done.
                prt1Fld = ReportObjects.DataField1[1];
                prtLinLng = ReportObjects.DataField2[1];
                // Change usage fields to 'eqpmnt.recnum'
                ReportObjects.DataField1[1] = "eqpmnt.recnum";
                ReportObjects.DataField2[1] = "eqpmnt.recnum";
                int periodYearOne = 0;
                int periodYTwo = 0;
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out periodOne, out periodYearOne);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out periodTwo, out periodYTwo);
                // With no first period in the selection, the report covers periods 1 to 12 of the
                // year GetCurrentFiscalYear returns, used as both the start and end year.
                if (periodOne == 0)
                {
                    periodOne = 1;
                    periodTwo = 12;
                    periodYearOne = ReportUtilities.GetCurrentFiscalYear();
                    periodYTwo = periodYearOne;
                }
                // The selection text is saved before Rpt_Whr_Rpt runs and then rebuilt with the
                // account label appended, e.g. ', Equipment Depreciation' for option 2.
                repSel = GlobalValues.RepSel;
                // Rpt_Whr_Rpt is given only eqpmnt.recnum, matching the one swapped slot; an empty
                // result selects every equipment record.
                ReportUtilities.Rpt_Whr_Rpt("eqpmnt.recnum", ref SQLWhere);
                GlobalValues.RepSel = repSel + DedNam;
                // G Build the query for the selected equipment
                if (SQLWhere == "")
                {
                    // The outer query returns only equipment record numbers, so detailRow1[1] is
                    // the key for every lookup and query per item below.
                    GlobalValues.RptSql = "Select eqpmnt.recnum from eqpmnt order by eqpmnt.recnum";
                }
                else
                {
                    GlobalValues.RptSql = "Select eqpmnt.recnum from eqpmnt where " + SQLWhere + " order by eqpmnt.recnum";
                }
                // Field list for the screen check, including the opening-amount column that
                // matches the option.
                Criteria = "eqpmnt.eqpnme,lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgtnln.subact,lgrtrn.status,lgrtrn.actprd";
                Criteria += ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt";
                switch (GlobalValues.RptOpt)
                {
                    case (1):
                        Criteria += ",eqpmnt.begcap";
                        break;
                    case (2):
                        Criteria += ",eqpmnt.begdep";
                        break;
                    case (3):
                        Criteria += ",eqpmnt.beglon";
                        break;
                    default:
                        break;
                }
                string SQLCalc_Renamed = StandardReports.Rpt_Fld_Clc();
                string SQLScreen_Renamed = StandardReports.Rpt_Whr_Fld();
                Criteria = Criteria + SQLCalc_Renamed + SQLScreen_Renamed;
                if (StandardReports.Rpt_Chk_Scr(ref Criteria) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // Same pattern as the listing report: the record numbers go to the temporary
                    // file named in Pattern, and the row array has one slot more than the column
                    // count, for 1-based slots.
                    RetStat = CBFunctions.Dbs_Qry_Fil("T", ods, DataFunctions.GetDataPath(), ref Ini, ref GlobalValues.RptSql, ref DspLn, ref Pattern);
                    ColCnt = MBString.Str_Ins_Cnt(DspLn, ",") + 1;
                    string[] detailRow1 = new string[ColCnt + 1];
                    // On no rows, the file is removed and slot 1 restored here, because the throw
                    // skips the restore at the end of the try block.
                    if (RetStat == 0)
                    {
                        MBFile.Fil_Kil_Fle(Pattern);
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[1] = prt1Fld;
                        ReportObjects.DataField2[1] = prtLinLng;
                        throw new NoRecordsFoundException();
                    }
                    RetStat = DataFunctions.Dbs_Fst_Fil(Pattern, out RecNo, detailRow1);
                    string[] rowData = new string[3];
                    // TotalGUIDs collects a '+'-prefixed, delimited reference to each item's
                    // subtotal row for the grand total formula; for two items it has the shape
                    // +g1+g2.
                    string TotalGUIDs = string.Empty;
                    string tmpAmtList = string.Empty;
                    bool stopped = false;
                    while (RetStat != 0)
                    {
                        Application.DoEvents();
                        // The stop light is checked once per equipment item, after DoEvents has
                        // let pending messages run.
                        if (PrintingStopLight.IsRed) { stopped = true; break; }
                        // First query: every line on this account and sub-account with status
                        // below 3 and a period above 0, whatever the selected range. RowData slots
                        // 1 to 4 receive period, debit, credit and posting year.
                        SQLCalc_Renamed = "lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.postyr";
                        string[] prm = new string[] { "Select ", SQLCalc_Renamed, " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = ",
                                                      DedAmt.ToString() , " And lgtnln.subact = ", MBString.Str_Num_Val(detailRow1[1]).ToString() , " And lgrtrn.status < 3 And lgrtrn.actprd > 0" };
                        SQLQuery_Renamed = String.Concat(prm);
                        RowData = new string[5];
                        RES2 = new string[11];
                        // The row, result and type arrays are recreated for each query, so nothing
                        // carries over from the previous item or query.
                        C_B_TYPE = new int[11];
                        CB_ID = CBFunctions.Dbs_Opn_Qry(ods, DataFunctions.GetDataPath(), SQLQuery_Renamed, RowData, ref SQLCalc_Renamed, ref QryHdl, ref C_B_TYPE, ref RES2, ref ROWS_FIRST);
                        // The opening amount comes from the equipment record
                        switch (GlobalValues.RptOpt)
                        {
                            case (1):
                                prtAmt1 = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "begcap", detailRow1[1], "recnum"));
                                break;
                            case (2):
                                prtAmt1 = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "begdep", detailRow1[1], "recnum"));
                                break;
                            case (3):
                                prtAmt1 = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "beglon", detailRow1[1], "recnum"));
                                break;
                            default:
                                break;
                        }
                        PTYPRs = 0;
                        // Rows before the first selected period and year are added to the opening
                        // balance. For example, an opening 1,000.00 on the asset account plus an
                        // earlier line with debit 250 and credit 50 gives 1,000 + (250 - 50) * 1 =
                        // 1,200.00. Rows inside the range only set PTYPRs here; rows after the
                        // range are not used.
                        while (CB_ID != 0)
                        {
                            Rw = (int)MBString.Str_Num_Val(RowData[1]);
                            // ColCount is reused to hold the posting year from slot 4, which is
                            // passed as the year argument of both period tests.
                            ColCount = (int)MBString.Str_Num_Val(RowData[4]);
                            if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(Rw, ColCount, periodOne, periodYearOne))
                            {
                                prtAmt1 = ((MBString.Str_Num_Val(RowData[2]) - MBString.Str_Num_Val(RowData[3])) * Sign) + prtAmt1;
                            }
                            else if (ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(Rw, ColCount, periodOne, periodTwo, periodYearOne, periodYTwo))
                            {
                                PTYPRs = -1;
                            }
                            CB_ID = CBFunctions.Dbs_Nxt_Qry(ods, RowData, SQLCalc_Renamed, QryHdl, C_B_TYPE, RES2);
                        }
                        // QryHdl is reused by the next Dbs_Opn_Qry, so this query is closed before
                        // the second one opens.
                        CB_ID = CBFunctions.Dbs_Cls_Qry(ref QryHdl, RES2);
                        // An item prints when it has activity in the range or when RptCk1 is 0.
                        // With RptCk1 nonzero, items whose transactions all fall outside the range
                        // are left out, although their opening balance was computed.
                        if ((PTYPRs == -1) || (GlobalValues.RptCk1 == 0))
                        {
                            // Write the equipment header
                            ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref prtx, ref HdrLnNum); //Header
                            rowData = new string[3];
                            EqpNam = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", detailRow1[1], "recnum");
                            rowData[1] = detailRow1[1].Trim() + " - " + EqpNam;
                            // The opening balance uses the custom format ###,###,##0.00, so 1200
                            // prints as 1,200.00 and 0 as 0.00.
                            rowData[2] = prtAmt1.ToString("###,###,##0.00");
                            // lgrtrn*balfwd is named as the formula column. The GUID read right
                            // after this row is written is where this item's balance chain starts.
                            ReportUtilities.Rpt_Usg_Str("eqpmnt*eqpnme,lgrtrn*balfwd", RptLns[1], rowData, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr, "lgrtrn*balfwd", PageObject.eRowType.KeyRow);
                            linesaved = ReportUtilities.GetLastReportGUID();
                            tmpAmtList = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, prtx, ref BtmLnNum);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], tmpAmtList, mDrillDownController, ref BtmLnNum, "eqpmnt.recnum", "eqpmnt*eqpnme", "", "", true);
                            // G Build second query to get the transactions for the equipment from the
                            // Requested Beginning period to the requested ending period.
                            SQLCalc_Renamed = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
                            // Second query: the item's lines in the selected period range, in
                            // record and line order, so the running balance follows entry order.
                            // RowData slots 1 to 6 receive record, transaction number, date,
                            // description, debit and credit.
                            RptPrdCri = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                            prm = new string[] { "Select ", SQLCalc_Renamed, " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = ",
                                DedAmt.ToString() , " And lgtnln.subact = ", MBString.Str_Num_Val(detailRow1[1]).ToString() , " And lgrtrn.status < 3 And ",
                                RptPrdCri, " Order By lgtnln.recnum, lgtnln.linnum" };
                            SQLQuery_Renamed = String.Concat(prm);
                            RowData = new string[7];
                            C_B_TYPE = new int[11];
                            RES2 = new string[11];
                            CB_ID = CBFunctions.Dbs_Opn_Qry(ods, DataFunctions.GetDataPath(), SQLQuery_Renamed, RowData, ref SQLCalc_Renamed, ref QryHdl, ref C_B_TYPE, ref RES2, ref ROWS_FIRST);
                            // G Print the records from the second query
                            TotalAmt1 = 0;
                            TotalAmt2 = 0;
                            // Debit and credit totals start at zero for each item, and
                            // formulaHoriz stays empty only if no transaction row is printed.
                            Equipment_Total = 0;
                            formulaHoriz = string.Empty;
                            while (CB_ID != 0)
                            {
                                // The running balance is updated before the row is written, so the
                                // balance shown includes this line; from 1,200.00, a line with
                                // debit 0 and credit 300 on the asset account shows 900.00.
                                prtAmt1 = ((MBString.Str_Num_Val(RowData[5]) - MBString.Str_Num_Val(RowData[6])) * Sign) + prtAmt1;
                                ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref prtx, ref HdrLnNum);
                                rowData = new string[8];
                                rowData[1] = RowData[1];
                                rowData[2] = RowData[2];
                                rowData[3] = RowData[3];
                                rowData[4] = RowData[4];
                                rowData[5] = RowData[5];
                                rowData[6] = RowData[6];
                                rowData[7] = MBString.Str_Fmt_Cur(prtAmt1);
                                // Each row's balfwd formula is (debit - credit) * Sign plus the
                                // balfwd of the row whose GUID is in linesaved. For the first
                                // transaction that is the key row; after that it is the previous
                                // transaction.
                                formulaHoriz = "lgrtrn*balfwd" + GlobalValues.CHR164 + "((" + GlobalValues.CHR167 + "lgrtrn*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgrtrn*crdamt" + GlobalValues.CHR167 + ")*" + Sign + ")+" + GlobalValues.CHR167 + linesaved + GlobalValues.CHR167;
                                ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balfwd", RptLns[2], rowData, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balfwd", formulaHoriz);
                                // The formula and GUID of the row just written are kept so the
                                // next row, or the subtotal, can refer to them.
                                formulaHoriz = ReportUtilities.GetLastHorizontalFormula();
                                linesaved = ReportUtilities.GetLastReportGUID();
                                tmpAmtList = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, prtx, ref BtmLnNum);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], tmpAmtList, mDrillDownController, ref BtmLnNum, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                TotalAmt1 = TotalAmt1 + prtAmt1;
                                // TotalAmt2 sums debits and Equipment_Total sums credits for the
                                // subtotal.
                                TotalAmt2 = TotalAmt2 + MBString.Str_Num_Val(RowData[5]);
                                Equipment_Total = Equipment_Total + MBString.Str_Num_Val(RowData[6]);
                                CB_ID = CBFunctions.Dbs_Nxt_Qry(ods, RowData, SQLCalc_Renamed, QryHdl, C_B_TYPE, RES2);
                                //G GET THE NEXT RECORD
                            }
                            CB_ID = CBFunctions.Dbs_Cls_Qry(ref QryHdl, RES2);
                            // RES1 slot 1 is the debit total, slot 2 the credit total and slot 3
                            // the closing balance, which is the running balance after the last
                            // printed row.
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], detailRow1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr);
                            RES1[1] = TotalAmt2.ToString("###,###,##0.00");
                            RES1[2] = Equipment_Total.ToString("###,###,##0.00");
                            RES1[3] = prtAmt1.ToString("###,###,##0.00");
                            TrailerFlagFormula = string.Empty;
                            // When transactions were printed, the subtotal's balfwd reuses the
                            // last row's formula. With none, it points straight at the key row's
                            // GUID, and the printed closing balance is the unchanged opening
                            // amount.
                            if (formulaHoriz.Length > 0)
                            {
                                TrailerFlagFormula = TrailerFlagFormula + "lgrtrn*balfwd" + GlobalValues.CHR164 + formulaHoriz;
                            }
                            else
                            {
                                TrailerFlagFormula = TrailerFlagFormula + "lgtnln*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + linesaved + GlobalValues.CHR167;
                            }
                            ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balfwd", RptLns[4], RES1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr, "lgrtrn*balfwd", TrailerFlagFormula, PageObject.eRowType.SubKeyRow);
                            linesaved = ReportUtilities.GetLastReportGUID();
                            // The subtotal row's GUID is appended to TotalGUIDs for the grand
                            // total formula.
                            TotalGUIDs = TotalGUIDs + "+" + GlobalValues.CHR167 + linesaved + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], detailRow1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr);
                            // Grand totals add each printed item's debit total, credit total and
                            // closing balance; items that were left out add nothing.
                            GrandTotalAmt1 += TotalAmt2;
                            GrandTotalAmt2 += Equipment_Total;
                            GrandBalance += prtAmt1;
                        }

                        // GetUpperBound(0) + 1 is the current length, so the next read gets a
                        // fresh array of the same size.
                        detailRow1 = new string[detailRow1.GetUpperBound(0) + 1];
                        //G GET THE NEXT RECORD
                        RetStat = DataFunctions.Dbs_Nxt_Fil(Pattern, RecNo, ref detailRow1);
                    }
                    // Only a run that was not interrupted writes the grand total and ends the
                    // report.
                    if (!stopped)
                    {
                        RES1[1] = GrandTotalAmt1.ToString("###,###,##0.00");
                        RES1[2] = GrandTotalAmt2.ToString("###,###,##0.00");
                        RES1[3] = GrandBalance.ToString("###,###,##0.00");
                        ReportUtilities.Rpt_Wid_Orp("3,6", RptLns, GlobalValues.RptHdr, ref prtx, ref HdrLnNum);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], detailRow1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr);
                        string ReportTotalFormula = string.Empty;
                        // With no printed items, TotalGUIDs is empty and the total row is written
                        // with an empty formula.
                        if (TotalGUIDs.Length > 0)
                        {
                            // The grand total formula starts with CHR177 and sums the subtotal
                            // references collected in TotalGUIDs.
                            ReportTotalFormula = ReportTotalFormula + GlobalValues.CHR177 + "lgrtrn*balfwd" + GlobalValues.CHR164 + TotalGUIDs;
                        }
                        ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balfwd", RptLns[6], RES1, ref prtx, ref HdrLnNum, ref GlobalValues.RptHdr, "lgrtrn*balfwd", ReportTotalFormula, PageObject.eRowType.ReportTotalRow);
                        ReportUtilities.Rpt_End_Rpt(ref prtx);
                    }
                }
                // reset the usage fields that were changed above
                ReportObjects.DataField1[1] = prt1Fld;
                ReportObjects.DataField2[1] = prtLinLng;
            }
            catch (CustomErrorException e)
            {
                // Report exceptions pass through unchanged; any other exception is wrapped with
                // this report's name.
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (System.Exception e)
            {
                throw new CustomErrorException("Error in Rpt08010331. " + e.Message);
            }
        }
    }
}
