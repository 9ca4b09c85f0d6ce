/*
 * Builds the receivable register report: for each receivable account it shows a heading with the
 * balance carried in, one row per ledger transaction line with a running balance, and a subtotal
 * row, then ends with a grand total row. The main method first fixes the period and year range and
 * runs an account query. For each account it then runs two ledger queries: one works out the
 * opening balance, the other lists the detail rows. Every row is passed to ReportUtilities
 * together with cell formulas that refer to the GUIDs of earlier rows, so the totals stay linked
 * to the cells they add up. Shared state is kept in GlobalValues and ReportObjects, and in the
 * static drill-down controller field.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;



namespace ZalriRix.Reporting

{
    /** @brief Used by TakeOn_Balances. */
    public partial class ReceivableReports
    {
        // ******************************************************************
        // * Receivable Register up front control report
        public static ZalriRix.DrillDown.Controller mDrillDownController;
        public static void Rpt03010451(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            int[] QryHdl = new int[11];
            string[] QryVal = new string[4];
            string[] Typ = new string[11];
            string[] DdVal = new string[4];
            string AllFld;
            string FncFld;
            string WhrFld = string.Empty;
            string TmpQry = string.Empty;
            string RptTxt;
            int RptWid = 0;
            string TmpTxt;
            int RemoteDataSession = 0;
            int SlnFnd;
            int FilPtr;
            int RecFnd;
            int EstRow = 0;
            int NumFil;
            string FilNam = string.Empty;
            string FilTyp = string.Empty;
            int DbErr;
            string TmpFlt;
            int UppPtr = 0;
            int PrtPtr = 0;
            string TmpVal;
            decimal WrkCld;
            decimal TotCur;
            decimal TotDbt;
            decimal TotCrd;
            decimal GrdDbt = 0;
            decimal GrdCrd = 0;
            decimal GrdCld = 0;
            string RowGUIDs;
            string SubGUID;
            string SumFormula;
            string ReporBase;
            string WhereBase;
            string qualifier;
            string SubGUID1;
            string SumGUID1 = string.Empty;
            string SumGUID2 = string.Empty;
            string SumGUID3 = string.Empty;
            int DatePeriodBegin;
            int DatePeriodEnd;
            int YearBegin;
            int YearEnd;
            bool Sub_Hdr = false;
            // The controller is kept in the static field so that every CodedReportMiracleWorker
            // call below can use it to link rows for drill-down.
            mDrillDownController = drillDownController;
            try
            {

                // A non-zero result from the period check stops the report before any
                // ReportObjects state is changed, so nothing needs restoring on this path.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    return;
                TmpTxt = GlobalValues.RptHdr;
                RptTxt = GlobalValues.RptHdr;
                // Walks RptHdr one line at a time, splitting on CrtLnf, and adds to RptWid the
                // number taken from the text before the first tab on each line.
                while (RptTxt.Length > 0)
                {
                    RptWid = (int)(RptWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptTxt, "\t")));
                    MBString.Str_Nxt_Str(2, ref RptTxt, GlobalValues.CrtLnf);
                }
                // *** Put actrec.recnum in place
                ReporBase = ReportObjects.DataField1[1];
                WhereBase = ReportObjects.DataField2[1];
                // Both data fields are pointed at the account record number while the report runs.
                // Every return below, and the no-records throw, first puts back ReporBase and
                // WhereBase.
                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";
                YearEnd = 0;
                YearBegin = 0;
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out DatePeriodBegin, out YearBegin);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out DatePeriodEnd, out YearEnd);
                // A start period of 0 means no range was chosen. The report then covers periods 1
                // to 12 of the current fiscal year and writes that range back into the selections,
                // which the detail query reads later.
                if (DatePeriodBegin == 0)
                {
                    DatePeriodBegin = 1;
                    DatePeriodEnd = 12;
                    YearBegin = ReportUtilities.GetCurrentFiscalYear();
                    YearEnd = YearBegin;
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1); //Store b/e values in case period years get reset by Rpt_Whr_Rpt
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }
                //Rpt_Whr_Rpt will change GlobalValues.RepSel....store current value and restore after call
                qualifier = GlobalValues.RepSel;
                // RepSel is saved before this call and restored straight after it, because the
                // call changes it. WhrFld gets the where clause for actrec.recnum, or stays empty,
                // in which case every account is selected in record-number order.
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum", ref WhrFld);
                GlobalValues.RepSel = qualifier;
                if (WhrFld == "")
                    GlobalValues.RptSql = "Select " + "actrec.recnum" + " from " + "actrec" + " order by " + "actrec.recnum";
                else
                    GlobalValues.RptSql = "Select " + "actrec.recnum" + " from " + "actrec" + " where " + WhrFld + " order by " + "actrec.recnum";

                // ************************************************************
                // * Get all of the fields from dBase File                    *
                // ************************************************************
                AllFld = GlobalValues.AllFld;
                // The ledger columns used by the per-account queries are added to the global field
                // list, so that the screen check below validates them along with the calculated
                // and filter fields.
                AllFld += ",lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.actprd,lgtnln.lgract,lgtnln.subact,actrec.jobnme";

                AllFld += ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt";
                FncFld = StandardReports.Rpt_Fld_Clc();
                WhrFld = StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + FncFld + WhrFld;
                // A result of -1 turns the printing stop light red and restores the data fields
                // before leaving.
                if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    ReportObjects.DataField1[1] = ReporBase;
                    ReportObjects.DataField2[1] = WhereBase;
                    return;
                }
                // ****************************************************************
                // * Create query file
                SlnFnd = CBFunctions.Dbs_Qry_Fil("T", RemoteDataSession, DataFunctions.GetDataPath(), ref TmpQry, ref GlobalValues.RptSql, ref FilTyp, ref FilNam);
                // The field count is the number of commas in FilTyp plus one. Fld gets one more
                // slot than that because rows are read from index 1; for example, three types give
                // NumFil 3 and a Fld of length 4.
                NumFil = MBString.Str_Ins_Cnt(FilTyp, ",") + 1;
                string[] Fld = new string[NumFil + 1];
                // When no selection rows are found, the temporary query file is deleted before
                // NoRecordsFoundException is thrown.
                if (SlnFnd == 0)
                {
                    MBFile.Fil_Kil_Fle(FilNam);
                    PrintingStopLight.IsRed = true;
                    ReportObjects.DataField1[1] = ReporBase;
                    ReportObjects.DataField2[1] = WhereBase;
                    throw new NoRecordsFoundException();
                }
                // **************************************************************
                // * Loop through the account table
                RecFnd = DataFunctions.Dbs_Fst_Fil(FilNam, out FilPtr, Fld);
                // lines and Dd are also used from index 1. Dd holds seven detail values: record
                // number, transaction number, date, description, debit, credit and running
                // balance.
                string[] lines = new string[3];
                string[] Dd = new string[8];
                while (RecFnd != 0)
                {
                    // DoEvents lets the UI process input between accounts, so a cancel that turns
                    // the stop light red is seen at the top of the next account.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        ReportObjects.DataField1[1] = ReporBase;
                        ReportObjects.DataField2[1] = WhereBase;
                        return;
                    }

                    TmpQry = "lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.postyr";
                    // The first ledger query reads every posted line for this account in the
                    // debtor ledger (status below 3, period above 0), with no date limit. Its four
                    // values land in QryVal[1..4] as period, debit, credit and posting year.
                    TmpFlt = "Select " + TmpQry + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum " + "Where lgtnln.lgract = " + GlobalValues.LgrDed[1] + " And lgtnln.subact = " + MBString.Str_Num_Val(Fld[1]) + " And lgrtrn.status < 3 And lgrtrn.actprd > 0";
                    QryHdl = new int[11];
                    QryVal = new string[5];
                    Typ = new string[11];
                    DbErr = CBFunctions.Dbs_Opn_Qry(RemoteDataSession, DataFunctions.GetDataPath(), TmpFlt, QryVal, ref TmpQry, ref PrtPtr, ref QryHdl, ref Typ, ref UppPtr);
                    // The opening balance starts from the account's begbal. For example, begbal
                    // 100 with one earlier line of debit 50 and credit 20 gives 130.
                    WrkCld = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "begbal", Fld[1], "recnum"));
                    int SetUnb = 0;
                    while (DbErr != 0)
                    {
                        int DteAry, DteYea;
                        DteAry = (int)MBString.Str_Num_Val(QryVal[1]);
                        DteYea = (int)MBString.Str_Num_Val(QryVal[4]);
                        // Only lines dated before the first selected period and year are added to
                        // the carried-in balance. Lines after the range are ignored.
                        if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(DteAry, DteYea, DatePeriodBegin, YearBegin))
                        {
                            WrkCld += MBString.Str_Num_Val(QryVal[2]) - MBString.Str_Num_Val(QryVal[3]);
                        }
                        else if (ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(DteAry, DteYea, DatePeriodBegin, DatePeriodEnd, YearBegin, YearEnd))
                        {
                            // Marks that the account has at least one line inside the range. This
                            // flag, or RptCk1 being 0, decides whether the account is printed at
                            // all.
                            SetUnb = -1;
                        }
                        DbErr = CBFunctions.Dbs_Nxt_Qry(RemoteDataSession, QryVal, TmpQry, PrtPtr, QryHdl, Typ);
                    }
                    DbErr = CBFunctions.Dbs_Cls_Qry(ref PrtPtr, Typ);
                    if (SetUnb == -1 || GlobalValues.RptCk1 == 0)
                    {
                        string Tmp_Job;
                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref TmpTxt, ref RptWid);
                        Tmp_Job = CBFunctions.Dbs_Get_Fld((DataFunctions.GetDataPath()), ("actrec"), ("jobnme"), Fld[1], ("recnum"));
                        // The heading shows the trimmed account number, a dash, the account's job
                        // name, and the opening balance formatted with thousands separators and
                        // two decimals.
                        lines[1] = Fld[1].Trim() + " - " + Tmp_Job;
                        lines[2] = WrkCld.ToString("###,###,##0.00");
                        ReportUtilities.Rpt_Usg_Str("lgrtrn*jobnme,lgrtrn*balnce", RptLns[1], lines, ref TmpTxt, ref RptWid, ref GlobalValues.RptHdr, "lgrtrn*balnce");
                        // The heading's GUID is where the running-balance chain starts, because
                        // the first detail row's balance formula refers to SubGUID.
                        SubGUID = ReportUtilities.GetLastReportGUID();
                        // Sub_Hdr tells the detail loop that its next row is the first row under
                        // this heading.
                        Sub_Hdr = true;
                        string newstring = ReportUtilities.GetBottomDetailRows((RptLns[1]) + (GlobalValues.CrtLnf), TmpTxt, ref EstRow);
                        ReportUtilities.CodedReportMiracleWorker((RptLns[1]), newstring, mDrillDownController, ref EstRow, "actrec.recnum",  "lgrtrn*jobnme", "", "", true);

                        TmpQry = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
                        string account_period_year_clause = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                        // The second query lists only the lines inside the selected period and
                        // year range, ordered by transaction and line number, so the running
                        // balance builds in posting order. QryVal[1..6] holds recnum, trnnum,
                        // trndte, dscrpt, dbtamt and crdamt.
                        TmpFlt = "Select " + TmpQry + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum " + "Where lgtnln.lgract = " + GlobalValues.LgrDed[1] + " And lgtnln.subact = " + MBString.Str_Num_Val(Fld[1])
                                    + " And lgrtrn.status < 3 And " + account_period_year_clause + " Order By lgtnln.recnum, lgtnln.linnum";

                        QryVal = new string[7];
                        QryHdl = new int[11];
                        Typ = new string[11];
                        DbErr = CBFunctions.Dbs_Opn_Qry(RemoteDataSession, DataFunctions.GetDataPath(), TmpFlt, QryVal, ref TmpQry, ref PrtPtr, ref QryHdl, ref Typ, ref UppPtr);
                        TotCur = 0;
                        TotDbt = 0;
                        TotCrd = 0;
                        string Rco_Gud1 = string.Empty;
                        string Rco_Gud2 = string.Empty;
                        string Rco_Gud3 = string.Empty;
                        string SumGuid1 = string.Empty;
                        string Formula = string.Empty;
                        // Each pass adds debit minus credit to WrkCld. For example, 130 followed
                        // by a row with debit 0 and credit 30 shows 100 as that row's balance.
                        while (DbErr != 0)
                        {
                            WrkCld += MBString.Str_Num_Val(QryVal[5]) - MBString.Str_Num_Val(QryVal[6]);
                            ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref TmpTxt, ref RptWid);
                            Dd[1] = QryVal[1];
                            Dd[2] = QryVal[2];
                            Dd[3] = QryVal[3];
                            Dd[4] = QryVal[4];
                            Dd[5] = QryVal[5];
                            Dd[6] = QryVal[6];
                            Dd[7] = MBString.Str_Fmt_Cur(WrkCld);
                            // Formula for the balance cell: the cell named by SubGUID plus this
                            // row's debit minus its credit. GUIDs are wrapped in CHR167, and
                            // CHR164 separates the column name from its formula.
                            TmpVal = "lgrtrn*balnce" + GlobalValues.CHR164 +GlobalValues.CHR167+SubGUID+GlobalValues.CHR167+ "+" +GlobalValues.CHR167+ "lgrtrn*dbtamt" +GlobalValues.CHR167+ "-" +GlobalValues.CHR167+ "lgrtrn*crdamt" +GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[2], Dd, ref TmpTxt, ref RptWid, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", TmpVal);
                            Formula = ReportUtilities.GetLastHorizontalFormula();
                            //***This code is to make the sub total for every Fund account in all columns in seperate row. Add groupheader part also.
                            if (Sub_Hdr == true)
                            {
                                // The three GUIDs of the row just written are read in order as
                                // debit, credit and balance. On the first row, the debit and
                                // credit GUIDs open the ranges used by the subtotal formulas. On
                                // every row, the balance GUID becomes SubGUID, so the next row's
                                // formula chains from it.
                                RowGUIDs = ReportUtilities.GetLastReportGUIDs(3);
                                Rco_Gud1 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                                Rco_Gud2 = Rco_Gud1;
                                Rco_Gud3 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                                SumGuid1 = Rco_Gud3;
                                SubGUID1 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                                SubGUID = SubGUID1;
                                Sub_Hdr = false;
                            }
                            else
                            {
                                // On later rows only the range ends move: Rco_Gud2 to the latest
                                // debit cell and SumGuid1 to the latest credit cell, while the
                                // range starts stay on the first row.
                                RowGUIDs = ReportUtilities.GetLastReportGUIDs(3);
                                Rco_Gud2 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                                SumGuid1 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                                SubGUID = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                            }
                            string retstring10 = ReportUtilities.GetBottomDetailRows((RptLns[2]) + (GlobalValues.CrtLnf), TmpTxt, ref EstRow);
                            // The detail row is passed on with lgrtrn.recnum as its drill-down key
                            // and false for the last argument, while the heading used true.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], retstring10, mDrillDownController, ref EstRow, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false); 
                            TotCur += WrkCld;
                            TotDbt += MBString.Str_Num_Val(QryVal[5]);
                            TotCrd += MBString.Str_Num_Val(QryVal[6]);
                            DbErr = CBFunctions.Dbs_Nxt_Qry(RemoteDataSession, QryVal, TmpQry, PrtPtr, QryHdl, Typ);
                        }
                        DbErr = CBFunctions.Dbs_Cls_Qry(ref PrtPtr, Typ);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fld, ref TmpTxt, ref RptWid, ref GlobalValues.RptHdr);
                        DdVal[1] = TotDbt.ToString("###,###,##0.00");
                        DdVal[2] = TotCrd.ToString("###,###,##0.00");
                        DdVal[3] = WrkCld.ToString("###,###,##0.00");
                        TmpVal = string.Empty;
                        // The debit and credit subtotal formulas are added only if at least one
                        // detail row was written, because otherwise the range GUIDs are still
                        // empty. Column entries are separated by CHR177.
                        if (Rco_Gud1.Length > 0)
                        {
                            SumFormula = "Sum(" +GlobalValues.CHR167+ Rco_Gud1 +GlobalValues.CHR167+ ".." +GlobalValues.CHR167+ Rco_Gud2 +GlobalValues.CHR167+ ")";
                            TmpVal = "lgrtrn*dbtamt" +GlobalValues.CHR164+ SumFormula;
                        }
                        if (Rco_Gud3.Length > 0)
                        {
                            SumFormula = "Sum(" +GlobalValues.CHR167+ Rco_Gud3 +GlobalValues.CHR167+ ".." +GlobalValues.CHR167+ SumGuid1+GlobalValues.CHR167 + ")";
                            TmpVal = TmpVal +GlobalValues.CHR177+ "lgrtrn*crdamt" +GlobalValues.CHR164+ SumFormula;
                        }
                        // The subtotal balance reuses the last row's horizontal formula. With no
                        // detail rows, it refers straight to the heading's GUID, so it shows the
                        // carried-in balance.
                        if (Formula.Length > 0)
                        {
                            TmpVal = TmpVal+GlobalValues.CHR177+ "lgrtrn*balnce" + GlobalValues.CHR164 + Formula;
                        }
                        else
                        {
                            TmpVal = TmpVal+GlobalValues.CHR177+ "lgrtrn*balnce" +GlobalValues.CHR164+GlobalValues.CHR167+ SubGUID+GlobalValues.CHR167;
                        }

                        ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[4], DdVal, ref TmpTxt, ref RptWid, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", TmpVal);
                        // The subtotal row's debit, credit and balance GUIDs are added to the
                        // grand-total strings as "+" followed by the wrapped GUID, so each string
                        // becomes a sum of every printed subtotal cell.
                        RowGUIDs = ReportUtilities.GetLastReportGUIDs(3);
                        Rco_Gud1 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                        Rco_Gud2 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                        Rco_Gud3 = MBString.Str_Nxt_Stx(ref RowGUIDs, ",");
                        SumGUID1 = SumGUID1 + "+" + GlobalValues.CHR167 + Rco_Gud1 + GlobalValues.CHR167;
                        SumGUID2 = SumGUID2 + "+" + GlobalValues.CHR167 + Rco_Gud2 + GlobalValues.CHR167;
                        SumGUID3 = SumGUID3 + "+" + GlobalValues.CHR167 + Rco_Gud3 + GlobalValues.CHR167;
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], Fld, ref TmpTxt, ref RptWid, ref GlobalValues.RptHdr);
                        // The grand balance adds up the closing balances of the printed accounts,
                        // not their movements. Accounts that were skipped add nothing to any grand
                        // total.
                        GrdDbt += TotDbt;
                        GrdCrd += TotCrd;
                        GrdCld += WrkCld;
                    }

                    // A new array of the same size receives the next account row.
                    Fld = new string[Fld.GetUpperBound(0) + 1];
                    RecFnd = DataFunctions.Dbs_Nxt_Fil(FilNam, FilPtr, ref Fld);
                }
                // Grand totals are formatted the same way as subtotals. If no account was printed,
                // all three are 0.00 and the formula strings stay empty.
                DdVal[1] = GrdDbt.ToString("###,###,##0.00");
                DdVal[2] = GrdCrd.ToString("###,###,##0.00");
                DdVal[3] = GrdCld.ToString("###,###,##0.00");

                ReportUtilities.Rpt_Wid_Orp("3,6", RptLns, GlobalValues.RptHdr, ref TmpTxt, ref RptWid);
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fld, ref TmpTxt, ref RptWid, ref GlobalValues.RptHdr);
                TmpVal = "";
                // Each grand-total column gets a formula only if at least one subtotal GUID was
                // collected for it.
                if (SumGUID1.Length > 0)
                {
                    TmpVal = "lgrtrn*dbtamt" + GlobalValues.CHR164 + SumGUID1;
                }
                if (SumGUID2.Length > 0)
                {
                    TmpVal = TmpVal+GlobalValues.CHR177+ "lgrtrn*crdamt" + GlobalValues.CHR164 + SumGUID2;
                }
                if (SumGUID3.Length > 0)
                {
                    TmpVal = TmpVal + GlobalValues.CHR177 + "lgrtrn*balnce" + GlobalValues.CHR164 + SumGUID3;
                }
                ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[6], DdVal, ref TmpTxt, ref RptWid, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", TmpVal);
                // Closes the report text before the data fields are put back for the normal exit.
                ReportUtilities.Rpt_End_Rpt(ref TmpTxt);
                ReportObjects.DataField1[1] = ReporBase;
                ReportObjects.DataField2[1] = WhereBase;
           }
           catch (CustomErrorException e)
            {
              // Errors the caller already knows how to handle are passed on without being wrapped.
              throw e;
            }
            catch (NoRecordsFoundException n)
            {
                throw n;
            }
            catch (System.Exception exp)
            {
                // Any other error is wrapped with the report's method name in front of the
                // original message.
                throw new CustomErrorException("Error in Rpt03010451. " + exp.Message);
            }

        }


        /** @brief Rpt03010421
         *
         *  @param RptLns 
         *  @return void
         */
        public static void Rpt03010421(string[] RptLns)
        {
            // Forwards to the two-argument overload with a null controller.
            Rpt03010421(RptLns, null);
        }
    }
}
