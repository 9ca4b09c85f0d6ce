/*
 * Prints the account ledger report. It reads the selected ledger accounts into a work file, and
 * for each account it computes a beginning balance and queries that account's posted transaction
 * lines in the chosen period range. Each line is written with a running balance that follows the
 * account's debit or credit direction, and lines the user may not see under job security are
 * skipped. Each printed amount carries a spreadsheet formula that chains cells by GUID: line
 * balances refer to the previous balance, account totals sum the line ranges, and grand totals add
 * the account totals.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.DateUtilities ;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities ;
using ZalriRix.PrintingUtilities ;



namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary> 
        /// Account ledger report rpt02040031
        /// </summary>
        public static void Rpt02040031(string [] RptLns, Controller drillDownController) 
        {
            // ActQns, ActFlds and ActWhr are the buffers for the per-account detail query; ActFlds
            // is read from index 1, so ActFlds[k] holds the k-th field of wBrkOut.
            int [] ActQns = new int [11] ;
            string [] ActFlds = new string [12] ;
            string [] ActWhr = new string [11] ;
            // Index 1 holds the debit total and index 2 the credit total of the current account;
            // index 0 is unused and the array is renewed after each account.
            decimal [] TrnLns = new decimal [3] ;
            string [] TrnTots = new string [4] ;
            // Grand totals across accounts: 1 is debits, 2 is credits, 3 is the sum of each
            // account's ending balance.
            decimal [] TrnTotals = new decimal [4] ;
            string RptFlds = string.Empty ;
            string wInsWhr = string.Empty;            
            string wFldClc = string.Empty;
            int okPerX = 0;
            int okPerM = 0;
            string wRptHdr = string.Empty;
            string wLinPnt = string.Empty;
            // Running report width used by the layout calls below; it is seeded from the header
            // rows and then passed by ref to each output call.
            int wRptTlt = 0;
            string okFlds = string.Empty;
            int LinLen = 0;
            int ActCls = 0;
            string RptStmt = string.Empty;
            int wFlds = 0;
            int nFlds = 0;
            int FndRec = 0;
            decimal BegBal = new decimal(0) ;
            int ActReg = 0;
            string DbPath = string.Empty;
            string wBlTrn = String.Empty;
            int rcdCtr = 0;
            int okFldNo = 0;
            int FilRec = 0;
            int connection = 0;
            int wCnt = 0;
            // Record number of the current account; it keys the beginning-balance lookup, the
            // detail query and the job security check.
            decimal prompt = new decimal(0);
            // Sign multiplier of the account (+1 or -1) applied to debit minus credit so the
            // balance moves in the account's own direction.
            int ActTyp = 0;
            string wWhy = string.Empty;
            decimal acBalFwd = new decimal(0);
            string wBrkOut = string.Empty;
            decimal wBalFwd = new decimal(0);
            int TrnTyp = 0;
            string vendorName = string.Empty;
            string job = string.Empty;
            string jobName = string.Empty;
            string vendor = string.Empty;
            string client = string.Empty;
            string clientName = string.Empty;
            string wSubRow = string.Empty;
            int wRptRow = 0;
            string CstRec = string.Empty;
            // Kept in the class field so the drill-down calls for each output row use this
            // caller's controller.
            mDrillDownController = drillDownController;
            try
            {
                // A nonzero result from the period check ends the report quietly, with no
                // exception and no output.
                if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                {
                    return;
                }
                wRptHdr = GlobalValues.RptHdr;
                wLinPnt = GlobalValues.RptHdr;

                // Each pass adds a value read from the current header row to wRptTlt, then moves
                // wLinPnt past that row; the loop needs Str_Nxt_Str to consume wLinPnt so its
                // length reaches zero.
                while (wLinPnt.Length > 0)
                {
                    wRptTlt = (int)(wRptTlt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref wLinPnt, "\t"))); //Computes length                        
                    MBString.Str_Nxt_Str(2, ref wLinPnt, GlobalValues.CrtLnf); //Goes to next row
                }

                /* -------------------------- Modify SQL for a single Mass Transaction ------------------ */
                connection = GlobalValues.RptSql.ToUpper().IndexOf("LGRTRN.ACTPRD") + 1;

                // With a period filter the work-file query is cut at its WHERE and rebuilt with
                // only the account criteria, so it yields one row per account; the period range is
                // applied later in each account's own detail query.
                if (connection > 0)
                {
                    // The uppercase search finds the first WHERE; everything from it onward is
                    // dropped, e.g. "select ... where lgrtrn.actprd ..." becomes "select ... Where
                    // <account criteria> order by lgract.recnum".
                    wCnt = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
                    GlobalValues.RptSql = GlobalValues.RptSql.Substring(0, wCnt - 1);
                    string wAccWhr = string.Empty;
                    ReportUtilities.Rpt_Whr_Rpt("lgract.recnum", ref wAccWhr, true);
                    if (wAccWhr.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Where " + wAccWhr;
                    }
                    GlobalValues.RptSql = GlobalValues.RptSql + " order by lgract.recnum";
                }

                // Builds the field list checked by Rpt_Chk_Scr; the description comes from the
                // transaction line when RptCk2 is 1, otherwise from the transaction header.
                RptFlds = GlobalValues.AllFld;
                RptFlds = RptFlds + ",lgract.begbal";
                if (GlobalValues.RptCk2 == 1)
                {
                    RptFlds = RptFlds + ",lgtnln.dscrpt";
                }
                else
                {
                    RptFlds = RptFlds + ",lgrtrn.dscrpt";
                }
                RptFlds = RptFlds + ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.payee1,lgtnln.subact";
                RptFlds = RptFlds + ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme";
                wFldClc = StandardReports.Rpt_Fld_Clc();
                wInsWhr = StandardReports.Rpt_Whr_Fld();
                RptFlds = RptFlds + wFldClc + wInsWhr;
                // A result of -1 sets the stop light and leaves without output.
                if (StandardReports.Rpt_Chk_Scr(ref RptFlds) == -1)
                {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Runs the selection SQL into the work file named in wBlTrn and returns how many
                // records were written; okFlds receives the comma-separated list of fields in that
                // file.
                rcdCtr = CBFunctions.Dbs_Qry_Fil("T", ActReg, DataFunctions.GetDataPath(), ref DbPath, ref GlobalValues.RptSql, ref okFlds, ref wBlTrn);

                // Field count is commas plus one, and the buffer gets one extra slot so fields are
                // read from index 1; e.g. okFlds "a,b,c" gives LinLen 3 and wLin indices 1 to 3.
                LinLen = MBString.Str_Ins_Cnt(okFlds, ",") + 1;
                string[] wLin = new string[LinLen + 1];
                // An empty selection deletes the work file and throws NoRecordsFoundException,
                // which the catch below rethrows unchanged.
                if (0 == rcdCtr)
                {
                    MBFile.Fil_Kil_Fle(wBlTrn); //if selection created no records : no reason to create file
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                }
                // Loads the first work-file record into wLin; FilRec stays nonzero while records
                // remain.
                FilRec = DataFunctions.Dbs_Fst_Fil(wBlTrn, out okFldNo, wLin);

                // RptDta4[1] is the account caption and [2] the beginning balance; RptDta3[1..8]
                // are the detail columns; AccTots[1..3] are the account debit, credit and balance
                // totals.
                string[] RptDta4 = new string[3]; //account caption, beginning balance
                string[] RptDta3 = new string[9];
                string[] AccTots = new string[4];
                // True until the first printed detail line of an account has recorded the first
                // debit and credit cell GUIDs for the total-line Sum ranges.
                bool GtAcc = false;
                // Grand-total formulas built by adding each account's total-cell GUID with a
                // leading plus.
                string gtDbtFrm = string.Empty;
                string gtCrdFrm = string.Empty;
                string gtBalFrm = string.Empty;
                // Number of detail lines hidden by job security, reported at the end.
                int blkCnt = 0;
                int beginActYr = 0;
                int endActyr = 0;

                // Start period and year from the first selection and end period and year from the
                // second.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out okPerX, out beginActYr);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out okPerM, out endActyr);
                // When no start period is selected, the report covers periods 1 to 12 of the
                // current fiscal year, and the selections are written back so the period-range
                // clause built per account uses the same span.
                if (okPerX == 0)
                {
                    beginActYr = ReportUtilities.GetCurrentFiscalYear();
                    endActyr = beginActYr;
                    okPerX = 1;
                    okPerM = 12;
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }

                while (0 != FilRec)
                {
                    // Lets pending window messages run between accounts; the stop light is then
                    // tested so a stopped report returns without grand totals.
                    System.Windows.Forms.Application.DoEvents();

                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // wLin[1] is the account record number; wLin[3] equal to 1 gives a +1
                    // direction, and any other value, including blank, gives -1.
                    prompt = MBString.Str_Num_Val(wLin[1]);
                    if (MBString.Str_Num_Val(wLin[3]) == 1)
                    {
                        ActTyp = 1;
                    }
                    else
                    {
                        ActTyp = -1;
                    }
                    // Reset so no balance carries over from the previous account.
                    BegBal = new decimal(0);

                    /* ***************** Get Beginning Balance for an Account ************ */
                    wWhy = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "begbal,acttyp,jobsub", prompt.ToString(), "recnum");
                    // The lookup returns tab-separated begbal, acttyp and jobsub; the first two
                    // are taken in order and jobsub is not read.
                    acBalFwd = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref wWhy, "\t"));
                    ActCls = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref wWhy, "\t"));

                    // Class values below 11 start from the closing balance of the period before
                    // the start; e.g. start period 4 of year Y uses period 3 of Y, and start
                    // period 1 of Y uses period 12 of Y-1.
                    if (ActCls < 11)
                    {
                        if (1 == okPerX)
                        {
                            // For the account held in LgrDed[9], when the previous year is the
                            // period-zero year, the stored begbal is used instead of a computed
                            // period balance.
                            if ((prompt == GlobalValues.LgrDed[9]) && ((beginActYr - 1) == ReportUtilities.GetPeriodZeroYear()))
                            {
                                BegBal = acBalFwd;
                            }
                            else
                            {
                                BegBal = GetAccountPeriodBalance(prompt, 12, beginActYr - 1);                                            
                            }
                        }
                        else
                        {                        
                            BegBal = GetAccountPeriodBalance(prompt, okPerX - 1, beginActYr);
                        }
                    }
                    else
                    {                            
                        // Accounts of class 11 and above get their beginning balance accumulated
                        // from the start period and year.
                        BegBal = AccumulateAccountBeginningBalance(prompt, okPerX, beginActYr);
                    }
                    // Caption is "recnum name"; the "(Continued)" form is kept for repeating the
                    // caption after a page break.
                    RptDta4[1] = wLin[1].Trim() + " " + wLin[2].Trim();
                    string wAccDsc = RptDta4[1] + " (Continued)";
                    RptDta4[2] = MBString.Str_Fmt_Cur(BegBal);

                    /* *************** Account Detail ******************************** */
                    if(GlobalValues.RptCk2 == 1)
                        wBrkOut = String.Join(","
                                            ,"lgrtrn.recnum"
                                            ,"lgrtrn.trnnum"
                                            ,"lgrtrn.trndte"
                                            ,"lgtnln.dscrpt"
                                            ,"lgtnln.dbtamt"
                                            ,"lgtnln.crdamt"
                                            ,"lgrtrn.payee1"
                                            ,"lgtnln.subact"
                                            ,"lgrtrn.srcnum"
                                            ,"lgrtrn.lgrrec"
                                            ,"lgrtrn.vndnum");
                    else
                        wBrkOut = String.Join(","
                                            ,"lgrtrn.recnum"
                                            ,"lgrtrn.trnnum"
                                            ,"lgrtrn.trndte"
                                            ,"lgrtrn.dscrpt"
                                            ,"lgtnln.dbtamt"
                                            ,"lgtnln.crdamt"
                                            ,"lgrtrn.payee1"
                                            ,"lgtnln.subact"
                                            ,"lgrtrn.srcnum"
                                            ,"lgrtrn.lgrrec"
                                            ,"lgrtrn.vndnum");

                    string periodRange = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);                        
                    // Detail query for one account: its transaction lines with status below 3
                    // inside the selected period range; the account number is inlined from prompt.
                    RptStmt = "Select " + wBrkOut
                          + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = "
                          + prompt.ToString()
                          + " And lgrtrn.status < 3 And " + periodRange
                          ;

                    // RptOpt 2 orders lines by date, any other value by transaction record number;
                    // this order is the order in which the running balance accumulates.
                    int okSrt = GlobalValues.RptOpt;
                    if (2 == okSrt)
                        RptStmt = RptStmt + " order by lgrtrn.trndte";
                    else
                        RptStmt = RptStmt + " order by lgrtrn.recnum";

                    // Fresh buffers for each account's query so no values remain from the previous
                    // account.
                    ActFlds = new string[12];
                    ActQns = new int[11];
                    ActWhr = new string[11];
                    bool Flds = true;
                    // FndRec is nonzero when a first row has been loaded into ActFlds.
                    FndRec = CBFunctions.Dbs_Opn_Qry(ActReg, DataFunctions.GetDataPath(), RptStmt, ActFlds, ref wBrkOut, ref wFlds, ref ActQns, ref ActWhr, ref nFlds, Flds);
                    // An account is printed when it has lines, or when RptCk1 is 0 even without
                    // lines, in which case only caption, beginning balance and zero totals appear.
                    if (FndRec != 0 || GlobalValues.RptCk1 == 0)
                    {                            
                        ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref wRptHdr, ref wRptTlt);
                        // Writes the caption with the beginning balance; the GUID of the cell
                        // written last becomes the first reference in the running-balance formula
                        // chain.
                        ReportUtilities.Rpt_Usg_Str("lgtnln*lgract,lgtnln*balfwd", RptLns[1], RptDta4, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr, "lgtnln*balfwd");
                        string wBalGuid = ReportUtilities.GetLastReportGUID();
                        GtAcc = true;
                        wSubRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, wRptHdr, ref wRptRow);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], wSubRow, mDrillDownController, ref wRptRow, "lgract.recnum", "lgtnln*lgract", "", "", false);
                        ReportUtilities.Rpt_Usg_Str(okFlds, RptLns[2], wLin, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr);
                        // Running balance starts at the beginning balance.
                        wBalFwd = BegBal;
                        string firstDbtGuid = string.Empty;
                        string lastDbtGuid = string.Empty;
                        string firstCrdGuid = string.Empty;
                        string lastCrdGuid = string.Empty;
                        string lastBalFrm = string.Empty;

                        while (0 != FndRec)
                        {
                            /* bypass records the user has no job security rights to */
                            bool blocked = false;
                            // A transaction is hidden if the user lacks access to its cost
                            // records; otherwise the account and sub-account pair is checked as
                            // well.
                            if (GlobalValues.UserSubjectToJobLevelSecurity)
                            {
                                decimal lgrRec = MBString.Str_Num_Val(ActFlds[10]);
                                if (DataFunctions.NoJobSecurityAccessToCostRecordsForTransaction(lgrRec, true))
                                {
                                    blocked = true;
                                }
                                else
                                {
                                    decimal subAct = MBString.Str_Num_Val(ActFlds[8]);
                                    blocked = LedgerRecordViolatesJobSecurity(prompt, subAct, lgrRec);
                                }
                            }

                            // Blocked lines are only counted: they add nothing to the running
                            // balance, the totals or the formula ranges.
                            if (blocked)
                            {
                                blkCnt++;
                            }
                            else
                            {
                                RptDta3[1] = ActFlds[1];
                                RptDta3[2] = ActFlds[2];
                                RptDta3[3] = ActFlds[3];
                                RptDta3[4] = ActFlds[4];
                                CstRec = "";
                                // srcnum selects how the vendor, job or client column is filled.
                                TrnTyp = (int)MBString.Str_Num_Val(ActFlds[9]);

                                switch (TrnTyp)
                                {
                                    // Vendor-based sources take the vendor number from the line;
                                    // with no name found the payee text is shown and no drill-down
                                    // key is set.
                                    case 1: case 3: case 4: case 14: case 15:
                                    case 20: case 25: case 26:
                                    case 27: case 28: case 29:
                                        vendorName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", MBString.Str_Num_Val(ActFlds[11]).ToString(), "recnum");
                                        if (vendorName.Length > 0)
                                        {
                                            RptDta3[5] = ActFlds[11].Trim() + " - " + vendorName;
                                            CstRec = "actpay.recnum";
                                        }
                                        else
                                        {
                                            RptDta3[5] = ActFlds[7];
                                        }
                                        break;
                                    //sales invoice  
                                    case 5: case 6: case 7: case 8:
                                    case 9: 
                                        job = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acrinv", "jobnum", MBString.Str_Num_Val(ActFlds[10]).ToString(), "lgrrec");
                                        if (job.Length > 0)
                                        {
                                            jobName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", job, "recnum");
                                            if (jobName.Length > 0 && !blocked)
                                            {
                                                RptDta3[5] = job + " - " + jobName;
                                                CstRec = "actrec.recnum";
                                            }
                                            else
                                            {
                                                RptDta3[5] = "";
                                            }
                                        }
                                        else
                                        {
                                            RptDta3[5] = "";
                                        }
                                        break;
                                    // These sources find the vendor through the payable invoice's
                                    // ledger record.
                                    case 11: case 12: case 13:
                                        vendor = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "vndnum", MBString.Str_Num_Val(ActFlds[10]).ToString(), "lgrrec");
                                        if (vendor.Length > 0)
                                        {
                                            vendorName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", vendor, "recnum");
                                            if (vendorName.Length > 0)
                                            {
                                                RptDta3[5] = vendor + " - " + vendorName;
                                                CstRec = "actpay.recnum";
                                            }
                                            else
                                            {
                                                RptDta3[5] = "";
                                            }
                                        }
                                        else
                                        {
                                            RptDta3[5] = "";
                                        }
                                        break;
                                    case 16: case 17: //CST payment
                                        RptDta3[5] = ActFlds[7];
                                        break;
                                    // Service invoices find the client through the invoice's
                                    // ledger record.
                                    case 22: //SRV Invoices
                                        client = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "srvinv", "clnnum", MBString.Str_Num_Val(ActFlds[10]).ToString(), "lgrrec");
                                        if (client.Length > 0)
                                        {
                                            clientName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", client, "recnum");
                                            if (clientName.Length > 0)
                                            {
                                                RptDta3[5] = client + " - " + clientName;
                                                CstRec = "reccln.recnum";
                                            }
                                            else
                                            {
                                                RptDta3[5] = "";
                                            }
                                        }
                                        else
                                        {
                                            RptDta3[5] = "";
                                        }
                                        break; 
                                    default:
                                        RptDta3[5] = "";
                                        break;
                                }

                                // Balance step: (debit - credit) * ActTyp + previous; e.g. ActTyp
                                // -1, debit 100, credit 250, previous 500 gives 650, while +1
                                // would give 350.
                                RptDta3[6] = ActFlds[5];
                                //Balance forward follows the direction of the account
                                wBalFwd = (MBString.Str_Num_Val(ActFlds[5]) - MBString.Str_Num_Val(ActFlds[6])) * ActTyp + wBalFwd;
                                RptDta3[7] = ActFlds[6];
                                // The account totals add raw debits and credits regardless of
                                // direction.
                                TrnLns[1] = TrnLns[1] + MBString.Str_Num_Val(ActFlds[5]);
                                TrnLns[2] = TrnLns[2] + MBString.Str_Num_Val(ActFlds[6]);
                                RptDta3[8] = MBString.Str_Fmt_Cur(wBalFwd);

                                // Balance-cell formula with the same step as above, but referring
                                // to the debit and credit columns and to the previous balance cell
                                // via wBalGuid; CHR164 separates the target column from its
                                // formula and CHR167 encloses a reference.
                                string Gtx = "lgtnln*balamt" + GlobalValues.CHR164 + "((" + GlobalValues.CHR167 + "lgtnln*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgtnln*crdamt" + GlobalValues.CHR167 + ")*" + ActTyp + ")+" + GlobalValues.CHR167 + wBalGuid + GlobalValues.CHR167;

                                /* Account caption repeated at the top of a new page */
                                if (!GlobalValues.IsExcelOutput && ReportUtilities.Rpt_Test_Lines("3", RptLns, wRptTlt))
                                {
                                    RptDta4[1] = wAccDsc;
                                    ReportUtilities.Rpt_Usg_Str("lgtnln*lgract", RptLns[8], RptDta4, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr);
                                }

                                ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*vndjob,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[3], RptDta3, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", Gtx);
                                // Kept so the account total's balance cell can reuse the formula
                                // of the last printed line.
                                lastBalFrm = ReportUtilities.GetLastHorizontalFormula();

                                // The first printed line sets both first and last debit and credit
                                // GUIDs; later lines move only the last ones. wBalGuid always
                                // becomes this line's balance cell, so the next line chains to it.
                                if (GtAcc)
                                {
                                    string wGuids = ReportUtilities.GetLastReportGUIDs(3);
                                    firstDbtGuid = MBString.Str_Nxt_Stx(ref wGuids, ",");
                                    lastDbtGuid = firstDbtGuid;
                                    firstCrdGuid = MBString.Str_Nxt_Stx(ref wGuids, ",");
                                    lastCrdGuid = firstCrdGuid;
                                    wBalGuid = MBString.Str_Nxt_Stx(ref wGuids, ",");
                                    GtAcc = false;
                                }
                                else
                                {
                                    string wGuids = ReportUtilities.GetLastReportGUIDs(3);
                                    lastDbtGuid = MBString.Str_Nxt_Stx(ref wGuids, ",");
                                    lastCrdGuid = MBString.Str_Nxt_Stx(ref wGuids, ",");
                                    wBalGuid = MBString.Str_Nxt_Stx(ref wGuids, ",");
                                }
                                // Adds drill-down on the transaction record for the row; when a
                                // name was resolved, further links are added for the record and
                                // for the vendor, job or client column, keyed by CstRec.
                                wSubRow = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, wRptHdr, ref wRptRow);

                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], wSubRow, mDrillDownController, ref wRptRow, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                if (CstRec.Length > 0 )
                                {
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], wSubRow, mDrillDownController, ref wRptRow, "lgrtrn.recnum", "lgrtrn*recnum", "", "", true);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[3], wSubRow, mDrillDownController, ref wRptRow, CstRec, "lgrtrn*vndjob", "", "", true);
                                }
                            }

                            FndRec = CBFunctions.Dbs_Nxt_Qry(ActReg, ActFlds, wBrkOut, wFlds, ActQns, ActWhr);
                        }
                        // Closes the account's query before the next work-file record is read.
                        FndRec = CBFunctions.Dbs_Cls_Qry(ref wFlds, ActWhr);
                        TrnTotals[1] = TrnTotals[1] + TrnLns[1];
                        TrnTotals[2] = TrnTotals[2] + TrnLns[2];
                        // Grand balance sums each account's ending running balance.
                        TrnTotals[3] = TrnTotals[3] + wBalFwd;
                        ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref wRptHdr, ref wRptTlt);
                        AccTots[1] = MBString.Str_Fmt_Cur(TrnLns[1]);
                        AccTots[2] = MBString.Str_Fmt_Cur(TrnLns[2]);
                        AccTots[3] = MBString.Str_Fmt_Cur(wBalFwd);
                        ReportUtilities.Rpt_Usg_Str(okFlds, RptLns[4], wLin, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr);

                        /* Account total line formulas */
                        string accTotFrm = string.Empty;
                        // Debit and credit Sum ranges exist only when at least one line was
                        // printed; otherwise those parts are left out and the balance cell refers
                        // to the beginning-balance cell still held in wBalGuid.
                        if (firstDbtGuid.Length > 0)
                        {
                            string dbtSum = "Sum(" + GlobalValues.CHR167 + firstDbtGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastDbtGuid + GlobalValues.CHR167 + ")";
                            accTotFrm = "lgtnln*dbtamt" + GlobalValues.CHR164 + dbtSum;
                        }
                        if (firstCrdGuid.Length > 0)
                        {
                            string crdSum = "Sum(" + GlobalValues.CHR167 + firstCrdGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastCrdGuid + GlobalValues.CHR167 + ")";
                            accTotFrm = accTotFrm + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + crdSum;
                        }
                        if (lastBalFrm.Length > 0)
                        {
                            accTotFrm = accTotFrm + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + lastBalFrm;
                        }
                        else
                        {
                            accTotFrm = accTotFrm + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + wBalGuid + GlobalValues.CHR167;
                        }
                        ReportUtilities.Rpt_Usg_Str("lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[5], AccTots, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", accTotFrm);

                        // GUIDs of the three account-total cells just written, in debit, credit,
                        // balance order, feed the grand-total formulas.
                        string totGuids = ReportUtilities.GetLastReportGUIDs(3);
                        string totDbtGuid = MBString.Str_Nxt_Stx(ref totGuids, ",");
                        string totCrdGuid = MBString.Str_Nxt_Stx(ref totGuids, ",");
                        string totBalGuid = MBString.Str_Nxt_Stx(ref totGuids, ",");
                        gtDbtFrm = gtDbtFrm + "+" + GlobalValues.CHR167 + totDbtGuid + GlobalValues.CHR167;
                        gtCrdFrm = gtCrdFrm + "+" + GlobalValues.CHR167 + totCrdGuid + GlobalValues.CHR167;
                        gtBalFrm = gtBalFrm + "+" + GlobalValues.CHR167 + totBalGuid + GlobalValues.CHR167;
                        // Clears the account's debit and credit totals for the next account.
                        TrnLns = new decimal[3];
                        ReportUtilities.Rpt_Usg_Str(okFlds, RptLns[2], wLin, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr);
                    }
                    // New empty buffer of the same size so no fields remain from the previous
                    // record.
                    wLin = new string[wLin.GetUpperBound(0) + 1];
                    FilRec = DataFunctions.Dbs_Nxt_Fil(wBlTrn, okFldNo, ref wLin);
                }

                /* Grand totals */
                ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref wRptHdr, ref wRptTlt);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], TrnTots, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr);
                TrnTots[1] = MBString.Str_Fmt_Cur(TrnTotals[1]);
                TrnTots[2] = MBString.Str_Fmt_Cur(TrnTotals[2]);
                TrnTots[3] = MBString.Str_Fmt_Cur(TrnTotals[3]);
                string grdTotFrm = string.Empty;
                // Each grand-total column gets a formula only if at least one account total was
                // written.
                if (gtDbtFrm.Length > 0)
                {
                    grdTotFrm = "lgtnln*dbtamt" + GlobalValues.CHR164 + gtDbtFrm;
                }
                if (gtCrdFrm.Length > 0)
                {
                    grdTotFrm = grdTotFrm + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + gtCrdFrm;
                }
                if (gtBalFrm.Length > 0)
                {
                    grdTotFrm = grdTotFrm + GlobalValues.CHR177 + "lgtnln*balamt" + GlobalValues.CHR164 + gtBalFrm;
                }
                ReportUtilities.Rpt_Usg_Str("lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", RptLns[7], TrnTots, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*balamt", grdTotFrm);

                // Reports the hidden lines with singular or plural wording; e.g. blkCnt 1 prints
                // "* 1 ledger record was blocked due to job security access."
                if (blkCnt > 0)
                {
                    string blkMsg = string.Empty;
                    if (blkCnt > 1)
                    {
                        blkMsg = " ledger records were ";
                    }
                    else
                    {
                        blkMsg = " ledger record was ";
                    }
                    TrnTots[1] = "* " + blkCnt.ToString() + blkMsg + "blocked due to job security access.";
                    ReportUtilities.Rpt_Usg_Str("jobscr*blkmsg", RptLns[9], TrnTots, ref wRptHdr, ref wRptTlt, ref GlobalValues.RptHdr);
                }
                ReportUtilities.Rpt_End_Rpt(ref wRptHdr);
            }
            catch (ZalriRix.ReportManager.CustomErrorException)
            {
                throw;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt02040031. " + ex.Message);
            }
        }

        /// <summary>
        /// Calls the two-argument Rpt02050021 with a null drill-down controller.
        /// </summary>
        public static void Rpt02050021(string[] RptLns)
        {
            Controller drillDownController = null;
            Rpt02050021(RptLns, drillDownController);
        }
    }
}
