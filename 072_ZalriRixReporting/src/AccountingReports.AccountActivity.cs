/*
 * Builds an account activity report: one row per ledger account with its opening balance, period
 * debits, period credits and closing balance, followed by a totals row. A header query is spooled
 * to a temporary file, and each account read from it triggers a second query over its transaction
 * lines in the selected period range. Per-account amounts are summed in memory. The cell
 * identifiers of the first and last printed account rows are kept so the totals row can carry Sum
 * formulas over those ranges. The drill-down controller and report file name go into static fields
 * first, because each printed row registers drill-down criteria that read them.
 */
using System;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    /// <summary>
    ///   AccountingReports - StandardReports for accounting reports
    /// </summary>
    public partial class AccountingReports
    {
        #region Public Methods

        /// <summary>
        /// This procedure prints Account Activity Report for a range of accounts.
        /// </summary>
        public static void Rpt02040041(String[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Kept in static fields because the drill-down registration after each printed account
            // row reads them.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02040021.RPF";

            // The six DetailFld columns land in Flg at indexes 1 to 6, so Flg[5] is the debit and
            // Flg[6] the credit of the current detail row.
            String[] Flg = new String[7];
            Int32[] Hnd = new Int32[11];
            String[] Cnt = new String[11];
            String[] ReportTotals = new String[4];
            // TotalRptList and ReportTotals use indexes 1 to 3 for debit, credit and ending
            // balance; index 0 is unused.
            decimal[] TotalRptList = new Decimal[4];
            String[] UsesSet = new String[11];
            String Fld = string.Empty;
            Int32 PrdCrd1;
            Int32 PrdCrd2;
            String DetailFld;
            String TstFld = string.Empty;
            Int32 RptWth;
            String Dat;
            String Tst;
            int ActNum1 = 0;
            int ActNum2 = 0;
            String Sql;
            decimal RecNum;
            Int32 ActPrd = 0;
            Int32 ActYer = 0;
            String St1;
            String QryFiles = string.Empty;
            String TmpFil = string.Empty;
            Int32 TotPos = 0;
            decimal ActBeg;
            Int32 ActTyp;
            Int32 MonSgn;
            decimal NxtBeg;
            Int32 CurLin;
            Int32 DbsQry;
            Int32 QryHnd = 0;
            Int32 QryRec = 0;
            decimal DbtAmt;
            decimal CrdAmt;
            decimal EndBal;
            String LtsLin;
            string tmp_chr;


            try
            {
                // A nonzero result from the period check ends the report without output.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    return;
                }

                Dat = GlobalValues.RptHdr;
                Tst = GlobalValues.RptHdr;
                RptWth = 0;

                // Adds a width value taken from each line of the report header into RptWth; each
                // pass consumes one line, so the loop ends when the copy in Tst is empty.
                while (Tst.Length > 0)
                {
                    RptWth = RptWth + Convert.ToInt32(ZalriRix.StringUtilities.MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Tst, "\t")));
                    MBString.Str_Nxt_Str(2, ref Tst, GlobalValues.CrtLnf);
                }

                // IndexOf plus one turns "not found" into 0, so the rewrite runs only when the
                // report SQL references the transaction period column.
                DbsQry = GlobalValues.RptSql.ToUpper().IndexOf("LGRTRN.ACTPRD") + 1;

                if (DbsQry > 0)
                {
                    // Everything from WHERE on is dropped and replaced by the account-number
                    // criteria alone, ordered by account, so the header query yields accounts;
                    // period filtering moves to the per-account detail query.
                    CurLin = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
                    GlobalValues.RptSql = GlobalValues.RptSql.Substring(0, CurLin - 1);
                    tmp_chr = String.Empty;
                    ReportUtilities.Rpt_Whr_Rpt("lgract.recnum", ref tmp_chr, true);
                    if (tmp_chr.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Where " + tmp_chr;
                    }
                    GlobalValues.RptSql = GlobalValues.RptSql + " order by lgract.recnum";
                }
                // The header field list adds the opening balance and transaction columns to the
                // user's fields, then the calculated fields and the fields the criteria need.
                St1 = GlobalValues.AllFld;
                St1 = St1 + ",lgract.begbal";
                St1 = St1 + ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
                tmp_chr = StandardReports.Rpt_Fld_Clc();
                TstFld = StandardReports.Rpt_Whr_Fld();
                St1 = St1 + tmp_chr + TstFld;
                // -1 means the field list was rejected; the stop light is set so printing halts.
                if (StandardReports.Rpt_Chk_Scr(ref St1) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                Boolean IsFirstPass = false;

                // Runs the header query into the temporary file named in TmpFil; Fld comes back as
                // its comma-separated field list.
                DbsQry = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref QryFiles, ref GlobalValues.RptSql, ref Fld, ref TmpFil);
                // Field count is commas plus one, e.g. "a,b,c" gives 3.
                PrdCrd2 = Convert.ToInt32(MBString.Str_Ins_Cnt(Fld, ",")) + 1;

                // One extra slot lets fields be read at indexes 1 to PrdCrd2: [1] is the account
                // record number, [2] follows it in the row label and [3] chooses the sign.
                String[] tmpFilInf = new string[PrdCrd2 + 1];

                // Zero means the query produced nothing; the temporary file is removed before the
                // exception leaves.
                if (DbsQry == 0)
                {
                    MBFile.Fil_Kil_Fle(TmpFil);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Reads the first record into tmpFilInf; a nonzero result starts the account loop
                // below.
                DbsQry = DataFunctions.Dbs_Fst_Fil(TmpFil, out PrdCrd1, tmpFilInf);

                String DbtFst = string.Empty;
                String DbtLst = string.Empty;
                String CrdFst = string.Empty;
                String CrdLst = string.Empty;
                String EndFst = string.Empty;
                String EndLst = string.Empty;

                // Selection 1 gives the starting period and year. With no starting period, the
                // report covers periods 1 to 12 of the current fiscal year and writes that range
                // back, because the detail and drill-down criteria read the selections, not these
                // locals.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out ActPrd, out ActYer);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out ActNum1, out ActNum2);
                if (ActPrd == 0)
                {
                    ActYer = ReportUtilities.GetCurrentFiscalYear();
                    ActNum2 = ActYer;
                    ActPrd = 1;
                    ActNum1 = 12;
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                while (DbsQry != 0)
                {
                    // Keeps the UI responsive and lets a cancel set the stop light, which ends the
                    // report between accounts without a totals row.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    RecNum = MBString.Str_Num_Val(tmpFilInf[1]);

                    // Get the beginning balance of the account.
                    if (MBString.Str_Num_Val(tmpFilInf[3]) == 1)
                    {
                        // MonSgn turns debit minus credit into a balance change: with 1, debits
                        // raise the balance; with -1, credits do.
                        MonSgn = 1;
                    }
                    else
                    {
                        MonSgn = -1;
                    }

                    ActBeg = 0;
                    // The stored beginning balance and the account type come back tab-separated,
                    // in that order.
                    St1 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "begbal,acttyp", RecNum.ToString(), "recnum");
                    NxtBeg = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref St1, "\t"));
                    ActTyp = Decimal.ToInt32(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref St1, "\t")));


                    // Types below 11 take the closing balance of the period before the start. For
                    // example, start period 4 uses period 3 of the same year, and start period 1
                    // uses period 12 of the prior year. Other types use the accumulated beginning
                    // balance for the start period.
                    if (ActTyp < 11)
                    {
                        if (ActPrd == 1)
                        {
                            // For the account held in LgrDed[9], when the prior year is the
                            // period-zero year, the stored beginning balance is used instead of a
                            // computed period 12 balance.
                            if (RecNum == GlobalValues.LgrDed[9] && ActYer - 1 == ReportUtilities.GetPeriodZeroYear())
                            {
                                ActBeg = NxtBeg;
                            }
                            else
                            {
                                ActBeg = GetAccountPeriodBalance(RecNum, 12, ActYer - 1);
                            }
                        }
                        else
                        {
                            ActBeg = GetAccountPeriodBalance(RecNum, ActPrd - 1, ActYer);
                        }
                    }
                    else
                    {
                        ActBeg = AccumulateAccountBeginningBalance(RecNum, ActPrd, ActYer);
                    }


                    UsesSet[1] = tmpFilInf[1].Trim() + " " + tmpFilInf[2].Trim();
                    UsesSet[2] = MBString.Str_Fmt_Cur(ActBeg);

                    DetailFld = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";

                    String LedgerBetweenCriteria = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                    // Reads only lines of transactions with status below 3 for this account within
                    // the selected period range.
                    Sql = "Select " + DetailFld + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + RecNum + " And lgrtrn.status < 3 And " + LedgerBetweenCriteria;
                    Boolean isMonth = true;
                    DbsQry = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Sql, Flg, ref DetailFld, ref QryHnd, ref Hnd, ref Cnt, ref QryRec, isMonth);
                    EndBal = ActBeg;
                    DbtAmt = 0;
                    CrdAmt = 0;
                    // The row prints when the account has transactions in range. When RptCk1 is 0,
                    // it prints even without them, showing zero debits and credits and the opening
                    // balance as the closing balance.
                    if (DbsQry != 0 | GlobalValues.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref Dat, ref RptWth);
                        while (DbsQry != 0)
                        {
                            // For example, opening 100, MonSgn 1, debit 50, credit 20 gives 100 +
                            // (50 - 20) * 1 = 130; with MonSgn -1 it gives 70.
                            EndBal = ((MBString.Str_Num_Val(Flg[5]) - MBString.Str_Num_Val(Flg[6])) * MonSgn + EndBal);
                            DbtAmt = MBString.Str_Num_Val(Flg[5]) + DbtAmt;
                            CrdAmt = MBString.Str_Num_Val(Flg[6]) + CrdAmt;
                            DbsQry = CBFunctions.Dbs_Nxt_Qry(0, Flg, DetailFld, QryHnd, Hnd, Cnt);
                        }
                        // Closing the query also sets DbsQry, but the next header-file read
                        // replaces it before the outer loop tests it.
                        DbsQry = CBFunctions.Dbs_Cls_Qry(ref QryHnd, Cnt);
                        UsesSet[3] = MBString.Str_Fmt_Cur(DbtAmt);
                        UsesSet[4] = MBString.Str_Fmt_Cur(CrdAmt);
                        UsesSet[5] = MBString.Str_Fmt_Cur(EndBal);

                        // The first printed account fixes the start of each Sum range, and later
                        // accounts move only the end, so the totals span every printed row.
                        if (IsFirstPass == false)
                        {
                            IsFirstPass = true;
                            ReportUtilities.Rpt_Usg_Str("lgtnln*lgract,lgtnln*begbal,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", RptLns[1], UsesSet, ref Dat, ref RptWth, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal");
                            // Returns the identifiers of the last three cells written,
                            // comma-separated, taken here in debit, credit, ending balance order.
                            var lines = ReportUtilities.GetLastReportGUIDs(3);
                            DbtFst = MBString.Str_Nxt_Stx(ref lines, ",");
                            DbtLst = DbtFst;
                            CrdFst = MBString.Str_Nxt_Stx(ref lines, ",");
                            CrdLst = CrdFst;
                            EndFst = MBString.Str_Nxt_Stx(ref lines, ",");
                            EndLst = EndFst;
                        }
                        else
                        {
                            ReportUtilities.Rpt_Usg_Str("lgtnln*lgract,lgtnln*begbal,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", RptLns[1], UsesSet, ref Dat, ref RptWth, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal");
                            var lines = ReportUtilities.GetLastReportGUIDs(3);
                            DbtLst = MBString.Str_Nxt_Stx(ref lines, ",");
                            CrdLst = MBString.Str_Nxt_Stx(ref lines, ",");
                            EndLst = MBString.Str_Nxt_Stx(ref lines, ",");
                        }
                        LtsLin = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Dat, ref TotPos);
                        // Links the printed row to the drill-down report with criteria for this
                        // account and the same period range, using the static fields set at entry.
                        Sql = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + tmpFilInf[1].Trim();
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], LtsLin, mDrillDownController, ref TotPos, "", "lgtnln*lgract", mDrillReportRPF, Sql, false);

                        // Totals are also kept as numbers so the totals row has values besides its
                        // formulas; the ending balance total is the sum of the accounts' closing
                        // balances.
                        TotalRptList[1] = TotalRptList[1] + DbtAmt;
                        TotalRptList[2] = TotalRptList[2] + CrdAmt;
                        TotalRptList[3] = TotalRptList[3] + EndBal;
                    }

                    // A fresh array of the same length stops values from the previous record
                    // carrying into the next read.
                    tmpFilInf = new string[tmpFilInf.GetUpperBound(0)+1];
                    DbsQry = DataFunctions.Dbs_Nxt_Fil(TmpFil, PrdCrd1, ref tmpFilInf);
                }


                ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref Dat, ref RptWth);
                // The line in RptLns[2] is printed while ReportTotals is still empty, ahead of the
                // totals line.
                ReportUtilities.Rpt_Usg_Str("", RptLns[2], ReportTotals, ref Dat, ref RptWth, ref GlobalValues.RptHdr);
                ReportTotals[1] = MBString.Str_Fmt_Cur(TotalRptList[1]);
                ReportTotals[2] = MBString.Str_Fmt_Cur(TotalRptList[2]);
                ReportTotals[3] = MBString.Str_Fmt_Cur(TotalRptList[3]);
                // Each formula is a field name, a separator, then Sum over the first..last cell
                // identifiers; formulas are joined with CHR177. If no account row printed, every
                // identifier is empty and Tst stays empty.
                Tst = string.Empty;
                if (DbtFst.Length > 0 && DbtLst.Length > 0)
                {
                    Tst = "lgtnln*dbtamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + DbtFst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + DbtLst + GlobalValues.CHR167 + ")";
                }

                if (CrdFst.Length > 0 && CrdLst.Length > 0)
                {
                    Tst = Tst + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + CrdFst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + CrdLst + GlobalValues.CHR167 + ")";
                }

                if (EndFst.Length > 0 && EndLst.Length > 0)
                {
                    Tst = Tst + GlobalValues.CHR177 + "lgtnln*endbal" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + EndFst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + EndLst + GlobalValues.CHR167 + ")";
                }

                ReportUtilities.Rpt_Usg_Str("lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", RptLns[3], ReportTotals, ref Dat, ref RptWth, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", Tst);

                ReportUtilities.Rpt_End_Rpt(ref Dat);
            }

            catch (CustomErrorException ex)
            {
                // The report's own exception types pass through unchanged; any other exception is
                // wrapped with the method name in its message.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt02040041. " + ex.Message);
            }
        }

        /// <summary>
        /// This procedure prints Account Activity Report for a range of accounts.
        /// </summary>
        public static void Rpt02030051(String[] RptLns)
        {
            // Forwards to the two-argument overload of the same name with no drill-down
            // controller.
            Rpt02030051(RptLns, null);
        }
        #endregion
    }

}
