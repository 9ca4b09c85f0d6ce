/*
 * Builds a transaction-level account listing: each account row from a primary query is followed by
 * its ledger transactions for a period range, with a running balance, an account total and a grand
 * total at the end. The period range comes from the user's period and year selections, or, during
 * drill-down, is parsed out of the drill-down where clause. The period condition is removed from
 * the account query because each account's transactions are fetched by a second query filtered by
 * that range. Each printed row's cell GUIDs are collected so that balance and total cells carry
 * formulas chaining back to earlier rows. Rows blocked by job-level security are counted and
 * reported in a closing message, and Rpt02040021 keeps the drill-down controller in a static field
 * shared by the partial class.
 */
using System;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region Public Functions

        //***************************************************************************
        //*  Rpt02040021 Account Listing by Lgract (Transaction Level Version)
        //***************************************************************************
        
        public static DrillDown.Controller mDrillDownController;
        
        /// <summary>
        /// RptLns entries 1 to 9 are the line templates used: 1 account header, 2 and 4 primary
        /// query rows, 3 transaction, 5 account total, 6 and 7 report footer, 8 continued header, 9
        /// job security message. The method returns with no output if period verification fails,
        /// the field security check fails or the user cancels, and throws NoRecordsFoundException
        /// when the account query finds nothing.
        /// </summary>
        public static void Rpt02040021(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Arrays here are read from index 1 and slot 0 is left unused; Tot holds the current
            // account's debit (1) and credit (2) sums, and RptAmt holds report-wide debit, credit
            // and ending-balance sums.
            decimal[] Tot = new decimal[3];
            int[] QryMap = new int[11];
            // RptStr receives one transaction row from the per-account query, with indices 1 to 8
            // following the column order of LgrFld.
            string[] RptStr = new string[9];
            string[] QryMem = new string[11];
            string[] RptTot = new string[4];
            decimal[] RptAmt = new decimal[4];
            string CdeFld = string.Empty;
            string RptLstLne = string.Empty;
            string FldUnd = string.Empty;
            int LinCnt = 0;
            int QryFld = 0;
            string FilFlg = string.Empty;
            string RcdAcc = string.Empty;
            int Result = 0;
            int LgrSub = 0;
            int RcdCnt = 0;
            int QrySts = 0;
            decimal Num = 0;
            int Lgracc = 0;
            int Lgrrc = 0;
            decimal BegBal = 0;
            int QryReq = 0;
            decimal begbal = 0;
            int acttyp = 0;
            string RptSql = string.Empty;
            int QryObj = 0;
            int QryObj2 = 0;
            int QryTmo = 0;
            int QryPms = 0;
            string RptHdr = string.Empty;
            string RptFld = string.Empty;
            string RptMsk = string.Empty;
            string LgrFld = string.Empty;
            int QryMap2 = 0;
            int YrCpy = 0;
            string Per1Year = string.Empty;
            string Per2Year = string.Empty;
            int PerPos = 0;
            int PerClr = 0;
            // Kept in a static field so every CodedReportMiracleWorker call in this run uses it;
            // the next call to this method replaces it.
            mDrillDownController = drillDownController;
            try
            {
                //* Section 1: Setup **********
                //** 10000 Setup ***
                int PerFrm = 0;
                int YrFrm = 0;
                // A normal run reads the range from the selection objects; a drill-down run
                // recovers it from the drill-down where clause.
                if (!DDManager.IsDrillDownInEffect())
                {
                    // A non-zero result from period verification ends the report before anything
                    // is printed.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }
                    //** 20100 - Print Parameters ***
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PerFrm, out YrFrm);
                    // PerClr and YrCpy hold the end of the range; Per1Year and Per2Year stay as
                    // text because they build the period filter of every per-account query.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out PerClr, out YrCpy);
                    Per1Year = ReportObjects.PeriodYearSelection1;
                    Per2Year = ReportObjects.PeriodYearSelection2;
                }
                else
                {
                    string criteria = GlobalValues.RepWhr;
                    // PerPos is one greater than the index, so zero means the column is absent and
                    // PerFrm stays zero, which triggers the fiscal-year default below.
                    PerPos = criteria.ToUpper().IndexOf("LGRTRN.ACTPRD") + 1;
                    if (PerPos > 0)
                    {
                        // The column name is 13 characters, and since PerPos is already index plus
                        // one, the substring starts one character past the name.
                        string tempPerPos = criteria.Substring(PerPos + 13);
                        if (criteria.ToUpper().IndexOf("BETWEEN") > -1)
                        {
                            // The start value is whatever lies between BETWEEN and the first AND;
                            // the end value is what follows that AND, cut at any further AND so
                            // later conditions are dropped.
                            Per1Year = tempPerPos.Substring(tempPerPos.ToUpper().IndexOf("BETWEEN") + 7);
                            Per1Year = Per1Year.Substring(0, Per1Year.ToUpper().IndexOf("AND"));
                            ReportUtilities.GetPeriodAndYearFromCriteria(Per1Year, out PerFrm, out YrFrm);
                            ReportObjects.PeriodYearSelection1 = Per1Year;
                            Per2Year = tempPerPos.Substring(tempPerPos.ToUpper().IndexOf("AND") + 3);
                            if (Per2Year.ToUpper().Contains("AND"))
                            {
                                Per2Year = Per2Year.Substring(0, Per2Year.ToUpper().IndexOf("AND"));
                            }
                            ReportUtilities.GetPeriodAndYearFromCriteria(Per2Year, out PerClr, out YrCpy);
                            Per2Year = Per2Year.Trim();
                        }
                        else
                        {
                            // Without BETWEEN a single period is taken, up to and including the
                            // first closing parenthesis, and it serves as both start and end of
                            // the range.
                            Per1Year = tempPerPos.Substring(PerPos + 1);
                            if (Per1Year.IndexOf(")") > -1)
                            {
                                Per1Year = Per1Year.Substring(0, Per1Year.IndexOf(")") + 1);
                            }
                            Per2Year = Per1Year.Trim();
                            ReportUtilities.GetPeriodAndYearFromCriteria(Per1Year, out PerFrm, out YrFrm);
                            PerClr = PerFrm;
                            YrCpy = YrFrm;
                        }
                    }
                    ReportUtilities.Reset_Report_CheckBoxes_Option();
                }
                // Reached when no period was found or it parsed as zero; the range becomes periods
                // 1 to 12 of the current fiscal year.
                if (PerFrm == 0) // There isn't one, so reset it to the current fiscal year
                {
                    YrFrm = ReportUtilities.GetCurrentFiscalYear();
                    YrCpy = YrFrm;
                    PerFrm = 1;
                    PerClr = 12;
                    Per1Year = ReportUtilities.SetPeriodYearSelection(1);
                    Per2Year = ReportUtilities.SetPeriodYearSelection(12);
                }
                RptLstLne = GlobalValues.RptHdr;
                RptHdr = GlobalValues.RptHdr;
                // Consumes RptHdr until it is empty, adding a number read from each header line
                // into LinCnt, the line count later passed to Rpt_Wid_Orp and Rpt_Test_Lines.
                while (RptHdr.Length > 0)
                {
                    LinCnt = (int)(LinCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref RptHdr, GlobalValues.CrtLnf);
                }
                //**   Remove ActPrd from sql *
                Lgracc = (GlobalValues.RptSql.ToUpper()).IndexOf("LGRTRN.ACTPRD") + 1;
                // The period limits transactions, not accounts, so it is stripped here and applied
                // again in each account's transaction query.
                if (Lgracc > 0)
                {
                    if (!DDManager.IsDrillDownInEffect())
                    {
                        // Everything from WHERE onward is discarded and only the lgract.recnum
                        // condition from Rpt_Whr_Rpt is put back.
                        LgrSub = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
                        GlobalValues.RptSql = GlobalValues.RptSql.Substring(0, LgrSub - 1);
                        string recNumSubAct = string.Empty;
                        ReportUtilities.Rpt_Whr_Rpt("lgract.recnum", ref recNumSubAct, true);
                        if (recNumSubAct.Length > 0)
                        {
                            GlobalValues.RptSql = GlobalValues.RptSql + " Where " + recNumSubAct;
                        }
                        GlobalValues.RptSql += " order by lgract.recnum";
                    }
                    else
                    {
                        // Keeps the text before the period condition and splices in the recnum
                        // condition without its leading AND; for example "... WHERE lgrtrn.actprd
                        // BETWEEN a AND b AND lgract.recnum = 5" becomes "... WHERE  lgract.recnum
                        // = 5".
                        Lgrrc = GlobalValues.RptSql.ToUpper().IndexOf("AND LGRACT.RECNUM", Lgracc);
                        if (Lgrrc == -1)
                        {
                            Lgrrc = GlobalValues.RptSql.ToUpper().IndexOf("AND (LGRACT.RECNUM", Lgracc);
                        }
                        if (Lgrrc > 0)
                        {
                            FldUnd = GlobalValues.RptSql.Substring(Lgrrc + 3);
                            GlobalValues.RptSql = GlobalValues.RptSql.Substring(0, Lgracc - 1) + FldUnd;
                        }
                        else
                        {
                            // With no recnum condition to keep, the whole where clause is dropped
                            // and only the ordering is added.
                            LgrSub = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
                            GlobalValues.RptSql = GlobalValues.RptSql.Substring(0, LgrSub - 1) + " order by lgract.recnum";
                        }
                    }
                }
                //****************************
                //* Apply Formulas and Fields
                //****************************
                CdeFld = GlobalValues.AllFld;
                // CdeFld lists every field the report reads so Rpt_Chk_Scr can check the user's
                // access; the description source follows RptCk2, matching the LgrFld choice made
                // for each account.
                CdeFld += ",lgract.begbal";
                if (GlobalValues.RptCk2 == 1)
                {
                    CdeFld += ",lgtnln.dscrpt";
                }
                else
                {
                    CdeFld += ",lgrtrn.dscrpt";
                }
                CdeFld += ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt";
                string sFldCode = StandardReports.Rpt_Fld_Clc();
                string sWhrFlds = StandardReports.Rpt_Whr_Fld();
                CdeFld = CdeFld + sFldCode + sWhrFlds;
                //************************
                //*  Field Security Check
                if (StandardReports.Rpt_Chk_Scr(ref CdeFld) == -1)
                {
                    // The red stop light marks the run as stopped, the same flag the record loop
                    // checks for a cancel.
                    PrintingStopLight.IsRed = true;
                    return;
                }
                //**********************
                //* 40000 Open Report *
                //*********************
                //** 40200 - Query Code Starts Here ***
                QryFld = CBFunctions.Dbs_Qry_Fil("T", QryTmo, DataFunctions.GetDataPath(), ref FilFlg, ref GlobalValues.RptSql, ref RptFld, ref RptMsk);
                // Field count is commas plus one; "a,b,c" gives 3, and QryStr gets 4 slots so
                // fields land in 1 to 3.
                QryPms = MBString.Str_Ins_Cnt(RptFld, ",") + 1;
                string[] QryStr = new string[QryPms + 1];
                //*** Test If Any Records Are Found
                if (QryFld == 0)
                {
                    // The result file is deleted before the no-records exception leaves the
                    // method.
                    FileUtilities.MBFile.Fil_Kil_Fle(RptMsk);
                    PrintingStopLight.IsRed = true;
                    throw (new NoRecordsFoundException());
                }
                //*** Set First Record
                Result = DataFunctions.Dbs_Fst_Fil(RptMsk, out QryObj, QryStr);
                // accntInfo[1] holds account number and name, accntInfo[2] the formatted opening
                // balance.
                string[] accntInfo = new string[3];
                string[] QryAry = new string[8];
                string[] JobTot = new string[4];
                bool IsContinued = false;
                // These strings collect references to each account's total cells, from which the
                // grand total formulas are built.
                string dbTotalFormulaGUIDs = string.Empty;
                string crTotalFormulaGuids = string.Empty;
                string TotalLastGUIDs = string.Empty;
                // Counts blocked transaction rows across all accounts for the closing message.
                int JobCount = 0;
                while (Result != 0)  // Start Of Record Loop *******************
                {
                    // DoEvents lets a cancel request run between accounts; cancelling returns
                    // without ending the report.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed == true)  // Cancel Was Executed
                    {
                        return;
                    }
                    // QryStr[1] is the account record number, QryStr[2] its name and QryStr[3] the
                    // flag that picks the sign.
                    Num = MBString.Str_Num_Val(QryStr[1]);
                    // RcdCnt is the sign applied to debit minus credit: with debit 50 and credit
                    // 20 a flag of 1 adds 30 to the balance, any other flag adds -30.
                    if (MBString.Str_Num_Val(QryStr[3]) == 1) // Red
                    {
                        RcdCnt = 1;
                    }
                    else  // Black
                    {
                        RcdCnt = -1;
                    }
                    BegBal = 0;
                    // The returned record is tab-separated and its values are taken in the
                    // requested order, begbal then acttyp.
                    RcdAcc = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "begbal,acttyp", Num.ToString(), "recnum");
                    begbal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RcdAcc, "\t"));
                    acttyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RcdAcc, "\t"));
                    if (acttyp < 11)
                    {
                        //     acttyp: 1-10
                        if (PerFrm == 1)
                        {
                            // Starting at period 1, the opening balance is period 12 of the
                            // previous year, except for the LgrDed[9] account when that previous
                            // year is the period-zero year, which uses the stored begbal.
                            if ((Num == GlobalValues.LgrDed[9]) && (YrFrm - 1 == ReportUtilities.GetPeriodZeroYear()))
                            {
                                BegBal = begbal;
                            }
                            else
                            {
                                BegBal = GetAccountPeriodBalance(Num, 12, YrFrm - 1);
                            }
                        }
                        else
                        {
                            // A range starting at period 4 of year Y opens with the balance at
                            // period 3 of year Y.
                            BegBal = GetAccountPeriodBalance(Num, PerFrm - 1, YrFrm);
                        }
                    }
                    else
                    {
                        //     acttyp: 11-12
                        BegBal = AccumulateAccountBeginningBalance(Num, PerFrm, YrFrm);
                    }
                    accntInfo[1] = QryStr[1].Trim() + " " + QryStr[2].Trim();
                    // Built now because accntInfo[1] is overwritten with this text at page breaks
                    // and rebuilt at the next account.
                    string continuedacnt = accntInfo[1] + " (Continued)";
                    accntInfo[2] = MBString.Str_Fmt_Cur(BegBal);
                    //*** 40700 - Get Ledger Entries For Month
                    if (GlobalValues.RptCk2 == 1)
                    {
                        // This column order fixes the RptStr indices: 1 recnum, 2 trnnum, 3
                        // trndte, 4 dscrpt, 5 debit, 6 credit, 7 subact, 8 lgrrec.
                        LgrFld = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.subact,lgrtrn.lgrrec";
                    }
                    else
                    {
                        LgrFld = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.subact,lgrtrn.lgrrec";
                    }
                    string timePeriods = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", Per1Year, Per2Year);
                    // Restricted to this account, transactions with status below 3 and the
                    // selected period range.
                    RptSql = "Select " + LgrFld + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + Num.ToString() + " And lgrtrn.status < 3 And " + timePeriods;
                    int reportType = GlobalValues.RptOpt;
                    // RptOpt 2 sorts by transaction date and any other value by record number; the
                    // running balance follows the printed order.
                    if (reportType == 2)
                    {
                        RptSql += " order by lgrtrn.trndte";
                    }
                    else
                    {
                        RptSql += " order by lgrtrn.recnum";
                    }
                    bool bJobsSecurity = true;
                    QrySts = CBFunctions.Dbs_Opn_Qry(QryTmo, DataFunctions.GetDataPath(), RptSql, RptStr, ref LgrFld, ref QryReq, ref QryMap, ref QryMem, ref QryObj2, bJobsSecurity);
                    // != binds tighter than |, so the account block prints when the query has rows
                    // or when RptCk1 is 0; with no rows the totals are zero and the ending balance
                    // equals BegBal.
                    if (QrySts != 0 | (GlobalValues.RptCk1 == 0 ? -1 : 0) != 0)
                    {
                        // Execute Query
                        ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref RptLstLne, ref LinCnt);
                        ReportUtilities.Rpt_Usg_Str("lgtnln*lgract,lgtnln*balfwd", RptLns[1], accntInfo, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr, "lgtnln*balfwd");
                        // lastGUID starts as the account header row's GUID, so the first
                        // transaction's balance formula adds to the opening balance.
                        string lastGUID = ReportUtilities.GetLastReportGUID();
                        // Here IsContinued marks that the next printed transaction is the
                        // account's first, whose GUIDs open the Sum ranges.
                        IsContinued = true;
                        string bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptLstLne, ref QryMap2);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomDetailRows, mDrillDownController, ref QryMap2, "lgract.recnum", "lgtnln*lgract");


                        ReportUtilities.Rpt_Usg_Str(RptFld, RptLns[2], QryStr, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr);
                        // Master Detail
                        decimal TtlBal = BegBal;
                        string firstJobRowGUID = string.Empty;
                        string firstAmtRowGUID = string.Empty;
                        string lastAmtRowGUID = string.Empty;
                        string mostRecentJobRowGUID = string.Empty;
                        string RunningAmt = string.Empty;
                        int SubAct = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "jobsub", Num.ToString(), "recnum"));
                        while (QrySts != 0)
                        {
                            // Only users subject to job-level security are checked; blocked rows
                            // are neither printed nor added to totals, only counted.
                            bool bBlockedByJobSecurity = false;
                            //**********************
                            //* JOB SECURITY - BEGIN *
                            //***************************************************************************
                            if (GlobalValues.UserSubjectToJobLevelSecurity)
                            {
                                // RptStr[7] is the subaccount column and RptStr[8] is
                                // lgrtrn.lgrrec, in the order of LgrFld. The names below are
                                // swapped, but each value goes where its column belongs.
                                decimal subAct = MBString.Str_Num_Val(RptStr[8]);
                                decimal jobNumber = MBString.Str_Num_Val(RptStr[7]);
                                // The transaction-level cost check runs first; only if it passes
                                // is the ledger record checked against account, job and
                                // subaccount.
                                if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(subAct, true) == true)
                                {
                                    bBlockedByJobSecurity = true;
                                }
                                else
                                {
                                    bBlockedByJobSecurity = LedgerRecordViolatesJobSecurity(Num, jobNumber, subAct);
                                }
                            }
                            if (bBlockedByJobSecurity)
                            {
                                //***************************
                                //* JOB SECURITY - END ******|
                                //******************************************************* BLOCKED BY JOB SECURITY
                                JobCount++;
                            }
                            else
                            {
                                //******************************************************* NOT BLOCKED BY JOB SECURITY
                                QryAry[1] = RptStr[1];
                                QryAry[2] = RptStr[2];
                                QryAry[3] = RptStr[3];
                                QryAry[4] = RptStr[4];
                                QryAry[5] = RptStr[5];
                                // Running balance: opening 100 plus debit 50 and credit 20 gives
                                // 130 when RcdCnt is 1, and 70 when it is -1.
                                TtlBal = (MBString.Str_Num_Val(RptStr[5]) - MBString.Str_Num_Val(RptStr[6])) * RcdCnt + TtlBal;
                                QryAry[6] = RptStr[6];
                                Tot[1] = (Tot[1] + MBString.Str_Num_Val(RptStr[5]));
                                Tot[2] = (Tot[2] + MBString.Str_Num_Val(RptStr[6]));
                                QryAry[7] = MBString.Str_Fmt_Cur(TtlBal);
                                // Balance cell formula is ((debit − credit) × RcdCnt) plus the
                                // previous balance cell named by lastGUID; CHR164 separates field
                                // from expression and CHR167 encloses each GUID.
                                string balFormula = "lgtnln*balamt" + GlobalValues.CHR164 + "((" + GlobalValues.CHR167 + "lgtnln*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln*crdamt" + GlobalValues.CHR167 + ")*" + RcdCnt.ToString() + ")+" + GlobalValues.CHR167 + lastGUID + GlobalValues.CHR167;
                                //************ Break For Continued ******
                                if (!GlobalValues.IsExcelOutput && ReportUtilities.Rpt_Test_Lines("3", RptLns, LinCnt))
                                {
                                    // When the transaction line would not fit, the account header
                                    // is repeated with "(Continued)"; Excel output has no pages
                                    // and skips this.
                                    accntInfo[1] = continuedacnt;
                                    ReportUtilities.Rpt_Usg_Str("lgtnln*lgract", RptLns[8], accntInfo, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr);
                                }

                                ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[3], QryAry, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", balFormula);
                                // RunningAmt keeps the last row's balance formula for the account
                                // total row.
                                RunningAmt = ReportUtilities.GetLastHorizontalFormula();
                                if (IsContinued)
                                {
                                    // The three GUIDs are the debit, credit and balance cells in
                                    // the formula field order; the first row sets both ends of the
                                    // Sum ranges.
                                    string GUIDs = ReportUtilities.GetLastReportGUIDs(3);
                                    firstJobRowGUID = MBString.Str_Nxt_Stx(ref GUIDs, ",");
                                    mostRecentJobRowGUID = firstJobRowGUID;
                                    firstAmtRowGUID = MBString.Str_Nxt_Stx(ref GUIDs, ",");
                                    lastAmtRowGUID = firstAmtRowGUID;
                                    lastGUID = MBString.Str_Nxt_Stx(ref GUIDs, ",");
                                    IsContinued = false;
                                }
                                else
                                {
                                    // Later rows move only the range ends and the balance
                                    // reference forward.
                                    string GUIDs = ReportUtilities.GetLastReportGUIDs(3);
                                    mostRecentJobRowGUID = MBString.Str_Nxt_Stx(ref GUIDs, ",");
                                    lastAmtRowGUID = MBString.Str_Nxt_Stx(ref GUIDs, ",");
                                    lastGUID = MBString.Str_Nxt_Stx(ref GUIDs, ",");
                                }
                                bottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RptLstLne, ref QryMap2);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], bottomDetailRows, mDrillDownController, ref QryMap2, "lgrtrn.recnum", "lgrtrn*recnum");


                            }
                            // Blocked rows still advance the query; a zero status ends the
                            // account.
                            QrySts = CBFunctions.Dbs_Nxt_Qry(QryTmo, RptStr, LgrFld, QryReq, QryMap, QryMem);
                        } //******          End of Record Loop ** Transactions ** For Each Account
                        QrySts = CBFunctions.Dbs_Cls_Qry(ref(QryReq), QryMem);
                        //********************
                        //* Output Account TOTAL
                        RptAmt[1] = (RptAmt[1] + Tot[1]);
                        RptAmt[2] = (RptAmt[2] + Tot[2]);
                        RptAmt[3] = (RptAmt[3] + TtlBal);
                        ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref RptLstLne, ref LinCnt);
                        JobTot[1] = MBString.Str_Fmt_Cur(Tot[1]);
                        JobTot[2] = MBString.Str_Fmt_Cur(Tot[2]);
                        JobTot[3] = MBString.Str_Fmt_Cur(TtlBal);
                        //*** 53030 - Print Ledger Totals And Update Accumulators
                        ReportUtilities.Rpt_Usg_Str(RptFld, RptLns[4], QryStr, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr);
                        string dbFormula = string.Empty;
                        // Segments are joined with CHR177; three printed rows give debit and
                        // credit sums over first..third row cells, and none leave those segments
                        // out.
                        if (firstJobRowGUID.Length > 0)
                        {
                            string hFormula = "Sum(" + GlobalValues.CHR167 + firstJobRowGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + mostRecentJobRowGUID + GlobalValues.CHR167 + ")";
                            dbFormula = "lgtnln*dbtamt" + GlobalValues.CHR164 + hFormula;
                        }
                        if (firstAmtRowGUID.Length > 0)
                        {
                            string hFormula = "Sum(" + GlobalValues.CHR167 + firstAmtRowGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastAmtRowGUID + GlobalValues.CHR167 + ")";
                            string crFormula = dbFormula + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + hFormula;
                            dbFormula = crFormula;
                        }
                        // If no row was printed, the balance total points at the opening balance
                        // cell still held in lastGUID.
                        if (RunningAmt.Length > 0)
                        {
                            string crFormula = dbFormula + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + RunningAmt;
                            dbFormula = crFormula;
                        }
                        else
                        {
                            string crFormula = dbFormula + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + lastGUID + GlobalValues.CHR167;
                            dbFormula = crFormula;
                        }
                        ReportUtilities.Rpt_Usg_Str("lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[5], JobTot, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", dbFormula);
                        string totalRowGUIDs = ReportUtilities.GetLastReportGUIDs(3);
                        string dbTotalGUID = MBString.Str_Nxt_Stx(ref totalRowGUIDs, ",");
                        string crTotalGUID = MBString.Str_Nxt_Stx(ref totalRowGUIDs, ",");
                        string balTotalGUID = MBString.Str_Nxt_Stx(ref totalRowGUIDs, ",");
                        // Each append starts with "+", so two accounts give "+a+b" with each GUID
                        // enclosed in CHR167.
                        dbTotalFormulaGUIDs = dbTotalFormulaGUIDs + "+" + GlobalValues.CHR167 + dbTotalGUID + GlobalValues.CHR167;
                        crTotalFormulaGuids = crTotalFormulaGuids + "+" + GlobalValues.CHR167 + crTotalGUID + GlobalValues.CHR167;
                        TotalLastGUIDs = TotalLastGUIDs + "+" + GlobalValues.CHR167 + balTotalGUID + GlobalValues.CHR167;
                        ReportUtilities.Rpt_Usg_Str(RptFld, RptLns[2], QryStr, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr);
                        // Reallocated so the next account's debit and credit sums start at zero.
                        Tot = new decimal[3];
                    }
                    // Clear For Next Ledger
                    QryStr = new string[QryStr.GetUpperBound(0) + 1];
                    // QryStr is cleared first so values from this account do not carry into the
                    // next row.
                    Result = DataFunctions.Dbs_Nxt_Fil(RptMsk, QryObj, ref QryStr);
                } //End of Record Loop
                //****************
                //* 56400 - Report Footer With 6 Factors
                //*
                //* Print Year Summary Heading
                ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref RptLstLne, ref LinCnt);
                // RptLns[6] is printed with RptTot before its amounts are filled, so the heading
                // gets no totals.
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], RptTot, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr);
                RptTot[1] = MBString.Str_Fmt_Cur(RptAmt[1]);
                RptTot[2] = MBString.Str_Fmt_Cur(RptAmt[2]);
                RptTot[3] = MBString.Str_Fmt_Cur(RptAmt[3]);
                //'Print All Account Total
                string allTotalsFormula = string.Empty;
                // Each segment is added only if at least one account total row was printed.
                if (dbTotalFormulaGUIDs.Length > 0)
                {
                    allTotalsFormula = "lgtnln*dbtamt" + GlobalValues.CHR164 + dbTotalFormulaGUIDs;
                }
                if (crTotalFormulaGuids.Length > 0)
                {
                    string crFormula = allTotalsFormula + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + crTotalFormulaGuids;
                    allTotalsFormula = crFormula;
                }
                if (TotalLastGUIDs.Length > 0)
                {
                    string balFormula = allTotalsFormula + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + TotalLastGUIDs;
                    allTotalsFormula = balFormula;
                }
                ReportUtilities.Rpt_Usg_Str("lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[7], RptTot, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", allTotalsFormula);
                //*********************************
                //* Job Security - Begin ************
                if (JobCount > 0)
                {
                    string jobCount = string.Empty;
                    // Chooses the singular or plural wording from the count.
                    if (JobCount > 1)
                    {
                        jobCount = " ledger records were ";
                    }
                    else
                    {
                        jobCount = " ledger record was ";
                    }
                    RptTot[1] = "* " + JobCount.ToString() + jobCount + "blocked due to job security access.";
                    ReportUtilities.Rpt_Usg_Str("jobscr*blkmsg", RptLns[9], RptTot, ref RptLstLne, ref LinCnt, ref GlobalValues.RptHdr);
                }
                //* Job Security _ End **************
                //*********************************
                //***********************
                //* 90000 - Stop Report With Ending End Of Document Footer
                ReportUtilities.Rpt_End_Rpt(ref RptLstLne);
            }
            catch (Exception ex)
            {
                // CustomErrorException and NoRecordsFoundException pass through unchanged; any
                // other error is wrapped with the report name prefixed.
                if (ex is CustomErrorException)
                {
                    throw (ex);
                }
                if (ex is NoRecordsFoundException)
                {
                    throw (ex);
                }
                throw (new CustomErrorException("Error in Rpt02040021. " + ex.Message));
            }
        }

        //***************************************************************************
        //*  Rpt02090021 Ledger/Account Log
        //***************************************************************************
        public static void Rpt02090021(string[] RptLns)
        {
            // Casting null to DrillDown.Controller selects the overload that takes a controller,
            // so this version runs that report without drill-down.
            Rpt02090021(RptLns, (DrillDown.Controller)null);
        }
        
        #endregion Public Functions
    }
}
